/*
 * Builds menubar HTML from PDFViewerSettings and checks that toolbar and page-number settings come
 * out as inline styles and attributes. Each test sets properties first and renders after, because
 * MenuMarkup reads the settings only when called. The asserted substrings fix the exact order and
 * spelling of style declarations, so changing how styles are written breaks these tests.
 */
using System.Drawing;
using Xunit;

namespace Obretec.PDFOne.Extensions.MVC.Tests
{
    public class ToolBarTests
    {
        private static string MenuMarkup(PDFViewerSettings settings)
        {
            return new Menubar(settings).GetUIString();
        }

        [Fact]
        public void MenubarWritesThePageNumberSettings()
        {
            PDFViewerSettings settings = new PDFViewerSettings();
            settings.PageCount = 7;
            CurrentPageEdit edit = settings.ToolBar.PageNumber.CurrentPageEdit;
            edit.FontColor = Color.Red;
            // The three-argument FromArgb is opaque and is expected as hex #123456, while the
            // named Color.Red is expected as its name.
            edit.BackgroundColor = Color.FromArgb(0x12, 0x34, 0x56);
            edit.Tooltip = "Go to page";
            // Expected to surface as display:none in the edit's style.
            edit.Visible = false;
            PageCountLabel label = settings.ToolBar.PageNumber.PageCountLabel;
            label.FontColor = Color.Blue;
            // The %d is expected to become a span with id xdocpagecount holding the page count, 7
            // here.
            label.Format = " of %d pages";

            string html = MenuMarkup(settings);

            Assert.Contains("background-color:#123456;color:Red;width:40px;display:none;", html);
            Assert.Contains("title='Go to page'", html);
            Assert.Contains("id='currentpage'", html);
            Assert.Contains("<span style='color:Blue;display:block;'> of <span id='xdocpagecount'>7</span> pages</span>", html);
        }

        [Fact]
        public void ToolbarRules()
        {
            PDFViewerSettings settings = new PDFViewerSettings();
            settings.ToolBar.SavePage.Visible = false;
            settings.ToolBar.Position = Position.Bottom;
            // Bottom position plus AlwaysOff is expected as display:none with absolute positioning
            // 20px from the bottom.
            settings.ToolBar.VisibilityOptions.Visibility = Visibility.AlwaysOff;
            settings.ToolBar.BackgroundColor = Color.FromArgb(0x12, 0xAB, 0xEF);
            string html = MenuMarkup(settings);
            Assert.DoesNotContain("gt-save-xdoc", html);
            Assert.Contains("id='gt-print-xdoc'", html);
            Assert.Contains("display:none;width:98%;position:absolute;bottom:20px;", html);
            Assert.Contains("text-align: center;background-color:#12ABEF;", html);

            // The button is rendered on its own after the menubar, and its ~/ path is expected in
            // src unresolved.
            settings.ToolBar.PrintPage.ImageURL = "~/images/print.png";
            string button = settings.ToolBar.PrintPage.GerHtmlString(settings);
            Assert.StartsWith("<img alt='' class='gt-print-xdoc' src='~/images/print.png'", button);
        }
    }
}

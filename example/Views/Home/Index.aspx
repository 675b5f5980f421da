<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="System.Web.UI.WebControls" %>
<%@ Import Namespace="Obretec.PDFOne.Extensions.MVC" %>
<!DOCTYPE html>
<html>
<head>
    <title>PDF viewer example</title>
    <% Html.Obretec().RenderStyleSheets(); %>
    <% Html.Obretec().RenderScripts(); %>
</head>
<body>
    <%
        PDFViewerSettings settings = new PDFViewerSettings();
        settings.Width = Unit.Pixel(800);
        settings.Height = Unit.Pixel(700);
        Html.Obretec().PDFViewer(settings).LoadDocument(Server.MapPath("~/App_Data/sample.pdf")).Render();
    %>
</body>
</html>

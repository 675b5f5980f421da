using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.UI;

[assembly: AssemblyTitle("Obretec.PDFOne.Extensions.MVC")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Obretec.PDFOne.Extensions.MVC.Tests")]

// Mono's WebResource.axd serves an embedded resource only when an attribute names it.
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.first.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.last.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.next.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.prev.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.print.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.Save.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.zoomin.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.zoomout.png", "image/png")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.Load.gif", "image/gif")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Images.progress.gif", "image/gif")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Script.ExtensionsScript.js", "text/javascript")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Script.jquery.min.js", "text/javascript")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Script.jquery.smooth-scroll.min.js", "text/javascript")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Script.IframePrint.js", "text/javascript")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Stylesheet.Stylesheet.css", "text/css")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Stylesheet.Control.css", "text/css")]
[assembly: WebResource("Obretec.PDFOne.Extensions.MVC.Stylesheet.Print.css", "text/css")]

<%@ Application Language="C#" Inherits="Example.MvcApplication" %>

<%@ Application Codebehind="Global.asax.cs" Inherits="JalroDex.MvcApplication" Language="C#" %>

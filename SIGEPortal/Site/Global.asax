<%@ Application Codebehind="Global.asax.cs" Inherits="SIGEPortal.MvcApplication" Language="C#" %>

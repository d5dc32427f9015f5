<%@ Application Codebehind="Global.asax.cs" Inherits="RenreTro.Web.MvcApplication" Language="C#" %>

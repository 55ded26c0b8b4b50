<%@ Application Codebehind="Global.asax.cs" Inherits="InstanceConfigurer.Global" Language="C#" %>

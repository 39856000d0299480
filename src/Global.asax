<%@ Application Codebehind="global.asax.cs" Inherits="CymeVel.Global" %>

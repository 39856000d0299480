<%@ WebService Language="c#" Codebehind="businfo.asmx.cs" Class="CymeVel.businfo" %>

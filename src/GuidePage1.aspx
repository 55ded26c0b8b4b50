<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="GuidePage1.aspx.cs" Inherits="InstanceConfigurer.GuidePage1" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Guide: the Configure page</h2>
    <ol>
        <li>Enter the subscription ID, certificate thumbprint and storage service name, pick the slot
        and set the instance limits and steps, then Save. Saving also writes the counter settings.</li>
        <li>View reads the stored configuration back; Delete removes it with its counter settings.</li>
        <li>Initialize writes the counter settings again; uncheck "use defaults" to take the typed
        processor thresholds.</li>
        <li>Remove clears the diagnostics counter rows; Clear Logs deletes the controller's state logs.</li>
    </ol>
</asp:Content>

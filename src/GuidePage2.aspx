<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="GuidePage2.aspx.cs" Inherits="InstanceConfigurer.GuidePage2" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Guide: the Manual page</h2>
    <ol>
        <li>Choose Manual and enter an instance count of 1 or more, then Update; choose Auto to hand
        control back to the counters.</li>
        <li>Set Intervals writes the fast attack, long and short intervals and spin-up delay of the
        processor counter. Save the configuration first.</li>
    </ol>
</asp:Content>

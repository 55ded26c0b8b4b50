<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Manual.aspx.cs" Inherits="InstanceConfigurer.Manual" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Manual operation</h2>
    <p>Keys: <asp:Label ID="LabelPartitionKey" runat="server" /> / <asp:Label ID="LabelRowKey" runat="server" /></p>
    <p>Role: <asp:Label ID="LabelRoleName" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="Mode:" />
        <asp:RadioButton ID="RadioButtonMode1" runat="server" GroupName="Mode" Text="Auto" />
        <asp:RadioButton ID="RadioButtonMode2" runat="server" GroupName="Mode" Text="Manual" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="Manual instance count:" /> <asp:TextBox ID="TextBoxManualInstanceCount" runat="server" /></p>
    <p><asp:Label ID="Label8" runat="server" Text="Apply mode and count:" /> <asp:Button ID="ButtonUpdate" runat="server" Text="Update" OnClick="ButtonUpdate_Click" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="Long interval:" /> <asp:TextBox ID="TextBoxLongInterval" runat="server" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="Short interval:" /> <asp:TextBox ID="TextBoxShortInterval" runat="server" /></p>
    <p><asp:Label ID="Label5" runat="server" Text="Fast attack:" /> <asp:TextBox ID="TextBoxFastAttack" runat="server" /></p>
    <p><asp:Label ID="Label7" runat="server" Text="Spin-up delay:" /> <asp:TextBox ID="TextBoxSpinUpDelay" runat="server" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="Processor counter intervals:" /> <asp:Button ID="ButtonSetIntervals" runat="server" Text="Set Intervals" OnClick="ButtonSetIntervals_Click" /></p>
    <p><asp:Label ID="LabelError" runat="server" /></p>
</asp:Content>

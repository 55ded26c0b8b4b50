<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Configure.aspx.cs" Inherits="InstanceConfigurer.Configure" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Configuration</h2>
    <p>Keys: <asp:Label ID="LabelPartitionKey" runat="server" /> / <asp:Label ID="LabelRowKey" runat="server" /></p>
    <p><asp:Label ID="Label16" runat="server" Text="Mode:" /> <asp:Label ID="LabelMode" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="Subscription ID:" /> <asp:TextBox ID="TextBoxSubscriptionID" runat="server" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="Certificate thumbprint:" /> <asp:TextBox ID="TextBoxCertificateThumbPrint" runat="server" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="Storage service name:" /> <asp:TextBox ID="TextBoxStorageServiceName" runat="server" /></p>
    <p><asp:Label ID="Label5" runat="server" Text="Slot:" />
        <asp:RadioButton ID="RadioButton1" runat="server" GroupName="Slot" Text="Staging" />
        <asp:RadioButton ID="RadioButton2" runat="server" GroupName="Slot" Text="Production" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="Deployment ID:" /> <asp:TextBox ID="TextBoxDeploymentID" runat="server" /></p>
    <p><asp:Label ID="Label7" runat="server" Text="Role name:" /> <asp:TextBox ID="TextBoxRoleName" runat="server" /></p>
    <p><asp:Label ID="Label10" runat="server" Text="Instances" /></p>
    <p><asp:Label ID="Label12" runat="server" Text="Maximum:" /> <asp:TextBox ID="TextBoxMaxInstances" runat="server" /></p>
    <p><asp:Label ID="Label13" runat="server" Text="Minimum:" /> <asp:TextBox ID="TextBoxMinInstances" runat="server" /></p>
    <p><asp:Label ID="Label11" runat="server" Text="Steps" /></p>
    <p><asp:Label ID="Label14" runat="server" Text="Step up:" /> <asp:TextBox ID="TextBoxStepUp" runat="server" /></p>
    <p><asp:Label ID="Label15" runat="server" Text="Step down:" /> <asp:TextBox ID="TextBoxStepDown" runat="server" /></p>
    <p><asp:Label ID="Label17" runat="server" Text="Processor thresholds:" /> <asp:CheckBox ID="CheckBoxUseDefaults" runat="server" Text="Use defaults" Checked="true" /></p>
    <p><asp:Label ID="Label18" runat="server" Text="Top threshold:" /> <asp:TextBox ID="TextBoxTopTheshold" runat="server" /></p>
    <p><asp:Label ID="Label19" runat="server" Text="Bottom threshold:" /> <asp:TextBox ID="TextBoxBottomThreshold" runat="server" /></p>
    <p><asp:Button ID="ButtonSave" runat="server" Text="Save" OnClick="ButtonSave_Click" />
        <asp:Button ID="ButtonView" runat="server" Text="View" OnClick="ButtonView_Click" />
        <asp:Button ID="ButtonDelete" runat="server" Text="Delete" OnClick="ButtonDelete_Click" /></p>
    <p><asp:Label ID="Label9" runat="server" Text="Counter settings:" /> <asp:Button ID="ButtonInitialize" runat="server" Text="Initialize" OnClick="ButtonInitialize_Click" /></p>
    <p><asp:Label ID="Label8" runat="server" Text="Diagnostics counter rows:" /> <asp:Button ID="ButtonRemove" runat="server" Text="Remove" OnClick="ButtonRemove_Click" /></p>
    <p><asp:Label ID="Label20" runat="server" Text="State logs:" /> <asp:Button ID="ButtonClearLogs" runat="server" Text="Clear Logs" OnClick="ButtonClearLogs_Click" /></p>
    <p><asp:Label ID="LabelError" runat="server" /></p>
</asp:Content>

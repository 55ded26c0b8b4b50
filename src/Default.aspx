<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="InstanceConfigurer._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Home</h2>
    <p>Set the instance controller's configuration on the Configure page, and switch it to a manual
    instance count on the Manual page. The guide pages tell how.</p>
</asp:Content>

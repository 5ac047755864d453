<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="step1.aspx.cs" Inherits="GalleNor.install.step1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="labState" runat="server" /></p>
        <p>Site name: <asp:TextBox ID="txtSiteName" runat="server" /></p>
        <p>Site URL: <asp:TextBox ID="txtSiteUrl" runat="server" /></p>
        <p>Database type:
            <select id="ddlDbType" runat="server">
                <option value="Access">Access</option>
                <option value="MsSql">MsSql</option>
            </select></p>
        <p>Server: <asp:TextBox ID="txtServerName" runat="server" /></p>
        <p>Database name: <asp:TextBox ID="txtDbName" runat="server" /></p>
        <p>Table prefix: <asp:TextBox ID="txtDbPrefix" runat="server" /></p>
        <p>User: <asp:TextBox ID="txtDbUserName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtDbUserPass" runat="server" TextMode="Password" /></p>
        <p>web.config: <asp:Label ID="WebConfigAccess" runat="server" /></p>
        <p>Upload folder: <asp:Label ID="UploadAccess" runat="server" /></p>
        <p><asp:Label ID="litMsg" runat="server" /></p>
        <asp:Button ID="BtnStart" runat="server" Text="Start" OnClick="Button1_Click" />
    </form>
</body>
</html>

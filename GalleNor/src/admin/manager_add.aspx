<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="manager_add.aspx.cs" Inherits="GalleNor.admin.ManagerAdd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>User name: <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtUserPwd" runat="server" TextMode="Password" /></p>
        <p>Repeat password: <asp:TextBox ID="txtUserPwd1" runat="server" TextMode="Password" /></p>
        <asp:RadioButtonList ID="rblIsLock" runat="server">
            <asp:ListItem Value="0" Selected="True">Active</asp:ListItem>
            <asp:ListItem Value="1">Locked</asp:ListItem>
        </asp:RadioButtonList>
        <p>Real name: <asp:TextBox ID="txtReadName" runat="server" /></p>
        <p>E-mail: <asp:TextBox ID="txtUserEmail" runat="server" /></p>
        <asp:RadioButtonList ID="rblUserType" runat="server">
            <asp:ListItem Value="1" Selected="True">Super admin</asp:ListItem>
            <asp:ListItem Value="2">Admin</asp:ListItem>
        </asp:RadioButtonList>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManagerEdit.cs" Inherits="GalleNor.admin.ManagerEdit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>ManagerEdit</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>User name: <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtUserPwd" runat="server" TextMode="Password" /></p>
        <p>Password again: <asp:TextBox ID="txtUserPwd1" runat="server" TextMode="Password" /></p>
        <asp:RadioButtonList ID="rblIsLock" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">Active</asp:ListItem>
            <asp:ListItem Value="0">Locked</asp:ListItem>
        </asp:RadioButtonList>
        <p>Real name: <asp:TextBox ID="txtReadName" runat="server" /></p>
        <p>Email: <asp:TextBox ID="txtUserEmail" runat="server" /></p>
        <asp:RadioButtonList ID="rblUserType" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">1</asp:ListItem>
            <asp:ListItem Value="2">2</asp:ListItem>
            <asp:ListItem Value="3">3</asp:ListItem>
        </asp:RadioButtonList>
        <p>Levels: <input type="text" name="cbLevel" value="<%= strLevel %>" /></p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

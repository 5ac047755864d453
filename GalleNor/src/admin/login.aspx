<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="GalleNor.admin.login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMessage" runat="server" />
        <p>User name: <asp:TextBox ID="txtName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p>Code: <asp:TextBox ID="txtCheckCode" runat="server" /> <img src="CheckCode.aspx" alt="" /></p>
        <asp:ImageButton ID="ibtnSave" runat="server" AlternateText="Sign in" OnClick="ibtnSave_Click" />
    </form>
</body>
</html>

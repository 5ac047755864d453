<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Config.cs" Inherits="GalleNor.admin.Admin_Config" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Admin_Config</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Site name: <asp:TextBox ID="txtWebName" runat="server" /></p>
        <p>URL: <asp:TextBox ID="txtWebUrl" runat="server" /></p>
        <p>Logo: <asp:TextBox ID="txtsitelogo" runat="server" /></p>
        <p>Tel: <asp:TextBox ID="txtWebTel" runat="server" /></p>
        <p>Fax: <asp:TextBox ID="txtWebFax" runat="server" /></p>
        <p>Copyright: <asp:TextBox ID="txtWebCopyright" runat="server" TextMode="MultiLine" /></p>
        <p>Keywords: <asp:TextBox ID="txtWebKeywords" runat="server" /></p>
        <p>Description: <asp:TextBox ID="txtWebDescription" runat="server" TextMode="MultiLine" /></p>
        <asp:RadioButtonList ID="rblWebLogStatus" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True">Open</asp:ListItem>
            <asp:ListItem Value="0">Closed</asp:ListItem>
        </asp:RadioButtonList>
        <p>Closed message: <asp:TextBox ID="txtsitemessage" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <p>Licence: <asp:TextBox ID="txtlisansno" runat="server" /> Code: <asp:TextBox ID="txtlisanscode" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Save licence" OnClick="Button1_Click" />
    </form>
</body>
</html>

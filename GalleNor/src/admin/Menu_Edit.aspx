<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Menu_Edit.aspx.cs" Inherits="GalleNor.admin.Menu_Edit" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Menu_Edit</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Name: <asp:TextBox ID="txtmenuName" runat="server" /></p>
        <asp:RadioButtonList ID="rblist" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0">0</asp:ListItem>
            <asp:ListItem Value="1">1</asp:ListItem>
        </asp:RadioButtonList>
        <p>Link: <asp:TextBox ID="txtredirectlink" runat="server" OnTextChanged="txtredirectlink_TextChanged" /></p>
        <p>Sequence: <asp:TextBox ID="txtsequenceNo" runat="server" /></p>
        <p>Keywords: <asp:TextBox ID="txtKeyword" runat="server" /></p>
        <p>Meta description: <asp:TextBox ID="txtmetaDescription" runat="server" TextMode="MultiLine" /></p>
        <FCKeditorV2:FCKeditor ID="MenuEditor" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

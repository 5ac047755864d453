<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PageMessage.aspx.cs" Inherits="GalleNor.admin.PageMessage" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PageMessage</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Title: <asp:TextBox ID="txtmessagetitle" runat="server" /></p>
        <FCKeditorV2:FCKeditor ID="MessageEditor" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

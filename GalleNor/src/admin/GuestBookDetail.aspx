<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GuestBookDetail.cs" Inherits="GalleNor.admin.GuestBookDetail" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GuestBookDetail</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Title: <asp:Label ID="LabTitle" runat="server" /></p>
        <p>Name: <asp:Label ID="LabName" runat="server" /></p>
        <p>Email: <asp:Label ID="LabEmail" runat="server" /></p>
        <p>Tel: <asp:Label ID="LabTel" runat="server" /></p>
        <p>Message: <asp:Label ID="LabContent" runat="server" /></p>
        <p>IP: <asp:Label ID="LabIP" runat="server" /></p>
        <p>Date: <asp:Label ID="LabDate" runat="server" /></p>
        <FCKeditorV2:FCKeditor ID="Resumes" runat="server" />
        <asp:Button ID="btnServer" runat="server" Text="Answer" OnClick="btnServer_Click" />
    </form>
</body>
</html>

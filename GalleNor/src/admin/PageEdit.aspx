<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PageEdit.aspx.cs" Inherits="GalleNor.admin.PageEdit" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PageEdit</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form2" runat="server">
        <p>Title: <asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>Category: <asp:DropDownList ID="ddlClassId" runat="server" /></p>
        <p>Sort: <asp:TextBox ID="txtSortId" runat="server" /></p>
        <p>Keywords: <asp:TextBox ID="txtKeyword" runat="server" /></p>
        <p>Meta description: <asp:TextBox ID="txtMetaDescription" runat="server" TextMode="MultiLine" /></p>
        <FCKeditorV2:FCKeditor ID="FCKeditor" runat="server" />
        <asp:HiddenField ID="HiddUserID" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

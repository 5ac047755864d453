<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewsEdit.aspx.cs" Inherits="GalleNor.admin.NewsEdit" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>NewsEdit</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Title: <asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>Category: <asp:DropDownList ID="ddlClassId" runat="server" /></p>
        <p>Author: <asp:TextBox ID="txtAuthor" runat="server" /></p>
        <p>Source: <asp:TextBox ID="txtResource" runat="server" /></p>
        <p>Keywords: <asp:TextBox ID="txtKeyword" runat="server" /></p>
        <p>Meta description: <asp:TextBox ID="txtmetaDescription" runat="server" TextMode="MultiLine" /></p>
        <p>Summary: <asp:TextBox ID="txtkisaaciklama" runat="server" TextMode="MultiLine" /></p>
        <p>Picture: <asp:TextBox ID="txtImgUrl" runat="server" /></p>
        <FCKeditorV2:FCKeditor ID="FCKeditor" runat="server" />
        <asp:CheckBoxList ID="cblItem" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="IsComment">评论</asp:ListItem>
            <asp:ListItem Value="IsTop">头条</asp:ListItem>
            <asp:ListItem Value="IsRecommend">推荐</asp:ListItem>
            <asp:ListItem Value="IsHotspot">热点</asp:ListItem>
        </asp:CheckBoxList>
        <p>Clicks: <asp:TextBox ID="txtClick" runat="server" /></p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

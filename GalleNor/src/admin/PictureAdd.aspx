<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PictureAdd.aspx.cs" Inherits="GalleNor.admin.PictureAdd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>PictureAdd</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Title: <asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>Category: <asp:DropDownList ID="ddlClassId" runat="server" /></p>
        <p>Sequence: <asp:TextBox ID="txtSort" runat="server" Text="0" /></p>
        <p>Clicks: <asp:TextBox ID="txtClick" runat="server" Text="0" /></p>
        <p>Keywords: <asp:TextBox ID="txtKeyword" runat="server" /></p>
        <p>Meta description: <asp:TextBox ID="txtMetaDescription" runat="server" TextMode="MultiLine" /></p>
        <p>Picture: <asp:TextBox ID="txtImgUrl" runat="server" /></p>
        <p>Description: <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></p>
        <asp:CheckBoxList ID="cblItem" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="IsTop">置顶</asp:ListItem>
            <asp:ListItem Value="IsMainPicture">主图</asp:ListItem>
        </asp:CheckBoxList>
        <p>Main picture link: <asp:TextBox ID="txtmainpictureLink" runat="server" /></p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>

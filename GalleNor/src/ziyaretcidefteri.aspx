<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ziyaretcidefteri.aspx.cs" Inherits="GalleNor.ziyaretcidefteri" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="liquestbooknews" runat="server" />
        <asp:DataList ID="dtlistguest" runat="server">
            <ItemTemplate><%# Eval("Title") %></ItemTemplate>
        </asp:DataList>
        <uc:PageControl ID="PageControl1" runat="server" />
        <p>Başlık*: <asp:TextBox ID="txttitle" runat="server" /></p>
        <p>Mesaj*: <asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" /></p>
        <p>Ad: <asp:TextBox ID="txtuser" runat="server" /></p>
        <p>E-posta: <asp:TextBox ID="txtemail" runat="server" /></p>
        <p>Kod: <asp:TextBox ID="txtCheckCode" runat="server" /> <img src="validateimage.aspx" alt="" /></p>
        <p><asp:CheckBox ID="cbonlyadmin" runat="server" Text="Yalnızca yönetici" /></p>
        <asp:Button ID="btnsend" runat="server" Text="Gönder" OnClick="btnsend_Click" />
    </form>
</body>
</html>

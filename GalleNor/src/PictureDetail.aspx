<%@ Page Language="C#" MasterPageFile="~/Master/Page.master" AutoEventWireup="true" CodeBehind="PictureDetail.aspx.cs" Inherits="GalleNor.PictureDetail" %>
<asp:Content ContentPlaceHolderID="Side" runat="server">
    <asp:Literal ID="ltPictureList" runat="server" />
    <asp:Literal ID="ltpicturepre" runat="server" />
    <asp:Literal ID="ltpicturenext" runat="server" />
</asp:Content>

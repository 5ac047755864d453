<%@ Page Language="C#" MasterPageFile="~/Master/pageDetail.Master" AutoEventWireup="true" CodeBehind="PageDetail.aspx.cs" Inherits="GalleNor.PageDetail" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ArticleContent" runat="server" />
</asp:Content>

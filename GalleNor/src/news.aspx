<%@ Page Language="C#" MasterPageFile="~/Master/pageMain.Master" AutoEventWireup="true" CodeBehind="news.aspx.cs" Inherits="GalleNor.news" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ArticleContent" runat="server" />
</asp:Content>

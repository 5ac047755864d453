<%@ Page Language="C#" MasterPageFile="~/Master/PictureContent.Master" AutoEventWireup="true" CodeBehind="Picturelist.aspx.cs" Inherits="GalleNor.Picturelist" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <ul>
    <asp:DataList ID="dtlpicturelist" runat="server" RepeatLayout="Flow">
        <ItemTemplate><%# Eval("StringMember") %></ItemTemplate>
    </asp:DataList>
    </ul>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Master/pageMain.Master" AutoEventWireup="true" CodeBehind="NewsList.aspx.cs" Inherits="GalleNor.NewsList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="CategoryListtitle" runat="server" Visible="false" />
    <asp:Literal ID="dcatlist" runat="server" />
    <h2><%= articleListTitle %></h2>
    <asp:Repeater ID="ArticleList" runat="server">
        <ItemTemplate>
            <h3><%# Eval("Title") %></h3>
            <div><%# Eval("Detail") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <uc:PageControl ID="PageControl1" runat="server" />
</asp:Content>

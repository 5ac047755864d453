<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GuestBookList.aspx.cs" Inherits="GalleNor.admin.GuestBookList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>GuestBookList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label5" runat="server"><a href="GuestBookList.aspx?discarded=1">Audited</a></asp:Label>
        <asp:Label ID="Label1" runat="server"><a href="GuestBookList.aspx?discarded=0">Not audited</a></asp:Label>
        <asp:Label ID="Label2" runat="server"><a href="GuestBookList.aspx?discarded=2">All</a></asp:Label>
        <asp:TextBox ID="txtpostion" runat="server" />
        <asp:Button ID="btnSelect" runat="server" Text="Search" OnClick="btnSelect_Click" />
        <asp:GridView ID="grdJob" runat="server" AutoGenerateColumns="false" DataKeyNames="id"
            OnRowDeleting="grdJob_RowDeleting" OnRowDataBound="grdJob_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="BoxSelected" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="job" DataNavigateUrlFields="id" DataNavigateUrlFormatString="GuestBookDetail.aspx?id={0}" />
                <asp:TemplateField HeaderText="Audited">
                    <ItemTemplate><%# turncn(Eval("discarded")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowDeleteButton="true" />
            </Columns>
        </asp:GridView>
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete selected" OnClick="btnDelete_Click" />
        <asp:Button ID="ButEigible" runat="server" Text="Set audited" OnClick="ButEigible_Click" />
        <asp:Button ID="ButDisqualification" runat="server" Text="Set not audited" OnClick="ButDisqualification_Click" />
    </form>
</body>
</html>

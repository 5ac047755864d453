<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newslist.aspx.cs" Inherits="GalleNor.admin.NewsList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>newslist</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:DropDownList ID="ddlClassId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassId_SelectedIndexChanged" />
        <asp:TextBox ID="txtKeywords" runat="server" />
        <asp:Button ID="btnSelect" runat="server" Text="Search" OnClick="btnSelect_Click" />
        <%-- The item controls, the columns and the commands this list's code uses are hidden strings. --%>
        <asp:Repeater ID="rptList" runat="server" OnItemCommand="rptList_ItemCommand">
        </asp:Repeater>
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

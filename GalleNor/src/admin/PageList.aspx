<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PageList.aspx.cs" Inherits="GalleNor.admin.PageList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PageList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:DropDownList ID="ddlClassId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassId_SelectedIndexChanged" />
        <asp:TextBox ID="txtKeywords" runat="server" />
        <asp:Button ID="btnSelect" runat="server" Text="Search" OnClick="btnSelect_Click" />
        <asp:Repeater ID="rptList" runat="server">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="chk" runat="server" />
                    <asp:Label ID="lid" runat="server" Text='<%# Eval("ID") %>' />
                    <a href="NewsEdit.aspx?ID=<%# Eval("ID") %>"><%# GetNewTitle(Eval("Title").ToString(), Eval("ID").ToString()) %></a>
                    <%# GetShortDate(Eval("AddDate").ToString()) %>
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeList.aspx.cs" Inherits="GalleNor.admin.NoticeList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>NoticeList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Name: <asp:TextBox ID="txtNoticeName" runat="server" /></p>
        <p>Link: <asp:TextBox ID="txtNoticelink" runat="server" /></p>
        <p>Sequence: <asp:TextBox ID="txtsequenceNo" runat="server" Text="10" /></p>
        <asp:Label ID="idx" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Repeater ID="rptList" runat="server" OnItemCommand="rptList_ItemCommand">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="Check" runat="server" />
                    <asp:Label ID="Noticeid" runat="server" Text='<%# Eval("id") %>' />
                    <a href="<%# Eval("Noticelink") %>"><%# CutNotice(Eval("NoticeName")) %></a> <%# Eval("sequenceNo") %>
                    <asp:LinkButton ID="lbtnEdit" runat="server" Text="Edit" CommandName="editNotice" />
                    <asp:LinkButton ID="lbtnDelete" runat="server" Text="Delete" CommandName="del" />
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

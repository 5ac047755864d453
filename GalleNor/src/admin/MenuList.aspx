<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MenuList.aspx.cs" Inherits="GalleNor.admin.MenuList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>MenuList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Name: <asp:TextBox ID="txtmenuName" runat="server" /></p>
        <asp:RadioButtonList ID="rblist" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0" Selected="True">0</asp:ListItem>
            <asp:ListItem Value="1">1</asp:ListItem>
        </asp:RadioButtonList>
        <p>Sequence: <asp:TextBox ID="txtsequenceNo" runat="server" Text="0" /></p>
        <p>Link: <asp:TextBox ID="txtmenuLink" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound" OnItemCommand="rptList_ItemCommand">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="idxsx" runat="server" />
                    <asp:Label ID="lbltablenameID" runat="server" Text='<%# Eval("ID") %>' />
                    <%# Eval("MenuName") %> <%# Eval("SequenceNo") %>
                    <asp:LinkButton ID="lbtnUpdate" runat="server" Text='<%# Eval("MenuID") %>' CommandArgument='<%# Eval("ID") + "," + Eval("MenuID") %>' OnCommand="lbtnUpdate_Command" />
                    <asp:LinkButton ID="lbtnLook" runat="server" Text="Look" CommandName="look" />
                    <asp:HyperLink ID="hplbtnEdit" runat="server" Text="Edit" NavigateUrl='<%# "Menu_Edit.aspx?mid=" + Eval("ID") %>' />
                    <asp:LinkButton ID="lnkDel" runat="server" Text="Delete" CommandName="tablename_Click" />
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

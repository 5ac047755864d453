<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="banner.aspx.cs" Inherits="GalleNor.admin.BannerList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<%@ Register Assembly="Stubs" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>banner</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>Name: <asp:TextBox ID="txtReklamName" runat="server" /></p>
        <FCKeditorV2:FCKeditor ID="BannerEditor" runat="server" />
        <asp:RadioButtonList ID="rblist" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="3">Left</asp:ListItem>
            <asp:ListItem Value="1">Top</asp:ListItem>
            <asp:ListItem Value="2">Bottom</asp:ListItem>
        </asp:RadioButtonList>
        <p>Sequence: <asp:TextBox ID="txtsequenceNo" runat="server" Text="0" /></p>
        <asp:Label ID="idx" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Repeater ID="rptList" runat="server" OnItemCommand="rptList_ItemCommand">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="chkdel" runat="server" />
                    <asp:Label ID="lblId" runat="server" Text='<%# Eval("id") %>' />
                    <asp:Label ID="lbid" runat="server" Text='<%# Eval("id") %>' Visible="false" />
                    <%# Eval("ReklamName") %> <%# turncn(Eval("retype")) %> <%# Eval("sequenceNo") %>
                    <asp:LinkButton ID="lbtnUp" runat="server" Text="Edit" CommandName="up" />
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

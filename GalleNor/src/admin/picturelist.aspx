<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="picturelist.aspx.cs" Inherits="GalleNor.admin.PictureList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>picturelist</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ImageButton ID="ibtnViewTxt" runat="server" AlternateText="Text view" OnClick="ibtnViewTxt_Click" />
        <asp:ImageButton ID="ibtnViewImg" runat="server" AlternateText="Picture view" OnClick="ibtnViewImg_Click" />
        <asp:TextBox ID="txtKeywords" runat="server" />
        <asp:Button ID="btnSelect" runat="server" Text="Search" OnClick="btnSelect_Click" />
        <asp:GridView ID="grdConsultative" runat="server" AutoGenerateColumns="false" DataKeyNames="ArticleId"
            OnRowDataBound="grdConsultative_RowDataBound" OnPageIndexChanging="grdConsultative_PageIndexChanging">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkId" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ArticleTitle" HeaderText="Title" />
                <asp:TemplateField HeaderText="Added">
                    <ItemTemplate><%# GetShortDate(Eval("AddTime").ToString()) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkdelete" runat="server" Text="Delete" CommandArgument='<%# Eval("ArticleId") %>' OnCommand="lnkdelete_Command" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Repeater ID="rptList2" runat="server">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="chkId" runat="server" />
                    <asp:Label ID="lblId" runat="server" Text='<%# Eval("ArticleId") %>' />
                    <img src="<%# Eval("PictureUrl") %>" alt="" />
                    <%# Eval("ArticleTitle") %> <%# GetShortDate(Eval("AddTime").ToString()) %>
                    <asp:LinkButton ID="lnkdelete" runat="server" Text="Delete" CommandArgument='<%# Eval("ArticleId") %>' OnCommand="lnkdelete_Command" />
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="managerlist.aspx.cs" Inherits="GalleNor.admin.ManagerList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>managerlist</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Repeater ID="rptList" runat="server">
            <ItemTemplate>
                <p>
                    <asp:CheckBox ID="cb" runat="server" />
                    <asp:Label ID="lb_id" runat="server" Text='<%# Eval("id") %>' />
                    <a href="ManagerEdit.aspx?ID=<%# Eval("id") %>&amp;ManagerName=<%# Eval("id") %>"><%# Eval("username") %></a>
                    <%# Eval("mailcj") %> <%# Eval("logindate") %> <%# Eval("loginip") %>
                </p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:LinkButton ID="lbtnDel" runat="server" Text="Delete selected" OnClick="lbtnDel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="admin_index.cs" Inherits="GalleNor.admin.Admin_Index" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblAdminName" runat="server" />
        <asp:LinkButton ID="lbtnExit" runat="server" OnClick="lbtnExit_Click">Exit</asp:LinkButton>
    </form>
</body>
</html>

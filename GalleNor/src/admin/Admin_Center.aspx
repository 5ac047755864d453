<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Center.aspx.cs" Inherits="GalleNor.admin.Admin_Center" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblpagename" runat="server" />
    </form>
</body>
</html>

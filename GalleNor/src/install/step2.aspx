<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="step2.aspx.cs" Inherits="GalleNor.install.step2" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>GalleNor</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="Label7" runat="server" /></p>
        <p><asp:Label ID="Label1" runat="server" /></p>
        <p><asp:Label ID="Label2" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Next" OnClick="Button1_Click" />
    </form>
</body>
</html>

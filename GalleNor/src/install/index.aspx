<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="GalleNor.install.index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GalleNor</title>
</head>
<body>
    <form id="form1" runat="server">
        <a href="step1.aspx">step1.aspx</a>
    </form>
</body>
</html>

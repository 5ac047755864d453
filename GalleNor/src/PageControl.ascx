<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PageControl.ascx.cs" Inherits="GalleNor.PageControl" %>
共 <asp:Label ID="txt_pageCount" runat="server" /> 条
第 <asp:Label ID="txt_begin" runat="server" />/<asp:Label ID="txt_pageAll" runat="server" /> 页
<asp:HyperLink ID="hyFirst" runat="server" Text="首页" />
<asp:HyperLink ID="hyLast" runat="server" Text="上一页" />
<asp:HyperLink ID="hyNext" runat="server" Text="下一页" />
<asp:HyperLink ID="hyFoot" runat="server" Text="尾页" />

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckCode.aspx.cs" Inherits="GalleNor.admin.CheckCode" %>

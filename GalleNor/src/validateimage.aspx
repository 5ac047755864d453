<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="validateimage.aspx.cs" Inherits="GalleNor.Validateimage" %>

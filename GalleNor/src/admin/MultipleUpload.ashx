<%@ WebHandler Language="C#" CodeBehind="MultipleUpload.ashx.cs" Class="GalleNor.admin.MultipleUpload" %>

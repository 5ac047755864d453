<%@ WebHandler Language="C#" CodeBehind="http_ImgLoad.ashx.cs" Class="GalleNor.admin.Http_ImgLoad" %>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="TopNews.TopNews" %>

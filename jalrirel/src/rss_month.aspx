<%@ Page language="c#" Inherits="jalrirel.rss_month" AutoEventWireup="false" %>

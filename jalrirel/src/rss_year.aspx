<%@ Page language="c#" Inherits="jalrirel.rss_year" AutoEventWireup="false" %>

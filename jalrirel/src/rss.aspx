<%@ Page language="c#" Inherits="jalrirel.rss" AutoEventWireup="false" %>

<%@ Control Language="c#" Inherits="jalrirel.top" AutoEventWireup="false" %>
<div class="top">
	<h1><a href="index.aspx">jalrirel</a></h1>
	<a href="list,1,0.aspx">Technology</a> <a href="Rss,1,0.aspx">RSS</a> |
	<a href="list,2,0.aspx">Life</a> <a href="Rss,2,0.aspx">RSS</a> |
	<a href="Rss,0,0.aspx">All updates RSS</a>
</div>

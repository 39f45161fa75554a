<%@ Page language="c#" Inherits="jalrirel.index" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="top" Src="top.ascx" %>
<%@ Import Namespace="jalrirel.FrameWork" %>
<html>
<head><title>jalrirel</title></head>
<body>
<uc:top runat="server" />
<h2>Updates</h2>
<asp:Repeater id="rpList" runat="server">
	<HeaderTemplate><ul></HeaderTemplate>
	<ItemTemplate><li><a href="<%# UrlFormat.ContentUrl((DateTime)Eval("PubTime"), (int)Eval("PostID")) %>"><%# Eval("Title") %></a> (<%# Eval("PubTime") %>)<p><%# Eval("Intro") %></p></li></ItemTemplate>
	<FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
</body>
</html>

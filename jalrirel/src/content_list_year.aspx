<%@ Page language="c#" Inherits="jalrirel.content_list_year" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="top" Src="top.ascx" %>
<%@ Import Namespace="jalrirel.FrameWork" %>
<html>
<head><title><asp:Literal id="lbTypeInfo1" runat="server" /></title></head>
<body>
<form runat="server">
<uc:top runat="server" />
<h2><asp:Literal id="lbTypeInfo" runat="server" /></h2>
<h3><asp:Literal id="lbBigTypeInfo" runat="server" /></h3>
<asp:Repeater id="rpType" runat="server">
	<HeaderTemplate><ul></HeaderTemplate>
	<ItemTemplate><li><a href="<%# UrlFormat.ContentTypeUrl((int)Eval("bigtypeid"), (int)Eval("smalltypeid")) %>"><%# Eval("smalltypename") %></a> <a href="<%# UrlFormat.RssUrl((int)Eval("bigtypeid"), (int)Eval("smalltypeid")) %>">RSS</a></li></ItemTemplate>
	<FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater id="rpList" runat="server">
	<HeaderTemplate><ul></HeaderTemplate>
	<ItemTemplate><li><a href="<%# UrlFormat.ContentUrl((DateTime)Eval("PubTime"), (int)Eval("PostID")) %>"><%# Eval("Title") %></a> (<%# Eval("PubTime") %>)<p><%# Eval("Intro") %></p></li></ItemTemplate>
	<FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h3>Months</h3>
<ul><asp:Literal id="lbMonth" runat="server" /></ul>
<h3>Years</h3>
<ul><asp:Literal id="lbYear" runat="server" /></ul>
<asp:TextBox id="tbYear" runat="server" Text="Enter Year" /> <asp:Button id="btnYear" runat="server" Text="Go" />
</form>
</body>
</html>

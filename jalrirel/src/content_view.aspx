<%@ Page language="c#" Inherits="jalrirel.content_view" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="top" Src="top.ascx" %>
<html>
<head><title><asp:Literal id="lbTitle1" runat="server" /></title></head>
<body>
<uc:top runat="server" />
<form runat="server">
<h2><asp:Literal id="lbTitle" runat="server" /></h2>
<p><asp:Literal id="lbPubTime" runat="server" /> | Views: <asp:Literal id="lbViewCount" runat="server" /></p>
<div><asp:Literal id="lbContent" runat="server" /></div>
<asp:Panel id="PanelComment" runat="server">
	<h3>Comments</h3>
	<asp:Literal id="lbComment" runat="server" />
	<asp:Literal id="lbMoreComment" runat="server" />
	<a name="bottom"></a>
	<p>Title: <asp:TextBox id="tbCommentTitle" runat="server" /> <asp:RequiredFieldValidator id="rfvTitle" runat="server" ControlToValidate="tbCommentTitle" ErrorMessage="Enter a title" /></p>
	<p>Name: <asp:TextBox id="tbCommenter" runat="server" /> <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="tbCommenter" ErrorMessage="Enter your name" /></p>
	<p>Url: <asp:TextBox id="tbCommentUrl" runat="server" /> <asp:CheckBox id="cbRemember" runat="server" Text="Remember me" /></p>
	<p><asp:TextBox id="tbComment" runat="server" TextMode="MultiLine" /> <asp:RequiredFieldValidator id="rfvComment" runat="server" ControlToValidate="tbComment" ErrorMessage="Enter a comment" /></p>
	<asp:Button id="btnSubmit" runat="server" Text="Post" />
</asp:Panel>
</form>
</body>
</html>

<%@ Page language="c#" Inherits="jalrirel.admin.list" AutoEventWireup="false" %>
<html>
<head><title>Articles</title></head>
<body>
<form runat="server">
<p><a href="add.aspx">Add an article</a> | <a href="smalltype_manage.aspx">Small categories</a> | <a href="user.aspx">Password</a> | <a href="loginout.aspx">Sign out</a></p>
<p>Small category: <asp:DropDownList id="ddSmallType" runat="server" AutoPostBack="True" /></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
	OnPageIndexChanged="DataGrid_Page" OnDeleteCommand="DataGrid_Delete">
	<Columns>
		<asp:BoundColumn DataField="PostID" HeaderText="ID" />
		<asp:HyperLinkColumn DataTextField="Title" DataNavigateUrlField="PostID" DataNavigateUrlFormatString="modify.aspx?postID={0}" HeaderText="Title" />
		<asp:BoundColumn DataField="PubTime" HeaderText="Time" />
		<asp:BoundColumn DataField="AllowShow" HeaderText="Shown" />
		<asp:ButtonColumn CommandName="Delete" Text="Delete" />
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>

<%@ Page language="c#" Inherits="jalrirel.admin.smalltype_manage" AutoEventWireup="false" %>
<html>
<head><title>Small categories</title></head>
<body>
<form runat="server">
<p><a href="list.aspx">Articles</a></p>
<h3>Add</h3>
<p><asp:DropDownList id="ddBigType" runat="server" /> <asp:TextBox id="tbSmallType" runat="server" /> <asp:Button id="Button1" runat="server" Text="Add" /></p>
<h3>Modify or remove</h3>
<p><asp:DropDownList id="ddSmallType" runat="server" /> to <asp:DropDownList id="ddBigType1" runat="server" />
named <asp:TextBox id="tbNewTypeName" runat="server" /> <asp:Button id="btnModify" runat="server" Text="Modify" />
<asp:Button id="btnRemove" runat="server" Text="Remove" /></p>
</form>
</body>
</html>

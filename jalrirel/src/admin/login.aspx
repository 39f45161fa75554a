<%@ Page language="c#" Inherits="jalrirel.admin.login" AutoEventWireup="false" %>
<html>
<head><title>Sign in</title></head>
<body>
<form runat="server">
<h2>Sign in</h2>
<p>User name: <asp:TextBox id="tbUserName" runat="server" /></p>
<p>Password: <asp:TextBox id="tbPassWord" runat="server" TextMode="Password" /></p>
<asp:Button id="btnLogin" runat="server" Text="Sign in" />
<p><asp:Literal id="lbMessage" runat="server" /></p>
</form>
</body>
</html>

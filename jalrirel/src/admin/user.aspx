<%@ Page language="c#" Inherits="jalrirel.admin.user" AutoEventWireup="false" %>
<html>
<head><title>Password</title></head>
<body>
<form runat="server">
<p><a href="list.aspx">Articles</a></p>
<p>Old password: <asp:TextBox id="tbPassWord_Old" runat="server" TextMode="Password" />
	<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbPassWord_Old" ErrorMessage="Enter the old password" /></p>
<p>New password: <asp:TextBox id="tbPassWord_New_1" runat="server" TextMode="Password" />
	<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbPassWord_New_1" ErrorMessage="Enter a new password" />
	<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="tbPassWord_New_1" ValidationExpression="\w{4,20}" ErrorMessage="4 to 20 letters or digits" /></p>
<p>Again: <asp:TextBox id="tbPassWord_New_2" runat="server" TextMode="Password" />
	<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="tbPassWord_New_2" ErrorMessage="Enter it again" />
	<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="tbPassWord_New_2" ValidationExpression="\w{4,20}" ErrorMessage="4 to 20 letters or digits" />
	<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="tbPassWord_New_2" ControlToCompare="tbPassWord_New_1" ErrorMessage="The two differ" /></p>
<asp:Button id="btSubmit" runat="server" Text="Change" />
</form>
</body>
</html>

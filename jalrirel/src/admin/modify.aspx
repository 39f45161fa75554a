<%@ Page language="c#" Inherits="jalrirel.admin.modify" AutoEventWireup="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html>
<head><title>Article</title></head>
<body>
<form runat="server">
<p><a href="list.aspx">Articles</a></p>
<p>Category: <asp:DropDownList id="ddBigType" runat="server" AutoPostBack="True" /> <asp:DropDownList id="ddSmallType" runat="server" /></p>
<p>Title: <asp:TextBox id="tbTitle" runat="server" /> <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbTitle" ErrorMessage="Enter a title" /></p>
<p>Intro: <asp:TextBox id="tbIntro" runat="server" TextMode="MultiLine" /> <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbIntro" ErrorMessage="Enter an intro" /></p>
<FTB:FreeTextBox id="ftbContent" runat="server" />
<p><asp:CheckBox id="chkAllowShow" runat="server" Text="Show" Checked="True" /> <asp:CheckBox id="chkAllowComment" runat="server" Text="Allow comments" Checked="True" /></p>
<asp:Button id="Button1" runat="server" Text="Save" />
</form>
</body>
</html>

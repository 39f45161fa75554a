<%@ Page language="c#" Inherits="jalrirel.error" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="top" Src="top.ascx" %>
<html>
<head><title>Error</title></head>
<body>
<uc:top runat="server" />
<h2>Error</h2>
<asp:Image id="ErrorImage" runat="server" AlternateText="" />
<asp:Label id="lbErrorMessage" runat="server" />
</body>
</html>

<%@ Page language="c#" Inherits="jalrirel.admin.loginout" AutoEventWireup="false" %>

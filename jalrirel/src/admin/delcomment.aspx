<%@ Page language="c#" Inherits="jalrirel.admin.delcomment" AutoEventWireup="false" %>

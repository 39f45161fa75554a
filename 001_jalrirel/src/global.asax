<%@ Application Inherits="jalrirel.Global" %>

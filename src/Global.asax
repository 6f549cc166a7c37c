<%@ Application Inherits="WebApplication1.Global" %>

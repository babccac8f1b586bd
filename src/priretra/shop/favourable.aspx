<%@ Page Language="C#" AutoEventWireup="true" CodeFile="favourable.aspx.cs" Inherits="priretra_shop_favourable" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

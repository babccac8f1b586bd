<%@ Page Language="C#" AutoEventWireup="true" CodeFile="product_bonus.aspx.cs" Inherits="priretra_product_bonus" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

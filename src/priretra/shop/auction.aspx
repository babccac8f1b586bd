<%@ Page Language="C#" AutoEventWireup="true" CodeFile="auction.aspx.cs" Inherits="priretra_shop_auction" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

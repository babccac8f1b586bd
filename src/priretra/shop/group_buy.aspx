<%@ Page Language="C#" AutoEventWireup="true" CodeFile="group_buy.aspx.cs" Inherits="priretra_shop_group_buy" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

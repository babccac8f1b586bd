<%@ Page Language="C#" AutoEventWireup="true" CodeFile="card_add.aspx.cs" Inherits="priretra_shop_card_add" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

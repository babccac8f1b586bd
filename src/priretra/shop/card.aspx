<%@ Page Language="C#" AutoEventWireup="true" CodeFile="card.aspx.cs" Inherits="priretra_shop_card" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

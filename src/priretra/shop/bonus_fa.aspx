<%@ Page Language="C#" AutoEventWireup="true" CodeFile="bonus_fa.aspx.cs" Inherits="priretra_shop_bonus_fa" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

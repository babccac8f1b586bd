<%@ Page Language="C#" AutoEventWireup="true" CodeFile="bonus_add.aspx.cs" Inherits="priretra_shop_bonus_add" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

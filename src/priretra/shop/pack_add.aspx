<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pack_add.aspx.cs" Inherits="priretra_shop_pack_add" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

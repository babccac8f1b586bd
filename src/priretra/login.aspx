<%@ Page Language="C#" AutoEventWireup="true" CodeFile="login.aspx.cs" Inherits="priretra_login" %>
<html>
<head runat="server">
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
        用户名 <input id="adminname" type="text" runat="server" /><br />
        密　码 <input id="adminpwd" type="password" runat="server" /><br />
        <asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="topic_add02.aspx.cs" Inherits="priretra_shop_topic_add02" %>
<html>
<head runat="server">
    <title>专题商品</title>
    <script type="text/javascript">
    function clicka() {
        return confirm("确定要保存吗？");
    }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="topic.aspx">专题管理</a><br />
        <asp:DropDownList ID="typeid" runat="server">
            <asp:ListItem Value="0">全部分类</asp:ListItem>
        </asp:DropDownList>
        <asp:DropDownList ID="propinpai" runat="server">
            <asp:ListItem Value="0">全部品牌</asp:ListItem>
        </asp:DropDownList>
        商品名称或编号 <input id="keyname" type="text" runat="server" />
        <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="搜索" OnClick="ImageButton2_Click" />
        <table>
            <tr>
                <td><asp:ListBox ID="lbLeft" runat="server" Rows="15" Width="200"></asp:ListBox></td>
                <td>
                    <asp:Button ID="btnToRight" runat="server" Text=">" OnClick="btnToRight_Click" /><br />
                    <asp:Button ID="btnToAllRight" runat="server" Text=">>" OnClick="btnToAllRight_Click" /><br />
                    <asp:Button ID="btnToLeft" runat="server" Text="<" OnClick="btnToLeft_Click" /><br />
                    <asp:Button ID="btnToAllLeft" runat="server" Text="<<" OnClick="btnToAllLeft_Click" />
                </td>
                <td><asp:ListBox ID="lbRight" runat="server" Rows="15" Width="200"></asp:ListBox></td>
            </tr>
        </table>
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="addwholesale.aspx.cs" Inherits="priretra_shop_addwholesale" %>
<html>
<head runat="server">
    <title>批发信息</title>
    <script type="text/javascript">
    function CheckSelect(flag, action) {
        var ranks = document.getElementsByName("rankid");
        for (var i = 0; i < ranks.length; i++) {
            if (ranks[i].checked) return true;
        }
        alert("请选择会员等级");
        return false;
    }
    function CheckFrm() {
        if (document.getElementById("proname").value == "") {
            alert("请选择商品");
            return false;
        }
        return true;
    }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="wholesale.aspx">批发管理</a><br />
        商品名称或编号 <input id="keyname" type="text" runat="server" />
        <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="搜索" OnClick="ImageButton2_Click" />
        <asp:DropDownList ID="proname" runat="server"></asp:DropDownList><br />
        会员等级 <asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal">
            <ItemTemplate><input type="checkbox" name="rankid" value='<%# Eval("rankid") %>' /><%# Eval("rank") %></ItemTemplate>
        </asp:DataList>
        <asp:CheckBox ID="visible" runat="server" Text="显示" /><br />
        数量 <input name="text" type="text" /> 价格 <input name="text1" type="text" /><br />
        数量 <input name="text" type="text" /> 价格 <input name="text1" type="text" /><br />
        数量 <input name="text" type="text" /> 价格 <input name="text1" type="text" /><br />
        <asp:DataList ID="DataList2" runat="server">
            <ItemTemplate>数量 <%# Eval("nums") %> 价格 <%# Eval("prices") %></ItemTemplate>
        </asp:DataList>
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" />
    </form>
</body>
</html>

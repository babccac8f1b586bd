<%@ Page Language="C#" AutoEventWireup="true" CodeFile="wholesale.aspx.cs" Inherits="priretra_shop_wholesale" %>
<html>
<head runat="server">
    <title>批发管理</title>
    <script type="text/javascript">
    function SelectAll(checked) {
        var boxes = document.getElementsByTagName("input");
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].type == "checkbox" && boxes[i].id.indexOf("CheckBox1") >= 0) boxes[i].checked = checked;
        }
    }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="addwholesale.aspx">添加批发</a>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" AllowSorting="True" OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
            <PagerSettings Visible="False" />
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="proid" HeaderText="商品名称" SortExpression="proid" />
                <asp:BoundField DataField="rankid" HeaderText="会员等级" />
                <asp:BoundField DataField="visible" HeaderText="显示" />
                <asp:BoundField DataField="wholesaleid" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='addwholesale.aspx?wid=<%# Eval("wholesaleid") %>'>查看</a>
                        <a href='wholesale.aspx?action=del&amp;wid=<%# Eval("wholesaleid") %>' onclick="return confirm('确定要删除吗？');">删除</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="btnFirst" runat="server" OnClick="PagerButtonClick">首页</asp:LinkButton>
        <asp:LinkButton ID="btnPrev" runat="server" OnClick="PagerButtonClick">上一页</asp:LinkButton>
        <asp:LinkButton ID="btnNext" runat="server" OnClick="PagerButtonClick">下一页</asp:LinkButton>
        <asp:LinkButton ID="btnLast" runat="server" OnClick="PagerButtonClick">尾页</asp:LinkButton>
        转到 <asp:DropDownList ID="ddlCurrentPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged"></asp:DropDownList> 页
        <asp:Label ID="LblCurrentIndex" runat="server"></asp:Label>
        <asp:Label ID="LblPageCount" runat="server"></asp:Label>
        <asp:Label ID="LblRecordCount" runat="server"></asp:Label>
    </form>
</body>
</html>

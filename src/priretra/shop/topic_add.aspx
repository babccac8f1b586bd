<%@ Page Language="C#" AutoEventWireup="true" CodeFile="topic_add.aspx.cs" Inherits="priretra_shop_topic_add" %>
<html>
<head runat="server">
    <title>专题信息</title>
    <script type="text/javascript">
    function CheckFrm() {
        if (document.getElementById("topic").value == "") {
            alert("请输入专题名称");
            return false;
        }
        return true;
    }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <a href="topic.aspx">专题管理</a><br />
        专题名称 <input id="topic" type="text" runat="server" /><br />
        开始时间 <input id="time1" type="text" runat="server" /> 结束时间 <input id="time2" type="text" runat="server" /><br />
        专题图片 <asp:TextBox ID="pic" runat="server"></asp:TextBox>
        <input id="file1" type="file" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /><br />
        图片链接 <input id="picurl" type="text" runat="server" /><br />
        排序 <input id="topicorder" type="text" runat="server" /> 每页商品数 <input id="topicpage" type="text" runat="server" /><br />
        页面标题 <input id="topictitle" type="text" runat="server" /><br />
        打开方式 <asp:DropDownList ID="topicopen" runat="server">
            <asp:ListItem Value="0">本窗口</asp:ListItem>
            <asp:ListItem Value="1">新窗口</asp:ListItem>
        </asp:DropDownList>
        位置 <asp:DropDownList ID="location" runat="server">
            <asp:ListItem Value="0">首页</asp:ListItem>
            <asp:ListItem Value="1">频道页</asp:ListItem>
        </asp:DropDownList><br />
        <asp:CheckBox ID="isnew" runat="server" Text="最新" />
        <asp:CheckBox ID="visible" runat="server" Text="显示" />
        <asp:CheckBox ID="isflash" runat="server" Text="加入幻灯片" /><br />
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" />
    </form>
</body>
</html>

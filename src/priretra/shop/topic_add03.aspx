<%@ Page Language="C#" AutoEventWireup="true" CodeFile="topic_add03.aspx.cs" Inherits="priretra_shop_topic_add03" ValidateRequest="false" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<html>
<head runat="server">
    <title>专题介绍</title>
    <script type="text/javascript">
    function clicka() {
        return confirm("确定要保存吗？");
    }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="topic.aspx">专题管理</a><br />
        <FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server"></FCKeditorV2:FCKeditor><br />
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" />
    </form>
</body>
</html>

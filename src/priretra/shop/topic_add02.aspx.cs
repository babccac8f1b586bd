/*
 * Manages which products belong to a topic using two list boxes. lbLeft collects search results
 * from ImageButton2, and lbRight holds the topic's products. The arrow buttons copy items to the
 * right, or delete their DB_Topicpro links at once when moved left. ImageButton1 writes every
 * product on the right as a link for the query-string tid and reloads. The first request fills the
 * brand and class filters and, when a tid is present, the current assignments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_topic_add02 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        ImageButton1.Attributes["onclick"] = "return clicka()";
        if (!IsPostBack)
        {
            // Bind, upbind and Display only append items, so running them once on the first
            // request avoids duplicate entries on postback.
            Bind();
            if (Request.QueryString["tid"] != null)
            {
                upbind();
            }
            Display("0", "|--");
        }
    }
    private string TopicId()
    {
        long tid;
        if (long.TryParse(Request.QueryString["tid"], out tid))
        {
            return tid.ToString();
        }
        return "0";
    }
    private string NumberValue(string value)
    {
        long number;
        if (long.TryParse(value, out number))
        {
            return number.ToString();
        }
        return "0";
    }
    private void Bind()
    {
        // Visible brands are appended in pinpaiorder after any items already in the list; the
        // search treats "0" as no brand filter.
        string sqlPinpai = "select * from DB_Pinpai where visible=true order by pinpaiorder";
        DataTable dtPinpai = access.GreatDs(sqlPinpai).Tables[0];
        if (dtPinpai.Rows.Count > 0)
        {
            foreach (DataRow row in dtPinpai.Rows)
            {
                propinpai.Items.Add(new ListItem(row["pinpainame"].ToString(), row["pinpaiid"].ToString()));
            }
        }
    }
    /// <summary>
    /// Runs one product query per DB_Topicpro row; links whose product row is missing are left out
    /// of lbRight.
    /// </summary>
    private void upbind()
    {
        string sqlTopicpro = "select * from DB_Topicpro where topicid=" + TopicId();
        string sqlShoperate;
        DataTable dtTopicpro = access.GreatDs(sqlTopicpro).Tables[0];
        if (dtTopicpro.Rows.Count > 0)
        {
            DataTable dtShoperate;
            foreach (DataRow row in dtTopicpro.Rows)
            {
                sqlShoperate = "select top 1 * from DB_Shoppro where proid=" + row["proid"].ToString();
                dtShoperate = access.GreatDs(sqlShoperate).Tables[0];
                if (dtShoperate.Rows.Count > 0)
                {
                    this.lbRight.Items.Add(new ListItem(dtShoperate.Rows[0]["proname"].ToString(), row["proid"].ToString()));
                }
            }
        }
    }
    /// <summary>
    /// Depth-first walk from parentid 0, with each level adding another "|-" in front, e.g. a top
    /// class shows as |--A, its child as |-|--B and a grandchild as |-|-|--C, so children follow
    /// their parent. The parentid links must form a tree or the recursion never ends.
    /// </summary>
    private void Display(string parentid, string space)//递归所有类绑定表
    {
        // Classes with an empty name are skipped together with their whole subtree.
        string sqlShoptype = "Select * From DB_Productclass Where parentid =" + parentid + " and classname<>'' Order By classorder";
        DataTable dtShoptype = access.GreatDs(sqlShoptype).Tables[0];
        if (dtShoptype.Rows.Count > 0)
        {
            foreach (DataRow row in dtShoptype.Rows)
            {
                this.typeid.Items.Add(new ListItem(space + row["classname"].ToString(), row["classid"].ToString()));
                Display(row["classid"].ToString(), "|-" + space);
            }
        }
    }
    protected void btnToAllRight_Click(object sender, EventArgs e)
    {
        string Btnflag = "";
        if (lbLeft.Items.Count > 0)
        {
            AddItemFromSourceListBox(lbLeft, lbRight, Btnflag);
        }
    }
    protected void btnToRight_Click(object sender, EventArgs e)
    {
        string Btnflag = "1";
        if (lbLeft.SelectedItem != null)
        {
            AddItemFromSourceListBox(lbLeft, lbRight, Btnflag);
        }
    }
    /// <summary>
    /// flagThelb is set when the source's selected value is already in the target, and then nothing
    /// is added in either mode. Contains compares text and value, so items already copied are
    /// skipped. E.g. with left A(1), B(2) and right A(1), selecting B and adding all copies only B,
    /// while selecting A adds nothing.
    /// </summary>
    private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox, string Btnflag)
    {
        string flagThelb = "0";
        foreach (ListItem i in targetBox.Items)
        {
            if (sourceBox.SelectedValue == i.Value)
            {
                flagThelb = "1";
                break;
            }
        }
        if (Btnflag == "1") //只添加选中的商品
        {
            foreach (ListItem item in sourceBox.Items)
            {
                if (item.Selected && !targetBox.Items.Contains(item) && flagThelb == "0")
                {
                    // The copy takes sourceBox.SelectedValue, which is the item's own value when a
                    // single item is selected.
                    targetBox.Items.Add(new ListItem(item.Text, sourceBox.SelectedValue));
                }
            }
        }
        else                      //添加全部商品
        {
            foreach (ListItem item in sourceBox.Items)
            {
                if (!targetBox.Items.Contains(item) && flagThelb == "0")
                {
                    targetBox.Items.Add(new ListItem(item.Text, item.Value));
                }
            }
        }
    }
    protected void btnToLeft_Click(object sender, EventArgs e)
    {
        if (lbRight.SelectedItem != null)
        {
            // Moving an item left deletes its DB_Topicpro link at once, without waiting for
            // ImageButton1.
            string sqlTopicpro = "delete from DB_Topicpro where proid=" + NumberValue(lbRight.SelectedValue) + " and  topicid =" + TopicId() + "";
            access.DoSql(sqlTopicpro);
            RemoveSelectedItem(lbRight);
        }
    }
    protected void btnToAllLeft_Click(object sender, EventArgs e)
    {
        string sqlTopicpro;
        foreach (ListItem item in lbRight.Items)
        {
            // Each product on the right loses its link for this tid before the list is cleared;
            // without a tid, TopicId gives 0.
            sqlTopicpro = "delete from DB_Topicpro where proid=" + NumberValue(item.Value) + " and  topicid=" + TopicId() + "";
            access.DoSql(sqlTopicpro);
        }
        RemoveSelectedItemAll(lbRight);
    }
    /// <summary>
    /// 清空ListBox所有项目

    /// </summary>
    /// <param name="listControl">ListBox对象</param>
    private void RemoveSelectedItemAll(ListBox listControl)
    {
        if (listControl.Items.Count > 0)
        {
            listControl.Items.Clear();
        }
    }
    /// <summary>
    /// 删除选中项（目前是单选）
    /// </summary>
    /// <param name="listControl">要删除项的ListBox对象</param>
    private void RemoveSelectedItem(ListBox listControl)
    {
        // Removes items until none is selected, so every selected item goes, not just the first.
        while (listControl.SelectedIndex != -1)
        {
            listControl.Items.RemoveAt(listControl.SelectedIndex);
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Does nothing without a tid. For each product on the right, the first existing link for
        // the pair is deleted and a new one inserted, so saving an unchanged list does not turn
        // one link per product into two.
        if (this.Request.QueryString["tid"] != null)
        {
            string sqlTopicpro;
            string sqlproid;
            for (int i = 0; i < this.lbRight.Items.Count; i++)
            {
                DataTable dtTopicpro;
                sqlproid = "Select * From DB_Topicpro Where topicid =" + TopicId() + " and proid=" + NumberValue(lbRight.Items[i].Value) + "";
                dtTopicpro = access.GreatDs(sqlproid).Tables[0];
                if (dtTopicpro.Rows.Count > 0)
                {
                    sqlTopicpro = "delete from DB_Topicpro where topicproid=" + dtTopicpro.Rows[0]["topicproid"].ToString() + "";
                    access.DoSql(sqlTopicpro);
                }
                sqlTopicpro = "insert into DB_Topicpro (topicid,proid) values (" + TopicId() + "," + NumberValue(lbRight.Items[i].Value) + ")";
                access.DoSql(sqlTopicpro);
            }
            // Reloading with the same tid rebuilds lbRight from the stored links.
            Response.Write("<script language='javascript'>window.location.href='topic_add02.aspx?tid=" + TopicId() + "';</script>");
            Response.End();
        }

    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        string flagThelb = "0";
        string sqlShoperate = "select * from DB_Shoppro where visible=true ";
        // "0" in either drop-down means no filter; the keyword matches product name or code.
        if (typeid.SelectedValue != "0")
        {
            sqlShoperate += " and typeid=" + NumberValue(typeid.SelectedValue) + "";
        }
        if (propinpai.SelectedValue != "0")
        {
            sqlShoperate += " and propinpai=" + NumberValue(propinpai.SelectedValue) + "";
        }
        if (re.replace(keyname.Value) != "")
        {
            sqlShoperate += " and (proname like '%" + re.replace(keyname.Value) + "%' or procode like '%" + re.replace(keyname.Value) + "%')";
        }
        DataTable dtShoperate = access.GreatDs(sqlShoperate).Tables[0];
        if (dtShoperate.Rows.Count > 0)
        {
            foreach (DataRow row in dtShoperate.Rows)
            {
                // flagThelb is reset for each product; results are appended to lbLeft, skipping
                // ids already there, so repeated searches add to the list rather than replace it.
                flagThelb = "0";
                for (int i = 0; i < this.lbLeft.Items.Count; i++)
                {
                    if (row["proid"].ToString() == lbLeft.Items[i].Value)
                    {
                        flagThelb = "1";
                        break;
                    }
                }
                if (flagThelb == "0")
                {
                    lbLeft.Items.Add(new ListItem(row["proname"].ToString(), row["proid"].ToString()));
                }
            }
        }
    }
}

/*
 * Admin page for creating or editing one wholesale offer: a product, the member ranks it applies
 * to, a visibility flag, and quantity/price tiers. Page_Load turns away requests without an admin
 * session. On first load it lists the member ranks and, when a numeric wid is in the query string,
 * loads that offer's tiers, flag and product. ImageButton2_Click fills the product dropdown from a
 * search, and ImageButton1_Click reads the dropdown and posted form fields to insert or update the
 * offer and append tier rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_addwholesale : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            // Targets window.top, so a page loaded inside a frame sends the whole window to the
            // login page; Response.End stops the rest of the page from running.
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        ImageButton1.Attributes["onclick"] = "if (!CheckFrm()) return false;";
        // The two scripts run as one handler: if CheckFrm fails the click is cancelled, otherwise
        // the postback goes ahead only when CheckSelect returns true.
        ImageButton1.Attributes["onclick"] += "return CheckSelect(true,'update');";
        if (!IsPostBack)
        {
            Bind();
            if (Request.QueryString["wid"] != null)
            {
                upbind();
            }
        }
    }
    /// <summary>
    /// Fills the edit form from the wid query value; a non-numeric wid returns before anything is
    /// loaded. The product dropdown gets only the offer's current product, so that product stays
    /// selected until a search replaces the list.
    /// </summary>
    private void upbind()
    {
        long wid;
        if (!long.TryParse(Request.QueryString["wid"], out wid))
        {
            return;
        }
        string Sqlstr2 = "select * from DB_sale where wholesaleid=" + wid + "";
        DataSet ds2 = access.GreatDs(Sqlstr2);
        DataList2.DataSource = ds2;
        DataList2.DataBind();

        string Sqlstr1 = "select * from DB_Wholesale where wholesaleid=" + wid + "";
        DataTable dt1 = access.GreatDs(Sqlstr1).Tables[0];
        if (dt1.Rows.Count > 0)
        {
            visible.Checked = (Boolean)dt1.Rows[0]["visible"];
            long proid;
            if (!long.TryParse(dt1.Rows[0]["proid"].ToString(), out proid))
            {
                return;
            }
            string Sqlproid = "select * from DB_Shoppro where proid=" + proid + "";
            DataTable dtproid = access.GreatDs(Sqlproid).Tables[0];
            if (dtproid.Rows.Count > 0)
            {
                proname.Items.Add(new ListItem(dtproid.Rows[0]["proname"].ToString(), dtproid.Rows[0]["proid"].ToString()));
            }
        }
    }
    private void Bind()
    {
        string Sqlstr = "select * from DB_memberank order by rankid asc";
        DataSet ds = access.GreatDs(Sqlstr);
        DataList1.DataSource = ds;
        DataList1.DataBind();
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        long wid = 0;
        if (Request.QueryString["wid"] != null && !long.TryParse(Request.QueryString["wid"], out wid))
        {
            return;
        }
        long wholesaleid;
        long proid;
        if (!long.TryParse(proname.SelectedValue, out proid))
        {
            return;
        }

        // The next id is the largest existing wholesaleid plus one, so a top row of 41 gives 42,
        // and an empty table starts at 1. In edit mode this value is overwritten by wid below.
        string Sqlstr = "select * from DB_Wholesale order by wholesaleid desc";
        DataTable dt = access.GreatDs(Sqlstr).Tables[0];
        if (dt.Rows.Count > 0)
        {
            wholesaleid = Convert.ToInt32(dt.Rows[0]["wholesaleid"]) + 1;
        }
        else
        {
            wholesaleid = 1;
        }
        string rankid = "";
        // Same-named rank checkboxes arrive as one comma-joined value. Only numeric parts are
        // kept, so "1, 3,x" becomes "1,3", and a missing field gives an empty list.
        foreach (string part in (Request.Form["rankid"] ?? "").Split(','))
        {
            long rank;
            if (long.TryParse(part.Trim(), out rank))
            {
                rankid = rankid.Length == 0 ? rank.ToString() : rankid + "," + rank;
            }
        }
        if (Request.QueryString["wid"] != null)
        {
            wholesaleid = wid;
            access.DoSql("update DB_Wholesale set proid=?,rankid=?,visible=? where wholesaleid=?", proid, rankid, visible.Checked, wid);
            // Existing DB_sale tiers keep their rows and are moved to the new product; the loop
            // below inserts the posted tiers as additional rows.
            access.DoSql("update DB_sale set proid=? where wholesaleid=?", proid, wid);
        }
        else
        {
            string sqlinsert = "insert into DB_Wholesale(wholesaleid,proid,rankid,visible) values(" + wholesaleid + "," + proid + ",'" + rankid + "'," + visible.Checked + ")";
            access.DoSql(sqlinsert);
        }

        //添加批发的数量和价格
        string[] nums = Request.Form["text"].Split(',');
        string[] prices = Request.Form["text1"].Split(',');
        // The posted "text" and "text1" fields are paired by position. A pair is inserted only
        // when both parts parse as decimals, so quantities "10,,50" with prices "9.5,8,7" add rows
        // for the first and third entries only.
        for (int i = 0; i < nums.Length; i++)
        {
            decimal num;
            decimal price;
            if (nums[i] != "" && prices[i] != "" && decimal.TryParse(nums[i], out num) && decimal.TryParse(prices[i], out price))
            {
                string childsql = "insert into DB_sale(wholesaleid,proid,nums,prices) values(" + wholesaleid + "," + proid + "," + nums[i] + "," + prices[i] + ")";
                access.DoSql(childsql);
            }
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        string Sqlstr = "select * from DB_Shoppro where visible=true";
        // The filter is added only when re.replace returns a non-null value; otherwise every
        // visible product is listed.
        if (re.replace(keyname.Value) != null)
        {
            Sqlstr = Sqlstr + " and (proname like '%" + re.replace(keyname.Value) + "%' or procode like '%" + re.replace(keyname.Value) + "%')";
        }
        DataTable dt = access.GreatDs(Sqlstr).Tables[0];
        // The list is cleared first, so a search with no matches leaves the dropdown empty, and
        // the save handler then returns without saving.
        proname.Items.Clear();
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                proname.Items.Add(new ListItem(dr["proname"].ToString(), dr["proid"].ToString()));
            }
        }
    }
}

/*
 * Admin list of wholesale offers in a paged GridView with custom pager controls. Page_Load turns
 * away requests without an admin session. On first load it binds the grid, then Bind applies a
 * toggle or delete action named in the query string and redirects back to the bare page so the
 * list reloads. As each row binds, its product id, rank ids and visibility flag become a product
 * name, rank names and a clickable toggle icon. Pager buttons and the page dropdown set
 * GridView1.PageIndex and rebind through GridViewBind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_wholesale : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            GridViewBind("");
            Bind();
        }
    }
    private void Bind()
    {
        // Runs only when both wid and action are present; an unknown action or a non-numeric wid
        // changes nothing but still redirects.
        if (Request.QueryString["wid"] != null && Request.QueryString["action"] != null)
        {
            string strsql;
            long wid;
            if (long.TryParse(Request.QueryString["wid"], out wid))
            {
                // yes1 comes from the icon shown for visible offers, so it hides the offer; no1
                // shows it again.
                if (Request.QueryString["action"] == "yes1")
                {
                    strsql = "update DB_wholesale set visible=0 where wholesaleid=" + wid + "";
                    access.DoSql(strsql);
                }
                if (Request.QueryString["action"] == "no1")
                {
                    strsql = "update DB_wholesale set visible=1 where wholesaleid=" + wid + "";
                    access.DoSql(strsql);
                }
                if (Request.QueryString["action"] == "del")
                {
                    strsql = "delete from DB_wholesale where wholesaleid=" + wid + "";
                    access.DoSql(strsql);

                    // The offer's tier rows in DB_sale are removed along with the offer itself.
                    strsql = "delete from DB_sale where wholesaleid=" + wid + "";
                    access.DoSql(strsql);
                }
            }
            // Redirecting to the page without a query string drops the action, so a refresh does
            // not repeat it.
            Response.Write("<script language='javascript'>window.location.href='wholesale.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// Rebinds the full DB_wholesale table at the current PageIndex, then brings the page labels,
    /// pager buttons and page dropdown in line with it.
    /// </summary>
    private void GridViewBind(String Sqlsort)
    {
        string Sqlstr = "select * from DB_wholesale";
        DataTable dt = access.GreatDs(Sqlstr).Tables[0];
        GridView1.DataSource = dt.DefaultView;
        GridView1.DataBind();
        //记录，页数实现
        LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
        LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
        LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
        //总页数为0
        if (dt.Rows.Count == 0)
        {
            btnFirst.Visible = false;
            btnPrev.Visible = false;
            btnNext.Visible = false;
            btnLast.Visible = false;
            LblCurrentIndex.Visible = false;
            LblPageCount.Visible = false;
            LblRecordCount.Visible = false;
        }
        //总页数为1
        else
            if (GridView1.PageCount == 1)
            {
                btnFirst.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnLast.Visible = false;
            }
        //DataList一级分页导航       
        btnFirst.CommandName = "1";
        // CommandName holds a 1-based page number that PagerButtonClick converts back. Since
        // PageIndex is 0-based, PageIndex itself is the previous page and PageIndex + 2 the next:
        // on the third page (PageIndex 2), Prev holds "2" and Next "4", and Prev stays "1" on the
        // first page.
        btnPrev.CommandName = (GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString();
        btnNext.CommandName = (GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
        btnLast.CommandName = GridView1.PageCount.ToString();
        //DataList二级分页导航
        ddlCurrentPage.Items.Clear();
        // Dropdown entries are page numbers 1..PageCount, so each item's index equals the 0-based
        // PageIndex it selects.
        for (int i = 1; i <= GridView1.PageCount; i++)
        {
            ddlCurrentPage.Items.Add(i.ToString());
        }
        ddlCurrentPage.SelectedIndex = GridView1.PageIndex;

    }
    protected void PagerButtonClick(object sender, EventArgs e)
    {
        // Subtracts one to turn the 1-based CommandName into GridView's 0-based PageIndex.
        GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
        GridViewBind("");
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only header and data rows that contain CheckBox1 are processed; the header checkbox gets
        // a select-all handler.
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox cb = (CheckBox)e.Row.FindControl("CheckBox1");
            if (cb != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //绑定产品
                    string Sqlstr;
                    long proid;
                    // Cell 1 arrives holding the product id and is replaced by the product name
                    // when a matching product exists; otherwise the id stays.
                    if (long.TryParse(e.Row.Cells[1].Text, out proid))
                    {
                        Sqlstr = "select top 1 * from DB_shoppro where proid=" + proid;
                        DataTable dtshop = access.GreatDs(Sqlstr).Tables[0];
                        if (dtshop.Rows.Count > 0)
                        {
                            e.Row.Cells[1].Text = dtshop.Rows[0]["proname"].ToString();
                        }
                    }

                    //会员等级绑定
                    string rankids = RankIdList(e.Row.Cells[2].Text);
                    DataTable dt = new DataTable();
                    if (rankids.Length > 0)
                    {
                        Sqlstr = "select * from DB_Memberank where rankid in(" + rankids + ")";
                        dt = access.GreatDs(Sqlstr).Tables[0];
                    }
                    if (dt.Rows.Count > 0)
                    {
                        // Each rank name is appended with a leading comma after a non-breaking
                        // space, so ranks A and B display as "&nbsp;,A,B".
                        e.Row.Cells[2].Text = "&nbsp;";
                        foreach (DataRow dr in dt.Rows)
                        {
                            TableCell cell;
                            cell = e.Row.Cells[2];
                            cell.Text = cell.Text + "," + dr["rank"].ToString() + "";
                        }
                    }
                    // Cell 3 carries the visibility flag and cell 4 the wholesaleid used in the
                    // toggle link, whose action is the one Bind interprets.
                    if (e.Row.Cells[3].Text == "True")
                    {
                        e.Row.Cells[3].Text = "<a href=wholesale.aspx?action=yes1&amp;wid=" + e.Row.Cells[4].Text + "><img src='../images/yes.gif' border='0' /></a>";
                    }
                    else
                    {
                        e.Row.Cells[3].Text = "<a href=wholesale.aspx?action=no1&amp;wid=" + e.Row.Cells[4].Text + "><img src='../images/no.gif' border='0' /></a>";
                    }
                    // The row's colour at bind time is captured for onmouseout, so moving the
                    // pointer away restores it.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    cb.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                // The wholesaleid column is hidden on header and data rows alike, so the id feeds
                // the links without being displayed.
                e.Row.Cells[4].Visible = false;
            }
        }
    }
    /// <summary>
    /// Keeps only comma-separated parts that parse as long and re-joins them without spaces: "1,
    /// 2,abc" gives "1,2", and text with no numbers gives "".
    /// </summary>
    private static string RankIdList(string text)
    {
        string list = "";
        foreach (string part in text.Split(','))
        {
            long rank;
            if (long.TryParse(part.Trim(), out rank))
            {
                list = list.Length == 0 ? rank.ToString() : list + "," + rank;
            }
        }
        return list;
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sorting is handled by rebinding the grid through GridViewBind.
        string Sqlsort = "select * from DB_wholesale";
        GridViewBind(Sqlsort);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndex maps straight to the 0-based page index because the items were added
        // starting at page 1.
        GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
        GridViewBind("");
    }
}

/*
 * Lists the current language's topics in a paged GridView and applies one-click admin actions
 * taken from the query string. Page_Load checks the admin session, then on a first request binds
 * the grid and calls Bind, which for a tid plus an action runs one update or delete and redirects
 * to the bare list. Each grid row turns cell 3 into a link carrying the opposite action, and the
 * pager buttons and page drop-down all rebind through GridViewBind after setting
 * GridView1.PageIndex.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_topic : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the admin session flag, a script sends the whole frame set to the login page,
        // and Response.End stops the request so nothing below runs.
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            // The grid is bound before Bind runs; when an action is present, Bind ends the
            // response with a redirect script, so the browser lands on a freshly loaded list.
            GridViewBind(""); 
            Bind();
        }

    }
    /// <summary>
    /// Returns tid as plain digits, or "0" when it is missing or not a whole number, e.g. "007"
    /// gives "7" and "5x" gives "0", so only a number reaches the SQL text.
    /// </summary>
    private string TopicId()
    {
        long tid;
        if (long.TryParse(Request.QueryString["tid"], out tid))
        {
            return tid.ToString();
        }
        return "0";
    }
    private void Bind()
    {
        // Runs only when both tid and action are present; an action matching none of the five
        // names still reaches the redirect below.
        if (Request.QueryString["tid"] != null && Request.QueryString["action"] != null)
        {
            string sqlShoperate;
            // yes1 hides a topic (visible=0) and no1 shows it; yes2 and no2 do the same for isnew,
            // and del removes the row.
            if (Request.QueryString["action"] == "yes1")
            {
                sqlShoperate = "update DB_Topic set visible=0 where topicid=" + TopicId() + "";
                access.DoSql(sqlShoperate);
            }
            if (Request.QueryString["action"] == "no1")
            {
                sqlShoperate = "update DB_Topic set visible=1 where topicid=" + TopicId() + "";
                access.DoSql(sqlShoperate);
            }
            if (Request.QueryString["action"] == "yes2")
            {
                sqlShoperate = "update DB_Topic set isnew=0 where topicid=" + TopicId() + "";
                access.DoSql(sqlShoperate);
            }
            if (Request.QueryString["action"] == "no2")
            {
                sqlShoperate = "update DB_Topic set isnew=1 where topicid=" + TopicId() + "";
                access.DoSql(sqlShoperate);
            }
            if (Request.QueryString["action"] == "del")
            {
                sqlShoperate = "delete from DB_Topic where topicid=" + TopicId() + "";
                access.DoSql(sqlShoperate);
            }
            // Redirecting to topic.aspx without the query string means a refresh reloads the plain
            // list instead of repeating the action.
            Response.Write("<script language='javascript'>window.location.href='topic.aspx';</script>");
            Response.End();        
        }
    }
    private void GridViewBind(string Sqlsort)
    {
        // Every topic for info.languages("") is reloaded on each call, and the GridView slices out
        // the current page itself.
        string sqlShoperate = "select * from DB_Topic where languages=" + info.languages("") + "";
        DataTable dtShoperate = access.GreatDs(sqlShoperate).Tables[0];
        GridView1.DataSource = dtShoperate.DefaultView;
        GridView1.DataBind();
        LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
        LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
        LblRecordCount.Text = "总计 " + dtShoperate.Rows.Count.ToString() + "个记录";
        // With no rows, the pager buttons and all three labels are hidden; with a single page,
        // only the buttons are hidden and the labels stay.
        if (dtShoperate.Rows.Count == 0)
        {
            this.btnFirst.Visible = false;
            this.btnPrev.Visible = false;
            this.btnNext.Visible = false;
            this.btnLast.Visible = false;
            this.LblCurrentIndex.Visible = false;
            this.LblPageCount.Visible = false;
            this.LblRecordCount.Visible = false;
        }
        else if (GridView1.PageCount == 1)
        {
            this.btnFirst.Visible = false;
            this.btnPrev.Visible = false;
            this.btnNext.Visible = false;
            this.btnLast.Visible = false;
        }
        // CommandName holds a 1-based target page that PagerButtonClick turns back into an index;
        // e.g. on the second of three pages (PageIndex 1), First=1, Prev=1, Next=3, Last=3.
        btnFirst.CommandName = "1";
        btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
        btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
        btnLast.CommandName = GridView1.PageCount.ToString();
        ddlCurrentPage.Items.Clear();
        // The drop-down lists pages 1..PageCount, so its SelectedIndex equals the zero-based
        // PageIndex that DropDownList1_SelectedIndexChanged copies back.
        for (int i = 1; i <= GridView1.PageCount; i++)
        {
            ddlCurrentPage.Items.Add(i.ToString());
        }
        //设置当前页下拉框默认值为当前页码
        ddlCurrentPage.SelectedIndex = GridView1.PageIndex;

    }
    protected void PagerButtonClick(object sender, EventArgs e)
    {
        int pageIndex = Convert.ToInt32(((LinkButton)sender).CommandName);
        GridView1.PageIndex = pageIndex - 1;
        GridViewBind(""); 
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)//绑定

    {
        if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
        {
            // Only header and data rows that contain CheckBox1 are changed; cell 4 is expected to
            // hold the topic id.
            CheckBox chbx = (CheckBox)e.Row.FindControl("CheckBox1");
            if (chbx != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Cells[1].Width = 180;
                    // When cell 3 reads "True", it becomes a yes-icon link with action yes2, for
                    // which Bind sets isnew=0; otherwise it becomes a no-icon link with no2, which
                    // sets isnew=1, so each click flips the flag.
                    if (e.Row.Cells[3].Text == "True")
                    {
                        e.Row.Cells[3].Text = "<a href=topic.aspx?action=yes2&amp;tid=" + e.Row.Cells[4].Text + "><img src='../images/yes.gif' border='0' /></a>";
                    }
                    else
                    {
                        e.Row.Cells[3].Text = "<a href=topic.aspx?action=no2&amp;tid=" + e.Row.Cells[4].Text + "><img src='../images/no.gif' border='0' /></a>";
                    }
                    // The mouse-out handler restores the background colour the row had at bind
                    // time, written into the script as a literal.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    chbx.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                // The id column is hidden only after its text has been copied into the links
                // above.
                e.Row.Cells[4].Visible = false;////隐藏一列


            }
        }

    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)//排序
    {
        string Sqlsort = "select * from DB_Topic where languages=" + info.languages("") + "";
        GridViewBind(Sqlsort); 
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
        GridViewBind(""); 
    }
}

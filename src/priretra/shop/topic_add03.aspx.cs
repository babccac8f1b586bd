/*
 * Edits a topic's rich-text content in FCKeditor1: a first request with a tid loads the stored
 * content, and ImageButton1 writes it back and reloads the page with the same tid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_topic_add03 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // clicka on the client must return true for the save to post back.
        ImageButton1.Attributes["onclick"] = "return clicka()";
        if (!IsPostBack)
        {
            if (Request.QueryString["tid"] != null)
            {
                upbind();
            }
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
    private void upbind()
    {
        string sqlTopic = "select top 1 * from DB_Topic where topicid=" + TopicId();
        DataTable dtTopic = access.GreatDs(sqlTopic).Tables[0];
        if (dtTopic.Rows.Count > 0)
        {
            FCKeditor1.Value = dtTopic.Rows[0]["content"].ToString();
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Request.QueryString["tid"] != null)
        {
            // Single quotes are doubled so the text stays inside the SQL string literal, e.g. it's
            // becomes it''s; without a tid the click does nothing.
            string sqltopic = "update DB_Topic set content='" + FCKeditor1.Value.Replace("'", "''") + "' where topicid=" + TopicId() + "";
            access.DoSql(sqltopic);
            Response.Write("<script language='javascript'>alert('专题介绍修改成功');window.location.href='topic_add03.aspx?tid=" + TopicId() + "';</script>");
            Response.End();
        }
    }
}

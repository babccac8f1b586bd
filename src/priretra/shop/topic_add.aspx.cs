/*
 * Adds or edits one DB_Topic record. A tid in the query string puts the form in edit mode: the
 * first load copies the row into the controls, and the submit builds an UPDATE. Without a tid, the
 * submit computes the next id, INSERTs the row, and adds a DB_Flash row when isflash is checked.
 * Button1 uploads a picture and puts its path into pic, which a later submit stores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_shop_topic_add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // The client-side CheckFrm function must return true for the image button to post back.
        ImageButton1.Attributes["onclick"] = "return CheckFrm();";
        if (!IsPostBack)
        {
            // Filling the controls only on the first request keeps posted-back edits from being
            // overwritten by the stored values.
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
    /// <summary>
    /// Turns form input into a whole-number string, with "0" for blank or invalid text such as
    /// "3.5".
    /// </summary>
    private string NumberValue(string value)
    {
        long number;
        if (long.TryParse(value, out number))
        {
            return number.ToString();
        }
        return "0";
    }
    private void upbind()
    {
        string sqlTopic = "select * from DB_Topic where topicid=" + TopicId() + "";
        DataTable dtTopic = access.GreatDs(sqlTopic).Tables[0];
        if (dtTopic.Rows.Count > 0)
        {
            topic.Value=dtTopic.Rows[0]["topic"].ToString();
            time1.Value=dtTopic.Rows[0]["time1"].ToString();
            time2.Value=dtTopic.Rows[0]["time2"].ToString();
            pic.Text = dtTopic.Rows[0]["pic"].ToString();
            picurl.Value=dtTopic.Rows[0]["picurl"].ToString();
            topicorder.Value=dtTopic.Rows[0]["topicorder"].ToString();
            topicpage.Value=dtTopic.Rows[0]["topicpage"].ToString();
            topictitle.Value=dtTopic.Rows[0]["topictitle"].ToString();
            // SelectedValue must match an existing list item or the DropDownList throws; the
            // Boolean casts below likewise need non-null boolean columns.
            topicopen.SelectedValue = dtTopic.Rows[0]["topicopen"].ToString();
            location.SelectedValue = dtTopic.Rows[0]["location"].ToString();
            isnew.Checked = (Boolean)dtTopic.Rows[0]["isnew"];
            visible.Checked = (Boolean)dtTopic.Rows[0]["visible"];
            isflash.Checked = (Boolean)dtTopic.Rows[0]["isflash"];
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        string sqlTopic;
        if (this.Request.QueryString["tid"] != null)
        {
            // Text fields pass through re.replace and numbers through NumberValue; checkbox states
            // concatenate as True or False, and the two ? placeholders take time1, then time2.
            sqlTopic = "update DB_Topic set topic='" + re.replace(topic.Value) + "',topicopen=" + NumberValue(topicopen.SelectedValue) + ",topictitle='" + re.replace(topictitle.Value) + "',topicpage=" + NumberValue(topicpage.Value) + ",topicorder=" + NumberValue(topicorder.Value) + ",isnew=" + isnew.Checked + ",visible=" + visible.Checked + ",pic='" + re.replace(pic.Text) + "',picurl='" + re.replace(picurl.Value) + "',isflash=" + isflash.Checked + ",location=" + NumberValue(location.SelectedValue) + ",languages=" + info.languages("") + ",time1=?,time2=? where topicid=" + TopicId() + "";
            access.DoSql(sqlTopic, time1.Value, time2.Value);
            Response.Write("<script language='javascript'>alert('专题信息修改成功');window.location.href='topic.aspx';</script>");
            Response.End();
        }
        else
        {
            // The new id is the highest existing topicid plus one, e.g. 41 gives 42, or 1 for an
            // empty table; only the first row of the descending list is used.
            sqlTopic = "select * from DB_Topic order by topicid desc";
            DataTable dtTopic = access.GreatDs(sqlTopic).Tables[0];
            long topicid;
            if (dtTopic.Rows.Count > 0)
            {
                topicid = Convert.ToInt32(dtTopic.Rows[0]["topicid"]) + 1;
            }
            else
            {
                topicid = 1;
            }
            // The column list and the value list must stay in the same order, ending with time1
            // and time2 bound to the two placeholders.
            sqlTopic = "insert into DB_Topic (topicid,topic,topicopen,topictitle,topicpage,topicorder,isnew,visible,pic,picurl,isflash,location,languages,time1,time2) values (" + topicid.ToString() + ",'" + re.replace(topic.Value) + "'," + NumberValue(topicopen.SelectedValue) + ",'" + re.replace(topictitle.Value) + "'," + NumberValue(topicpage.Value) + "," + NumberValue(topicorder.Value) + "," + isnew.Checked + "," + visible.Checked + ",'" + re.replace(pic.Text) + "','" + re.replace(picurl.Value) + "'," + isflash.Checked + "," + NumberValue(location.SelectedValue) + "," + info.languages("") + ",?,?)";
            access.DoSql(sqlTopic, time1.Value, time2.Value);
            // Only the insert path writes DB_Flash; its link is picurl plus ?topic_id=, e.g.
            // picurl topic.aspx and id 42 give topic.aspx?topic_id=42.
            if (isflash.Checked)
            {
                sqlTopic = "insert into DB_Flash (flashname,flashpic,flashurl,visible,topicid,modelid) values ('" + re.replace(topic.Value) + "','" + re.replace(pic.Text) + "','" + re.replace(picurl.Value) + "?topic_id=" + topicid.ToString() + "',1," + topicid.ToString() + "," + info.model("") + ")";
                access.DoSql(sqlTopic);
            }
            Response.Write("<script language='javascript'>alert('专题信息添加成功');window.location.href='topic_add.aspx';</script>");
            Response.End();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string path;
        upload A_Upload = new upload();
        // Up's result is parsed as an index into Resup, and that message is written to the
        // response, so the result must be a numeric string.
        path = A_Upload.Up(file1, "../../uploadfile/flash/");
        Response.Write(A_Upload.Resup[Convert.ToInt32(path)]);

        // pic receives the site-relative flash folder followed by A_Upload.s.
        pic.Text = "/uploadfile/flash/" + A_Upload.s;
        
    }
}

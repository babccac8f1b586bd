/*
 * Checks the posted admin name and password with FormsAuthentication.Authenticate, which reads the
 * credentials kept in configuration; on success it stores the name in Session["Adminlogin"] and
 * opens the topic list, otherwise it shows an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;

public partial class priretra_login : System.Web.UI.Page
{
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FormsAuthentication.Authenticate(adminname.Value, adminpwd.Value))
        {
            Session["Adminlogin"] = adminname.Value;
            Response.Redirect("shop/topic.aspx");
        }
        else
        {
            Response.Write("<script language=javascript>alert('用户名或密码错误');</script>");
        }
    }
}

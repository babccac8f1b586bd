/*
 * Checks the admin topic list: it turns away visitors who are not signed in, lists only topics
 * with languages 1, switches the two flags by links, deletes rows and pages through them. Each
 * test clears DB_Topic itself and inserts rows with raw SQL through the shared Site, then reads
 * shop/topic.aspx as the signed-in admin. The database is shared across the collection, so a test
 * sees rows left by other tests unless it deletes them first.
 */
using System.Collections.Generic;
using Xunit;

[Collection("site")]
public class TopicListTests
{
    private readonly Site site;

    public TopicListTests(Site site)
    {
        this.site = site;
    }

    private void Topics(int count, int languages)
    {
        for (int i = 1; i <= count; i++)
        {
            // Rows are named 专题<languages>-<i>; for example, Topics(2, 1) adds 专题1-1 and 专题1-2.
            // isnew and visible start at 0, and with those values the page offers the no1 and no2
            // links.
            site.Sql("insert into DB_Topic (topic,isnew,visible,isflash,languages) values ('专题" + languages + "-" + i + "',0,0,0," + languages + ")");
        }
    }

    [Fact]
    public void AdminPageWithoutSignInSendsToLogin()
    {
        // Without a session the page returns script that sends the top window to the login page,
        // rather than an HTTP redirect.
        Assert.Contains("window.top.location.href='../login.aspx'", new Client(site.Url).Get("shop/topic.aspx"));
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var client = new Client(site.Url);
        string page = client.SignIn("wrong");
        Assert.Contains("用户名或密码错误", page);
        Assert.DoesNotContain("专题管理", page);
        // After a refused sign-in, this client's session still has no admin rights.
        Assert.Contains("login.aspx", client.Get("shop/topic.aspx"));
    }

    [Fact]
    public void ListShowsTopicsOfSiteLanguage()
    {
        site.Sql("delete from DB_Topic");
        Topics(1, 1);
        Topics(1, 2);
        string page = site.Admin.Get("shop/topic.aspx");
        // Only the languages 1 topic is shown; the one with languages 2 is left out.
        Assert.Contains("专题1-1", page);
        Assert.DoesNotContain("专题2-1", page);
    }

    [Fact]
    public void TogglesAndDeleteChangeTheList()
    {
        site.Sql("delete from DB_Topic");
        Topics(1, 1);
        string tid = site.Sql("select topicid from DB_Topic");
        Assert.Contains("action=no1&amp;tid=" + tid, site.Admin.Get("shop/topic.aspx"));
        Assert.Contains("action=no2&amp;tid=" + tid, site.Admin.Get("shop/topic.aspx"));
        // no1 and no2 each switch one flag, after which the page offers yes1 and yes2 for that
        // topic; in the markup, & in the links appears as &amp;.
        site.Admin.Get("shop/topic.aspx?action=no1&tid=" + tid);
        site.Admin.Get("shop/topic.aspx?action=no2&tid=" + tid);
        string page = site.Admin.Get("shop/topic.aspx");
        Assert.Contains("action=yes1&amp;tid=" + tid, page);
        Assert.Contains("action=yes2&amp;tid=" + tid, page);
        // yes2 switches back only the second flag, so the second link returns to no2.
        site.Admin.Get("shop/topic.aspx?action=yes2&tid=" + tid);
        Assert.Contains("action=no2&amp;tid=" + tid, site.Admin.Get("shop/topic.aspx"));
        site.Admin.Get("shop/topic.aspx?action=del&tid=" + tid);
        Assert.DoesNotContain("专题1-1", site.Admin.Get("shop/topic.aspx"));
    }

    [Fact]
    public void PagerReachesPageTwoAndBack()
    {
        site.Sql("delete from DB_Topic");
        // Eleven rows make 共 2页, and 专题1-11 appears only on page two.
        Topics(11, 1);
        string page = site.Admin.Get("shop/topic.aspx");
        Assert.Contains("共 2页", page);
        Assert.DoesNotContain("专题1-11<", page);
        // Pager buttons are pressed as postbacks by setting __EVENTTARGET. Each post replays the
        // hidden fields of the previous response.
        page = site.Admin.Post("shop/topic.aspx", page, new() { ["__EVENTTARGET"] = "btnNext" });
        Assert.Contains("当前第 2页", page);
        Assert.Contains("专题1-11<", page);
        page = site.Admin.Post("shop/topic.aspx", page, new() { ["__EVENTTARGET"] = "btnPrev" });
        Assert.Contains("当前第 1页", page);
        // Jumping through the drop-down needs both the event target and the chosen page value,
        // here 2.
        page = site.Admin.Post("shop/topic.aspx", page, new() { ["__EVENTTARGET"] = "ddlCurrentPage", ["ddlCurrentPage"] = "2" });
        Assert.Contains("专题1-11<", page);
        page = site.Admin.Post("shop/topic.aspx", page, new() { ["__EVENTTARGET"] = "btnFirst" });
        Assert.DoesNotContain("专题1-11<", page);
    }
}

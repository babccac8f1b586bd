/*
 * Drives the topic editing pages. topic_add.aspx handles a topic's fields, its flash entry and
 * picture upload; topic_add02.aspx handles choosing products between two list boxes;
 * topic_add03.aspx handles the introduction text. Tests insert a topic, post each page back
 * through the admin client with the fields a browser would send, then check the result with SQL or
 * in the returned HTML. The product tests depend on the products seeded by shop.sql, such as 风衣
 * with id 3.
 */
using System.Collections.Generic;
using Xunit;

[Collection("site")]
public class TopicPagesTests
{
    private readonly Site site;

    public TopicPagesTests(Site site)
    {
        this.site = site;
    }

    private string Topic(string name)
    {
        // Sets topicopen and isnew to 1, so the edit page has non-default values to show. The new
        // topicid is read with last_insert_rowid in the same sqlite3 call, because another call
        // would open a fresh connection.
        return site.Sql("insert into DB_Topic (topic,topicopen,location,isnew,visible,isflash,languages) values ('" + name + "',1,1,1,0,0,1); select last_insert_rowid()");
    }

    private string Products(string tid, string page, Dictionary<string, string> fields)
    {
        // Each post goes to topic_add02.aspx with this tid; page supplies the hidden fields from
        // the previous response.
        return site.Admin.Post("shop/topic_add02.aspx?tid=" + tid, page, fields);
    }

    private static Dictionary<string, string> Search(string type, string brand, string key)
    {
        // ImageButton2.x and .y are how a click on an image button is posted. The tests pass 0 for
        // a type or brand they don't filter on.
        return new() { ["typeid"] = type, ["propinpai"] = brand, ["keyname"] = key, ["ImageButton2.x"] = "1", ["ImageButton2.y"] = "1" };
    }

    private static string Left(string page)
    {
        // Cuts the HTML from the left list box up to the right one, so matches count only products
        // offered for choosing; it throws if either id is missing.
        return page.Substring(page.IndexOf("id=\"lbLeft\""), page.IndexOf("id=\"lbRight\"") - page.IndexOf("id=\"lbLeft\""));
    }

    [Fact]
    public void AddStoresTopicAndFlash()
    {
        site.Sql("delete from DB_Topic");
        string page = site.Admin.Get("shop/topic_add.aspx");
        // The name contains a quote, to show it is stored intact. isflash on also creates a
        // DB_Flash row whose url is picurl with ?topic_id=<new id> appended.
        page = site.Admin.Post("shop/topic_add.aspx", page, new() { ["topic"] = "夏季'特卖", ["time1"] = "2027-06-01", ["time2"] = "2027-06-30", ["picurl"] = "/summer.aspx", ["topicopen"] = "1", ["location"] = "0", ["isflash"] = "on", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Contains("专题信息添加成功", page);
        // The doubled quote is SQLite's escape for 夏季'特卖; the query also proves that languages 1
        // and isflash 1 were stored.
        string tid = site.Sql("select topicid from DB_Topic where topic='夏季''特卖' and time1='2027-06-01' and time2='2027-06-30' and languages=1 and isflash=1");
        Assert.Equal("/summer.aspx?topic_id=" + tid, site.Sql("select flashurl from DB_Flash where topicid=" + tid));
        // The list page encodes the quote as &#39;.
        Assert.Contains("夏季&#39;特卖", site.Admin.Get("shop/topic.aspx"));
    }

    [Fact]
    public void EditShowsAndUpdatesTopic()
    {
        string tid = Topic("秋季");
        string page = site.Admin.Get("shop/topic_add.aspx?tid=" + tid);
        Assert.Contains("value=\"秋季\"", page);
        // topicopen 1 from Topic shows as the selected 新窗口 option, and isnew 1 as a checked box.
        Assert.Contains("<option selected=\"selected\" value=\"1\">新窗口", page);
        Assert.Contains("id=\"isnew\" type=\"checkbox\" name=\"isnew\" checked=\"checked\"", page);
        // isnew is left out, as a browser leaves out unchecked boxes, so it is cleared; visible on
        // sets visible.
        page = site.Admin.Post("shop/topic_add.aspx?tid=" + tid, page, new() { ["topic"] = "深秋", ["time1"] = "2027-10-01", ["time2"] = "2027-10-31", ["topicopen"] = "0", ["location"] = "1", ["visible"] = "on", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Contains("专题信息修改成功", page);
        // Columns come back joined by | in select order.
        Assert.Equal("深秋|0|0|1|2027-10-01|2027-10-31", site.Sql("select topic,topicopen,isnew,visible,time1,time2 from DB_Topic where topicid=" + tid));
    }

    [Fact]
    public void UploadSavesPictureUnderNewName()
    {
        string page = site.Admin.Get("shop/topic_add.aspx");
        // Pressing upload with no file returns the 请选择要上传的文件 alert.
        Assert.Contains("请选择要上传的文件", site.Admin.Post("shop/topic_add.aspx", page, new() { ["Button1"] = "上传" }));
        // This post reuses the page from the first GET, not the alert response.
        page = site.Admin.Post("shop/topic_add.aspx", page, new() { ["Button1"] = "上传" }, "pic.gif");
        // The saved path is put in the pic field. It keeps the .gif extension but not the client
        // name pic, and the file must exist under the copied site.
        string pic = System.Text.RegularExpressions.Regex.Match(page, "value=\"(/uploadfile/flash/\\w+\\.gif)\" name=\"pic\"").Groups[1].Value;
        Assert.NotEqual("/uploadfile/flash/pic.gif", pic);
        Assert.True(site.Exists(pic), pic);
    }

    [Fact]
    public void ProductsAreChosenSavedAndRemoved()
    {
        string tid = Topic("冬季");
        string page = site.Admin.Get("shop/topic_add02.aspx?tid=" + tid);
        // Key A00 finds 纯棉衬衫 but not 风衣; filtering on type 1 then lists 风衣.
        page = Products(tid, page, Search("0", "0", "A00"));
        Assert.Contains("纯棉衬衫", Left(page));
        Assert.DoesNotContain("风衣", Left(page));
        page = Products(tid, page, Search("1", "0", ""));
        Assert.Contains("风衣", Left(page));
        // Product 3 is moved right twice, >> then moves whatever the left list still holds, and
        // saving stores proids 1, 2 and 3 with no duplicate.
        page = Products(tid, page, new() { ["lbLeft"] = "3", ["btnToRight"] = ">" });
        page = Products(tid, page, new() { ["lbLeft"] = "3", ["btnToRight"] = ">" });
        page = Products(tid, page, new() { ["btnToAllRight"] = ">>" });
        page = Products(tid, page, new() { ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        // sqlite3 separates rows with newlines, so 1\n2\n3 is three rows in proid order.
        Assert.Equal("1\n2\n3", site.Sql("select proid from DB_Topicpro where topicid=" + tid + " order by proid"));
        page = site.Admin.Get("shop/topic_add02.aspx?tid=" + tid);
        // A fresh GET shows the saved products in the right list.
        Assert.Contains("<option value=\"3\">风衣</option>", page.Substring(page.IndexOf("id=\"lbRight\"")));
        // Moving product 3 back to the left removes its DB_Topicpro row at once, without a save.
        page = Products(tid, page, new() { ["lbRight"] = "3", ["btnToLeft"] = "<" });
        Assert.Equal("1\n2", site.Sql("select proid from DB_Topicpro where topicid=" + tid + " order by proid"));
        // << removes every row of the topic; empty sqlite3 output trims to "".
        Products(tid, page, new() { ["btnToAllLeft"] = "<<" });
        Assert.Equal("", site.Sql("select proid from DB_Topicpro where topicid=" + tid));
    }

    [Fact]
    public void BrandFilterListsOnlyThatBrand()
    {
        string tid = Topic("品牌");
        string page = site.Admin.Get("shop/topic_add02.aspx?tid=" + tid);
        // Brand 1 lists 纯棉衬衫 but not 风衣.
        page = Left(Products(tid, page, Search("0", "1", "")));
        Assert.Contains("纯棉衬衫", page);
        Assert.DoesNotContain("风衣", page);
    }

    [Fact]
    public void ProductOnTheRightIsNotAddedTwice()
    {
        string tid = Topic("重复");
        string page = site.Admin.Get("shop/topic_add02.aspx?tid=" + tid);
        page = Products(tid, page, Search("0", "0", ""));
        page = Products(tid, page, new() { ["lbLeft"] = "2", ["btnToRight"] = ">" });
        page = Products(tid, page, new() { ["lbLeft"] = "2", ["btnToRight"] = ">" });
        // Moving product 2 right a second time must not add a second option with value 2 to the
        // right list.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(page.Substring(page.IndexOf("id=\"lbRight\"")), "<option value=\"2\">"));
    }

    [Fact]
    public void SaveGoesBackToTheTopicNumberOnly()
    {
        string tid = Topic("引号");
        var save = new Dictionary<string, string> { ["FCKeditor1"] = "", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" };
        // A tid with a quote appended, such as 5', is not a number, so the script returned after
        // saving leads back with tid=0; topic_add03 below does the same.
        Assert.Contains("topic_add02.aspx?tid=0';", Products(tid + "'", site.Admin.Get("shop/topic_add02.aspx?tid=" + tid), save));
        Assert.Contains("topic_add03.aspx?tid=0';", site.Admin.Post("shop/topic_add03.aspx?tid=" + tid + "'", site.Admin.Get("shop/topic_add03.aspx?tid=" + tid), save));
    }

    [Fact]
    public void IntroductionIsSavedAndShown()
    {
        string tid = Topic("介绍");
        string page = site.Admin.Get("shop/topic_add03.aspx?tid=" + tid);
        // The introduction contains a quote and HTML tags, to show both are stored as posted.
        page = site.Admin.Post("shop/topic_add03.aspx?tid=" + tid, page, new() { ["FCKeditor1"] = "<p>It's <b>新品</b></p>", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Contains("专题介绍修改成功", page);
        // The editor writes its text HTML-encoded inside a textarea, so the stored tags show as
        // &lt;p&gt; and the quote as &#39;.
        Assert.Contains("&lt;p&gt;It&#39;s &lt;b&gt;新品&lt;/b&gt;&lt;/p&gt;</textarea>", site.Admin.Get("shop/topic_add03.aspx?tid=" + tid));
    }
}

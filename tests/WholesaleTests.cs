/*
 * Checks the wholesale offer pages. addwholesale.aspx creates and edits an offer with its quantity
 * and price tiers; wholesale.aspx lists, switches and deletes offers. A last test checks that a
 * group of other admin pages open. Offers are stored in DB_Wholesale and tiers in DB_sale, linked
 * by wholesaleid. Offer inserts one offer for product 2 with ranks 1,2 and a tier of 10 at 9.5,
 * and returns its id.
 */
using Xunit;

[Collection("site")]
public class WholesaleTests
{
    private readonly Site site;

    public WholesaleTests(Site site)
    {
        this.site = site;
    }

    private string Offer()
    {
        // last_insert_rowid links the tier to the new offer within one sqlite3 call.
        // max(wholesaleid) is read at the end because the last inserted row is then the tier.
        return site.Sql("insert into DB_Wholesale (proid,rankid,visible) values (2,'1,2',1); insert into DB_sale (wholesaleid,proid,nums,prices) values (last_insert_rowid(),2,10,9.5); select max(wholesaleid) from DB_Wholesale");
    }

    [Fact]
    public void AddStoresOfferAndNumericTiers()
    {
        site.Sql("delete from DB_Wholesale; delete from DB_sale");
        string page = site.Admin.Get("shop/addwholesale.aspx");
        // Searching key A002 fills the product list with 牛仔裤, id 2.
        page = site.Admin.Post("shop/addwholesale.aspx", page, new() { ["keyname"] = "A002", ["ImageButton2.x"] = "1", ["ImageButton2.y"] = "1" });
        Assert.Contains("<option value=\"2\">牛仔裤</option>", page);
        // text and text1 are parallel comma lists of quantities and prices. The pair abc with 8 is
        // not numeric and is dropped, leaving tiers 10 at 9.5 and 100 at 7.
        site.Admin.Post("shop/addwholesale.aspx", page, new() { ["proname"] = "2", ["rankid"] = "1,2", ["visible"] = "on", ["text"] = "10,abc,100", ["text1"] = "9.5,8,7", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Equal("2|1,2|1", site.Sql("select proid,rankid,visible from DB_Wholesale"));
        Assert.Equal("10|9.5\n100|7", site.Sql("select nums,prices from DB_sale order by nums"));
        Assert.Contains("牛仔裤", site.Admin.Get("shop/wholesale.aspx"));
        // A save with no ranks, no visible box and empty tiers still creates an offer, with an
        // empty rankid.
        site.Admin.Post("shop/addwholesale.aspx", page, new() { ["proname"] = "2", ["text"] = "", ["text1"] = "", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Equal("1", site.Sql("select count(*) from DB_Wholesale where rankid=''"));
    }

    [Fact]
    public void ViewShowsAndEditUpdatesOffer()
    {
        string wid = Offer();
        string page = site.Admin.Get("shop/addwholesale.aspx?wid=" + wid);
        Assert.Contains("<option value=\"2\">牛仔裤</option>", page);
        // The stored tier is shown as 数量 10 价格 9.5.
        Assert.Contains("数量 10 价格 9.5", page);
        Assert.Contains("name=\"visible\" checked=\"checked\"", page);
        // visible is left out, so it is cleared. The tier 50 at 8 is added beside the existing
        // tier 10 at 9.5, which stays.
        site.Admin.Post("shop/addwholesale.aspx?wid=" + wid, page, new() { ["proname"] = "2", ["rankid"] = "1", ["text"] = "50", ["text1"] = "8", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        Assert.Equal("2|1|0", site.Sql("select proid,rankid,visible from DB_Wholesale where wholesaleid=" + wid));
        Assert.Equal("10|9.5\n50|8", site.Sql("select nums,prices from DB_sale where wholesaleid=" + wid + " order by nums"));
    }

    [Fact]
    public void ListShowsProductAndRankNames()
    {
        site.Sql("delete from DB_Wholesale");
        Offer();
        string page = site.Admin.Get("shop/wholesale.aspx");
        Assert.Contains("<td>牛仔裤</td>", page);
        // The rankid 1,2 is shown as rank names, each after a comma.
        Assert.Contains(",普通会员,VIP会员</td>", page);
    }

    [Fact]
    public void ToggleChangesShown()
    {
        string wid = Offer();
        // Offer stores visible 1; yes1 leaves the link at no1, and no1 switches it to yes1.
        site.Admin.Get("shop/wholesale.aspx?action=yes1&wid=" + wid);
        Assert.Contains("action=no1&amp;wid=" + wid, site.Admin.Get("shop/wholesale.aspx"));
        site.Admin.Get("shop/wholesale.aspx?action=no1&wid=" + wid);
        Assert.Contains("action=yes1&amp;wid=" + wid, site.Admin.Get("shop/wholesale.aspx"));
    }

    [Fact]
    public void DeleteRemovesOfferWithTiers()
    {
        string wid = Offer();
        site.Admin.Get("shop/wholesale.aspx?action=del&wid=" + wid);
        // One call counts both the offer and its tiers; 0|0 means the delete removed the DB_sale
        // rows too.
        Assert.Equal("0|0", site.Sql("select count(*),(select count(*) from DB_sale where wholesaleid=" + wid + ") from DB_Wholesale where wholesaleid=" + wid));
        // The closing quote ties the match to this exact id, so wid=5 is not matched by wid=51.
        Assert.DoesNotContain("wid=" + wid + "'", site.Admin.Get("shop/wholesale.aspx"));
    }

    [Fact]
    public void PlaceholderPagesOpen()
    {
        // Each page only has to return a form; ../product_bonus is one folder above shop/.
        foreach (string page in new[] { "auction", "bonus_add", "bonus_fa", "card", "card_add", "favourable", "group_buy", "group_buy_add", "pack", "pack_add", "../product_bonus" })
        {
            Assert.Contains("<form method=\"post\"", site.Admin.Get("shop/" + page + ".aspx"));
        }
    }
}

using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GalleNor.Tests;

/// <summary>
/// Article list, picture list and guestbook. news.aspx, PageDetail.aspx and PictureDetail.aspx take
/// ids that the hidden GetRequest.isNum rejects, so their jobs cannot run here: only PageDetail's
/// alert for a rejected id is tested.
/// </summary>
[Collection("site")]
public class PublicPagesTests
{
    private readonly SiteFixture site;

    public PublicPagesTests(SiteFixture site)
    {
        this.site = site;
    }

    [Fact]
    public void NewsList_ShowsCategoriesAndTheNewestPagesWithThePager()
    {
        site.Sql("insert into T_Category(Title,FileName,sequence) values('CatLowN','low',1)");
        site.Sql("insert into T_Category(Title,FileName,sequence) values('CatHighN','high',9)");
        // AddDates in 2099 make these six the newest pages whatever earlier tests inserted. Page
        // one holds the five newest, so PageN1 is left off.
        for (int i = 1; i <= 6; i++)
            site.Sql("insert into T_Page(Title,TypeID,Detail,AddDate) values(@p0,1,@p1,@p2)", "PageN" + i, "DetailN" + i, $"2099-01-0{i} 10:00:00");
        // The pager total counts every row in the table.
        long total = (long)site.Scalar("select count(*) from T_Page");

        string page = site.Get("/NewsList.aspx");

        // The page title takes the newest page's title.
        Assert.Matches("<title>\\s*PageN6 - ", page);
        // Categories are ordered by sequence, highest first.
        Assert.Matches("CatHighN</a><a href=\"[^\"]*\">CatLowN</a>", page);
        for (int i = 2; i <= 6; i++) Assert.Contains("<h3>PageN" + i + "</h3>", page);
        Assert.DoesNotContain("PageN1<", page);
        Assert.Contains("txt_pageCount\">" + total + "</span>", page);
        Assert.Contains("txt_begin\">1</span>", page);
        // On page one the First link is disabled, and Next points to ?page=2.
        Assert.Contains("hyFirst\" class=\"aspNetDisabled\">", page);
        Assert.Contains("href=\"/NewsList.aspx?page=2\"", page);
    }

    [Fact]
    public void Picturelist_ShowsRecommendedPicturesAndTheClassBlock()
    {
        // The class block lists articles of classes whose ParentClassId is 13.
        long cls = site.Sql("insert into T_CLASS(ParentClassId,IsDel,IsLock,OrderFlag) values(13,0,0,1)");
        // Only KindTag 2 articles that are recommended, unlocked and not deleted appear in the
        // picture list.
        site.Sql("insert into T_ARTICLE(ArticleId,ClassId,ArticleTitle,AddTime,PictureUrl,IsLock,IsRecommend,IsDel,KindTag) values(901,5,'PicP','2099-01-01','/upload/p.jpg',0,1,0,2)");
        site.Sql("insert into T_ARTICLE(ArticleId,ClassId,ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values(902,@p0,'ClassItemP1','2099-01-01',0,1,0,0)", cls);
        site.Sql("insert into T_ARTICLE(ArticleId,ClassId,ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values(903,@p0,'ClassItemP2','2099-01-02',0,1,0,0)", cls);

        string page = site.Get("/Picturelist.aspx");

        Assert.Contains("title=\"PicP\"><img src=\"/upload/p.jpg\" /><span class='kb_span'>PicP</span>", page);
        // Newer AddTime comes first in the class block.
        Assert.Matches("<div class=\"so_main\">.*ClassItemP2</a>.*ClassItemP1</a></div>", page);
    }

    [Fact]
    public void Picturelist_LeavesOutLockedDeletedAndUnrecommendedPictures()
    {
        // Each row differs from ShownQ in exactly one flag.
        site.Sql("insert into T_ARTICLE(ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values('LockedQ','2099-02-01',1,1,0,2)");
        site.Sql("insert into T_ARTICLE(ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values('DeletedQ','2099-02-01',0,1,1,2)");
        site.Sql("insert into T_ARTICLE(ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values('PlainQ','2099-02-01',0,0,0,2)");
        site.Sql("insert into T_ARTICLE(ArticleTitle,AddTime,IsLock,IsRecommend,IsDel,KindTag) values('ShownQ','2099-02-01',0,1,0,2)");

        string page = site.Get("/Picturelist.aspx");

        Assert.Contains(">ShownQ</span>", page);
        Assert.DoesNotContain("LockedQ", page);
        Assert.DoesNotContain("DeletedQ", page);
        Assert.DoesNotContain("PlainQ", page);
    }

    [Fact]
    public void Guestbook_ShowsItsPictureAndOnlyType39Pages_CountingTheWholeTable()
    {
        // The ArticleTypeID 38 row with IsShowPic 1 supplies the guestbook picture.
        site.Sql("insert into T_Article(IsShowPic,ArticleTypeID,FileName,PicPath) values(1,38,'g','/upload/guest.jpg')");
        site.Sql("insert into T_Page(Title,TypeID,IsUpdate) values('GuestLowG',39,0)");
        site.Sql("insert into T_Page(Title,TypeID,IsUpdate) values('GuestHighG',39,1)");
        site.Sql("insert into T_Page(Title,TypeID,IsUpdate) values('OtherTypeG',40,1)");
        long total = (long)site.Scalar("select count(*) from T_Page");

        // A page number past the last page still shows page 1.
        string page = site.Get("/ziyaretcidefteri.aspx?page=99");

        Assert.Contains("<img src=\"/upload/guest.jpg\"", page);
        // Rows with IsUpdate 1 come before rows with 0.
        Assert.Matches("GuestHighG</td>(.|\n)*GuestLowG</td>", page);
        Assert.DoesNotContain("OtherTypeG", page);
        // The total counts every T_Page row, not only type 39.
        Assert.Contains("txt_pageCount\">" + total + "</span>", page);
        Assert.Contains("txt_begin\">1</span>", page);
    }

    [Fact]
    public void Guestbook_PostWithTheCaptchaDigits_StoresTheMessage()
    {
        var browser = site.Browser();
        // The image and the post use the same browser so they share the session holding the code.
        string code = CaptchaReader.Read(browser.GetByteArrayAsync("validateimage.aspx").Result);

        string answer = Post(browser, "TitleOkG", code);

        Assert.Contains("<script language=\"javascript\" type=\"text/javascript\">alert('留言提交成功,请耐心等待!');location.href='ziyaretcidefteri.aspx'</script>", answer);
        Assert.Equal(1L, site.Scalar("select count(*) from Guestbook where G_Tittle='TitleOkG' and G_Content='MessageG' and G_name='NameG' and G_Email='g@example.org'"));
    }

    [Fact]
    public void Guestbook_WrongOrMissingCaptchaAndEmptyTitle_GiveTheirMessageAndStoreNothing()
    {
        var browser = site.Browser();
        // A browser with no session yet gets the captcha error, in a starred variant.
        Assert.Contains("msgbox='*对不起,验证码错误!*';", Post(browser, "NoCookieW", "1234"));

        string code = CaptchaReader.Read(browser.GetByteArrayAsync("validateimage.aspx").Result);
        // Appending "0" gives five digits, which never match the four-digit code.
        Assert.Contains("<script language=\"javascript\" type=\"text/javascript\">msgw=350;msgh=200;msgtitle='';msgbox='对不起,验证码错误!';", Post(browser, "WrongCodeW", code + "0"));
        Assert.Contains("msgbox='对不起,以*为标识的选项不能为空!';", Post(browser, "", code));

        // In SQL "and" binds tighter than "or", so the last clause picks out the empty-title post.
        Assert.Equal(0L, site.Scalar("select count(*) from Guestbook where G_Tittle in ('NoCookieW','WrongCodeW') or G_Content='MessageG' and G_Tittle=''"));
    }

    [Fact]
    public void PageDetail_RejectedId_WritesAnAlertThatIsOneScriptString()
    {
        string page = site.Get("/PageDetail.aspx?Getid=1");

        // The alert text may hold no single quote, so it cannot end the script string early.
        Assert.Matches("^<script language='javascript' type='text/javascript'> window.alert\\('[^']*'\\);</script>", page);
    }

    private static string Post(HttpClient browser, string title, string code)
    {
        string form = browser.GetStringAsync("ziyaretcidefteri.aspx").Result;
        string Hidden(string name) => Regex.Match(form, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
        var fields = new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Hidden("__VIEWSTATE"), ["__EVENTVALIDATION"] = Hidden("__EVENTVALIDATION"),
            ["txttitle"] = title, ["txtcontent"] = "MessageG", ["txtuser"] = "NameG", ["txtemail"] = "g@example.org",
            ["txtCheckCode"] = code, ["btnsend"] = "Gönder",
        };
        var response = browser.PostAsync("ziyaretcidefteri.aspx", new FormUrlEncodedContent(fields)).Result;
        // Both success and refusal come back as 200 with a script, not as a redirect.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }
}

using System.Net;
using Xunit;

namespace GalleNor.Tests;

/// <summary>
/// All classes in the "site" collection share one running site and database, so rows from earlier
/// tests stay. Each test looks only for its own marker strings.
/// </summary>
[Collection("site")]
public class HomePageTests
{
    private readonly SiteFixture site;

    public HomePageTests(SiteFixture site)
    {
        this.site = site;
    }

    [Fact]
    public void HomePage_FillsEachModuleFromItsTable()
    {
        site.Sql("insert into T_Main_Page_Menu(MenuName,ContentId,Type,OrderBy,IsActive) values('TopMenuA','7',1,1,1)");
        site.Sql("insert into T_Main_Page_Menu(MenuName,HTMLContent,Type,OrderBy,IsActive) values('FooterMenuA','about.aspx',2,1,1)");
        site.Sql("insert into T_Main_Announcement(kisaonay,IsActive) values('AnnouncementA',1)");
        long newsClass = site.Sql("insert into T_News_URL(Title) values('NewsModuleA')");
        // The image paths are stored with a leading "../" and rendered without it:
        // "../upload/h.jpg" is expected as "upload/h.jpg".
        site.Sql("insert into T_News_Content(ClassID,Title,Summary,ListImage,NewsImage,HomepageImage,ListAddress,PostTime,Views,IsActived) values(@p0,'NewsItemA','SummaryA','../upload/l.jpg','../upload/n.jpg','../upload/h.jpg','http://example.org/a','2020-01-01 10:00:00',5,1)", newsClass);
        // The home page shows rank rows with ApplicationId 3. The news module test checks that a
        // row with ApplicationId 1 is left out.
        site.Sql("insert into T_Number_Data_Rank(ApplicationId,Title) values(3,'RankItemA')");
        site.Sql("insert into T_Current_Documents(Title,Link,Type,IsActive) values('VideoA','http://video.example/a',7,1)");
        site.Sql("insert into T_News_Class_Banner(BannerType,Contents) values(1,'<b>BannerA</b>')");
        // Banner contents are written out unencoded, including style blocks.
        site.Sql("insert into T_News_Class_Banner(BannerType,Contents) values(3,'<style>b{color:red}</style>')");
        site.Sql("insert into T_Class_Info(Title,IsActiv) values('VELLEDOR HomeA',1)");
        site.Sql("insert into T_Parameters([Key],[Value]) values('WelcomeMessage','WelcomeA')");
        site.Sql("insert into T_Parameters([Key],[Value]) values('Copyright','CopyrightA')");

        string page = site.Get("/");

        Assert.Contains(">TopMenuA", page);
        Assert.Contains(">FooterMenuA</a>", page);
        Assert.Contains("AnnouncementA", page);
        Assert.Contains(">NewsModuleA</a></h3>", page);
        Assert.Contains("RankItemA", page);
        Assert.Contains("<img src=\"upload/h.jpg\" alt=\"NewsItemA\">", page);
        Assert.Contains("<img src=\"upload/n.jpg\" />", page);
        Assert.Contains("title=\"VideoA\" src=\"http://video.example/a\"", page);
        // The numbered list must end with item 1, right before its closing ul and div.
        Assert.Matches("numberislbl\">1</li>[^\n]*\\s*</ul>\\s*</div>", page);
        Assert.Contains("<b>BannerA</b>", page);
        Assert.Contains("<style>b{color:red}</style>", page);
        Assert.Contains("VELLEDOR HomeA", page);
        Assert.Contains("<h4 class=\"mb-8\">WelcomeA</h4>", page);
        Assert.Contains("Lisanssız bir yazılım", page);
        Assert.DoesNotContain("CopyrightA", page);
    }

    [Fact]
    public void CaptchaImage_IsAJpegOfFourDigitsKeptInTheSession()
    {
        var cookies = new CookieContainer();
        // The container is kept so the cookies set along with the image can be inspected.
        byte[] image = site.Browser(cookies).GetByteArrayAsync("validateimage.aspx").Result;

        // Every JPEG file starts with the bytes FF D8.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, image.Take(2));
        string code = CaptchaReader.Read(image);
        var all = cookies.GetCookies(site.BaseUri).Cast<Cookie>().ToList();
        Assert.Contains(all, c => c.Name == "ASP.NET_SessionId");
        // The code is kept in the session only, so no cookie may carry it as its value.
        Assert.DoesNotContain(all, c => c.Value == code);
    }

    [Fact]
    public void Menus_TopMenuPrefixesItsLinks_InnerMenuUsesThemAsStored_HtmlContentWins()
    {
        site.Sql("insert into T_Main_Page_Menu(MenuName,ContentId,Type,OrderBy,IsActive) values('TopContentB','12',1,2,1)");
        site.Sql("insert into T_Main_Page_Menu(MenuName,ContentId,HTMLContent,Type,OrderBy,IsActive) values('TopHtmlB','13','www.example.org',1,3,1)");
        site.Sql("insert into T_Main_Page_Menu(MenuName,ContentId,Type,OrderBy,IsActive) values('InnerContentB','14',2,2,1)");
        // IsActive 0 keeps a row out of the menu even though it has HTMLContent.
        site.Sql("insert into T_Main_Page_Menu(MenuName,HTMLContent,Type,OrderBy,IsActive) values('HiddenB','x',1,4,0)");
        site.Sql("insert into T_Main_Page_Menu(MenuName,HTMLContent,Type,OrderBy,IsActive) values('TopHttpsB','https://www.example.org',1,5,1)");

        string page = site.Get("/");

        Assert.Contains("href=\"Page/12\">TopContentB", page);
        Assert.Contains("href=\"http://www.example.org\">TopHtmlB", page);
        Assert.Contains("href=\"14\">InnerContentB</a>", page);
        Assert.Contains("href=\"https://www.example.org\">TopHttpsB", page);
        Assert.DoesNotContain("HiddenB", page);
    }

    [Fact]
    public void NewsModules_ListOnlyPostedItems_AndTheRankClassReadsItsOwnTable()
    {
        long newsClass = site.Sql("insert into T_News_URL(Title) values('NewsModuleC')");
        site.Sql("insert into T_News_Content(ClassID,Title,PostTime,IsActived) values(@p0,'PostedC','2020-01-01 10:00:00',1)", newsClass);
        // A PostTime in the future counts as scheduled and is not listed.
        site.Sql("insert into T_News_Content(ClassID,Title,PostTime,IsActived) values(@p0,'ScheduledC','2999-01-01 10:00:00',1)", newsClass);
        site.Sql("insert into T_Number_Data_Rank(ApplicationId,Title) values(1,'RankOtherClassC')");

        string page = site.Get("/");

        Assert.Contains(">PostedC</a></li>", page);
        Assert.DoesNotContain(">ScheduledC</a></li>", page);
        Assert.DoesNotContain("RankOtherClassC", page);
    }

    [Fact]
    public void InstallCheck_RedirectsToTheInstallerUntilTheSiteConfigSaysInstalled()
    {
        string config = Path.Combine(site.WebRoot, "App_Data", "Site.config");
        string installed = File.ReadAllText(config);
        try
        {
            // The installed flag is value="1" in Site.config. Every such value in the file is
            // flipped to "0".
            File.WriteAllText(config, installed.Replace("value=\"1\"", "value=\"0\""));
            var response = site.Browser().GetAsync("/").Result;
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/install/index.aspx", response.Headers.Location.OriginalString);

            // A comment among the settings does not count against the install.
            File.WriteAllText(config, installed.Replace("<add ", "<!-- settings --><add "));
            Assert.Equal(HttpStatusCode.OK, site.Browser().GetAsync("/").Result.StatusCode);
        }
        finally
        {
            // Restored in finally so a failing assert does not leave later tests redirected to the
            // installer.
            File.WriteAllText(config, installed);
        }
        // Site.config changes take effect on the next request, with no restart, in both
        // directions.
        Assert.Equal(HttpStatusCode.OK, site.Browser().GetAsync("/").Result.StatusCode);
    }
}

using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GalleNor.Tests;

/// <summary>The installer gets a site of its own: an install points that site at a new database.</summary>
[CollectionDefinition("installer")]
public class InstallerCollection : ICollectionFixture<SiteFixture>
{
}

/// <summary>
/// Tests in this collection run one after another. Each restores web.config in finally, because
/// installs rewrite it.
/// </summary>
[Collection("installer")]
public class InstallerTests
{
    private readonly SiteFixture site;

    public InstallerTests(SiteFixture site)
    {
        this.site = site;
    }

    private string WebConfig => Path.Combine(site.WebRoot, "web.config");
    private string AppData => Path.Combine(site.WebRoot, "App_Data");

    /// <summary>
    /// Hidden collects every hidden input, such as viewstate and event validation, so the postback
    /// is accepted. Values are HTML-decoded because the page encodes them. The regex expects the
    /// attributes in the order type, name, id, value.
    /// </summary>
    private static Dictionary<string, string> Hidden(string page) =>
        Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

    /// <summary>Loads step1, then presses Start with the given type and name; web.config is restored after.</summary>
    private HttpResponseMessage Install(string type, string name, string server = "")
    {
        // A new cookie container gives each install its own session.
        var browser = site.Browser(new CookieContainer());
        // This first load also rewrites InstallKey in web.config.
        var fields = Hidden(browser.GetStringAsync("install/step1.aspx").Result);
        fields["txtSiteName"] = "SiteI";
        fields["ddlDbType"] = type;
        fields["txtServerName"] = server;
        fields["txtDbName"] = name;
        // Without the button's name and value, the postback raises no Start click.
        fields["BtnStart"] = "Start";
        return browser.PostAsync("install/step1.aspx", new FormUrlEncodedContent(fields)).Result;
    }

    /// <summary>
    /// Returns an empty string when the page has no litMsg span.
    /// </summary>
    private static string Message(HttpResponseMessage response) =>
        Regex.Match(response.Content.ReadAsStringAsync().Result, "<span id=\"litMsg\">([^<]*)</span>").Groups[1].Value;

    [Fact]
    public void Step1_FirstLoad_PassesBothChecks_EnablesStart_AndProposesAName()
    {
        string config = File.ReadAllText(WebConfig);
        try
        {
            Assert.Contains("href=\"step1.aspx\"", site.Get("install/index.aspx"));
            // A comment inside appSettings must not make the web.config check fail.
            File.WriteAllText(WebConfig, config.Replace("<appSettings>", "<appSettings><!-- settings -->"));

            string page = site.Get("install/step1.aspx");

            Assert.Contains("id=\"WebConfigAccess\" style=\"color:#009900;\"", page);
            Assert.Contains("id=\"UploadAccess\" style=\"color:#009900;\"", page);
            Assert.Contains("<input type=\"submit\" name=\"BtnStart\" value=\"Start\" id=\"BtnStart\" />", page);
            // The proposed name is "seltavik_", then four lowercase letters, then four digits from
            // 0 to 8, e.g. "seltavik_abcd1234".
            Assert.Matches("value=\"seltavik_[a-z]{4}[0-8]{4}\" name=\"txtDbName\"", page);
            Assert.Contains("<add key=\"InstallKey\" value=\"600000\" />", File.ReadAllText(WebConfig));
            // The upload write check leaves nothing behind but .gitkeep.
            Assert.Equal(new[] { ".gitkeep" }, Directory.GetFiles(Path.Combine(site.WebRoot, "ziyuan", "test")).Select(Path.GetFileName));
        }
        finally
        {
            File.WriteAllText(WebConfig, config);
        }
    }

    [Fact]
    public void Step1_InstallWithAccess_CopiesTheTemplate_PointsWebConfigAtIt_AndSendsToTheLogin()
    {
        string config = File.ReadAllText(WebConfig);
        // A random name, "i" plus 8 hex digits, keeps runs from colliding with copies left by
        // earlier ones.
        string name = "i" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string copy = Path.Combine(AppData, "seltavik_" + name + ".mdb");
        try
        {
            var response = Install("Access", name);

            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/admin/login.aspx", response.Headers.Location.OriginalString);
            // The copy must match the template byte for byte.
            Assert.Equal(File.ReadAllBytes(site.DatabasePath), File.ReadAllBytes(copy));
            string written = File.ReadAllText(WebConfig);
            Assert.Contains("Data Source=|DataDirectory|\\seltavik_" + name + ".mdb;", written);
            Assert.Contains("<add key=\"DataBaseType\" value=\"Access\" />", written);
            // The database is an SQLite file. Pooling is off so the file is not held open
            // afterwards.
            using (var conn = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + copy + ";Pooling=False"))
            {
                conn.Open();
                using var cmd = conn.CreateCommand();
                cmd.CommandText = "insert into T_Main_Announcement(kisaonay,IsActive) values('InstalledI',1)";
                cmd.ExecuteNonQuery();
            }
            // Shows that the site now reads the new copy.
            Assert.Contains("InstalledI", site.Get("/"));
        }
        finally
        {
            File.WriteAllText(WebConfig, config);
        }
    }

    [Fact]
    public void Step1_NameGallenor_GivesItsMessage()
    {
        string config = File.ReadAllText(WebConfig);
        try
        {
            // The template's own name is refused, and no file is created for it.
            Assert.Equal("请更换数据库名称", Message(Install("Access", "gallenor")));
            Assert.False(File.Exists(Path.Combine(AppData, "seltavik_gallenor.mdb")));
        }
        finally
        {
            File.WriteAllText(WebConfig, config);
        }
    }

    [Fact]
    public void Step1_RefusedInputs_GiveTheirMessages_AndLeaveWebConfigAndAppDataAsTheyWere()
    {
        string config = File.ReadAllText(WebConfig);
        string[] files = Directory.GetFiles(AppData);
        try
        {
            // Each Install loads step1 first, which changes InstallKey from "GalleNor" to
            // "600000". That is the only web.config change expected afterwards, with the BOM and
            // newlines ignored.
            Assert.Equal("数据库名包含无效字符", Message(Install("Access", "a/b")));
            Assert.Equal("数据库名包含无效字符", Message(Install("Access", "..\\b")));
            Assert.Equal("数据库名不能为为空", Message(Install("Access", " ")));
            Assert.Equal("请输入服务器名", Message(Install("MsSql", "msI")));
            Assert.Equal("不支持sqlServer数据库,如有需要请发邮件于support@mail.example", Message(Install("MsSql", "msI", "serverI")));

            // Only step1's first load has written web.config (its InstallKey).
            Assert.Equal(config.Replace("\"GalleNor\"", "\"600000\"").Trim('\uFEFF', '\n'), File.ReadAllText(WebConfig).Trim('\uFEFF', '\n'));
            // No refused input may leave a database file behind.
            Assert.Equal(files, Directory.GetFiles(AppData));
        }
        finally
        {
            File.WriteAllText(WebConfig, config);
        }
    }

    [Fact]
    public void Step2_ShowsItsLabels_AndItsButtonSendsToStep3()
    {
        var browser = site.Browser();
        string page = browser.GetStringAsync("install/step2.aspx").Result;
        Assert.Contains("<span class=\"stepstatusmod\">Pass</span> File directory writable", page);
        Assert.Contains("<span class=\"stepstatusmod\">Pass</span> Data directory writable", page);

        var fields = Hidden(page);
        // Button1 must carry "Next" for the click to fire.
        fields["Button1"] = "Next";
        var response = browser.PostAsync("install/step2.aspx", new FormUrlEncodedContent(fields)).Result;

        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal("/install/step3.aspx", response.Headers.Location.OriginalString);
    }
}

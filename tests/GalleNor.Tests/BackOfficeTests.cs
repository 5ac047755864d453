/*
 * End-to-end checks of the admin back office over HTTP. Each test drives the running site through
 * an HttpClient from the shared SiteFixture and posts ASP.NET forms back together with their view
 * state. It then checks status codes, redirect targets, cookies, page text, database rows read
 * through the fixture's SQL helpers, and files under the web root. PostBack and SignIn are the
 * building blocks, and SignIn loads the captcha image before posting the login form so the session
 * holds a code. Rows and files that one test writes remain for the others.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GalleNor.Tests;

/// <summary>
/// Test classes in the "site" collection run one at a time, and all of them get the same
/// SiteFixture instance through the constructor.
/// </summary>
[Collection("site")]
public class BackOfficeTests
{
    private readonly SiteFixture site;

    public BackOfficeTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>Posts a page's form back with its view state, the given fields and the clicked control.</summary>
    private static HttpResponseMessage PostBack(HttpClient browser, string path, params (string, string)[] fields)
    {
        // The page is fetched first so that the post carries a fresh __VIEWSTATE and
        // __EVENTVALIDATION. ASP.NET rejects or ignores postbacks without them.
        string page = browser.GetStringAsync(path).Result;
        var form = new List<KeyValuePair<string, string>>();
        // The regex expects the id attribute to come before value in each hidden input. If a page
        // has neither field, the form is posted without them.
        foreach (Match m in Regex.Matches(page, "id=\"(__VIEWSTATE|__EVENTVALIDATION)\" value=\"([^\"]*)\""))
            form.Add(new(m.Groups[1].Value, m.Groups[2].Value));
        form.AddRange(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        return browser.PostAsync(path, new FormUrlEncodedContent(form)).Result;
    }

    /// <summary>Loads the captcha image, reads its digits and signs in with them.</summary>
    private HttpResponseMessage SignIn(HttpClient browser, CookieContainer cookies, string name, string password, string code = null)
    {
        // The image request must come first, because it puts the code into the session. Passing
        // code still loads the image, so the wrong code meets a session that does have one.
        string read = CaptchaReader.Read(browser.GetByteArrayAsync("admin/CheckCode.aspx").Result);
        code ??= read;
        // An image button posts its click position as name.x and name.y, and ASP.NET raises the
        // button's click when those fields arrive. The values themselves do not matter.
        return PostBack(browser, "admin/login.aspx", ("txtName", name), ("txtPassword", password), ("txtCheckCode", code), ("ibtnSave.x", "3"), ("ibtnSave.y", "4"));
    }

    private static string Body(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

    [Fact]
    public void SignIn_DefaultAdminWithCaptcha_SetsCookiesAndRedirectsToAdminHome()
    {
        var cookies = new CookieContainer();
        var browser = site.Browser(cookies);
        string code = CaptchaReader.Read(browser.GetByteArrayAsync("admin/CheckCode.aspx").Result);
        // No cookie holds the captcha digits, so the code can only be checked against server-side
        // session state.
        Assert.DoesNotContain(cookies.GetCookies(site.BaseUri), c => c.Value == code);

        var response = PostBack(browser, "admin/login.aspx", ("txtName", "admin"), ("txtPassword", "admin888"), ("txtCheckCode", code), ("ibtnSave.x", "3"), ("ibtnSave.y", "4"));

        // The licence server stand-in was asked and refused: the login goes on and registers nothing.
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        // The browser does not follow redirects, so the 302 and its Location header can be checked
        // directly.
        Assert.Equal("/admin/default.aspx", response.Headers.Location.OriginalString);
        var set = cookies.GetCookies(site.BaseUri);
        // rp is the CurUser.UserUid cookie, and it holds the signed-in name.
        Assert.Equal("admin", set["rp"].Value);
        Assert.NotEmpty(set["ah"].Value);
        Assert.NotEmpty(set["_rt"].Value);
        Assert.Equal("", set["p"].Value);
        // RCMS stays empty after a sign-in.
        Assert.Equal(0L, site.Scalar("select count(*) from RCMS"));
        // A sign-in that succeeds is no failed try: signing in again in the same session goes through.
        for (int i = 0; i < 3; i++)
            Assert.Equal(HttpStatusCode.Found, SignIn(browser, cookies, "admin", "admin888").StatusCode);
    }

    [Fact]
    public void SignIn_EachRefusalGivesItsMessage_AndTheFourthTryIsRefused()
    {
        var cookies = new CookieContainer();
        var browser = site.Browser(cookies);
        Assert.Contains("验证码失效", Body(PostBack(browser, "admin/login.aspx", ("txtName", "admin"), ("txtPassword", "admin888"), ("txtCheckCode", "1234"), ("ibtnSave.x", "1"), ("ibtnSave.y", "1"))));
        Assert.Contains("验证码错误", Body(SignIn(browser, cookies, "admin", "admin888", "x")));
        Assert.Contains("请输入帐号和密码", Body(SignIn(browser, cookies, "admin", "")));
        Assert.Contains("请输入帐号和密码", Body(SignIn(browser, cookies, "", "admin888")));
        for (int i = 0; i < 3; i++)
            Assert.Contains("登录失败", Body(SignIn(browser, cookies, "admin", "wrong")));

        // The blank-field and captcha refusals above cannot have counted as tries, or the wrong
        // passwords would already have met the lockout message. Only the three wrong passwords
        // lead to refusing a correct fourth sign-in with a 200 page.
        var fourth = SignIn(browser, cookies, "admin", "admin888");

        Assert.Equal(HttpStatusCode.OK, fourth.StatusCode);
        Assert.Contains("三次登录机会已过", Body(fourth));
        Assert.Contains("三次登录机会已过", Body(SignIn(browser, cookies, "admin", "admin888")));
    }

    [Fact]
    public void SignIn_LockedAccount_IsRefused()
    {
        // Copying admin's stored password means the credentials are right. UserAct 0 is then the
        // only difference, so the lock is the only possible reason for the refusal.
        string pass = (string)site.Scalar("select UserPass from nzTAdmin where UserName='admin'");
        site.Sql("insert into nzTAdmin(UserName,UserPass,UserAct,Roles,IsSuperAdmin) values('lockedB',@p0,0,'',0)", pass);
        var cookies = new CookieContainer();

        var response = SignIn(site.Browser(cookies), cookies, "lockedB", "admin888");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("您的帐号已被锁定", Body(response));
        // A refused sign-in sets no rp cookie.
        Assert.Null(cookies.GetCookies(site.BaseUri)["rp"]);
    }

    [Fact]
    public void AdminHome_ShowsTheSignedInName_ExitEndsTheSessionAndReturnsToLogin()
    {
        var cookies = new CookieContainer();
        var browser = site.Browser(cookies);
        SignIn(browser, cookies, "admin", "admin888");

        Assert.Contains("<span id=\"lblAdminName\">admin</span>", browser.GetStringAsync("admin/default.aspx").Result);
        // This posts the link button's postback by naming it in __EVENTTARGET, as the page's
        // __doPostBack script would.
        var exit = PostBack(browser, "admin/default.aspx", ("__EVENTTARGET", "lbtnExit"), ("__EVENTARGUMENT", ""));

        Assert.Equal(HttpStatusCode.Found, exit.StatusCode);
        Assert.Equal("/admin/login.aspx", exit.Headers.Location.OriginalString);
        // Without the session's name the page sends the visitor to the login page.
        var after = browser.GetAsync("admin/default.aspx").Result;
        Assert.Equal(HttpStatusCode.Found, after.StatusCode);
        Assert.Equal("/admin/login.aspx", after.Headers.Location.OriginalString);
        Assert.DoesNotContain("lblAdminName\">admin<", Body(after));
    }

    [Fact]
    public void ManagerAdd_StoresTheManagerWithTheEncodedPassword_AndNothingWithoutNameOrPassword()
    {
        // No sign-in happens here: the browser has no cookies, and the page still saves the
        // manager.
        var browser = site.Browser();
        (string, string)[] Fields(string name, string pass) => new[] { ("txtUserName", name), ("txtUserPwd", pass), ("txtReadName", "Real A"),
            ("txtUserEmail", "a@example.org"), ("rblIsLock", "0"), ("rblUserType", "1"), ("btnSave", "Save") };

        PostBack(browser, "admin/manager_add.aspx", Fields("managerA", "admin888")).EnsureSuccessStatusCode();
        PostBack(browser, "admin/manager_add.aspx", Fields("", "admin888")).EnsureSuccessStatusCode();
        // Each post returns a success status, so a missing field is only visible in the table.
        // That is why the final count checks that no row was stored for an empty name or an empty
        // password.
        PostBack(browser, "admin/manager_add.aspx", Fields("managerNoPassA", "")).EnsureSuccessStatusCode();

        // login encodes with the same DESEncrypt.Encrypt: the default admin's stored password is admin888's.
        Assert.Equal(site.Scalar("select UserPass from nzTAdmin where UserName='admin'"),
            site.Scalar("select Password from AdminUser where ManagerName='managerA' and RealName='Real A' and UserEmail='a@example.org' and UserType=1 and Lockedup=0"));
        Assert.Equal(0L, site.Scalar("select count(*) from AdminUser where ManagerName in ('','managerNoPassA')"));
    }

    private static MultipartFormDataContent Upload(byte[] bytes, string fileName, string oldPicUrl = null)
    {
        // The file goes in the Filedata field, and oldPicUrl names a previous picture for the
        // handler to remove.
        var content = new MultipartFormDataContent { { new ByteArrayContent(bytes), "Filedata", fileName } };
        if (oldPicUrl != null) content.Add(new StringContent(oldPicUrl), "oldPicUrl");
        return content;
    }

    /// <summary>
    /// This takes the path inside "[ /… ]" in the handler's answer and places it under the site's
    /// web root on disk.
    /// </summary>
    private string SavedPath(string answer) => Path.Combine(site.WebRoot, Regex.Match(answer, @"\[ /(\S+) \]").Groups[1].Value);

    [Fact]
    public void Upload_SavesThePictureAndItsThumbnail_AndDropsTheOldPicture()
    {
        var cookies = new CookieContainer();
        var browser = site.Browser(cookies);
        SignIn(browser, cookies, "admin", "admin888");
        // The captcha image serves as the JPEG to upload, so the test needs no image file of its
        // own.
        byte[] jpeg = browser.GetByteArrayAsync("admin/CheckCode.aspx").Result;

        string first = Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(jpeg, "uploadA.jpg")).Result);

        // The saved name is a date folder plus a 14-digit timestamp, an underscore and the
        // original file name.
        Assert.Matches(@"文件上传成功！文件相对路径为：\[ /upload/\d{4}-\d{2}-\d{2}/\d{14}_uploadA\.jpg \]", first);
        string saved = SavedPath(first);
        Assert.Equal(jpeg, File.ReadAllBytes(saved));
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(saved), "thumbs", Path.GetFileName(saved))));

        string oldUrl = Regex.Match(first, @"\[ (\S+) \]").Groups[1].Value;
        string second = Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(jpeg, "uploadB.png", oldUrl)).Result);
        Assert.True(File.Exists(SavedPath(second)));
        // Giving the first upload's URL as oldPicUrl deletes that file once the new one is saved.
        Assert.False(File.Exists(saved));

        // A file of the site outside the upload folder stays.
        File.WriteAllText(Path.Combine(site.WebRoot, "keepA.txt"), "A");
        // An oldPicUrl outside the upload folder is not deleted.
        Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(jpeg, "uploadA.jpg", "/keepA.txt")).Result);
        Assert.True(File.Exists(Path.Combine(site.WebRoot, "keepA.txt")));
    }

    [Fact]
    public void Upload_RefusesVisitorsWrongTypesMissingAndOversizedFiles()
    {
        var cookies = new CookieContainer();
        var browser = site.Browser(cookies);
        byte[] small = { 1, 2, 3 };
        // A visitor who is not signed in is refused before the file type or size is looked at.
        Assert.Equal("您没有权限上传文件", Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(small, "visitorC.jpg")).Result));
        SignIn(browser, cookies, "admin", "admin888");

        Assert.Equal("文件：notesC.txt&nbsp;上传类型不受支持", Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(small, "notesC.txt")).Result));
        Assert.Equal("请选择文件", Body(browser.PostAsync("admin/MultipleUpload.ashx", new FormUrlEncodedContent(new Dictionary<string, string>())).Result));
        // 2048 × 1024 + 1 = 2,097,153 bytes, which is one byte over 2 MB, and it is refused as
        // oversized.
        Assert.Equal("请上传小于规定大小的文件", Body(browser.PostAsync("admin/MultipleUpload.ashx", Upload(new byte[2048 * 1024 + 1], "bigC.jpg")).Result));
    }
}

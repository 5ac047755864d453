/*
 * Handles administrator sign-in. The click handler first checks the captcha held in Session, then
 * counts attempts for the session and refuses any attempt after the third. It then looks up the
 * account with the DES-encrypted password and rejects locked accounts. For requests that are not
 * from localhost, it downloads a registration response keyed by the encrypted host name and
 * records the returned IP in the RCMS table. Finally it sets cookies and session values and
 * redirects. CheckUserLogin returns an empty table when the name is changed by either filter, so
 * such names fall through to the generic failure message.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using System.Net;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DAL;

#endregion

namespace GalleNor.admin
{
    public class login : GetRequest
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblMessage;
        protected TextBox txtName;
        protected TextBox txtPassword;
        protected TextBox txtCheckCode;
        protected ImageButton ibtnSave;

        #region 管理登录

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     确认登录
        /// </summary>
        protected void ibtnSave_Click(object sender, ImageClickEventArgs e)
        {
            //验证验证码
            if (Session["validateCode"] == null)
            {
                // No captcha is stored in the session, for example because the session expired, so
                // the attempt is refused before any counting.
                jsLayMsg(350, 200, "信息提示", "验证码失效,请刷新后登录!", "", "");
                txtCheckCode.Text = "";
                return;
            }
            // Both sides are lowercased before comparing, so "AbC" and "abc" match.
            if (string.Compare(Session["validateCode"].ToString().ToLower(), txtCheckCode.Text.ToLower()) != 0)
            {
                txtCheckCode.Text = "";
                jsLayMsg(350, 200, "信息提示", "验证码错误,请重新输入验证码!", "",
                         "#Err.aspx?ap=xxx90001&msg=验证码错误,请重新输入验证码\r\n验证码区分大小写");
                return;
            }

            string name, password;

            name = txtName.Text.Trim();

            password = txtPassword.Text.Trim();

            if (!name.Equals(string.Empty) && !password.Equals(string.Empty))
            {
                // The counter lives in the session and grows on every attempt that has a non-empty
                // name and password, whatever the result.
                if (Session["logincount"] == null)
                {
                    Session["logincount"] = 1;
                }
                else
                {
                    Session["logincount"] = Convert.ToInt32(Session["logincount"]) + 1;
                }


                // 验证登录尝试
                if ((Session["logincount"] != null) && (Convert.ToInt32(Session["logincount"]) > 3))
                {
                    jsLayMsg(350, 200, "信息提示", "对不起,三次登录机会已过,请不要为难自己!", "", "");
                    return;
                }

                // The password is trimmed before encryption, so leading and trailing spaces never
                // take part in the comparison.
                string userPass = DESEncrypt.Encrypt(password); //添加用户时也用这个对象加密
                DataTable dt = CheckUserLogin(name, userPass);

                if (dt.Rows.Count > 0) //用户名正确
                {
                    // A UserAct value of "0" blocks the login; the attempt has already been
                    // counted.
                    if (dt.Rows[0]["UserAct"].ToString().Equals("0"))
                    {
                        jsAutoMsg("您的帐号已被锁定，请联系系统管理员!", "Err.aspx?ap=xxx90002");
                        return;
                    }
                    SetCookie("p", ""); //登录验证

                    // 添加访问许可验证
                    var url = new Uri(GetUrl());
                    string domain = url.Host;
                    string userName = Rijndael.cryptRijndael(domain);
                    var wc = new WebClient();
                    if (GetIP() != "127.0.0.1" || domain != "localhost")
                    {
                        const string strURL = "http://license.example/RCMSRegister.aspx?WebSite=" + "";
                        // DownloadString throws on a network or HTTP failure. There is no catch in
                        // this handler, so the login stops here without the cookies or session
                        // being set.
                        var htmllist = wc.DownloadString(strURL + userName);
                        var xmlservice = new XmlControl(htmllist, false);
                        string userip = string.Empty;
                        string apValue = string.Empty;
                        userip = xmlservice.GetxmlText("UserIP");
                        apValue = xmlservice.GetxmlText("UserAP");
                        // CDATA markers are stripped as plain text before the values are used.
                        userip = userip.Replace("<![CDATA[", "").Replace("]]>", ""); //灰化为空
                        apValue = apValue.Replace("<![CDATA[", "").Replace("]]>", "");
                        // Any UserAP value other than the literal "null" inserts a new row,
                        // including that value, on each such login. "null" takes the
                        // update-or-insert path below.
                        if (apValue != "null")
                        {
                            if (!string.IsNullOrEmpty(userip))
                            {
                                const string insertTocust =
                                    "Insert into RCMS(RCMSIP,RCMSWeb,RCMSDate,RCMSAP) Values(?,?,?,?)";
                                var insertParams = new[]
                                {
                                    new OleDbParameter("@RCMSIP", Rijndael.decryptRijndael(userip)),
                                    new OleDbParameter("@RCMSWeb", domain),
                                    new OleDbParameter("@RCMSDate", OleDbType.Date) {Value = DateTime.Now},
                                    new OleDbParameter("@RCMSAP", apValue)
                                };
                                // OleDb binds ? placeholders by position, not by name, so the
                                // order of the parameter array must match the column order in the
                                // SQL. The same applies to the two statements below.
                                AccessHelper.ExecuteNonQuery(insertTocust, insertParams);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(userip))
                            {
                                DataTable dtRcms = AccessHelper.ExecuteDataTable("select * from RCMS");
                                // This checks whether the table has any row at all. The update
                                // then touches only rows whose RCMSWeb equals this host.
                                if (dtRcms.Rows.Count > 0)
                                {
                                    const string upSnyc =
                                        "Update RCMS SET RCMSIP=?,RCMSDate=? WHERE RCMSWeb=?";
                                    var updateParams = new[]
                                    {
                                        new OleDbParameter("@RCMSIP", Rijndael.decryptRijndael(userip)),
                                        new OleDbParameter("@RCMSDate", OleDbType.Date) {Value = DateTime.Now},
                                        new OleDbParameter("@RCMSWeb", domain)
                                    };
                                    AccessHelper.ExecuteNonQuery(upSnyc, updateParams);
                                }
                                else
                                {
                                    const string insertSnyc =
                                        "Insert into RCMS(RCMSIP,RCMSWeb,RCMSDate) Values(?,?,?)";
                                    var insertParams = new[]
                                    {
                                        new OleDbParameter("@RCMSIP", Rijndael.decryptRijndael(userip)),
                                        new OleDbParameter("@RCMSWeb", domain),
                                        new OleDbParameter("@RCMSDate", OleDbType.Date) {Value = DateTime.Now}
                                    };
                                    AccessHelper.ExecuteNonQuery(insertSnyc, insertParams);
                                }
                            }
                        }
                    }

                    // Records who logged in, when, and from which IP in cookies.
                    SetCookie(CurUser.UserUid, name); // 记录最后登录的用户
                    SetCookie("ah", DateTime.Now.ToString()); // 记录登录时间
                    SetCookie("_rt", GetIP()); // 记录登录IP
                    // The role and status fields come from the matched nzTAdmin row.
                    Session["Roles"] = dt.Rows[0]["Roles"];
                    Session["userName"] = name;
                    Session["IsSuperAdmin"] = dt.Rows[0]["IsSuperAdmin"];
                    Session["userAct"] = dt.Rows[0]["UserAct"];
                    // The session timeout is set in minutes, so 120 means two hours.
                    Session.Timeout = 120;
                    Session["p"] = null;
                    // Clearing the counter on success means a later failed login starts from 1
                    // again.
                    Session["logincount"] = null;
                    Response.Redirect("default.aspx");
                    return;
                }

                // Reached when no row matched, including when CheckUserLogin rejected the name
                // through its filters.
                jsLayMsg(350, 200, "信息提示", "登录失败,请确认你的帐号和密码正确!", "", "");
            }
            else
            {
                jsLayMsg(350, 200, "信息提示", "请输入帐号和密码!", "", "");
            }
        }

        /// <summary>
        ///     检查用户名与密码是否合法
        /// </summary>
        public DataTable CheckUserLogin(string strName, string strUserPass)
        {
            var dtUser = new DataTable();
            try
            {
                // The name must come back unchanged from both Filtrate and Filter; otherwise the
                // empty dtUser is returned and the login fails.
                if ((strName == Filtrate(strName)) && (strName == Filter(strName)))
                {
                    // Both values go through QuoteLiteral before they are placed in the query
                    // text.
                    string strSql = string.Format("select * from nzTAdmin where UserName='{0}' and UserPass='{1}'",
                                                  QuoteLiteral(strName), QuoteLiteral(strUserPass));
                    dtUser = AccessHelper.ExecuteDataTable(strSql);
                }
                return dtUser;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles each single quote, so O'Brien becomes O''Brien; null becomes an empty
            // string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #endregion
    }
}

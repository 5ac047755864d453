/*
 * Gives ASP.NET Web Forms pages a common base that checks page access from session state, writes
 * alert and pop-up scripts, and builds META tags from database rows. It also offers static helpers
 * to read request values and cookies, strip or filter markup, test strings against patterns and
 * make thumbnails. Instance methods use the page's own Session, Response and ClientScript; static
 * ones read HttpContext.Current and so need a live request. Database text flows through DropHTML
 * into CutString before it reaches META content. Most column names, SQL text, patterns, cookie
 * names and script keys are obtained through DESEncrypt.Decrypt.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace DAL
{
    /// <summary>
    /// Pages inherit from this class to use the protected helpers; it declares no fields, so all
    /// state lives in the request, session and response objects.
    /// </summary>
    public class GetRequest : System.Web.UI.Page
    {
        //网页检测登陆状态
        protected void chkLoginLevel(string pagestr)
        {
            string msgjs = "";
            // Both session entries are read before any check, so a missing entry makes ToString
            // throw a NullReferenceException and a non-numeric level makes int.Parse throw.
            int uLoginLevel = int.Parse(Session[DESEncrypt.Decrypt("/mP48EFkBfrVuJQ6JbyPdA==")].ToString());
            string UCanPage = Session[DESEncrypt.Decrypt("mIxAux70SoZVpZdUYq0KEQ==")].ToString();
            // Levels 1 and below skip the page check entirely; only levels above 1 are limited to
            // the pages listed in the second session value.
            if (uLoginLevel > 1)
            {
                // The added bar lets the search match a whole bar-terminated name: with pagestr
                // "news" the search is for "news|", which is found in "user|news|" but not in
                // "newsletter|".
                pagestr += "|";
                if (UCanPage.IndexOf(pagestr) == -1)
                {
                    // When the page is not listed, the browser shows the alert and then goes one
                    // step back in its history.
                    msgjs += "<script>";
                    msgjs += "alert(\"对不起,您无权访问该页面!\");";
                    msgjs += "history.go(-1);";
                    msgjs += "</script>";
                    Response.Write(msgjs);
                    // Response.End stops the page right after the script is written, so no code
                    // after this call runs when access is denied.
                    Response.End();
                }
            }
        }
        //网页无菜单弹窗正常关闭
        protected void JscriptMsg(int msgw, int msgh, string msgtitle, string msgbox, string url, string msgcss)
        {
            // Values become page-level script globals and are then handed to a client-side showmsg
            // function, which has to exist on the rendered page. Strings pass through
            // JavaScriptStringEncode so quotes and line breaks cannot end the literal early; the
            // two integers are written as plain digits.
            string str1 = "";
            str1 += "<script language=javascript>";
            str1 += "msgw=" + msgw + ";";
            str1 += "msgh=" + msgh + ";";
            str1 += "msgtitle=\"" + HttpUtility.JavaScriptStringEncode(msgtitle) + "\";";
            str1 += "msgbox=\"" + HttpUtility.JavaScriptStringEncode(msgbox) + "\";";
            str1 += "url=\"" + HttpUtility.JavaScriptStringEncode(url) + "\";";
            str1 += "showmsg(msgtitle,msgbox,msgw,msgh,url,\"" + HttpUtility.JavaScriptStringEncode(msgcss) + "\");";
            str1 += "</script>";
            // ClientScript keeps only the first block registered for a given type and key, so a
            // second JscriptMsg call in the same request adds nothing.
            this.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), DESEncrypt.Decrypt("kxCFREaS4nXfFa7dGLgf1NEcuQGvKSh0seEgV1LARLM="), str1);
        }
        /// <summary>
        /// Same pattern as JscriptMsg with only a title, URL and style, handed to a client-side
        /// showview function under its own key so both blocks can be on one page.
        /// </summary>
        protected void JscriptPrint(string msgtitle, string url, string msgcss)
        {
            string str1 = "";
            str1 += "<script language=javascript>";
            str1 += "msgtitle=\"" + HttpUtility.JavaScriptStringEncode(msgtitle) + "\";";
            str1 += "url=\"" + HttpUtility.JavaScriptStringEncode(url) + "\";";
            str1 += "showview(msgtitle,url,\"" + HttpUtility.JavaScriptStringEncode(msgcss) + "\");";
            str1 += "</script>";
            this.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), DESEncrypt.Decrypt("Um8s+hs7Vj6s/m8O2L9NMw=="), str1);
        }

        /// <summary>
        /// 功能：取网站属性配置
        /// 日期：2010-12-17
        /// </summary>
        /// <returns>返回网站属性类</returns>
        public BLL.WebSet GetRequestWebSet()
        {
            BLL.WebSet BLLWebSet = new BLL.WebSet();
            AdminUser au = new AdminUser();
            // Only the first row returned by GetWebPageInfo is used; an empty table makes Rows[0]
            // throw, and a DBNull column becomes an empty string through ToString.
            DataTable dt = au.GetWebPageInfo();
            BLLWebSet.WebCopyright = dt.Rows[0][DESEncrypt.Decrypt("/mP48EFkBfo04juVhTYJ0g==")].ToString();
            BLLWebSet.WebDescription = dt.Rows[0][DESEncrypt.Decrypt("5c0KOJGvLoXVpZdUYq0KEQ==")].ToString();
            BLLWebSet.WebKeywords = dt.Rows[0][DESEncrypt.Decrypt("6ovQa4Ma/q1UYq0KEWYzvw==")].ToString();
            BLLWebSet.WebKillKeywords = dt.Rows[0][DESEncrypt.Decrypt("LQUNw6ikMGDwpBh5tpGRVg==")].ToString();
            BLLWebSet.WebName = dt.Rows[0][DESEncrypt.Decrypt("fMUJuDBDu17vcioNGqFw8w==")].ToString();
            BLLWebSet.WebEmail = dt.Rows[0][DESEncrypt.Decrypt("xbf8Sqq5Y4ergH7tauvr9A==")].ToString();
            return BLLWebSet;
        }

        /// <summary>
        /// 功能:组织Meta信息
        /// 日期:2014-3-27
        /// </summary>
        /// <returns>返回Meta内容</returns>		
        public string AddMetaInfo(string Seokeywords, string Seodescription, string Seohead)
        {
            // Keywords and description are each stripped of markup and cut to about 250 width
            // units by DropHTML before going into the content attribute. An empty string skips
            // that tag, but a null argument reaches DropHTML and throws.
            StringBuilder Info = new StringBuilder();
            if (Seokeywords != "")
            {
                Info.Append("<META content=\"" + DropHTML(Seokeywords, 250).Replace("<FONT color=#ff0000>", "") + "\" name=keywords>\r\n");
            }
            if (Seodescription != "")
            {
                Info.Append("<META content=\"" + DropHTML(Seodescription, 250).Replace("<FONT color=#ff0000>", "") + "\" name=description>\r\n");
            }
            //系统版本
            Info.Append("<META name=\"Version\" content=\"B3ERP 2008\">");
            Info.Append("<LINK href=\"images/favicon.ico\" rel=\"Shortcut Icon\">\r\n");
            // The version tag and favicon link are always written, and Seohead is added last
            // exactly as given, with no encoding, so callers pass finished markup.
            Info.Append(Seohead);
            return Info.ToString();
        }


        /// <summary>
        /// 功能:取当前网页的相关摘要
        /// 日期:2014-7-29
        /// </summary>
        /// <returns>返回摘要内容</returns>	
        public static string GetWebDescription()
        {
            StringBuilder Info = new StringBuilder();
            string url = HttpContext.Current.Request.Url.ToString();
            url = url.Substring(url.LastIndexOf('/') + 1);
            if (url.IndexOf('?') > -1)
            {
                url = url.Substring(0, url.IndexOf('?')).Trim().ToLower();
            }

            // These mobile and viewport META tags are written for every page, before any tags from
            // the branches below.
            Info.Append("<META name=\"apple-mobile-web-app-title\" content=\"星辰管理系统\">");
            Info.Append("<META name=\"format-detection\" content=\"telephone=no\">");
            Info.Append("<META name=\"apple-mobile-web-app-status-bar-style\" content=\"blue\">");
            Info.Append("<META name=\"apple-mobile-web-app-capable\" content=\"yes\">");
            Info.Append("<META name=\"msapplication-tap-highlight\" content=\"no\">");
            Info.Append("<META name=\"viewport\" content=\"initial-scale=1,maximum-scale=1,minimum-scale=1\">");
            #region 摘要
            // Branches are chosen by substring match on the page name, tested in order, so a name
            // containing both fragments takes the first; a name matching neither falls to the
            // general branch.
            if (url.IndexOf(DESEncrypt.Decrypt("b4rNwgtCPoO9X59KKm5JTw==")) > -1)//产品
            {
                string id = string.Empty;
                // ID takes precedence over b; when both are present only the ID path runs.
                if (System.Web.HttpContext.Current.Request.QueryString["ID"] != null)
                {
                    id = System.Web.HttpContext.Current.Request.QueryString["ID"].ToString();
                    // The ID goes into the SQL text only after isNum accepts it; otherwise this
                    // branch adds no tags.
                    if (isNum(id))
                    {
                        string sql = string.Format(DESEncrypt.Decrypt("8z81CwDW4+kqbBzIVLbZ0Q=="), id);
                        DataTable dt = AccessHelper.ExecuteDataTable(sql);
                        // No row means no description, keyword or link tags, while the mobile tags
                        // above are still returned.
                        if (dt.Rows.Count > 0)
                        {
                            // The description tag joins a fixed prefix with the description field,
                            // and the keywords tag joins m_Name and v_Name; both go through
                            // DropHTML at 250 units, then a red FONT opening tag is removed.
                            string str1 = DESEncrypt.Decrypt("NqgcIyEgs4g=") + dt.Rows[0]["description"].ToString();
                            string str2 = DESEncrypt.Decrypt("6PJZfhfZ+YY=") + dt.Rows[0]["m_Name"].ToString() + dt.Rows[0]["v_Name"].ToString();
                            Info.Append(DESEncrypt.Decrypt("1x+L3raMl1og0WDOljiTWC6mHtO0NiamvHRk0WxjL2StSV3ovZb0XQ==") + DropHTML(str1, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                            Info.Append(DESEncrypt.Decrypt("Rq+i5dpeByKYAa9IQ2WSdUOuD7PayLruQvQW8ayJqkaVkJIBV2fNRVJ2Oo8f8IMI") + DropHTML(str2, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                            string sql2 = string.Format(DESEncrypt.Decrypt("LnFC6BblmGZNSLqos+KEkt3rqZB0vdF/ATxFB7zVFMk="), id);
                            // The link tag needs a row from this second query; an empty result
                            // only leaves that tag out.
                            DataTable dt2 = AccessHelper.ExecuteDataTable(sql2);//第二条空时不执行
                            if (dt2.Rows.Count > 0)
                            {
                                string url2 = string.Format(DESEncrypt.Decrypt("7j87wHTZI77BmCcNZoYP+myxhM/DuNKske6OZFstsQXrpnacy0PpEE4sJT+iFdYa"), Common.GenerateURL(dt2.Rows[0][DESEncrypt.Decrypt("tbowH6vmWH4=")].ToString(), dt2.Rows[0][DESEncrypt.Decrypt("QioNX8x+xvc=")].ToString()));
                                System.Uri u = new Uri(GetUrl());
                                // The absolute link uses the scheme and host of the current
                                // request URL with the path from Common.GenerateURL; Uri.Host
                                // carries no port, so a request on a non-default port gives a link
                                // without it.
                                string domain = u.Scheme + Uri.SchemeDelimiter + u.Host;
                                Info.Append(DESEncrypt.Decrypt("9eiimyxzV+0bTG8speoWqw==") + domain + url2 + DESEncrypt.Decrypt("fvB5G+EWsRBh4tZF/bnqzw=="));
                            }

                        }
                    }
                }
                else if (System.Web.HttpContext.Current.Request.QueryString["b"] != null)
                {
                    // This query takes no argument, so description and keywords come from the
                    // aboutbody and startbody columns of its first row; only the link lookup uses
                    // b, which is parsed with int.Parse after isNum accepts it.
                    string a = System.Web.HttpContext.Current.Request.QueryString["b"].ToString();
                    if (isNum(a))
                    {
                        string sql = string.Format(DESEncrypt.Decrypt("YQre2cSFgr1hE1FSnTjJ62n9xTiE4mO6YEb2mFdqbYmPd+Bz1BVIYQ=="));
                        DataTable dt = AccessHelper.ExecuteDataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            string str1 = DESEncrypt.Decrypt("NqgcIyEgs4g=") + dt.Rows[0]["aboutbody"].ToString();
                            string str2 = DESEncrypt.Decrypt("6PJZfhfZ+YY=") + dt.Rows[0]["startbody"].ToString();
                            Info.Append(DESEncrypt.Decrypt("1x+L3raMl1og0WDOljiTWC6mHtO0NiamvHRk0WxjL2StSV3ovZb0XQ==") + DropHTML(str1, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                            Info.Append(DESEncrypt.Decrypt("Rq+i5dpeByKYAa9IQ2WSdUOuD7PayLruQvQW8ayJqkaVkJIBV2fNRVJ2Oo8f8IMI") + DropHTML(str2, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                            AdminUser adu = new AdminUser();
                            // GetTableByID supplies the row whose two link fields are passed to
                            // Common.GenerateURL, as in the ID branch.
                            DataTable dt2 = adu.GetTableByID(DESEncrypt.Decrypt("x4Thl7WE7QXJa6C5SEQF6Q=="), int.Parse(a));
                            if (dt2.Rows.Count > 0)
                            {
                                string url2 = string.Format(DESEncrypt.Decrypt("ItbW38nJKmN7137WH0yFGWMzYqySYpz2XDzV+pbCktZVbzD/rpAi7A=="), Common.GenerateURL(dt2.Rows[0][DESEncrypt.Decrypt("tbowH6vmWH4=")].ToString(), dt2.Rows[0][DESEncrypt.Decrypt("QioNX8x+xvc=")].ToString()));
                                System.Uri u = new Uri(GetUrl());
                                string domain = u.Scheme + Uri.SchemeDelimiter + u.Host;
                                Info.Append(DESEncrypt.Decrypt("GjuIW48Z6Q6cAsrF4VQtEQ==") + domain + url2 + DESEncrypt.Decrypt("fvB5G+EWsRBh4tZF/bnqzw=="));
                            }
                        }
                    }
                }

            }
            else if (url.IndexOf(DESEncrypt.Decrypt("5qM60sdnrStjturDng90ww==")) > -1)//详细
            {
                string type = System.Web.HttpContext.Current.Request.QueryString["b"];
                if (System.Web.HttpContext.Current.Request.QueryString["ID"] != null)
                {
                    // Only ID drives this branch; the prefixes come from
                    // NativeBridge.LoadResourceText, the values from decrypted column names, and
                    // no link tag is made.
                    string id = System.Web.HttpContext.Current.Request.QueryString["ID"].ToString();
                    if (isNum(id))
                    {
                        string sql = string.Format(DESEncrypt.Decrypt("MPql&jzSEj3noglXoEqIvnrtSsVXwanMAiJzesyHFqq+pOQfnLZtb2BuSGRagNP8"), id);
                        DataTable dt = AccessHelper.ExecuteDataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            string str1 = NativeInterop.NativeBridge.LoadResourceText(18604) + dt.Rows[0][DESEncrypt.Decrypt("XqUFtEvJHqM=")].ToString();
                            string str2 = NativeInterop.NativeBridge.LoadResourceText(18680) + dt.Rows[0][DESEncrypt.Decrypt("XqUFtEvJHqM=")].ToString() + dt.Rows[0][DESEncrypt.Decrypt("8HkmpTGNoO8=")].ToString();
                            Info.Append(DESEncrypt.Decrypt("1x+L3raMl1og0WDOljiTWC6mHtO0NiamvHRk0WxjL2StSV3ovZb0XQ==") + DropHTML(str1, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                            Info.Append(DESEncrypt.Decrypt("Rq+i5dpeByKYAa9IQ2WSdUOuD7PayLruQvQW8ayJqkaVkJIBV2fNRVJ2Oo8f8IMI") + DropHTML(str2, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));

                        }
                    }
                }
            }
            else
            {
                // Pages matching neither name get tags from the first row of a fixed query, using
                // txtContent for the description and txtTitle for the keywords.
                string sql = string.Format(DESEncrypt.Decrypt("Ser09lmoGMSZXNZke2B0GRIM2hryHaGDN8bhsiL3JWI4TL3RM7GOiPXsIdPrKIaCWaMx9YQ41w2MhxXJQ68LqGBy9Sbl5JNcDbNMlbq6DpQ="));
                DataTable dt = AccessHelper.ExecuteDataTable(sql);
                if (dt.Rows.Count > 0)
                {
                    string str1 = DESEncrypt.Decrypt("NqgcIyEgs4g=") + dt.Rows[0]["txtContent"].ToString();
                    string str2 = DESEncrypt.Decrypt("6PJZfhfZ+YY=") + dt.Rows[0]["txtTitle"].ToString();
                    Info.Append(DESEncrypt.Decrypt("1x+L3raMl1og0WDOljiTWC6mHtO0NiamvHRk0WxjL2StSV3ovZb0XQ==") + DropHTML(str1, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));
                    Info.Append(DESEncrypt.Decrypt("Rq+i5dpeByKYAa9IQ2WSdUOuD7PayLruQvQW8ayJqkaVkJIBV2fNRVJ2Oo8f8IMI") + DropHTML(str2, 250).Replace("<FONT color=#ff0000>", "") + DESEncrypt.Decrypt("M8l7FbAWCP0="));

                }
            }
            #endregion
            return Info.ToString();
        }

        /// <summary>
        /// 功能:取当前网页的关键词
        /// 日期:2014-7-29
        /// </summary>
        /// <returns>返回解键词内容</returns>			
        public static string GetWebKeywords()
        {
            // The page name is derived as in GetWebDescription, but every branch and the
            // fallthrough return an empty string, so callers always get "" from this method.
            string url = HttpContext.Current.Request.Url.ToString();
            url = url.Substring(url.LastIndexOf('/') + 1);
            if (url.IndexOf('?') > -1)
            {
                url = url.Substring(0, url.IndexOf('?')).Trim().ToLower();
            }
            #region 关键词
            if (url.IndexOf(DESEncrypt.Decrypt("b4rNwgtCPoO9X59KKm5JTw==")) > -1)//产品
            {
                string id = System.Web.HttpContext.Current.Request.QueryString["ID"];
                return "";
            }
            else if (url.IndexOf(DESEncrypt.Decrypt("5qM60sdnrStjturDng90ww==")) > -1)//详细
            {
                string type = System.Web.HttpContext.Current.Request.QueryString["b"];
                return "";
            }
            else if (url.IndexOf(DESEncrypt.Decrypt("AMokekuVLQ0=")) > -1)//公司
            {
                string type = System.Web.HttpContext.Current.Request.QueryString["t"];
                return "";
            }
            #endregion
            return "";
        }

        /// <summary>
        /// 功能:获取日期和时间(日期字符，如:4月5日 星期五 星期四 3：39 PM,Model:dddd,d MMMM yyyy hh:mm tt)
        /// 日期:2013-04-08
        /// </summary>
        /// <returns>返回日期时间字符串</returns>		
        public string GetDateTime(string parameter)
        {
            string strdateandtime;
            try
            {
                // Server local time is used; a null or empty format gives the general format, and
                // an invalid one raises FormatException, which the catch turns into a fixed
                // fallback format, so any input yields text.
                DateTime date = DateTime.Now;
                strdateandtime = date.ToString(parameter);
            }
            catch (Exception ee)
            {
                strdateandtime = DateTime.Now.ToString(DESEncrypt.Decrypt("9zuEeAAkhCEEVy4l1X+/MG8cnNt4i86AXwiCJoLCZno="));
            }
            return strdateandtime;
        }

        #region 网站信息提示框
        /// <summary>
        /// 功能:自动关闭提示窗口
        /// 日期:2013-04-08
        /// 参数:msgtitle表示提示信息,url表示重定向网页地址
        /// </summary>		
        public void jsAutoMsg(string msgtitle, string url)
        {
            // The alert blocks the browser until dismissed, then location.href moves to url; both
            // strings are JavaScript-escaped so they stay inside their single quotes.
            StringBuilder strbuil = new StringBuilder();
            strbuil.Append("<script language=\"javascript\" type=\"text/javascript\">");
            strbuil.Append("alert('" + HttpUtility.JavaScriptStringEncode(msgtitle) + "');");
            strbuil.Append("location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
            strbuil.Append("</script>");
            this.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), DESEncrypt.Decrypt("VRxo2C/5ihyQ4kVw7sfN88gUew1oxcVK"), strbuil.ToString());
        }


        /// <summary>
        /// 功能:自动关闭提示窗口
        /// 日期:2013-04-08
        /// 参数:msgtitle表示提示内容,url表示重定向网页
        /// </summary>		
        public void jsLayMsg(int msgw, int msgh, string msgtitle, string msgbox, string url, string msgcss)
        {
            // Unlike JscriptMsg this only assigns msgw, msgh, msgtitle, msgbox, msgcss and url as
            // script globals and calls no function; other client script has to read them.
            StringBuilder strbuil = new StringBuilder();
            strbuil.Append("<script language=\"javascript\" type=\"text/javascript\">");
            strbuil.Append("msgw=" + msgw + ";");
            strbuil.Append("msgh=" + msgh + ";");
            strbuil.Append("msgtitle='" + HttpUtility.JavaScriptStringEncode(msgtitle) + "';");
            strbuil.Append("msgbox='" + HttpUtility.JavaScriptStringEncode(msgbox) + "';");
            strbuil.Append("msgcss='" + HttpUtility.JavaScriptStringEncode(msgcss) + "';");
            strbuil.Append("url='" + HttpUtility.JavaScriptStringEncode(url) + "';");

            strbuil.Append("</script>");
            // This key differs from the other script keys, so the block does not displace an alert
            // or pop-up registered in the same request.
            this.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), DESEncrypt.Decrypt("q14RF9LaG/UVDNSYR0C+t8kUew1oxcVK"), strbuil.ToString());
        }

        #endregion

        #region 获取Request页面
        /// <summary>
        /// 获取Request页面
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            // The second server variable is tried only when the first is null or empty; if both
            // are empty a fixed value from DESEncrypt.Decrypt is returned, so callers never get
            // null.
            string result = System.Web.HttpContext.Current.Request.ServerVariables[DESEncrypt.Decrypt("fpTOflnH768wLF0pDmGtHA==")];
            if (string.IsNullOrEmpty(result))           //如果使用代理，获取真实IP 
                result = System.Web.HttpContext.Current.Request.ServerVariables[DESEncrypt.Decrypt("GqO8Td1ZRPKpNklq+kLrhA==")];
            if (result != null && !result.Equals(string.Empty))
                return result;
            else
                return DESEncrypt.Decrypt("8Qhyju+mXzlEMvANZfFc3A==");
        }
        /// <summary>
        /// 获取Request页面
        /// </summary>
        /// <returns></returns>
        public static string GetUrl()
        {
            // Returns the full request URL including its query string; GetWebDescription builds
            // its Uri from this value.
            return System.Web.HttpContext.Current.Request.Url.ToString();
        }
        /// <summary>
        /// 获取表单内某个的值
        /// </summary>
        /// <param name="strName">要获取的值</param>
        /// <returns>返回值</returns>
        public static string GetFormValue(string strName)
        {
            // A missing field gives an empty string instead of null; present values are trimmed,
            // so "  a " becomes "a".
            if (System.Web.HttpContext.Current.Request.Form[strName] == null)
                return "";

            return System.Web.HttpContext.Current.Request.Form[strName].Trim();
        }

        /// <summary>
        /// 获取查询字符串内某个的值
        /// </summary>
        /// <param name="strName">要获取的值</param>
        /// <returns>返回值</returns>
        public static string GetQueryStringValue(string strName)
        {
            // Mirrors GetFormValue for the query string, including the empty-string default and
            // the trim.
            if (System.Web.HttpContext.Current.Request.QueryString[strName] == null)
                return "";

            return System.Web.HttpContext.Current.Request.QueryString[strName].Trim();
        }

        /// <summary>
        /// 添加Cookie
        /// </summary>
        /// <param name="strName">Cookie名称</param>
        /// <param name="strValue">Cookie值</param>
        /// <returns>修改Cookie是否成功</returns>
        public static bool SetCookie(string strName, string strValue)
        {
            try
            {
                // No Expires or Path is set, so the browser keeps it as a session cookie; any
                // exception while creating or adding it is swallowed and reported as false.
                HttpCookie Cookie = new HttpCookie(strName);
                Cookie.Value = strValue;
                System.Web.HttpContext.Current.Response.Cookies.Add(Cookie);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取Cookie
        /// </summary>
        /// <param name="strName">Cookie名称</param>
        /// <returns>Cookie值</returns>
        public static string GetCookie(string strName)
        {
            // Returns null, not an empty string, when the browser did not send the cookie, unlike
            // the form and query helpers.
            HttpCookie Cookie = System.Web.HttpContext.Current.Request.Cookies[strName];

            if (Cookie != null)
                return Cookie.Value.ToString();
            else
                return null;
        }

        /// <summary>
        /// 清除Cookie
        /// </summary>
        /// <param name="strName">Cookie名称</param>
        public static bool ClearCookie(string strName)
        {
            //清空前，还是要判断一下是否存在了，如不存在，清空时会出错
            HttpCookie Cookie = System.Web.HttpContext.Current.Request.Cookies[strName];
            // An expiry one day in the past makes the browser delete the cookie once the response
            // arrives; Set replaces any same-named cookie already queued in the response.
            if (Cookie != null)
            {

                Cookie.Value = null;
                Cookie.Expires = DateTime.Now.AddDays(-1);
                Cookie.Values.Clear();
                System.Web.HttpContext.Current.Response.Cookies.Set(Cookie);
            }
            // The result is true whether or not the cookie existed.
            return true;
        }

        /// <summary>
        /// 清除所有Cookie
        /// </summary>
        /// <returns></returns>
        public static bool ClearAllCookie()
        {
            //清空前，还是要判断一下是否存在了，如不存在，清空时会出错
            HttpCookie Cookie = System.Web.HttpContext.Current.Request.Cookies[DESEncrypt.Decrypt("T6KJbcmkm8+JN6CTHbtW6w==")];
            // These two names are the ones CheckCookies requires, so once the browser drops them
            // CheckCookies returns false on later requests.
            if (Cookie != null)
            {
                Cookie.Value = null;
                Cookie.Expires = DateTime.Now.AddDays(-1);
                Cookie.Values.Clear();
                System.Web.HttpContext.Current.Response.Cookies.Set(Cookie);
            }
            HttpCookie Cookie2 = System.Web.HttpContext.Current.Request.Cookies[DESEncrypt.Decrypt("5ZSDugEEE7mB+SHv3go9Ig==")];
            if (Cookie2 != null)
            {
                Cookie2.Value = null;
                Cookie2.Expires = DateTime.Now.AddDays(-1);
                Cookie2.Values.Clear();
                System.Web.HttpContext.Current.Response.Cookies.Set(Cookie2);
            }
            return true;
        }



        /// <summary>
        /// URL Response.Write(Query("id")); 
        /// 页面过滤
        /// </summary>
        /// <param name="s">参数</param>
        /// <returns>string</returns>
        public string Query(string s)
        {
            // Unlike GetQueryStringValue the value is not trimmed; a missing key gives
            // string.Empty.
            if (System.Web.HttpContext.Current.Request.QueryString[s] != null)
            {
                return System.Web.HttpContext.Current.Request.QueryString[s].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// URL Response.Write(Query("id")); 
        /// 页面过滤
        /// </summary>
        /// <param name="s">参数</param>
        /// <returns>int</returns>
        public int QueryInt(string s)
        {
            // Missing or empty parameters give 0 and "42" gives 42, but text such as "4a" makes
            // Convert.ToInt32 throw FormatException and values beyond Int32 throw
            // OverflowException.
            if (System.Web.HttpContext.Current.Request.QueryString[s] != null)
            {
                string rtn = System.Web.HttpContext.Current.Request.QueryString[s].ToString();
                if (rtn != "")
                {
                    return Convert.ToInt32(rtn);
                }
                return 0;
            }
            return 0;
        }
        #endregion


        /// <summary>
        /// 解决HttpResquest 中Post方式中文(多字节)问题
        /// </summary>
        /// <param name="request"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static NameValueCollection GetRequestParameters(HttpRequest request, string encode)
        {
            NameValueCollection parameters = null;
            Encoding encoding = null;
            // An unknown encoding name makes GetEncoding throw; the catch leaves encoding null,
            // which falls back to the Form or QueryString collections as the framework decoded
            // them.
            if (!string.IsNullOrEmpty(encode))
            {
                try
                {
                    encoding = Encoding.GetEncoding(encode);
                }
                catch
                {
                    encoding = null;
                }
            }

            // The HTTP method is compared case-sensitively with a decrypted name; only that method
            // reads the body.
            if (request.HttpMethod == DESEncrypt.Decrypt("5ytEIAYGJkN7Yu8GRq+cQg=="))
            {
                if (encoding != null)
                {
                    // The body is read into a buffer sized to the stream length, decoded with the
                    // chosen encoding and parsed as name=value pairs, so percent-escapes are
                    // decoded with that same encoding.
                    System.IO.Stream stream = request.InputStream;
                    byte[] postBytes = new byte[stream.Length];
                    stream.Read(postBytes, 0, postBytes.Length);
                    string reqt = encoding.GetString(postBytes);
                    parameters = HttpUtility.ParseQueryString(reqt, encoding);
                }
                else
                {
                    parameters = request.Form;
                }
            }
            else
            {
                if (encoding != null)
                    parameters = HttpUtility.ParseQueryString(request.QueryString.ToString(), encoding);
                else
                    parameters = request.QueryString;
            }
            return parameters;
        }

        /// <summary>
        /// 字符串过滤
        /// </summary>
        /// <param name="strSource"> 需要过滤的字符串 </param>
        /// <returns>返回过滤后的值</returns>
        public static string Filtrate(string strSource)
        {
            // Each character is removed wherever it appears and the result is trimmed: "a'b; c?"
            // becomes "ab c". A null argument throws at the first Replace.
            strSource = strSource.Replace("'", "");
            strSource = strSource.Replace(";", "");
            strSource = strSource.Replace(",", "");
            strSource = strSource.Replace("?", "");
            strSource = strSource.Replace("%", "");
            strSource = strSource.Replace("<", "");
            // This fixed Chinese phrase is removed only as a whole string, not character by
            // character.
            strSource = strSource.Replace("出远门千万车", "");

            strSource = strSource.Trim();
            return strSource;
        }

        /// <summary>
        /// 检验 Cookie
        /// </summary>
        /// <returns>返回是否成功</returns>
        public static bool CheckCookies()
        {
            // Only the presence of both cookies is checked; their values are not inspected.
            if (GetCookie(DESEncrypt.Decrypt("T6KJbcmkm8+JN6CTHbtW6w==")) != null && GetCookie(DESEncrypt.Decrypt("5ZSDugEEE7mB+SHv3go9Ig==")) != null)
            {
                return true;
            }
            return false;
        }

        #region 监测非法关键词及验证
        /// <summary>
        /// 检查关键词
        /// </summary>
        /// <param name="str">指定检测内容</param>
        /// <returns>返回是否检则到可能存在注入危险关键词</returns>
        public static bool CheckBadWord(string str)
        {
            string BadWordRegex = DESEncrypt.Decrypt("THb3oqPKD2GxrrtMwLuhF05g2PnOCJx17V/WvKbARuuKnnRu63DsozspJRwjtmvOjc2FffcI9YrYIIOfgatQtGWV59AInJdkX6gDf1adEf2ZsphCsgHLqSqlhA3ohT0Vq0uAuia7FFTSvaIT1BEK0IXxeTRIO2XH5uqDKju2F7WCmhU0iGoifPpE1j97QgETg74MZW9bcQtwNX1JoBBZlkJ39kIQCIgEO5lB+LPVkRnfp16Y5OMsJKC5NUUJC3XC");
            // The pattern is matched case-insensitively anywhere in str, so one match returns
            // true; a null str makes Regex.IsMatch throw ArgumentNullException.
            if (Regex.IsMatch(str, BadWordRegex, RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 把危险字过滤
        /// </summary>
        /// <param name="str">指定处理值</param>
        /// <returns>返回过滤好的字符串</returns>
        public static string Filter(string str)
        {
            string[] f_content = {DESEncrypt.Decrypt("FLVuYb/e38kth7kEJ2jwlg=="),DESEncrypt.Decrypt("Fa0om+F5SRO0uKlHuvl8Mg=="),DESEncrypt.Decrypt("EHxGt55KNeH3IhsPoob7ow=="),DESEncrypt.Decrypt("pUuxgPERAqXB2sn7/5L4uQ=="),DESEncrypt.Decrypt("NsYwN/DsRWuRBBPTdDIDHQ=="),DESEncrypt.Decrypt("7iPWWSai9HGLT3ZJ2rN69g=="),DESEncrypt.Decrypt("LTaJkMpQm1O8QWtEgid9sg=="),DESEncrypt.Decrypt("dkMwOqUeu7dz530vUCilAA=="),DESEncrypt.Decrypt("uFWloTKfYK2MKJdC22OwAw=="),DESEncrypt.Decrypt("9mEcJuBz9S0gM136XCYpWQ=="),DESEncrypt.Decrypt("RkXZSMynucgxolcKHOx4rA=="),DESEncrypt.Decrypt("725thd9awQSduh8iM09Zyw=="),DESEncrypt.Decrypt("DDtUvrrOw4UiLXKy3ZFbVg=="),DESEncrypt.Decrypt("ULtRI0JqD3dCo4akzp4i+IG6Q2FK56Zc"),DESEncrypt.Decrypt("ULtRI0JqD3dCo4akzp4i+F3oRpjLCDMDqrVjkv9eTtU=")};
            // Tokens are removed in array order with ordinal, case-sensitive Replace, one pass
            // each; text formed by a later removal is not checked again against earlier tokens.
            for (int i = 0; i < f_content.Length; i++)
            {
                str = str.Replace(f_content[i].ToString(), "");
            }
            return str;
        }
        #endregion

        #region 清除Html中的Script
        /// <summary>
        /// 清除Html中的Script
        /// </summary>
        /// <param name="html">html文本</param>
        /// <returns>清理Script完成后的Html文本</returns>
        public static string WipeScript(string html)
        {
            Regex[] myReg = new Regex[12];
            // Singleline lets the dot span line breaks, so a block can match across several lines,
            // and IgnoreCase matches tags in any case; the twelve patterns run in array order.
            RegexOptions myRegOption = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            myReg[0] = new Regex(DESEncrypt.Decrypt("/M1jNm+wPy7iHVLUi/ehSu80euKKgzyxF9FmgpfpEC4="), myRegOption);
            myReg[1] = new Regex(DESEncrypt.Decrypt("wtBr8Ga5oxeFBdYkVmd7NOtWpYXyEjpuLwtzf/5knmE="), myRegOption);//删除所有的class和style
            myReg[2] = new Regex(DESEncrypt.Decrypt("wtBr8Ga5oxeFBdYkVmd7NLs1eweO4eHLD3hkTTtu720="), myRegOption);//删除所有的CSS .ce{xxx:xx}
            myReg[3] = new Regex(DESEncrypt.Decrypt("DCWXD/A3Dq/gSAzxgLZZXp+uZugm3BXBE1vPhvP3DrwD1lZDp0L7UQ=="), myRegOption);//删除 on开头的连接及函数 Onclick,Onmouseover 等
            myReg[4] = new Regex(DESEncrypt.Decrypt("j228+CZPpZ39whnzOO5Vbl4WBg1WOAQB89NhEFDW/U4="), myRegOption);//删除太标签的DIV 去掉不常用的
            myReg[5] = new Regex(DESEncrypt.Decrypt("k2jj1jgYGtXpDZJYSPJYfw=="), myRegOption);
            myReg[6] = new Regex(DESEncrypt.Decrypt("+GPPFbmENZrAssdg+Trlug=="), myRegOption);//删除script
            myReg[7] = new Regex(DESEncrypt.Decrypt("fVn4vkzflx9KsAfntxbT4A=="), myRegOption);//删除太标签的表单
            myReg[8] = new Regex(DESEncrypt.Decrypt("hJBMliNIkUn0gPce/hsRS17JsVv33bqAFXaWadKQsVU="), myRegOption);
            myReg[9] = new Regex(DESEncrypt.Decrypt("rNDTvYRqVJwq0O09nhdoPA=="), myRegOption);
            myReg[10] = new Regex(DESEncrypt.Decrypt("sjh39BJ/FFJlXa68nVE+AA=="), myRegOption);//删除太标签的注释
            myReg[11] = new Regex(DESEncrypt.Decrypt("r9/wnOOviPiWayFI08jJ0Q=="), myRegOption);
            for (int i = 0; i < myReg.Length; i++)
            {
                // Matches is evaluated on html as it stood when this pattern's loop began, and
                // string.Replace removes every identical copy of the matched text in the document,
                // not just the matched position.
                foreach (Match match in myReg[i].Matches(html))
                {
                    html = html.Replace(match.Groups[0].ToString(), "");
                }
            }
            return html;
        }
        #endregion

        #region 判断是否为html
        /// <summary>
        /// 是否是HTML
        /// </summary>
        /// <param name="strContent">需要验证的内容</param>
        /// <returns>返回是否是HTML</returns>
        public static bool isContent(string strContent)
        {
            // Matching is case-sensitive here, unlike the other pattern checks in this region, and
            // a null argument throws.
            return Regex.IsMatch(strContent, DESEncrypt.Decrypt("LbCk1HEhfqsBtVh68WIoyhexdCXOhXsfsBAIKLtNLC/lYWw6l/rNMw=="));
        }


        /// <summary>
        /// 删除Html
        /// <remarks>用于CKeditor富文本编辑器输出编辑框HTML</remarks>
        /// </summary>
        /// <param name="strHTML">原html</param>
        /// <returns>返回输出到编辑框的内容</returns>
        public static string RemoveHTMLForEditor(string strHTML)
        {
            string _strHTML = strHTML;
            Regex regEx = new Regex(DESEncrypt.Decrypt("aQm/bjxAriRUYq0KEWYzvw=="), RegexOptions.IgnoreCase);
            Regex regEx2 = new Regex(DESEncrypt.Decrypt("t7abU7BzqVRxqv2Jr4vQuEgRSLKtPn7Fj7S/puFMgMk="), RegexOptions.IgnoreCase);
            Regex regEx3 = new Regex(DESEncrypt.Decrypt("IHdzXO5U1bhqEY+22BVVdw=="), RegexOptions.IgnoreCase);
            // The three case-insensitive patterns run in sequence, each on the output of the one
            // before, so later patterns only see text the earlier ones left.
            _strHTML = regEx.Replace(_strHTML, "");
            _strHTML = regEx2.Replace(_strHTML, "");
            _strHTML = regEx3.Replace(_strHTML, "");
            return _strHTML;
        }
        #endregion

        #region 检测依存性注入
        /// <summary>
        /// 防依存性注入
        /// </summary>
        /// <returns>返回防依存性注入是否成功</returns>
        public static bool CheckBadForm()
        {
            if (System.Web.HttpContext.Current.Request.Form.Count > 0)
            {
                int i = 0;
                // Each field value goes through CheckBadWord and the loop stops at the first hit;
                // with no fields the result is false. For a field posted several times the indexer
                // returns the values joined by commas.
                for (i = 0; i < System.Web.HttpContext.Current.Request.Form.Count; i++)
                {
                    if (CheckBadWord(System.Web.HttpContext.Current.Request.Form[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 验证是否合法
        /// <summary>
        /// 是否为合法的用户名
        /// </summary>
        /// <param name="name">要验证的用户名</param>
        public static bool isUserName(string name)
        {
            // Regex.IsMatch throws ArgumentNullException on null, so these validators need
            // non-null text; they differ only in the pattern used.
            return Regex.IsMatch(name, DESEncrypt.Decrypt("m7WWPPw16Mft7NfqBOIvTw=="));
        }

        /// <summary>
        /// 是否是数字
        /// </summary>
        /// <param name="strNum">要验证的数字</param>
        /// <returns>返回是否是数字</returns>
        public static bool isNum(string strNum)
        {
            // GetWebDescription relies on this check before putting ID or b into SQL text and
            // before int.Parse.
            return Regex.IsMatch(strNum, DESEncrypt.Decrypt("FTCG/+00o6orXcuST9o1Bw=="));
        }

        /// <summary>
        /// 是否过滤的Aspx页面（可以自己过滤其它的页面）
        /// </summary>
        /// <param name="strUrl">要验证的页面地址</param>
        /// <returns>返回是否</returns>
        public static bool isProce(string strUrl)
        {
            return Regex.IsMatch(strUrl, DESEncrypt.Decrypt("gIHu+De8YiMFcWedOuh+4A=="));
        }

        /// <summary>
        /// 是日期型
        /// </summary>
        /// <param name="datetime">日期型字符串</param>
        /// <returns>返回是否是日期型</returns>
        public static bool isDataTime(string datetime)
        {
            bool isDataTime = false;
            try
            {
                // DateTime.Parse follows the server's current culture, so a string like 03/04/2013
                // can be read with different day and month orders; any exception, null input
                // included, leaves the result false.
                DateTime.Parse(datetime);//将日期字符串转成日期型
                isDataTime = true;
            }
            catch
            {
            }
            return isDataTime;
        }

        /// <summary>
        /// 是否是URL地址
        /// </summary>
        /// <param name="strUrl">要验证的URL地址</param>
        public static bool isUrl(string strUrl)
        {
            return Regex.IsMatch(strUrl, DESEncrypt.Decrypt("azab+qoj9nfWhPHmYrbc4w=="));
        }

        /// <summary>
        /// 功能:是否是电子邮箱
        /// 日期:2013-04-10
        /// </summary>
        /// <returns>返回是否是Email地址</returns>		
        public static bool isMail(string strEMail)
        {
            return Regex.IsMatch(strEMail, DESEncrypt.Decrypt("1Hs9DWviSayfq+UFHiKbkzVyyUyAOlKFhV3s5AepK6038UQAft9X4w=="));
        }

        /// <summary>
        /// 验证是否为整形数字
        /// </summary>
        /// <param name="strParame">
        /// 写入参数的方法: ValidateQueryString("Value1Value")  value1, value2是参数中的两个参数
        /// 这个方法会检测当前页面参数是否是value1, value2 以替代以前写法
        /// if (Request.QueryString["CID"] != null || Request.QueryString["CID"] != "")
        ///                {
        ///                    if (!SessionSet.IsNumber(Request.QueryString["CID"]))
        ///                    {
        ///                        Response.Redirect("/customer_address.aspx");
        ///                        Response.End();
        ///                    }
        ///                }
        /// </param>
        /// <returns>返回是否</returns>
        public static bool CheckQueryStringisInt(string strParame)
        {
            // Missing and empty parameters return false before the pattern runs, so the regex only
            // sees non-empty text.
            if ((System.Web.HttpContext.Current.Request.QueryString[strParame] == null) || (System.Web.HttpContext.Current.Request.QueryString[strParame] == ""))
            {
                return false;
            }
            return Regex.IsMatch(System.Web.HttpContext.Current.Request.QueryString[strParame].ToString(), DESEncrypt.Decrypt("zuqTnu+65J3kST7Qc2vKNSp3W3K0uQ6cPo7vf26HKDk="));
        }
        #endregion


        #region 字符串截取相关
        /// <summary>
        /// 字符串截取，用于列表标题等
        /// </summary>
        /// <param name="inputString">需要截取的字段</param>
        /// <param name="len">截取的个数</param>
        /// <returns></returns>
        public static string CutString(string inputString, int len)
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            int tempLen = 0;
            string tempString = "";
            // ASCIIEncoding turns each non-ASCII character into a '?' byte (63), so those
            // characters count two units and ASCII ones count one; a real question mark also
            // counts two.
            byte[] s = ascii.GetBytes(inputString);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == 63)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen += 1;
                }
                try
                {
                    // The character is added before the limit is tested, so the result can run one
                    // character over: for "ab中文" with len 3 the count goes 1, 2, 4 and the loop
                    // stops after "ab中".
                    tempString += inputString.Substring(i, 1);
                }
                catch
                {
                    break;
                }
                if (tempLen > len)
                    break;
            }
            return tempString;
        }


        /// <summary>
        ///  功能:剔除HTML标记&功能:截取HTML的内容
        ///  日期：2013-12-07
        /// </summary>
        /// <returns>返回处理后的html文本</returns>
        public static string DropHTML(string Htmlstring, int strLen)
        {
            // Markup is stripped and HtmlEncode applied before the cut, so the limit counts
            // visible encoded text and an entity such as &amp; takes five units; a null Htmlstring
            // throws in the first Regex.Replace.
            return CutString(DropHTML(Htmlstring), strLen);

        }

        /// <summary>
        ///  功能:剔除HTML标记
        ///  日期：2013-12-07
        /// </summary>
        /// <param name="Htmlstring">要处理的HTML内容</param>
        /// <returns>返回处理后的html文本</returns>		
        public static string DropHTML(string Htmlstring)
        {
            //删除脚本  
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("3AzCEqsAq23IPbSgSR19iA=="), "", RegexOptions.IgnoreCase);
            //删除HTML  
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("Ox+L93KoB5rjh6MS9dYq6Q=="), "", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("Q8L5OZ54zUWh7vdG0CZyogTtlEKXzzDG"), "", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("rMqSRZ+w3PbGB8I/AdxJQg=="), "", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("3nCfg0i/JYBCWQyX1nByIw=="), "", RegexOptions.IgnoreCase);
            // Entity-like patterns are turned back into characters here; the angle brackets they
            // produce are deleted again further down, while quotes and ampersands stay until
            // HtmlEncode encodes them again.
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("pqUYWwB4w7t8Wc2GmCNwMw=="), "\"", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("ysFY9oM7eozx6P2PZ7wp7A=="), "<", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("nccGRnbVxTt6ybWmIzPJjvn75/Jb/USi"), ">", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("nccGRnbVxTt6ybWmIzPJjvfICamvE1vV"), "&", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("EC6QdHM9rO8ldKxUyT2cAfn75/Jb/USi"), "'", RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("rDhYndorQEQldKxUyT2cAfn75/Jb/USi"), " ", RegexOptions.IgnoreCase);
            // These three pattern and replacement pairs come from NativeBridge.LoadResourceText,
            // so their effect depends on those resources.
            Htmlstring = Regex.Replace(Htmlstring, NativeInterop.NativeBridge.LoadResourceText(22252), NativeInterop.NativeBridge.LoadResourceText(22282), RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, NativeInterop.NativeBridge.LoadResourceText(22288), NativeInterop.NativeBridge.LoadResourceText(22320), RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, NativeInterop.NativeBridge.LoadResourceText(22326), NativeInterop.NativeBridge.LoadResourceText(22356), RegexOptions.IgnoreCase);
            Htmlstring = Regex.Replace(Htmlstring, DESEncrypt.Decrypt("XSTdK1pbS/Q=="), "", RegexOptions.IgnoreCase);
            // Any angle bracket still present, including those produced by the entity replacements
            // above, is deleted outright.
            Htmlstring = Htmlstring.Replace("<", "");
            Htmlstring = Htmlstring.Replace(">", "");

            // Only CRLF pairs are removed; a lone line feed or carriage return stays in the text.
            Htmlstring = Htmlstring.Replace("\r\n", "");

            // HtmlEncode goes through HttpContext.Current, so this method and its callers such as
            // AddMetaInfo fail outside a request; the trim happens after encoding.
            Htmlstring = HttpContext.Current.Server.HtmlEncode(Htmlstring).Trim();
            return Htmlstring;
        }
        #endregion

        #region 获取App Web.config中的配置内容
        /// <summary>
        /// 获取App Web.config中的配置内容
        /// </summary>
        /// <param name="strKey">调用字符串</param>
        /// <returns>返回值</returns>
        public static string GetConfigAppValue(string strKey)
        {
            // A missing key makes AppSettings return null and ToString then throws
            // NullReferenceException, so this cannot be used to test whether a key exists.
            return System.Configuration.ConfigurationManager.AppSettings[strKey].ToString();
        }

        /// <summary>
        /// 获取Con Web.config中的配置内容
        /// 创建时间:2012-11-09
        /// </summary>
        /// <param name="strKey">调用字符串</param>
        /// <returns>返回值</returns>
        public static string GetConfigConValue(string strKey)
        {
            // A missing name makes ConnectionStrings return null, so reading ConnectionString
            // throws NullReferenceException.
            return System.Configuration.ConfigurationManager.ConnectionStrings[strKey].ConnectionString;
        }
        #endregion

        #region 图片缩略图
        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="thumbnailPath">缩略图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">生成缩略图的方式:fill填充方式;Cut裁剪方式;HW指定高宽缩放(可能变形);W指定宽，高按比例;H指定高，宽按比例</param>    
        /// <param name="imageType">图片保存类型</param> 
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode, string imageType)
        {
            // Image.FromFile keeps the source file open until the Dispose in the finally block, so
            // the thumbnail path has to differ from the source path.
            System.Drawing.Image originalImage = System.Drawing.Image.FromFile(originalImagePath);

            int outWidth = width; //缩略图的宽度
            int outHeight = height; //缩略图的高度

            int cutX = 0;   //裁剪后的图片起始点的X坐标
            int cutY = 0;   //裁剪后的图片起始点的Y坐标
            // The whole source is the default crop and the requested size the default output; a
            // mode matching none of the four strings keeps these values and so stretches like the
            // first mode.
            int cutWidth = originalImage.Width; //裁剪后的图片的宽度
            int cutHeight = originalImage.Height;   //裁剪后的图片的高度

            if (mode == DESEncrypt.Decrypt("f4Un2ceplrFWdHi3q2GhRQ=="))     //指定高宽缩放（可能变形）
            {
            }
            else if (mode == DESEncrypt.Decrypt("HC14VhxfhnH6DKCngLLJqg=="))       //指定宽，高按比例
            {
                // Integer math: an 800x600 source with width 200 gives 600*200/800 = 150.
                outHeight = originalImage.Height * width / originalImage.Width;
            }
            else if (mode == DESEncrypt.Decrypt("CeEY6kEDqGM="))       //指定高，宽按比例
            {
                // An 800x600 source with height 200 gives 800*200/600 = 266, the fraction dropped.
                outWidth = originalImage.Width * height / originalImage.Height;
            }
            else if (mode == DESEncrypt.Decrypt("T+pNvM98qBafBvivCdCehA=="))        //指定高宽裁减（不变形）
            {
                //如果原始图片比例宽高比例 >  缩略图比例，则采用裁剪原始图片两端的方式
                if ((double)originalImage.Width / (double)originalImage.Height > (double)outWidth / (double)outHeight)
                {
                    // Source wider than the target ratio: keep its full height and take a centred
                    // strip; 800x600 to 200x200 gives cutWidth 600*200/200 = 600 and cutX
                    // (800-600)/2 = 100.
                    cutHeight = originalImage.Height;
                    cutWidth = originalImage.Height * outWidth / outHeight;
                    cutY = 0;
                    cutX = (originalImage.Width - cutWidth) / 2;
                }
                //否则采用开始图片顶端和底端的方式
                else
                {
                    //over：如果原始图片比例宽高比例 <= 缩略图比例，则按以下方式裁剪
                    cutWidth = originalImage.Width;
                    // Otherwise keep the full width and take a centred band; 600x800 to 200x200
                    // gives cutHeight 600 and cutY 100. This uses height, which equals outHeight
                    // in this mode.
                    cutHeight = originalImage.Width * height / outWidth;
                    cutX = 0;
                    cutY = (originalImage.Height - cutHeight) / 2;
                }
            }
            //创建要输出的图片对象，该对象的长宽等于最终缩略图的长宽，所用的格式和原图片一致
            System.Drawing.Image imageOutput = new Bitmap(outWidth, outHeight);
            Graphics graphics = Graphics.FromImage(imageOutput);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;//插值算法的质量  
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//平滑处理高质量  
            graphics.Clear(Color.Transparent);
            graphics.DrawImage(originalImage, new Rectangle(0, 0, outWidth, outHeight),
                 new Rectangle(cutX, cutY, cutWidth, cutHeight),
                 GraphicsUnit.Pixel
                );
            try
            {
                // The type is lower-cased first, so JPG and jpg match alike; an unrecognised type
                // saves as JPEG, and a null imageType throws inside the try.
                string type = imageType.ToLower();
                if (type == DESEncrypt.Decrypt("yVPdjJkpTgkWpdApTU05PA=="))
                {
                    imageOutput.Save(thumbnailPath, ImageFormat.Gif);
                }
                else if (type == DESEncrypt.Decrypt("OG44/+37OZ4FR1WZBc4FkA=="))
                {
                    imageOutput.Save(thumbnailPath, ImageFormat.Jpeg);
                }
                else if (type == DESEncrypt.Decrypt("NCYEY6uH8/neoTsgdVqn7g=="))
                {
                    imageOutput.Save(thumbnailPath, ImageFormat.Bmp);
                }
                else if (type == DESEncrypt.Decrypt("eNJyN5sKPiRh4tZF/bnqzw=="))
                {
                    imageOutput.Save(thumbnailPath, ImageFormat.Png);
                }
                else
                {
                    imageOutput.Save(thumbnailPath, ImageFormat.Jpeg);
                }
            }
            catch (System.Exception e)
            {
                // The exception reaches the caller only after the finally block has disposed all
                // three objects.
                throw e;
            }
            finally
            {
                // The source image, output bitmap and Graphics are released here whether saving
                // succeeded or failed.
                originalImage.Dispose();
                imageOutput.Dispose();
                graphics.Dispose();
            }
        }
        #endregion

    }

}

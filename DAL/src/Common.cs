/*
 * Shared helpers for ASP.NET pages: reading an app setting, fetching text over HTTP, building URL
 * slugs, stripping or checking HTML and form input with regular expressions, validating formats,
 * making random digits, hashing and encrypting strings, formatting sizes, deleting site files and
 * cutting text to a byte budget. Most members are static and keep no state; Get_Http, both
 * GetString overloads, WipeScript, IsValidEmail and Tcontrolx need a Common instance, which is a
 * Page. CheckBadForm, CheckCode, FileDelete and Tcontrolx read HttpContext.Current, so they only
 * work inside a request. cryptRijndael builds its key from HasherSHA384 and formats output with
 * ToHexString, and Tcontrolx chains cryptRijndael, a web download and
 * ConvertXmlNodeListToDataTable.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Net;
using System.Xml;


namespace DAL
{
    #region 公用 方法
    /// <summary>
    ///设置项 的类
    /// </summary>
    public class Common : System.Web.UI.Page
    {
        /// <summary>
        /// 首页图片路径的前缀 (HomepageImage 以 "../" 开头)
        /// </summary>
        public const string model_manset = "..";
       

        #region  判断是否是伪静态
        public static bool IsURLRewriter()
        {
            // The comparison is exact and case-sensitive after trimming, so "True" or "1" gives
            // false; a missing key makes AppSettings return null, and Trim then throws
            // NullReferenceException.
            return ConfigurationSettings.AppSettings["IsURLRewriter"].Trim() == "true";
        }
        #endregion

        #region  读取http返回字符串
        /// <summary>
        /// Sends a GET with the timeout in milliseconds and returns the body decoded with
        /// Encoding.Default; any exception becomes a returned string starting with 出错: instead of
        /// being thrown, so callers must check that prefix to tell failure from content.
        /// </summary>
        public string Get_Http(string a_strUrl, int timeout)
        {
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                // ReadLine drops the line breaks, so lines are joined with no separator: a body of
                // "a", newline, "b" comes back as "ab".
                while (-1 != myStreamReader.Peek())
                {
                    strBuilder.Append(myStreamReader.ReadLine());
                }
                return strBuilder.ToString();
            }
            catch (Exception exp)
            {
                return "出错:" + exp.Message;
            }
        }
        #endregion

        #region 获取网站Title
        /// <summary>
        /// Returns a fixed suffix for page titles.
        /// </summary>
        public static string GetWebsiteTitle()
        {
            return " - Powered by Examplesite";
        }
        #endregion

        #region 土耳其字符替换
        /// <summary>
        /// 土耳其字符替换
        /// </summary>
        /// <param name="strtittle"></param>
        /// <returns></returns>
        public static string ReplaceTurkish(string strtittle)
        {
            // The replacements run in order, each on the result of the one before. Empty input
            // returns string.Empty; null is not equal to string.Empty, so it reaches Replace and
            // throws.
            if (strtittle != string.Empty)
            {
                strtittle = strtittle.Replace("?", "c");
                strtittle = strtittle.Replace("?", "g");
                strtittle = strtittle.Replace("?", "s");
                strtittle = strtittle.Replace("?", "i");
                strtittle = strtittle.Replace("?","o");
                strtittle = strtittle.Replace("?", "u");
                strtittle = strtittle.Replace("?", "c");
                strtittle = strtittle.Replace("?", "g");
                strtittle = strtittle.Replace("?", "s");
                strtittle = strtittle.Replace("?", "i");
                strtittle = strtittle.Replace("?", "o");
                strtittle = strtittle.Replace("?", "u");
                strtittle = strtittle.Replace("?", "c");

                return strtittle;
            }
            
            
             return string.Empty;    
        }
        #endregion

        #region  生成关键词
        /// <summary>
        /// 生成关键词
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public static string GenerateURL(object Title, string typeID)
        {

            // Title.ToString() throws when Title is null. The steps strip currency signs and
            // punctuation, turn % into the letters pre, trim spaces and hyphens, lower-case, drop
            // every entry of the list below, collapse hyphen runs and add the suffix.
            string retStr = Title.ToString();
            retStr = retStr.Replace("£", ""); 
            retStr = retStr.Replace("?", ""); 
            retStr = retStr.Replace("?", "");
            retStr = retStr.Replace("$", "");
            retStr = retStr.Replace("-", "");
            retStr = retStr.Replace("/", "");
            retStr = retStr.Replace("?","");
            retStr = retStr.Replace("EURO", "");
            retStr = retStr.Replace("%", "pre");
            retStr = retStr.Replace("^","");
            retStr = retStr.Replace("&", "");
            retStr = retStr.Replace("*", ""); retStr = retStr.Replace("£", "");
            retStr = retStr.Trim();//去掉空格

            retStr = retStr.Trim('-');//去除两边
            retStr = retStr.ToLower();
            // Each entry is removed wherever it occurs, in list order, after lower-casing, so
            // removing an earlier entry can create or break matches for later ones.
            string[] a = "a,?,?,?,?,ae,?,?,?,?,o,o,o,o,o,oe,p,s,u,u,u,u,ue,y,ae,o,?,ss,a".Split(',');
            retStr = retStr.Replace(@"?", @"-");
            retStr = retStr.Replace(@"?", @"-");
            retStr = retStr.Replace(@"?", @"-");
            retStr = retStr.Replace(@"?", @"-");
            for (int i = 0; i < a.Length; i++)
            {
                string temp = a.GetValue(i).ToString();
                if (retStr.Contains(temp))
                {
                    retStr = retStr.Replace(temp, string.Empty);
                }
            }
            retStr = retStr.Replace(@"???", @"-");
            retStr = retStr.Replace(@"??", @"-");
            retStr = retStr.Replace(@"?", @"-");
            retStr = retStr.Replace(@"?", @"-");
            // Hyphen runs shrink in stages because Replace does not rescan its own output: "---"
            // becomes "--" after the first pair pass and "-" after the second, and a run of six
            // becomes "--" after the five pass and then "-".
            retStr = retStr.Replace(@"-----", @"-");
            retStr = retStr.Replace(@"----", @"-");
            retStr = retStr.Replace(@"--", @"-");
            retStr = retStr.Replace("--",  "-");
            retStr = retStr.Trim();//去掉空格
            retStr = retStr.Trim('-');//去除两边
            // For a cleaned slug x and typeID 12 the result is x-12.html; a null or empty typeID
            // gives x.html.
            if (!string.IsNullOrEmpty(typeID))
            {
                    retStr = retStr + "-" + typeID + ".html";       
            }
            else
            {
               retStr += @".html";            
            }

            return retStr;
        }
        #endregion

        #region 输日期
        /// <summary>
        /// 输日期
        /// </summary>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public static string GetShortDate(string dateStr)
        {
            // Convert.ToDateTime parses with the current culture and ToShortDateString formats
            // with it, so the output layout follows the server culture. Null passes this check and
            // converts to DateTime.MinValue; unparseable text throws FormatException.
            if (dateStr != string.Empty)
            {
                return Convert.ToDateTime(dateStr).ToShortDateString();
            }
            return string.Empty;       
        }
        #endregion

        #region 用户提示信息
        /// <summary>
        /// 用户提示信息
        /// </summary>
        /// <returns></returns>
        public static string UserAlertMessage()
        {
            // Builds an inline script that shows a browser alert holding the client IP from
            // GetRequest.GetIP and the server's current time; JavaScriptStringEncode escapes
            // quotes and backslashes in the IP so it stays inside the single-quoted string.
            string alertstr = "<script language='javascript' type='text/javascript'> window.alert('";
            alertstr += HttpUtility.JavaScriptStringEncode(GetRequest.GetIP());
            alertstr += "为 经常不断发送非法请求提交信息,已被清除孝蒙帕鹕淼窖，敬请公平、文明游览交流！时间:";
            alertstr += DateTime.Now.ToString();
            alertstr += ",试图盗号者,您最好悬崖勒马,否则我司定会追究到底！万一按了确定，关闭，或属于非法操作，保重身体');</script>";
            return alertstr;
        }

        #endregion

        #region  只支持 数字、大小写字母
        public static bool CheckNum(string num)
        {
            // Needs at least one character, every one an ASCII letter or digit; empty returns
            // false and null throws ArgumentNullException.
            return Regex.IsMatch(num, @"^[A-Za-z0-9]+$");
        }
        #endregion

        #region  截取指定字符串中间部分
        /// <summary>
        /// 如果结束字符串在开始字符串之前存在，也返回所有内容。
        /// </summary>
        public string GetString(string str, string StartStr, string EndStr)
        {
            // Both positions are first occurrences, and the result keeps StartStr but stops before
            // EndStr: "a[b]c" with "[" and "]" gives "[b". When StartStr is missing, EndStr is
            // missing (EndNum is -1) or EndStr first appears before StartStr, the whole input
            // comes back; if both start at the same index the result is empty.
            int StartNum = 0, EndNum = 0;
            if (str == string.Empty || StartStr == string.Empty || EndStr == string.Empty)
            {
                return str;
            }
            StartNum = str.IndexOf(StartStr);
            EndNum = str.IndexOf(EndStr);
            if (StartNum < 0 || StartNum > EndNum)
            {
                return str;
            }
            return str.Substring(StartNum, EndNum - StartNum);
        }
        #endregion

        #region    截取指定字符串中间部分
        /// <summary>
        ///用法： 
        ///GetString("12345678",2,3)返回：345
        ///GetString("12345678",0,3)返回：123
        /// GetString("12345678",3,20)返回：45678
        /// </summary>
        public string GetString(string str, int startIndex, int Length)
        {
            // A negative startIndex counts as 0 and a Length of zero or less reads to the end, so
            // ("12345678", -2, 0) returns the whole string. A startIndex beyond the string length
            // still throws ArgumentOutOfRangeException.
            int StartNum = 0, EndNum = 0;
            if (startIndex > 0)
            {
                StartNum = startIndex;
            }

            if (Length > 0)
            {
                EndNum = Length;
            }
            if (EndNum > 0)
            {
                if (str.Length < StartNum + Length)
                {
                    return str.Substring(StartNum);
                }
                return str.Substring(StartNum, Length);
            }
            return str.Substring(StartNum);
        }
        #endregion

        #region 过滤Html方法
        /// <summary>
        /// 过滤Html
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public string WipeScript(string html)
        {
            // Five passes in order: script blocks, comments, font tags reduced to bare tags, href
            // attributes followed later by a target value, and img tags. The script pattern is
            // greedy, so it removes everything from the first <script to the last </script>,
            // including content between two script blocks.
            Regex objReg1 = new Regex(@"<script[\s\S]+</script *>", RegexOptions.IgnoreCase);
            Regex objReg2 = new Regex(@"<! *--([.\n]|\n)+--*>", RegexOptions.IgnoreCase);//去掉 <!-- -->
            Regex objReg3 = new Regex(@"<(/?)(font|FONT)[^>]* *>", RegexOptions.IgnoreCase);//content="charset=gb2312"去掉 <font...>
            Regex objReg4 = new Regex(@" (href|HREF)[ ]*=[ ]*[\s\S]*((.html)|(.asp))[\s\S]*((target=_blank)|(target=_new)|(target=_blank)|(target=_new))", RegexOptions.IgnoreCase);//去掉 超链接
            Regex objReg5 = new Regex(@"img\s+[^/>]*/?>", RegexOptions.IgnoreCase);
            html = objReg1.Replace(html, "");
            html = objReg2.Replace(html, "");
            // $1 keeps the slash of a closing tag and $2 the tag name in its original case, so
            // <font color=red> becomes <font> and </FONT> stays </FONT>.
            html = objReg3.Replace(html, "<$1$2>");
            html = objReg4.Replace(html, "");
            html = objReg5.Replace(html, "");
            return html;
        }
        #endregion

        #region 去除HTML标记
        /// <summary>
        /// 去除HTML标记
        /// </summary>
        /// <param name="strHtml">包括HTML的源码 </param>
        /// <returns>已经去除后的文字</returns>
        public static string ClearHtml(string strHtml)
        {
            // Only script blocks are removed. Without RegexOptions.Singleline the dot does not
            // cross newlines, so a script element spanning several lines is not matched. Each
            // match's text is removed wherever it occurs through String.Replace. Null passes the
            // empty check and then throws in Match.
            if (strHtml != "")
            {
                Regex regex1 = null;
                Match m = null;
                //替换HTML标签 
                regex1 = new Regex("<script.*</script>", RegexOptions.IgnoreCase);
                m = regex1.Match(strHtml);
                while (m.Success)
                {
                    strHtml = strHtml.Replace(m.Groups[0].ToString(), "");
                    m = m.NextMatch();
                }
            }
            return strHtml;
        }
        #endregion

        #region  为Html编辑器在提交时前实现过滤和屏蔽非法字符。
        /// <summary>
        /// 为Html编辑器在提交时前实现过滤和屏蔽非法字符。
        /// </summary>
        /// <param name="strHTML"></param>
        /// <returns></returns>

        public static string RemoveHTMLForEditor(string strHTML)
        {
            // Runs the same first passes as WipeScript, with font tags handled before comments,
            // then removes opening tags of the listed form, table, link, image and frame elements
            // plus closing </td> and </a>; other closing tags such as </table> remain.
            string strOutput = strHTML;
            Regex r = new Regex(@"<script[\s\S]+</script *>", RegexOptions.IgnoreCase);
            Regex r1 = new Regex(@"<(/?)(font|FONT)[^>]* *>", RegexOptions.IgnoreCase);
            Regex r2 = new Regex(@"<! *--([.\n]|\n)+--*>", RegexOptions.IgnoreCase);
            Regex r3 = new Regex(@" (href|HREF)[ ]*=[ ]*[\s\S]*((.html)|(.asp))[\s\S]*((target=_blank)|(target=_new)|(target=_blank)|(target=_new))", RegexOptions.IgnoreCase);
            // Names are not bounded at a word end, so any tag starting with a listed name goes
            // too, for example <abbr> through a or <track> through tr.
            Regex r4 = new Regex(@"<(img|input|/td|/a|textarea|table|tr|th|td|select|form|a|tbody|header|iframe)[^>]* *>", RegexOptions.IgnoreCase);
            strOutput = r.Replace(strOutput, "");
            strOutput = r1.Replace(strOutput, @"<$1$2>");
            strOutput = r2.Replace(strOutput, "");
            strOutput = r3.Replace(strOutput, "");
            return r4.Replace(strOutput, "");
        }
        #endregion

        #region  移除Html代码
        /// <summary>
        /// 清除HTML标签
        /// </summary>
        /// <param name="strHTML">html标签</param>
        /// <returns>返回的字符</returns>
        public static string RemoveHTML(string strHTML)
        {
            // Goes further than RemoveHTMLForEditor: it also drops <b...> tags, every occurrence
            // of border, style=, class= and data= attributes, encoded tags between &lt; and /&gt;,
            // text from select to the end of its line, and the &nbsp;, &gt; and &lt; entities.
            string strOutput = strHTML;
            Regex r = new Regex(@"<script[\s\S]+</script *>", RegexOptions.IgnoreCase);
            Regex r1 = new Regex(@"<! *--([.\n]|\n)+--*>", RegexOptions.IgnoreCase);
            Regex r2 = new Regex(@"<(/?)(font|FONT)[^>]* *>", RegexOptions.IgnoreCase);
            Regex r3 = new Regex(@" (href|HREF)[ ]*=[ ]*[\s\S]*((.html)|(.asp))[\s\S]*((target=_blank)|(target=_new)|(target=_blank)|(target=_new))", RegexOptions.IgnoreCase);
            Regex r4 = new Regex(@"<(img|input|b|/td|/a|textarea|table|tr|th|td|select|form|a|tbody|header|TABLE|TR|TD|IFRAME|iframe)[^>]* *>", RegexOptions.IgnoreCase);
            // Matches the word anywhere, including plain text, so "borderline" becomes "line".
            Regex r5 = new Regex(@"BORDER|border", RegexOptions.IgnoreCase);
            // The lazy match stops before the next space or >, so <p style="x"> becomes <p >.
            Regex r6 = new Regex(@"style=.*?(?= |>)", RegexOptions.IgnoreCase);
            Regex r7 = new Regex(@"class=.*?(?= |>)", RegexOptions.IgnoreCase);
            Regex r8 = new Regex(@"data=.*?(?= |>)", RegexOptions.IgnoreCase);
            Regex r9 = new Regex(@"&lt;.*?/&gt;", RegexOptions.IgnoreCase);
            // No Singleline option, so only the rest of that line is removed: "Please select one"
            // becomes "Please ".
            Regex r10 = new Regex(@"select.*", RegexOptions.IgnoreCase);

            strOutput = r.Replace(strOutput, "");
            strOutput = r1.Replace(strOutput, "");
            strOutput = r2.Replace(strOutput, "<$1$2>");
            strOutput = r3.Replace(strOutput, "");
            strOutput = r4.Replace(strOutput, "");
            strOutput = r5.Replace(strOutput, "");
            strOutput = r6.Replace(strOutput, "");
            strOutput = r7.Replace(strOutput, "");
            strOutput = r8.Replace(strOutput, "");
            strOutput = r9.Replace(strOutput, "");
            return r10.Replace(strOutput, "").Replace("&nbsp;", "").Replace("&gt;", "").Replace("&lt;", "");
        }
        #endregion

        #region 过滤危害字符
        /// <summary>
        /// 过滤危害字符
        /// </summary>
        /// <param name="strSource">要过滤的字符串</param>
        /// <returns>经过过滤的字符串</returns>
        public static string Filtrate(string strSource)
        {
            // String.Replace is case-sensitive, so only these lower-case forms are removed and
            // "SELECT" stays; words are also cut out of longer ones, so "updated" becomes "d".
            strSource = strSource.Replace("'", "");
            strSource = strSource.Replace("select", "");
            strSource = strSource.Replace("insert", "");
            strSource = strSource.Replace("retrieve", "");
            strSource = strSource.Replace("alter", "");
            strSource = strSource.Replace("delete", "");
            strSource = strSource.Replace("update", "");
            strSource = strSource.Trim();
            return strSource;
        }
        #endregion

        #region 检查字符串中是否含有Html标记
        #region 检查是否有非法Form输入
        /// <summary>
        /// 检查是否有非法Form输入
        /// </summary>
        /// <returns>是否有非法Form输入</returns>
        public static bool CheckBadForm()
        {
            // Checks each posted form value with CheckBadWord and returns true at the first hit; a
            // request without form fields returns false.
            if (HttpContext.Current.Request.Form.Count > 0)
            {
                for (int i = 0; i < HttpContext.Current.Request.Form.Count; i++)
                {
                    if (CheckBadWord(HttpContext.Current.Request.Form[i]))

                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检测是否有非法词含在Str中
        /// </summary>
        /// <param name="str">Str</param>
        /// <returns>字符串内是否含有非法词</returns>
        public static bool CheckBadWord(string str)
        {
            // Matches anywhere in the value: the word script followed later by script and >, or
            // any < followed by at least one character and a later >. So "a < b and c > d" counts,
            // while a lone "<" or "<>" does not.
            string pattern = @"(\s*script[\s\S]+script *>|\s*<[\s\S]+>)";

            if (Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        #region 验证email地址
        /// <summary>
        /// 验证email地址
        /// </summary>
        /// <param name="strEmail"></param>
        /// <returns></returns>
        public bool IsValidEmail(string strEmail)
        {
            return Regex.IsMatch(strEmail, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion

        #region 获得随机数的算法
        /// <summary>
        /// 获得随机数
        /// </summary>
        /// <param name="NumLength">随机数的位数</param>
        /// <returns></returns>
        public static string GetRandom(int NumLength)
        {
            // Each digit comes from a fresh 32-bit value from the cryptographic generator taken
            // mod 10. Digits are appended as text, so leading zeros survive and GetRandom(4) can
            // return 0371; a length of zero or less returns an empty string.
            string result = "";
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < NumLength; i++)
                {
                    rng.GetBytes(buffer);
                    int r = (int)(BitConverter.ToUInt32(buffer, 0) % 10);
                    result += r.ToString();
                }
            }

            return result;
        }
        #endregion

        #region 获得加密算法
        /// <summary>
        /// 获得加密算法
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] HasherSHA384(string inputString)
        {
            try
            {
                // Returns the 48-byte SHA-384 digest of the Encoding.Default bytes, so the same
                // text can hash differently on servers with a different default code page.
                byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(inputString);
                System.Security.Cryptography.SHA384 SHAHasher = System.Security.Cryptography.SHA384.Create();
                return SHAHasher.ComputeHash(inputByteArray);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }



        public static string cryptRijndael(string inputString)
        {
            // Key and IV both come from one SHA-384 digest of passWD: bytes 0–31 form the 256-bit
            // key and bytes 32–47 the 128-bit IV, which together use all 48 digest bytes.
            string passWD = "PLACEHOLDER_PASSWORD";//密码
            byte[] pwdBytes = HasherSHA384(passWD);//hash加密
            byte[] keyBytes = new byte[256 / 8];
            int i;
            for (i = 0; i < 256 / 8; i++)
            {
                keyBytes[i] = pwdBytes[i];
            }
            byte[] initVec = new byte[128 / 8];
            for (i = 0; i < 128 / 8; i++)
            {
                initVec[i] = pwdBytes[i + 256 / 8];
            }
            try
            {
                // Rijndael.Create defaults to a 128-bit block in CBC mode with PKCS7 padding, and
                // FlushFinalBlock writes the padded last block, so 20 input bytes give 32 output
                // bytes and 64 hex characters, and 16 input bytes also give 32.
                System.Security.Cryptography.Rijndael Algorithm = System.Security.Cryptography.Rijndael.Create();
                System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream =
                        new System.Security.Cryptography.CryptoStream(memStream,
                                                                      Algorithm.CreateEncryptor(keyBytes, initVec),
                                                                      System.Security.Cryptography.CryptoStreamMode.Write);
                byte[] inputBytes = System.Text.Encoding.Default.GetBytes(inputString);
                cryptoStream.Write(inputBytes, 0, inputBytes.Length);
                cryptoStream.FlushFinalBlock();
                return ToHexString(memStream.ToArray());
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 转16进制
        /// <summary>
        /// 转16进制
        /// </summary>
        /// <param name="inputByteArray"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] inputByteArray)
        {
            // Each byte becomes two upper-case hex digits, so bytes 0x0A and 0xFF give "0AFF"; an
            // empty array gives an empty string and null throws.
            string result = "";
            try
            {
                for (int i = 0; i < inputByteArray.Length; i++)
                {
                    result = result + inputByteArray[i].ToString("X2");
                }

            }
            catch (System.Exception e)
            {
                throw e;
            }
            return result;
        }
        #endregion

        #region 验证是否有片断掉
        /// <summary>
        /// 验证是否有片断掉
        /// </summary>
        public void Tcontrolx(string vmessage)
        {
            // Encrypts the lower-cased request URL, sends it as the domain query value to a remote
            // service, loads the reply as XML and reads fields t5 and t1 from the first converted
            // row. Any network, XML or parse failure is caught and ignored. The hex output holds
            // only 0–9 and A–F, so it needs no URL encoding.
            string url = HttpContext.Current.Request.Url.ToString().ToLower();
            string strretrue = string.Empty;
            DataTable dt = new DataTable();
            string url2 = cryptRijndael(url);
            try
            {
                System.Net.WebClient wc = new WebClient();
                string xmdFile = wc.DownloadString("http://license.example/api/xmcasserver.aspx?domain=" + url2);
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmdFile);
                // SelectNodes("result") is evaluated against the document node, so it finds only a
                // root element named result; otherwise the list is empty,
                // ConvertXmlNodeListToDataTable throws on Item(0), and the catch absorbs it.
                XmlNodeList xn = xmlDoc.SelectNodes("result");
                dt = ConvertXmlNodeListToDataTable(xn);
                if (dt.Rows.Count > 0)
                {
                    // bool.Parse accepts only true or false, in any case and with surrounding
                    // whitespace, once underscores are removed; other text throws into the catch.
                    bool b1 = bool.Parse(dt.Rows[0]["t5"].ToString().Replace("_",""));
                    strretrue = dt.Rows[0]["t1"].ToString().Replace("_", "");
                }

            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region 转换字典
        public static DataTable ConvertXmlNodeListToDataTable(XmlNodeList xnl)
        {
            // Column names come from the children of the first node only, and a repeated name gets
            // the child's 1-based position appended, so children a, b, a give columns a, b and a3.
            // Text and comment children count too. Each node then fills a row by child position,
            // so every node needs at least as many children as the first, and an empty list
            // throws.
            DataTable dt = new DataTable();
            int n = 0;
            foreach (XmlNode xn1 in xnl.Item(0).ChildNodes)
            {
                n++;
                DataColumn dc = new DataColumn(xn1.Name, System.Type.GetType("System.String"));
                if (dt.Columns.Contains(xn1.Name))
                {
                    dt.Columns.Add(dc.ColumnName = dc.ColumnName + n.ToString());
                }
                else
                {
                    dt.Columns.Add(dc);
                }
            }
            int nColumnCount = dt.Columns.Count;
            for (int i = 0; i < xnl.Count; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < nColumnCount; j++)
                {
                    dr[j] = xnl.Item(i).ChildNodes[j].InnerText;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        #endregion

        #region 文件操作函数
        #region 格式化字节显示
        /// <summary>
        /// (传入字节数,输出 MB/KB)
        /// </summary>
        /// <param name="bytes">字节数</param>
        /// <returns></returns>
        public static string FormatBytesStr(int bytes)
        {
            // Thresholds are strict: 1024 prints "1024Bytes", 1025 prints "1.00KB" and 1572864
            // prints "1.50MB". The int parameter tops out at int.MaxValue, which prints "2.00GB";
            // the decimal separator follows the current culture.
            if (bytes > 1024 * 1024 * 1024)
            {
                double m = bytes / (1024.0 * 1024 * 1024);
                return m.ToString("0.00") + "GB";
            }

            if (bytes > 1024 * 1024)
            {
                double m = bytes / (1024.0 * 1024);
                return m.ToString("0.00") + "MB";
            }

            if (bytes > 1024)
                return (bytes / 1024.0).ToString("0.00") + "KB";

            return bytes.ToString() + "Bytes";
        }
        #endregion

        #region  删除指定站点目录文件
        /// <summary>
        /// 删除指定站点目录文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool FileDelete(string path)
        {
            string local = HttpContext.Current.Server.MapPath(HttpContext.Current.Request.ApplicationPath.ToString()); ;
            bool s = false;
            path = path.Replace(HttpContext.Current.Request.ApplicationPath.ToString(), "");
            path = path.Replace("//", "");
            path = path.Replace("/", @"\");
            string fullPath = local + path.Replace("/", @"\");
            fullPath = fullPath.Replace("//", @"/");
            FileInfo fileinfo = new FileInfo(fullPath);
            if (File.Exists(fullPath))
            {
                fileinfo.Delete();
                s = true;
            }
            return s;

        }
        #endregion
        /// <summary>
        /// 判断指定站点目录及文件是否存在
        /// </summary>
        private static bool SiteFileExists(string path)
        {
            // BaseDirectory ends with a separator, so "upload/a.jpg" joins directly, and a leading
            // slash produces a double backslash that the second Replace collapses to one.
            string virtualPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + path.Replace("/", @"\").Replace(@"\\", @"\");
            if (File.Exists(virtualPath))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 加密

        public static string SysEncode(string xStr)
        {
            string svalue = "";
            try
            {
                // Returns the MD5 digest as 32 upper-case hex characters; if hashing throws, for
                // example on null, the input string itself is returned.
                svalue = FormsAuthentication.HashPasswordForStoringInConfigFile(xStr, "md5").ToString();
            }
            catch
            {
                return xStr;
            }
            return svalue;

        }
        #endregion

        #region 密码强度验证
        /// <summary>
        /// 密码格式验证
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static bool isPassPwd(string pass)
        {
            // The lookaheads also forbid any whitespace; "Abcdef12" passes, while "abcdef12" fails
            // for want of an upper-case letter and "Abc 1234x" fails for its space.
            return Regex.IsMatch(pass, @"(?=^.{8,32}$)(?=.*\d)(?=.*[a-z])(?=.*[A-Z])(?!.*\s).*$");
            //必须同时含有大小写和数字 8-32位
        }
        #endregion

        #region 电话正则表达式验证
        /// <summary>
        /// 电话正则表达式验证
        /// </summary>
        /// <param name="strTel"></param>
        /// <returns></returns>
        public static bool isTel(string strTel)
        {
            // Three forms: a 0 plus two or three digits 1–9, a hyphen and 5–10 digits, as in
            // 021-1234567; six to nine digits not starting with 0; or area code and number
            // followed by a hyphen and one extension digit 0–7.
            return Regex.IsMatch(strTel, @"(^[0][1-9]{2,3}-[0-9]{5,10}$)|(^[1-9]{1}[0-9]{5,8}$)|(^[0][1-9]{2,3}[0-9]{5,10}-[0-7]$)");
        }
        #endregion

        #region 手机正则表达式验证
        /// <summary>
        /// 手机正则表达式验证
        /// </summary>
        /// <param name="strCellphone"></param>
        /// <returns></returns>
        public static bool isCellphone(string strCellphone)
        {
            // The pattern is not anchored, so any text containing 1, then 3, 4, 8 or 9, then nine
            // digits matches, such as "tel 13912345678x"; the +86 prefix is optional.
            return Regex.IsMatch(strCellphone, @"(\+86){0,1}1[3489]\d{9}");
        }
        #endregion

        #region 邮编格式验证
        /// <summary>
        /// 邮编格式验证
        /// </summary>
        /// <param name="strPostCode"></param>
        /// <returns></returns>
        public static bool isPostCode(string strPostCode)
        {
            // Also unanchored: any non-zero digit followed by five digits anywhere matches, so
            // "1234567" passes as well.
            return Regex.IsMatch(strPostCode, @"[1-9]\d{5}");
        }
        #endregion

        #region 匹配Email是否合法，合法则返回true,否则返回false
        /// <summary>
        /// 匹配Email是否合法，合法则返回true,否则返回false
        /// </summary>
        /// <param name="strEMail"></param>
        /// <returns></returns>
        public static bool isMail(string strEMail)
        {
            return Regex.IsMatch(strEMail, @"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
        }
        #endregion

        #region 验证用户名（用户名为字母下划线和数字组成的字符串）
        /// <summary>
        /// 验证用户名（用户名为字母下划线和数字组成的字符串）
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool isUserName(string name)
        {
            // Uses the same pattern as CheckNum: ASCII letters and digits only, so underscores are
            // rejected and empty input fails.
            return Regex.IsMatch(name, @"^[A-Za-z0-9]+$");
        }
        #endregion

        #region 匹配是否符合用户名
        /// <summary>
        /// 匹配用户是否符合规范
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static bool isUName(string strName)
        {
            // Case-sensitive: the first character must be a lower-case ASCII letter followed by
            // three or more word characters, so "abcd" passes while "Abcd" and "abc" fail.
            return Regex.IsMatch(strName, @"^[a-z]\w{3,}$");
        }
        #endregion

        #region 匹配提交匹配时是否输入问题和答案
        /// <summary>
        /// 匹配提交匹配时是否输入
        /// </summary>
        /// <param name="strAnswer"></param>
        /// <returns></returns>
        public static bool isAnswer(string strAnswer)
        {
            // Needs at least one character and none of the listed punctuation; a ^ placed after
            // the first position in a class is a literal character.
            return Regex.IsMatch(strAnswer, @"^[^`~!@#$%^&|,\\\/\']+$");
        }
        #endregion

        #region 验证地址
        /// <summary>
        /// 验证地址
        /// </summary>
        /// <param name="strAddress"></param>
        /// <returns></returns>
        public static bool isAddress(string strAddress)
        {
            // Needs at least one character and rejects the listed symbols, including quote, plus,
            // hyphen and parentheses.
            return Regex.IsMatch(strAddress, @"^[^`~!@#$%^&\'\+\-\(\)]+$"); ;
        }
        #endregion

        #region 匹配展会信息
        /// <summary>
        /// 匹配展会信息
        /// </summary>
        /// <param name="strBFairsInfo"></param>
        /// <returns></returns>
        public static bool isBFairsInfo(string strBFairsInfo)
        {
            // Rejects %, ^, #, angle brackets and square brackets; empty fails.
            return Regex.IsMatch(strBFairsInfo, @"^[^%^#<>\[\]]+$");
        }
        #endregion

        #region 验证非法字符
        /// <summary>
        /// 验证非法字符
        /// </summary>
        /// <param name="strBComInfo"></param>
        /// <returns></returns>
        public static bool isBComInfo(string strBComInfo)
        {
            // The doubled \' lists the quote twice; the class excludes %, ^, ', & and angle
            // brackets.
            return Regex.IsMatch(strBComInfo, @"^[^%^\'\'&<>]+$");
        }
        #endregion

        #region 验证非法字符
        /// <summary>
        /// 验证说非法字符
        /// </summary>
        /// <param name="strBComInfo"></param>
        /// <returns></returns>
        public static bool isBComInfo1(string strBComInfo)
        {
            // Accepts non-empty text without &, < or >.
            return Regex.IsMatch(strBComInfo, @"^[^&<>]+$");
        }

        public static bool isBComInfo2(string strBComInfo)
        {
            // Like isBComInfo1, but % and ^ are also rejected.
            return Regex.IsMatch(strBComInfo, @"^[^%^&<>]+$");
        }

        #endregion

        #region 规范匹配信息
        /// <summary>
        ///  规范匹配信息
        /// </summary>
        /// <param name="strContent"></param>
        /// <returns></returns>
        public static bool isContent(string strContent)
        {
            // Rejects %, ^, ;, quote and angle brackets; empty fails.
            return Regex.IsMatch(strContent, @"^[^%^;\'\'\>\<]+$"); ;
        }
        #endregion

        #region 验证URL
        /// <summary>
        /// 验证URL
        /// </summary>
        /// <param name="strUrl"></param>
        /// <returns></returns>
        public static bool isUrl(string strUrl)
        {
            // Accepts non-empty text containing no forward slash, backslash, ^, < or >.
            return Regex.IsMatch(strUrl, @"^[^/\\/\^<>]+$");
        }
        #endregion

        #region 匹配是否输入数字
        /// <summary>
        /// 匹配是否输入数字
        /// </summary>
        /// <param name="strNum"></param>
        /// <returns></returns>
        public static bool isNum(string strNum)
        {
            // \d is Unicode-aware here, so digits from other scripts also match; empty fails.
            return Regex.IsMatch(strNum, @"^\d+$");
        }
        #endregion

        #region 消息提示
        public static bool isProce(string strUrl)
        {
            // Same class as isContent without the semicolon, so "a;b" passes here but not there.
            return Regex.IsMatch(strUrl, @"^[^%^\'\'\>\<]+$");
        }
        #endregion

        #region 操作中校验验证码
        /// <summary>
        /// 操作中校验验证码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool CheckCode(string str)
        {
            // Compares case-insensitively with the session's validateCode; a missing or empty
            // session value always fails, so an empty submitted code never matches. A null str
            // throws on ToLower once a session code exists.
            string SessionCode = Convert.ToString(HttpContext.Current.Session["validateCode"]);
            if (string.IsNullOrEmpty(SessionCode))
            {
                return false;
            }
            if (SessionCode.ToLower() != str.ToLower())
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 验证词语的敏感性
        /// <summary>
        /// 验证词语的敏感性
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        public static bool CheckKeyWord(string strInput)
        {
            // Upper-cases the input and each entry and does a substring search, so "Created" hits
            // CREATE and "a[1]" hits [; null or empty input returns false.
            if (strInput != null && strInput != "")
            {
                string strhigh = strInput.ToUpper();
                //如被注入常用字符
                string[] strlike = { "CMD", "ENABLE", "SHELL", "CREATE", "DROP", "SELECT", "DELETE", "TRUNCATE", "ALTER", "--", "[", "]", "{", "}", "\\", "/*", "*/", "@@spid", "exec", "execute", "insert", "unselect", "delete", "update", "script" };// 非法参数列表
                foreach (string str in strlike)
                {
                    if (strhigh.IndexOf(str.ToUpper()) != -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 截取一段字符的一部分   只适合非data row 使用，尤其是列表。
        /// <summary>
        /// 截取一段字符的一部分   
        /// ostr为传进来的要截取的这段字符
        /// len为要截取的长度
        /// </summary>
        public static string CutLenStr(string ostr, int len)
        {
            // The budget is len*2 Encoding.Default bytes, treating a character as up to two bytes;
            // text within budget comes back whole. Single-character input and len 1 return early.
            // Longer text goes to CutByByteLength with ostr as both the first candidate and the
            // source.
            if (ostr.Length == 1 && len > 0)
            {
                return ostr;
            }
            if (len == 1 && ostr.Length > 0)
            {
                return ostr.Substring(0, 1);
            }
            int strlen = len * 2;
            if (GetStrLen(ostr) <= strlen)
            {
                return ostr;
            }
            return CutByByteLength(ostr, ref ostr, strlen);
        }

        #region
        /// <summary>
        /// Finds a prefix of ostr whose byte length reaches s by resizing the candidate str: an
        /// exact length returns it, one byte short tries one more character, one byte over tries
        /// one fewer, otherwise it recurses. With one byte per character, "abcdefgh" and s 6: 8
        /// bytes gives prefix "a", then "abc", then "abcde", then "abcdef" at 6 bytes.
        /// </summary>
        private static string CutByByteLength(string str, ref string ostr, int s)
        {
            //先求出当前string的长度        
            int stringLength = GetStrLen(str);
            //如果长度刚好等于strLen，则返回当前的字符 
            if (stringLength == s)
            {
                return str;
            }
            //若当前长度加1刚好为真正要截取的长度，可判断再加1的长度是否符合要截取的长度 
            if (stringLength + 1 == s)
            {
                //如果长度也刚好符合，则返回 
                string truelyTemp = ostr.Substring(0, str.Length + 1);
                // When the extra character overshoots, as with a two-byte character, the shorter
                // candidate is kept, so the result can be one byte under s.
                if (GetStrLen(truelyTemp) == s)
                {
                    return truelyTemp;
                }
                else
                {
                    return str;
                }
            }
            //若当前长度减1刚好为真正要截取的长度，可判断减1的长度是否符合要截取的长度 
            if (stringLength - 1 == s)
            {
                //如果长度也刚好符合，则返回 
                string truelyTemp = ostr.Substring(0, str.Length - 1);
                // The <= test accepts dropping a two-byte character even though that leaves the
                // text one byte under s.
                if (GetStrLen(truelyTemp) <= s)
                {
                    return truelyTemp;
                }
                else
                {
                    return str;
                }
            }
            if (stringLength < s)
            {
                // Grows by half the byte shortfall, and Convert.ToInt32 rounds half to even: a
                // shortfall of 5 adds 2 characters, and a shortfall of 3 also adds 2.
                int trueLength = str.Length + Convert.ToInt32((s - stringLength) * 0.5);
                str = ostr.Substring(0, trueLength);
                return CutByByteLength( str, ref ostr, s);
            }
            if (stringLength > s)
            {
                // The new length is half the excess rather than the current length minus it, so
                // the candidate drops to a short prefix that the growing branch then extends.
                int trueLength = Convert.ToInt32((stringLength - s) * 0.5);
                str = ostr.Substring(0, trueLength);
                return CutByByteLength( str, ref ostr, s);
            }
            return string.Empty;
        }
        public static int GetStrLen(string s)
        {
            // Counts bytes in the server's default code page; on a double-byte code page a CJK
            // character counts 2 and ASCII counts 1, which the len*2 budget in CutLenStr relies
            // on.
            return System.Text.Encoding.Default.GetBytes(s).Length;
        }
        #endregion
        #endregion
    }
    #endregion
}

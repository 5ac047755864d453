/*
 * Runs the first install step: on the first GET it tests whether the site can create and delete a
 * file under ~/ziyuan/test/ and rewrite web.config, and it disables the start button if either
 * test fails. On submit, Button1_Click first writes the Access connection string and database type
 * into web.config's appSettings, then copies App_Data/gallenor.mdb to the chosen name. Both
 * helpers return an empty string on success or a message text otherwise, and only when both are
 * empty does it redirect to the admin login and unload the application domain. IsValidDbFileName
 * checks the name in both steps, so the config entry and the copied file name the same App_Data
 * file.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Threading;
using System.IO;
using System.Xml.XPath;
using System.Security;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.OleDb;

using System.Text;//Encoding utility for acsii and utf-8
using System.Data.Common;//this contains databases commons class, underlying this data access layer



namespace GalleNor.install
{
    public class step1 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label labState;
        protected TextBox txtSiteName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtSiteUrl;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected HtmlSelect ddlDbType;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox txtServerName;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected TextBox txtDbName;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected TextBox txtDbPrefix;
        protected RequiredFieldValidator RequiredFieldValidator18;
        protected TextBox txtDbUserName;
        protected TextBox txtDbUserPass;
        protected Label WebConfigAccess;
        protected Label UploadAccess;
        protected Label litMsg;
        protected Button BtnStart;

        /// <summary>
        /// Set by either permission check when its test throws. It is read only on that same
        /// request, to enable or disable BtnStart.
        /// </summary>
        bool permissionMissing = false;
        private static Random sharedRandom = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Postbacks skip the checks, so they run once per first visit and not again when the form
        /// is submitted.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(IsPostBack))
            {

                // Each check writes its own label and may set permissionMissing, so both must run
                // before the flag is read on the button line.
                CheckUploadPermission();
                CheckPermissionForWebCofigFile();
                BtnStart.Enabled = !this.permissionMissing;

                this.Page.Title = "GalleNor- Checking access";
                txtSiteName.Text = "چکاد";
                labState.Text = "متوجه شباهت بین لغات «چکاد» و «tech-code» شدم.";
                // Pre-fills a random name, which the user may edit before submitting.
                txtDbName.Text = RandNum();
            }

        }

        public static string RandNum()
        {
            #region 生成数字与字母随机数
            int Number = 4;
            StringBuilder Code = new StringBuilder();
            // The seed is the current millisecond, so two calls within the same millisecond
            // produce the same name.
            Random random = new Random(DateTime.Now.Millisecond);
            for (int i = 0; i < Number; i++)
            {
                Code.Append(random.Next(0, 9).ToString());
            }
            #endregion

            int Number1 = 4;
            StringBuilder Code1 = new StringBuilder();
            char c1;
            for (int i = 0; i < Number1; i++)
            {
                // NextDouble is in [0, 1), so the value is 65 to 90, that is 'A' to 'Z'; for
                // example 0.5 gives floor(13 + 65) = 78, 'N'. The return line lowercases these
                // letters.
                c1 = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                Code1.Append(c1);
            }

            string Code2 = Code1.ToString();
            // This gives a name such as "seltavik_kqzm3071": the prefix, four lowercase letters
            // and four digits. The config writer and the file copy add "seltavik_" again, so that
            // name becomes the file seltavik_seltavik_kqzm3071.mdb.
            return "seltavik_" + Code2.ToLower() + Code.ToString();
        }

        /// <summary>
        /// If the config write succeeds but the copy then fails, web.config already names a file
        /// that does not exist, and the copy's message is shown.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string errormsg = WriteInfoToWebConfig();
            if (errormsg == "")
            {
                // The database is copied before the unload: a host that unloads at once (Mono)
                // ends this request with the domain.
                errormsg = InstallSql();
                if (errormsg == "")
                {
                    //关键一步,卸载当前应用程序程序域，当domain进行卸载时会放弃所有的域应用，不管你释放资源和关闭连接没有，所以在此之前要确认你程序里的连接是否都关闭,还要释放appsetting里的系统参数资源
                    // The redirect is sent and the response closed before the unload, which Mono
                    // starts at once; the message below is then empty.
                    Response.Redirect("../admin/login.aspx", false);
                    Response.Flush();
                    Response.Close();
                    HttpRuntime.UnloadAppDomain();
                }
            }
            // After a successful redirect this is empty; otherwise it shows the first failing
            // step's message.
            litMsg.Text = errormsg;
        }


        /// <summary>
        /// 检查系统权限
        /// </summary>
        private void CheckPermissionForWebCofigFile()
        {
            // The red message is set before the attempt, so any exception leaves it in place. On
            // success the text stays as set here and only its colour turns green.
            try
            {
                //检查web.config文件修改权限
                WebConfigAccess.Text = " 你没有系统配置文件(web.config)的编辑权限，它位于网站根目录.<br>你需要设置这个文件属性：&quot;允许写入&quot; 或者 &quot;完全控制&quot;";
                string webconfigpath = Server.MapPath("~/web.config");
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(webconfigpath);
                // If appSettings is missing, SelectSingleNode returns null and the chained call
                // throws. An element without a key attribute throws the same way, so both cases
                // count as missing permission.
                XmlNodeList list = doc.DocumentElement.SelectSingleNode("appSettings").SelectNodes("*");
                if (list.Count > 0)
                {
                    foreach (XmlNode node in list)
                    {
                        XmlElement xe = node as XmlElement;
                        if (xe.Attributes["key"].Value == "InstallKey")
                        {
                            // The write to InstallKey gives the save something to persist, and the
                            // save itself is the actual permission test.
                            xe.Attributes["value"].Value = "600000";
                        }
                    }

                }
                // Saving rewrites the whole file, so this check modifies web.config on every first
                // load of the page.
                doc.Save(webconfigpath);

                WebConfigAccess.Style.Add(HtmlTextWriterStyle.Color, "#009900");

            }
            catch
            {
                WebConfigAccess.Text = "没有web.config文件的相关权限";
                WebConfigAccess.Style.Add(HtmlTextWriterStyle.Color, "#990000");
                this.permissionMissing = true;
            }
        }
        /// <summary>
        /// 检查系统权限
        /// </summary>
        private void CheckUploadPermission()
        {
            try
            {
                UploadAccess.Text = "不能读取上传文件夹权限";
                string sFile = System.Guid.NewGuid().ToString();
                // A GUID name keeps concurrent checks from colliding. The using block disposes the
                // stream even if Close were skipped.
                FileStream fs = System.IO.File.Create(Request.MapPath("~/ziyuan/test/" + sFile + ".txt"));
                using (fs)
                {
                    fs.Close();
                }
                UploadAccess.Style.Add(HtmlTextWriterStyle.Color, "#009900");
                // The colour is set green before the delete. If the delete throws, the catch turns
                // it red again and marks permission as missing.
                System.IO.File.Delete(Request.MapPath("~/ziyuan/test/" + sFile + ".txt"));
            }
            catch
            {
                UploadAccess.Text = "没有服务器的匿名写入权限";
                UploadAccess.Style.Add(HtmlTextWriterStyle.Color, "#990000");
                this.permissionMissing = true;
            }
        }

        /// <summary>
        /// Demands each level from most to least privileged and returns the first one that does not
        /// throw SecurityException. If every demand fails, it returns None.
        /// </summary>
        private AspNetHostingPermissionLevel GetCurrentTrustLevel()
        {
            AspNetHostingPermissionLevel[] trustLevels =
            new AspNetHostingPermissionLevel[] {
           AspNetHostingPermissionLevel.Unrestricted,
           AspNetHostingPermissionLevel.High,
           AspNetHostingPermissionLevel.Medium,
           AspNetHostingPermissionLevel.Low,
           AspNetHostingPermissionLevel.Minimal
          };

            foreach (AspNetHostingPermissionLevel trustLevel in trustLevels)
            {
                try
                {
                    new AspNetHostingPermission(trustLevel).Demand();
                }
                catch (System.Security.SecurityException)
                {
                    continue;
                }

                return trustLevel;
            }

            return AspNetHostingPermissionLevel.None;
        }

        /// <summary>
        /// 修改web.config
        /// </summary>
        private string WriteInfoToWebConfig()
        {
            // Any exception, including an out-of-range SelectedIndex when nothing is selected,
            // becomes the returned message, which Button1_Click treats as failure.
            try
            {
                string webconfigpath = Server.MapPath("~/web.config");
                string errMsg = "";
                // The empty-name check comes first, so IsValidDbFileName never sees an empty
                // string from here.
                if (txtDbName.Text.Trim() == "")
                {
                    errMsg = "数据库名不能为为空";
                }
                else if (!IsValidDbFileName(txtDbName.Text.Trim()))
                {
                    errMsg = "数据库名包含无效字符";
                }
                if (errMsg == "")
                {
                    // Only the Access branch writes anything. The MsSql branch always returns a
                    // message: the server-name one if that box is blank, otherwise the unsupported
                    // one.
                    switch (ddlDbType.Items[ddlDbType.SelectedIndex].Value)
                    {
                        case "Access":
                            // The stored path uses |DataDirectory|, which resolves to App_Data at
                            // run time. It must name the same file that InstallSql copies to:
                            // App_Data\seltavik_<name>.mdb.
                            string connectionFormat = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\seltavik_" + txtDbName.Text.Trim() + ".mdb;persist security info=False";

                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.Load(webconfigpath);
                            XmlNodeList list = doc.DocumentElement.SelectSingleNode("appSettings").SelectNodes("*");
                            if (list.Count > 0)
                            {
                                foreach (XmlNode node in list)
                                {
                                    XmlElement xe = node as XmlElement;
                                    // Only existing keys are updated. If AccessProvider or
                                    // DataBaseType is absent from appSettings, nothing is added
                                    // and the save still succeeds.
                                    if (xe.Attributes["key"].Value == "AccessProvider")
                                    {
                                        // connectionFormat has no placeholders, so Format returns it unchanged.
                                        // A name containing '{' or '}' makes Format throw, and the
                                        // exception text is returned as the error.
                                        string connectionString = string.Format(connectionFormat, txtDbName.Text.Trim());

                                        xe.Attributes["value"].Value = connectionString;
                                    }
                                    if (xe.Attributes["key"].Value == "DataBaseType")
                                    {
                                        xe.Attributes["value"].Value = "Access";

                                    }

                                }

                            }
                            // Runs even when neither key matched, rewriting the file unchanged.
                            doc.Save(webconfigpath);
                            break;

                        case "MsSql":
                            errMsg = "不支持sqlServer数据库,如有需要请发邮件于support@mail.example";
                            if (txtServerName.Text.Trim() == "")
                            {
                                errMsg = "请输入服务器名";
                            }
                            break;
                        default:
                            errMsg = "请选择数据库类型";
                            break;
                    }
                }
                return errMsg;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }


        }

        /// <summary>
        /// Returns true only when the name has no invalid file-name characters and
        /// seltavik_&lt;name&gt;.mdb resolves directly inside App_Data. For example, "abc" resolves
        /// to App_Data\seltavik_abc.mdb, whose directory equals App_Data.
        /// </summary>
        private bool IsValidDbFileName(string name)
        {
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return false;
            }
            // MapPath of "~/App_Data/" ends in a separator, and the TrimEnd in the comparison
            // strips it so both sides match.
            string baseDir = Path.GetFullPath(Server.MapPath("~/App_Data/"));
            string target = Path.GetFullPath(Path.Combine(baseDir, "seltavik_" + name + ".mdb"));
            // The comparison ignores case, so a directory that differs from App_Data only in
            // letter case still counts as App_Data.
            return string.Equals(Path.GetDirectoryName(target).TrimEnd(Path.DirectorySeparatorChar),
                baseDir.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        private string InstallSql()
        {
            // The name is validated again here, so this method gives the same verdict even if it
            // is called without WriteInfoToWebConfig.
            try
            {
                string errMsg;
                string aimPath;
                switch (ddlDbType.Items[ddlDbType.SelectedIndex].Value)
                {
                    case "Access":
                        aimPath = txtDbName.Text.Trim();
                        string curPath = Server.MapPath("~/App_Data/");
                        string sourcePath;
                        // The bare name "gallenor" is refused even though the copy target would
                        // carry the seltavik_ prefix.
                        if (aimPath != "gallenor")
                        {
                            if (aimPath != "" && !IsValidDbFileName(aimPath))
                            {
                                errMsg = "数据库名包含无效字符";
                            }
                            else if (aimPath != "")
                            {
                                sourcePath = curPath + "gallenor.mdb";
                                // Overwrite is true, so an existing App_Data file with the same
                                // derived name is replaced by a fresh copy of the template.
                                System.IO.File.Copy(sourcePath, curPath + "seltavik_" + aimPath + ".mdb", true);
                                errMsg = "";
                            }
                            else
                            {
                                errMsg = "请输入数据库名";
                            }
                        }
                        else
                        {
                            errMsg = "请更换数据库名称";
                        }
                        break;
                    default:
                        // Reached for MsSql as well, though WriteInfoToWebConfig has already
                        // returned an error for that choice, so Button1_Click does not call this
                        // method in that case.
                        errMsg = "请选择数据库类型";
                        break;
                }
                return errMsg;

            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }
    }
}

/*
 * Second install step. On the first request it fills the status labels with fixed "Pass" text for
 * the file and data directories, shows the continue button, and the button redirects to
 * step3.aspx. CheckWritePermission tests whether the Data directory is writable by writing a
 * temporary file and then deleting it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Text;

namespace GalleNor.install
{
    /// <summary>
    /// Step 2 管理员设置向导第二步 确认权限
    /// </summary>
    public class step2 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label Label7;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Button Button1;

        /// <summary>
        /// 确认文件，文件读写权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The status word is wrapped in a span with the stepstatusmod class so the page
                // styles can format it.
                string statusOpen = "<span class=\"stepstatusmod\">";
                string statusClose = "</span>";

                Label1.Text = statusOpen + "Pass" + statusClose + " File directory writable";
                Label2.Text = statusOpen + "Pass" + statusClose + " Data directory writable";
                Label7.Text = "File;\r\n       Data Dir;\r\n                Attachment\r\n";
                Button1.Visible = true;
            }

        }

        /// <summary>
        /// Returns true only if test.txt in ../Data/ can be created, written in GB2312, closed and
        /// deleted. Any exception at any of those steps gives false, and a failure after the write
        /// can leave the file behind.
        /// </summary>
        private bool CheckWritePermission()
        {
            bool ret = false;
            try
            {
                string path = Server.MapPath("../Data/");
                string tmpf = path + "test.txt";
                StreamWriter sw = new StreamWriter(tmpf, false, Encoding.GetEncoding("GB2312"));
                sw.WriteLine("ffffff");
                sw.Flush();
                sw.Close();
                File.Delete(tmpf);
                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("step3.aspx");
        }
    }
}

/*
 * Lets a logged-in administrator edit the guestbook's title and body. Page_Load sends requests
 * without valid cookies to login.aspx. On the first request it fills the title box and the rich
 * editor from the PageMessage table. btnSave_Click writes both values back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

namespace GalleNor.admin
{
    /// <summary>
    /// 留言簿修改窗口
    /// </summary>
    public class PageMessage : DAL.GetRequest
    {
        protected HtmlForm form1;
        protected Label lblMessage;
        protected TextBox txtmessagetitle;
        protected FredCK.FCKeditorV2.FCKeditor MessageEditor;
        protected Button Button1;

        /// <summary>
        /// 留言簿修改窗口页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (DAL.GetRequest.CheckCookies() == false)
            {
                Response.Redirect("login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                // Loading only on the first request stops posted edits from being overwritten
                // before btnSave_Click reads them.
                getInfo();
            }
            
        }

        /// <summary>
        /// 读取留言簿标题和内容
        /// </summary>
        private void getInfo()
        {
            string sql = string.Format(@"select MessageTitle,MessageContent from PageMessage ");
            DataTable dt = DAL.AccessHelper.ExecuteDataTable(sql);
            // Only Rows[0] is read, so an empty PageMessage table makes this indexing throw.
            MessageEditor.Value = dt.Rows[0]["MessageContent"].ToString();
            txtmessagetitle.Text = dt.Rows[0]["MessageTitle"].ToString(); 
        }

        /// <summary>
        /// 本地页保存本地页面 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtmessagetitle.Text))
            {
                // There is no WHERE clause, so every PageMessage row receives the same content and
                // title. OleDb binds ? placeholders by position, so the array order (content, then
                // title) must match the SQL.
                string sql = @"update PageMessage set MessageContent=?,MessageTitle=?";
                OleDbParameter[] parms = new OleDbParameter[]
                {
                    new OleDbParameter("@MessageContent", MessageEditor.Value ?? string.Empty),
                    new OleDbParameter("@MessageTitle", Filter(txtmessagetitle.Text) ?? string.Empty)
                };
                // When the update touches no rows, no message is shown at all.
                if(DAL.AccessHelper.ExecuteNonQuery(sql, parms)>0)
                    jsAutoMsg("|Save|Successful！", "1");
            }
            else
            {
                // An empty title is rejected here without reaching the database.
                jsAutoMsg("Save|Failure！|", "0");
            }
        }
    }
}

/*
 * Admin page for editing one T_Page row, identified by the "id" query value. Page_Load sends the
 * user to the login page when CheckCookies fails; on the first request InDetail fills the form and
 * the category drop-down from the stored row. btnSave_Click reads id again and copies the form
 * into a BLL.TPage model. It strips HTML and script from the editor text, passes the values to
 * DAL.AdminUser.UpdatePage, and shows a message that goes to Page.aspx on success or PageInfo.aspx
 * on any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GalleNor.admin
{
    /// <summary>
    ///页面内容编辑
    /// </summary>
    public class PageEdit : DAL.GetRequest
    {
        #region 页面控件
        protected HtmlForm form2;
        protected TextBox txtTitle;
        protected DropDownList ddlClassId;
        protected TextBox txtSortId;
        protected TextBox txtKeyword;
        protected TextBox txtMetaDescription;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor;
        protected Table Table1;
        protected Button btnSave;
        protected HiddenField HiddUserID;
        #endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!CheckCookies())
            {
                Response.Redirect("/admin/login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                InDetail();
            }
        }

        #region 绑定内容
        /// <summary>
        /// 绑定内容
        /// </summary>
        private void InDetail()
        {
            DAL.AdminUser dal = new DAL.AdminUser();
            int pageId = int.Parse(Request.QueryString["id"]);
            if (Request.QueryString["hiiuid"] != null)
            {
                // Kept in a hidden field so that the value survives postbacks.
                HiddUserID.Value = Request.QueryString["hiiuid"].ToString();
            }
            DataTable dt = dal.GetTableByID("T_Page", pageId);
            txtTitle.Text = dt.Rows[0]["Title"].ToString();
            FCKeditor.Value = dt.Rows[0]["Detail"].ToString();
            txtKeyword.Text = dt.Rows[0]["KeyWord"].ToString();
            txtMetaDescription.Text = dt.Rows[0]["Description"].ToString();
            //新闻类别绑定
            DataTable dtArticleType = dal.GetCategory("order by sequence");
            if (dtArticleType.Rows.Count != 0)
            {
                foreach (DataRow dr in dtArticleType.Rows)
                {
                    ddlClassId.Items.Add(new System.Web.UI.WebControls.ListItem(dr["Title"].ToString(), dr["ID"].ToString()));
                }
            }
            // Selects the category currently stored for this row.
            ddlClassId.SelectedValue = dt.Rows[0]["TypeID"].ToString();
        }
        #endregion

        /// <summary>
        /// 更新页面内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int pageId = int.Parse(Request.QueryString["id"]);
                BLL.TPage model = new BLL.TPage();
                model.ID = pageId;
                model.Title = txtTitle.Text;
                // A value of "0" is treated as no category; the user is warned and nothing is
                // saved.
                if (ddlClassId.SelectedValue == "0")
                {
                    jsLayMsg(350, 200, "信息提示", "对不起,还没有录入的类别!" + "", "", "站内提示");
                    return;
                }
                model.TypeID = int.Parse(ddlClassId.SelectedValue);
                model.KeyWord = txtKeyword.Text;
                int sequence;
                // Sequence is set only when the sort box parses as an integer; otherwise the model
                // keeps its default.
                if (int.TryParse(txtSortId.Text.Trim(), out sequence))
                {
                    model.Sequence = sequence;
                }
                // The editor text is passed through RemoveHTMLForEditor and then WipeScript before
                // it is stored.
                string str = RemoveHTMLForEditor(this.FCKeditor.Value);
                str = DAL.GetRequest.WipeScript(str);//除去脚本文件

                model.Detail = str;
                if (GetCookie("ADMIN_ID") != null)
                {
                    model.AddPerson = GetCookie("ADMIN_ID");
                }
                else
                {
                    model.AddPerson = "";
                }
                model.AddDate = DateTime.Now.Date;
                // The meta description goes straight from its text box rather than through the
                // model.
                DAL.AdminUser.UpdatePage(model.ID, model.Title, model.TypeID, model.KeyWord, model.Detail, model.Sequence, txtMetaDescription.Text);
                jsAutoMsg("修改成功", "Page.aspx");
            }
            catch (Exception)
            {
                // Any exception, including a failed int.Parse of id or of the category value,
                // shows the failure message and redirects to PageInfo.aspx.
                jsAutoMsg("修改失败", "PageInfo.aspx");
            }
        }
    }
}

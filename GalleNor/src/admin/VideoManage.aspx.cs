/*
 * Admin page for the [Video] table: it lists rows twelve per page through PageControl1, sorted by
 * sequenceNo descending, and shares one form for adding and editing. The idx label is the state
 * shared between handlers. rptList_ItemCommand fills it with the id of the row being edited, and
 * btnSave_Click updates that row while idx is set, inserts a new one while it is empty, then
 * clears it. Single rows are removed through the repeater command and several at once through the
 * checkboxes and lbtnDel_Click; each change ends by rebinding the list.
 */
namespace GalleNor.admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using DAL;
    
    public class VideoManage : DAL.GetRequest
    {
        protected HtmlForm form1;
        protected Label lblMessage;
        protected TextBox txtVideoName;
        protected TextBox txtVideolink;
        protected Label idx;
        protected TextBox txtsequenceNo;
        protected Button Button1;
        protected Repeater rptList;
        protected LinkButton lbtnDel;
        protected PageControl PageControl1;

        /// <summary>
        /// Every request, postback or not, needs CheckCookies to pass, or it is sent to login.aspx.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!CheckCookies())
            {
                Response.Redirect("login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                DataBind();
            }
        }
        private void DataBind()
        {
            // The query string is cut off and replaced by "?1=1", so "VideoManage.aspx?page=3"
            // becomes "VideoManage.aspx?1=1", the base URL handed to the pager.
            string nowUrl = Request.RawUrl;
            int queryIndex = nowUrl.IndexOf("?");
            if (queryIndex >= 0)
            {
                nowUrl = nowUrl.Substring(0, queryIndex);
            }
            nowUrl = nowUrl + "?1=1";   //去除page参数

            string strWhere = string.Empty;
            PageControl1.Strurl = nowUrl;
            PageControl1.FldName = "[VideoId]";
            PageControl1.Table = "[Video]";
            PageControl1.StrGetFields = "[VideoId],[VideoName],[Videolink],sequenceNo";
            PageControl1.PageSize = 12;
            PageControl1.Orderby = " Order by [sequenceNo] desc ";
            PageControl1.TableId = "";
            // With a page number, the filter comes from Session["SelectLang"]; without one, paging
            // restarts at 1 and that session value is reset to the empty filter.
            if (Request.QueryString["page"] != null && Request.QueryString["page"] != "")
            {
                // The page value must be numeric, or Convert.ToInt32 throws; nothing in this
                // method catches it.
                PageControl1.Pageindex = System.Convert.ToInt32(Request.QueryString["page"].ToString());

                if (Session["SelectLang"] != null)
                {
                    strWhere = Session["SelectLang"].ToString();
                }
                PageControl1.Where = strWhere;

                DataTable dt = PageControl1.BindViewDesc();
                // An empty result shows the notice label and returns without rebinding rptList.
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "暂无视频信息";
                    return;
                }
                else
                {
                    lblMessage.Visible = false;
                    rptList.DataSource = dt.DefaultView;
                    rptList.DataBind();
                }
            }
            else
            {
                PageControl1.Where = strWhere;
                PageControl1.Pageindex = 1;
                this.Session["SelectLang"] = strWhere;
                DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "暂无视频信息";
                    return;
                }
                else
                {
                    lblMessage.Visible = false;
                    rptList.DataSource = dt.DefaultView;
                    rptList.DataBind();
                }
            }
        }

        /// <summary>
        /// Shortens the value's text with CutString at a limit of 60; tmp must not be null.
        /// </summary>
        public string CutVideo(object tmp)
        {
            return GetRequest.CutString(tmp.ToString(), 60);
        }
        protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The id is read from the clicked item's lblId label before the command is checked,
            // since both commands need it.
            int id = Convert.ToInt32(((Label)(e.Item.FindControl("lblId"))).Text);
            DAL.AdminUser rm = new AdminUser();
            DataTable dt = rm.GetTableByID("Video", id);
            // Editing copies the row into the form and stores its id in idx, which switches the
            // next save to update mode. A missing row leaves the form unchanged.
            if (e.CommandName == "UpdateInfo")
            {
                if (dt.Rows.Count > 0)
                {
                    txtVideoName.Text = dt.Rows[0]["VideoName"].ToString();
                    txtVideolink.Text = dt.Rows[0]["Videolink"].ToString();
                    txtsequenceNo.Text = dt.Rows[0]["sequenceNo"].ToString();
                    idx.Text = id.ToString();
                    return;
                }
            }
            if (e.CommandName == "DelInfo")
            {
                // Deletes the row by id, then rebinds so the list drops it.
                AdminUser.DeleteBytable("Video", id);
                DataBind();
            }
        }




        #region modify info

        /// <summary>
        /// update or insert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // Checks run in the order name, link, sequence; the first failure shows a message
                // naming that field's control and stops the save.
                if (txtVideoName.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "友情提示", "视频名称不能为空!", "", "txtVideoName");
                    return;
                }
                if (txtVideolink.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "友情提示", "视频链接不能为空!", "", "txtVideolink");
                    return;
                }

                if (!Common.CheckNum(txtsequenceNo.Text))
                {
                    jsLayMsg(350, 200, "友情提示", "请输入正确的排序号!", "", "txtsequenceNo");
                    return;
                }

                // A non-empty idx means an edit is in progress, so the row is updated rather than
                // added.
                if (!string.IsNullOrEmpty(idx.Text))
                {
                    if (AdminUser.UpdateVideo(int.Parse(idx.Text),
                        Filter(txtVideoName.Text),
                        Filter(txtVideolink.Text), int.Parse(txtsequenceNo.Text)))
                    {
                        // After a successful update, the list is rebound and the form reset, with
                        // the sequence back to "0".
                        DataBind();
                        idx.Text = string.Empty;
                        txtVideoName.Text = string.Empty;
                        txtVideolink.Text = string.Empty;
                        txtsequenceNo.Text = "0";
                        jsAutoMsg("修改成功!", "");
                    }
                }
                else if (DAL.AdminUser.AddVideo(Filter(txtVideoName.Text),
                        Filter(txtVideolink.Text), int.Parse(txtsequenceNo.Text)))
                {
                   
                   
                    txtVideoName.Text = "";
                    DataBind();
                    txtVideolink.Text = "";
                    txtsequenceNo.Text = "0";
                    jsAutoMsg("添加成功!", "");
                    return;

                }
                // Reached after any update attempt, or when AddVideo returns false. If UpdateVideo
                // returned false, the fields keep their text but idx is now empty, so the next
                // save adds a row.
                idx.Text = string.Empty;
            }
            catch (Exception)
            {
                // Only name and link are cleared on an exception; idx and the sequence keep their
                // values.
                txtVideoName.Text = "";
                txtVideolink.Text = "";
                jsAutoMsg("添加失败!", "");
            }
        }
        #endregion

        #region delete data
        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            //执行删除操作
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // Each repeater item's checkbox is read in turn and checked rows are deleted one
                // by one; the list is rebound once after the loop.
                int id = Convert.ToInt32(((Label)(rptList.Items[i].FindControl("lblId"))).Text);
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("CBSel");
                if (cb.Checked)
                {
                    DAL.AdminUser.DeleteBytable("Video", id);
                }
            }
            DataBind();//重绑定
        }
        #endregion



    }
}

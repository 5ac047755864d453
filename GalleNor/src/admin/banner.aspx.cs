/*
 * Manages banners in a cookie-protected admin page. getInfo shows a paged list of the Banner table
 * through PageControl. rptList_ItemCommand loads a clicked banner into the form and puts its id in
 * the idx label. btnSave_Click then updates that banner when idx is set, or adds a new one when it
 * is empty. The radio list maps to stored types that turncn turns back into names: item 0 is 3
 * (Left), item 1 is 1 (Top), item 2 is 2 (Bottom). lbtnDel_Click deletes the checked rows and
 * rebinds the list.
 */
using System;
using System.Data;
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
    /// 广告（Banner）管理
    /// </summary>
    public class BannerList : DAL.GetRequest
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblMessage;
        protected TextBox txtReklamName;
        protected FredCK.FCKeditorV2.FCKeditor BannerEditor;
        protected RadioButtonList rblist;
        protected Label idx;
        protected TextBox txtsequenceNo;
        protected Label Label3;
        protected Button Button1;
        protected Repeater rptList;
        protected LinkButton lbtnDel;
        protected PageControl PageControl1;

        /// <summary>
        /// 广告管理页面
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
                getInfo();
            }
        }

        /// <summary>
        /// 分页绑定广告列表
        /// </summary>
        private void getInfo()
        {
            string url = Request.RawUrl;
            int queryIndex = url.IndexOf("?");
            // The query string is dropped and "?order=1" is appended to form the base URL for page
            // links. For example, "/admin/banner.aspx?pageindex=3" becomes
            // "/admin/banner.aspx?order=1".
            url = (queryIndex >= 0 ? url.Substring(0, queryIndex) : url) + "?order=1";
            string Where = "";
            PageControl1.Strurl = url;
            PageControl1.FldName = "retype";
            PageControl1.Table = "Banner";
            PageControl1.StrGetFields = "id,retype,ReklamName,ReklamContent,sequenceNo,bannerposition";
            PageControl1.PageSize = 12;
            PageControl1.Orderby = "sequenceNo";
            PageControl1.TableId = "Id";
            // 判断是否有分页参数
            if (Request.QueryString["pageindex"] != null && Request.QueryString["pageindex"] != "")
            {
                // A non-numeric pageindex makes Convert.ToInt32 throw a FormatException.
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["pageindex"].ToString());
                // On paged requests the filter saved in the session on the first page is reused.
                // The first-page branch below always stores an empty filter.
                if (this.Session["Where"] != null)
                {
                    Where = this.Session["Where"].ToString();
                }
                PageControl1.Where = Where;
                DataTable dt = PageControl1.BindViewDesc();
                // With no rows the message label is shown and the repeater is not bound, so it
                // shows no rows on a fresh request.
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "current notice is no data!";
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
                PageControl1.Where = Where;
                PageControl1.Pageindex = 1;
                this.Session["Where"] = Where;
                DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "current notice is no data!";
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
        /// 广告保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtReklamName.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "Not null!", "The cache parameter setting prompt text box is empty! Please enter the cache parameter setting prompt text box!", "", "110");
                    return;
                }
                // The checks run in order: name, numeric sort order, then type. The first failure
                // shows its message and stops the save.
                if (DAL.Common.CheckNum(txtsequenceNo.Text) == false)
                {
                    jsLayMsg(350, 200, "Sorting:", "Sorting textbox input number type!", "", "200");
                    return;
                }
                int bannerType = 0;
                // Radio items map to stored types out of order: item 0 is 3, item 1 is 1, item 2
                // is 2. rptList_ItemCommand applies the reverse mapping.
                if (this.rblist.Items[0].Selected == true || this.rblist.Items[1].Selected == true || this.rblist.Items[2].Selected == true)
                {
                    if (this.rblist.Items[0].Selected == true)
                    {
                        bannerType = 3;
                    }
                    else if (this.rblist.Items[1].Selected == true)
                    {
                        bannerType = 1;
                    }
                    else if (this.rblist.Items[2].Selected == true)
                    {
                        bannerType = 2;
                    }
                }
                // bannerType stays 0 only when no radio item is selected, and the save is refused.
                if (bannerType == 0)
                {
                    jsLayMsg(350, 200, "Classification:", "Please select the cache parameter setting roles prompt message type!", "", "300");
                    return;
                }
                // idx holds the id set by rptList_ItemCommand. Non-empty means update the existing
                // banner; empty means insert a new one.
                if (!string.IsNullOrEmpty(idx.Text))
                {
                    // If UpdateBanner returns false, control falls through to clear idx, so the
                    // next save inserts instead of updating.
                    if (DAL.AdminUser.UpdateBanner(int.Parse(idx.Text), Filter(txtReklamName.Text), Filter(BannerEditor.Value), int.Parse(txtsequenceNo.Text), bannerType))
                    {
                        getInfo();
                        idx.Text = string.Empty;
                        txtReklamName.Text = string.Empty;
                        BannerEditor.Value = "";
                        bannerType = 0;
                        txtsequenceNo.Text = "0";
                        jsAutoMsg("|Save|Successful！", "1");
                        return;
                    }
                }
                else if (DAL.AdminUser.AddBanner(Filter(txtReklamName.Text), Filter(BannerEditor.Value), int.Parse(txtsequenceNo.Text), bannerType))
                {
                    txtReklamName.Text = "";
                    getInfo();
                    BannerEditor.Value = "";
                    txtsequenceNo.Text = "0";
                    jsAutoMsg("|Save|Successful！", "1");
                    return;
                }
                // This line is reached only when the update or add returned false.
                idx.Text = string.Empty;
            }
            catch (Exception)
            {
                txtReklamName.Text = "";
                BannerEditor.Value = "";
                jsAutoMsg("Save|Failure！|", "0");
            }

        }


        /// <summary>
        /// 显示时间值是否可用
        /// </summary>
        /// <param name="time">类型</param>
        /// <returns></returns>
        public bool IsCount(string time)
        {
            // Returns true for every value except "300". A null argument throws
            // NullReferenceException.
            if (!time.Equals("300"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 把广告类型数字转换为位置名称
        /// </summary>
        /// <param name="tmp">Banner的类型</param>
        /// <returns></returns>
        public string turncn(object tmp)
        {
            string position = "";
            // 1 gives Top, 2 Bottom and 3 Left; any other number gives an empty string. A value
            // that does not parse as an int throws.
            if (int.Parse(tmp.ToString()) == 1)
            {
                position = "Top";
            }
            else if (int.Parse(tmp.ToString()) == 2)
            {
                position = "Bottom";
            }
            else if (int.Parse(tmp.ToString()) == 3)
            {
                position = "Left";
            }
            return position;
        }

        /// <summary>
        /// 把选中的广告载入编辑表单
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int id = Convert.ToInt32(((Label)e.Item.FindControl("lbid")).Text);
            DAL.AdminUser adminUser = new DAL.AdminUser();
            // The row is loaded for every command, before CommandName is checked.
            DataTable banner = adminUser.GetTableByID("Banner", id);
            if (e.CommandName == "up" && banner.Rows.Count > 0)
            {
                txtReklamName.Text = banner.Rows[0]["ReklamName"].ToString();
                BannerEditor.Value = banner.Rows[0]["ReklamContent"].ToString();
                txtsequenceNo.Text = banner.Rows[0]["sequenceNo"].ToString();
                // Any radio selection already on the form is cleared first, so only the
                // banner's own type stays selected.
                rblist.ClearSelection();
                // This is the reverse of the save mapping: type 1 selects item 1, type 2 selects
                // item 2, type 3 selects item 0. Any other value leaves no item selected, so the
                // next save is refused.
                if (int.Parse(banner.Rows[0]["retype"].ToString()) == 1)
                {
                    rblist.Items[1].Selected = true;
                }
                else if (int.Parse(banner.Rows[0]["retype"].ToString()) == 2)
                {
                    rblist.Items[2].Selected = true;
                }
                else if (int.Parse(banner.Rows[0]["retype"].ToString()) == 3)
                {
                    rblist.Items[0].Selected = true;
                }
                // Putting the id in idx switches the next btnSave_Click to update this banner.
                idx.Text = id.ToString();
            }

        }



        /// <summary>
        /// 广告删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            // Only items of the currently bound page are checked. Each checked banner is deleted
            // by its own call.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int id = System.Convert.ToInt32(((Label)rptList.Items[i].FindControl("lblId")).Text);
                CheckBox chkdel = (CheckBox)rptList.Items[i].FindControl("chkdel");
                if (chkdel.Checked)
                {
                    DAL.AdminUser.DeleteBytable("Banner", id);
                }
            }
            // Rebinding after the loop makes the list show the rows that remain.
            getInfo();
        }
    }
}

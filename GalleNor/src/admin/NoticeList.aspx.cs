/*
 * Admin page for the Tb_Notice table. It lists notices twelve per page through PageControl1,
 * ordered by sequenceNo descending, and supports adding, editing and deleting. Every request must
 * pass CheckCookies or is redirected to login.aspx. Editing takes two steps: the repeater's
 * editNotice command copies a row into the form and puts its id in the idx label. btnSave_Click
 * then updates that row when idx is set, or inserts a new one when idx is empty. Each deletion,
 * single or bulk, is followed by BindList so the repeater shows the current table.
 */
using System;
using System.Data;
namespace GalleNor.admin
{
    public partial class NoticeList : DAL.GetRequest
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (CheckCookies() == false)
            {
                Response.Redirect("login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                BindList();
            }
        }
        private void BindList()
        {
            string strurl = Request.RawUrl;
            // Strips any query string and appends "?", so "/admin/NoticeList.aspx?Pageindex=3"
            // becomes "/admin/NoticeList.aspx?". That base URL is given to PageControl1.
            strurl = (strurl.IndexOf("?") >= 0 ? strurl.Substring(0, strurl.IndexOf("?")) : strurl) + "?";
            string strWhere = "";
            #region 分页
            PageControl1.Strurl = strurl;
            PageControl1.FldName = "sequenceNo";
            PageControl1.Table = "Tb_Notice";
            PageControl1.StrGetFields = "id,NoticeName,Noticelink,sequenceNo";
            PageControl1.PageSize = 12;
            PageControl1.Orderby = "ORDER BY sequenceNo DESC";
            PageControl1.TableId = "id";
            #endregion
            // A Pageindex value in the query string means a later page was requested, and the
            // filter saved in Session["Where"] is reused. Without one, page 1 is shown and the
            // saved filter is reset.
            if (Request.QueryString["Pageindex"] != null && Request.QueryString["Pageindex"] != "")
            {
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["Pageindex"].ToString());
                #region 查询条件处理
                if (Session["Where"] != null)
                {
                    strWhere = Session["Where"].ToString();
                }
                PageControl1.Where = strWhere;
                #endregion
                System.Data.DataTable dt = PageControl1.BindViewDesc();
                // On an empty result the method returns before assigning a DataSource, so rptList
                // is not rebound.
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "没有记录！";
                    return;
                }
                else
                {
                    lblMessage.Visible = false;
                }
                rptList.DataSource = dt.DefaultView;
                rptList.DataBind();
            }
            else
            {
                PageControl1.Where = strWhere;
                PageControl1.Pageindex = 1;
                // strWhere is always empty at this point. Session["Where"] is the same key
                // PageCategoryList uses, so both pages share one saved filter.
                Session["Where"] = strWhere;
                System.Data.DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "没有记录！";
                    return;
                }
                else
                {
                    lblMessage.Visible = false;
                }
                rptList.DataSource = dt.DefaultView;
                rptList.DataBind();
            }
        }
        /// <summary>
        /// Passes the value's string form to CutString with a limit of 60; a null argument throws
        /// at ToString.
        /// </summary>
        public string CutNotice(object tmp)
        {
            return DAL.GetRequest.CutString(tmp.ToString(), 60);
        }
        protected void rptList_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            // The id is read from the item's Noticeid label. The row is loaded before the command
            // name is checked, so a del command also performs this lookup.
            int Noticeid = Convert.ToInt32(((System.Web.UI.WebControls.Label)(e.Item.FindControl("Noticeid"))).Text);
            DAL.AdminUser admin = new DAL.AdminUser();
            DataTable dt = admin.GetTableByID("Tb_Notice", Noticeid);
            // This branch only fills the form; nothing is written until btnSave_Click finds idx
            // set.
            if (e.CommandName == "editNotice" && dt.Rows.Count > 0)
            {
                txtNoticeName.Text = dt.Rows[0]["NoticeName"].ToString();
                txtNoticelink.Text = dt.Rows[0]["Noticelink"].ToString();
                txtsequenceNo.Text = dt.Rows[0]["sequenceNo"].ToString();
                idx.Text = Noticeid.ToString();
            }
            if (e.CommandName == "del")
            {
                DAL.AdminUser.DeleteBytable("Tb_Notice", Noticeid);
                BindList();
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                #region 验证
                if (txtNoticeName.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "错误信息", "公告名称不能为空", "", "null();");
                    return;
                }
                // The int.Parse calls below depend on this check having passed.
                if (!DAL.Common.CheckNum(txtsequenceNo.Text))
                {
                    jsLayMsg(350, 200, "错误信息", "排序号不能为空并且需要为整数", "", "null();");
                    return;
                }
                #endregion
                // A non-empty idx means an editNotice command loaded a row, so this save becomes
                // an update of that row.
                if (!string.IsNullOrEmpty(idx.Text))
                {
                    if (DAL.AdminUser.UpdateNotice(int.Parse(idx.Text), Filter(txtNoticeName.Text), Filter(txtNoticelink.Text), int.Parse(txtsequenceNo.Text)))
                    {
                        BindList();
                        // Clearing idx and the fields, and putting 10 back as the sort number,
                        // makes the next save an insert.
                        idx.Text = string.Empty;
                        txtNoticeName.Text = string.Empty;
                        txtNoticelink.Text = string.Empty;
                        txtsequenceNo.Text = "10";
                        jsAutoMsg("修改成功", "parent.GetPage('sub_i4_4','top4','1','确认');");
                        return;
                    }
                }
                else
                {
                    if (DAL.AdminUser.AddNotice(Filter(txtNoticeName.Text), Filter(txtNoticelink.Text), int.Parse(txtsequenceNo.Text)))
                    {
                        txtNoticeName.Text = "";
                        BindList();
                        txtNoticelink.Text = "";
                        txtsequenceNo.Text = "10";
                        jsAutoMsg("添加成功", "parent.GetPage('sub_i4_4','top4','1','确认');");
                        return;
                    }
                }
                // Reached only when UpdateNotice or AddNotice returns false; clearing idx drops
                // the edit target.
                idx.Text = string.Empty;
            }
            catch (Exception)
            {
                // Any exception, including a failed int.Parse, clears the name and link but leaves
                // idx, so a retry still targets the same row.
                txtNoticeName.Text = "";
                txtNoticelink.Text = "";
                jsAutoMsg("操作失败", "parent.GetPage('sub_i4_4','top4','1','确认');");
            }
        }
        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            // Deletes each checked item separately by its Noticeid label, then rebinds once after
            // the loop.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int id = System.Convert.ToInt32(((System.Web.UI.WebControls.Label)(rptList.Items[i].FindControl("Noticeid"))).Text);
                System.Web.UI.WebControls.CheckBox check = (System.Web.UI.WebControls.CheckBox)(rptList.Items[i].FindControl("Check"));
                if (check.Checked)
                {
                    DAL.AdminUser.DeleteBytable("Tb_Notice", id);
                }
            }
            BindList();
        }
    }
}

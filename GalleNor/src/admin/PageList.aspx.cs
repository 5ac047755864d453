/*
 * Lists articles from nzTNews twelve to a page through PageControl, with an optional title keyword
 * search and batch deletion. After the login check, the first request binds the list and fills the
 * category drop-down. BindDate treats a request carrying __CALLBACKPARAM as a page change and any
 * other request as a fresh search. A fresh search builds its condition from the keywords query
 * value, saves it in Session and starts at page 1. Page changes reuse the condition saved in
 * Session, so a search stays in effect across pages. lbtnDel_Click deletes the checked rows and
 * then rebinds.
 */
#region

using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DAL;

#endregion

namespace GalleNor.admin
{
    public class PageList : GetRequest
    {
        private readonly AdminUser _adminUser = new AdminUser();
        protected HtmlForm form1;
        protected DropDownList ddlClassId;
        protected TextBox txtKeywords;
        protected Button btnSelect;
        protected Repeater rptList;
        protected PageControl PageControl1;
        protected LinkButton lbtnDel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!CheckCookies())
            {
                Response.Redirect("login.aspx");
                return;
            }

            if (!IsPostBack)
            {
                BindDate();
                ManeResolveDropDownList();
            }
        }

        private void BindDate()
        {
            try
            {
                string strCondition = "";
                string key = "";
                string url = Request.RawUrl;
                // Cuts the URL at "&keywords" and appends a bare "&keywords" for the pager's
                // links. For example, "PageList.aspx?a=1&keywords=abc" becomes
                // "PageList.aspx?a=1&keywords".
                url = (url.IndexOf("&keywords") >= 0 ? url.Substring(0, url.IndexOf("&keywords")) : url) + "&keywords";
                PageControl1.Strurl = url;
                PageControl1.Table = "nzTNews";
                PageControl1.FldName = "ID";
                PageControl1.StrGetFields = "ID,TypeID,Title,Detail,Origin,Author,KeyWord,AddDate";
                PageControl1.PageSize = 12;
                // The newest IDs come first.
                PageControl1.Orderby = "ID desc";
                PageControl1.TableId = "1";

                // A non-empty __CALLBACKPARAM is read as the page number. A non-numeric value
                // makes Convert.ToInt32 throw, which the empty catch absorbs, so the repeater is
                // left unbound with no message.
                if (Request.QueryString["__CALLBACKPARAM"] != "" && Request.QueryString["__CALLBACKPARAM"] != null)
                {
                    PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["__CALLBACKPARAM"]);
                    // If the session has lost the saved condition, paging falls back to "" and
                    // shows the unfiltered list.
                    if (Session["PageControl1_strCondition"] != null)
                    {
                        strCondition = Session["PageControl1_strCondition"].ToString();
                    }
                    PageControl1.Where = strCondition;
                    DataTable dtView = PageControl1.BindViewDesc();
                    rptList.DataSource = dtView.DefaultView;
                    rptList.DataBind();
                }
                    // 提交"查找"按钮
                else
                {
                    //构造搜索条件
                    if ((Request.QueryString["keywords"] != null) && (Request.QueryString["keywords"] != ""))
                    {
                        key = Filter(Request.QueryString["keywords"]);
                        // Keywords pass through Filter before being placed in the text; for
                        // example, "abc" yields " and Title like '%abc%'".
                        strCondition = strCondition + " and Title like '%" + key + "%'";
                    }

                    PageControl1.Pageindex = 1;
                    PageControl1.Where = strCondition;
                    // Saved so that later page-change requests apply the same search.
                    Session["PageControl1_strCondition"] = strCondition;
                    // 取得总页数,加载PageControl控件,并执行绑定操作
                    DataTable dt = PageControl1.BindViewDesc();
                    rptList.DataSource = dt.DefaultView;
                    rptList.DataBind();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     取标题函数
        /// </summary>
        public string GetNewTitle(string Title, string strID)
        {
            // A null title is shown as an empty string.
            return Title ?? string.Empty;
        }

        /// <summary>
        ///     取得日期
        /// </summary>
        public string GetShortDate(string dateStr)
        {
            // Only "" is short-circuited. A null string goes to Convert.ToDateTime, which returns
            // DateTime.MinValue, and text that cannot be parsed throws FormatException.
            return dateStr == string.Empty ? string.Empty : Convert.ToDateTime(dateStr).ToShortDateString();
        }

        /// <summary>
        ///     手动遍历下拉菜单项目
        /// </summary>
        private void ManeResolveDropDownList()
        {
            // The "0" item comes first, as a placeholder that stands for no category chosen.
            ddlClassId.Items.Add(new ListItem("文章类别", "0"));
            var dt = _adminUser.GetCategory("1"); //设置文型类文章的文章类型代码 为 1

            if (dt.Rows.Count != 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ddlClassId.Items.Add(new ListItem(dr["Title"].ToString(), dr["ID"].ToString()));
                }
            }
        }

        #region 编辑列表

        /// <summary>
        ///     批量删除文章(ONCLICK)
        /// </summary>
        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            // Each rendered row needs a Label "lid" holding the article ID and a CheckBox "chk". A
            // missing control makes FindControl return null and the cast or read fail.
            for (int k = 0; k < rptList.Items.Count; k++)
            {
                //获取文章ID 和 选中状态
                int id = Convert.ToInt32(((Label) rptList.Items[k].FindControl("lid")).Text);
                var chk = (CheckBox) rptList.Items[k].FindControl("chk");
                if (chk.Checked)
                {
                    // Rows are deleted one at a time as they are found, so an exception partway
                    // through leaves the earlier deletions in place.
                    AdminUser.DeleteBytable("nzTNews", id);
                }
            }
            // Rebinding after deletion usually takes the fresh-search branch, because an ordinary
            // postback URL has no __CALLBACKPARAM. The list therefore returns to page 1.
            BindDate();
        }

        /// <summary>
        ///     下拉菜单事件(ONCLICK)
        /// </summary>
        protected void ddlClassId_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     搜索按钮(ONCLICK)
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}

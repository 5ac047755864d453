/*
 * Admin list of picture articles with paging, title search, a switch between text and image views,
 * and deletion of checked articles together with their picture files. Page_Load sends visitors
 * without a valid login cookie to the login page, reads the view mode from the "productlist"
 * cookie and binds on the first request. BindDate configures PageControl1 and takes one of two
 * paths. A pageIndex in the query string reuses the filter stored in Session["proWhere"];
 * otherwise it builds a new filter from the search input, stores it and shows page 1. The view
 * mode decides which of grdConsultative or rptList2 is bound and which is hidden. The delete
 * handlers read the checked rows from that same control and then rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DAL;
using System.IO;

namespace GalleNor.admin
{
    public class PictureList : GetRequest
    {
        public int pcount;//总页数
        public int page;//当前是第几页记录
        public readonly int pagesize = 14;//每页含有的记录数
        public readonly int kindId = 2;
        public int classId;

        public string property = "";//属性
        public string keywords = "";
        //记录显示模式
        public string prolistview = "";
        /// <summary>
        /// This value, not pagesize, is what PageControl1 receives as its page size.
        /// </summary>
        private int listPageSize=12;

        public int PhotosId;

        protected HtmlForm form1;
        protected Label lblHeadTitle;
        protected ImageButton ibtnViewTxt;
        protected ImageButton ibtnViewImg;
        protected TextBox txtKeywords;
        protected Button btnSelect;
        protected GridView grdConsultative;
        protected Label lblMessage;
        protected PageControl PageControl1;
        protected Repeater rptList2;
        protected LinkButton lbtnDel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The return stops the cookie read and the binding for visitors sent to the login
            // page.
            if (!GetRequest.CheckCookies())
            {
                Response.Redirect("/admin/login.aspx");
                return;
            }

            // The cookie is written by the two view-toggle handlers and lasts one month.
            if (Request.Cookies["productlist"] != null)
            {
                prolistview = Request.Cookies["productlist"].Value.ToString();
            }
            // Postbacks do not rebind here; the delete and paging handlers call BindDate
            // themselves.
            if (!IsPostBack)
            {
                BindDate();
            }
        }
        /// <summary>
        /// Doubling single quotes keeps the name inside the N'%...%' literal; a null name becomes
        /// empty, so the LIKE pattern is '%%' and matches every class name.
        /// </summary>
        public DataTable GetCategory(string strName)
        {
            DataTable dt = new DataTable();
            try
            {
                string strSql = string.Format("select ClassName from T_CLASS where ClassName like N'%{0}%'", (strName ?? "").Replace("'", "''"));
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void BindDate()
        {
            string strWhere = "";
            string strProperty = "";
            string newpath = Request.RawUrl;
            // Cuts the raw URL just after the page name (matched case-insensitively) so
            // PageControl1 can append its own paging query; for example,
            // "/admin/picturelist.aspx?pageIndex=3" becomes "/admin/picturelist.aspx". The path
            // must contain that name.
            newpath = newpath.Substring(0, newpath.IndexOf("picturelist.aspx", StringComparison.OrdinalIgnoreCase))+"picturelist.aspx";
            PageControl1.Strurl = newpath;
            PageControl1.Table = " T_ARTICLE ";
            PageControl1.FldName = " LastModifiedTime,ArticleId,ClassId,OrderFlag,SmallClassId,ClickCount,IsRecommend,IsLock,IsTop,KindTag,AddTime,ArticleTitle,AuthorName, Content,BrowGroupName,PictureUrl";
            PageControl1.StrGetFields = "KindTag,ArticleContent,IsTop,ArticleId,ClassId,OrderFlag,ClickCount,IsRecommend,IsLock,AddTime,ArticleTitle,AuthorName, BrowGroupName, PictureUrl";
            PageControl1.Orderby = "OrderFlag,ArticleId";
            PageControl1.TableId = "ArticleId";
            PageControl1.PageSize = listPageSize;
            // A pageIndex means the request came from a paging link, so the filter saved by the
            // last search is reused and stays applied across pages.
            if (Request.QueryString["pageIndex"] != "" && Request.QueryString["pageIndex"] != null)
            {
                // A non-numeric pageIndex makes Convert.ToInt32 throw.
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
                if (this.Session["proWhere"] != null)
                {
                    strWhere = this.Session["proWhere"].ToString();
                }
                // With no saved filter, strWhere stays empty and the page is unfiltered.
                PageControl1.Where = strWhere;
                DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "对不起，没有记录！";
                }
                else
                {
                    lblMessage.Visible = false;
                }
                // Only the control matching the view mode is bound; the other is hidden.
                switch (prolistview)
                {
                    case "Text":
                        {
                            rptList2.Visible = false;
                            grdConsultative.DataSource = dt.DefaultView;
                            grdConsultative.DataBind();
                            break;
                        }
                    default:
                        {
                            this.grdConsultative.Visible = false;
                            this.rptList2.DataSource = dt.DefaultView;
                            this.rptList2.DataBind();
                            break;
                        }
                }
            }//获取pageindex
            else
            {
                //默认搜索按钮
                if (Request.QueryString["searchkeys"] != null && Request.QueryString["searchkeys"] != "")
                {
                    // searchkeys from the query string wins over the text box. The value goes
                    // through the inherited Filter, then quotes are doubled. For example, "sun"
                    // adds " and ArticleTitle like N'%sun%' ".
                    strProperty = Filter(Request.QueryString["searchkeys"].ToString()).Replace("'", "''");
                    strWhere = strWhere + " and ArticleTitle like N'%" + strProperty + "%' ";
                }
                else
                {
                    string searchText = Filter(this.txtKeywords.Text.Trim()).Replace("'", "''");
                    if (searchText != "")
                    {
                        strWhere = strWhere + " and ArticleTitle LIKE '%" + searchText + "%' ";
                    }
                }
                // A new search always starts at page 1. Its filter is saved in the session so that
                // later pageIndex requests keep it.
                PageControl1.Pageindex = 1;
                PageControl1.Where = strWhere;
                this.Session["proWhere"] = strWhere;
                DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "对不起，没有记录！";
                }
                else
                {
                    lblMessage.Visible = false;
                }
                switch (prolistview)
                {
                    case "Text":
                        {
                            rptList2.Visible = false;
                            grdConsultative.DataSource = dt.DefaultView;
                            grdConsultative.DataBind();
                            break;
                        }
                    default:
                        {
                            grdConsultative.Visible = false;
                            rptList2.DataSource = dt.DefaultView;
                            rptList2.DataBind();
                            break;
                        }
                }
            }
        }
        protected void ibtnViewTxt_Click(object sender, ImageClickEventArgs e)
        {
            // The new mode only applies after the redirect, when Page_Load reads this cookie on
            // the next request.
            Response.Cookies["productlist"].Value = "Text";
            Response.Cookies["productlist"].Expires = DateTime.Now.AddMonths(1);
            Response.Redirect("Picturelist.aspx?classId=" + PhotosId);
        }
        protected void ibtnViewImg_Click(object sender, ImageClickEventArgs e)
        {
            Response.Cookies["productlist"].Value = "Img";
            Response.Cookies["productlist"].Expires = DateTime.Now.AddMonths(1);
            Response.Redirect("Picturelist.aspx?classId=" + PhotosId);
        }
        /// <summary>
        /// Appends markers to the title; for example, ("Lake", "5", "1", "1") returns
        /// "Lake[置顶][头条]", and a null title starts from an empty string.
        /// </summary>
        public string GetPictureTitle(string Title, string strID, string IsTop, string IsMainPicture)
        {
            string html = Title ?? "";
            if (IsTop.Equals("1"))
            {
                html += "[置顶]";
            }
            if (IsMainPicture.Equals("1"))
            {
                html += "[头条]";
            }
            return html;
        }
        /// <summary>
        /// The view mode picks which bound control's check boxes are read, so it must match the
        /// mode that was used to bind the page.
        /// </summary>
        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            AdminUser admin = new AdminUser();

            switch (prolistview)
            {
                case "Text":
                    {
                        try
                        {
                            string strId = "";
                            for (int i = 0; i <= grdConsultative.Rows.Count - 1; i++)
                            {
                                CheckBox delChkB = (CheckBox)grdConsultative.Rows[i].FindControl("chkId");
                                if (delChkB.Checked == true)
                                {
                                    // In the grid view the article id comes from DataKeys; in the
                                    // repeater view it comes from the hidden lblId label.
                                    int sid = Convert.ToInt32(grdConsultative.DataKeys[i].Value);
                                    strId = strId + grdConsultative.DataKeys[i].Value.ToString() + ",";
                                    DataTable dt = admin.GetTableByID("T_ARTICLE", sid);
                                    //开始获取缩略图
                                    string PictureUrl = dt.Rows[0]["PictureUrl"].ToString();
                                    // The stored URL is mapped to a server path, and the delete
                                    // happens only if a file exists there.
                                    if (File.Exists(Context.Server.MapPath(PictureUrl)))
                                    {
                                        File.Delete(Context.Server.MapPath(PictureUrl));
                                    }
                                    AdminUser.DeleteBytable("T_ARTICLE", sid);
                                }
                            }
                            BindDate();
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    }
                default:
                    {
                        for (int i = 0; i < rptList2.Items.Count; i++)
                        {
                            int id = Convert.ToInt32(((Label)rptList2.Items[i].FindControl("lblId")).Text);
                            CheckBox chk = (CheckBox)rptList2.Items[i].FindControl("chkId");
                            if (chk.Checked == true)
                            {
                                DataTable dt = admin.GetTableByID("T_ARTICLE", id);
                                //开始获取缩略图
                                string PictureUrl = dt.Rows[0]["PictureUrl"].ToString();
                                if (File.Exists(Context.Server.MapPath(PictureUrl)))
                                {
                                    File.Delete(Context.Server.MapPath(PictureUrl));
                                }
                                AdminUser.DeleteBytable("T_ARTICLE", id);
                            }
                        }
                        break;
                    }
            }
            // The postback keeps the URL's query string. A page reached through pageIndex
            // therefore rebinds with the saved filter; otherwise the search is rebuilt from the
            // text box.
            BindDate();
        }
        /// <summary>
        /// Empty input returns empty; otherwise the string is parsed and formatted with the current
        /// culture's short date pattern.
        /// </summary>
        public string GetShortDate(string dateStr)
        {
            if (dateStr != string.Empty)
            {
                return Convert.ToDateTime(dateStr).ToShortDateString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Deletes the article row by the id in CommandArgument; unlike lbtnDel_Click, it does not
        /// remove the picture file.
        /// </summary>
        protected void lnkdelete_Command(object sender, CommandEventArgs e)
        {
            int id = int.Parse(e.CommandArgument.ToString());
            AdminUser.DeleteBytable("T_ARTICLE", id);
            BindDate();
        }
        /// <summary>
        /// Only data rows get the hover highlight; header and footer rows are left as they are.
        /// </summary>
        protected void grdConsultative_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {      //Add  attributes  to  rows                 
                e.Row.Attributes.Add("OnMouseOver", "this.style.backgroundColor='#0099FF'");
                e.Row.Attributes.Add("OnMouseOut", "this.style.backgroundColor=''");
            }
        }
        protected void grdConsultative_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.grdConsultative.PageIndex = e.NewPageIndex;
            BindDate();
        }
        protected void btnSelect_Click(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Shows a paged list of T_Page rows, optionally narrowed to one category by the numeric "cid"
 * query value, beside a list of category links. On the first request Page_Load checks cid, stores
 * it in GetTypeId and calls dtlist. dtlist configures PageControl1, fetches one page of rows, sets
 * the page title and list heading, calls BindCategory and binds the rows to the ArticleList
 * repeater. The filter clause built when the first page opens is kept in session under
 * "pagecontrolwhere" and reused whenever a "page" value is present. Any exception raised during
 * loading is swallowed.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections;

namespace GalleNor
{
    /// <summary>
    /// 新闻列表
    /// </summary>
    public class NewsList : DAL.GetRequest
    {

        #region 页面加载事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding runs only on the initial request, so postbacks rely on what the controls
                // already hold.
                if (!IsPostBack)
                {
                    // Reset first, so that an absent cid leaves 0, which dtlist reads as no
                    // category filter.
                    GetTypeId = 0;
                    articleListTitle = string.Empty;
                    if (Request.QueryString["cid"] != null)
                    {
                        string tempid = Request.QueryString["cid"].ToString();
                        // A non-numeric cid writes the alert markup and ends the response before
                        // anything is bound.
                        if (!isNum(tempid))//验证传递过来的参数是否符合规定
                        {
                            Response.Write(DAL.Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            GetTypeId = int.Parse(tempid);
                            dtlist();
                        }
                    }
                    else
                    {
                        dtlist();
                    }
                }
            }
            catch (Exception)
            { }
        }

        #endregion

        #region 绑定文章列表

        /// <summary>
        /// 绑定文章列表
        /// </summary>
        private void dtlist()
        {
            // For example, cid=7 gives " and TypeID=7", while 0 gives an empty clause and every
            // row is listed.
            string sql = GetTypeId != 0 ? string.Format(" and TypeID={0}", GetTypeId) : string.Empty;
            string Surl = Request.RawUrl;
            // Keeps the raw URL text before its first '/' and appends the page name. For example,
            // "/NewsList.aspx?cid=3&page=2" has '/' at index 0, so the result is
            // "/NewsList.aspx?".
            Surl = Surl.Substring(0, Surl.IndexOf("/")) + "/NewsList.aspx?";
            PageControl1.Strurl = Surl;
            PageControl1.Table = "T_Page";
            PageControl1.FldName = "ID";
            PageControl1.StrGetFields = "ID,Title,TypeID,KeyWord,Detail,FileName";
            // Five rows per page, ordered by AddDate with the newest first.
            PageControl1.PageSize = 5;
            PageControl1.Orderby = "AddDate desc";
            PageControl1.TableId = "ID";
            //页数
            if (Request.QueryString["page"] != "" && Request.QueryString["page"] != null)
            {
                // The page value is checked with isNum before Convert.ToInt32; a failing value
                // writes the alert and ends the response.
                if (!DAL.GetRequest.isNum(Request.QueryString["page"].ToString()))//验证传递过来的参数是否符合规定
                {
                    Response.Write(DAL.Common.UserAlertMessage());
                    Response.End();
                }
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["page"].ToString());
                // On later pages the clause saved when page 1 was shown replaces the one just
                // built from cid.
                if (this.Session["pagecontrolwhere"] != null)
                {
                    sql = this.Session["pagecontrolwhere"].ToString();
                }
                PageControl1.Where = sql;
                DataTable dt = PageControl1.BindViewDesc();
                // When paging, both the title and the heading come from the first row of the
                // current page.
                this.Page.Title = string.Format("{0} - {1}", dt.Rows[0]["Title"].ToString(), DAL.Common.GetWebsiteTitle());
                articleListTitle = dt.Rows[0]["Title"].ToString();//文章列表标题赋值
                BindCategory(); //从Category表绑定文章类别
                ArticleList.DataSource = dt.DefaultView;
                ArticleList.DataBind();
            }
            else
            {
                //从第一页开始显示
                PageControl1.Pageindex = 1;
                PageControl1.Where = sql;
                // Saved so that links to later pages keep the same filter.
                this.Session["pagecontrolwhere"] = sql;
                DataTable dt = PageControl1.BindViewDesc();
                DataTable titleTable = dt;
                // With a category chosen, the title comes from that T_Category row instead of from
                // the first listed row.
                if (GetTypeId != 0)
                {
                    string SelectStrsql = string.Format("select * from T_Category where ID={0}", GetTypeId);
                    titleTable = DAL.AccessHelper.ExecuteDataTable(SelectStrsql);
                }
                this.Page.Title = string.Format("{0} - {1}", titleTable.Rows[0]["Title"].ToString(), DAL.Common.GetWebsiteTitle());

                articleListTitle = titleTable.Rows[0]["Title"].ToString();//文章列表标题赋值
                BindCategory(); //从Category表绑定文章类别
                ArticleList.DataSource = dt.DefaultView;
                ArticleList.DataBind();
            }
            // The label is looked up inside the master page's "keywords" control.
            Control keywordsControl = Master.FindControl("keywords");
            Label tKey = (Label)keywordsControl.FindControl("lblTkey");
            if (tKey != null)
            {
                // The keywords and description meta tags are written with empty content.
                tKey.Text = string.Format("<meta name=\"keywords\" content=\"{0}\" /><meta name=\"description\" content=\"{1}\" /> <meta name=\"robots\" content=\"INDEX,FOLLOW,ALL\" />", "", "", "");
            }
        }

        #endregion

        /// <summary>
        /// 从Category表绑定文章类别
        /// </summary>
        private void BindCategory()
        {
            DAL.AdminUser adminUser = new DAL.AdminUser();
            // Categories are listed by sequence, in descending order.
            DataTable ArticleCategory = adminUser.GetCategory("T_Category order by sequence desc");
            tr.ChildNodes.Clear();
            if (ArticleCategory.Rows.Count != 0)
            {
                // The heading appears only when at least one category exists.
                CategoryListtitle.Visible = true;
                CategoryListtitle.Text = "<h4 style=\"border-bottom-style: dotted;border-bottom-width: 1px;\">" + "Ürün kategorisi" + "</h4>";
                // The literal is cleared, then one link per category is appended, with its URL
                // built from the row's ID and FileName.
                dcatlist.Text = string.Empty;
                foreach (DataRow row in ArticleCategory.Rows)
                {
                    String link = "<a href=\"" + DAL.Common.GenerateURL(row["ID"].ToString(), row["FileName"].ToString()) + "\">" + row["Title"].ToString() + "</a>";
                    dcatlist.Text += link;//将读到的类别显示到页面上的Literal控件
                }
            }       
        }

        #region 页面控件
        protected HtmlGenericControl ClassList;
        protected Literal CategoryListtitle;
        protected Literal dcatlist;
        protected Literal SiteMapPath;
        protected Panel LoginPanel;
        protected Repeater ArticleList;
        protected PageControl PageControl1;
        #endregion

        #region 定义变量
        
        /// <summary>
        /// Protected so that the page markup, which derives from this class, can read it.
        /// </summary>
        protected string articleListTitle;//文章列表标题
        protected string CategoryList;
        /// <summary>
        /// 0 means no category filter.
        /// </summary>
        protected int GetTypeId = 0;  //类型ID
        TreeNode tr = new TreeNode();   
        protected string dateTimeFormat = "";
        #endregion   
    }
}

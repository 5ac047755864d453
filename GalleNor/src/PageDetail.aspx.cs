/*
 * Shows either one article or one menu entry, chosen by the Getid or MainmenuId query value, and
 * fills controls on both this page and its master page. Page_Load checks that the chosen id is
 * numeric, stores it in GetId or MainmenuId and calls DataBind. DataBind queries the row, sets the
 * page title and content, and builds a list of related links. For an article, DataBind reads the
 * stored click count into ClickCount and UpdateCount then writes it back one higher, so those two
 * calls must stay in that order. A missing row, or a request with no id, redirects to /index.aspx.
 */
namespace GalleNor
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using DAL;

    public class PageDetail : DAL.GetRequest
    {
        protected string articleListTitle;
        protected string CategoryList;
        /// <summary>
        /// Both ids stay 0 unless parsed from the query string, and DataBind reads 0 as not given.
        /// </summary>
        protected int GetId;
        protected int MainmenuId;
        /// <summary>
        /// Filled by DataBind from the article row and used by UpdateCount as the value to raise.
        /// </summary>
        protected int ClickCount;
        protected string dateTimeFormat = "<b>({0}</b>) {1}";

        protected Literal SiteMapPath;
        protected Panel LoginPanel;
        protected Literal ArticleTitle;
        protected Label Author;
        protected Label AddTime;
        protected Literal ArticleContent;


        #region "Page Event"
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Loading runs only on the first request; postbacks skip it.
                if (!IsPostBack)
                {

                    // Getid is checked before MainmenuId, so a request carrying both takes the
                    // article path.
                    if (Request.QueryString["Getid"] != null)
                    {
                        String getid = Request.QueryString["Getid"].ToString();
                        // A non-numeric id writes the common alert and ends the response instead
                        // of binding.
                        if (!DAL.GetRequest.isNum(getid))
                        {
                            Response.Write(Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            GetId = int.Parse(getid);
                            DataBind();
                            // Must follow DataBind, which sets ClickCount; with a stored count of
                            // 41 this writes 42.
                            UpdateCount(ClickCount, GetId);
                            
                        }
                    }
                    else if (Request.QueryString["MainmenuId"] != null)
                    {
                        String mid = Request.QueryString["MainmenuId"].ToString();
                        if (!DAL.GetRequest.isNum(mid))
                        {
                            Response.Write(Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            MainmenuId = int.Parse(mid);
                            DataBind();
                        }
                       
                    }
                    else
                    {
                        // With neither Getid nor MainmenuId both ids stay 0, so DataBind takes its
                        // last branch and redirects to /index.aspx.
                        DataBind();
                    }
                   
                }

            }
            catch (Exception ee)
            { 
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// hit count
        /// </summary>
        /// <param name="clickCount"></param>
        /// <param name="articleId"></param>
        private void UpdateCount(int clickCount, int articleId)
        {
            // The new value is computed here rather than in SQL: clickCount 7 becomes 8, and the
            // statement sets ClickCount=8 for that article. If DataBind did not read the count
            // because the PublishedDate label was not found, clickCount is 0 and the stored count
            // becomes 1.
            clickCount = clickCount + 1;
            string cmd = string.Format("update [Article] set ClickCount={0} where ArticleId={1}", clickCount, articleId);
            DAL.AccessHelper.ExecuteNonQuery(cmd, null);
        }

        /// <summary>
        /// Fills the page from an article when GetId is set, otherwise from a menu entry when
        /// MainmenuId is set; GetId wins if both are non-zero. No matching row, or neither id,
        /// redirects to /index.aspx.
        /// </summary>
        private void DataBind()
        {
            if (GetId != 0)
            {
                // GetId is an int, so formatting it into the SQL yields only digits.
                string sql = string.Format("select [Title],[AuthorId] ,[ArticleContent],[AddTime],ClickCount from [Article] where ArticleId ={0}", GetId);
                DataTable tb = DAL.AccessHelper.ExecuteDataTable(sql);
                if (tb.Rows.Count > 0)
                {
                    ArticleContent.Text = tb.Rows[0]["ArticleContent"].ToString();
                    String authorId = tb.Rows[0]["AuthorId"].ToString();
                    this.Page.Title = tb.Rows[0]["Title"].ToString();
                    // Related articles share the current article's CategoryId and exclude the
                    // article itself. Only rows whose MainmenuId is null are included.
                    string relatedArticle = string.Format("select Title ,ArticleId from dbo.Article where MainmenuId is null and CategoryId=( select CategoryId from dbo.Article where ArticleId={0}) and ArticleId!={0}", GetId);
                    DataTable tbRelated = DAL.AccessHelper.ExecuteDataTable(relatedArticle);
                    // The title, author, date and link list live in the master page's "topmiddle"
                    // container, not in this page's own fields. Each lookup is cast directly, and
                    // a control that is not found comes back null and is skipped below.
                    Control con = this.Master.FindControl("topmiddle");
                    Literal sitemap = (Literal)con.FindControl("SiteMapPath");
                    Label articleTitle = (Label)con.FindControl("ArticleTitle");
                    Label author = (Label)con.FindControl("Author");
                    Label publishedDate = (Label)con.FindControl("PublishedDate");
                    if (articleTitle != null)
                    {
                        articleTitle.Text = HttpUtility.HtmlEncode(tb.Rows[0]["Title"].ToString());
                    }
                    if (publishedDate != null)
                    {
                        // The date label shows "Student" followed directly by AddTime in its
                        // default string form, with no separator.
                        publishedDate.Text = "Student" + tb.Rows[0]["AddTime"].ToString();
                        // ClickCount is read only inside this check, so without a PublishedDate
                        // label it stays 0.
                        ClickCount = int.Parse(tb.Rows[0]["ClickCount"].ToString());
                    }
                    if (sitemap != null)
                    {

                        sitemap.Text += "</ul>";

                        foreach (DataRow dr in tbRelated.Rows)
                        {
                            string url = string.Format("/Detail/{0}/{1}.aspx", DAL.Common.GenerateURL(dr["Title"].ToString(), dr["ArticleId"].ToString()));
                            string title = dr["Title"].ToString();

                            // The href is attribute-encoded and the link text HTML-encoded, so
                            // titles with quotes or angle brackets render as text.
                            sitemap.Text += "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(title) + "</a>";
                        }
                        sitemap.Text += "</ul>";
                        return;
                    }
                }
                else
                {

                    // When no article has that id, the visitor is sent to the home page.
                    Response.Redirect("/index.aspx");
                    return;
                }
            }
            else if (MainmenuId != 0)
            {
                // The query itself swaps an empty minimenu for a fixed apology text, so a
                // zero-length description shows that text instead.
                string sql = string.Format("select [Menuname]  ,[Menusequence],case when LEN(minimenu)<1 then ' Sorry Currently We Have no Description for it' else minimenu end as minimenu from [mainmenu] where MainmenuId={0}", MainmenuId);
                DataTable menu = DAL.AccessHelper.ExecuteDataTable(sql);
                if (menu.Rows.Count > 0)
                {
                    // The menu description goes into ArticleContent as is, without encoding.
                    ArticleContent.Text = menu.Rows[0]["minimenu"].ToString();
                    this.Page.Title = menu.Rows[0]["Menuname"].ToString();
                    // Menu-related links come from articles tied to this MainmenuId with
                    // CategoryId 5, unlike the article path, which matches on category.
                    string relatedArticle = string.Format("select Title ,ArticleId from dbo.Article where MainmenuId={0} and CategoryId =5", MainmenuId);
                    DataTable tbrelated = DAL.AccessHelper.ExecuteDataTable(relatedArticle);
                    Control con = this.Master.FindControl("topmiddle");
                    Literal sitemap = (Literal)con.FindControl("SiteMapPath");
                    Label articleTitle = (Label)con.FindControl("ArticleTitle");
                    if (articleTitle != null)
                    {
                        articleTitle.Text = HttpUtility.HtmlEncode(menu.Rows[0]["Menuname"].ToString());
                    }
                    if (sitemap != null)
                    {

                        sitemap.Text += "</ul>";

                        foreach (DataRow dr in tbrelated.Rows)
                        {
                            string url = string.Format("/Detail/{0}/{1}.aspx", DAL.Common.GenerateURL(dr["Title"].ToString(), dr["ArticleId"].ToString()));
                            string title = dr["Title"].ToString();

                            sitemap.Text += "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(title) + "</a>";
                        }
                        sitemap.Text += "</ul>";
                        return;
                    }
                }
                else
                {
                    Response.Redirect("/index.aspx");
                    return;
                }
            }
            else
            {
                Response.Redirect("/index.aspx");
            }
        }
        #endregion


    }
}

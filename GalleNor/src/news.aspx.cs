/*
 * Displays one article selected by the numeric id in the query string and raises its click
 * counter. Page_Load validates the id with the inherited isNum and then calls getarticle.
 * getarticle reads the row, fills ArticleContent and the labels and literals found inside the
 * master's PictureContent1 control, and stores the current click count in ClickCount. UpClickCount
 * must run after getarticle, because it writes that stored value plus one back through
 * AccessHelper. Without an id, getarticle runs with GetId 0 and no counter is updated.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;

namespace GalleNor
{
    public partial class news : GetRequest
    {
        protected string articleListTitle;
        protected string CategoryList;
        /// <summary>
        /// Article id from the query string; it stays 0 when no id is given and is formatted into
        /// the SQL text by getarticle.
        /// </summary>
        protected int GetId;
        /// <summary>
        /// Click count read by getarticle; UpClickCount uses it as the base for the new value.
        /// </summary>
        protected int ClickCount;
        protected string dateTimeFormat = "yyyy-MM-dd";
        private TreeNode menuNode = new TreeNode();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                if (!Page.IsPostBack)
                {
                    GetId = 0;
                    articleListTitle = string.Empty;
                    if (Request.QueryString["id"] != null)
                    {
                        #region 有ID
                        clearContent();//清空变量，以免重用时有残留
                        string str = Request.QueryString["id"].ToString();
                        // A non-numeric id writes the text from Common.UserAlertMessage and ends
                        // the response, so neither the article nor the counter is touched.
                        if (!isNum(str))
                        {
                            //不允许注入
                            Response.Write(Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            //正常流程
                            GetId = int.Parse(str);
                            getarticle();//获取显示文章内容
                            UpClickCount(ClickCount, GetId);//更新点击率
                        }
                        #endregion
                    }
                    else
                    {
                        #region 非指定文章
                        getarticle();//获取显示文章内容
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void UpClickCount(int clickCount, int id)
        {
            // clickCount is a copy, so the increment changes only the value sent to the database
            // and not the field; a stored count of 41 is written back as 42 for the given id.
            clickCount++;
            string strUpSql = string.Format(RCommon.Sql_UpClickCount, clickCount, id);
            AccessHelper.ExecuteNonQuery(strUpSql, null);
        }

        //获取文章信息
        private void getarticle()
        {
            if (!string.IsNullOrEmpty(GetId.ToString()))
            {
                string artsql = string.Format(RCommon.SQL_GetArticleById, GetId);
                DataTable dt = AccessHelper.ExecuteDataTable(artsql);
                // With no matching row nothing on the page is set and ClickCount stays 0.
                if (dt.Rows.Count > 0)
                {
                    Page.Title = dt.Rows[0]["title"].ToString();//改变标题
                    ArticleContent.Text = dt.Rows[0]["content"].ToString();
                    // module_id selects the related articles and the module link and image below.
                    int m_id = int.Parse(dt.Rows[0]["module_id"].ToString());
                    //当前位置
                    Control pictureContent = Master.FindControl("PictureContent1");
                    // FindControl returns null for absent controls, so each block below runs only
                    // when its control exists inside PictureContent1.
                    Label mSiteMapPath = (Label)pictureContent.FindControl("SiteMapPath");
                    Label mModuleTitle = (Label)pictureContent.FindControl("ModuleTitle");
                    Label mListTitle = (Label)pictureContent.FindControl("ListTitle");
                    Literal mContent = (Literal)pictureContent.FindControl("Content");
                    Literal mModuleName = (Literal)pictureContent.FindControl("ModuleName") ;
                    Literal mModuleImg = (Literal)pictureContent.FindControl("ModuleImg");
                    if (mSiteMapPath != null)
                    {
                        mSiteMapPath.Text = string.Format("<a href=\"javascript:;\">当前位置：</a><a href=\"/default.aspx\" >首页</a> <a href='/list.aspx?mid=" + Common.GenerateURL(dt.Rows[0]["class_id"].ToString(), dt.Rows[0]["class_ename"].ToString()) + "'>" + dt.Rows[0]["name"] + "</a>");
                    }
                    if (mModuleTitle != null)
                    {
                        // Only the date part is shown, formatted as year-month-day; the time of
                        // day is dropped and the text starts with an opening bracket.
                        mModuleTitle.Text = "[ " + DateTime.Parse(dt.Rows[0]["add_time"].ToString()).ToString("yyyy-MM-dd");
                    }
                    if (mListTitle != null)
                    {
                        mListTitle.Text = "转播:" + dt.Rows[0]["clickcount"].ToString();
                        // ClickCount is set only here, so the value UpClickCount writes depends on
                        // the ListTitle label being present; without it the new count is computed
                        // from 0.
                        ClickCount = int.Parse(dt.Rows[0]["clickcount"].ToString());
                    }
                    //相关文章
                    if (mContent != null)
                    {
                        string upPage = string.Format(RCommon.Sql_GetUpPage, m_id);
                        DataTable dtup = AccessHelper.ExecuteDataTable(upPage);
                        // The list appears only for more than one row: three rows give three
                        // links, and a single row writes nothing.
                        if (dtup.Rows.Count > 1)
                        {
                            mContent.Text = "相关文章：";
                            mContent.Text += "<ul>";
                            foreach (DataRow row in dtup.Rows)
                            {
                                // Each link targets news.aspx with an id built by
                                // Common.GenerateURL from the row's id and e_name.
                                string url = string.Format("/news.aspx?id={0}.html", Common.GenerateURL(row["id"].ToString(), row["e_name"].ToString()));
                                string title = row["title"].ToString();
                                mContent.Text = mContent.Text + "<li><A href=\"" + url + "\">" + title + "</A></li>";
                            }
                            mContent.Text += "</ul>";
                        }
                    }
                    //标准页面参数
                    if (mModuleName != null) {
                        // The module lookup takes both the module id and the article id; its first
                        // row gives the link target and the name used as link text.
                        string downPage = string.Format(RCommon.Sql_GetModuleNameById, m_id, GetId);
                        DataTable dtdown = AccessHelper.ExecuteDataTable(downPage);
                        if (dtdown.Rows.Count > 0)
                        {
                            string downurl = string.Format("/list.aspx?mid={0}", Common.GenerateURL(dtdown.Rows[0]["id"].ToString(), dtdown.Rows[0]["e_name"].ToString()));
                            string imageUrl = dtdown.Rows[0]["name"].ToString();
                            mModuleName.Text = "<a class=\"typeObj\" href=\"" + downurl + "\">" + imageUrl + "</a>";
                        }
                    }
                    //标准页面参数
                    if (mModuleImg != null) {
                        // The same query runs again here so the image link is filled independently
                        // of ModuleName; image_name supplies the image source.
                        string downPage = string.Format(RCommon.Sql_GetModuleNameById, m_id, GetId);
                        DataTable dtdown = AccessHelper.ExecuteDataTable(downPage);
                        if (dtdown.Rows.Count > 0)
                        {
                            string downurl = string.Format("/list.aspx?mid={0}", Common.GenerateURL(dtdown.Rows[0]["id"].ToString(), dtdown.Rows[0]["e_name"].ToString()));
                            string imageUrl = dtdown.Rows[0]["image_name"].ToString();
                            mModuleImg.Text = "<a href=\"" + downurl + "\"><img src=\"" + imageUrl + "\" /></a>";
                        }
                    }

                }

            }
        }

        private void clearContent()
        {
            // Called before loading so ArticleContent starts empty, and it stays empty if no
            // article row is found.
            ArticleContent.Text = "";
        }
    }
}

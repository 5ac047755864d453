/*
 * Shows up to five recommended picture articles (KindTag 2), newest first, optionally limited to
 * the class given by the classId query string, and fills controls on the master page. Page_Load
 * validates classId, sets GetId and calls paperListBindData only on the first request.
 * paperListBindData builds one list item of markup per row and binds the items to dtlpicturelist.
 * It then looks up controls in the master's ContentPlaceHolder1. It sets an "进入" link to the
 * newest article and clears postName. It also fills a box with two recommended articles (KindTag
 * 0) from a randomly chosen child class of class 13.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.OleDb;
using DAL;

namespace GalleNor
{
    public class Picturelist : GetRequest
    {
        protected HtmlGenericControl ClassList; 
        protected Label SideMenuTitle;
        protected DataList dlist;
        protected Literal SiteMapPath;
        protected Panel LoginPanel;
        protected DataList dtlpicturelist;
        protected string articleListTitle;
        protected string CategoryList;

        /// <summary>
        /// Class filter for the picture query; 0 means no filter and is the value used when classId
        /// is absent.
        /// </summary>
        protected int GetId;
        protected int ClickCount;
        protected string dateTimeFormat;
        /// <summary>
        /// One Random per page instance, drawn from by returnRandom when picking the class for the
        /// side box.
        /// </summary>
        private Random _Random = new Random();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the first request binds data; postbacks skip the queries entirely.
                if (!this.IsPostBack)
                {
                    GetId = 0;
                    articleListTitle = string.Empty;
                    if (Request.QueryString["classId"] != null)
                    {
                        string tmpGetId = Request.QueryString["classId"].ToString();
                        // A non-numeric classId writes the alert markup and ends the response, so
                        // nothing is bound.
                        if (!isNum(tmpGetId))
                        {
                            Response.Write(Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            GetId = int.Parse(tmpGetId);
                            paperListBindData();
                        }
                    }
                    else
                    {
                        // Without classId, GetId stays 0 and the list spans every class.
                        paperListBindData();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns a value from 0 to count - 1, so it is always a valid index into a list of that
        /// size; for example, count 3 yields 0, 1 or 2.
        /// </summary>
        public int returnRandom(int count)
        {
            return _Random.Next(0, count);
        }
        void paperListBindData()
        {
            System.Collections.ArrayList arrarybinding = new System.Collections.ArrayList();
            // The ClassId condition and its parameter are added together, only when GetId is
            // nonzero: GetId 7 appends " and ClassId=@ClassId" and passes 7, while GetId 0 adds
            // nothing and passes null parameters.
            string sql = string.Format("select top(5) ArticleId,ClassId,ArticleTitle,ClickCount,AddTime,PictureUrl from T_ARTICLE Where IsLock = 0 and IsRecommend = 1 and IsDel = 0 and KindTag = 2{0} ORDER BY AddTime desc", GetId != 0 ? " and ClassId=@ClassId" : "");
            DataTable dt = AccessHelper.ExecuteDataSet(sql, GetId != 0 ? new OleDbParameter[] { new OleDbParameter("@ClassId", GetId) } : null).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The title attribute has "</font>" tags stripped, but the visible span keeps
                    // the title as stored; each row is wrapped in a BindingObject for the
                    // DataList.
                    string nodehtml = "<li><a href=\"" + Common.GenerateURL(dr["ClassId"].ToString(), dr["ArticleId"].ToString()) + "\" target=\"_blank\" title=\"" + dr["ArticleTitle"].ToString().Replace("</font>", "") + "\"><img src=\"" + dr["PictureUrl"].ToString() + "\" /><span class='kb_span'>" + dr["ArticleTitle"].ToString() + "</span></a></li>";
                    arrarybinding.Add(new BindingObject(nodehtml));
                }
                dtlpicturelist.DataSource = arrarybinding;
                dtlpicturelist.DataBind();
                // Missing controls come back null, and each one is only written after its own null
                // check.
                Control placeHolder = base.Master.FindControl("ContentPlaceHolder1");
                Label siteMapPath = (Label)placeHolder.FindControl("SiteMapPath");
                Label postName = (Label)placeHolder.FindControl("postName");
                Literal classList = (Literal)placeHolder.FindControl("ClassList");
                if (siteMapPath != null)
                {
                    // Row 0 is the most recent article because the query sorts by AddTime
                    // descending.
                    siteMapPath.Text = string.Format("&nbsp;<a class=\"pn\" target=\"_blank\" href=\"" + Common.GenerateURL(dt.Rows[0]["ClassId"].ToString(), dt.Rows[0]["ArticleId"].ToString()) + "\">进入</a>");
                }
                if (postName != null)
                {
                    postName.Text = "";
                }
                if (classList != null)
                {
                    // Collects the enabled, undeleted children of class 13 in OrderFlag order, as
                    // candidates for the random pick.
                    List<int> classIds = new List<int>();
                    string cchtml = string.Format("select ClassId from T_CLASS where ParentClassId=13 and IsDel=0 and IsLock=0 order by OrderFlag");
                    DataTable ccdt = AccessHelper.ExecuteDataTable(cchtml);
                    if (ccdt.Rows.Count > 0)
                    {
                        foreach (DataRow drr in ccdt.Rows)
                        {
                            int classid = int.Parse(drr["ClassId"].ToString());
                            classIds.Add(classid);
                        }
                    }
                    // Needs at least one child class; for example, with 4 ids, returnRandom(4)
                    // yields an index from 0 to 3. With none, the indexing throws and Page_Load's
                    // catch ends the binding.
                    int randomClassId = classIds[returnRandom(classIds.Count)];
                    string comhtmcl = string.Format("select top(2) ArticleId,ClassId,ArticleTitle from T_ARTICLE Where IsLock = 0 and IsRecommend = 1 and IsDel = 0 and KindTag = 0 and ClassId=" + randomClassId + " ORDER BY AddTime desc");
                    DataTable combdt = AccessHelper.ExecuteDataTable(comhtmcl);
                    // The box is only written when two articles come back; with zero or one,
                    // classList keeps its existing text.
                    if (combdt.Rows.Count > 1)
                    {
                        classList.Text = "<div class=\"so_main\">";
                        classList.Text += "<span class=\"so_title\"></span>";
                        foreach (DataRow drt in combdt.Rows)
                        {
                            string url = Common.GenerateURL(drt["ClassId"].ToString(), drt["ArticleId"].ToString());
                            string comBTitle = drt["ArticleTitle"].ToString();
                            classList.Text += "<a href=\"" + url + "\" target=\"_blank\" onmouseover=\"this.style.color='red'\" onmouseout=\"this.style.color='#838688'\">" + comBTitle + "</a>";
                        }
                        classList.Text += "</div>";
                    }
                }
            }
        }
    }
}

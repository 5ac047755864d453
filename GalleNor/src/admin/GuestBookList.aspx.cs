/*
 * Admin list of guestbook entries, with paging, a text search, an audit-state filter, and bulk
 * delete and audit actions. Page_Load lets in only users who pass CheckCookies and calls init on
 * the first load; each action handler changes data and then calls init to rebind. init builds a
 * where clause from the search text in strjobname and the discarded query value, gives it to
 * PageControl1 to fetch one page of rows, and binds those rows to grdJob. Session["wherestr"]
 * keeps the clause so later pages reuse the same filter, and SelectTitle marks the current filter
 * tab.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;

using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DAL;


namespace GalleNor.admin
{
    public partial class GuestBookList : GetRequest
    {
        /// <summary>
        /// Search clause added by btnSelect_Click. The page object is rebuilt on each request, so
        /// this starts empty and holds at most one like clause.
        /// </summary>
        string strjobname = "";
        DataTable DT = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every exception is swallowed and the page renders as it stands, including errors
            // from init such as a non-numeric pageindex. The runtime rethrows the abort raised by
            // the login redirect after the catch, so the redirect still ends the request.
            try
            {
                if (!CheckCookies())
                {
                    Response.Redirect("login.aspx");
                }
                else
                {
                    if (!IsPostBack)
                    {
                        init();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void init()
        {
            btnDelete.Attributes.Add("onclick", "return confirm('Are you sure to delete these records ?');");

            string strwhere = strjobname;
            // discarded=1 in the URL lists rows stored with discarded 0, the value that
            // ButEigible_Click writes, and discarded=0 lists the other rows. Any other value adds
            // no clause and shows every row.
            if (CheckQueryStringisInt("discarded"))
            {
                if (Request.QueryString["discarded"] == "1")
                {
                    strwhere += " and discarded=0";
                }
                else if (Request.QueryString["discarded"] == "0")
                {
                    strwhere += " and discarded<>0";
                }
            }
            string strurl = Request.RawUrl;
            // Cuts the raw URL at its first "id" and appends "id=", so
            // "/admin/GuestBookList.aspx?id=2" becomes "/admin/GuestBookList.aspx?id=" for
            // PageControl1.
            strurl = (strurl.IndexOf("id") >= 0 ? strurl.Substring(0, strurl.IndexOf("id")) : strurl) + "id=";

            PageControl1.Strurl = strurl;
            PageControl1.Table = "seltavik_guestbook";
            PageControl1.FldName = "*";
            PageControl1.StrGetFields = "*";
            PageControl1.PageSize = 15;
            PageControl1.Orderby = "  ";
            PageControl1.TableId = "id";
            // A pageindex in the URL marks a paging request. A filter saved in Session replaces
            // the one just built, so moving between pages keeps the first page's filter.
            if (Request.QueryString["pageindex"] != "" && Request.QueryString["pageindex"] != null)
            {
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["pageindex"].ToString());
                if (Session["wherestr"] != null)
                {
                    strwhere = Session["wherestr"].ToString();

                }
                PageControl1.Where = strwhere;
                DataTable dicDT = PageControl1.BindViewDesc();

                // With no rows, the grid is bound and the table released here, and the shared
                // steps below then bind, release and highlight again.
                if (dicDT.DefaultView.Count == 0)
                {
                    grdJob.DataSource = dicDT.DefaultView;
                    grdJob.DataBind();
                    dicDT.Clear();
                    dicDT.Dispose();
                    SelectTitle();
                }
                else
                {
                    grdJob.DataSource = dicDT.DefaultView;
                }
                grdJob.DataBind();
                dicDT.Clear();
                dicDT.Dispose();
                SelectTitle();

            }
            else
            {
                // The first page stores its clause in Session so later pages can reuse it.
                PageControl1.Pageindex = 1;
                PageControl1.Where = strwhere;
                Session["wherestr"] = strwhere;
                DataTable dt = PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    grdJob.DataSource = dt.DefaultView;
                    grdJob.DataBind();
                    dt.Clear();
                    dt.Dispose();
                    SelectTitle();
                }
                else
                {
                    grdJob.DataSource = dt.DefaultView;
                }
                grdJob.DataBind();
                dt.Clear();
                dt.Dispose();
                SelectTitle();

            }

        }
        /// <summary>
        /// Empty input gives empty output. Other text is parsed by Convert.ToDateTime in the
        /// current culture and returned as a short date string, and text that cannot be parsed
        /// throws.
        /// </summary>
        public string GetShortDate(string dateStr)
        {
            return dateStr != string.Empty ? Convert.ToDateTime(dateStr).ToShortDateString() : string.Empty;
        }

        /// <summary>
        /// 传入true or False,转换为是否字符串
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public string turncn(object tmp)
        {
            string _duty = "未设置";
            // tmp must print as True or False for bool.Parse. True shows 否 (no) and false shows 是
            // (yes), both in red, so the starting value 未设置 is never returned.
            if (bool.Parse(tmp.ToString()) == true)
                _duty = "<font color=red>否</font>";
            else
                _duty = "<font color=red>是</font>";

            return _duty;
        }
     
        /// <summary>
        /// Highlight the current filter tab
        /// </summary>
        private void SelectTitle()
        {
            // Tab mapping: discarded 1 or no value highlights Label5, 0 highlights Label1, and
            // anything else highlights Label2, which matches the filter that init applies.
            if (Request.QueryString["discarded"] != null)
            {
                if (Request.QueryString["discarded"] == "1")
                {
                    Label5.Attributes.Add("class", "h-current");
                }
                else if (Request.QueryString["discarded"] == "0")
                {
                    Label1.Attributes.Add("class", "h-current");
                }
                else
                {
                    Label2.Attributes.Add("class", "h-current");
                }
            }
            else
            {
                Label5.Attributes.Add("class", "h-current");
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdJob_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // DataKeys gives the row's id, and init rebinds the grid after the delete.
            int jobId = Convert.ToInt32(grdJob.DataKeys[e.RowIndex].Value);
            AdminUser.DeleteBytable("seltavik_guestbook", jobId);
            init();
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            CheckBox checkBox;
            // Each checked row is deleted by its own call, and then the grid is rebound once.
            for (int i = 0; i < grdJob.Rows.Count; i++)
            {
                checkBox = grdJob.Rows[i].FindControl("BoxSelected") as CheckBox;
                if (checkBox.Checked)
                {
                    int userguestbookID = int.Parse(grdJob.DataKeys[i].Value.ToString());
                    AdminUser.DeleteBytable("seltavik_guestbook", userguestbookID);
                }
            }
            init();
        }
        #region audit
        /// <summary>
        /// set as audited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButEigible_Click(object sender, EventArgs e)
        {
            string JobId = "";
            for (int i = 0; i <= grdJob.Rows.Count - 1; i++)
            {
                CheckBox checkBox = (CheckBox)grdJob.Rows[i].FindControl("BoxSelected");
                if (checkBox.Checked)
                {
                    // Ids are collected with a leading comma. Checking the rows with ids 4 and 7
                    // gives ",4,7", which Substring(1) turns into "4,7" for the in list.
                    // Convert.ToInt32 keeps only numbers in the SQL.
                    JobId += "," + Convert.ToInt32(grdJob.DataKeys[i].Value);
                }
            }
            // With nothing checked, no update runs and the grid is only rebound.
            if (JobId.Length > 0)
            {
                string strsql = string.Format("update seltavik_guestbook set discarded=0 where id in (" + JobId.Substring(1) + ")");
                AccessHelper.ExecuteNonQuery(strsql, null);
            }
            init();
        }

        /// <summary>
        /// set as unaudited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButDisqualification_Click(object sender, EventArgs e)
        {
            string JobId = "";
            for (int i = 0; i <= grdJob.Rows.Count - 1; i++)
            {
                CheckBox checkBox = (CheckBox)grdJob.Rows[i].FindControl("BoxSelected");
                if (checkBox.Checked)
                {
                    JobId += "," + Convert.ToInt32(grdJob.DataKeys[i].Value);
                }
            }
            if (JobId.Length > 0)
            {
                // Uses the same id list as ButEigible_Click but sets discarded to 1, and runs it
                // through ExecuteDataTable.
                string strsql = string.Format("update seltavik_guestbook set discarded=1 where id in (" + JobId.Substring(1) + ")");
                AccessHelper.ExecuteDataTable(strsql);
            }
            init();
        }

        #endregion

        /// <summary>
        /// RowDataBound event (highlight the row under the mouse)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdJob_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get the handlers. Mouseover keeps the old background in the
            // page-global BeginColor, and mouseout puts it back.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "BeginColor=this.style.backgroundColor;this.style.backgroundColor='#CCCCCC';this.style.cursor='hand';");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=BeginColor;");
            }
        }
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            string strpostion = txtpostion.Text.Trim();
            if (!string.IsNullOrEmpty(strpostion))
            {
                // The trimmed text goes through Filter before it enters the like pattern, and
                // empty text adds nothing.
                strjobname += " and job like '%" + Filter(strpostion) + "%' ";
            }
            // Saved so that paging requests, which read the clause from Session, keep the search.
            // If the URL has no pageindex, init then stores its own clause again with the
            // discarded part added.
            Session["wherestr"] = strjobname;
            init();

        }


    }
}

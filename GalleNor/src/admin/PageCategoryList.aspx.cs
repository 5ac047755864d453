/*
 * Admin page for the subtype_List table of page categories. A GridView shows them twelve per page
 * through PageControl1, keyed on PublishTime, with inline editing, single and bulk deletion, and
 * per-row commands that create or hide a matching Menu entry. CheckCookies gates every load, with
 * a redirect to login.aspx when it fails. Deleting a category also removes its Menu rows through
 * DeleteByTypeID. Handlers that change data or the edit row call BindList afterwards so the grid
 * reflects the new state.
 */
using System;
using System.Data;
namespace GalleNor.admin
{
    public partial class PageCategoryList : DAL.GetRequest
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
            // If the user cancels, confirm returns false and the browser does not post btnDelete
            // back. The attribute is added again on every bind.
            btnDelete.Attributes.Add("onclick", "return confirm('确定要删除吗？');");
            string strurl = Request.RawUrl;
            // Removes the query string and appends "?" to form the base URL for
            // PageControl1.Strurl.
            strurl = (strurl.IndexOf("?") >= 0 ? strurl.Substring(0, strurl.IndexOf("?")) : strurl) + "?";
            string strWhere = "";
            #region 分页
            PageControl1.Strurl = strurl;
            PageControl1.FldName = "PublishTime";
            PageControl1.Table = "subtype_List";
            PageControl1.StrGetFields = "*";
            PageControl1.PageSize = 12;
            #endregion
            // When a Pageindex is present, the filter saved in Session["Where"] is reused.
            // Otherwise page 1 is shown and that key is reset to empty. NoticeList reads and
            // writes the same key.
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
                DataTable dt = PageControl1.BindViewDesc();
                // An empty result shows the message and returns before the grid is rebound.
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
                gvConsultativeType.DataSource = dt.DefaultView;
                gvConsultativeType.DataBind();
            }
            else
            {
                PageControl1.Where = strWhere;
                PageControl1.Pageindex = 1;
                Session["Where"] = strWhere;
                DataTable dt = PageControl1.BindViewDesc();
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
                gvConsultativeType.DataSource = dt.DefaultView;
                gvConsultativeType.DataBind();
            }
        }
        /// <summary>
        /// Removes the category row, then the Menu rows tied to the same subtype id, both read from
        /// this row's DataKeys.
        /// </summary>
        protected void gvConsultativeType_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            int id = int.Parse(gvConsultativeType.DataKeys[e.RowIndex]["subType_id"].ToString());
            DAL.AdminUser.DeleteBytable("subtype_List", id);
            string subtype_id = gvConsultativeType.DataKeys[e.RowIndex]["subtype_id"].ToString();
            DAL.AdminUser.DeleteByTypeID("Menu", subtype_id);
            BindList();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the name is checked here; txtSequence is passed on as text.
                if (txtName.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "错误信息", "类型名称不能为空", "", "null();");
                    return;
                }
                if (DAL.AdminUser.AddPageType(Filter(txtName.Text), Filter(txtSequence.Text)))
                {
                    txtName.Text = "";
                    BindList();
                    jsAutoMsg("操作成功", "parent.GetPage('sub_i4_6','top0','2','确认');");
                    return;
                }
            }
            catch (Exception)
            {
                txtName.Text = "";
                jsAutoMsg("操作失败", "parent.GetPage('sub_i4_6','top0','2','确认');");
            }
        }
        protected void gvConsultativeType_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
        {
            // Setting EditIndex has no visible effect until the grid is rebound, so BindList
            // follows.
            gvConsultativeType.EditIndex = e.NewEditIndex;
            BindList();
        }
        protected void gvConsultativeType_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
        {
            // The id is the row's first DataKeys value. The edit row's TxtName and txttaxis boxes
            // supply the new values, and Convert.ToInt32 throws on non-numeric sequence text.
            int ID = int.Parse(gvConsultativeType.DataKeys[e.RowIndex].Value.ToString());
            string strName = ((System.Web.UI.WebControls.TextBox)(gvConsultativeType.Rows[e.RowIndex].FindControl("TxtName"))).Text;
            int Sequence = Convert.ToInt32(((System.Web.UI.WebControls.TextBox)(gvConsultativeType.Rows[e.RowIndex].FindControl("txttaxis"))).Text);
            // The columns form a pipe-separated list that lines up with the values that follow:
            // subtype_name receives strName, and Sequence receives the number as text.
            DAL.AdminUser.UpdateTable(ID, "subtype_List", "subtype_name|Sequence", strName, Sequence.ToString());
            // -1 leaves edit mode, so the rebind shows every row read-only.
            gvConsultativeType.EditIndex = -1;
            BindList();
        }
        protected void gvConsultativeType_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
        {
            gvConsultativeType.EditIndex = -1;
            BindList();
        }
        protected void lbtnBank_Click(object sender, EventArgs e)
        {
            Response.Redirect("top.html");
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string Ids = "";
                // Each checked row is deleted at once, and its key is appended to Ids. For
                // example, keys 4 and 9 build "4,9,", which is trimmed to "4,9" and passed as one
                // string to DeleteByTypeID to remove the related Menu rows.
                for (int i = 0; i <= gvConsultativeType.Rows.Count - 1; i++)
                {
                    System.Web.UI.WebControls.CheckBox checkbox = ((System.Web.UI.WebControls.CheckBox)(gvConsultativeType.Rows[i].FindControl("Check")));
                    if (checkbox.Checked)
                    {
                        int ID = Convert.ToInt32(gvConsultativeType.DataKeys[i].Value);
                        Ids += gvConsultativeType.DataKeys[i].Value.ToString() + ",";
                        DAL.AdminUser.DeleteBytable("subtype_List", ID);
                    }
                }
                Ids = Ids.TrimEnd(',');
                DAL.AdminUser.DeleteByTypeID("Menu", Ids);
                BindList();
            }
            catch (Exception) { }
            // Exceptions in the loop are swallowed. This BindList still runs, so the grid shows
            // whichever rows were deleted before a failure.
            BindList();
        }
        /// <summary>
        /// Returns true for any string other than exactly "0", including an empty one; a null
        /// argument throws.
        /// </summary>
        public bool IsCount(string time)
        {
            if (!time.Equals("0"))
            {
                return true;
            }
            return false;
        }
        protected void gvConsultativeType_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // The first column of the bound row is treated as a type id. When isNum accepts it and
            // NewslType has rows with that Type_id, the row's LinkButton2 is disabled.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow && isNum(((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].ToString()))
            {
                string strSql = String.Format("SELECT * FROM NewslType WHERE Type_id={0}", int.Parse(((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].ToString()));
                DataTable dt = DAL.AccessHelper.ExecuteDataTable(strSql);
                if (dt.Rows.Count > 0)
                {
                    System.Web.UI.WebControls.LinkButton lkbtnDelete = (System.Web.UI.WebControls.LinkButton)e.Row.FindControl("LinkButton2");
                    if (lkbtnDelete != null)
                    {
                        lkbtnDelete.Enabled = false;
                    }
                }
            }
            // The mouseover script saves the current background in currentcolor so that onmouseout
            // can restore it.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#f1f4f8';this.style.cursor='hand';");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
            }
        }
        /// <summary>
        /// Checks only the first Menu row for this subtype. MenuType 1 yields the text "已加菜单", any
        /// other MenuType yields a link that calls editMenu(ID), and no Menu row yields an empty
        /// string.
        /// </summary>
        public string GetMenuType(string ID)
        {
            string sout = "";
            string sql = String.Format("select * from Menu where subtype_id={0}", ID);
            DataTable dt = DAL.AccessHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0]["MenuType"].ToString()) == 1)
                {
                    sout += "已加菜单";
                }
                else
                {
                    sout += "<a href=\"#\" onclick=\"editMenu(" + ID + ")\"><font color=blue>加菜单</font></a>";
                }
            }
            return sout;
        }
        protected void gvConsultativeType_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // An empty CommandArgument skips everything, including the rebind.
            if (!string.IsNullOrEmpty(e.CommandArgument.ToString()))
            {
                int tid = int.Parse(e.CommandArgument.ToString());
                DAL.AdminUser user = new DAL.AdminUser();
                ViewState["subtype_id"] = tid;
                //加菜单
                DataTable dt = user.GetTableByID("subtype_List", tid);
                // The largest Menu Sequence is read before the command name is checked. The menu
                // branch adds 1 to it, so a current maximum of 7 gives the new item 8.
                DataTable dtmaxSeq = user.GetTableMaxSequence("Menu", "Sequence");
                int MaxSequence = int.Parse(dtmaxSeq.Rows[0][0].ToString());
                if (e.CommandName == "menu")
                {
                    MaxSequence++;
                    // Single quotes in the name are doubled so it stays a valid SQL literal. An
                    // existing Menu row with the same name stops creation with a message.
                    string strcheck = String.Format("select * from Menu where Menuname='{0}'", dt.Rows[0]["subtype_name"].ToString().Replace("'", "''"));
                    DataTable dtcheck = DAL.AccessHelper.ExecuteDataTable(strcheck);
                    if (dtcheck.Rows.Count > 0)
                    {
                        jsLayMsg(350, 200, "提示信息", "已存在菜单！", "", "null()");
                        return;
                    }
                    // The link puts GenerateURL's result for the subtype id and name into the tid
                    // parameter. CreateMenu then receives the name, the link, the new sequence, 1
                    // and the subtype id.
                    string Link = String.Format("WebArtMList.aspx?tid={0}", DAL.Common.GenerateURL(dt.Rows[0]["subtype_id"].ToString(), dt.Rows[0]["subtype_name"].ToString()));
                    DAL.AdminUser.CreateMenu(dt.Rows[0]["subtype_name"].ToString(), Link, MaxSequence, 1, tid);
                }
                //删除菜单       
                else if (e.CommandName == "del")
                {
                    // del keeps the Menu row and sets its MenuType to 0, which GetMenuType then
                    // shows as an add-menu link again.
                    string sql = String.Format("update Menu set MenuType=0 where subtype_id={0}", tid);
                    DAL.AccessHelper.ExecuteNonQuery(sql);
                }
                BindList();
            }
        }
    }
}

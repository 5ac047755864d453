/*
 * Admin page for the news categories held in the NewsType table; it redirects to the login page
 * when CheckCookies returns false. It lists categories twelve per page through PageControl, in
 * ascending sequence order. DataBind configures the control, takes the page number from the query
 * string and the filter from the session, and binds the returned rows to the grid. Row editing,
 * updating, cancelling and both delete handlers end by calling DataBind again, and so does a
 * successful save. A category is deleted only when no News row has its TypeID, and an update is
 * refused when another category already holds the chosen form type.
 */
using System;
using System.Web;
using System.Data;
using DAL;
using BLL;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GalleNor.admin
{
    public class NewsCategoryList : GetRequest
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Panel plConsultativeType;
        protected TextBox txtName;
        protected TextBox txtSequence;
        protected Button btnSave;
        protected Button btnCancel;
        protected LinkButton Lbtn_Add;
        protected GridView gvConsultativeType;
        protected PageControl PageControl1;
        protected Button btnDelete;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading stops with a redirect before any data is read. The grid is bound here only
            // on the first request, because postbacks rebind from their own handlers.
            if (CheckCookies() == false) { Response.Redirect("/admin/login.aspx"); return; }
            if (!IsPostBack)
            {                                      
                DataBind();
             }
        }

        //数据绑定
        private void DataBind()
        {
             btnDelete.Attributes.Add("onclick", "return confirm('确定要删除选中的数据吗?');");

            // Keeps only the path and adds ?, so /admin/NewsCategoryList.aspx?page=3 becomes
            // /admin/NewsCategoryList.aspx?, to which PageControl appends page=N.
            string curl = Request.RawUrl.ToString();
            int queryIndex = curl.IndexOf("?");
            curl = (queryIndex >= 0 ? curl.Substring(0, queryIndex) : curl) + "?";

            string str = "";            
            this.PageControl1.Strurl = curl;
            this.PageControl1.FldName = "ID";
            this.PageControl1.Table = "NewsType";
            this.PageControl1.StrGetFields = "ID,Name,Sequence";
            // Twelve rows per page, ordered by sequence ascending and keyed on ID. The filter
            // stays empty unless the branch below takes it from the session.
            this.PageControl1.PageSize = 12;
            this.PageControl1.Orderby = "sequence asc";
            this.PageControl1.TableId = "ID";

            // A page number in the query string is checked with isNum first; when that check
            // fails, a message is written and Response.End stops the request before
            // Convert.ToInt32 runs.
            if (Request.QueryString["page"] != null && Request.QueryString["page"].ToString() != "")
            {

                if (!isNum(Request.QueryString["page"].ToString()))
                {
                    Response.Write(DAL.Common.UserAlertMessage());
                    Response.End();
                }
                this.PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["page"].ToString());
                // Later pages reuse the filter that the first load stored in the sqlWhere session
                // entry, so the filter stays the same across page links.
                if (this.Session["sqlWhere"] != null)
                {
                    str = this.Session["sqlWhere"].ToString();
                }
                this.PageControl1.Where = str;
                DataTable dt = this.PageControl1.BindViewDesc();

                // An empty result shows the message and returns without rebinding, so the grid
                // keeps whatever it showed before.
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "未查询到相关数据！";
                    return;
                }
                lblMessage.Visible = false;
                gvConsultativeType.DataSource = dt.DefaultView;
                gvConsultativeType.DataBind();
            }
            else
            {
                // The first load starts at page 1 and stores the empty filter in the session for
                // later page links.
                this.PageControl1.Where = str;
                this.PageControl1.Pageindex = 1;
                //-----没有就进行存储
                this.Session["sqlWhere"] = str;
                DataTable dt = this.PageControl1.BindViewDesc();
                if (dt.DefaultView.Count == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "未查询到相关数据！";
                    return;
                }
                lblMessage.Visible = false;
                gvConsultativeType.DataSource = dt.DefaultView;
                gvConsultativeType.DataBind();
            }
        }

        //进行删除操作
        protected void gvConsultativeType_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The category is found from the row's ID data key and removed only when no News row
            // references it. Otherwise a warning layer is shown and nothing is deleted, and in
            // both cases the grid is rebound.
            int id = int.Parse(gvConsultativeType.DataKeys[e.RowIndex]["ID"].ToString());
            string strsql = string.Format("select count(ID) as NUM from News where TypeID={0}", id);
              int articleCount = int.Parse(DAL.AccessHelper.ExecuteDataTable(strsql).Rows[0]["NUM"].ToString());
            if (articleCount > 0)
            {
                jsLayMsg(350, 200, "您必须先请删除该“类别”下的文章才可以进行删除！", "警告", "/admin/ContentManagement/ContentClassDel.aspx?ItemsID=", "");
            }
            else
            {
                // Deleting the category also removes the Content rows for that type, with the ID
                // passed as a string.
                DAL.AdminUser.DeleteBytable("NewsType", id);
                string ids = gvConsultativeType.DataKeys[e.RowIndex]["ID"].ToString();
                DAL.AdminUser.DeleteByTypeID("Content", ids); 
            }
            DataBind();
        }


        /// <summary>
        ///  公司系统的地址
        /// </summary>
        /// <param name="formtype"></param>
        /// <returns></returns>
        public string GetNewType(string formtype)
        {
            // Maps a form type name to a list URL ending in ?page=. The three names differ, so at
            // most one branch adds to the string, and any other value returns an empty string; a
            // null argument throws on Equals.
            string str = "";
            if (formtype.Equals("admin"))
            {
                str += "/admin/ContentManagement/NewsCategoryList.aspx?page=";
            }

            if (formtype.Equals("admin_content"))
            {
                str += "/admin/SysteManage/NewsCategoryList.aspx?page=";
            }

            if (formtype.Equals("admin_product"))
            {
                str += "/admin/MainContentDZ/ContentClassList.aspx?page=";
            }
            return str;
        }

        protected void ddlform_SelectedIndexChanged(object sender, EventArgs e)
        {
            string url = string.Empty;

            if (((DropDownList)sender).SelectedValue == "1")
            {//信息文章
                return;
            }
            else if (((DropDownList)sender).SelectedValue == "3")
            {//信息产品
                return;
            }
            else if (((DropDownList)sender).SelectedValue == "9")
            {//全部
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the add panel that Lbtn_Add_Click shows.
            this.plConsultativeType.Visible = false;
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty name shows a warning and nothing is saved; a name made only of spaces
                // is not empty and passes this check.
                if (txtName.Text == string.Empty)
                {
                    jsLayMsg(350, 200, "“请填写类型名称”", "警告", "", "");
                    return;
                }

                // The name and sequence pass through Filter before AddNewsType. Only a true result
                // clears the name, rebinds the grid and shows the success message, while false
                // leaves the form as it was.
                if (DAL.AdminUser.AddNewsType(Filter(txtName.Text), Filter(txtSequence.Text)))
                {
                    txtName.Text = "";
                    DataBind();
                    txtName.Text = "";
                    
                    jsAutoMsg("保存成功", "");
                }
            }
            catch (Exception ex)
            {
                // Any exception during the save clears the name box and shows the failure message
                // instead of being passed on.
                txtName.Text = "";
                jsAutoMsg("保存失败请联系管理员", "error");

            }
        }

        protected void Lbtn_Add_Click(object sender, EventArgs e)
        {
            this.plConsultativeType.Visible = true;
        }

        #region  删除布告栏分类
        protected void gvConsultativeType_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex and then rebinding is what puts that row into its edit template.
            gvConsultativeType.EditIndex = e.NewEditIndex;
            DataBind();
        }

        protected void gvConsultativeType_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Reads the row's first data key, then the edited name, form type and sequence from
            // the row's template controls. int.Parse and Convert.ToInt32 throw on form type or
            // sequence text that is not a number.
            int id = int.Parse(gvConsultativeType.DataKeys[e.RowIndex].Value.ToString());
            string typeName = ((TextBox)gvConsultativeType.Rows[e.RowIndex].FindControl("txtNameEdit")).Text;
            // Doubling single quotes keeps a name such as O'Neil inside the SQL string literal, as
            // O''Neil.
            typeName = typeName.Replace("'", "''");
            int formtype = int.Parse(((DropDownList)gvConsultativeType.Rows[e.RowIndex].FindControl("ddlformtype1edit")).SelectedValue);
            int sequence = System.Convert.ToInt32(((TextBox)gvConsultativeType.Rows[e.RowIndex].FindControl("txtSequenceEdit")).Text);

            // Finds other categories, excluding this id, that already have the chosen form type.
            string sql = string.Format("select name from NewsType where formtype='{0}' and id<>{1}",formtype,id);

            // If another category already uses this form type, the update is written only when the
            // chosen form type is 0. Otherwise the user is warned and nothing is saved. When no
            // category uses the value, it is saved directly.
            if (DAL.AccessHelper.ExecuteDataTable(sql).Rows.Count > 0)//存在相同的类型:如果输入相同的类型，则提交置为0
            {
                if (formtype == 0)
                {
                    string str = "update NewsType set name='{0}',sequence={1},formtype={2} where id={3}";
                    DAL.AccessHelper.ExecuteNonQuery(string.Format(str, typeName, sequence, formtype, id));
                }
                else
                {
                   this.jsLayMsg(350, 200, "只有一个类型可以为首页类型！", "警告", "", "error");

                }
            }
            else
            {
                string str = "update NewsType set name='{0}',sequence={1},formtype={2} where id={3}";
                DAL.AccessHelper.ExecuteNonQuery(string.Format(str, typeName, sequence, formtype, id));
            }

            // Edit mode ends and the grid rebinds even when the update was refused, so the unsaved
            // edits disappear from the row.
            gvConsultativeType.EditIndex = -1;
            DataBind();
        }

        protected void gvConsultativeType_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 means no row is in edit mode, so the row returns to display
            // without saving.
            gvConsultativeType.EditIndex = -1;
            DataBind();
        }

        protected void lbtnBank_Click(object sender, EventArgs e)
        {
          Response.Redirect("/admin");
        }
        #endregion

        #region "批量任务删除"
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = "";
                // Walks only the rows of the current grid page. Each checked row is tested against
                // News and deleted at once if unused, so one bulk action can delete some rows and
                // warn about others, with one message per blocked row.
                for (int i = 0; i <= gvConsultativeType.Rows.Count - 1; i++)
                {
                    CheckBox ch = (CheckBox)gvConsultativeType.Rows[i].FindControl("cbxSelect");
                    if (ch.Checked == true)
                    {
                        int Id = Convert.ToInt32(gvConsultativeType.DataKeys[i].Value);

                        string strsql = string.Format("select count(ID) as NUM from News where TypeID={0}", Id);
                 int articleCount = int.Parse(DAL.AccessHelper.ExecuteDataTable(strsql).Rows[0]["NUM"].ToString());
                        if (articleCount > 0)
                        {
                            jsAutoMsg("您必须先请删除该“类别”下的文章才可以进行删除！", "警告");
                        }
                        else
                        {
                            DAL.AdminUser.DeleteBytable("NewsType", Id);
                            // Collects the deleted IDs with a trailing comma: deleting 3 and 7
                            // builds 3,7, which TrimEnd then turns into 3,7 without the final
                            // comma.
                            ids = ids + gvConsultativeType.DataKeys[i].Value.ToString() + ",";
                        }
                   }
                }
                string curtIds = ids.TrimEnd(',');
                // Content rows are deleted for the comma-separated list of the IDs whose category
                // row was deleted. With none deleted the list is empty.
                DAL.AdminUser.DeleteByTypeID("Content", curtIds);
                DataBind();
             }
            catch (Exception ex)
            {
            }
            // Runs whether or not an exception was caught, so rows deleted before a failure no
            // longer show in the grid.
            DataBind();
        }     
        #endregion

        public bool IsCount(string time)
        {
            // Returns true for any text except exactly "0", an empty string included; a null
            // argument throws.
            if (!time.Equals("0"))
            {
                return true;
            }
            return false;
        }

        #region gvConsultativeType_RowDataBound
        protected void gvConsultativeType_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //鼠标经过时，行背景色变 
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows get the hover handlers, and header and footer rows are left
                // alone. The client script colorBgChange receives the row index with #FFFFE0 on
                // mouse over and an empty colour on mouse out.
                e.Row.Attributes.Add("onmouseover", "colorBgChange(this.rowIndex,'#FFFFE0')");
                e.Row.Attributes.Add("onmouseout", "colorBgChange(this.rowIndex,'')"); //鼠标移开时，背景色为空 
            }
        } 
        #endregion
    }
}

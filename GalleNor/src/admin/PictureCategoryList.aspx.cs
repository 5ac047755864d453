/*
 * Lists, adds, edits and deletes picture categories stored in HYJCTYPE. BindGrid configures
 * PageControl1 with table, fields, order and page size. It takes the page number from the
 * "currIndex" query string and the filter from Session["WHERE"], then binds gvConsultativeType or
 * shows "暂无记录！". The save button and each grid event first change the data or EditIndex and then
 * call BindGrid, so the grid shows the result. Both delete paths refuse a category that still has
 * children and remove the pictures of each category they delete.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;

namespace GalleNor.admin
{
    public partial class PictureCategoryList : GetRequest
    {
        /// <summary>
        /// 加载处
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without the login cookie the visitor is redirected before any grid binding or event
            // handling.
            if (!CheckCookies())
            {//判断是否是通过后台登录进入
                Response.Redirect("/admin/login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定GridView
        /// </summary>
        private void BindGrid()
        {
            this.btnDelete.Attributes.Add("OnClientClick", "javascript:return select()");//批量删除
            // RawUrl holds both the path and the query string, so any other query parameters stay
            // in the pager URL.
            string strURL = this.Request.RawUrl;
            // Keeps everything before "&currIndex" (the whole raw URL when it has none) and
            // appends the page-index parameter, so the pager can add the page number.
            strURL = (strURL.IndexOf("&currIndex") >= 0 ? strURL.Substring(0, strURL.IndexOf("&currIndex")) : strURL) + "'&currIndex=";
            // This method only ever stores an empty filter, so a paging request reads back ""
            // unless something else has put a value in Session["WHERE"].
            string strWhere = "";

            //获取dataset
            this.PageControl1.Strurl = strURL;   //要刷新返回的url，这里做了格式化处理，保证了有且只有唯一的参数，只需在aspx页面调用参数即可
            // Every PageControl1 setting is assigned again on each call, because BindGrid runs
            // after every grid event as well as on first load.
            this.PageControl1.FldName = " TypeID ,FatherID ,TypeName ,TypeURL ,Sequence ,AddDate ";
            this.PageControl1.Table = " HYJCTYPE ";
            this.PageControl1.StrGetFields = " *  ";
            this.PageControl1.Orderby = " TypeID DESC ";
            this.PageControl1.TableId = "TypeID";
            this.PageControl1.PageSize = 12;
            DataTable tabDataList = null;


            // A page number in the query string takes this branch, and a non-numeric currIndex
            // makes Convert.ToInt32 throw.
            if (Request.QueryString["currIndex"] != null && (Request.QueryString["currIndex"]).ToString() != "")
            {//换页后赋值新pageIndex
                this.PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["currIndex"].ToString());
                if (this.Session["WHERE"] != null)
                {
                    strWhere = this.Session["WHERE"].ToString();
                }
                this.PageControl1.Where = strWhere;
                //得到DataView数据集
                tabDataList = this.PageControl1.BindViewDesc();
                // With no rows on the requested page, the message is shown and the grid is not
                // bound.
                if (tabDataList.DefaultView.Count == 0)//没有数据则显示 Label1
                {
                    this.lblMessage.Visible = true;
                    this.lblMessage.Text = "暂无记录！";
                    return;//跳出
                }
                else
                {
                    this.lblMessage.Visible = false;
                    this.gvConsultativeType.DataSource = tabDataList.DefaultView;
                    this.gvConsultativeType.DataBind();
                    // Returning here keeps the first-page code below from resetting the page index
                    // and the session filter.
                    return;//跳出，防止以下代码被运行
                }

            }

            //初始化pageIndex=1
            this.PageControl1.Where = strWhere;
            // Without a currIndex the first page is shown, and the filter is saved so later paging
            // requests reuse it.
            this.PageControl1.Pageindex = 1;

            this.Session["WHERE"] = strWhere;
            //得到DataView数据集
            DataTable tabDataListSelect = this.PageControl1.BindViewDesc();
            if (tabDataListSelect.DefaultView.Count == 0)//没有数据则显示 Label1
            {
                this.lblMessage.Visible = true;
                this.lblMessage.Text = "暂无记录！";
                return;//跳出
            }
            else
            {
                this.lblMessage.Visible = false;
                this.gvConsultativeType.DataSource = tabDataListSelect.DefaultView;
                this.gvConsultativeType.DataBind();
            }
        }


        /// <summary>
        /// 取得样式
        /// </summary>
        /// <param name="formtype"></param>
        /// <returns></returns>
        public string GetNewPictureType(string formtype)
        {
            // Returns "" for every input, since both paths leave strReturn empty; a null formtype
            // throws at Equals.
            string strReturn = "";
            if (formtype.Equals("1"))
            {
                strReturn = "";
            }
            return strReturn;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvConsultativeType_RowDeleting(object sender, GridViewDeleteEventArgs e)
        { 
            ///主键Id
            int typeId = int.Parse(this.gvConsultativeType.DataKeys[e.RowIndex]["TypeID"].ToString());
            //判断该栏目下时候还有子目录
            // A category whose FatherID points at this one is its child. Any child blocks the
            // delete, so no subcategory is left without a parent.
            string sql = string.Format(@"select count(TypeID) as [ChildrenCount] from hyjcType where FatherID={0} ", typeId);
            // The count query always yields one row; an empty ChildrenCount is read as zero
            // children.
            DataTable dt = AccessHelper.ExecuteDataTable(sql);
            string childrenCount = dt.Rows[0]["ChildrenCount"].ToString();
            int intChildrenCount = 0;

            if (!string.IsNullOrEmpty(childrenCount))
            {
                intChildrenCount = int.Parse(childrenCount);
            }

            // For example, category 5 with two rows whose FatherID is 5 gives a count of 2, so a
            // warning is shown and nothing is deleted.
            if (intChildrenCount > 0)
            {
                jsLayMsg(350, 200, "提示信息！", "该栏目下有子栏目，不能删除", "Msg_WarningIcon", realPageName.IconWaring);
            }
            else
            {
                // The category row is removed first, then every picture whose TypeID matches, with
                // the id passed as text.
                AdminUser.DeleteBytable("hyjcType", typeId);
                AdminUser.DeleteByTypeID("hyjcPicture", typeId.ToString());
            }
            // The grid is bound again in both branches, so it matches the table after a delete or
            // a refusal.
            BindGrid();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // These two handlers only hide or show the grid and change no data.
            gvConsultativeType.Visible = false;
        }

        protected void Lbtn_Add_Click(object sender, EventArgs e)
        {
            gvConsultativeType.Visible = true;
        }


        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvConsultativeType_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The grid is bound again after EditIndex is set, so the chosen row renders with its
            // edit controls.
            gvConsultativeType.EditIndex = e.NewEditIndex;
            BindGrid();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an exactly empty name is rejected; a name made only of spaces passes.
                if (txtName.Text==string.Empty)
                {
                    jsLayMsg(350, 200, "提示信息！", "请选择栏目名称！", "", realPageName.IconWaring);
                    return;
                }
                // The sequence goes through Filter and is passed as text. On success the name box
                // is cleared and the grid rebound; a false result shows no message.
                if (AdminUser.AddPictureType(Filter(txtName.Text), Filter(txtSequence.Text)))
                {
                    txtName.Text = "";
                    BindGrid();
                    jsAutoMsg("操作成功！", "Msg_SuccessIcon");
                }
            }
            catch (System.Exception)
            {
                // After an exception the name box is cleared and only a generic failure message is
                // shown.
                txtName.Text = "";
                jsAutoMsg("操作失败，请检查网络或联系管理员!", "Msg_FailIcon");
            }
        }


        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvConsultativeType_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            //单据主键
            int typeId = int.Parse(gvConsultativeType.DataKeys[e.RowIndex].Value.ToString());

            // The controls are found by their template IDs in the row being edited. A non-numeric
            // sort value or parent value throws, and this handler has no catch.
            string typeName = ((TextBox)this.gvConsultativeType.Rows[e.RowIndex].FindControl("txtColumnName")).Text; //获取单据名称
            int sequence = Convert.ToInt32(((TextBox)this.gvConsultativeType.Rows[e.RowIndex].FindControl("txtSortId")).Text);  //获取排序
            int parentId = int.Parse(((DropDownList)this.gvConsultativeType.Rows[e.RowIndex].FindControl("ddlsource")).SelectedValue); //获取父类

            //修改自身的同时 修改子类跟着改变
            if (parentId != 0) //选择了父级栏目
            {
                ///先获取该修改栏目的栏目名称
                string strTypenameSql = string.Format(@" select TypeName from hyjcType where TypeID={0} ", typeId);
                AccessHelper.ExecuteNonQuery(strTypenameSql, null);
                ////修改栏目名称、排序号和父级栏目
                string strUpdateSql = @" update hyjcType set TypeName=@TypeName,Sequence=@Sequence,FatherID=@FatherID where TypeID=@TypeID ";
                // OleDb binds parameters by position, not by name, so the array must stay in the
                // order the placeholders appear: TypeName, Sequence, FatherID, TypeID.
                AccessHelper.ExecuteNonQuery(strUpdateSql, new OleDbParameter[] {
                    new OleDbParameter("@TypeName", typeName),
                    new OleDbParameter("@Sequence", sequence),
                    new OleDbParameter("@FatherID", parentId),
                    new OleDbParameter("@TypeID", typeId) });

            }
            else
            {
                // With parent 0, the update goes through AdminUser.UpdateTable with the name and
                // the sequence as text.
                AdminUser.UpdateTable(typeId, "hyjcType", "TypeID", typeName, sequence.ToString());
            }
            // Setting EditIndex to -1 leaves edit mode before rebinding, so the row shows as
            // read-only again.
            gvConsultativeType.EditIndex = -1;

            BindGrid();
        }

        protected void gvConsultativeType_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Cancelling leaves edit mode and rebinds without saving anything.
            gvConsultativeType.EditIndex = -1;
            BindGrid();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {

                string strSelectID = "";
                // Only the rows on the current grid page are examined; DataKeys[i] holds the key
                // of Rows[i].
                for (int i = 0; i <= gvConsultativeType.Rows.Count - 1; i++)
                {
                    CheckBox ck = (CheckBox)this.gvConsultativeType.Rows[i].FindControl("chk_Select");
                    if (ck.Checked)
                    {
                        int typeId = Convert.ToInt32(gvConsultativeType.DataKeys[i].Value);

                        //判断该栏目下时候还有子目录
                        string sql = string.Format(@"select count(TypeID) as [ChildrenCount] from hyjcType where FatherID={0} ", typeId);
                        DataTable dt = AccessHelper.ExecuteDataTable(sql);
                        int intChildrenCount = int.Parse(dt.Rows[0]["ChildrenCount"].ToString());

                        // A category with children is skipped with a warning, and the other
                        // selected rows are still processed, so several warnings can appear in one
                        // click.
                        if (intChildrenCount > 0)
                        {
                            jsAutoMsg("该栏目下有子栏目，不能删除", "Msg_WarningIcon");
                        }
                        else {
                            AdminUser.DeleteBytable("hyjcType", typeId);
                            // Ids are joined with a trailing comma, which TrimEnd removes:
                            // selecting 7 and 9 builds "7,9," and passes "7,9".
                            strSelectID = strSelectID + gvConsultativeType.DataKeys[i].Value.ToString() + ',';
                        }
                    }
                }
                string selectedIds = strSelectID.TrimEnd(',');

                // Pictures are deleted by the list of deleted categories at once. If none was
                // deleted, the list is an empty string.
                AdminUser.DeleteByTypeID("hyjcPicture", selectedIds);
                BindGrid();
            }
            catch (System.Exception)
            { }
        }

        public bool IsCount(string time)
        {
            // Returns true for any non-empty string, including spaces, and throws when time is
            // null.
            if (!time.Equals(""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected void gvConsultativeType_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get the hover colour. Mouseover saves the current background in the
            // script variable c, and mouseout restores it.
            if (e.Row.RowType == DataControlRowType.DataRow) //
            {
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#E7EBFF'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");

            }
        }
    }
}

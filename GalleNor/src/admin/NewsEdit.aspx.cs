/*
 * Loads one article, chosen by the ID in the query string, into an editing form and writes the
 * edited values back. Page_Load turns away requests that fail the login cookie check. On the first
 * request only, BindPage reads the row, fills the text boxes, editor, flag checkboxes and category
 * list, and keeps the ID in ViewState. On save, btnSave_Click reads that ViewState ID, rebuilds a
 * TNews object from the controls, passes the text and editor HTML through the base-class filters,
 * maps the checkboxes back to flags, and calls AdminUser.UpdateNews. Both methods rely on the same
 * checkbox positions: 0 comment, 1 top, 2 recommend, 3 hotspot.
 */
#region

using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;
using DAL;
using FredCK.FCKeditorV2;

#endregion

namespace GalleNor.admin
{
    public class NewsEdit : GetRequest
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtTitle;
        protected TextBox txtAuthor;
        protected TextBox txtResource;
        protected TextBox txtKeyword;
        protected TextBox txtmetaDescription;
        protected TextBox txtkisaaciklama;
        protected DropDownList ddlClassId;
        protected TextBox txtImgUrl;
        protected FCKeditor FCKeditor;
        protected CheckBoxList cblItem;
        protected TextBox txtClick;
        protected Button btnSave;

        private string _myimgvalue;
        public string MyValuesmall;
        protected string ProImage;

        /// <summary>
        /// Both start as empty strings, so anything reading them before they are assigned gets ""
        /// rather than null.
        /// </summary>
        public NewsEdit()
        {
            MyValuesmall = string.Empty;
            ProImage = "";
        }

        #region 此文件为文章编辑页面

        public string Myimgvalue
        {
            get { return _myimgvalue; }
            set { _myimgvalue = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect to the login page when the cookie check fails; the return keeps BindPage
            // from running on that request.
            if (!CheckCookies())
            {
                Response.Redirect("login.aspx");
                return;
            }

            // Binding happens only on the first request, because on postback the controls already
            // hold the user's edits. Rebinding would overwrite those edits and add the categories
            // to ddlClassId a second time.
            if (!IsPostBack)
            {
                BindPage();
            }
        }

        private void BindPage()
        {
            var da = new AdminUser();
            var classTNews = new TNews();

            // int.Parse throws if ID is missing or not numeric. The value is stored in ViewState
            // so the save handler knows which row to update.
            var actNewsId = int.Parse(Request.QueryString["ID"]);
            ViewState["ID"] = actNewsId;

            // The code reads Rows[0] directly, so an ID with no matching row throws
            // IndexOutOfRangeException on the next read.
            DataTable dt = da.GetTableByID("nzTNews", actNewsId);
            //标题
            txtTitle.Text = dt.Rows[0]["Title"].ToString();
            //简略
            txtkisaaciklama.Text = dt.Rows[0]["Reading"].ToString();
            //资料来源
            txtResource.Text = dt.Rows[0]["Origin"].ToString();
            //文章内容
            FCKeditor.Value = dt.Rows[0]["Detail"].ToString();

            // Each flag column is parsed as an integer. Only the value 1 checks its box; any other
            // number leaves it clear.
            if (int.Parse(dt.Rows[0]["IsHotspot"].ToString()) == 1) //热点
            {
                cblItem.Items[3].Selected = true;
            }

            if (int.Parse(dt.Rows[0]["IsTop"].ToString()) == 1) //头条
            {
                cblItem.Items[1].Selected = true;
            }

            if (int.Parse(dt.Rows[0]["IsRecommend"].ToString()) == 1) //推荐
            {
                cblItem.Items[2].Selected = true;
            }

            if (int.Parse(dt.Rows[0]["IsComment"].ToString()) == 1) //评论
            {
                cblItem.Items[0].Selected = true;
            }

            //发布者
            txtAuthor.Text = dt.Rows[0]["Author"].ToString();

            //关健字
            txtKeyword.Text = dt.Rows[0]["KeyWord"].ToString();

            //发布人 (only where the article has no author)
            if (txtAuthor.Text == "")
                txtAuthor.Text = dt.Rows[0]["AddPerson"].ToString();

            //阅读字数
            txtClick.Text = dt.Rows[0]["ClickCount"].ToString();

            //搜索引擎描述
            txtmetaDescription.Text = dt.Rows[0]["Metadescription"].ToString();

            //图片路径
            classTNews.Picture = dt.Rows[0]["Picture"].ToString();
            if (string.IsNullOrEmpty(classTNews.Picture))
            {
                txtImgUrl.Text = "http://";
            }
            else
            {
                txtImgUrl.Text = dt.Rows[0]["Picture"].ToString();
            }
            //加载分类下拉列表
            DataTable dt2 = da.GetCategory("1");
            // Categories of type "1" are appended in table order. This list has no "0" placeholder
            // item, unlike the list page.
            if (dt2.Rows.Count != 0)
            {
                foreach (DataRow dr in dt2.Rows)
                {
                    ddlClassId.Items.Add(new ListItem(dr["Title"].ToString(), dr["ID"].ToString()));
                }
            }
            // Preselects the article's current category; the row's TypeID needs to be one of the
            // IDs just added.
            ddlClassId.SelectedValue = dt.Rows[0]["TypeID"].ToString();
        }

        /// <summary>
        ///     文章发布(ONCLICK)
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ViewState["ID"] != (object) "")
                {
                    // This is the ID stored by BindPage on the first request.
                    int actCId = (Convert.ToInt32(ViewState["ID"].ToString())); //文章ID值
                    var dg = new TNews();
                    dg.ID = actCId;
                    if (txtTitle.Text.Trim() != "")
                    {
                        dg.Title = Filter(txtTitle.Text.Trim());
                    }
                    else
                    {
                        dg.Title = "";
                    }
                    // A category value of "0" stops the save with a message before anything is
                    // written.
                    if (ddlClassId.SelectedValue == "0")
                    {
                        jsLayMsg(350, 200, "信息提示", "请选择文章所在的类别!", "", "#Err.aspx?ap=NO0");
                        return;
                    }
                    else
                    {
                        dg.TypeID = int.Parse(ddlClassId.SelectedValue);
                    }
                    dg.Title = txtTitle.Text.Trim();
                    dg.Author = txtAuthor.Text.Trim();
                    dg.Origin = txtResource.Text.Trim();
                    dg.KeyWord = txtKeyword.Text.Trim();
                    dg.Metadescription = DropHTML(txtmetaDescription.Text, 250);
                    dg.Reading = DropHTML(txtkisaaciklama.Text, 250);
                    dg.TypeID = int.Parse(ddlClassId.SelectedValue);
                    dg.Picture = txtImgUrl.Text.Trim();
                    // The editor HTML goes through RemoveHTMLForEditor and then WipeScript, in
                    // that order, before it is stored as Detail.
                    var s = RemoveHTMLForEditor(FCKeditor.Value);

                    s = WipeScript(s); //去js 非指定不可过滤标签

                    dg.Detail = s;
                    // ClickCount is kept as text and parsed with int.Parse in the update call. A
                    // non-numeric value such as "12a" throws there and ends in the generic error
                    // message below.
                    dg.ClickCount = txtClick.Text.Trim();
                    // 不推荐  不头条 不热点 不评论
                    dg.IsComment = 0;
                    dg.IsTop = 0;
                    dg.IsRecommend = 0;
                    dg.IsHotspot = 0;


                    if (cblItem.Items[0].Selected)
                        // 评论
                    {
                        dg.IsComment = 1;
                    }
                    if (cblItem.Items[1].Selected)
                        // 头条
                    {
                        dg.IsTop = 1;
                    }
                    if (cblItem.Items[2].Selected)
                        // 推荐
                    {
                        dg.IsRecommend = 1;
                    }
                    if (cblItem.Items[3].Selected)
                        //热点
                    {
                        dg.IsHotspot = 1;
                    }
                    AdminUser.UpdateNews(dg.ID, dg.Title, dg.TypeID, dg.Picture, dg.KeyWord, dg.Author, dg.Origin,
                                         dg.Reading, dg.AddPerson, dg.Detail, dg.AddDate, int.Parse(dg.ClickCount),
                                         dg.IsTop, dg.IsComment, dg.IsHotspot, dg.IsRecommend, dg.Sequence,
                                         dg.Metadescription);
                    // Shown only after UpdateNews returns without throwing.
                    jsAutoMsg("文章编辑成功!", "#PageList.aspx");
                }
            }
            catch (Exception)
            {
                // Any exception, whether from parsing or from the update, ends here; the exception
                // details are not shown.
                jsAutoMsg("出现异常:", "#Err.aspx?ap=NO1");
            }
        }
    }

    #endregion
}

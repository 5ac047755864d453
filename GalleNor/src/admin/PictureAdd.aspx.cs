/*
 * Adds a picture record from an admin form, behind the same login-cookie gate as the other admin
 * pages. On the first request the category drop-down gets a "0" placeholder followed by the
 * categories of group "16". btnSave_Click validates the category, sort value and click count, and
 * fills a BLL.TPicture from trimmed, filtered text fields. It sets the top flag with a query on
 * existing pictures in the same category and falls back to the title when there is no description.
 * It then calls AdminUser.AddPicture and shows a message.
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

namespace GalleNor.admin
{
    public partial class PictureAdd : GetRequest
    {
        /// <summary>
        /// 后台操作类实例化
        /// </summary>
        AdminUser adm = new AdminUser();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Failing the cookie check redirects to the login page before any binding or saving.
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
        /// 绑定类别
        /// </summary>
        private void BindGrid()
        {
            // The placeholder is added before the categories so it is listed first, and its value
            // "0" is what btnSave_Click rejects.
            ddlClassId.Items.Add(new ListItem("--请选择--", "0"));

            //绑定信息类别            
            DataTable dt = adm.GetCategory("16"); //绑定信息
            if (dt.Rows.Count != 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    ddlClassId.Items.Add(new ListItem(row["TypeName"].ToString(), row["TypeID"].ToString()));
                }
            }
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
                BLL.TPicture md = new BLL.TPicture();
                // A blank title stays ""; otherwise the trimmed text passes through Filter.
                if (txtTitle.Text.Trim() != "")
                {
                    md.Title = Filter(txtTitle.Text.Trim()); //获取标题
                }
                else
                {
                    md.Title = "";
                }

                if (ddlClassId.SelectedValue == "0")
                {
                    jsLayMsg(350, 200, "提示信息！", "请选择类别！", "", realPageName.IconWaring);

                    return;
                }
                else
                {
                    md.TypeID = int.Parse(ddlClassId.SelectedValue);
                }

                //排序值
                if (!Common.CheckNum(txtSort.Text))
                {
                    // Each validation failure shows a warning and returns, so nothing is saved
                    // until both numbers pass Common.CheckNum.
                    jsLayMsg(350, 200, "提示信息！", "排序值格式错误，请输入正整数！", "", realPageName.IconWaring);
                    return;
                }
                 //点击量
                if (!Common.CheckNum(txtClick.Text))
                {
                    jsLayMsg(350, 200, "提示信息！", "点击值格式错误，请输入正整数！", "", realPageName.IconWaring);
                    return;
                }

                // Audit is set to false on every save from this form.
                md.Audit = false;     //是否审核  按需求修改为一直关闭状态

                // IsFoucs, IsTuijian and IsBanner stay false and are passed to AddPicture as they
                // are.
                bool IsFoucs = false;

                bool IsTuijian = false;

                bool IsBanner = false;

                md.IsTop = false;     //是否置顶

                
                md.IsMainPicture = false;

                // Checkbox items are read by position: index 0 sets IsTop and index 1 sets
                // IsMainPicture. The list needs at least two items, or the indexing throws into
                // the catch below.
                if (cblItem.Items[0].Selected)
                {
                    md.IsTop = true;           //是否置顶
                }
                if (cblItem.Items[1].Selected)
                {
                    md.IsMainPicture = true;           //是否主图
                }


                //判断是否存在其他推荐图
                DataTable dtBanner = new DataTable();
                // The query counts existing top pictures in the chosen category. If there are
                // none, this picture is made top whether or not its box was ticked, so a category
                // without a top picture gets one.
                string strSelectBannerSql = string.Format(@"select * from HYJCpicture where TypeID={0} and IsTop=true ", md.TypeID);
                dtBanner = AccessHelper.ExecuteDataTable(strSelectBannerSql);
                if (dtBanner.Rows.Count == 0)
                {
                    md.IsTop = true;
                }

                if (txtKeyword.Text.Trim() != "")
                {
                    md.KeyWord = Filter(txtKeyword.Text.Trim()); //获取关键字
                }
                else
                {
                    md.KeyWord = "";
                }

                

                // Reading is set from the picture description here; only without one does the
                // meta-description block below fill it from the meta description.
                if (txtContent.Text.Trim() != "")
                {
                    md.Reading = Filter(txtContent.Text.Trim());  //获取图片描述
                }
                else
                {
                    md.Reading = "";
                }

                // The description wins over the meta description. With content "" and meta "abc",
                // Reading becomes Filter("abc"). With content "x", Reading stays Filter("x") and
                // the meta text is ignored.
                if (txtContent.Text.Trim() == "" && txtMetaDescription.Text.Trim() != "")
                {
                    md.Reading = Filter(txtMetaDescription.Text.Trim());  //获取描述
                }
                else if (txtContent.Text.Trim() == "")
                {
                    md.Reading = "";
                }

                if (txtImgUrl.Text.Trim() != "")
                {
                    md.Picture_1 = Filter(txtImgUrl.Text.Trim());  //获取图片
                }
                else
                {
                    md.Picture_1 = "";
                }
                // The link is kept only when it is non-empty and the main-picture box is ticked;
                // otherwise it is stored as "".
                if (txtmainpictureLink.Text.Trim() != "")
                {
                    if (md.IsMainPicture)
                    {
                        md.MainPictureLink = Filter(txtmainpictureLink.Text.Trim());  //获取主图链接
                    }
                    else
                    {
                        md.MainPictureLink = "";
                    }
                }
                else
                {
                    md.MainPictureLink = "";
                }
                // The adder is the user name held in the cookie; an empty cookie value leaves
                // AddPerson as "".
                if (GetCookie(CurUser.UserUid) != "")
                {//判断是否有值，若有取得存放的cookie中的人
                    md.AddPerson = GetCookie(CurUser.UserUid);  //获取添加人
                }
                else
                {//初始化添加人为空
                    md.AddPerson = "";
                }
                //获取添加时间
                md.AddDate = DateTime.Now;

                //获取排序号            
                if (isNum(txtSort.Text))
                {
                    // Convert.ToInt32 throws on a digit string too large for an int, and that
                    // exception lands in the catch below.
                    md.Sequence = Convert.ToInt32(txtSort.Text);  //获取排序号
                }
                else
                {
                    md.Sequence = 0;
                }
                //获取点击量
                if (isNum(txtClick.Text))
                {
                    // ClickCount is kept as text and converted with int.Parse only when AddPicture
                    // is called.
                    md.ClickCount = txtClick.Text;  //获取访问人次
                }
                else
                {
                    md.ClickCount = "0";
                }

                // With no description, both Reading and KeyWord take the title, replacing any
                // keyword typed in. For example, title "Lake" with keyword "water" saves keyword
                // "Lake".
                if (String.IsNullOrEmpty(md.Reading))
                {
                    md.Reading = md.Title;
                    md.KeyWord = md.Title;
                
                }

                //调用信息添加方法           
                if (AdminUser.AddPicture(md.Title, md.TypeID, md.KeyWord, md.Picture_1,md.Reading , md.IsTop, int.Parse(md.ClickCount), md.Sequence,
                    md.AddPerson, md.AddDate, md.IsMainPicture, md.MainPictureLink, IsFoucs, IsTuijian, IsBanner))
                {//添加成功
                    // No message appears when AddPicture returns false; only a thrown exception
                    // shows the failure text.
                    jsAutoMsg("恭喜，操作成功！", "Msg_SuccessIcon");
                }
            }
            catch (System.Exception)
            {//添加失败
                // Any exception from validation, the top-picture query or AddPicture is discarded
                // in favour of a generic failure message.
                jsAutoMsg("操作失败，请检查网络或联系管理员!", "Msg_FailIcon");
            }
        }
    }
}

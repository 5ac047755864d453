/*
 * Adds a page record from an admin form. Page_Load sends visitors who fail CheckCookies to the
 * login page, and on the first request fills the category drop-down from category group "31".
 * btnSave_Click copies the form into a BLL.TPage and requires a chosen category. It cleans the
 * editor HTML, passes the fields to AdminUser.AddPage, and reports the result with a script
 * message.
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
    public partial class PageAdd : GetRequest
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The check runs on every request, postbacks included, so a visitor without the login
            // cookie reaches neither the binding nor the save handler.
            if (! CheckCookies())
            {//判断是否是通过后台登录进入
                Response.Redirect("/admin/login.aspx");
                return;
            }
            // Items.Add appends, so binding again on each postback would add every category a
            // second time.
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
            AdminUser adm = new AdminUser();
            ///绑定所属分类
            DataTable dt = adm.GetCategory("31"); //绑定信息
            // An empty category table adds nothing, leaving only the items declared in the markup.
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
                BLL.TPage mypa = new BLL.TPage();

                mypa.Title = txtTitle.Text;   //获取标题

                // "0" is treated as "no category chosen", and the warning returns before anything
                // is saved.
                if (ddlClassId.SelectedValue == "0")
                {
                    jsLayMsg(350, 200, "提示信息！", "请选择类别！", "", realPageName.IconWaring);

                    return;
                }
                else
                {
                    // A non-numeric value makes int.Parse throw, and the catch below reports it as
                    // a failure.
                    mypa.TypeID = int.Parse(ddlClassId.SelectedValue);
                }

                mypa.KeyWord = txtKeyword.Text;

                // The editor HTML is cleaned by RemoveHTMLForEditor first, then by WipeScript, and
                // only the result is stored.
                string detail = RemoveHTMLForEditor(FCKeditor.Value);
                detail = WipeScript(detail);    //filter sensitive character

                mypa.Detail = detail; //内容

                //获取添加时间
                mypa.AddDate = DateTime.Now;
                //获取访问人次            
                mypa.ClickCount = "0";
                if (GetCookie(CurUser.UserUid) != null)
                {//判断是否有值，若有取得存放的cookie中的用户名(登录用户,所以已经对正确性进行了判断)
                    mypa.AddPerson = GetCookie(CurUser.UserUid);  //获取添加人
                }
                else
                {//初始化添加人为空
                    mypa.AddPerson = "";
                }

                //调用信息添加方法                      
                AdminUser.AddPage(mypa.Title, mypa.TypeID, mypa.KeyWord, mypa.Detail, int.Parse(mypa.ClickCount), mypa.Sequence
                    , mypa.AddPerson, mypa.AddDate, this.txtMetaDescription.Text.Trim());
                // The success message depends only on AddPage not throwing, since its result is
                // not checked.
                jsAutoMsg("恭喜，操作成功！", "Msg_SuccessIcon");
            }
            catch (System.Exception)
            {//添加失败
                // Any exception from parsing or from AddPage is discarded here, and only a generic
                // failure message is shown.
                jsAutoMsg("操作失败，请检查网络或联系管理员!", "Msg_FailIcon");
            }
        }
    }
}

/*
 * Guest book page that shows one random picture link, a paged list of T_Page rows with TypeID 39,
 * and a form for leaving a message. On the first request Page_Load calls BindRandomPicture and
 * BindGuestBookList. BindRandomPicture picks one ID at random from T_Article rows flagged
 * IsShowPic with ArticleTypeID 38 and writes that row's linked image into liquestbooknews.
 * BindGuestBookList configures PageControl1 the same way as the news list and binds the page of
 * rows to dtlistguest. btnsend_Click compares the typed code with a session value, requires a
 * title and content, and stores the filtered message through DAL.AdminUser.AddGuestBook.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace GalleNor
{
    /// <summary>
    /// 访客留言
    /// </summary>
    public class ziyaretcidefteri : DAL.GetRequest
    {

        #region 随机数函数

        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <param name="count">随机数的总数</param>
        /// <returns></returns>
        public int returnRandom(int count)
        {
            // The upper bound of Random.Next is exclusive, so the result is a valid list index;
            // for example, count 4 gives a value from 0 to 3.
            return random.Next(0, count);
        }

        #endregion

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    GetId = 0;
                    articleListTitle = string.Empty;
                    BindRandomPicture();
                    BindGuestBookList();
                }
            }
            catch (Exception)
            { }
        }

        #region 绑定右侧随机图片
        /// <summary>
        /// 绑定右侧随机图片
        /// </summary>
        private void BindRandomPicture()
        {
            #region 右侧信息
            //随机图片 
            List<int> ItemArray = new List<int>();
            // Eligible IDs are collected first and one is chosen at random; the second query then
            // fetches only that row.
            string ItemNs = string.Format("select ID from T_Article where IsShowPic=1 and ArticleTypeID=38");
            DataTable dtItem = DAL.AccessHelper.ExecuteDataTable(ItemNs);
            if (dtItem.Rows.Count > 0)
            {
                foreach (DataRow rowItem in dtItem.Rows)
                {
                    int ItemValue = int.Parse(rowItem["ID"].ToString());
                    ItemArray.Add(ItemValue);
                }
            }
            // With no eligible pictures the literal is left unchanged.
            if (ItemArray.Count == 0)
            {
                return;
            }
            int randomIndex = returnRandom(ItemArray.Count);
            int randomId = ItemArray[randomIndex];
            #endregion

            string strsql = string.Format("select * from T_Article where IsShowPic=1 and ID={0}", randomId);
            DataTable dtnews = DAL.AccessHelper.ExecuteDataTable(strsql);
            if (dtnews.Rows.Count > 0)
            {
                int index = 0;
                foreach (DataRow row in dtnews.Rows)
                {
                    index++;
                    string hrefAttribute = string.Format("href='{0}'", DAL.Common.GenerateURL(row["ID"].ToString(), row["FileName"].ToString()));
                    string picPath = row["PicPath"].ToString();
                    // Each image is appended to the literal's existing text at a fixed size of
                    // 211×80, and its element id is numbered from picnews1.
                    liquestbooknews.Text = liquestbooknews.Text + " <a style=\"float:left;margin-right:5px; padding-bottom:5px;\" id=\"picnews" + index + "\" " + hrefAttribute + "><img src=\"" + picPath + "\" width=\"211\" height=\"80\" border=\"0\" class=\"mexon01\"  /></a>";
                }
            }
        }
        #endregion

        #region 绑定留言列表
        /// <summary>
        /// 绑定留言列表
        /// </summary>
        private void BindGuestBookList()
        {
            // Guest book entries are the T_Page rows with type 39.
            string sql = " and TypeID=39";
            string Surl = Request.RawUrl;
            // Same URL derivation as the news list: the text before the first '/' plus the page
            // name.
            Surl = Surl.Substring(0, Surl.IndexOf("/"))+"/ziyaretcidefteri.aspx?";
            PageControl1.Strurl = Surl;
            PageControl1.Table = "T_Page";
            PageControl1.FldName = "ID";
            PageControl1.StrGetFields = "ID,Title,TypeID";
            PageControl1.PageSize = 10;
            // Ten entries per page, ordered by IsUpdate in descending order.
            PageControl1.Orderby = "IsUpdate desc ";
            PageControl1.TableId = "ID";
            //页数
            if (Request.QueryString["page"] != "" && Request.QueryString["page"] != null)
            {
                PageControl1.Pageindex = Convert.ToInt32(Request.QueryString["page"].ToString());
                // On later pages the clause saved in session when page 1 was shown replaces the
                // fixed type filter.
                if (this.Session["pagecontrolwhere"] != null)
                {
                    sql = this.Session["pagecontrolwhere"].ToString();
                }
                PageControl1.Where = sql;
                DataTable dt = PageControl1.BindViewDesc();
                this.Page.Title = string.Format("{0} - {1}", "Ziyaretçi Defteri", DAL.Common.GetWebsiteTitle());

                dtlistguest.DataSource = dt.DefaultView;
                dtlistguest.DataBind();
            }
            else
            {
                //从第一页开始显示
                PageControl1.Pageindex = 1;
                PageControl1.Where = sql;
                // Saved so that later pages reuse the same filter.
                this.Session["pagecontrolwhere"] = sql;
                DataTable dt = PageControl1.BindViewDesc();
                this.Page.Title = string.Format("{0} - {1}", "Ziyaretçi Defteri", DAL.Common.GetWebsiteTitle());

                dtlistguest.DataSource = dt.DefaultView;
                dtlistguest.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// 留言获取经过处理的回复内容
        /// </summary>
        /// <param name="tmp">录入的表单内容</param>
        /// <returns></returns>
        public string turncn(object tmp)
        {
            string ss = "";
            // Empty input returns an empty string. Otherwise the text is prefixed with opening dl
            // and dt tags and a blank strong element.
            if (!string.IsNullOrEmpty(tmp.ToString()))
            {
                ss += "<dl>";
                ss += "<dt>";
                ss += "<strong>&nbsp;</strong>";
                ss += tmp.ToString();
            }
            return ss;
        }
        /// <summary>
        /// 在线留言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnsend_Click(object sender, EventArgs e)
        {
            // The session entry read here holds the expected code; if it is missing, the message
            // is rejected at once.
            if (Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21180)] == null)
            {
                jsLayMsg(350, 200, "验证错误", "*对不起,验证码错误!*", "", "站内提示");
                return;
            }
            // Both values are lowercased first, so the code matches regardless of case.
            if (string.Compare(Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21180)].ToString().ToLower(), txtCheckCode.Text.ToLower()) != 0)
            {
                jsLayMsg(350, 200, "", "对不起,验证码错误!", "", "站内提示");
                return;
            }
            // Only title and content are checked here, after trimming; the name and email rely on
            // the page's validators.
            if (!string.IsNullOrEmpty(txttitle.Text.Trim()) && !string.IsNullOrEmpty(txtcontent.Text.Trim()))
            {
                bool IsReply = false;
                // The value passed to AddGuestBook as IsReply is simply the state of the checkbox.
                if (cbonlyadmin.Checked)
                {
                    IsReply = true;
                }
                else
                {
                    IsReply = false;
                }
                // Title, content and name go through Filter; the email is passed unchanged, and
                // GetIP supplies the address. If the call returns false, the form is not cleared
                // and no message is shown.
                if (DAL.AdminUser.AddGuestBook(Filter(txttitle.Text.Trim()), Filter(txtcontent.Text.Trim()), Filter(txtuser.Text), txtemail.Text, GetIP(), IsReply))
                {
                    BindRandomPicture();
                    #region 清空文本框
                    txttitle.Text = "";
                    txtcontent.Text = "";
                    txtuser.Text = "";
                    txtemail.Text = "";
                    cbonlyadmin.Checked = false;
                    #endregion
                    // After success the user is redirected back to this page, which reloads the
                    // list.
                    jsAutoMsg("留言提交成功,请耐心等待!", "ziyaretcidefteri.aspx");
                }
            }
            else
            {
                jsLayMsg(350, 200, "验证错误", "对不起,以*为标识的选项不能为空!", "", "站内提示");
            }
        }

        #region 页面控件
        protected HtmlForm form1;
        protected DataList dtlistguest;
        protected PageControl PageControl1;
        protected TextBox txttitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtcontent;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtuser;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txtemail;
        protected RegularExpressionValidator RegularExpressionValidatoremail;
        protected TextBox txtCheckCode;
        protected CheckBox cbonlyadmin;
        protected Button btnsend;
        protected Literal liquestbooknews;
        #endregion

        #region 定义变量
        protected string articleListTitle;//文章列表标题
        protected string CategoryList;
        protected int GetId = 0;  //类型ID
        protected int ClickCount = 0;//点击数
        protected string dateTimeFormat = "";
        /// <summary>
        /// One Random instance is created per page object and shared by every call to returnRandom.
        /// </summary>
        private Random random = new Random();
        #endregion   
    }
}

/*
 * An admin page that creates a news article. On the first authenticated request it fills the
 * category dropdown from RCMS_NewsType, placing a placeholder entry with value "0" at the top. On
 * save, the handler rejects that placeholder, builds a TNews from the form and fills blank
 * keyword, description and summary fields from other inputs. It then passes every field to
 * AdminUser.AddNews and reloads the page with a message. Any exception raised while saving is
 * caught and reported through the same message-and-reload path.
 */
namespace GalleNor.admin
{
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using DAL;
    using BLL;
    using FredCK.FCKeditorV2;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    public class AddNews : GetRequest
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


        public string MyValuesmall;

        public string Myimgvalue { get; set; }

        protected string ProImage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without a valid login cookie is sent to the login page before any binding
            // or saving logic runs.
            if (!GetRequest.CheckCookies())
            {
                this.Response.Redirect("login.aspx");
            }
            else if (!this.IsPostBack)
            {
                // Binding happens only on the first request, because Items.Add appends and does
                // not clear; rebinding on postback would duplicate the categories.
                this.BindCategories();
            }
        }

         public void Getimage(string source, string bigimg)
        {
            this.Myimgvalue = source;
        }

        private void BindCategories()
        {
            // The value "0" is the marker btnSave_Click checks to detect that no real category was
            // picked.
            this.ddlClassId.Items.Add(new ListItem("请选择分类", "0"));
            AdminUser user = new AdminUser();
            DataTable dataTable = user.GetCategory("select * from RCMS_NewsType  order by TypeName desc");
            // When the category table is empty only the placeholder remains, so every save attempt
            // is rejected at the category check.
            if (dataTable.Rows.Count != 0)
            { 
               foreach (DataRow row in dataTable.Rows)
                 this.ddlClassId.Items.Add(new ListItem(row["TypeName"].ToString(), row["TypeID"].ToString()));
            }
        }

         protected void btnSave_Click(object sender, EventArgs e)
         {
             try
             {
                 TNews item = new TNews();
                 item.Title = this.txtTitle.Text;
                 if (this.ddlClassId.SelectedValue == "0")
                 {
                     this.jsLayMsg(350, 200, "提示信息", "该新闻没有指定分类，请正确选择分类", "", "放弃返回");
                 }
                 else
                 {
                     item.TypeID = int.Parse(this.ddlClassId.SelectedValue);
                     item.Title = this.txtTitle.Text.Trim();
                     item.Author = this.txtAuthor.Text.Trim();
                     item.Origin = this.txtResource.Text.Trim();
                     
                     // A blank keyword box falls back to the trimmed title, so the title "Spring
                     // Sale" with no keywords stores "Spring Sale" as the keyword.
                     if (txtKeyword.Text.Trim() != string.Empty)
                        item.KeyWord = txtKeyword.Text.Trim();
                        else
                        item.KeyWord = txtTitle.Text.Trim();

                     // The meta description comes from its own box or, when that is blank, from
                     // the editor body; either way it goes through DropHTML with the argument 250.
                     if (txtmetaDescription.Text.Trim() != string.Empty)
                        item.Metadescription = DropHTML(txtmetaDescription.Text, 250);
                        else
                        item.Metadescription = DropHTML(FCKeditor.Value, 250);

                     // The summary (Reading) uses the same fallback, falling back to the editor
                     // body when its own box is blank.
                     if (txtkisaaciklama.Text.Trim() != string.Empty)
                         item.Reading = DropHTML(txtkisaaciklama.Text, 250);
                         else
                         item.Reading = DropHTML(FCKeditor.Value, 250);
                     item.TypeID = int.Parse(this.ddlClassId.SelectedValue);
                     item.Picture = this.txtImgUrl.Text.Trim();
                     item.Detail = this.FCKeditor.Value;  
                     string clickCount = this.txtClick.Text.Trim();
                     // ClickCount is a string that int.Parse reads at the AddNews call, so only
                     // numeric input is kept; "abc" or an empty box becomes "1".
                     if (GetRequest.isNum(clickCount))
                     {
                         item.ClickCount = clickCount;
                     }
                     else
                     {
                         item.ClickCount = "1";
                     }
                     item.IsComment = 0;
                     item.IsTop = 0;
                     item.IsRecommend = 0;
                     item.IsHotspot = 0;
                     // Checkbox positions 0 to 3 map to comment, top, recommend and hotspot, so
                     // the list must hold at least four items in that order.
                     if (this.cblItem.Items[0].Selected)
                     {
                         item.IsComment = 1;
                     }
                     if (this.cblItem.Items[1].Selected)
                     {
                         item.IsTop = 1;
                     }
                     if (this.cblItem.Items[2].Selected)
                     {
                         item.IsRecommend = 1;
                     }
                     if (this.cblItem.Items[3].Selected)
                     {
                         item.IsHotspot = 1;
                     }
                     // A blank author is replaced by the logged-in name from Session["Login"]; if
                     // that session value is missing, ToString throws and the catch block reports
                     // it.
                     if (item.Author == string.Empty)
                        item.Author = this.Session["Login"].ToString();
                     item.AddPerson = this.Session["Login"].ToString(); 
                     // item.Sequence is not assigned in this method, so whatever value TNews
                     // starts with is passed through.
                     AdminUser.AddNews(item.Title, item.TypeID, item.Picture, item.KeyWord, item.Author,
                         item.Origin, item.Reading, item.AddPerson, item.Detail, int.Parse(item.ClickCount),
                         item.IsTop, item.IsComment, item.IsHotspot, item.IsRecommend, item.Sequence, item.Metadescription);
                     this.jsAutoMsg("添加新闻成功！", "AddNews.aspx");
                 }
             }
             catch (Exception ex)
             {
                 // The exception text is appended to the message, and the page reloads without
                 // keeping the typed input.
                 this.jsAutoMsg("错误引发！" + ex.Message, "AddNews.aspx");
             }
         }

         public AddNews()
         {
             this.MyValuesmall = string.Empty;
             this.ProImage = "";
         }
    }
}

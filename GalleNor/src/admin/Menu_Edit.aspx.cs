namespace GalleNor.admin
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using DAL;

    public class Menu_Edit : DAL.GetRequest
    {
        protected HtmlForm form1;
        protected Label lblMessage;
        protected TextBox txtmenuName;
        protected RadioButtonList rblist;
        protected TextBox txtredirectlink;
        protected Label idx;
        protected TextBox txtsequenceNo;
        protected TextBox txtKeyword;
        protected TextBox txtmetaDescription;
        protected FredCK.FCKeditorV2.FCKeditor MenuEditor;
        protected Button Button1;
        private const string TableName = "[Menu]";

        #region "Page Event"
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie check runs on every request, postbacks included, before anything is
            // loaded.
            if (!CheckCookies())
            {
                Response.Redirect("login.aspx");
                return;
            }
            if (!IsPostBack)
            {
                DataBind();
            }
       
        }
#endregion

        #region "Private Method"

        private void DataBind()
        {
            DAL.AdminUser rm = new AdminUser();
            // "mid" must be numeric and name an existing row, or int.Parse and Rows[0] below
            // throw; nothing in this method catches that.
            int mid = int.Parse(Request.QueryString["mid"]);
            // Kept in ViewState so the save postback knows which row to update without reparsing
            // the query string.
            this.ViewState["mid"] = mid;
            DataTable dt = rm.GetTableByID(TableName, mid);

            // The stored shortmenu value selects the matching radio item, and btnSave_Click parses
            // the selection back to an int.
            rblist.SelectedValue = dt.Rows[0]["shortmenu"].ToString();
            txtmenuName.Text = dt.Rows[0]["Menuname"].ToString();
            
            txtredirectlink.Text = dt.Rows[0]["RedirectLink"].ToString();
            txtsequenceNo.Text = dt.Rows[0]["Menusequence"].ToString();
            txtKeyword.Text = dt.Rows[0]["KeyWord"].ToString();
            txtmetaDescription.Text = dt.Rows[0]["metaDescription"].ToString();
            // A redirect link containing "mainmenuid" hides the editor; its content is loaded
            // anyway, so the save keeps it.
            MenuEditor.Value = dt.Rows[0]["minimenu"].ToString();
            if (txtredirectlink.Text.ToLower().Contains("mainmenuid"))
            {
                MenuEditor.Visible = false;
                return;
            }
            MenuEditor.Visible = true;

        }

#endregion

        #region modify info
        
        /// <summary>
        /// update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ViewState["mid"] != "")
                {
                    string mName = string.Empty;
                    string detail = string.Empty;
                    int sequenceNo = 0;
                    string redirectLink = String.Empty;

                    int ID = Convert.ToInt32(ViewState["mid"].ToString());
                    mName = Filter(txtmenuName.Text.Trim());

                    redirectLink = Filter(txtredirectlink.Text.Trim());

                    // Editor HTML is first reduced by RemoveHTMLForEditor, then WipeScript runs on
                    // what remains.
                    string content = RemoveHTMLForEditor(MenuEditor.Value);
                    content = WipeScript(content);
                    detail = content;

                    // A non-numeric sequence saves as 0; for example, "abc" gives sequenceNo 0.
                    if (isNum(txtsequenceNo.Text))
                    {
                        sequenceNo = Convert.ToInt32(txtsequenceNo.Text);
                    }
                    else
                    {
                        sequenceNo = 0;
                    }

                    AdminUser.UpdateMenu(ID, mName, redirectLink, sequenceNo, detail, int.Parse(rblist.SelectedValue), txtKeyword.Text, txtmetaDescription.Text);
                    // After a successful save, the stored id is replaced by an empty string.
                    this.ViewState["mid"] = "";
                    jsAutoMsg("修改成功!", "");
                    return;
                }
            }
            catch (Exception)
            {
                // Any exception in the save, including an unparsable radio value, ends here with
                // the failure alert.
                jsAutoMsg("修改失败!", "");
            }
        }
#endregion

        protected void txtredirectlink_TextChanged(object sender, EventArgs e)
        {
            if (!txtredirectlink.Text.ToLower().Contains("http"))
            {
                txtredirectlink.Text = "http://" + txtredirectlink.Text;
            }
        }

    }
}

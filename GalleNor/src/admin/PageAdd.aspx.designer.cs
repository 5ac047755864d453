namespace GalleNor.admin
{
    public partial class PageAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::System.Web.UI.WebControls.TextBox txtTitle;

        protected global::System.Web.UI.WebControls.DropDownList ddlClassId;

        protected global::System.Web.UI.WebControls.TextBox txtSortId;

        protected global::System.Web.UI.WebControls.TextBox txtKeyword;

        protected global::System.Web.UI.WebControls.TextBox txtMetaDescription;

        protected global::FredCK.FCKeditorV2.FCKeditor FCKeditor;

        protected global::System.Web.UI.WebControls.Table Table1;

        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}

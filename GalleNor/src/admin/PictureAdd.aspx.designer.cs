namespace GalleNor.admin
{
    public partial class PictureAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtTitle;

        protected global::System.Web.UI.WebControls.TextBox txtSort;

        protected global::System.Web.UI.WebControls.DropDownList ddlClassId;

        protected global::System.Web.UI.WebControls.TextBox txtKeyword;

        protected global::System.Web.UI.WebControls.TextBox txtMetaDescription;

        protected global::System.Web.UI.WebControls.TextBox txtImgUrl;

        protected global::System.Web.UI.WebControls.TextBox txtContent;

        protected global::System.Web.UI.WebControls.CheckBoxList cblItem;

        protected global::System.Web.UI.WebControls.TextBox txtmainpictureLink;

        protected global::System.Web.UI.WebControls.TextBox txtClick;

        protected global::System.Web.UI.WebControls.Table Table1;

        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}

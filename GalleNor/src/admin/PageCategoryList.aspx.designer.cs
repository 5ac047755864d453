namespace GalleNor.admin
{
    public partial class PageCategoryList
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtSequence;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.GridView gvConsultativeType;
        protected PageControl PageControl1;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.Label lblMessage;
    }
}

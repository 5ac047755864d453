namespace GalleNor.admin
{
    public partial class GuestBookList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtpostion;
        protected global::System.Web.UI.WebControls.Button btnSelect;
        protected global::System.Web.UI.WebControls.GridView grdJob;
        protected global::GalleNor.PageControl PageControl1;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button ButEigible;
        protected global::System.Web.UI.WebControls.Button ButDisqualification;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    }
}

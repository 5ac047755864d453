namespace GalleNor.Master
{
    public partial class Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Side;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}

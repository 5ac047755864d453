namespace GalleNor
{
    public partial class news
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ClassList;

        protected global::System.Web.UI.WebControls.Label SideMenuTitle;

        protected global::System.Web.UI.WebControls.DataList dlist;

        protected global::System.Web.UI.WebControls.Literal SiteMapPath;

        protected global::System.Web.UI.WebControls.Panel LoginPanel;

        protected global::System.Web.UI.WebControls.Literal ArticleContent;
    }
}

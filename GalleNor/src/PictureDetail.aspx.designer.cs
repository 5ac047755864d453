namespace GalleNor
{
    public partial class PictureDetail
    {
        protected global::System.Web.UI.WebControls.Label lblpicturecattitle;
        protected global::System.Web.UI.WebControls.Label lblpicturedetail;
        protected global::System.Web.UI.WebControls.Literal ltpicturepre;
        protected global::System.Web.UI.WebControls.Literal ltpicturenext;
        protected global::System.Web.UI.WebControls.Literal ltPictureList;
    }
}

namespace GalleNor.admin
{
    public partial class NoticeList
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.TextBox txtNoticeName;
        protected System.Web.UI.WebControls.TextBox txtNoticelink;
        protected System.Web.UI.WebControls.Label idx;
        protected System.Web.UI.WebControls.TextBox txtsequenceNo;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.LinkButton lbtnDel;
        protected PageControl PageControl1;
    }
}

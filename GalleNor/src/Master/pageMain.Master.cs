/*
 * Code-behind for a second master page with the same form and single content placeholder; its
 * Page_Load runs on each request but does no work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace GalleNor.Master
{
	public class PageContent : System.Web.UI.MasterPage
{
    protected HtmlForm form1;

    protected ContentPlaceHolder ContentPlaceHolder1;

    protected void Page_Load(object sender, EventArgs e)
    {


    }
}
}

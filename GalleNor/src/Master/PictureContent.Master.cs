/*
 * Code-behind for a master page with a form and one content placeholder; its load handler does
 * nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GalleNor.Master
{
    public partial class PictureContent : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }



    }
}

/*
 * Admin home page that requires a userName value in the session, shows that name on the first
 * request, and on exit clears the admin session values and all cookies before returning to the
 * login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GalleNor.admin
{
	public class Admin_Index : DAL.GetRequest
	{
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected LinkButton lbtnExit;
		protected Label lblAdminName;
		protected void Page_Load(object sender, EventArgs e)
		{
			// A missing userName session value sends the request to the login page; the label is
			// filled only on the first request, not on postbacks.
			if (this.Session["userName"] == null)
			{
				base.Response.Redirect("login.aspx");
			}
			else if (!this.Page.IsPostBack)
			{
				this.lblAdminName.Text = this.Session["userName"].ToString();
			}
		}
		protected void lbtnExit_Click(object sender, EventArgs e)
		{
			this.Session["AdminSuper"] = null;
			this.Session["userName"] = null;
			this.Session["Checked"] = null;
			this.Session["CheckName"] = null;
			DAL.GetRequest.ClearAllCookie();
			base.Response.Redirect("login.aspx");
		}
	}
}

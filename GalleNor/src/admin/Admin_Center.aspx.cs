/*
 * Admin start page: loads the site settings through the inherited GetRequestWebSet into webSet,
 * and shows ComName from the first row of AdminUser.GetWebPageInfo in lblpagename.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DAL;
using BLL;

namespace GalleNor.admin
{
    public class Admin_Center :GetRequest
    {
        public WebSet webSet;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblpagename;

        protected void Page_Load(object sender, EventArgs e)
        {
            webSet = this.GetRequestWebSet();
            AdminUser admin = new AdminUser();
            DataTable dt = admin.GetWebPageInfo();
            // Assumes GetWebPageInfo returns at least one row.
            lblpagename.Text = dt.Rows[0]["ComName"].ToString();
        }
        public Admin_Center()
        {
        }
    }
}

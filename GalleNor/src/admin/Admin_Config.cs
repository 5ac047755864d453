/*
 * Lets a logged-in administrator view and edit the site's basic settings and store a licence
 * number. On first load BindData copies the first row of the Basic table into the form and, if
 * CMS_Lisans has a row, shows its licence number. Saving trims each text field, passes it through
 * DAL.GetRequest.Filter and sends the values to DAL.AdminUser.UpdateWebBasic, then reports the
 * result with jsAutoMsg. A separate button inserts the licence number and code as a new CMS_LISANS
 * row using OLE DB parameters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GalleNor.admin
{
	public class Admin_Config : DAL.GetRequest
	{
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected TextBox txtWebName;
		protected TextBox txtWebUrl;
		protected TextBox txtsitelogo;
		protected TextBox txtWebTel;
		protected TextBox txtWebFax;
		protected TextBox txtWebEmail;
		protected TextBox txtWebCopyright;
		protected TextBox txtWebKeywords;
		protected TextBox txtWebDescription;
		protected TextBox txtWebKillKeywords;
		protected RadioButtonList rblWebLogStatus;
		protected TextBox txtsitemessage;
		protected Button btnSave;
		protected Label lbllisansstatus;
		protected TextBox txtlisansno;
		protected TextBox txtlisanscode;
		protected Button Button1;
		private string imgValue;
		public string MyValuesmall = string.Empty;
		public string Myimgvalue
		{
			get
			{
				return this.imgValue;
			}
			set
			{
				this.imgValue = value;
			}
		}
		protected string ProImage = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			// A request that fails the cookie check is sent to the login page before any data is
			// read.
			if (!DAL.GetRequest.CheckCookies())
			{
				base.Response.Redirect("login.aspx");
			}
			else
			{
				// Binding only on the first request keeps the values the user typed from being
				// overwritten by the database on postback.
				if (!base.IsPostBack)
				{
					this.BindData();
				}
			}
		}
		private void BindData()
		{
			DataTable basic = DAL.AccessHelper.ExecuteDataTable("select top 1 * from Basic");
			// When the Basic table is empty the form stays blank and the licence table is not read
			// at all.
			if (basic.Rows.Count > 0)
			{
				this.txtsitemessage.Text = basic.Rows[0]["message"].ToString();
				// The stored logstatus text must match the value of one of the list's items for
				// the selection to be set.
				this.rblWebLogStatus.SelectedValue = basic.Rows[0]["logstatus"].ToString();
				this.txtWebName.Text = basic.Rows[0]["sitename"].ToString();
				this.txtWebKeywords.Text = basic.Rows[0]["keyword"].ToString();
				this.txtWebDescription.Text = basic.Rows[0]["description"].ToString();
				this.txtWebCopyright.Text = basic.Rows[0]["copyright"].ToString();
				this.txtsitelogo.Text = basic.Rows[0]["sitelogo"].ToString();
				this.txtWebTel.Text = basic.Rows[0]["webtel"].ToString();
				this.txtWebUrl.Text = basic.Rows[0]["weburl"].ToString();
				this.txtWebFax.Text = basic.Rows[0]["webfax"].ToString();
				string text1 = string.Format("select top 1 * from CMS_Lisans", new object[0]);
				DataTable table2 = DAL.AccessHelper.ExecuteDataTable(text1);
				if (table2.Rows.Count > 0)
				{
					// Reading a column by name throws if CMS_Lisans has no Lisans column, and the
					// catch then shows a fixed placeholder text instead.
					try
					{
						this.txtlisansno.Text = table2.Rows[0]["Lisans"].ToString();
					}
					catch (Exception)
					{
						this.txtlisansno.Text = "Lisans yok";
					}
				}
			}
		}
		protected void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				string stopReadme = string.Empty;
				int siteStatus = 0;
				string siteName = string.Empty;
				string siteRewrite = string.Empty;
				string siteKeywords = string.Empty;
				string siteDescription = string.Empty;
				string siteCopyright = string.Empty;
				string siteRecord = string.Empty;
				string siteLogo = string.Empty;
				string firmName = string.Empty;
				string siteTel = string.Empty;
				string siteAddress = string.Empty;
				// When no status is selected, or its value is not numeric, int.Parse throws and
				// the outer catch shows the error message before anything is saved.
				siteStatus = int.Parse(this.rblWebLogStatus.SelectedValue);
				// Each field below follows the same pattern: text that is blank after trimming
				// becomes an empty string, and any other text is trimmed and passed through
				// Filter.
				if (this.txtsitemessage.Text.Trim() != "")
				{
					stopReadme = DAL.GetRequest.Filter(this.txtsitemessage.Text.Trim());
				}
				else
				{
					stopReadme = "";
				}
				if (this.txtWebName.Text.Trim() != "")
				{
					siteName = DAL.GetRequest.Filter(this.txtWebName.Text.Trim());
				}
				else
				{
					siteName = "";
				}
				if (this.txtWebKeywords.Text.Trim() != "")
				{
					siteKeywords = DAL.GetRequest.Filter(this.txtWebKeywords.Text.Trim());
				}
				else
				{
					siteKeywords = "";
				}
				if (this.txtWebDescription.Text.Trim() != "")
				{
					siteDescription = DAL.GetRequest.Filter(this.txtWebDescription.Text.Trim());
				}
				else
				{
					siteDescription = "";
				}
				string copyrightHtml = DAL.GetRequest.RemoveHTMLForEditor(this.txtWebCopyright.Text);
				if (copyrightHtml != "")
				{
					siteCopyright = DAL.GetRequest.Filter(copyrightHtml);
				}
				else
				{
					siteCopyright = "";
				}
				siteRecord = "";
				if (this.txtsitelogo.Text.Trim() != "")
				{
					siteLogo = DAL.GetRequest.Filter(this.txtsitelogo.Text.Trim());
				}
				else
				{
					siteLogo = "";
				}
				firmName = "";
				if (this.txtWebUrl.Text.Trim() != "")
				{
					siteAddress = DAL.GetRequest.Filter(this.txtWebUrl.Text.Trim());
				}
				else
				{
					siteAddress = "";
				}
				if (this.txtWebTel.Text.Trim() != "")
				{
					siteTel = DAL.GetRequest.Filter(this.txtWebTel.Text.Trim());
				}
				else
				{
					siteTel = "";
				}
				// Only a true result from UpdateWebBasic shows the success message; a false result
				// shows nothing.
				if (DAL.AdminUser.UpdateWebBasic(siteStatus, siteRewrite, stopReadme, siteName, siteKeywords, siteDescription, siteCopyright, siteRecord, siteLogo, firmName, siteAddress, siteTel))
				{
					base.jsAutoMsg("?", "ok!");
				}
			}
			catch (Exception)
			{
				base.jsAutoMsg("?", "error!");
			}
		}
		protected void Button1_Click(object sender, EventArgs e)
		{
			// The OLE DB provider binds ? placeholders by position, so the parameters must stay in
			// the same order as the column list; their names are not used for matching.
			string text1 = "INSERT INTO CMS_LISANS ( [Lisans], [LisansCode] ) VALUES  (?,?)";
			OleDbParameter[] parameters = new OleDbParameter[]
			{
				new OleDbParameter("@Lisans", this.txtlisansno.Text),
				new OleDbParameter("@LisansCode", this.txtlisanscode.Text)
			};
			DAL.AccessHelper.ExecuteNonQuery(text1, parameters);
		}
	}
}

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
			if (!DAL.GetRequest.CheckCookies())
			{
				Response.Redirect("login.aspx");
			}
			else
			{
				if (!IsPostBack)
				{
					this.BindData();
				}
			}
		}
		private void BindData()
		{
			DataTable table1 = DAL.AccessHelper.ExecuteDataTable("select top 1 * from Basic");
			if (table1.Rows.Count > 0)
			{
				this.txtsitemessage.Text = table1.Rows[0]["message"].ToString();
				this.rblWebLogStatus.SelectedValue = table1.Rows[0]["logstatus"].ToString();
				this.txtWebName.Text = table1.Rows[0]["sitename"].ToString();
				this.txtWebKeywords.Text = table1.Rows[0]["keyword"].ToString();
				this.txtWebDescription.Text = table1.Rows[0]["description"].ToString();
				this.txtWebCopyright.Text = table1.Rows[0]["copyright"].ToString();
				this.txtsitelogo.Text = table1.Rows[0]["sitelogo"].ToString();
				this.txtWebTel.Text = table1.Rows[0]["webtel"].ToString();
				this.txtWebUrl.Text = table1.Rows[0]["weburl"].ToString();
				this.txtWebFax.Text = table1.Rows[0]["webfax"].ToString();
				string text1 = string.Format("select top 1 * from CMS_Lisans", new object[0]);
				DataTable table2 = DAL.AccessHelper.ExecuteDataTable(text1);
				if (table2.Rows.Count > 0)
				{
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
				string text1 = string.Empty;
				int num1 = 0;
				string text2 = string.Empty;
				string text3 = string.Empty;
				string text4 = string.Empty;
				string text5 = string.Empty;
				string text6 = string.Empty;
				string text7 = string.Empty;
				string text8 = string.Empty;
				string text9 = string.Empty;
				string text10 = string.Empty;
				string text11 = string.Empty;
				num1 = int.Parse(this.rblWebLogStatus.SelectedValue);
				if (this.txtsitemessage.Text.Trim() != "")
				{
					text1 = DAL.GetRequest.Filter(this.txtsitemessage.Text.Trim());
				}
				else
				{
					text1 = "";
				}
				if (this.txtWebName.Text.Trim() != "")
				{
					text2 = DAL.GetRequest.Filter(this.txtWebName.Text.Trim());
				}
				else
				{
					text2 = "";
				}
				if (this.txtWebKeywords.Text.Trim() != "")
				{
					text4 = DAL.GetRequest.Filter(this.txtWebKeywords.Text.Trim());
				}
				else
				{
					text4 = "";
				}
				if (this.txtWebDescription.Text.Trim() != "")
				{
					text5 = DAL.GetRequest.Filter(this.txtWebDescription.Text.Trim());
				}
				else
				{
					text5 = "";
				}
				string text12 = DAL.GetRequest.RemoveHTMLForEditor(this.txtWebCopyright.Text);
				if (text12 != "")
				{
					text6 = DAL.GetRequest.Filter(text12);
				}
				else
				{
					text6 = "";
				}
				text7 = "";
				if (this.txtsitelogo.Text.Trim() != "")
				{
					text8 = DAL.GetRequest.Filter(this.txtsitelogo.Text.Trim());
				}
				else
				{
					text8 = "";
				}
				text9 = "";
				if (this.txtWebUrl.Text.Trim() != "")
				{
					text11 = DAL.GetRequest.Filter(this.txtWebUrl.Text.Trim());
				}
				else
				{
					text11 = "";
				}
				if (this.txtWebTel.Text.Trim() != "")
				{
					text10 = DAL.GetRequest.Filter(this.txtWebTel.Text.Trim());
				}
				else
				{
					text10 = "";
				}
				if (DAL.AdminUser.UpdateWebBasic(num1, text3, text1, text2, text4, text5, text6, text7, text8, text9, text11, text10))
				{
					jsAutoMsg("?", "ok!");
				}
			}
			catch (Exception)
			{
				jsAutoMsg("?", "error!");
			}
		}
		protected void Button1_Click(object sender, EventArgs e)
		{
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

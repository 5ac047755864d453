using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GalleNor.admin
{
	public class GuestBookDetail : DAL.GetRequest
	{
		protected HtmlForm form1;
		protected HiddenField HiddUserID;
		protected HtmlGenericControl sn1;
		protected Label LabTitle;
		protected HtmlGenericControl sn2;
		protected Label LabName;
		protected HtmlGenericControl sn3;
		protected RadioButtonList radSex;
		protected HtmlGenericControl sn4;
		protected Label LabEmail;
		protected HtmlGenericControl sn5;
		protected Label LabTel;
		protected HtmlGenericControl sn10;
		protected Label LabContent;
		protected HtmlGenericControl sn11;
		protected Label LabIP;
		protected HtmlGenericControl sn12;
		protected Label LabDate;
		protected HtmlGenericControl sn14;
		protected FredCK.FCKeditorV2.FCKeditor Resumes;
		protected Button btnServer;
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				if (!DAL.GetRequest.CheckCookies())
				{
					Response.Redirect("login.aspx");
				}
				else
				{
					if (!IsPostBack)
					{
						this.ShowInfo();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		private void ShowInfo()
		{
			DAL.AdminUser userClass = new DAL.AdminUser();
			try
			{
				int num1 = int.Parse(Request.QueryString["id"]);
				this.ViewState["id"] = num1;
				DataTable table1 = userClass.GetTableByID("GuestBook", num1);
				this.LabTitle.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_Tittle"].ToString());
				this.LabName.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_Name"].ToString());
				this.LabEmail.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_Email"].ToString());
				this.LabTel.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_Tel"].ToString());
				this.LabContent.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_Content"].ToString());
				this.LabIP.Text = HttpUtility.HtmlEncode(table1.Rows[0]["G_IP"].ToString());
				this.LabDate.Text = DateTime.Parse(table1.Rows[0]["G_Date"].ToString()).ToShortDateString();
				this.Resumes.Value = table1.Rows[0]["G_Resumes"].ToString();
			}
			catch (Exception)
			{
				jsAutoMsg("ErrMsg.aspx?aspxerrorpath=/admin/admin_GuestBookDetail.aspx", "ReBack");
			}
		}
		protected void btnServer_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.ViewState["id"] != "")
				{
					int num1 = Convert.ToInt32(this.ViewState["id"].ToString());
					BLL.TGuestBook tGuestBook1 = new BLL.TGuestBook();
					tGuestBook1.G_ResumesTime = DateTime.Now;
					tGuestBook1.ID = num1;
					string text1 = DAL.GetRequest.RemoveHTMLForEditor(this.Resumes.Value);
					text1 = DAL.GetRequest.WipeScript(text1);
					tGuestBook1.G_Resumes = text1;
					if (DAL.GetRequest.GetCookie("LoginName") != "")
					{
						tGuestBook1.G_ResumesName = DAL.GetRequest.GetCookie("LoginName").ToString();
					}
					else
					{
						tGuestBook1.G_ResumesName = "";
					}
					if (DAL.AdminUser.UpdateGuestbook(num1, tGuestBook1.G_Resumes, tGuestBook1.G_ResumesTime))
					{
						jsAutoMsg("admin_GuestBook.aspx", "操作成功");
					}
				}
			}
			catch (Exception)
			{
				jsAutoMsg("admin_GuestBookDetail.aspx", "传参失败");
			}
		}
	}
}

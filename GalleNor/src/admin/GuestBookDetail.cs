/*
 * Shows one guest book entry to a logged-in administrator and saves the administrator's reply.
 * ShowInfo reads the entry whose id is in the query string, keeps that id in ViewState, fills the
 * labels with HTML-encoded values and puts the stored reply in the editor. The reply button reads
 * the id back from ViewState, removes editor HTML and scripts from the reply, and stores it with
 * the current time through DAL.AdminUser.UpdateGuestbook.
 */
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
			// Any exception during loading is swallowed, so the page renders with whatever had
			// been filled before the failure.
			try
			{
				if (!DAL.GetRequest.CheckCookies())
				{
					base.Response.Redirect("login.aspx");
				}
				else
				{
					if (!base.IsPostBack)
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
				int id = int.Parse(base.Request.QueryString["id"]);
				// The id is kept in ViewState because the reply handler runs on a postback and
				// must update the same entry.
				this.ViewState["id"] = id;
				DataTable guestBook = userClass.GetTableByID("GuestBook", id);
				// Fields entered by guests are HTML-encoded before display, while the stored reply
				// goes into the editor unencoded.
				this.LabTitle.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_Tittle"].ToString());
				this.LabName.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_Name"].ToString());
				this.LabEmail.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_Email"].ToString());
				this.LabTel.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_Tel"].ToString());
				this.LabContent.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_Content"].ToString());
				this.LabIP.Text = HttpUtility.HtmlEncode(guestBook.Rows[0]["G_IP"].ToString());
				this.LabDate.Text = DateTime.Parse(guestBook.Rows[0]["G_Date"].ToString()).ToShortDateString();
				this.Resumes.Value = guestBook.Rows[0]["G_Resumes"].ToString();
			}
			catch (Exception)
			{
				// A missing or non-numeric id, or an id with no matching row, ends here and sends
				// the user to the error page.
				base.jsAutoMsg("ErrMsg.aspx?aspxerrorpath=/admin/admin_GuestBookDetail.aspx", "ReBack");
			}
		}
		protected void btnServer_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.ViewState["id"] != "")
				{
					int id = Convert.ToInt32(this.ViewState["id"].ToString());
					BLL.TGuestBook reply = new BLL.TGuestBook();
					reply.G_ResumesTime = DateTime.Now;
					reply.ID = id;
					// The reply is cleaned in two steps: editor HTML is removed first, then
					// WipeScript is applied to that result.
					string replyHtml = DAL.GetRequest.RemoveHTMLForEditor(this.Resumes.Value);
					replyHtml = DAL.GetRequest.WipeScript(replyHtml);
					reply.G_Resumes = replyHtml;
					if (DAL.GetRequest.GetCookie("LoginName") != "")
					{
						reply.G_ResumesName = DAL.GetRequest.GetCookie("LoginName");
					}
					else
					{
						reply.G_ResumesName = "";
					}
					if (DAL.AdminUser.UpdateGuestbook(id, reply.G_Resumes, reply.G_ResumesTime))
					{
						base.jsAutoMsg("admin_GuestBook.aspx", "操作成功");
					}
				}
			}
			catch (Exception)
			{
				base.jsAutoMsg("admin_GuestBookDetail.aspx", "传参失败");
			}
		}
	}
}

/*
 * Edits an existing administrator account. On first load the page requires a numeric ID parameter.
 * ShowInfo then loads the Manager row keyed by the integer in the ManagerName query value and
 * fills the name, lock state, real name, email and account type controls. Saving checks the name
 * and password, encrypts the password with DESEncrypt, builds a pipe-wrapped rights string for
 * types above 1, and calls DAL.AdminUser.UpdateManager.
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
	public class ManagerEdit : DAL.GetRequest
	{
		public int Id;
		protected string strLevel;
		protected int strType;
		protected HtmlForm form1;
		protected TextBox txtUserName;
		protected TextBox txtUserPwd;
		protected TextBox txtUserPwd1;
		protected RadioButtonList rblIsLock;
		protected ListItem option1;
		protected ListItem option2;
		protected TextBox txtReadName;
		protected TextBox txtUserEmail;
		protected RadioButtonList rblUserType;
		protected Button btnSave;
		protected void Page_Load(object sender, EventArgs e)
		{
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
						// A missing or non-numeric ID shows a prompt, and the record is not
						// loaded.
						if (!int.TryParse(base.Request.Params["ID"], out this.Id))
						{
							base.JscriptMsg(350, 230, "操作提示！", "ParaNumberisnotright。", "back", "BACK");
						}
						else
						{
							this.ShowInfo(this.Id);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		private void ShowInfo(int Id)
		{
			DAL.AdminUser userClass = new DAL.AdminUser();
			if (base.Request.QueryString["ManagerName"] != null && base.Request.QueryString["ManagerName"] != "")
			{
				int managerId = Convert.ToInt32(base.Request.QueryString["ManagerName"].ToString());
				DataTable manager = userClass.GetTableByID("Manager", managerId);
				this.txtUserName.Text = manager.Rows[0]["ManagerName"].ToString();
				// A locked account selects the second lock option and an unlocked account selects
				// the first.
				if (bool.Parse(manager.Rows[0]["Lockedup"].ToString()))
				{
					this.rblIsLock.Items[1].Selected = true;
				}
				else
				{
					this.rblIsLock.Items[0].Selected = true;
				}
				this.txtReadName.Text = manager.Rows[0]["readname"].ToString();
				this.txtUserEmail.Text = manager.Rows[0]["Email"].ToString();
				// When the licence check fails, the account type list is disabled and cannot be
				// changed on this page.
				if (!DAL.AdminUser.CheckLisans())
				{
					this.rblUserType.Enabled = false;
				}
				this.strLevel = manager.Rows[0]["SuperLevel"].ToString();
				this.strType = int.Parse(manager.Rows[0]["Type"].ToString());
				// Types 1, 2 and 3 select list items 0, 1 and 2; any other value leaves the list
				// with no selection.
				if (this.strType == 1)
				{
					this.rblUserType.Items[0].Selected = true;
				}
				if (this.strType == 2)
				{
					this.rblUserType.Items[1].Selected = true;
				}
				if (this.strType == 3)
				{
					this.rblUserType.Items[2].Selected = true;
				}
			}
		}
		protected void btnSave_Click(object sender, EventArgs e)
		{
			string confirmPassword = this.txtUserPwd1.Text.Trim();
			string userRights = string.Empty;
			try
			{
				int userType = Convert.ToInt32(this.rblUserType.SelectedValue);
				// For types above 1 the posted cbLevel value is wrapped in pipes, so "a,b" becomes
				// "|a,b|"; if cbLevel is absent, Trim throws and the catch reports the failure.
				if (userType > 1)
				{
					userRights = "|" + base.Request.Form["cbLevel"].Trim() + "|";
				}
				if (base.Request.QueryString["ManagerName"] != null && base.Request.QueryString["ManagerName"] != "")
				{
					string errors = "";
					BLL.TManager manager = new BLL.TManager();
					if (object.Equals(this.txtUserName.Text.Trim(), ""))
					{
						// Each missing field adds its quoted name followed by a slash; with both
						// fields blank this gives two names and a trailing slash, which the step
						// below removes.
						errors = errors + "“UserNick”" + "/";
					}
					else
					{
						manager.ManagerName = this.txtUserName.Text.Trim();
					}
					if (object.Equals(this.txtUserPwd.Text.Trim(), ""))
					{
						errors = errors + "“UserPassWord”" + "/";
					}
					else
					{
						if (confirmPassword.Equals(this.txtUserPwd.Text.Trim()))
						{
							if (!string.IsNullOrEmpty(this.txtUserPwd.Text.Trim()))
							{
								manager.PassWord = DAL.DESEncrypt.Encrypt(this.txtUserPwd.Text.Trim());
							}
						}
						else
						{
							// If the two password boxes differ, a message is shown and the handler
							// returns without saving.
							base.jsLayMsg(350, 200, "aaaa", "bbbbbbbbbbb！", "", "no");
							return;
						}
					}
					if (errors != "")
					{
						errors = errors.Substring(0, errors.Length - 1);
					}
					manager.ID = Convert.ToInt32(base.Request.QueryString["ManagerName"].ToString());
					// A selected value of "0" marks the account as locked; any other value unlocks
					// it.
					if (this.rblIsLock.SelectedValue == "0")
					{
						manager.Lockedup = true;
					}
					else
					{
						manager.Lockedup = false;
					}
					// The update runs only when no field was missing; otherwise nothing is saved
					// and no message is shown.
					if (errors == "" && DAL.AdminUser.UpdateManager(manager.ID, manager.PassWord, manager.Lockedup, this.txtUserEmail.Text.Trim(), userType, userRights, this.txtReadName.Text.Trim()))
					{
						base.jsAutoMsg("?", "Successful operation");
					}
				}
			}
			catch (Exception)
			{
				base.jsAutoMsg("?", "operation failure");
			}
		}
	}
}

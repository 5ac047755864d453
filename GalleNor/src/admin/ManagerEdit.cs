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
					Response.Redirect("login.aspx");
				}
				else
				{
					if (!IsPostBack)
					{
						if (!int.TryParse(Request.Params["ID"], out this.Id))
						{
							JscriptMsg(350, 230, "操作提示！", "ParaNumberisnotright。", "back", "BACK");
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
			if (Request.QueryString["ManagerName"] != null && Request.QueryString["ManagerName"] != "")
			{
				int num1 = Convert.ToInt32(Request.QueryString["ManagerName"].ToString());
				DataTable table1 = userClass.GetTableByID("Manager", num1);
				this.txtUserName.Text = table1.Rows[0]["ManagerName"].ToString();
				if (bool.Parse(table1.Rows[0]["Lockedup"].ToString()))
				{
					this.rblIsLock.Items[1].Selected = true;
				}
				else
				{
					this.rblIsLock.Items[0].Selected = true;
				}
				this.txtReadName.Text = table1.Rows[0]["readname"].ToString();
				this.txtUserEmail.Text = table1.Rows[0]["Email"].ToString();
				if (!DAL.AdminUser.CheckLisans())
				{
					this.rblUserType.Enabled = false;
				}
				this.strLevel = table1.Rows[0]["SuperLevel"].ToString();
				this.strType = int.Parse(table1.Rows[0]["Type"].ToString());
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
			string text1 = this.txtUserPwd1.Text.Trim();
			string text2 = string.Empty;
			try
			{
				int num1 = Convert.ToInt32(this.rblUserType.SelectedValue);
				if (num1 > 1)
				{
					text2 = "|" + Request.Form["cbLevel"].Trim() + "|";
				}
				if (Request.QueryString["ManagerName"] != null && Request.QueryString["ManagerName"] != "")
				{
					string text3 = "";
					BLL.TManager tManager1 = new BLL.TManager();
					if (object.Equals(this.txtUserName.Text.Trim(), ""))
					{
						text3 = text3 + "“UserNick”" + "/";
					}
					else
					{
						tManager1.ManagerName = this.txtUserName.Text.Trim();
					}
					if (object.Equals(this.txtUserPwd.Text.Trim(), ""))
					{
						text3 = text3 + "“UserPassWord”" + "/";
					}
					else
					{
						if (text1.Equals(this.txtUserPwd.Text.Trim()))
						{
							if (!string.IsNullOrEmpty(this.txtUserPwd.Text.Trim()))
							{
								string text4 = DAL.DESEncrypt.Encrypt(this.txtUserPwd.Text.Trim());
								tManager1.PassWord = text4;
							}
						}
						else
						{
							jsLayMsg(350, 200, "aaaa", "bbbbbbbbbbb！", "", "no");
							return;
						}
					}
					if (text3 != "")
					{
						text3 = text3.Substring(0, text3.Length - 1);
					}
					int num4 = Convert.ToInt32(Request.QueryString["ManagerName"].ToString());
					tManager1.ID = num4;
					if (this.rblIsLock.SelectedValue == "0")
					{
						tManager1.Lockedup = true;
					}
					else
					{
						tManager1.Lockedup = false;
					}
					if (text3 == "" && DAL.AdminUser.UpdateManager(tManager1.ID, tManager1.PassWord, tManager1.Lockedup, this.txtUserEmail.Text.Trim(), num1, text2, this.txtReadName.Text.Trim()))
					{
						jsAutoMsg("?", "Successful operation");
					}
				}
			}
			catch (Exception)
			{
				jsAutoMsg("?", "operation failure");
			}
		}
	}
}

/*
 * An admin page that manages top-level menu entries (ClassId '0') from RCMS_Menu, listed in a
 * Repeater by SequenceNo. New entries are created only after a numeric check and a duplicate-name
 * check, and take the table's maximum sequence plus one. Row commands toggle an entry's status,
 * delete one entry, or delete all checked entries, and each of these rebinds the list. While
 * binding, each row's buttons are adjusted using column 8 of its data and whether any rows name it
 * as their ClassId.
 */
namespace GalleNor.admin
{
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using DAL;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    public class MenuList : GetRequest
    {
        
        protected HtmlForm form1;
        
        protected Label lblMessage;
        
        protected TextBox txtmenuName;
        
        protected RadioButtonList rblist;
        
        protected Label idx;
        
        protected TextBox txtsequenceNo;
        
        protected Label Label2;
        
        protected TextBox txtmenuLink;
        
        protected Button Button1;
        
        protected Repeater rptList;
        
        protected PageControl PageControl1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Unauthenticated visitors are redirected to the login page; exceptions thrown
                // anywhere in this method are swallowed by the empty catch.
                if (!GetRequest.CheckCookies())
                {
                    this.Response.Redirect("login.aspx");
                }
                else
                {
                    // The list binds only on the first request; every handler below rebinds it
                    // itself after changing data.
                    if (!this.IsPostBack)
                        BindMenuList();
                }
            }
            catch (Exception){  }
        }

         private void BindMenuList()
         {
             AdminUser user = new AdminUser();
             // ClassId '0' marks top-level rows; child rows hold their parent's id in ClassId,
             // which is what the count in rptList_ItemDataBound relies on.
             DataTable dataTable = user.GetCategory("select * from [RCMS_Menu] where ClassId='0' order By SequenceNo ASC");
             this.rptList.DataSource = dataTable.DefaultView;
             this.rptList.DataBind();
         }

         protected void lbtnUpdate_Command(object sender, CommandEventArgs e)
         {
             // The argument is expected as "id,bool", for example "12,True", which gives menuId 12
             // and the current status true. Without a comma, IndexOf returns -1 and Substring(0,
             // -1) throws.
             string str = e.CommandArgument.ToString();
             int pos = str.IndexOf(",");
             if ((pos >= -1) && ((pos + 1) <= str.Length))
             {
                 int menuId = Convert.ToInt32(str.Substring(0, pos));
                 bool flag = Convert.ToBoolean(str.Substring(pos + 1));
                 // The parsed status is inverted, so "12,True" stores false and "12,False" stores
                 // true.
                 if (flag)
                 {
                     flag = false;
                 }
                 else
                 {
                     flag = true;
                 }
                 AdminUser.MenuDurumupdate(menuId, "RCMS_Menu", "MenuID", flag);
                 this.BindMenuList();
             }
         }

         protected void btnSave_Click(object sender, EventArgs e)
         {
             AdminUser user = new AdminUser();
             // Non-numeric text in the sequence box stops creation with a popup before any
             // database work.
             if (!Common.CheckNum(this.txtsequenceNo.Text))
             {
                 this.jsLayMsg(350, 200, "错误信息", "菜单的防伪码必须是数字！", "", "关闭窗口");
             }
             else
             {
                 // Single quotes are doubled so a name such as O'Neil is compared as a literal
                 // value; a count above zero means the name is already taken.
                 string sql = string.Format("select count(1) from [RCMS_Menu] where MenuName='{0}' ", this.txtmenuName.Text.Replace("'", "''"));
                 DataTable table = AccessHelper.ExecuteDataTable(sql);
                 if (table.Rows.Count > 0 && Convert.ToInt32(table.Rows[0][0]) > 0)
                 {
                     this.jsLayMsg(350, 200, "错误信息", "菜单名称已经存在！", "", "关闭窗口");
                 }
                 else
                 {
                     DataTable maxSequence = user.GetTableMaxSequence("[RCMS_Menu]", "MenuID");
                     user.GetTableMaxSequence("[RCMS_Menu]", "MenuID");
                     // The new entry's sequence is the first cell of the max query plus one; a
                     // maximum of 7 gives 8.
                     int sequence = int.Parse(maxSequence.Rows[0][0].ToString());
                     sequence++;
                     // This default link is used when the link box is blank or only whitespace. A
                     // non-blank link is stored untrimmed.
                     string link = "/include/webmain.aspx?action=3&&ClassID=0";
                     if (!string.IsNullOrEmpty(this.txtmenuLink.Text.Trim()))
                     {
                         link = this.txtmenuLink.Text;
                     }
                     AdminUser.CreateMenu(this.txtmenuName.Text, link, sequence, int.Parse(this.rblist.SelectedValue), 0);
                     this.jsAutoMsg("新菜单成功", "MenuList.aspx");
                 }
             }
         }

         protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e)
         {
             if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
             {
                 // ItemArray[8] is read by position from select *, so its meaning depends on the
                 // table's column order. A value of "0" hides delete and disables edit and look
                 // for that row.
                 if (((DataRowView)e.Item.DataItem).Row.ItemArray[8].ToString() == "0")
                 {
                     LinkButton deleteButton = (LinkButton)e.Item.FindControl("lnkDel");
                     if (deleteButton != null)
                     {
                         deleteButton.Visible = false;
                     }
                     HyperLink editLink = (HyperLink)e.Item.FindControl("hplbtnEdit");
                     if (editLink != null)
                     {
                         editLink.Enabled = false;
                     }
                     LinkButton lookButton = (LinkButton)e.Item.FindControl("lbtnLook");
                     if (lookButton != null)
                     {
                         lookButton.Enabled = false;
                     }
                 }
                 // Column 0 is treated as the menu id. Rows with no children get the img_arrow3
                 // background and rows with children get img_arrow2; the text is cleared so only
                 // the image shows.
                 if (GetRequest.isNum(((DataRowView)e.Item.DataItem).Row.ItemArray[0].ToString()))
                 {
                     string sql = string.Format("select count(*) from RCMS_Menu where [ClassId]='{0}'", int.Parse(((DataRowView)e.Item.DataItem).Row.ItemArray[0].ToString()));
                     DataTable table = AccessHelper.ExecuteDataTable(sql);
                     if (table.Rows.Count > 0)
                     {
                         LinkButton lookButton = (LinkButton)e.Item.FindControl("lbtnLook");
                         if (Convert.ToInt32(table.Rows[0][0]) == 0)
                         {
                             if (lookButton != null)
                             {
                                 lookButton.Text = "";
                                 lookButton.Attributes.Add("style", "background:url(sys_img/img_arrow3.gif) no-repeat;display:inline-block;");
                             }
                         }
                         else if (lookButton != null)
                         {
                             lookButton.Text = "";
                             lookButton.Attributes.Add("style", "background:url(sys_img/img_arrow2.gif) no-repeat;display:inline-block;");
                         }
                     }
                 }
             }
         }

         protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
         {
             // The id comes from the row's lbltablenameID label. Only the "tablename_Click"
             // command deletes; any other command just rebinds.
             int id = Convert.ToInt32(((Label)e.Item.FindControl("lbltablenameID")).Text);
             AdminUser user = new AdminUser();
             user.GetTableByID("[RCMS_Menu]", id);
             if (e.CommandName == "tablename_Click")
             {
                 AdminUser.DeleteBytable("[RCMS_Menu]", id);
             }
             this.BindMenuList();
         }

         protected void lbtnDel_Click(object sender, EventArgs e)
         {
             // Every row is scanned, and each row whose idxsx checkbox is ticked is deleted by its
             // label id; the list rebinds once after the loop.
             for (int i = 0; i < this.rptList.Items.Count; i++)
             {
                 int pkid = Convert.ToInt32(((Label)this.rptList.Items[i].FindControl("lbltablenameID")).Text);
                 CheckBox box = (CheckBox)this.rptList.Items[i].FindControl("idxsx");
                 if (box.Checked)
                 {
                     AdminUser.DeleteBytable("[RCMS_Menu]", pkid);
                 }
             }
             this.BindMenuList();
         }

         public MenuList()
         {
         }
    }
}

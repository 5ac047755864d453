/*
 * Creates a manager account from the admin form. On save it checks the name and password fields
 * and encrypts the password with DESEncrypt. It builds a rights string for higher user types and
 * passes everything to AdminUser.CreateNewManager. Results are reported through the jsLayMsg and
 * jsAutoMsg helpers from GetRequest.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using BLL;

namespace GalleNor.admin
{
    public class ManagerAdd : GetRequest
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtUserPwd;
        protected global::System.Web.UI.WebControls.TextBox txtUserPwd1;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsLock;
        protected global::System.Web.UI.WebControls.ListItem option1;
        protected global::System.Web.UI.WebControls.ListItem option2;
        protected global::System.Web.UI.WebControls.TextBox txtReadName;
        protected global::System.Web.UI.WebControls.TextBox txtUserEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList rblUserType;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any exception inside the try ends in the single generic message of the catch block. That
        /// includes a non-numeric user type, a missing rights form field or a failure inside
        /// CreateNewManager.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string userRights = string.Empty;
            string realName = txtReadName.Text.Trim();
            string email = txtUserEmail.Text.Trim();
            try
            {
                // Convert.ToInt32 throws FormatException when no user type is selected, because an
                // empty SelectedValue is not numeric.
                int userType = Convert.ToInt32(rblUserType.SelectedValue);
                // Only types above 1 get a rights string, which wraps the trimmed posted field
                // between two fixed strings. If that form field is absent, Trim throws and the
                // catch handles it. Types 0 and 1 keep an empty string.
                if (userType > 1)
                {
                    userRights = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23570) + base.Request.Form[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23576)].Trim() + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23594);
                }
                string errors = "";
                TManager tManager = new TManager();
                // Each required-field check shows its own dialog and returns. The first empty
                // field therefore stops the save, and later fields are not checked.
                if (object.Equals(txtUserName.Text.Trim(), ""))
                {
                    errors += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23600);
                    jsLayMsg(350, 200, StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23628), StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23654), "", StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23774));
                    return;
                }
                tManager.ManagerName = txtUserName.Text.Trim();
                if (object.Equals(txtUserPwd.Text.Trim(), ""))
                {
                    errors += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23788);
                    jsLayMsg(350, 200, StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23824), StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23850), "", StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23954));
                    return;
                }
                // Only the DES-encrypted form of the trimmed password is stored on the TManager
                // and passed to CreateNewManager.
                string password = DESEncrypt.Encrypt(txtUserPwd.Text.Trim());
                tManager.PassWord = password;
                if (errors != "")
                {
                    errors = errors.Substring(0, errors.Length - 1);
                }
                // The account is locked only when the selected value equals this fixed string. Any
                // other selection, including none, leaves it unlocked.
                if (rblIsLock.SelectedValue == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23968))
                {
                    tManager.Lockedup = true;
                }
                else
                {
                    tManager.Lockedup = false;
                }
                if (errors == "")
                {
                    // A false return from CreateNewManager shows no message; the user is told only
                    // of success.
                    if (AdminUser.CreateNewManager(tManager.ManagerName, tManager.PassWord, tManager.Lockedup, realName, email, userType, userRights))
                    {
                        jsAutoMsg(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23982), StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24052));
                    }
                }
                else
                {
                    jsLayMsg(350, 200, StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24088), StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24114), "", StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24226));
                }
            }
            catch (Exception)
            {
                jsAutoMsg(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24240), StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(24300));
            }
        }
    }
}

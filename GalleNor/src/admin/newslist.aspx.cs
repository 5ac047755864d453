/*
 * Drives the admin news list. After a cookie check it pages records through PageControl1 into the
 * repeater and fills a category drop-down. It also handles per-row toggle and delete commands,
 * bulk delete, and keyword/category search. The filter is a SQL fragment carried between requests
 * in session state. BindData is the one refresh point each handler calls after changing data or
 * the filter. Search does not bind directly: it stores the filter and redirects, and the next
 * request's BindData picks up a session filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;

namespace GalleNor.admin
{
    public class NewsList : GetRequest
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlClassId;
        protected global::System.Web.UI.WebControls.TextBox txtKeywords;
        protected global::System.Web.UI.WebControls.Button btnSelect;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected PageControl PageControl1;
        protected global::System.Web.UI.WebControls.LinkButton lbtnDel;
        /// <summary>
        /// A new page instance serves each request, so this starts at 0. Only
        /// ddlClassId_SelectedIndexChanged sets it, just before calling BindData.
        /// </summary>
        private int selectedClassId;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests failing the cookie check are redirected and nothing is bound.
            if (!GetRequest.CheckCookies())
            {
                base.Response.Redirect(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21410));
                return;
            }
            // Binding only on the first GET keeps postbacks from rebuilding the lists.
            // BindCategory appends without clearing, so running it again would duplicate the
            // category entries.
            if (!base.IsPostBack)
            {
                BindData();
                BindCategory();
            }
        }

        private void BindData()
        {
            string where = "";
            // A positive selectedClassId becomes a fixed clause prefix followed by the number; for
            // example, 7 appends "7" to that prefix. A value of 0 or less leaves the filter empty.
            if (selectedClassId > 0)
            {
                where = where + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21434) + selectedClassId;
            }
            else
            {
                where = "";
            }
            string url = base.Request.RawUrl;
            // The URL is kept up to the marker string, and a fixed suffix is appended for the
            // pager. If RawUrl lacks the marker, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            url = url.Substring(0, url.IndexOf(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21468))) + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21482);
            PageControl1.Strurl = url;
            PageControl1.Table = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21496);
            PageControl1.FldName = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21646);
            PageControl1.StrGetFields = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21670);
            PageControl1.PageSize = 15;
            PageControl1.Orderby = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21700);
            PageControl1.TableId = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21726);
            // When the query string carries a page value, that page is shown. A filter stored in
            // session replaces the one built from selectedClassId, so paging keeps a saved search.
            // Convert.ToInt32 throws on a non-numeric page value.
            if (base.Request.QueryString[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21738)] != "" && base.Request.QueryString[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21750)] != null)
            {
                PageControl1.Pageindex = Convert.ToInt32(base.Request.QueryString[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21762)].ToString());
                if (base.Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21774)] != null)
                {
                    where = base.Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21794)].ToString();
                }
                PageControl1.Where = where;
                DataTable dataTable = PageControl1.BindViewDesc();
                rptList.DataSource = dataTable.DefaultView;
                rptList.DataBind();
                return;
            }
            // Without a page value, page 1 is shown and the current filter is written to session.
            // An empty filter here therefore replaces any stored one.
            PageControl1.Pageindex = 1;
            PageControl1.Where = where;
            base.Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21814)] = where;
            DataTable dataTable2 = PageControl1.BindViewDesc();
            rptList.DataSource = dataTable2.DefaultView;
            rptList.DataBind();
        }

        private void BindCategory()
        {
            AdminUser adminUser = new AdminUser();
            // This first entry has an empty value. btnSelect_Click treats it as no category
            // filter, and ddlClassId_SelectedIndexChanged turns it into 0.
            ddlClassId.Items.Add(new ListItem(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21834), ""));
            DataTable category = adminUser.GetCategory(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21852));
            // With no category rows, only the empty-value entry remains.
            if (category.Rows.Count == 0)
            {
                return;
            }
            foreach (DataRow row in category.Rows)
            {
                ddlClassId.Items.Add(new ListItem(row[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21888)].ToString(), row[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21906)].ToString()));
            }
        }

        /// <summary>
        /// An empty string gives an empty result. Otherwise Convert.ToDateTime parses the text and
        /// ToShortDateString formats it in the current culture. Text that is not a date throws
        /// FormatException.
        /// </summary>
        public string GetShortDate(string dateStr)
        {
            if (dateStr != string.Empty)
            {
                return Convert.ToDateTime(dateStr).ToShortDateString();
            }
            return string.Empty;
        }

        protected void ddlClassId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // TryParse sets selectedClassId to 0 when parsing fails, as with the empty first
            // entry, so BindData builds no category clause.
            int.TryParse(ddlClassId.SelectedValue, out selectedClassId);
            BindData();
        }

        public string GetNewTitle(string Title, string strID, string IsTop, string IsRecommend, string IsHotspot, string Picture)
        {
            // The title is passed to CutString with 75, and a fixed string is appended. One marker
            // is then added for each flag argument equal to its expected value, and one when
            // Picture is non-empty. A null flag argument throws on Equals.
            string shortTitle = GetRequest.CutString(Title, 75);
            string result = shortTitle + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21914);
            if (IsTop.Equals(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21924)))
            {
                result += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21930);
            }
            if (IsRecommend.Equals(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21994)))
            {
                result += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22000);
            }
            if (IsHotspot.Equals(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22076)))
            {
                result += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22082);
            }
            if (Picture != "")
            {
                result += StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22154);
            }
            return result;
        }

        protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int id = Convert.ToInt32(((Label)e.Item.FindControl(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22222))).Text);
            AdminUser adminUser = new AdminUser();
            int secondFlag = 0;
            int firstFlag = 0;
            int thirdFlag = 0;
            int fourthFlag = 0;
            string strSql = "";
            string sqlString = "";
            // The row is read before the command is examined, so every command, delete included,
            // needs the record to exist. Rows[0] throws otherwise, and all four flag columns must
            // parse as integers.
            DataTable tableByID = adminUser.GetTableByID(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22236), id);
            firstFlag = int.Parse(tableByID.Rows[0][StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22264)].ToString());
            secondFlag = int.Parse(tableByID.Rows[0][StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22286)].ToString());
            thirdFlag = int.Parse(tableByID.Rows[0][StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22300)].ToString());
            fourthFlag = int.Parse(tableByID.Rows[0][StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22322)].ToString());
            // The toggle branches compare the lower-cased command name. When the tested flag is 1,
            // two statements run, one from each format string, both formatted with the same strSql
            // and the id. Any other flag value runs only the second format, with the alternate
            // strSql.
            string command = e.CommandName.ToLower();
            if (command == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22348))
            {
                if (firstFlag == 1)
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22420);
                    sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22446), strSql, id);
                    AccessHelper.ExecuteNonQuery(sqlString, null);
                }
                else
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22534);
                }
                sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22560), strSql, id);
                AccessHelper.ExecuteNonQuery(sqlString, null);
            }
            else if (command == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22366))
            {
                if (secondFlag == 1)
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22648);
                    sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22666), strSql, id);
                    AccessHelper.ExecuteNonQuery(sqlString, null);
                }
                else
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22754);
                }
                sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22772), strSql, id);
                AccessHelper.ExecuteNonQuery(sqlString, null);
            }
            else if (command == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22384))
            {
                if (fourthFlag == 1)
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22860);
                    sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22890), strSql, id);
                    AccessHelper.ExecuteNonQuery(sqlString, null);
                }
                else
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22978);
                }
                sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23008), strSql, id);
                AccessHelper.ExecuteNonQuery(sqlString, null);
            }
            else if (command == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(22402))
            {
                if (thirdFlag == 1)
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23096);
                    sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23122), strSql, id);
                    AccessHelper.ExecuteNonQuery(sqlString, null);
                }
                else
                {
                    strSql = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23210);
                }
                sqlString = string.Format(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23236), strSql, id);
                AccessHelper.ExecuteNonQuery(sqlString, null);
            }
            // Delete compares the unmodified CommandName, so unlike the branches above this match
            // is case-sensitive.
            if (e.CommandName == StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23324))
            {
                AdminUser.DeleteBytable(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23348), id);
            }
            // Rebinding refreshes the list. Since selectedClassId is 0 here, a URL without a page
            // value stores an empty filter, as BindData describes.
            BindData();
        }

        protected void lbtnDel_Click(object sender, EventArgs e)
        {
            // The id label is parsed before the checkbox is examined, so every row's label must
            // hold an integer, checked or not. Each checked row is deleted with its own
            // DeleteBytable call.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int id = Convert.ToInt32(((Label)rptList.Items[i].FindControl(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23376))).Text);
                if (((CheckBox)rptList.Items[i].FindControl(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23390))).Checked)
                {
                    AdminUser.DeleteBytable(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23404), id);
                }
            }
            BindData();
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            string where = "";
            string keywords = txtKeywords.Text.Trim();
            string classId = ddlClassId.SelectedValue;
            // Keywords pass through GetRequest.Filter and are wrapped between two fixed strings.
            // The filtered class id follows its own prefix, and both parts are concatenated in
            // that order when given.
            if (keywords != "")
            {
                where = where + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23432) + GetRequest.Filter(keywords) + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23472);
            }
            if (classId != "")
            {
                where = where + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23480) + GetRequest.Filter(classId);
            }
            // The filter goes to session, and the page redirects to the base URL plus a fixed
            // suffix. BindData on the following request rebuilds the list. The same missing-marker
            // ArgumentOutOfRangeException applies here.
            base.Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23508)] = where;
            string url = base.Request.RawUrl;
            url = url.Substring(0, url.IndexOf(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23528))) + StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(23542);
            base.Response.Redirect(url);
            base.Response.End();
        }
    }
}

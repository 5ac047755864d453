/*
 * Shows one picture record chosen by the numeric PictureID query string, with links to the
 * neighbouring records by id. On the first request Page_Load checks the id, stores it in GetId and
 * calls RptBind. RptBind runs three Access queries and writes HTML into the literals and into the
 * title label in the master's MainContent. A missing id sends the visitor to Picturelist.aspx, a
 * non-numeric id gets an alert and an ended response, and any other failure redirects to the site
 * root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;

namespace GalleNor
{
    public partial class PictureDetail : GetRequest
    {
        protected string articleListTitle;
        protected string dateTimeFormat = "yyyy-M-d";//年-月-日
        protected string CategoryList;
        /// <summary>
        /// Set only after isNum accepts the query value. RptBind puts it straight into its SQL, so
        /// it must be filled before RptBind runs.
        /// </summary>
        protected int GetId;
        protected int ClickCount;// click count
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End and Response.Redirect end the request by raising ThreadAbortException,
            // so that exception is caught on its own and ignored. Any other error, such as
            // int.Parse overflowing on a long string of digits, falls to the second handler.
            try
            {
                if (!IsPostBack)
                {
                    GetId = 0;
                    articleListTitle = string.Empty;
                    if (Request.QueryString["PictureID"] != null)
                    {
                        string tmpID = Request.QueryString["PictureID"].ToString();
                        if (!isNum(tmpID))
                        {

                            Response.Write(DAL.Common.UserAlertMessage());
                            Response.End();
                        }
                        else
                        {
                            GetId = int.Parse(tmpID);
                            RptBind();
                        }
                    }
                    else
                    {
                        Response.Redirect("Picturelist.aspx");
                    }

                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception e1)
            {
                Response.Redirect("/");
            }
        }
        private void RptBind()
        {
            string sql = "select * from [seltavik_picture] where id =" + GetId + "";
            DataTable tblist = AccessHelper.ExecuteDataTable(sql);
            // Picks the neighbour with the smallest higher id. With ids 3, 5 and 9 and GetId 5,
            // this query returns 9 for ltpicturepre and the next query returns 3 for
            // ltpicturenext. At either end of the table the matching literal stays empty.
            string preSql = "select top 1 * from [seltavik_picture] where id >" + GetId + " order by id";
            DataTable preTable = AccessHelper.ExecuteDataTable(preSql);
            if (preTable.Rows.Count > 0)
            {
                ltpicturepre.Text = "<a href=\"" + DAL.Common.GenerateURL(preTable.Rows[0]["picturepath"].ToString(), preTable.Rows[0]["id"].ToString()) + "\">" + preTable.Rows[0]["picturename"].ToString().Replace("&quot;", "") + "</a> <span>" + preTable.Rows[0]["picturedate"].ToString() + "</span><span>" + preTable.Rows[0]["piccat"].ToString() + "</span>";
            }
            string nextSql = "select top 1 * from [seltavik_picture] where id <" + GetId + " order by id desc";
            DataTable nextTable = AccessHelper.ExecuteDataTable(nextSql);
            if (nextTable.Rows.Count > 0)
            {
                ltpicturenext.Text = "<a href=\"" + DAL.Common.GenerateURL(nextTable.Rows[0]["picturepath"].ToString(), nextTable.Rows[0]["id"].ToString()) + "\">" + nextTable.Rows[0]["picturename"].ToString().Replace("&quot;", "") + "</a> <span>" + nextTable.Rows[0]["picturedate"].ToString() + "</span><span>" + nextTable.Rows[0]["piccat"].ToString() + "</span>";
            }
            if (tblist.Rows.Count > 0)
            {
                int picnum = 0;
                Control tcontrol = this.Master.FindControl("MainContent");

                Label lblTitle = (Label)tcontrol.FindControl("lbl_pageTitle");
                if (lblTitle != null)
                {
                    // The category link passes piccat, not id, to GenerateURL.
                    lblTitle.Text = string.Format(@"<a href=""Picturelist.aspx"">图片编辑精选</a>》<a href=""" + DAL.Common.GenerateURL(tblist.Rows[0]["picturepath"].ToString(), tblist.Rows[0]["piccat"].ToString()) + @""">图片分类</a>");
                }

                // Each row appends a named anchor and two images to the literal, numbered
                // picture0, picture1 and so on; matching on id normally gives one row.
                foreach (DataRow dr in tblist.Rows)
                {
                    ltPictureList.Text = ltPictureList.Text + "<a href=\"#picture" + picnum + "\" name=\"picture" + picnum + "\" >" + dr["picturename"].ToString().Replace("&quot;", "") + "</a>";
                    ltPictureList.Text = ltPictureList.Text + "<center><img src=\"" + dr["picturesimg"].ToString() + "\" alt=\"\"/></center>";
                    ltPictureList.Text = ltPictureList.Text + "<center><img src=\"" + dr["picturebimg"].ToString().Replace("&quot;", "") + "\" alt=\"" + dr["picturename"].ToString().Replace("&quot;", "") + "\"/></center>";
                    picnum++;
                }
            }

            else
            {

                // An id that has no record is handled the same way as a missing id.
                Response.Redirect("Picturelist.aspx");
            }
        }
    }
}

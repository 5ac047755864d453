/*
 * Lists rows of CMS_user in a paged Repeater and deletes the rows whose boxes are checked.
 * Page_Load redirects when CheckCookies fails; otherwise, on first load, gotoBind reads the page
 * number from the query string, pages the full GetList result 15 rows at a time and stores the
 * GetCount total in pcount. lbtnDel_Click deletes the checked rows, shows a message and rebinds.
 */
namespace GalleNor.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DAL;

	public class ManagerList : GetRequest
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Repeater rptList;
		protected System.Web.UI.WebControls.LinkButton lbtnDel;
		
		public int pcount
		{
			get
			{
				return this.pcountValue;
			}
			set
			{
				this.pcountValue = value;
			}
		}
		public int page
		{
			get
			{
				return this.pageValue;
			}
			set
			{
				this.pageValue = value;
			}
		}

		public readonly int pagesize;

		public ManagerList()
		{
			pagesize = 15;
		}

		//调用列表
		public  DataTable GetList(string strWhere)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT id,username,mailcj,logindate,loginip");
			strSql.Append(" FROM CMS_user ");
			// An empty or whitespace-only filter adds no WHERE clause, so every user is selected;
			// any other strWhere is appended exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" WHERE "+strWhere);
			}
			return AccessHelper.ExecuteDataTable(strSql.ToString());
		}
		//计数
		public  int GetCount(string strWhere)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("SELECT count(1)");
			strSql.Append(" FROM CMS_user ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" WHERE "+strWhere);
			}
			DataTable dt= AccessHelper.ExecuteDataTable(strSql.ToString());
			// count(1) yields one row with one column, read back through its string form.
			return int.Parse(dt.Rows[0][0].ToString());
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (CheckCookies()==false)
				{
					Response.Redirect("/?error=login_again");return;
				}
				if (!IsPostBack)
				{
					gotoBind();
				}
			}
			catch (Exception)
			{
				
			}
		}

		private int pcountValue;
		private int pageValue;


		private void gotoBind()
		{
			string strwhere="";
			//判断页数
			if(Request.QueryString["page"]!=null && Convert.ToInt32(Request.QueryString["page"])>0)
			{
				// A missing or non-positive page value falls back to 0, and the value is used
				// directly as a zero-based index.
				page=Convert.ToInt32(Request.QueryString["page"]);
			}
			else
			{
				page=0;
			}


			PagedDataSource pds=new PagedDataSource();
			pds.DataSource=GetList(strwhere).DefaultView;
			pds.AllowPaging=true;
			pds.PageSize=pagesize;
			// With pagesize 15, page=1 in the query string shows rows 15 to 29, since
			// CurrentPageIndex counts from 0.
			pds.CurrentPageIndex=page;
			pcount=GetCount(strwhere);
	
			rptList.DataSource=pds;
			rptList.DataBind();
		}
		//批量删除
		protected void lbtnDel_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<rptList.Items.Count;i++)
			{
				// Each Repeater item must contain a Label lb_id holding a numeric id and a
				// CheckBox cb.
				int n_id=Convert.ToInt32(((Label)rptList.Items[i].FindControl("lb_id")).Text);
				CheckBox cb=(CheckBox)rptList.Items[i].FindControl("cb");
				if (cb.Checked)
				{
					AdminUser.DeleteBytable("CMS_user",n_id);
				}
			}
			//自动提示
			JscriptPrint("删除成功！","","Success");

			// gotoBind reads the page number from the query string again, so the list stays on the
			// same page after the deletes.
			gotoBind();			
		}
	}
}

/*
 * Paging control: a host page sets the table, columns, order, key column, page size, requested
 * page and a base URL, then calls BindViewDesc or BindView. Either method first runs BindDate,
 * which counts the table's rows and works out the page total. BindDate also pulls an out-of-range
 * page back to 1, fills the three labels, and enables or builds the four navigation links. Only
 * after that is the shared pageIndex handed to GetAllProductInfo, which passes the settings to
 * DAL.AccessHelper.ExecutePager and returns that page's rows, so the order of these two steps
 * matters.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace GalleNor
{
    public class PageControl : System.Web.UI.UserControl
    {
        private string whereSql;
        private string curl;
        private int totalpage;
        private int pageIndex;
        private int recordCount;
        /// <summary>
        /// Rows per page. It has to stay above zero, because once the table has rows BindDate
        /// divides by it and takes the remainder, and a zero would throw a DivideByZeroException.
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// _intUpPage, _intNextPage and _intLastPage are set by BindDate to the previous, next and
        /// final page numbers used in the link URLs. They hold 0 until BindDate has run on a table
        /// with rows.
        /// </summary>
        public int _intUpPage;
        public int _intNextPage;
        public int _intLastPage;
        private string fldName ;
        private string strGetFields ;
        private string table ;
        private string orderby;
        private string table_id ;

        protected Label txt_pageCount;
        protected Label txt_begin;
        protected Label txt_pageAll;
        protected HyperLink hyFirst;
        protected HyperLink hyLast;
        protected HyperLink hyNext;
        protected HyperLink hyFoot;

        /// <summary>
        /// where条件
        /// </summary>
        public string Where
        {
            get { return whereSql; }
            set { whereSql = value; }
        }

        public string Table//表名
        {
            get { return table; }
            set { table = value; }
        }

        public string TableId
        {
            get { return table_id; }
            set { table_id = value; }
        }


        public string Orderby
        {
            get { return orderby; }
            set { orderby = value; }
        }




        public int Pageindex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public string FldName
        {
            get { return fldName; }
            set { fldName = value; }
        }

        public string StrGetFields
        {
            get { return strGetFields; }
            set { strGetFields = value; }
        }

        /// <summary>
        /// Base URL to which page=N is appended directly, so it has to end in ? or &amp; already;
        /// the news category page passes its path plus ?.
        /// </summary>
        public string Strurl
        {
            get { return curl; }
            set { curl = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// 记录总行数
        /// </summary>
        public int CountTable(string tableName)
        {
            // Counts every row of the named table, with the name inserted into the SQL as given,
            // then reads the single TotalCount value from the first row of the result.
            string str = string.Format("select count(*) as TotalCount from {0}", tableName);

            DataTable dt = DAL.AccessHelper.ExecuteDataTable(str);
            return Convert.ToInt32(dt.Rows[0]["TotalCount"]);
        }


        /// <summary>
        /// 显示页码
        /// </summary>
        public void BindDate()
        {
            // With no rows the method returns at once, so the labels and links keep their markup
            // values and pageIndex is left unclamped.
            int resultcount = CountTable(table);
            if (resultcount == 0)
            {
                return;
            }

            recordCount = resultcount;

            if (recordCount != 0)
            {
                // Rounds the page total up: 30 rows at 12 per page give 30 % 12 = 6, so 30 / 12 +
                // 1 = 3 pages, while 24 rows give exactly 2.
                if ((recordCount % pageSize) == 0)
                {
                    totalpage = recordCount / pageSize;
                }
                else
                {
                    totalpage = recordCount / pageSize + 1;
                }


                // An index outside 1..totalpage, such as page=5 with 3 pages or page=0, falls back
                // to page 1. The corrected value is what BindView and BindViewDesc then query.
                if (pageIndex >= 1 && pageIndex <= totalpage)
                {
                    txt_begin.Text = pageIndex.ToString();
                }
                else
                {
                    txt_begin.Text = "1";
                    pageIndex = 1;
                }

                // Previous and next are clamped to the first and last page: on page 1 of 3,
                // previous is 1 and next is 2; on page 3, next stays 3.
                if ((pageIndex - 1) < 1)
                {
                    _intUpPage = 1;
                }
                else
                {
                    _intUpPage = pageIndex - 1;
                }

                if ((pageIndex + 1) > totalpage)
                {
                    _intNextPage = totalpage;
                }
                else
                {
                    _intNextPage = pageIndex + 1;
                }

                _intLastPage = totalpage;
                txt_pageCount.Text = recordCount.ToString();
                txt_pageAll.Text = totalpage.ToString();


                // On the first page the first and previous links are disabled. Otherwise hyFirst
                // goes to page 1 and hyLast to the previous page, so a base of list.aspx? gives
                // list.aspx?page=1.
                if (pageIndex == 1)
                {
                    hyFirst.Enabled = false;
                    hyLast.Enabled = false;
                }
                else
                {
                    hyFirst.Enabled = true;
                    hyFirst.NavigateUrl = curl + "page=1";
                    hyLast.Enabled = true;
                    hyLast.NavigateUrl = curl + "page=" + _intUpPage;
                }

                // The condition recomputes the page total, so on the final page hyNext and hyFoot
                // are disabled. With a single page all four links end up disabled.
                if (pageIndex == ((recordCount % pageSize) == 0 ? recordCount/pageSize : (recordCount/pageSize+1)))
                {
                    hyNext.Enabled = false;
                    hyFoot.Enabled = false;
                }
                else
                {
                    hyNext.Enabled = true;
                    hyNext.NavigateUrl = curl + "page=" + _intNextPage;
                    hyFoot.Enabled = true;
                    hyFoot.NavigateUrl = curl + "page=" + _intLastPage;
                }
            }
        }

        /// <summary>
        /// 分页的重要函数
        /// </summary>
        public DataTable BindView()
        {
            // BindDate runs before the query so that the pager receives the clamped page index;
            // the page and record counts returned through the out parameters are discarded.
            int pageCount = 0;
            int recordCount = 0;
            BindDate();

            return GetAllProductInfo(table, strGetFields, pageIndex, pageSize, out recordCount, out pageCount, table, orderby, table_id);
        }


        /// <summary>
        /// 分页的protalexpress 的方法.
        /// </summary>
        /// <param name="PageIndex">第几页</param>
        /// <param name="PageSize">每页的大小</param>
        /// <param name="PageCount">返回的总页数</param>
        /// <param name="RecordCount">返回的总数据</param>
        /// <param name="_table">表名</param>
        /// <param name="_strGetFields">显示的字段</param>
        /// <param name="TableId">显示的排序的字段</param>
        /// <param name="orderby">排序 desc</param>
        public static DataTable GetAllProductInfo(string _table, string _strGetFields,
                    int PageIndex, int PageSize, out int PageCount, out int RecordCount,
                    string strWhere, string orderby, string TableId)
        {
            try
            {
                string strFrom = string.Format(" {0} ", _table);
                // When no order is given, the query falls back to id desc keyed on Id, which
                // replaces any TableId passed in. With an order given, TableId is passed through
                // unchanged.
                if (string.IsNullOrEmpty(orderby))
                {
                    orderby = " id desc";
                    TableId = " Id "; 
                }
                return DAL.AccessHelper.ExecutePager(PageIndex, PageSize, TableId, _strGetFields, strFrom, strWhere, orderby, out PageCount, out RecordCount);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 降序
        /// </summary>
        public DataTable BindViewDesc()
        {
            // BindDate runs first so that the clamped pageIndex is used. The pager then receives
            // whereSql as its filter along with the host page's Orderby and TableId, and the
            // returned counts are discarded.
            BindDate();
            int pageCount = 0;
            int recordCount = 0;
            return GetAllProductInfo(table, strGetFields, pageIndex, pageSize, out pageCount, out recordCount, whereSql, orderby, table_id);
        }
    }
}

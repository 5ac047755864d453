/*
 * Gives the admin pages read and write access to the site's Access database through AccessHelper:
 * the login check, site settings, license check, and inserts and updates for pictures, pages,
 * news, banners, notices, videos, guestbook entries, managers and menus, plus lookups and deletes
 * by table name. Each method builds one SQL string, sends values as OleDbParameter objects, and
 * returns either a DataTable or a bool worked out from the affected-row count. OLE DB binds
 * parameters by position and not by name, so each parameter array follows the order of its
 * placeholders in the SQL. Table names, column names and some int, bool and date values are
 * written into the SQL text with string.Format instead. The methods share no state; the instance
 * methods only read, and most catch blocks pass the caught exception on.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using BLL;

namespace DAL
{
    /// <summary>
    /// 后台管理用户操作类
    /// </summary>
    public class AdminUser
    {
        /// <summary>
        /// 根据用户名和密码检查用户登录是否合法
        /// </summary>
        public DataTable CheckUserLogin(string strName, string strUserPass)
        {

            // Starts as an empty table. If the name fails the filter check, the caller gets zero
            // rows rather than null.
            DataTable dt =new DataTable();
            try
            {
                // The password comes first because Password appears before ManagerName in the
                // WHERE clause, and OLE DB fills the placeholders in that order. Swapping these
                // two entries would compare each value against the wrong column.
                OleDbParameter[] prams= {
					new OleDbParameter("@UserPwd",     strUserPass),
                    new OleDbParameter("@UserName",     strName),
			  };
                // The query runs only when the name comes back unchanged from both
                // GetRequest.Filtrate and GetRequest.Filter. If either one alters the name, the
                // test fails and dt stays the empty table with no columns.
                if (strName == GetRequest.Filtrate(strName) && strName == GetRequest.Filter(strName))
                {
                    // The password is compared as received against the stored Password value, so a
                    // returned row means the pair matched. Tables[0] is the first result table of
                    // the DataSet that ExecuteDataSet returns.
                    dt = AccessHelper.ExecuteDataSet("SELECT * FROM AdminUser where AdminUser.Password=@UserPwd and AdminUser.ManagerName=@UserName ", prams).Tables[0];
                }
                return dt;
            }
            catch (Exception error)
            {
                // Database errors reach the caller instead of producing an empty table.
                throw error;
            }
        }
        /// <summary>
        /// 得到网站显示信息
        /// </summary>
        public DataTable GetWebPageInfo()
        {
            DataTable dt =new DataTable();
            try
            {
                // TOP 1 with ORDER BY ID DESC picks the row with the highest ID, so when WebBasic
                // holds several rows the newest one supplies the site information. An empty table
                // gives zero rows. The string has no format placeholders, so string.Format returns
                // it unchanged.
                string strSql = string.Format(@"SELECT  top 1 Id, SiteAdi, SiteRewrite, StopReadme, SiteLogo, SiteFirmAdi, SiteRecord , SiteKeyWord, SiteDescription, Sequence, SiteCopRight,SiteAdres,SiteSystemTel 
                                                        FROM WebBasic order by ID desc");
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 得到ID最大
        /// </summary>
        public DataTable GetTableMaxID(string strName)
        {
            DataTable dt =new DataTable();
            try
            {
                // The table name becomes part of the SQL text. The result has at most one row with
                // the single id column. An empty table gives zero rows, so Rows[0] needs a
                // Rows.Count check first.
                string strSql = string.Format(@"SELECT top 1 id FROM {0} ORDER BY ID DESC", strName);
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 得到栏目
        /// </summary>
        public DataTable GetCategory(string strName)
        {
            DataTable dt =new DataTable();
            try
            {
                // There is no WHERE or ORDER BY, so every row and column of the named table comes
                // back, in whatever order the database returns them.
                string strSql = string.Format(@"SELECT * FROM {0}", strName);
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 根据ID得到表内指定项
        /// </summary>
        public DataTable GetTableByID(string _tablename, int id)
        {
            DataTable dt =new DataTable();
            try
            {
                // The int id formats as plain digits; for example, id 12 gives "WHERE ID =12". If
                // no row has that ID, the result has its columns but no rows.
                string strSql = string.Format(@"SELECT * FROM {0} WHERE ID ={1} ", _tablename, id);
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 按排序字段倒序得到表内各项
        /// </summary>
        public DataTable GetTableMaxSequence(string _tablename, string sequence)
        {
            DataTable dt =new DataTable();
            try
            {
                // Both the table and the sort column are written into the text. For example,
                // ("News", "Sequence") gives "SELECT * FROM News order by Sequence desc", which
                // puts the largest Sequence first.
                string strSql = string.Format(@"SELECT * FROM {0} order by {1} desc ", _tablename, sequence);
                dt =AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 根据栏目ID得到表内指定项
        /// </summary>
        public DataTable GetTableByTypeID(string _tablename, int TypeID)
        {
            DataTable dt =new DataTable();
            try
            {
                // Works like GetTableByID but filters on TypeID, so it can return many rows that
                // share one category.
                string strSql = string.Format(@"SELECT * FROM {0} WHERE TypeID ={1} ", _tablename, TypeID);
                dt = AccessHelper.ExecuteDataTable(strSql);
                return dt;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 删除表内记录
        /// </summary>
        public static bool DeleteBytable(string TableName, int id)
        {
            try
            {
                // Only the table name is in the text; the id is sent as a parameter. The method
                // returns true when at least one row was deleted and false when no row had that
                // ID.
                string strSql = string.Format(@"DELETE FROM {0}  WHERE ID=@ID", TableName);
                return AccessHelper.ExecuteNonQuery(strSql, new OleDbParameter("@ID", id)) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Reads the license row and checks that its Y and Z values, joined and passed through
        /// Rijndael.cryptRijndael, give the same result as X passed through it. Every path without
        /// a match returns false, and any exception also becomes false.
        /// </summary>
        public static bool CheckLisans()
        {
            DataTable dt =new DataTable();

            try
            {
                // The Uri constructor throws on a relative or malformed string from GetUrl. The
                // catch at the end turns that into false.
                Uri url = new Uri(GetRequest.GetUrl());
                string strDomainName = url.Host;
                if (GetRequest.GetIP() != "127.0.0.1" || strDomainName != "localhost")
                {
                    // TOP 1 has no ORDER BY here, so when LisansKodu holds several rows, the query
                    // does not fix which one is read.
                    string strSql = string.Format(@"SELECT TOP 1 * from LisansKodu");
                    dt = AccessHelper.ExecuteDataTable(strSql);
                    if (dt.Rows.Count > 0)
                    {
                        // Any of the three columns missing from the table throws here; the catch
                        // then returns false.
                        string LisansRaporY = dt.Rows[0]["LisansRaporY"].ToString(); ;
                        string LisansRaporX = dt.Rows[0]["LisansRaporX"].ToString();
                        string LisansRaporZ = dt.Rows[0]["LisansRaporZ"].ToString();
                        // Y and Z are joined before the call. For example, Y "ab" and Z "cd" send
                        // the single string "abcd", and the check passes only when X produces the
                        // same output.
                        string encryOne = Rijndael.cryptRijndael(LisansRaporY + LisansRaporZ);
                        string encryTwo = Rijndael.cryptRijndael(LisansRaporX);
                        if (encryTwo == encryOne)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // An empty LisansKodu table counts as not licensed.
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sequence arrives as a string and is sent as a string parameter, so converting it to the
        /// column's type is left to the database. The method returns true when the insert added a
        /// row.
        /// </summary>
        public static bool AddPictureType(string PictureTypeName, string Sequence)
        {
            try
            {
                OleDbParameter[] parameters = {
					new OleDbParameter("@PictureTypeName",     PictureTypeName),
					new OleDbParameter("@Sequence",     Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into PictureType(PictureTypeName,Sequence) values(@PictureTypeName,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="PictureTitle">图片标题</param>
        /// <param name="TypeID">图片栏目</param>
        /// <param name="KeyWord">关键字</param>
        /// <param name="Picture_1">图片地址</param>
        /// <param name="KisaAciklama">图片简单介绍</param>
        /// <param name="IsTop">是否是焦点图片</param>
        /// <param name="ClickCount">图片点击次数</param>
        /// <param name="Sequence">图片排序</param>
        /// <param name="AddPerson">添加人</param>
        /// <param name="adddate">添加日期</param>
        public static bool AddPicture(string PictureTitle, int TypeID, string KeyWord, string Picture_1, string KisaAciklama, bool IsTop, int ClickCount, int Sequence, string AddPerson, DateTime adddate, bool IsMainPicture, string MainPictureLink, bool isrecommend, bool isCommand, bool isHidden)
        {
            try
            {
                // These fifteen parameters follow the column order of the INSERT below. Adding or
                // removing a column means placing its parameter at the same position, because OLE
                // DB ignores the names.
                OleDbParameter[] parameters = {
					new OleDbParameter("@PictureTitle",     PictureTitle),
					new OleDbParameter("@TypeID",     TypeID),
					new OleDbParameter("@KeyWord",     KeyWord),
					new OleDbParameter("@Picture_1",     Picture_1),
					new OleDbParameter("@KisaAciklama",     KisaAciklama),
					new OleDbParameter("@IsTop",     IsTop),
					new OleDbParameter("@ClickCount",     ClickCount),
					new OleDbParameter("@Sequence",     Sequence),
					new OleDbParameter("@AddPerson",     AddPerson),
					new OleDbParameter("@adddate",     adddate),
					new OleDbParameter("@IsMainPicture",     IsMainPicture),
					new OleDbParameter("@MainPictureLink",     MainPictureLink),
					new OleDbParameter("@isrecommend",     isrecommend),
					new OleDbParameter("@isCommand",     isCommand),
					new OleDbParameter("@isHidden",     isHidden)
				  };
                // This text has no format placeholders, so string.Format returns it as written.
                string strSql = string.Format(@" insert into Picture (
                                                                        PictureTitle,
                                                                        TypeID,
                                                                        KeyWord,
                                                                        Picture_1,
                                                                        KisaAciklama,
                                                                        IsTop,
                                                                        ClickCount,
                                                                        Sequence,
                                                                        AddPerson,
                                                                        adddate,
                                                                        IsMainPicture,
                                                                        MainPictureLink,
                                                                        isrecommend,
                                                                        isCommand,
                                                                        isHidden)values(@PictureTitle,
                                                                        @TypeID,
                                                                        @KeyWord,
                                                                        @Picture_1,
                                                                        @KisaAciklama,
                                                                        @IsTop,
                                                                        @ClickCount,
                                                                        @Sequence,
                                                                        @AddPerson,
                                                                        @adddate,
                                                                        @IsMainPicture,
                                                                        @MainPictureLink,
                                                                        @isrecommend,
                                                                        @isCommand,
                                                                        @isHidden)");
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 更新系统基础设置
        /// </summary>
        public static bool UpdateWebBasic(int sitedurum, string siteRewrite, string stopreadme, string siteadi, string sitekeyword, string sitedescription, string sitecopright, string siterecord, string sitelogo, string sitefirmadi, string siteadres, string sitesystemtel)
        {
            try
            {
                // These twelve parameters follow the order of the SET list. The trailing comments
                // give the meaning of the last three fields.
                OleDbParameter[] parameters = {
					new OleDbParameter("@SiteDurum",     sitedurum),
                    new OleDbParameter("@SiteRewrite",     siteRewrite),
					new OleDbParameter("@StopReadme",     stopreadme),
					new OleDbParameter("@SiteAdi",     siteadi),
					new OleDbParameter("@SiteKeyWord",     sitekeyword),
					new OleDbParameter("@SiteDescription",     sitedescription),
					new OleDbParameter("@SiteCopRight",     sitecopright),
					new OleDbParameter("@SiteRecord",     siterecord),
					new OleDbParameter("@SiteLogo",     sitelogo),
					new OleDbParameter("@SiteFirmAdi",     sitefirmadi),//Kurum Adı
					new OleDbParameter("@SiteAdres",     siteadres),//adres
					new OleDbParameter("@SiteSystemTel",     sitesystemtel)//telefon
				  };

                // There is no WHERE clause, so every row in WebBasic receives these values. That
                // includes the highest-ID row that GetWebPageInfo reads.
                string strSql = string.Format(@" Update WebBasic set SiteDurum=@SiteDurum,
                                                                        SiteRewrite=@SiteRewrite,
                                                                        StopReadme=@StopReadme,
                                                                        SiteAdi=@SiteAdi,
                                                                        SiteKeyWord=@SiteKeyWord,
                                                                        SiteDescription=@SiteDescription,
                                                                        SiteCopRight=@SiteCopRight,
                                                                        SiteRecord=@SiteRecord,
                                                                        SiteLogo=@SiteLogo,
                                                                        SiteFirmAdi=@SiteFirmAdi,                           
                                                                        SiteAdres=@SiteAdres,
                                                                        SiteSystemTel=@SiteSystemTel");
                // UPDATE never inserts, so an empty WebBasic table gives zero affected rows and
                // false.
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        public static bool UpdatePicture(int id, string PictureTitle, int TypeID, string KeyWord, string Picture_1, string Picture_2, string KisaAciklama, string PictureDetail, bool IsTop, int ClickCount, int Sequence, bool IsMainPicture, string MainPictureLink)
        {
            try
            {
                // These twelve parameters follow the order of the SET list. The id is written into
                // the text after all the placeholders, so it does not shift any parameter's
                // position.
                OleDbParameter[] parameters = {
					new OleDbParameter("@PictureTitle",     PictureTitle),
					new OleDbParameter("@TypeID",     TypeID),
					new OleDbParameter("@KeyWord",     KeyWord),
					new OleDbParameter("@Picture_1",     Picture_1),
					new OleDbParameter("@Picture_2",     Picture_2),
					new OleDbParameter("@KisaAciklama",     KisaAciklama),
					new OleDbParameter("@PictureDetail",     PictureDetail),
					new OleDbParameter("@IsTop",     IsTop),
					new OleDbParameter("@ClickCount",     ClickCount),
					new OleDbParameter("@IsMainPicture",     IsMainPicture),
					new OleDbParameter("@MainPictureLink",     MainPictureLink),
					new OleDbParameter("@Sequence",     Sequence)
				  };
                // For example, id 8 ends the statement with "where ID=8". If no row has that ID,
                // nothing changes and the method returns false.
                string strSql = string.Format(@"Update Picture
                                  set PictureTitle=@PictureTitle,
                                      TypeID=@TypeID,
                                      KeyWord=@KeyWord,
                                      Picture_1=@Picture_1,
                                      Picture_2=@Picture_2,
                                      KisaAciklama=@KisaAciklama,
                                      PictureDetail=@PictureDetail,
                                      IsTop=@IsTop,
                                      ClickCount=@ClickCount,
                                      IsMainPicture=@IsMainPicture,
                                      MainPictureLink=@MainPictureLink,
                                      Sequence=@Sequence where ID={0}", id);
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 添加页面类别
        /// </summary>
        /// <param name="PageTypeName">PageTypeName</param>
        public static bool AddPageType(string PageTypeName, string Sequence)
        {
            try
            {
                // The two parameters follow the order of the VALUES list. Sequence stays a string,
                // as in AddPictureType.
                OleDbParameter[] parameters = {
					new OleDbParameter("@PageTypeName",     PageTypeName),
					new OleDbParameter("@Sequence",     Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into PageType(PageTypeName,Sequence) values(@PageTypeName,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 更新页面
        /// </summary>
        public static bool UpdatePage(int id, string PageTitle, int TypeID, string KeyWord, string Detail, int Sequence, string MetaDescription)
        {
            try
            {
                // Detail is sent under the name @PageContent but fills the Detail column, because
                // only position matters to OLE DB.
                OleDbParameter[] parameters = {
					new OleDbParameter("@PageTitle",     PageTitle),
					new OleDbParameter("@TypeID",     TypeID),
					new OleDbParameter("@KeyWord",     KeyWord),
					new OleDbParameter("@PageContent",     Detail),
					new OleDbParameter("@Sequence",     Sequence),
					new OleDbParameter("@MetaDescription",     MetaDescription)
				  };
                // The id is written into the text. A missing page gives zero affected rows and
                // false.
                string strSql = string.Format(@"update Page
                                  set PageTitle=@PageTitle,
                                     TypeID=@TypeID,
                                     KeyWord=@KeyWord,
                                     Detail=@PageContent,
                                     Sequence=@Sequence,
                                     MetaDescription=@MetaDescription where ID={0}", id);
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 添加子菜单
        /// </summary>
        /// <param name="PageTitle">名称</param>
        /// <param name="TypeID">菜单ID</param>
        /// <param name="KeyWord">链接URL</param>
        /// <param name="Detail">页面内容</param>
        /// <param name="ClickCount">点击次数</param>
        public static bool AddPage(string PageTitle, int TypeID, string KeyWord, string Detail, int ClickCount, int Sequence, string AddPerson, DateTime adddate, string MetaDescription)
        {
            try
            {
                // These nine parameters follow the column order below, with @PageContent in the
                // Detail position.
                OleDbParameter[] parameters = {
					new OleDbParameter("@PageTitle",     PageTitle),
					new OleDbParameter("@TypeID",     TypeID),
					new OleDbParameter("@KeyWord",     KeyWord),
					new OleDbParameter("@PageContent",     Detail),
					new OleDbParameter("@ClickCount",     ClickCount),
					new OleDbParameter("@Sequence",     Sequence),
					new OleDbParameter("@AddPerson",     AddPerson),
					new OleDbParameter("@adddate",     adddate),
					new OleDbParameter("@MetaDescription",     MetaDescription)
				  };
                // ClickCount, AddPerson and adddate come from the caller here; UpdatePage does not
                // write them.
                string strSql = string.Format(@"insert into Page (
                                                                PageTitle,
                                                                TypeID,
                                                                KeyWord,
                                                                Detail,
                                                                ClickCount,
                                                                Sequence,
                                                                AddPerson,
                                                                adddate,
                                                                MetaDescription) values(
                                                                @PageTitle,
                                                                @TypeID,
                                                                @KeyWord,
                                                                @PageContent,
                                                                @ClickCount,
                                                                @Sequence,
                                                                @AddPerson,
                                                                @adddate,
                                                                @MetaDescription)");
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加news类别
        /// </summary>
        /// <param name="NewsTypeName">posttype名称</param>
        public static bool AddNewsType(string NewsTypeName,string Sequence)
        {
            try
            {
                // The two parameters follow the order of the VALUES list.
                OleDbParameter[] parameters = {
					new OleDbParameter("@NewsTypeName",     NewsTypeName),
                    new OleDbParameter("@Sequence",     Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into NewsType(NewsTypeName,Sequence) values(@NewsTypeName,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加Banner
        /// </summary>
        public static bool AddBanner(string BannerName,string Bannercontent,int Sequence,int BannerType)
        {
            try
            {
                // The order follows the VALUES list, so BannerType comes before Sequence even
                // though the method takes Sequence first. Bannercontent fills the Bannerlink
                // column.
                OleDbParameter[] parameters = {
					new OleDbParameter("@BannerName",BannerName),
                    new OleDbParameter("@Bannercontent",Bannercontent),
                    new OleDbParameter("@BannerType",BannerType),
                    new OleDbParameter("@Sequence",Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into Banner(BannerName,Bannerlink,BannerType,Sequence) values(@BannerName,@Bannercontent,@BannerType,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 更新Banner
        /// </summary>
        public static bool UpdateBanner(int id, string BannerName, string Bannercontent, int Sequence,int BannerType)
        {
            try
            {
                // Only the two strings are sent as parameters. Null arguments become empty
                // strings, so each parameter has a value.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@BannerName",    BannerName ?? string.Empty),
                    new OleDbParameter("@Bannercontent",     Bannercontent ?? string.Empty)
                  };
                // Sequence and BannerType are ints written into the text. For example, id 3,
                // Sequence 10 and BannerType 2 give "Sequence=10, BannerType=2 where ID=3". This
                // statement writes the Bannercontent column.
                string strSql = string.Format(@"update Banner
                                  set BannerName=@BannerName,
                                     Bannercontent=@Bannercontent,
                                     Sequence={1},
                                     BannerType={2} where ID={0}", id, Sequence, BannerType);
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加Notice
        /// </summary>
        public static bool AddNotice(string NoticeName, string Noticelink, int Sequence)
        {
            try
            {
                // The three parameters follow the order of the VALUES list.
                OleDbParameter[] parameters = {
					new OleDbParameter("@NoticeName",     NoticeName),
					new OleDbParameter("@Noticelink",     Noticelink),
					new OleDbParameter("@Sequence",     Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into Notice(NoticeName,Noticelink,Sequence) values(@NoticeName,@Noticelink,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 更新Notice
        /// </summary>
        public static bool UpdateNotice(int id, string NoticeNames, string Noticelinks, int Sequence)
        {
            try
            {
                // Null strings become empty strings. The three parameters are passed below in SET
                // order.
                OleDbParameter parameter1 = new OleDbParameter("@NoticeName", NoticeNames ?? string.Empty);
                OleDbParameter parameter2 = new OleDbParameter("@Noticelink", Noticelinks ?? string.Empty);
                OleDbParameter parameter3 = new OleDbParameter("@Sequence", Sequence);
                // Only the id is written into the text. A missing notice gives false.
                string strSql = string.Format(@"update Notice
                                  set NoticeName=@NoticeName,
                                     Noticelink=@Noticelink,
                                     Sequence=@Sequence where ID={0}", id);
                return AccessHelper.ExecuteNonQuery(strSql, new OleDbParameter[] { parameter1, parameter2, parameter3 }) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加AddGuestBook
        /// </summary>
        public static bool AddGuestBook(string gtittle, string gcontent, string gname, string gemail, string gip, bool gadmin)
        {
            bool gshow;
            try
            {
                // Every new entry starts with G_Show false; UpdateGuestbook later sets G_Show to
                // 'True'.
                gshow = false;

                // These five parameters follow the order of their placeholders. G_Date, G_Admin
                // and G_Show are written into the text between them and take no positions.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@G_Tittle",     gtittle ?? string.Empty),
                    new OleDbParameter("@G_Content",     gcontent ?? string.Empty),
                    new OleDbParameter("@G_name",     gname ?? string.Empty),
                    new OleDbParameter("@G_IP",     gip ?? string.Empty),
                    new OleDbParameter("@G_Email",     gemail ?? string.Empty)
                  };
                // DateTime.Now and the two bools are turned to text with the current culture; a
                // false bool, for example, becomes 'False'. The stored date text therefore depends
                // on the server's culture settings.
                string strsql = string.Format(@"Insert Into Guestbook (G_Tittle,G_Content,G_name,G_IP,G_Date,G_Email,G_Admin,G_Show) values
                                                                                            (@G_Tittle,@G_Content,@G_name,@G_IP,'{0}',@G_Email,'{1}','{2}')", DateTime.Now, gadmin, gshow);

                // The affected-row count is discarded.
                AccessHelper.ExecuteNonQuery(strsql, parameters);

                // Returns true whenever the insert did not throw, whatever the row count was.
                return true;

            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加视频
        /// </summary>
        public static bool AddVideo(string VideoName, string Videolink, int Sequence)
        {
            try
            {
                // The video name and link are stored in the MusicName and Musiclink columns of the
                // Music table.
                OleDbParameter[] parameters = {
					new OleDbParameter("@MusicName",     VideoName),
					new OleDbParameter("@Musiclink",     Videolink),
					new OleDbParameter("@Sequence",     Sequence)
				  };
                return AccessHelper.ExecuteNonQuery("insert into Music(MusicName,Musiclink,Sequence) values(@MusicName,@Musiclink,@Sequence)", parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 更新视频
        /// </summary>
        public static bool UpdateVideo(int id, string VideoNames, string Videolinks, int Sequence)
        {
            try
            {
                // Null strings become empty strings. The parameters follow SET order, and only the
                // id is written into the text.
                OleDbParameter parameter1 = new OleDbParameter("@MusicName", VideoNames ?? string.Empty);
                OleDbParameter parameter2 = new OleDbParameter("@Musiclink", Videolinks ?? string.Empty);
                OleDbParameter parameter3 = new OleDbParameter("@Sequence", Sequence);
                string strSql = string.Format(@"update Music
                                  set MusicName=@MusicName,
                                     Musiclink=@Musiclink,
                                     Sequence=@Sequence where ID={0}", id);
                return AccessHelper.ExecuteNonQuery(strSql, new OleDbParameter[] { parameter1, parameter2, parameter3 }) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// 添加新闻
        /// </summary>
        public static bool AddNews(string NewsTitle, int TypeID, string Picture, string KeyWord, string NewsAuthor, string Origin, string Reading, string AddPerson, string Detail, int ClickCount, int IsTop, int IsComment, int IsHotspot, int IsRecommend, int Sequence, string MetaDescription)
        {
            try
            {
                // These seventeen parameters follow the column order below. adddate is set from
                // DateTime.Now here, not from an argument. IsTop, IsComment, IsHotspot and
                // IsRecommend are ints here, while AddPicture uses bools.
                OleDbParameter[] parameters = {
					new OleDbParameter("@NewsTitle",      NewsTitle),
                    new OleDbParameter("@TypeID",  TypeID),
                    new OleDbParameter("@Picture",  Picture),
                    new OleDbParameter("@KeyWord",  KeyWord),
                    new OleDbParameter("@NewsAuthor",     NewsAuthor),
                    new OleDbParameter("@Origin",     Origin),
                    new OleDbParameter("@Reading",     Reading),
                    new OleDbParameter("@AddPerson",     AddPerson),
                    new OleDbParameter("@adddate",     DateTime.Now),
                    new OleDbParameter("@ClickCount",     ClickCount),
                    new OleDbParameter("@IsTop",     IsTop),
                    new OleDbParameter("@IsComment",     IsComment),
                    new OleDbParameter("@IsHotspot",     IsHotspot),
                    new OleDbParameter("@IsRecommend",     IsRecommend),
                    new OleDbParameter("@NewsContent",     Detail),
                    new OleDbParameter("@Sequence",     Sequence),
					new OleDbParameter("@MetaDescription",     MetaDescription)
				  };
                // Detail from the caller is stored in the NewsContent column.
                string strSql = string.Format(@"insert into News (
                                                                    NewsTitle,
                                                                    TypeID,
                                                                    Picture,
                                                                    KeyWord,
                                                                    NewsAuthor,
                                                                    Origin,
                                                                    Reading,
                                                                    AddPerson,
                                                                    adddate,
                                                                    ClickCount,
                                                                    IsTop,
                                                                    IsComment,
                                                                    IsHotspot,
                                                                    IsRecommend,
                                                                    NewsContent,
                                                                    Sequence,
                                                                    MetaDescription)
                                                            values(
                                                                 @NewsTitle,
                                                                 @TypeID,
                                                                 @Picture,
                                                                 @KeyWord,
                                                                 @NewsAuthor,
                                                                 @Origin,
                                                                 @Reading,
                                                                 @AddPerson,
                                                                 @adddate,
                                                                 @ClickCount,
                                                                 @IsTop,
                                                                 @IsComment,
                                                                 @IsHotspot,
                                                                 @IsRecommend,
                                                                 @NewsContent,
                                                                 @Sequence,
                                                                 @MetaDescription)");
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 更新news
        /// </summary>
        public static bool UpdateNews(int id, string NewsTitle, int TypeID, string Picture, string KeyWord, string NewsAuthor, string Origin, string Reading, string AddPerson, string Detail, DateTime AddDate, int ClickCount, int IsTop, int IsComment, int IsHotspot, int IsRecommend, int Sequence, string MetaDescription)
        {
            try
            {
                // These fifteen parameters follow the SET order. The AddPerson and adddate columns
                // are not in the SET list, so they keep their stored values.
                OleDbParameter[] parameters = {
					new OleDbParameter("@NewsTitle",     NewsTitle),
					new OleDbParameter("@TypeID",     TypeID),
					new OleDbParameter("@Picture",     Picture),
					new OleDbParameter("@KeyWord",     KeyWord),
					new OleDbParameter("@NewsAuthor",     NewsAuthor),
					new OleDbParameter("@Origin",     Origin),
					new OleDbParameter("@Reading",     Reading),
					new OleDbParameter("@ClickCount",     ClickCount),
					new OleDbParameter("@IsTop",     IsTop),
					new OleDbParameter("@IsComment",     IsComment),
					new OleDbParameter("@IsHotspot",     IsHotspot),
					new OleDbParameter("@IsRecommend",     IsRecommend),
					new OleDbParameter("@NewsContent",     Detail),
					new OleDbParameter("@Sequence",     Sequence),
					new OleDbParameter("@MetaDescription",     MetaDescription)
				  };
                // The id is written into the text after all the placeholders. A missing row gives
                // false.
                string strSql = string.Format(@"update News
                                      set NewsTitle=@NewsTitle,
                                         TypeID=@TypeID,
                                         Picture=@Picture,
                                         KeyWord=@KeyWord,
                                         NewsAuthor=@NewsAuthor,
                                         Origin=@Origin,
                                         Reading=@Reading,
                                         ClickCount=@ClickCount,
                                         IsTop=@IsTop,
                                         IsComment=@IsComment,
                                         IsHotspot=@IsHotspot,
                                         IsRecommend=@IsRecommend,
                                         NewsContent=@NewsContent,
                                         Sequence=@Sequence,
                                         MetaDescription=@MetaDescription
                                        where ID={0}", id);
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 添加管理员
        /// </summary>
        public static bool CreateNewManager(string ManagerName, string PassWord, bool Lockedup, string RealName, string UserEmail, int UserType, string UserLevel)
        {
            try
            {
                // These seven parameters follow the column order. PassWord is written as received,
                // and that stored value is what CheckUserLogin compares against.
                OleDbParameter[] parameters = {
					new OleDbParameter("@ManagerName",     ManagerName),
					new OleDbParameter("@PassWord",      PassWord),
					new OleDbParameter("@Lockedup",      Lockedup),
					new OleDbParameter("@RealName",     RealName),
					new OleDbParameter("@UserEmail",     UserEmail),
					new OleDbParameter("@UserType",     UserType),
					new OleDbParameter("@UserLevel",     UserLevel)
				  };
                string strSql = string.Format(@"Insert Into AdminUser (ManagerName,Password,Lockedup,RealName,UserEmail,UserType,UserLevel)
                                Values
                                 (@ManagerName,@PassWord,@Lockedup,@RealName,@UserEmail,@UserType,@UserLevel)");
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
                
            }
        }

        /// <summary>
        /// 更新管理员
        /// </summary>
        public static bool UpdateManager(int id, string PassWord, bool Lockedup, string UserEmail, int UserType, string UserLevel, string managerName)
        {
            try
            {
                // These four string parameters follow their order in the SQL: Password, UserEmail,
                // UserLevel, ManagerName. Null strings become empty strings.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@PassWord",      PassWord ?? string.Empty),
                    new OleDbParameter("@UserEmail",     UserEmail ?? string.Empty),
                    new OleDbParameter("@UserLevel",     UserLevel ?? string.Empty),
                    new OleDbParameter("@ManagerName",     managerName ?? string.Empty)
                  };
                // The format indexes are {0} id, {1} UserType and {2} Lockedup. For example,
                // UserType 1 and Lockedup true give UserType='1' and Lockedup='True'.
                string strSql = string.Format(@" Update AdminUser set Password=@PassWord,Lockedup='{2}',UserEmail=@UserEmail,UserType='{1}',UserLevel=@UserLevel,ManagerName=@ManagerName
                                                where ID={0}", id, UserType, Lockedup);
                // The affected-row count is ignored, so a nonexistent id still returns true.
                AccessHelper.ExecuteNonQuery(strSql, parameters);
                return true;
            }
            catch (Exception)
            {
                // Unlike most methods here, any exception becomes false instead of reaching the
                // caller.
                return false;
            }
        }
        /// <summary>
        /// updateguestbook
        /// </summary>
        public static bool UpdateGuestbook(int id, string G_AdminAnswer, DateTime G_AdminAnswerTime)
        {
            try
            {
                // The answer text is the only parameter; the id and the answer time go into the
                // text.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@G_AdminAnswer",     G_AdminAnswer ?? string.Empty)
                  };
                // Setting G_Show to 'True' reverses the hidden state that AddGuestBook gave the
                // entry. The answer time is formatted with the current culture.
                string strSql = string.Format(@"update Guestbook
                                      set G_Show='True',
                                          G_AdminAnswerTime='{1}',
                                          G_AdminAnswer=@G_AdminAnswer where ID={0}", id, G_AdminAnswerTime);
                AccessHelper.ExecuteNonQuery(strSql, parameters);
                // Returns true even when no entry has that id.
                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 添加栏目
        /// </summary>
        /// <param name="MenuName">栏目名称</param>
        /// <param name="Redirectlink">链接地址</param>
        /// <param name="sequence">排序</param>
        public static bool CreateMenu(string MenuName, string Redirectlink, int sequence, int menutype, int PageGroupId)
        {
            try
            {
                // The new menu always gets TopMenu false; MenuDurumupdate can change that column
                // later.
                OleDbParameter[] parameters ={
                new OleDbParameter("@MenuName", MenuName),
                new OleDbParameter("@Redirectlink", Redirectlink),
                new OleDbParameter("@Sequence", sequence),
                new OleDbParameter("@MenuType", menutype),
                new OleDbParameter("@PageGroupId", PageGroupId),
                new OleDbParameter("@TopMenu", false)
              };
                string strSql = string.Format(@"Insert Into Menu(MenuName, Redirectlink, Sequence, MenuType,PageGroupId,TopMenu)
                                                        Values(@MenuName,@Redirectlink,@Sequence,@MenuType,@PageGroupId,@TopMenu)");
                // Returns the ID of the inserted Menu row. That ID is used both for the URL call
                // and as the TypeID of the page row.
                int id = AccessHelper.ExecuteNonQueryReturnIdentity(strSql, parameters);
                // This call comes after the insert because it needs the new menu ID.
                Common.GenerateURL(Redirectlink, id.ToString());

                //栏目页面
                string strSqlPage = string.Format(@"Insert Into Page(PageTitle,KeyWord,TypeID,MetaDescription)Values(@MenuName,@Redirectlink,{0},'')", id);
                // The page insert reuses the same parameter array. With positional binding, its
                // first two entries, @MenuName and @Redirectlink, fill PageTitle and KeyWord,
                // while TypeID is the new menu ID written into the text.
                return AccessHelper.ExecuteNonQuery(strSqlPage, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 更新栏目
        /// </summary>
        /// <param name="MenuName">栏目名称</param>
        /// <param name="Redirectlink">链接地址</param>
        /// <param name="Sequence">排序</param>
        public static bool UpdateMenu(int id, string MenuName, string Redirectlink, int Sequence, string MenuContent, int MenuType, string keyword, string description)
        {
            try
            {
                // Null strings become empty strings. The seven parameters are passed below in SET
                // order.
                OleDbParameter parameters1 = new OleDbParameter("@MenuName", MenuName ?? string.Empty);
                OleDbParameter parameters2 = new OleDbParameter("@Redirectlink", Redirectlink ?? string.Empty);
                OleDbParameter parameters3 = new OleDbParameter("@Sequence", Sequence);
                OleDbParameter parameters4 = new OleDbParameter("@MenuType", MenuType);
                OleDbParameter parameters5 = new OleDbParameter("@MenuContent", MenuContent ?? string.Empty);
                OleDbParameter parameters6 = new OleDbParameter("@keyword", keyword ?? string.Empty);
                OleDbParameter parameters7 = new OleDbParameter("@description", description ?? string.Empty);
                string strSql = string.Format(@"update [Menu]
                                  set MenuName=@MenuName,
                                      Redirectlink=@Redirectlink,
                                      Sequence=@Sequence,
                                      MenuType=@MenuType,
                                      MenuContent=@MenuContent,
                                      keyword=@keyword,
                                      description=@description
                                      where ID={0}", id);
                // Returns false when no Menu row has the id.
                return AccessHelper.ExecuteNonQuery(strSql, new OleDbParameter[] { parameters1, parameters2, parameters3, parameters4, parameters5, parameters6, parameters7 }) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// 排号
        /// </summary>
        public static bool UpdateTable(int id, string _table, string _KolonName, string _NameValue, string Sequence)
        {
            try
            {
                // Two parameters, for the value and the sequence, in that order. Null strings
                // become empty strings.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@NameValue",     _NameValue ?? string.Empty),
                    new OleDbParameter("@Sequence",     Sequence ?? string.Empty)
                  };
                // The table and column names come from the arguments. For example, table NewsType,
                // column NewsTypeName and id 4 give "Update NewsType set
                // NewsTypeName=@NameValue,sequence=@Sequence where ID=4".
                string strSql = string.Format(@" Update {0} set {1}=@NameValue,sequence=@Sequence where ID={2}", _table, _KolonName, id);
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 菜单顶部显示状态更新
        /// </summary>

        public static bool MenuDurumupdate(int id, string _table, string _KolonName, bool _NameValue)
        {
            try
            {
                // {2} is the id and {3} the bool. For example, table Menu, column TopMenu, id 5
                // and true give "Update Menu set TopMenu='True' where ID=5".
                string strSql = string.Format(@" Update {0} set {1}='{3}'  where ID={2}", _table, _KolonName, id, _NameValue);
                // Every value is already in the text, so null is passed for the parameters.
                return AccessHelper.ExecuteNonQuery(strSql, null) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// 通过KEY删除case
        /// </summary>
        public static bool DeleteTableById(string _table, string _KolonName, int _Value)
        {
            try
            {
                // The table and key column are written into the text; the value is a parameter.
                // For example, ("Page", "TypeID", 7) removes every Page row whose TypeID is 7.
                string strSql = string.Format(@"DELETE FROM {0} WHERE {1}=@ID", _table, _KolonName);
                OleDbParameter[] parameters = {												  
					new OleDbParameter("@ID",  _Value)
				 };
                // Returns true if any row was removed, even when several rows matched.
                return AccessHelper.ExecuteNonQuery(strSql, parameters) > 0;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// 根据TypeID删除图片
        /// </summary>
        public static bool DeleteByTypeID(string _table, string TypeID)
        {
            // TypeID may be a comma-separated list of IDs, such as "5,7": one parameter each.
            string[] ids = (TypeID ?? string.Empty).Split(',');
            // Builds one ? placeholder per id. For example, "5,7" gives "in (?,?)". A null or
            // empty TypeID gives a single empty-string id and "in (?)".
            string strSql = string.Format(" delete from {0} where TypeID in ({1})", _table, string.Join(",", Array.ConvertAll(ids, id => "?")));
            // One string parameter is made for each id, in list order, so the nth value fills the
            // nth ? placeholder.
            OleDbParameter[] parameters = Array.ConvertAll(ids, id => new OleDbParameter("@TypeID", id));
            // There is no try/catch here, so database errors reach the caller directly. Zero
            // deleted rows returns false.
            if (AccessHelper.ExecuteNonQuery(strSql, parameters) <= 0)
            {
                return false;

            }
            return true;
        }
    }
}

/*
 * Builds HTML fragments for a news site's pages from database tables. Each static method runs one
 * or more SQL queries through AccessHelper.ExecuteDataTable, walks the returned rows, appends
 * markup to a StringBuilder and returns the string for the page to insert. No state is shared
 * between methods, and every call reads the database afresh. Most methods return an empty string
 * when their query finds no rows. The fallback branches of GetMainManu and GetMainManuFooter open
 * and close the same four divs, so they balance only when both are rendered.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

namespace DAL
{
    public class BasePage
    {
        #region general

        /// <summary>
        /// Returns the Title of the first active T_Class_Info row whose Title matches the LIKE
        /// pattern, or an empty string when none matches. The query has no ORDER BY, so when
        /// several rows match, the database decides which comes first.
        /// </summary>
        public static string GetMainPageTitle()
        {

            DataTable _Dt;
            string _SQL;
            _SQL = string.Format("select ID,Title FROM T_Class_Info where Title like '%VELLEDOR %' and IsActiv=1");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);

            if (_Dt.Rows.Count > 0)
            {
                return _Dt.Rows[0]["Title"].ToString();
            }
            else
                return "";
        }

        public static string GetPictureModule()
        {
            DataTable _Dt;

            StringBuilder _Html = new StringBuilder();
            string _SQL;
            // The inner query keeps active news with a non-empty NewsImage and numbers those rows
            // by ID descending. The outer GROUP BY lists every selected column, including the
            // unique Number, so each row stays its own group and nothing is merged. The outer
            // ORDER BY then takes the four most-viewed of those rows, not the four newest.
            _SQL = string.Format(@"select top 4 * from (select ID,NewsImage,CreateTime,PostTime,Views,Title, 
                                    ROW_NUMBER() OVER(ORDER BY ID DESC) AS Number from [T_News_Content] where IsActived=1 and NewsImage is not null and NewsImage<>'' 
                                    ) as tbl group By ID,NewsImage,CreateTime,PostTime,Views,Title,Number order by [Views] desc");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);

            if (_Dt.Rows.Count > 0)
            {

                // The ul wrapper is written only when rows exist, so an empty result gives an
                // empty string rather than an empty list.
                _Html.Append(@"<ul class=""flexslider1"">");
                foreach (DataRow _R in _Dt.Rows)
                {
                    // Common.GenerateURL builds the link from the row's ID and Title. The same URL
                    // feeds both the image anchor and the caption heading.
                    var _URL = Common.GenerateURL(_R["ID"].ToString(), _R["Title"].ToString());
                    // Removing every "../" turns stored relative paths into page-relative ones;
                    // for example "../Upload/a.jpg" becomes "Upload/a.jpg".
                    _Html.Append(@"<li>" +
                                        @"<figure>" +
                                        "<a href=" + '"' + HttpUtility.HtmlAttributeEncode(_URL) + '"' + ">"+
                                        "<img src=" + '"' + HttpUtility.HtmlAttributeEncode(_R["NewsImage"].ToString().Replace("../", "")) + '"' + " /></a>"+
                                        "<figcaption data-appear-animation=" + '"' + "fadeInUp" + '"' + ">"+
                                        "<h1><a href=" + '"' + HttpUtility.HtmlAttributeEncode(_URL) + '"' + ">" + HttpUtility.HtmlEncode(_R["Title"].ToString()) + "</a></h1>" +
                                        "<strong></strong>" +
                                        "</figcaption>" +
                                        "</figure>" +
                                    "</li>"
                                    );
                }
                _Html.Append(@" </ul>");
            }

            return _Html.ToString();


        }
        /// <summary>
        /// Renders the four newest active news rows that have a HomepageImage as carousel links,
        /// newest first by ID. Each anchor opens in a new tab.
        /// </summary>
        public static string GetMainPictureModule()
        {
            DataTable _Dt;
            StringBuilder _Html = new StringBuilder();
            string _SQL;
            _SQL = string.Format(@"select top 4 * from [T_News_Content] where IsActived=1 and HomepageImage is not null and HomepageImage<>'' order by [ID] desc ");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);


            if (_Dt.Rows.Count > 0)
            {
                string _Image = string.Empty;
                string _Title = string.Empty;
                string _URL = string.Empty;
                _Html.Append(@"<!-- Flexslider -->
										<div class=""flexslider owl-carousel owl-theme text-center"" data-plugin-options=""{" + '\u0022' + "singleItem" + '\u0022' + ":true, " + '\u0022' + "autoPlay" + '\u0022' + ":true, " + '\u0022' + "navigation" + '\u0022' + ":false, " + '\u0022' + "pagination" + '\u0022' + @":false}"">");
                foreach (DataRow _R in _Dt.Rows)
                {
                    // The link comes straight from the row's ListAddress column rather than from
                    // Common.GenerateURL, so these slides can point anywhere the stored value
                    // says.
                    _URL = HttpUtility.HtmlAttributeEncode(_R["ListAddress"].ToString());
                    // Every occurrence of Common.model_manset is removed from the image path and
                    // then its first character is dropped; for example a remainder of "/a.jpg"
                    // becomes "a.jpg". Remove(0, 1) needs at least one character left, so a
                    // HomepageImage equal to model_manset throws ArgumentOutOfRangeException.
                    _Image = HttpUtility.HtmlAttributeEncode(_R["HomepageImage"].ToString().Replace(Common.model_manset, "").Remove(0, 1));
                    // The title is used only as alt text, so it gets attribute encoding.
                    _Title = HttpUtility.HtmlAttributeEncode(_R["Title"].ToString());
                    _Html.Append(@"                  <a target=""_blank"" href=" + '\u0022' + _URL + '\u0022' + "><img src=" + '\u0022' + _Image + '\u0022' + " alt=" + '\u0022' + _Title + '\u0022' + "></a> ");
                }
                _Html.Append(@"</div> <!-- End Flexslider --> ");
            }
            return _Html.ToString();
        }

        /// <summary>
        /// Returns the Contents of the newest T_News_Class_Banner row of the given type, followed
        /// by a line break and indentation. It returns an empty string when that type has no
        /// banner. Contents is written unencoded, so stored markup renders as HTML.
        /// </summary>
        public static string GerBannerList(int bannertype)
        {
            DataTable _Dt;
            string _SQL;
            _SQL = string.Format("select top 1 * from [T_News_Class_Banner] where [BannerType]={0} order by ID desc ", bannertype);
            _Dt = AccessHelper.ExecuteDataTable(_SQL);
            StringBuilder _Html = new StringBuilder();
            if (_Dt.Rows.Count > 0)
            {
                _Html.Append(_Dt.Rows[0]["Contents"].ToString() + @"
                                       ");
                return _Html.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Sağ kolonda bulunan copryright bilgisini getirir
        /// </summary>
        /// <returns></returns>
        public static string GetCopright()
        {
            DataTable _Dt;
            string _SQL;
            _SQL = string.Format("select top 1 * from [T_Parameters] where [Key]='Copyright' order by ID desc ");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);
            StringBuilder _Sql = new StringBuilder();
            if (_Dt.Rows.Count > 0)
            {
                // When AdminUser.CheckLisans returns true, the stored Value is wrapped in a div
                // without encoding. Otherwise a fixed license notice is written in its place.
                if (AdminUser.CheckLisans())
                {
                    _Sql.Append("<div>" + _Dt.Rows[0]["Value"].ToString() + @"</div>
                                       ");
                }
                else
                {
                    _Sql.Append(@"<div>
                                       Lisanssız bir yazılım türüne erişmeye çalıştınız bu Türe erişmek için sizi yetkilendirmeye ihtiyacımız var bunu lütfen bizimle paylaşın !
                                        LANVERIX Yazılım Hizmetleri tarafından hazırlanmıştır. © 2017 Tüm hakları saklıdır.
                                    </div>");
                }
            }
            // The text passes through string.Format with no arguments. Doubled braces in the
            // stored value therefore collapse to single ones, and a lone brace throws
            // FormatException.
            return string.Format(_Sql.ToString());
        }
        /// <summary>
        /// Returns the newest WelcomeMessage parameter. Type 1 wraps it in an animated h4 heading,
        /// and any other value returns it bare. The value is not encoded in either form, and a
        /// missing parameter gives an empty string whatever the type.
        /// </summary>
        public static string GetMainMessage(int type)
        {
            DataTable _Dt;
            string _SQL;
            _SQL = string.Format("select top 1 * from [T_Parameters] where [Key]='WelcomeMessage' order by ID desc ");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);
            StringBuilder _Html = new StringBuilder();
            if (_Dt.Rows.Count > 0)
            {
                if (type == 1)
                {
                    _Html.Append(@"<div class=""heading mb-8"" data-appear-animation=""fadeInRightShorter""><h4 class=""mb-8"">" +
                            _Dt.Rows[0]["Value"].ToString()
                            + @"</h4></div>");
                }
                else
                {
                    _Html.Append(_Dt.Rows[0]["Value"].ToString());
                }

            }
            return _Html.ToString();
        }
        /// <summary>
        /// Picks one active announcement at random and returns its kisaonay column as stored. Two
        /// queries do this: the first collects every active Id, and the second fetches the chosen
        /// row.
        /// </summary>
        public static string GetMainPageDuyuru()
        {
            StringBuilder _Html = new StringBuilder();
            var _Random = new Random();


            List<int> _Ids = new List<int>();
            string _SQLIds;
            _SQLIds = string.Format(@"select Id from [T_Main_Announcement] where IsActive = 1 order by Id desc");
            DataTable _DtIds = AccessHelper.ExecuteDataTable(_SQLIds);

            if (_DtIds.Rows.Count > 0)
            {
                foreach (DataRow _RId in _DtIds.Rows)
                {
                    // Each Id is parsed from its text form. A null Id would become an empty string
                    // and make int.Parse throw FormatException.
                    int Id = int.Parse(_RId["Id"].ToString()); 
                    _Ids.Add(Id);
                }
            }

            // This early return is required. With an empty list, Random.Next(0, 0) yields 0 and
            // _Ids[0] would throw.
            if (_Ids.Count == 0)
                return "";

            // Random.Next excludes its upper bound, so with three Ids the index is 0, 1 or 2, and
            // each announcement is equally likely.
            int _Id = _Ids[_Random.Next(0, _Ids.Count)];
            string _SQL;
            // The second query repeats IsActive = 1, so an announcement deactivated between the
            // two queries yields an empty string.
            _SQL = string.Format("select top 1 * from [T_Main_Announcement] where IsActive = 1 and Id = {0} order by Id desc ", _Id);
            DataTable _Dt = AccessHelper.ExecuteDataTable(_SQL);
           
            if (_Dt.Rows.Count > 0)
            {
                _Html.Append(_Dt.Rows[0]["kisaonay"].ToString());

            }
            return _Html.ToString();
        }

        /// <summary>
        /// Embeds up to five of the newest active T_Current_Documents rows of Type 7 as responsive
        /// iframes, each followed by its title as a centred label.
        /// </summary>
        public static string GetMainPageVideo()
        {
            DataTable _Dt;
            string _SQL;
            _SQL = string.Format("select top 5 *, row_number() over( order by ID desc)Number from [T_Current_Documents] where [IsActive]=1 and [Type]=7 order by id desc");
            _Dt = AccessHelper.ExecuteDataTable(_SQL);
            StringBuilder _Html = new StringBuilder();

            if (_Dt.Rows.Count > 0)
            {
                for (int i = 0; i < _Dt.Rows.Count; i++)
                {
                    DataRow _R = _Dt.Rows[i];


                    string _Link = HttpUtility.HtmlAttributeEncode(_R["Link"].ToString());
                    // The HTML-encoded title serves both as the iframe's title attribute and as
                    // the label text below it.
                    string _Title = HttpUtility.HtmlEncode(_R["Title"].ToString());



                    _Html.Append(@"<p></p>
                                        <div class=""embed-responsive embed-responsive-16by9"">
                                            <iframe allowscriptaccess=""always"" title=""" + _Title + @""" src=""" + _Link + @""" width=""100%"" height=""250"" frameborder=""0""></iframe>
                                         </div>
                                         <p style=" + '"' + "text-align: center;" + '"' + "><label style=" + '"' + "color:black;font-size: 13px;" + '"' + ">" + _Title + "</label></p>");

                }
            }
            return _Html.ToString();
        }

        /// <summary>
        /// Builds navigation markup from T_Main_Page_Menu for the given menu type. Rows are ordered
        /// by OrderBy descending, so higher OrderBy values appear first.
        /// </summary>
        public static string GetMainManu(int menutype)
        {

            if (menutype == (int)Enums.MenuType.UstMenu)
            {
                string _SQL;
                _SQL = string.Format(@"select * from [T_Main_Page_Menu] where [IsActive]=1 and [Type]={0} order by [OrderBy] desc", menutype);
                DataTable _Dt = AccessHelper.ExecuteDataTable(_SQL);
                StringBuilder _Html = new StringBuilder();
                if (_Dt.Rows.Count > 0)
                {
                    _Html.Append(@"<nav>
								<ul id=""menu"" class=""sf-menu"">
                                   ");
                    for (int i = 0; i < _Dt.Rows.Count; i++)
                    {
                        DataRow _Row = _Dt.Rows[i];
                        string _Link = string.Empty;
                        string _Content = _Row["ContentId"].ToString();
                        string _HTMLR = _Row["HTMLContent"].ToString();

                        // A ContentId gives the link "Page/{ContentId}", and a non-empty
                        // HTMLContent overrides it. A row with neither gives an empty href.
                        if (!string.IsNullOrEmpty(_Content))
                        {
                            _Link = "Page/" + _Content;
                        }
                        if (!string.IsNullOrEmpty(_HTMLR))
                        {
                            if (_HTMLR.ToLower().Contains("://"))
                            {
                                _Link = _HTMLR;
                            }
                            else _Link = "http://" + _HTMLR;
                        }
                        _Html.Append(@" <li class=""mega-menu-item  mega-menu-megamenu"">
											<a class=""dropdown-toggle"" href=" + '"' + HttpUtility.HtmlAttributeEncode(_Link) + '"' + ">"
                                               + HttpUtility.HtmlEncode(_Row["MenuName"].ToString()) + @"
                                         </a>
										</li>");
                    }
                }
                return _Html.ToString();
            }
            else if (menutype == (int)Enums.MenuType.IcMenu)
            {
                // The inner-menu branch renders the same rows as a breadcrumb list. Here ContentId
                // and HTMLContent are used bare, with no "Page/" or scheme prefix, and HTMLContent
                // still wins when both are set.
                StringBuilder _Html = new StringBuilder();
                string _SQL;
                _SQL = string.Format(@"select * from [T_Main_Page_Menu] where [IsActive]=1 and [Type]={0} order by [OrderBy] desc", menutype);
                DataTable _Dt = AccessHelper.ExecuteDataTable(_SQL);
                if (_Dt.Rows.Count > 0)
                {
                    _Html.Append(@"<div id=""breadcrumb-wrap"" class=""breadcrumb-wrap breadcrumb-menu-wrap"">
                                <div class=""container"">
                                    <div class=""row nav-wrap"">
                                        <div class=""col-md-9 nav"">
                                        <ul class=""breadcrumb"">
                                    ");
                    for (int i = 0; i < _Dt.Rows.Count; i++)
                    {
                        DataRow _Row = _Dt.Rows[i];
                        string _Link = string.Empty;
                        string _Content = _Row["ContentId"].ToString();
                        string _HTMLR = _Row["HTMLContent"].ToString();

                        if (!string.IsNullOrEmpty(_Content))
                        {
                            _Link = _Content;
                        }
                        if (!string.IsNullOrEmpty(_HTMLR))
                        {
                            _Link = _HTMLR;
                        }
                        _Html.Append(@"<li> <a  href=" + '"' + HttpUtility.HtmlAttributeEncode(_Link) + '"' + ">" + HttpUtility.HtmlEncode(_Row["MenuName"].ToString()) + "</a> </li>");
                    }

                    // These four closing divs match the four opened before the list, so this
                    // fragment stands on its own.
                    _Html.Append(@" </ul></div></div></div></div>
                                   ");
                }
                return _Html.ToString();
            }
            else
            {
                // Any other menu type runs no query and opens four nested divs without closing
                // them. The last branch of GetMainManuFooter emits exactly four closing div tags,
                // so the two outputs balance only when both are rendered.
                StringBuilder _Html = new StringBuilder();
                _Html.Append(@" <div class=""top-bar-wrap "">  
								<div class=""container"">
										<div class=""row clearfix"">
											<div class=""breading-news"">
    
                                ");

                return _Html.ToString();
            }

        }
        /// <summary>
        /// Footer counterpart of GetMainManu. It uses the same table, filter, ordering and link
        /// rule as the inner menu (HTMLContent over ContentId, both bare), but different wrappers.
        /// </summary>
        public static string GetMainManuFooter(int menutype)
        {
            if (menutype == (int)Enums.MenuType.UstMenu)
            {

                string _SQL;
                _SQL = string.Format(@"select * from [T_Main_Page_Menu] where [IsActive]=1 and [Type]={0} order by [OrderBy] desc", menutype);
                DataTable _Dt = AccessHelper.ExecuteDataTable(_SQL);
                StringBuilder _Html = new StringBuilder();
                if (_Dt.Rows.Count > 0)
                {
                    _Html.Append(@"<div id=""footer-widgets"" class=""footer-widgets footer-column-3 clearfix""> 
                                ");
                    for (int i = 0; i < _Dt.Rows.Count; i++)
                    {
                        DataRow _Row = _Dt.Rows[i];
                        string _Link = string.Empty;
                        string _Content = _Row["ContentId"].ToString();
                        string _HTMLR = _Row["HTMLContent"].ToString();

                        if (!string.IsNullOrEmpty(_Content))
                        {
                            _Link = _Content;
                        }
                        if (!string.IsNullOrEmpty(_HTMLR))
                        {
                            _Link = _HTMLR;
                        }
                        // In the top-menu branch, each link sits in its own widget div and
                        // single-item list rather than in one shared list.
                        _Html.Append(@" 
                         <div class=""widget widget_links cirlcle"">
                            <ul> 
                             <li><a href=" + '"' + HttpUtility.HtmlAttributeEncode(_Link) + '"' + ">" + HttpUtility.HtmlEncode(_Row["MenuName"].ToString()) + @"</a> </li>
                            </ul>
                            </div>");
                    }
                }
                return _Html.ToString();

            }
            else if (menutype == (int)Enums.MenuType.IcMenu)
            {
                string _SQL;
                _SQL = string.Format(@"select * from [T_Main_Page_Menu] where [IsActive]=1 and [Type]={0} order by [OrderBy] desc", menutype);
                DataTable _Dt = AccessHelper.ExecuteDataTable(_SQL);
                StringBuilder _Html = new StringBuilder();
                if (_Dt.Rows.Count > 0)
                {

                    // In the inner-menu branch, all links share one footer-nav list. The container
                    // and list are closed after the loop, and are written only when rows exist.
                    _Html.Append(@"<div class=""container"">
                                 <ul class=""footer-nav clearfix"">");
                    for (int i = 0; i < _Dt.Rows.Count; i++)
                    {
                        DataRow _Row = _Dt.Rows[i];
                        string _Link = string.Empty;
                        string _Content = _Row["ContentId"].ToString();
                        string _HTMLR = _Row["HTMLContent"].ToString();

                        if (!string.IsNullOrEmpty(_Content))
                        {
                            _Link = _Content;
                        }
                        if (!string.IsNullOrEmpty(_HTMLR))
                        {
                            _Link = _HTMLR;
                        }
                        _Html.Append(@"<li> <a  href=" + '"' + HttpUtility.HtmlAttributeEncode(_Link) + '"' + ">" + HttpUtility.HtmlEncode(_Row["MenuName"].ToString()) + "</a> </li>");
                    }

                    _Html.Append(@" </ul></div>
                                   ");
                }
                return _Html.ToString();
            }
            else
            {
                // Closes the four divs opened by the fallback branch of GetMainManu.
                StringBuilder _Html = new StringBuilder();
                _Html.Append(@"</div></div></div></div>
                             ");

                return _Html.ToString();
            }

        }

        /// <summary>
        /// Lists the three most recent active news items that are already published. PostTime &lt;=
        /// getdate() hides items scheduled for later, and Views only orders items that share the
        /// same PostTime. Rows with a null Views or PostTime are excluded.
        /// </summary>
        public static string GerTopPopulerNews()
        {
            StringBuilder _Html = new StringBuilder();
            string _Where = " and [PostTime] <= getdate() ";


            string _SQL;
            _SQL = string.Format(@"select top 3 * from[T_News_Content] where IsActived=1 and Views is not null and PostTime is not null {0}  order by PostTime desc , views desc", _Where);


            var _Dt = AccessHelper.ExecuteDataTable(_SQL);
            if (_Dt.Rows.Count > 0)
            {
                for (int i = 0; i < _Dt.Rows.Count; i++)
                {
                    DataRow _Row = _Dt.Rows[i];

                    _Html.Append(@"<div class=""col-md-12 col-xs-12 col-sm-12 posbotom10 imglistcontainer"">");

                    if (i + 1 <= 3)
                    {
                        _Html.Append(@"<ul class=""imgbottomborder"">");
                    }
                    else
                        _Html.Append(@"<ul>");

                    // Items are numbered from 1, so the three rows show 1, 2 and 3 in the
                    // numberislbl item.
                    var _No = i + 1;

                    _Html.Append(@"<li class=""numberislbl"">" + _No + @"</li>");
                    var _URL = Common.GenerateURL(_Row["ID"].ToString(), _Row["Title"].ToString());


                    _Html.Append(@"<li class=""posbotom10""><a href=""" + HttpUtility.HtmlAttributeEncode(_URL) + @""">" + HttpUtility.HtmlEncode(_Row["Title"].ToString()) + @"</a></li>");
                    _Html.Append(@"
                                        </ul>  ");
                    _Html.Append(@"
                                    </div>
                    ");
                }

            }
            return _Html.ToString();

        }

        #endregion


        #region anasayfa
        /// <summary>
        /// Ana Haberler Anasayfa..
        /// </summary>
        /// <returns></returns>
        public static string GetHaberModule(int _classId, int _Length,bool _IsTop)
        {
            
            // Routes on _classId. Zero redirects to the not-found page, and the Interkulturel
            // value lists rank data. Every other value builds one module per T_News_URL row,
            // regardless of which class was asked for.
            DataTable _Dt;

            StringBuilder _Html = new StringBuilder();
            // The date filter is appended to the list query only, keeping posts with a future
            // PostTime out of each module's list.
            string _Where = " and [PostTime] <= getdate() ";
            if (_IsTop)
                _Where = " and [PostTime] <= getdate() ";

            if (_classId == 0)
            {
                // Response.Redirect with one argument ends the response. The return below is
                // therefore reached only when there is no current HttpContext, such as outside a
                // request.
                if (HttpContext.Current != null)
                    HttpContext.Current.Response.Redirect("Sayfa-Bulunamadi.aspx");
                return "";
            }
            else if (_classId == (int)Enums.HaberSiniflari.Interkulturel)
            {
                string _SQL;
                // ApplicationId is matched against _classId, and the four newest rows by ID are
                // shown. Their ID and Title feed Common.GenerateURL just as news rows do.
                _SQL = string.Format(@"select top 4 * from [T_Number_Data_Rank] where ApplicationId={0} order by ID desc", _classId);
                _Dt = AccessHelper.ExecuteDataTable(_SQL);

                if (_Dt.Rows.Count > 0)
                {
                    for (int i = 0; i < _Dt.Rows.Count; i++)
                    {
                        DataRow _Row = _Dt.Rows[i];

                        _Html.Append(@"<div  class=""item"">");
                        var _URL = Common.GenerateURL(_Row["ID"].ToString(), _Row["Title"].ToString());
                        _Html.Append(@"<a href= """ + HttpUtility.HtmlAttributeEncode(_URL) + @""">
                                        <span class=""dateimg""></span><span class=""title-img"">" + HttpUtility.HtmlEncode(_Row["Title"].ToString()) + @"</span>
                                        </a>");
                        _Html.Append(@"
                                        </div>");
                    }
                    // This branch returns here, so no per-class modules are added for this class
                    // value.
                    return _Html.ToString();
                }
                else
                    return "";
            }
            string _SQLClasses;
            // Every row of T_News_URL becomes one module, and each costs two further queries; with
            // four rows the method runs nine queries in all.
            _SQLClasses = string.Format(@"select * from [T_News_URL]");
            _Dt = AccessHelper.ExecuteDataTable(_SQLClasses);
            if (_Dt.Rows.Count > 0)
            {
                foreach (DataRow _R in _Dt.Rows)
                {
                    _Html.Append(@"<div class=""news-module"">");
                    _Html.Append(@"<h3 class=""module-title""><a href=""" + HttpUtility.HtmlAttributeEncode(Common.GenerateURL(_R["ID"].ToString(), _R["Title"].ToString())) + @""">" + HttpUtility.HtmlEncode(_R["Title"].ToString()) + @"</a></h3>");
                    _Html.Append(@"<div class=""module-body"">");

                    string _SQLTop;
                    // The featured item is the newest active news in the class by ID. Unlike the
                    // list below, no PostTime filter applies here.
                    _SQLTop = string.Format(@"select top 1 * from [T_News_Content] where IsActived=1 and ClassID={0} order by ID desc", _R["ID"]);
                    DataTable _DtTop = AccessHelper.ExecuteDataTable(_SQLTop);
                    if (_DtTop.Rows.Count > 0)
                    {
                        var _TopURL = Common.GenerateURL(_DtTop.Rows[0]["ID"].ToString(), _DtTop.Rows[0]["Title"].ToString());
                        _Html.Append(@"<div class=""top-news"">");
                        _Html.Append(@"<figure>");
                        // Common.CutLenStr is given a limit of 12 for the featured title.
                        _Html.Append(@"<a href=""" + HttpUtility.HtmlAttributeEncode(_TopURL) + @""" class=""top-title"">" + HttpUtility.HtmlEncode(Common.CutLenStr(_DtTop.Rows[0]["Title"].ToString(), 12)) + @"</a>");
                        _Html.Append(@"<a href=""" + HttpUtility.HtmlAttributeEncode(_TopURL) + @"""><img src=""" + HttpUtility.HtmlAttributeEncode(_DtTop.Rows[0]["ListImage"].ToString().Replace("../", "")) + @""" /></a>");
                        // The summary limit scales with _Length; for example _Length 20 gives a
                        // limit of 60.
                        _Html.Append(@"<p>" + HttpUtility.HtmlEncode(Common.CutLenStr(_DtTop.Rows[0]["Summary"].ToString(), _Length * 3)) + @"</p>");
                        _Html.Append(@"</figure>");
                        _Html.Append(@"</div>");
                    }
                    _Html.Append(@"<ul class=""news-list"">");

                    string _SQLList;
                    _SQLList = string.Format(@"select top 5 * from [T_News_Content] where IsActived=1 and ClassID={0}", _R["ID"]);
                    // The filter text begins with " and", so appending it yields "... ClassID=5
                    // and [PostTime] <= getdate() ". The query has no ORDER BY, so the database
                    // decides which five rows come back.
                    _SQLList += _Where;
                    DataTable _DtList = AccessHelper.ExecuteDataTable(_SQLList);
                    if (_DtList.Rows.Count > 0)
                    {
                        for (int i = 0; i < _DtList.Rows.Count; i++)
                        {
                            DataRow _Row = _DtList.Rows[i];

                            _Html.Append(@"<li>");
                            var _URL = Common.GenerateURL(_Row["ID"].ToString(), _Row["Title"].ToString());
                            _Html.Append(@"<a href=""" + HttpUtility.HtmlAttributeEncode(_URL) + @""">" + HttpUtility.HtmlEncode(_Row["Title"].ToString()) + @"</a>");
                            _Html.Append(@"</li>");
                        }
                    }
                    // The list and both divs are closed even when a class has no featured item or
                    // no list rows, which leaves an empty module body.
                    _Html.Append(@"</ul>");
                    _Html.Append(@"</div>");
                    _Html.Append(@"</div>");
                }
            }
            return _Html.ToString();


        }
        #endregion
    }
}

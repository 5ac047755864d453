-- Template database of the site (built into App_Data/gallenor.mdb, an SQLite file read through the
-- Jet provider stand-in). Tables and columns that the code reads and writes.

-- Home page (DAL.BasePage)
CREATE TABLE T_Class_Info (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255), IsActiv BIT DEFAULT 1);
CREATE TABLE T_News_Content (ID INTEGER PRIMARY KEY AUTOINCREMENT, ClassID INT, Title NVARCHAR(255), Summary NTEXT,
    NewsImage NVARCHAR(255), ListImage NVARCHAR(255), HomepageImage NVARCHAR(255), ListAddress NVARCHAR(255),
    CreateTime DATETIME, PostTime DATETIME, Views INT, IsActived BIT DEFAULT 1);
CREATE TABLE T_News_URL (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255));
CREATE TABLE T_Number_Data_Rank (ID INTEGER PRIMARY KEY AUTOINCREMENT, ApplicationId INT, Title NVARCHAR(255));
CREATE TABLE T_News_Class_Banner (ID INTEGER PRIMARY KEY AUTOINCREMENT, BannerType INT, Contents NTEXT);
CREATE TABLE T_Parameters (ID INTEGER PRIMARY KEY AUTOINCREMENT, [Key] NVARCHAR(50), [Value] NTEXT);
CREATE TABLE T_Main_Announcement (Id INTEGER PRIMARY KEY AUTOINCREMENT, kisaonay NTEXT, IsActive BIT DEFAULT 1);
CREATE TABLE T_Current_Documents (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255), Link NVARCHAR(255), [Type] INT, IsActive BIT DEFAULT 1);
CREATE TABLE T_Main_Page_Menu (ID INTEGER PRIMARY KEY AUTOINCREMENT, MenuName NVARCHAR(100), ContentId NVARCHAR(255),
    HTMLContent NVARCHAR(255), [Type] INT, OrderBy INT, IsActive BIT DEFAULT 1);

-- Licence (DAL.AdminUser.CheckLisans): shipped empty, no key is made
CREATE TABLE LisansKodu (ID INTEGER PRIMARY KEY AUTOINCREMENT, LisansRaporX NVARCHAR(255), LisansRaporY NVARCHAR(255), LisansRaporZ NVARCHAR(255));

-- == Public pages (NewsList, Picturelist, ziyaretcidefteri, news, PageDetail, PictureDetail) ==
CREATE TABLE T_Page (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255), TypeID INT, KeyWord NVARCHAR(255), Detail NTEXT,
    FileName NVARCHAR(255), AddDate DATETIME, IsUpdate BIT DEFAULT 0);
CREATE TABLE T_Category (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255), FileName NVARCHAR(255), sequence INT);
CREATE TABLE T_Article (ID INTEGER PRIMARY KEY AUTOINCREMENT, ArticleId INT, ClassId INT, ArticleTitle NVARCHAR(255), ClickCount INT,
    AddTime DATETIME, PictureUrl NVARCHAR(255), IsLock BIT DEFAULT 0, IsRecommend BIT DEFAULT 0, IsDel BIT DEFAULT 0, KindTag INT,
    IsShowPic BIT DEFAULT 0, ArticleTypeID INT, FileName NVARCHAR(255), PicPath NVARCHAR(255));
CREATE TABLE T_CLASS (ClassId INTEGER PRIMARY KEY AUTOINCREMENT, ParentClassId INT, IsDel BIT DEFAULT 0, IsLock BIT DEFAULT 0, OrderFlag INT);
CREATE TABLE Guestbook (ID INTEGER PRIMARY KEY AUTOINCREMENT, G_Tittle NVARCHAR(255), G_Content NTEXT, G_name NVARCHAR(100),
    G_IP NVARCHAR(50), G_Date DATETIME, G_Email NVARCHAR(100), G_Admin BIT DEFAULT 0, G_Show BIT DEFAULT 0);
CREATE TABLE seltavik_picture (id INTEGER PRIMARY KEY AUTOINCREMENT, picturename NVARCHAR(255), picturepath NVARCHAR(255),
    picturesimg NVARCHAR(255), picturebimg NVARCHAR(255), picturedate DATETIME, piccat NVARCHAR(100));
CREATE TABLE Article (ArticleId INTEGER PRIMARY KEY AUTOINCREMENT, Title NVARCHAR(255), AuthorId INT, ArticleContent NTEXT,
    AddTime DATETIME, ClickCount INT DEFAULT 0, MainmenuId INT, CategoryId INT);
CREATE TABLE mainmenu (MainmenuId INTEGER PRIMARY KEY AUTOINCREMENT, Menuname NVARCHAR(100), Menusequence INT, minimenu NTEXT);
CREATE TABLE RC_Module (id INTEGER PRIMARY KEY AUTOINCREMENT, e_name NVARCHAR(100), name NVARCHAR(100), image_name NVARCHAR(255));
CREATE TABLE RC_Article (id INTEGER PRIMARY KEY AUTOINCREMENT, module_id INT, title NVARCHAR(255), content NTEXT, e_name NVARCHAR(100),
    add_time DATETIME, clickcount INT DEFAULT 0);

-- == Back office: sign-in, admin home, add manager, upload, Admin_Center ==

CREATE TABLE nzTAdmin (ID INTEGER PRIMARY KEY AUTOINCREMENT, UserName NVARCHAR(50), UserPass NVARCHAR(100),
    UserAct INT DEFAULT 1, Roles NVARCHAR(255), IsSuperAdmin BIT DEFAULT 0);
-- The default admin: admin / admin888 (UserPass = DESEncrypt.Encrypt("admin888"))
INSERT INTO nzTAdmin (UserName, UserPass, UserAct, Roles, IsSuperAdmin) VALUES ('admin', 'xkt++bEsRZbA+Pf2ySutZQ==', 1, '', 1);
CREATE TABLE RCMS (ID INTEGER PRIMARY KEY AUTOINCREMENT, RCMSIP NVARCHAR(255), RCMSWeb NVARCHAR(255), RCMSDate DATETIME, RCMSAP NVARCHAR(255));
CREATE TABLE AdminUser (ID INTEGER PRIMARY KEY AUTOINCREMENT, ManagerName NVARCHAR(50), Password NVARCHAR(100), Lockedup BIT DEFAULT 0,
    RealName NVARCHAR(50), UserEmail NVARCHAR(100), UserType INT, UserLevel NTEXT);
CREATE TABLE WebBasic (Id INTEGER PRIMARY KEY AUTOINCREMENT, SiteDurum INT DEFAULT 1, SiteAdi NVARCHAR(255), SiteRewrite NVARCHAR(50),
    StopReadme NTEXT, SiteLogo NVARCHAR(255), SiteFirmAdi NVARCHAR(255), SiteRecord NVARCHAR(255), SiteKeyWord NVARCHAR(255),
    SiteDescription NTEXT, Sequence INT DEFAULT 0, SiteCopRight NTEXT, SiteAdres NVARCHAR(255), SiteSystemTel NVARCHAR(50));
-- The one settings row that GetWebPageInfo reads and Admin_Config's UpdateWebBasic updates
INSERT INTO WebBasic (SiteAdi) VALUES ('GalleNor');

-- == Installer ==

-- == Back-office pages behind CheckCookies ==
-- AddNews, NewsEdit, PageList, NewsCategoryList
CREATE TABLE RCMS_NewsType (TypeID INTEGER PRIMARY KEY AUTOINCREMENT, TypeName NVARCHAR(255));
CREATE TABLE News (ID INTEGER PRIMARY KEY AUTOINCREMENT, NewsTitle NVARCHAR(255), TypeID INT, Picture NVARCHAR(255),
    KeyWord NVARCHAR(255), NewsAuthor NVARCHAR(100), Origin NVARCHAR(255), Reading NTEXT, AddPerson NVARCHAR(100),
    adddate DATETIME, ClickCount INT, IsTop INT, IsComment INT, IsHotspot INT, IsRecommend INT, NewsContent NTEXT,
    Sequence INT, MetaDescription NTEXT);
CREATE TABLE nzTNews (ID INTEGER PRIMARY KEY AUTOINCREMENT, TypeID INT, Title NVARCHAR(255), Detail NTEXT, Reading NTEXT,
    Origin NVARCHAR(255), Author NVARCHAR(100), AddPerson NVARCHAR(100), KeyWord NVARCHAR(255), Metadescription NTEXT,
    Picture NVARCHAR(255), ClickCount INT, IsTop INT, IsComment INT, IsHotspot INT, IsRecommend INT, AddDate DATETIME);
CREATE TABLE NewsType (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name NVARCHAR(100), NewsTypeName NVARCHAR(100), Sequence INT,
    formtype INT);
CREATE TABLE Content (ID INTEGER PRIMARY KEY AUTOINCREMENT, TypeID INT);
-- PageAdd, PageEdit, PageCategoryList, PageMessage
CREATE TABLE Page (ID INTEGER PRIMARY KEY AUTOINCREMENT, PageTitle NVARCHAR(255), TypeID INT, KeyWord NVARCHAR(255),
    Detail NTEXT, ClickCount INT, Sequence INT, AddPerson NVARCHAR(100), adddate DATETIME, MetaDescription NTEXT);
ALTER TABLE T_Page ADD COLUMN Description NTEXT;
CREATE TABLE subtype_List (subtype_id INTEGER PRIMARY KEY AUTOINCREMENT, subtype_name NVARCHAR(100), Sequence INT,
    PublishTime DATETIME, ID INT);
CREATE TABLE PageType (ID INTEGER PRIMARY KEY AUTOINCREMENT, PageTypeName NVARCHAR(100), Sequence INT);
CREATE TABLE NewslType (Type_id INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE PageMessage (ID INTEGER PRIMARY KEY AUTOINCREMENT, MessageTitle NVARCHAR(255), MessageContent NTEXT);
-- PictureAdd, picturelist, PictureCategoryList
CREATE TABLE Picture (ID INTEGER PRIMARY KEY AUTOINCREMENT, PictureTitle NVARCHAR(255), TypeID INT, KeyWord NVARCHAR(255),
    Picture_1 NVARCHAR(255), Picture_2 NVARCHAR(255), KisaAciklama NTEXT, PictureDetail NTEXT, IsTop BIT DEFAULT 0,
    ClickCount INT, Sequence INT, AddPerson NVARCHAR(100), adddate DATETIME, IsMainPicture BIT DEFAULT 0,
    MainPictureLink NVARCHAR(255), isrecommend BIT DEFAULT 0, isCommand BIT DEFAULT 0, isHidden BIT DEFAULT 0);
CREATE TABLE HYJCpicture (ID INTEGER PRIMARY KEY AUTOINCREMENT, TypeID INT, IsTop BIT DEFAULT 0);
CREATE TABLE HYJCTYPE (TypeID INTEGER PRIMARY KEY AUTOINCREMENT, FatherID INT, TypeName NVARCHAR(100),
    TypeURL NVARCHAR(255), Sequence INT, AddDate DATETIME, ID INT);
CREATE TABLE PictureType (ID INTEGER PRIMARY KEY AUTOINCREMENT, PictureTypeName NVARCHAR(100), Sequence INT);
ALTER TABLE T_ARTICLE ADD COLUMN ArticleContent NTEXT;
ALTER TABLE T_ARTICLE ADD COLUMN IsTop BIT DEFAULT 0;
ALTER TABLE T_ARTICLE ADD COLUMN OrderFlag INT;
ALTER TABLE T_ARTICLE ADD COLUMN AuthorName NVARCHAR(100);
ALTER TABLE T_ARTICLE ADD COLUMN BrowGroupName NVARCHAR(100);
ALTER TABLE T_CLASS ADD COLUMN ClassName NVARCHAR(100);
-- MenuList, Menu_Edit (MenuList reads the ninth column of RCMS_Menu by position: MenuType)
CREATE TABLE RCMS_Menu (ID INTEGER PRIMARY KEY AUTOINCREMENT, MenuName NVARCHAR(100), Redirectlink NVARCHAR(255),
    ClassId NVARCHAR(50), SequenceNo INT, MenuID BIT DEFAULT 0, PageGroupId INT, TopMenu BIT DEFAULT 0, MenuType INT);
CREATE TABLE Menu (ID INTEGER PRIMARY KEY AUTOINCREMENT, MenuName NVARCHAR(100), Redirectlink NVARCHAR(255), Sequence INT,
    MenuType INT, PageGroupId INT, TopMenu BIT DEFAULT 0, MenuContent NTEXT, keyword NVARCHAR(255), description NTEXT,
    metaDescription NTEXT, shortmenu INT, Menusequence INT, minimenu NTEXT, subtype_id INT, TypeID INT);
-- GuestBookList, GuestBookDetail
CREATE TABLE seltavik_guestbook (id INTEGER PRIMARY KEY AUTOINCREMENT, job NVARCHAR(255), discarded BIT DEFAULT 0);
ALTER TABLE Guestbook ADD COLUMN G_Tel NVARCHAR(50);
ALTER TABLE Guestbook ADD COLUMN G_Resumes NTEXT;
ALTER TABLE Guestbook ADD COLUMN G_AdminAnswer NTEXT;
ALTER TABLE Guestbook ADD COLUMN G_AdminAnswerTime DATETIME;
-- NoticeList, VideoManage, banner
CREATE TABLE Tb_Notice (id INTEGER PRIMARY KEY AUTOINCREMENT, NoticeName NVARCHAR(255), Noticelink NVARCHAR(255),
    sequenceNo INT);
CREATE TABLE Notice (ID INTEGER PRIMARY KEY AUTOINCREMENT, NoticeName NVARCHAR(255), Noticelink NVARCHAR(255),
    Sequence INT);
CREATE TABLE Video (VideoId INTEGER PRIMARY KEY AUTOINCREMENT, VideoName NVARCHAR(255), Videolink NVARCHAR(255),
    sequenceNo INT, ID INT);
CREATE TABLE Music (ID INTEGER PRIMARY KEY AUTOINCREMENT, MusicName NVARCHAR(255), Musiclink NVARCHAR(255), Sequence INT);
CREATE TABLE Banner (id INTEGER PRIMARY KEY AUTOINCREMENT, retype INT, ReklamName NVARCHAR(255), ReklamContent NTEXT,
    sequenceNo INT, bannerposition NVARCHAR(100), BannerName NVARCHAR(255), Bannerlink NVARCHAR(255), Bannercontent NTEXT,
    BannerType INT, Sequence INT);
-- managerlist, ManagerEdit, Admin_Config
CREATE TABLE CMS_user (id INTEGER PRIMARY KEY AUTOINCREMENT, username NVARCHAR(50), mailcj NVARCHAR(100),
    logindate DATETIME, loginip NVARCHAR(50));
CREATE TABLE Manager (ID INTEGER PRIMARY KEY AUTOINCREMENT, ManagerName NVARCHAR(50), Lockedup BIT DEFAULT 0,
    readname NVARCHAR(50), Email NVARCHAR(100), SuperLevel NTEXT, Type INT);
CREATE TABLE Basic (ID INTEGER PRIMARY KEY AUTOINCREMENT, message NTEXT, logstatus INT, sitename NVARCHAR(255),
    keyword NVARCHAR(255), description NTEXT, copyright NTEXT, sitelogo NVARCHAR(255), webtel NVARCHAR(50),
    weburl NVARCHAR(255), webfax NVARCHAR(50));
CREATE TABLE CMS_Lisans (ID INTEGER PRIMARY KEY AUTOINCREMENT, Lisans NVARCHAR(255), LisansCode NVARCHAR(255));
-- PageMessage edits the one message row (Rows[0] throws on an empty table)
INSERT INTO PageMessage (MessageTitle, MessageContent) VALUES ('', '');

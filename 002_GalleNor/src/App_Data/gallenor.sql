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

-- == Back office: sign-in, admin home, add manager, upload, Admin_Center ==

-- == Installer ==

-- == Back-office pages behind CheckCookies ==

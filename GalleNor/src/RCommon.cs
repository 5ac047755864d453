namespace GalleNor
{
    /// <summary>
    /// 公共配置: the install check's files and the article statements that news.aspx formats.
    /// </summary>
    public class RCommon
    {
        /// <summary>站点配置文件 (SiteConfig/IsInstall)</summary>
        public const string RedilConfig = "~/App_Data/Site.config";

        /// <summary>安装目录中的文件: while it exists the home page checks the install</summary>
        public const string RedilHtml = "~/install/index.aspx";

        /// <summary>{0}: new click count, {1}: article id</summary>
        public const string Sql_UpClickCount = "update RC_Article set clickcount={0} where id={1}";

        /// <summary>{0}: article id</summary>
        public const string SQL_GetArticleById = "select a.*, m.id as class_id, m.e_name as class_ename, m.name from RC_Article a inner join RC_Module m on a.module_id=m.id where a.id={0}";

        /// <summary>{0}: module id</summary>
        public const string Sql_GetUpPage = "select top 10 id,e_name,title from RC_Article where module_id={0} order by id desc";

        /// <summary>{0}: module id</summary>
        public const string Sql_GetModuleNameById = "select id,e_name,name,image_name from RC_Module where id={0}";
    }
}

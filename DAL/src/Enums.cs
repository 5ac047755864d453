namespace DAL
{
    public class Enums
    {
        /// <summary>
        /// 菜单类型 (T_Main_Page_Menu.Type)
        /// </summary>
        public enum MenuType
        {
            UstMenu = 1,
            IcMenu = 2
        }

        /// <summary>
        /// 新闻类别 (ClassID)
        /// </summary>
        public enum HaberSiniflari
        {
            Interkulturel = 3
        }
    }
}

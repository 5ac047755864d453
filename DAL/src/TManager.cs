/*
 * Plain data holder for a manager row: ID, name, password text and a locked flag, with no logic.
 */
namespace BLL
{
    /// <summary>
    /// 管理员实体类
    /// </summary>
    public class TManager
    {
        public int ID { get; set; }
        public string ManagerName { get; set; }
        public string PassWord { get; set; }
        public bool Lockedup { get; set; }
    }
}

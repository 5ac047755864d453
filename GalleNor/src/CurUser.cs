namespace GalleNor
{
    /// <summary>
    /// 当前登录用户
    /// </summary>
    public class CurUser
    {
        /// <summary>登录时记录用户名的 Cookie (admin/login)</summary>
        public const string UserUid = "rp";
    }
}

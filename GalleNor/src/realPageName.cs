/*
 * Holds a single string constant that names the warning icon style.
 */
namespace GalleNor
{
    /// <summary>
    /// 提示框样式
    /// </summary>
    public class realPageName
    {
        public const string IconWaring = "Msg_WarningIcon";
    }
}

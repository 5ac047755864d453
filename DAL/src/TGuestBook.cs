/*
 * Plain data holder with an ID, two G_ strings and a DateTime, and no logic of its own.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 留言实体类
    /// </summary>
    public class TGuestBook
    {
        public int ID { get; set; }
        public string G_Resumes { get; set; }
        public string G_ResumesName { get; set; }
        public DateTime G_ResumesTime { get; set; }
    }
}

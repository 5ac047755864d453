/*
 * Plain data holder for one picture record: its text fields, picture path, flags, link, author,
 * date and sequence, with no logic of its own.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 图片实体类
    /// </summary>
    public class TPicture
    {
        public string Title { get; set; }
        public int TypeID { get; set; }
        public string KeyWord { get; set; }
        public string Reading { get; set; }
        public string Picture_1 { get; set; }
        /// <summary>
        /// IsTop is a bool here, while TNews.IsTop is an int.
        /// </summary>
        public bool IsTop { get; set; }
        public bool IsMainPicture { get; set; }
        public string MainPictureLink { get; set; }
        public string AddPerson { get; set; }
        public DateTime AddDate { get; set; }
        public int Sequence { get; set; }
        public string ClickCount { get; set; }
        public bool Audit { get; set; }
    }
}

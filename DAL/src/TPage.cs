/*
 * Plain data holder for one single-page record: title, type, keywords, body, date, author and
 * sequence. The click count is kept as a string, and the class has no logic.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 单页实体类
    /// </summary>
    public class TPage
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int TypeID { get; set; }
        public string KeyWord { get; set; }
        public string Detail { get; set; }
        public DateTime AddDate { get; set; }
        public string ClickCount { get; set; }
        public string AddPerson { get; set; }
        public int Sequence { get; set; }
    }
}

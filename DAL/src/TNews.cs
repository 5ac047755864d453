/*
 * Plain data holder for one news article row, with no logic of its own. It carries the article's
 * text fields, its type, its dates and a set of int flags and ordering values.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 新闻实体类
    /// </summary>
    public class TNews
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int TypeID { get; set; }
        public string Picture { get; set; }
        public string KeyWord { get; set; }
        public string Author { get; set; }
        public string Origin { get; set; }
        public string Reading { get; set; }
        public string AddPerson { get; set; }
        public string Detail { get; set; }
        public DateTime AddDate { get; set; }
        /// <summary>
        /// ClickCount is a string, not a number, so a caller has to parse it before doing any
        /// arithmetic on it.
        /// </summary>
        public string ClickCount { get; set; }
        public int IsTop { get; set; }
        public int IsComment { get; set; }
        public int IsHotspot { get; set; }
        public int IsRecommend { get; set; }
        public int Sequence { get; set; }
        public string Metadescription { get; set; }
    }
}

using System.IO;
using System.Xml.Serialization;

namespace BLL
{
    /// <summary>
    /// 网站属性配置类: the site's properties (GetRequestWebSet) and the upload settings, read from the
    /// settings file that appSettings "Lan" names.
    /// </summary>
    public class WebSet
    {
        public string WebName { get; set; }
        public string WebCopyright { get; set; }
        public string WebDescription { get; set; }
        public string WebKeywords { get; set; }
        public string WebKillKeywords { get; set; }
        public string WebEmail { get; set; }
        public string WebFilePath { get; set; }
        public string WebFileType { get; set; }
        public int WebFileSize { get; set; }
        public int IsWatermark { get; set; }
        public int WatermarkStatus { get; set; }
        public int ImgQuality { get; set; }
        public string ImgWaterPath { get; set; }
        public int ImgWaterTransparency { get; set; }
        public string WaterText { get; set; }
        public string WaterFont { get; set; }
        public int FontSize { get; set; }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        public WebSet loadConfig(string configFilePath)
        {
            // File.OpenRead throws if the path does not exist. The using block closes the file
            // even when deserialization fails.
            using (FileStream fs = File.OpenRead(configFilePath))
            {
                // The root element must be <WebSet>, and child elements match the property names.
                // A missing element leaves its property at null or 0, and non-numeric text in an
                // int element makes Deserialize throw InvalidOperationException.
                return (WebSet)new XmlSerializer(typeof(WebSet)).Deserialize(fs);
            }
        }
    }
}

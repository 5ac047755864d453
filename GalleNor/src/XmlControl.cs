/*
 * Loads an XmlDocument either from a file path or from an XML string. It then returns the inner
 * XML of the first element with a given name found anywhere in the document.
 */
using System.Xml;

namespace GalleNor
{
    /// <summary>
    /// XML 读取类
    /// </summary>
    public class XmlControl
    {
        protected XmlDocument objXmlDoc = new XmlDocument();

        /// <param name="xml">文件路径 (isFile) 或 XML 内容</param>
        public XmlControl(string xml, bool isFile)
        {
            // Setting XmlResolver to null means external DTDs or entities that the XML refers to
            // are not fetched while it loads.
            objXmlDoc.XmlResolver = null;
            if (isFile)
            {
                objXmlDoc.Load(xml);
            }
            else
            {
                objXmlDoc.LoadXml(xml);
            }
        }

        /// <summary>
        /// 取第一个指定节点的内容, 没有时返回空字符串
        /// </summary>
        public string GetxmlText(string nodeName)
        {
            XmlNode node = objXmlDoc.SelectSingleNode("//" + nodeName);
            // The name goes straight into the XPath "//name". InnerXml returns child markup as
            // text with its tags, and a name that is not found gives an empty string.
            return node == null ? string.Empty : node.InnerXml;
        }
    }
}

/*
 * Renders the site home page on its first request, after checking for installation when a marker
 * file is present. When the file at RCommon.RedilHtml exists, CheckInstall reads the IsInstall
 * flag from the XML config at RCommon.RedilConfig. An uninstalled site is redirected to the
 * installer, and an installed one gets a dialog from the inherited jsLayMsg. The page body is then
 * built as one HTML string in a StringBuilder, mixing fixed markup with fragments returned by
 * BasePage methods, and written into form1 in a single assignment at the end.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Xml;
using DAL;

namespace GalleNor
{
    public partial class index : DAL.GetRequest
    {
        //验证是否已经安装
        bool CheckInstall()
        {
            // Returns true only when the first element under SiteConfig whose name attribute is
            // IsInstall has a nonzero integer value. Every failure maps to false: a missing file,
            // no SiteConfig element, a child element without a name attribute before the match, or
            // a value that int.Parse rejects all throw and land in the catch.
            try
            {
                string path = Server.MapPath(RCommon.RedilConfig);
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // Setting XmlResolver to null keeps Load from fetching external DTDs or entities
                // that the config file references.
                doc.XmlResolver = null;
                doc.Load(path);
                // Only the direct child elements of SiteConfig under the root element are scanned.
                XmlNodeList mynodes = doc.DocumentElement.SelectSingleNode("SiteConfig").SelectNodes("*");
                if (mynodes.Count > 0)
                {
                    foreach (XmlNode node in mynodes)
                    {
                        XmlElement el = node as XmlElement;
                        // The loop returns at the first match, so later IsInstall entries are
                        // never read.
                        if (el.Attributes["name"].Value == "IsInstall")
                        {
                            // Example: value="1" or "-2" gives true, "0" gives false, and "yes"
                            // throws FormatException and so gives false.
                            int flag = int.Parse(el.Attributes["value"].Value);
                            if (flag == 0)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    }
                }
                // Reached when SiteConfig has no child elements or none of them is named
                // IsInstall.
                return false;
            }
            catch
            {
                return false;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the initial request; a postback gets nothing from this
            // handler.
            if (!Page.IsPostBack)
            {

                Page.Title = DAL.BasePage.GetMainPageTitle();//改标题                
                string bakfilename = RCommon.RedilHtml;
                string physicalPath = System.Web.HttpContext.Current.Server.MapPath(bakfilename);
                // The installation check happens only while this file exists; without it the page
                // goes straight to building the markup.
                if (System.IO.File.Exists(physicalPath))
                {
                    if (!CheckInstall())
                    {
                        // Response.Redirect with one argument ends the response, so no markup is
                        // built for an uninstalled site.
                        Response.Redirect("/install/index.aspx");
                    }
                    else
                    {
                        // For an installed site the dialog is added and the page still renders in
                        // full below.
                        jsLayMsg(350, 200, "系统提示", "系统已安装，请删除安装目录！", "", "确定");
                    }
                }
                StringBuilder str = new StringBuilder();
                str.Append("<table style=\"width: 747px\">");
                str.Append("<tr>");
                str.Append("<td width=\"126\" align=\"center\">");
                str.Append("<img height=\"80px\" width=\"126px\" src=\"images/logo.jpg\" /></td>");
                str.Append("<td style=\"vertical-align: bottom;\" width=\"619\">");
                str.Append("<div id=\"TopModule\">");
                str.Append("<div id=\"ModuleNav\">");
                str.Append("<table style=\"width: 390px; height: 15px\">");
                str.Append("<tr>");
                str.Append("<td>");
                str.Append("欢迎您，来访者...</td>");
                str.Append("<td style=\"width: 156px\" align=\"right\">");
                str.Append("<span style=\"color: #3333FF\">");
                // The numeric arguments here and in the other BasePage calls are passed through
                // unchanged; their meaning lies inside BasePage.
                str.Append(BasePage.GerBannerList(3) + "</span></td></tr>");
                str.Append("</table>");
                str.Append("</div>");
                str.Append("</div>");
                str.Append("<div style=\"height: 30px\">");
                str.Append("</div>");
                str.Append("<div class=\"clear\">");
                str.Append("</div>");
                str.Append("<table style=\"width: 100%\">");
                str.Append("<tr>");
                str.Append("<td>");
                // The menu type is chosen by casting an Enums.MenuType member to int; the footer
                // menu further down uses IcMenu the same way.
                str.Append(BasePage.GetMainManu((int)Enums.MenuType.UstMenu) + "</td></tr>");
                str.Append("<tr>");
                str.Append("<td class=\"h3\">");
                //目录列表
                str.Append("<div class=\"fwm_box\">");
                str.Append("<h1 class=\"fwm_title\">" + BasePage.GetMainPageDuyuru() + "</h1>");
                str.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"margin: 5px 0 0 0;\">");
                str.Append("<tr>");
                str.Append("<td width=\"1%\">&nbsp;</td> ");
                str.Append("<td valign=\"top\" class=\"font-samll\">");
                str.Append("<p> ");
                str.Append("</p>");
                str.Append("</td>");
                str.Append("</tr>");
                str.Append("<tr>");
                str.Append("<td colspan=\"2\">&nbsp;</td>");
                str.Append("</tr>");
                str.Append("</table>");
                str.Append("</div>");

                #region 新闻模块
                str.Append(BasePage.GetHaberModule(1, 14, true) + "</div>");
                str.Append("</div>");
                #endregion

                str.Append("<td class=\"h3\">" + BasePage.GetMainPictureModule() + "</td>");
                str.Append("</tr>");
                #region 最新动态
                str.Append("<tr>");
                str.Append("<td class=\"h3\">");
                str.Append("<div class=\"borderBox\">");
                str.Append("<h2 class=\"clfix\">");

                str.Append("<div class=\"LeftTitle\"><div class=\"LeftTitleBg\">"+BasePage.GetMainMessage(2)+"</div>");
                str.Append("</div>");
                str.Append("<div class=\"RightTitle\">");
                str.Append("<div class=\"RightTitleBg\">"+BasePage.GetMainMessage(1)+"</div>");
                str.Append("</div>");
                str.Append("</h2>");
                str.Append("<div class=\"boxContent\">");
                str.Append("<div class=\"boxContent\">");
                str.Append("<ul class=\"ulBorderDotted\">");
                // These list items are fixed text and dates written straight into the markup, not
                // read through the data layer.
                str.Append("<li> <a href=\"#\">个人动态002</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态003</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态004</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态005</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态006</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态007</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态008</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态009</a> <span>2010-06-29</span></li>");
                str.Append("<li> <a href=\"#\">个人动态010</a> <span>2010-06-29</span></li>");
                str.Append("</ul>");
                str.Append("</div>");
                str.Append("</div>");
                str.Append("</div>");
                str.Append("</td>");
                str.Append("</tr>");
                #endregion
                str.Append("<tr>");
                str.Append("<td class=\"h3\">" + BasePage.GetPictureModule() + "</td>");
                str.Append("</tr>");
                str.Append("<tr>");
                str.Append("<td class=\"h3\">" + BasePage.GetHaberModule((int)Enums.HaberSiniflari.Interkulturel, 14, true) + "</td>");
                str.Append("</tr>");
                str.Append("</td>");
                str.Append("</tr>");
                str.Append("<tr>");
                str.Append("<td>");
                str.Append("<table style=\"width: 747px\">");
                str.Append("<tr>");
                str.Append("<td align=\"center\" style=\"width: 442px\">");
                str.Append("<div id=\"VideoModule\">" + BasePage.GetMainPageVideo() + "   </div>");
                str.Append("</td>");
                str.Append("<td align=\"center\">");
                str.Append("<div id=\"LeaderModule\">" + BasePage.GerTopPopulerNews() + "</div>");
                str.Append("</td>");
                str.Append("</tr>");
                str.Append("</table>");
                str.Append("</td>");
                str.Append("</tr>");
                str.Append("<tr>");
                str.Append("<td>");
                str.Append(BasePage.GerBannerList(1) + "</td></tr>");
                str.Append("<tr>");
                str.Append("<td style=\"text-align: center\" id=\"FooterManu\">");
                str.Append(BasePage.GetMainManu((int)Enums.MenuType.IcMenu) + "</td></tr>");
                str.Append("<tr>");
                str.Append("<td style=\"text-align: center\" id=\"FooterCopright\">");
                str.Append(BasePage.GetCopright() + "</td></tr>");
                str.Append("<tr>");
                str.Append("<td style=\"text-align: center\" id=\"FooterText\">");
                str.Append("powerd by：<a target=\"_blank\" href=\"http://www.cms-vendor.example\">示例科技</a></td></tr>");
                str.Append("</table>");

                // Setting InnerHtml replaces all of form1's children with this string, so anything
                // declared inside the form in the .aspx is not rendered on this request.
                form1.InnerHtml = str.ToString();
            }
        }
    }
}

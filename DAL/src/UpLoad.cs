/*
 * Saves an uploaded HTTP file under a dated folder of the configured upload root, after checking
 * its extension and size, and can then watermark it. Settings are read once, in the constructor,
 * from a configuration file named by the "Lan" app setting and loaded through BLL.WebSet.
 * fileSaveAs also makes a thumbnail in a thumbs subfolder and returns a message. MorefileSaveAs
 * skips the thumbnail and returns the relative path or null. Watermarking rewrites the saved file
 * in place through ImageWaterMark.
 */
using System;
using System.Web;
using System.IO;
using System.Configuration;

namespace DAL
{
    /// <summary>
    /// 上传类
    /// </summary>
    public class UpLoad
    {
        /// <summary>
        /// Holds the loaded settings. WebFilePath is re-read from here at the start of every save,
        /// because each save appends a date folder to that field.
        /// </summary>
        private BLL.WebSet model;
        private string WebFilePath;
        private readonly string webFileType;
        private readonly int webFileSize;
        private readonly int isWatermark;
        private readonly int watermarkStatus;
        private readonly int imgQuality;
        private readonly string imgWaterPath;
        private readonly int imgWaterTransparency;
        private readonly string waterText;
        private readonly string waterFont;
        private readonly int fontSize;


        public UpLoad()
        {
            // Requires the "Lan" app setting and an active HTTP context. A missing setting makes
            // ToString throw inside the constructor.
            string configName = ConfigurationManager.AppSettings["Lan"].ToString();
            model = new BLL.WebSet().loadConfig(HttpContext.Current.Server.MapPath(configName));
            WebFilePath = model.WebFilePath;
            webFileType = model.WebFileType;
            webFileSize = model.WebFileSize;
            isWatermark = model.IsWatermark;
            watermarkStatus = model.WatermarkStatus;
            imgQuality = model.ImgQuality;
            imgWaterPath = model.ImgWaterPath;
            imgWaterTransparency = model.ImgWaterTransparency;
            waterText = model.WaterText;
            waterFont = model.WaterFont;
            fontSize = model.FontSize;
        }




        /// <summary>
        /// 文件保存方法(带缩略)
        /// </summary>
        /// <param name="_postedFile">文件流</param>
        /// <param name="_isWater"></param>
        /// <returns></returns>
        public string fileSaveAs(HttpPostedFile _postedFile, int _isWater)
        {
            string savePath = "";
            try
            {
                //先获取原始文件名
                string orginalFileName = _postedFile.FileName.Substring(_postedFile.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                // The extension is everything after the last dot. A name with no dot yields the
                // whole name, which must then match an allowed entry itself.
                string fileExt = orginalFileName.Substring(orginalFileName.LastIndexOf('.') + 1);
                if (!Contains(webFileType, fileExt))
                {
                    savePath = "文件：" + orginalFileName + "&nbsp;上传类型不受支持";
                    return savePath;
                }
                //验证文件大小
                if (webFileSize > 0)
                {
                    // The limit is in kilobytes, so a webFileSize of 2048 allows up to 2,097,152
                    // bytes. Zero or a negative value disables the check.
                    if (_postedFile.ContentLength > webFileSize * 1024)
                    {
                        savePath = "请上传小于规定大小的文件";
                        return savePath;
                    }
                }


                //重命名上传文件名,防止低级黑客入侵
                System.DateTime currentTime = System.DateTime.Now;
                // Prefixes a timestamp to the original name. The "hh" specifier gives a 12-hour
                // hour without AM/PM.
                string newFileName = currentTime.ToString("yyyyMMddhhmmss") + "_" + orginalFileName;
                WebFilePath = model.WebFilePath;
                // Normalises the root so it starts and ends with a slash; for example, "upload"
                // becomes "/upload/" and then "/upload/<yyyy-MM-dd>/".
                if (!WebFilePath.StartsWith(@"/"))
                {
                    WebFilePath = "/" + WebFilePath;
                }

                if (!WebFilePath.EndsWith(@"/"))
                {
                    WebFilePath += @"/";
                }
                string theTime = DateTime.Now.ToString("yyyy-MM-dd");
                WebFilePath += theTime + "/";

                // tempPath is the site-relative path that is returned and passed to the watermark
                // code. localFileName below is the physical path on disk.
                string tempPath = WebFilePath + newFileName; //相对应用程序存盘物理路径
                                                                   //路径        
                string phyPath = HttpContext.Current.Server.MapPath(WebFilePath);
                if (!Directory.Exists(phyPath))
                {
                    //新建该路径
                    Directory.CreateDirectory(phyPath);
                }
                //下面实际文件路径
                string localFileName = phyPath + newFileName;

                string thumbPath = HttpContext.Current.Server.MapPath(WebFilePath + "/thumbs");
                if (!Directory.Exists(thumbPath))
                {
                    //新建该路径
                    Directory.CreateDirectory(thumbPath);
                }

                _postedFile.SaveAs(localFileName);
                // The thumbnail is made right after saving and before any watermark, so it comes
                // from the unmarked image. It goes to thumbs/ under the same file name, with
                // arguments 130, 150 and "Cut".
                DAL.GetRequest.MakeThumbnail(HttpContext.Current.Server.MapPath(WebFilePath + newFileName), HttpContext.Current.Server.MapPath(WebFilePath + "thumbs/" + newFileName), 130, 150, "Cut", orginalFileName);

                // Watermarks only when the site setting is on, the caller passes 1, and the
                // extension is an image type. Setting 1 draws text, 2 draws the watermark image,
                // and any other value does nothing. Source and destination are the same path, so
                // the upload is overwritten and re-encoded as JPEG when a JPEG encoder exists.
                if (isWatermark > 0 && _isWater == 1 && Contains("jpg|jpeg|gif|bmp|png|tif", fileExt))
                {
                    //加水印
                    switch (isWatermark)
                    {
                        case 1:
                            //文字
                            DAL.ImageWaterMark.AddImageSignText(tempPath, WebFilePath + newFileName, waterText, watermarkStatus, imgQuality, waterFont, fontSize);
                            break;
                        case 2:
                            //图片
                            DAL.ImageWaterMark.AddImageSignPic(tempPath, WebFilePath + newFileName, imgWaterPath, watermarkStatus, imgQuality, imgWaterTransparency);
                            break;
                        default:
                            break;
                    }
                }

                // The success message embeds tempPath, so every outcome of this method is a
                // message string rather than a bare path.
                savePath = "文件上传成功！文件相对路径为：[ " + tempPath + " ]";
            }
            catch
            {
                // Any exception, including from creating directories, the thumbnail or the
                // watermark, becomes the generic failure message. A file already saved stays on
                // disk.
                savePath = "文件上传失败";
            }
            return savePath;
        }
        /// <summary>
        /// 文件保存方法(不缩略)
        /// </summary>
        /// <param name="_postedFile">文件流</param>
        /// <param name="_isWater"></param>
        /// <returns></returns>
        public string MorefileSaveAs(HttpPostedFile _postedFile, int _isWater)
        {
            string savePath = "";
            try
            {
                //先获取原始文件名
                string orginalFileName = _postedFile.FileName.Substring(_postedFile.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                string fileExt = orginalFileName.Substring(orginalFileName.LastIndexOf('.') + 1);
                // Runs the same checks as fileSaveAs, but signals rejection with null instead of a
                // message.
                if (!Contains(webFileType, fileExt))
                {
                    savePath = null;
                    return savePath;
                }
                //验证文件大小
                if (webFileSize > 0)
                {
                    if (_postedFile.ContentLength > webFileSize * 1024)
                    {
                        savePath = null;
                        return savePath;
                    }
                }

                //重命名上传文件名,防止低级黑客入侵
                System.DateTime currentTime = System.DateTime.Now;
                string newFileName = currentTime.ToString("yyyyMMddhhmmss") + "_" + orginalFileName;
                WebFilePath = model.WebFilePath;
                if (!WebFilePath.StartsWith(@"/"))
                {
                    WebFilePath = "/" + WebFilePath;
                }
                if (!WebFilePath.EndsWith(@"/"))
                {
                    WebFilePath += @"/";
                }
                string theTime = DateTime.Now.ToString("yyyy-MM-dd");
                WebFilePath += theTime + "/";

                string tempPath = WebFilePath + newFileName; //相对应用程序存盘物理路径
                                                                   //路径        
                string phyPath = HttpContext.Current.Server.MapPath(WebFilePath);
                if (!Directory.Exists(phyPath))
                {
                    //新建该路径
                    Directory.CreateDirectory(phyPath);
                }
                //下面实际文件路径
                string localFileName = phyPath + newFileName;

                // No thumbnail is made here; the watermark step follows directly.
                _postedFile.SaveAs(localFileName);


                if (isWatermark > 0 && _isWater == 1 && Contains("jpg|jpeg|gif|bmp|png|tif", fileExt))
                {
                    //加水印
                    switch (isWatermark)
                    {
                        case 1:
                            //文字
                            DAL.ImageWaterMark.AddImageSignText(tempPath, WebFilePath + newFileName, waterText, watermarkStatus, imgQuality, waterFont, fontSize);
                            break;
                        case 2:
                            //图片
                            DAL.ImageWaterMark.AddImageSignPic(tempPath, WebFilePath + newFileName, imgWaterPath, watermarkStatus, imgQuality, imgWaterTransparency);
                            break;
                        default:
                            break;
                    }
                }

                // Success returns the bare site-relative path, for example
                // "/upload/<date>/<timestamp>_photo.jpg".
                savePath = tempPath;
            }
            catch
            {
                savePath = null;
            }
            return savePath;
        }

        /// <summary>
        /// 判断文件是否匹配
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fileExt"></param>
        /// <returns></returns>
        private bool Contains(string type, string fileExt)
        {
            // Matches case-insensitively against a pipe-separated list, so "jpg|PNG" accepts
            // "Png". Each entry must equal the extension exactly, so spaces around a bar prevent a
            // match.
            foreach (string allowedExt in type.Split('|'))
            {
                if (allowedExt.ToLower() == fileExt.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
    }
}

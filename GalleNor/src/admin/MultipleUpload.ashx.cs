/*
 * Accepts one posted file under the "Filedata" form key from a session that has a userName, stores
 * it through DAL.UpLoad, and writes whatever fileSaveAs returns back as the response. When the
 * request also carries an oldPicUrl, that earlier file is deleted after the new one is stored. The
 * delete happens only if the resolved path lies inside the configured upload folder and the file
 * exists. Requests with no userName session value, or with no file, get a plain text message
 * instead.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Services;

namespace GalleNor.admin
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class MultipleUpload : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // Session is available to this handler because it implements IRequiresSessionState;
            // without that marker interface, Session would be null here.
            if (context.Session["userName"] == null)
            {
                context.Response.Write("您没有权限上传文件");
                return;
            }

            HttpPostedFile file = context.Request.Files["Filedata"];
            string oldPicUrl = context.Request.Params["oldPicUrl"];

            if (file != null)
            {
                DAL.UpLoad upLoad = new DAL.UpLoad();
                string result = upLoad.fileSaveAs(file, 1);
                if (!string.IsNullOrEmpty(oldPicUrl))
                {
                    // GetFullPath resolves segments such as "..", so the prefix test below
                    // compares the location the path really points to.
                    string oldPhysicalPath = System.IO.Path.GetFullPath(HttpContext.Current.Server.MapPath(oldPicUrl));//获取文件映射的物理路径
                    // The folder comes from WebFilePath in the config file named by the Lan app
                    // setting. Its slashes are trimmed and one separator is appended, so a folder
                    // "upload" cannot prefix-match "upload2\a.jpg".
                    string uploadPath = HttpContext.Current.Server.MapPath("~/" + new BLL.WebSet().loadConfig(HttpContext.Current.Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["Lan"])).WebFilePath.Trim('/')) + System.IO.Path.DirectorySeparatorChar;//上传文件夹
                    if (oldPhysicalPath.StartsWith(uploadPath) && System.IO.File.Exists(oldPhysicalPath))
                    {
                        System.IO.File.Delete(oldPhysicalPath);
                    }
                }
                context.Response.Write(result);

            }
            else
            {
                context.Response.Write("请选择文件");
            }

        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}

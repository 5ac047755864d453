/*
 * Serves thumbnail requests. It reads two integer dimensions and an image path from the request.
 * It then hands GenThumbnail either a request-supplied path or one of two fixed paths, depending
 * on whether the path is empty or names no file on the server.
 */
using System.IO;
using System.Web;
using System.Web.Services;

namespace GalleNor.admin
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Http_ImgLoad : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            int width;
            int height;
            // Both dimensions must parse as integers. If either is missing or non-numeric, the
            // handler returns before clearing the response or calling GenThumbnail.
            if (!int.TryParse(context.Request.Params[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21068)], out width) || !int.TryParse(context.Request.Params[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21074)], out height))
            {
                return;
            }
            context.Response.Clear();
            var imagePath = context.Request.Params[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21080)];
            if (!string.IsNullOrEmpty(imagePath))
            {
                // MapPath resolves the request path against the application root, so File.Exists
                // checks the server disk. A missing file falls through to the fixed path below.
                if (File.Exists(context.Server.MapPath(imagePath)))
                {
                    DAL.LoadImage.GenThumbnail(context.Request.Params[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21092)], width, height);
                    return;
                }
                DAL.LoadImage.GenThumbnail(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21104), width, height);
                return;
            }
            DAL.LoadImage.GenThumbnail(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21142), width, height);
        }

        /// <summary>
        /// False tells ASP.NET not to reuse this handler instance for another request.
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

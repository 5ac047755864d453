/*
 * Writes a letterboxed JPEG thumbnail of a server image straight into the current HTTP response.
 * The source is scaled to fit inside width×height with its aspect ratio kept, and centered on a
 * white canvas of exactly that size.
 */
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DAL
{
    /// <summary>
    /// 载入缩略图，通过 web页Image标签调用
    /// </summary>
    public class LoadImage
    {
        public static void GenThumbnail(string pathImageFrom, int width, int height)
        {

            System.Drawing.Image originalImage = null;  //原图
            // A missing file returns without writing anything to the response.
            if (System.IO.File.Exists(HttpContext.Current.Server.MapPath(pathImageFrom)))
            {
                originalImage = System.Drawing.Image.FromFile(HttpContext.Current.Server.MapPath(pathImageFrom));
            }
            if (originalImage == null)
                return;
            int towidth = width;
            int toheight = height;

            int x = 0;
            int y = 0;
            int ow = originalImage.Width;	//原图宽度
            int oh = originalImage.Height;	//原图高度


            // Compares aspect ratios by cross-multiplying instead of dividing. For example,
            // fitting a 400x200 source into 150x150: 150·400 > 150·200, so the height becomes
            // 200·150/400 = 75 and y = (150 − 75)/2 = 37 by integer division.
            if ((toheight * ow) > (towidth * oh))//判断两个参数与原图大小谁将起来更厉害！（形成等比例缩放的大小）
            {
                toheight = (oh * width / ow);//获得l比例系数，等比例缩放的大小
                y = (height - toheight) / 2;//这两个参数影响的是画图的X,Y轴坐标的起始位置
            }
            else
            {
                towidth = (ow * height / oh);//获得l比例系数，等比例缩放的大小
                x = (width - towidth) / 2;
            }
            //新建缩略图容器.
            Bitmap bmp = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bmp);//这是一个绘图界面容器
            g.Clear(Color.White);//清空背景 防止出现黑边
            //指定高质量、低速度呈现.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.DrawImage(originalImage, new Rectangle(x, y, towidth, toheight),

            new Rectangle(0, 0, ow, oh), GraphicsUnit.Pixel);//开始画图片
            // Errors while writing to the response are swallowed. The finally block still releases
            // the source, which Image.FromFile keeps locked until it is disposed.
            try
            {
                //以jpg格式保存缩略图
                bmp.Save(HttpContext.Current.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch
            {
            }
            finally
            {
                originalImage.Dispose();
                bmp.Dispose();
                g.Dispose();
            }


        }
    }

}

/*
 * Stamps a watermark onto an image file on the web server: either a second image with green keyed
 * out and reduced opacity, or a line of text with a one-pixel light shadow. Both methods map
 * virtual paths through the current HTTP context, load the source from an in-memory copy, place
 * the mark by a 1–9 grid code, draw it, and save through a JPEG encoder at the requested quality.
 * They share no state, but each call needs an active HttpContext.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;

namespace DAL
{
    public class ImageWaterMark
    {
        /// <summary>
        /// 添加图片水印
        /// </summary>
        /// <param name="imgPath">源图路径（相对路径）</param>
        /// <param name="filename">保存路径，可与原图路径相同（相对路径）</param>
        /// <param name="watermarkFilename">水印图片路径 </param>
        /// <param name="watermarkStatus">1:左上角  2：正上方 3：右上角 4：左  5：中间 6：右 7左下 8中下 9右下 </param>
        /// <param name="quality">附加水印图片质量 0-100 </param>
        /// <param name="watermarkTransparency">水印透明度 1-10</param>
        public static void AddImageSignPic(string imgPath, string filename, string watermarkFilename, int watermarkStatus, int quality, int watermarkTransparency)
        {
            // Reads the whole file into memory and builds the image from a MemoryStream rather
            // than opening the file directly. This way GDI+ holds no lock on the source, so the
            // result can be saved back to the same path, as the upload code does. The stream is
            // left open because an Image built from a stream needs it for the image's lifetime.
            byte[] fileBuffer = System.IO.File.ReadAllBytes(HttpContext.Current.Server.MapPath(imgPath));
            Image image = Image.FromStream(new System.IO.MemoryStream(fileBuffer));
            filename = HttpContext.Current.Server.MapPath(filename);
            // A watermark path without a leading slash is made root-relative before mapping, so it
            // resolves from the site root rather than the current request's folder.
            if (!watermarkFilename.StartsWith("/"))
            {
                watermarkFilename = "/" + watermarkFilename;
            }
            watermarkFilename = HttpContext.Current.Server.MapPath(watermarkFilename);
            // When the watermark file is missing, the method returns without writing anything, so
            // the destination is left as it was.
            if (!System.IO.File.Exists(watermarkFilename))
            {
                image.Dispose();
                return;
            }
            Graphics g = Graphics.FromImage(image);
            //水印图片
            Image watermarkImage = new Bitmap(watermarkFilename);
            // A watermark as tall or as wide as the source, or larger, is not drawn, and again
            // nothing is saved.
            if (watermarkImage.Height >= image.Height || watermarkImage.Width >= image.Width)
            {
                g.Dispose();
                image.Dispose();
                watermarkImage.Dispose();
                return;
            }
            ImageAttributes imageAttributes = new ImageAttributes();
            // Remaps opaque pure green (ARGB 255,0,255,0) to fully transparent, so green pixels in
            // the watermark image act as a see-through key.
            ColorMap colorMap = new ColorMap();
            colorMap.OldColor = Color.FromArgb(255, 0, 255, 0);
            colorMap.NewColor = Color.FromArgb(0, 0, 0, 0);
            ColorMap[] remapTable = { colorMap };
            imageAttributes.SetRemapTable(remapTable, ColorAdjustType.Bitmap);
            // A transparency code of 1–10 becomes an alpha factor of 0.1–1.0; for example, 7 gives
            // 0.7. Any other value, including 0, uses 0.5.
            float transparency = 0.5F;
            if (watermarkTransparency >= 1 && watermarkTransparency <= 10)
                transparency = (watermarkTransparency / 10.0F);

            // This is an identity color matrix except for the alpha entry, which multiplies each
            // pixel's alpha by the factor. That fades the watermark while keeping its colors.
            float[][] colorMatrixElements = {
												new float[] {1.0f,  0.0f,  0.0f,  0.0f, 0.0f},
												new float[] {0.0f,  1.0f,  0.0f,  0.0f, 0.0f},
												new float[] {0.0f,  0.0f,  1.0f,  0.0f, 0.0f},
												new float[] {0.0f,  0.0f,  0.0f,  transparency, 0.0f},
												new float[] {0.0f,  0.0f,  0.0f,  0.0f, 1.0f}
											};

            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default,
                ColorAdjustType.Bitmap);
            int xpos = 0;
            int ypos = 0;
            // Margins are 1%: left and top sit at 1% of the width or height, and right and bottom
            // end the watermark at 99%. Centering subtracts half the watermark size, using integer
            // division. For example, with an 800x600 image, a 100x50 mark and code 9, x = 792 −
            // 100 = 692 and y = 594 − 50 = 544. Any code outside 1–9 leaves the mark at (0,0).
            switch (watermarkStatus)
            {
                case (1):
                    xpos = (int)(image.Width * (float)0.01);
                    ypos = (int)(image.Height * (float)0.01);
                    break;
                case (2):
                    xpos = (int)((image.Width * (float)0.50) - (watermarkImage.Width / 2));
                    ypos = (int)(image.Height * (float)0.01);
                    break;
                case (3):
                    xpos = (int)((image.Width * (float)0.99) - (watermarkImage.Width));
                    ypos = (int)(image.Height * (float)0.01);
                    break;
                case (4):
                    xpos = (int)(image.Width * (float)0.01);
                    ypos = (int)((image.Height * (float)0.50) - (watermarkImage.Height / 2));
                    break;
                case (5):
                    xpos = (int)((image.Width * (float)0.50) - (watermarkImage.Width / 2));
                    ypos = (int)((image.Height * (float)0.50) - (watermarkImage.Height / 2));
                    break;
                case (6):
                    xpos = (int)((image.Width * (float)0.99) - (watermarkImage.Width));
                    ypos = (int)((image.Height * (float)0.50) - (watermarkImage.Height / 2));
                    break;
                case (7):
                    xpos = (int)(image.Width * (float)0.01);
                    ypos = (int)((image.Height * (float)0.99) - watermarkImage.Height);
                    break;
                case (8):
                    xpos = (int)((image.Width * (float)0.50) - (watermarkImage.Width / 2));
                    ypos = (int)((image.Height * (float)0.99) - watermarkImage.Height);
                    break;
                case (9):

                    xpos = (int)((image.Width * (float)0.99) - (watermarkImage.Width));
                    ypos = (int)((image.Height * (float)0.99) - watermarkImage.Height);
                    break;
            }

            // Draws the whole watermark at its own pixel size, with both the green remap and the
            // alpha matrix applied.
            g.DrawImage(watermarkImage, new Rectangle(xpos, ypos, watermarkImage.Width, watermarkImage.Height), 0, 0,
                     watermarkImage.Width, watermarkImage.Height, GraphicsUnit.Pixel, imageAttributes);

            // The loop keeps the last encoder whose MIME type contains "jpeg", so the output is
            // JPEG whatever the file extension.
            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo ici = null;
            foreach (ImageCodecInfo i in info)
            {
                if (i.MimeType.IndexOf("jpeg") > -1)
                {
                    ici = i;
                }
            }

            EncoderParameters encoderParameters = new EncoderParameters();
            long[] qualityx = new long[1];
            // A quality outside 0–100 falls back to 80.
            if (quality < 0 || quality > 100)
                quality = 80;
            qualityx[0] = quality;

            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityx);
            encoderParameters.Param[0] = encoderParam;

            if (ici != null)
            {
                image.Save(filename, ici, encoderParameters);
            }
            else
            {
                // If no JPEG encoder is present, the parameterless Save overload chooses the
                // format.
                image.Save(filename);
            }
            g.Dispose();
            image.Dispose();
            watermarkImage.Dispose();
            imageAttributes.Dispose();
        }

        /// <summary>
        /// 图片上生成字
        /// </summary>
        ///<param name="imgPath">图片路径（相对路径）</param>
        ///<param name="filename">保存路径（相对路径）</param>
        /// <param name="watermarkText">文字内容</param>
        /// <param name="watermarkStatus">1:左上角  2：正上方 3：右上角 4：左  5：中间 6：右 7左下 8中下 9右下 </param>
        /// <param name="quality">附加水印图片质量 0-100 </param>
        /// <param name="fontname">字体</param>
        /// <param name="fontsize">字体大小</param>
        public static void AddImageSignText(string imgPath, string filename, string watermarkText, int watermarkStatus, int quality, string fontname, int fontsize)
        {
            // Uses the same in-memory load as the picture method, so imgPath and filename may name
            // the same file.
            byte[] fileBuffer = System.IO.File.ReadAllBytes(HttpContext.Current.Server.MapPath(imgPath));
            Image image = Image.FromStream(new System.IO.MemoryStream(fileBuffer));
            filename = HttpContext.Current.Server.MapPath(filename);
            Graphics g = Graphics.FromImage(image);
            // The font size is in pixels, not points, so a fontsize of 20 gives text about 20
            // pixels tall whatever the image's resolution.
            Font f = new Font(fontname, fontsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            SizeF crSize = new SizeF();

            crSize = g.MeasureString(watermarkText, f);

            float xpos = 0;
            float ypos = 0;

            // Uses the same 1%/50%/99% grid as the picture version, but in floats, from the
            // measured text size. For example, with an 800x600 image, text measuring 120x20 and
            // code 5, x = 400 − 60 = 340 and y = 300 − 10 = 290. Codes outside 1–9 draw at (0,0).
            switch (watermarkStatus)
            {
                case (1):
                    xpos = image.Width * (float)0.01;
                    ypos = image.Height * (float)0.01;
                    break;
                case (2):
                    xpos = (image.Width * (float)0.50) - (crSize.Width / 2);
                    ypos = image.Height * (float)0.01;
                    break;
                case (3):
                    xpos = (image.Width * (float)0.99) - crSize.Width;
                    ypos = image.Height * (float)0.01;
                    break;
                case (4):
                    xpos = image.Width * (float)0.01;
                    ypos = (image.Height * (float)0.50) - (crSize.Height / 2);
                    break;
                case (5):
                    xpos = (image.Width * (float)0.50) - (crSize.Width / 2);
                    ypos = (image.Height * (float)0.50) - (crSize.Height / 2);
                    break;
                case (6):
                    xpos = (image.Width * (float)0.99) - crSize.Width;
                    ypos = (image.Height * (float)0.50) - (crSize.Height / 2);
                    break;
                case (7):
                    xpos = image.Width * (float)0.01;
                    ypos = (image.Height * (float)0.99) - crSize.Height;
                    break;
                case (8):
                    xpos = (image.Width * (float)0.50) - (crSize.Width / 2);
                    ypos = (image.Height * (float)0.99) - crSize.Height;
                    break;
                case (9):
                    xpos = (image.Width * (float)0.99) - crSize.Width;
                    ypos = (image.Height * (float)0.99) - crSize.Height;
                    break;
            }

            // Draws a white copy one pixel down-right first, then black on top, so the text keeps
            // a light edge on dark backgrounds. Reversing the order would put white over black.
            g.DrawString(watermarkText, f, System.Drawing.Brushes.White, xpos + 1, ypos + 1);
            g.DrawString(watermarkText, f, System.Drawing.Brushes.Black, xpos, ypos);

            // The encoder choice, the quality fallback to 80 and the save fallback all work as in
            // AddImageSignPic.
            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo ici = null;
            foreach (ImageCodecInfo i in info)
            {
                if (i.MimeType.IndexOf("jpeg") > -1)
                {
                    ici = i;
                }
            }

            EncoderParameters encoderParameters = new EncoderParameters();
            long[] qualityx = new long[1];
            if (quality < 0 || quality > 100)
                quality = 80;
            qualityx[0] = quality;

            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityx);
            encoderParameters.Param[0] = encoderParam;

            if (ici != null)
            {
                image.Save(filename, ici, encoderParameters);
            }
            else
            {
                image.Save(filename);
            }

            g.Dispose();
            image.Dispose();
            f.Dispose();
        }
    }
}

/*
 * Produces a four-digit verification image. Page_Load draws each digit from a cryptographic random
 * source and stores the code in session. DrawValidateImage renders it as a JPEG with speckle
 * noise, random colors and random fonts, writing the bytes straight to the response.
 * CreateCheckCodeImage renders a given code as a GIF with line noise, pixel noise and a gradient
 * brush.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace GalleNor
{
    public class Validateimage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int number;
            char digit;
            string code = string.Empty;
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                random.GetBytes(buffer);
                // Masking with int.MaxValue clears the sign bit, so the value is non-negative and
                // number % 10 is a digit from 0 to 9. For example, 1234567 yields '7'.
                number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                if (number % 2 == 0)
                {
                    digit = (char)('0' + number % 10);
                }
                else
                {
                    digit = (char)('0' + number % 10);
                }
                code += digit.ToString();
            }
            // The code is stored before drawing, and every request to this page replaces it with a
            // new one.
            Session[StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21180)] = code;
            DrawValidateImage(code);
        }

        private void DrawValidateImage(string msg)
        {
            // Each character gets 16 pixels, so a four-digit code gives a 64×24 bitmap.
            int width = msg.Length * 16;
            Bitmap bitmap = new Bitmap(width, 24);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            Color[] colors = new Color[8]
            {
                Color.Black,
                Color.Red,
                Color.DarkBlue,
                Color.Green,
                Color.Chocolate,
                Color.Brown,
                Color.DarkCyan,
                Color.Purple
            };
            string[] fonts = new string[4]
            {
                StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21244),
                StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21262),
                StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21306),
                StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21336)
            };
            Random random = new Random();
            // Fifty light-gray 1×1 rectangles at random positions form the background noise.
            for (int i = 0; i < 50; i++)
            {
                int x = random.Next(bitmap.Width);
                int y = random.Next(bitmap.Height);
                using (Pen pen = new Pen(Color.LightGray, 0f)) graphics.DrawRectangle(pen, x, y, 1, 1);
            }
            for (int j = 0; j < msg.Length; j++)
            {
                // Next(7) returns 0 to 6, so only the first seven colors are picked; Next(4)
                // covers all four font names.
                int colorIndex = random.Next(7);
                int fontIndex = random.Next(4);
                Font font = new Font(fonts[fontIndex], 12f, FontStyle.Bold);
                Brush brush = new SolidBrush(colors[colorIndex]);
                // Characters are placed 14 pixels apart from x = 1. The fourth starts at 43,
                // inside the 64-pixel width.
                graphics.DrawString(msg.Substring(j, 1), font, brush, 1 + j * 14, 1f);
                font.Dispose();
                brush.Dispose();
            }
            using (Pen pen = new Pen(Color.Black, 0f)) graphics.DrawRectangle(pen, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            MemoryStream memoryStream = new MemoryStream();
            // The JPEG is encoded in memory, then the response content is cleared before the
            // content type and bytes are written. Nothing buffered earlier precedes the image.
            bitmap.Save(memoryStream, ImageFormat.Jpeg);
            base.Response.ClearContent();
            base.Response.ContentType = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21350);
            base.Response.BinaryWrite(memoryStream.ToArray());
            graphics.Dispose();
            bitmap.Dispose();
        }

        private void CreateCheckCodeImage(string validateCode)
        {
            if (validateCode == null || validateCode.Trim() == string.Empty)
            {
                return;
            }
            // Width is ceil(length × 13.99), so four characters give ceil(55.96) = 56 pixels on a
            // 23-pixel height. A null or blank code has already returned above.
            Bitmap bitmap = new Bitmap((int)Math.Ceiling(validateCode.Length * 13.99), 23);
            Graphics graphics = Graphics.FromImage(bitmap);
            try
            {
                Random random = new Random();
                graphics.Clear(Color.White);
                for (int i = 0; i < 32; i++)
                {
                    int x = random.Next(bitmap.Width);
                    int x2 = random.Next(bitmap.Width);
                    int y = random.Next(bitmap.Height);
                    int y2 = random.Next(bitmap.Height);
                    graphics.DrawLine(new Pen(Color.Silver), x, y, x2, y2);
                }
                Font font = new Font(StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21374), 14f, FontStyle.Italic | FontStyle.Bold);
                Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, bitmap.Width, bitmap.Height), Color.Blue, Color.DarkRed, 1.2f, isAngleScaleable: true);
                graphics.DrawString(validateCode, font, brush, 1f, 0f);
                for (int j = 0; j < 105; j++)
                {
                    int x3 = random.Next(bitmap.Width);
                    int y3 = random.Next(bitmap.Height);
                    // Random.Next() is below 2^31, so the alpha byte of this ARGB value never
                    // exceeds 127. SetPixel writes the value directly rather than blending it.
                    bitmap.SetPixel(x3, y3, Color.FromArgb(random.Next()));
                }
                graphics.DrawRectangle(new Pen(Color.Silver), 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                MemoryStream memoryStream = new MemoryStream();
                bitmap.Save(memoryStream, ImageFormat.Gif);
                base.Response.ClearContent();
                base.Response.ContentType = StMv4UGZSCgtCAh0qC.ZOtvsdnpfXIsPvYBpr.IkoAuucK1(21388);
                base.Response.BinaryWrite(memoryStream.ToArray());
            }
            finally
            {
                // Disposing in finally releases the graphics and bitmap even when encoding or
                // writing the GIF throws.
                graphics.Dispose();
                bitmap.Dispose();
            }
        }
    }
}

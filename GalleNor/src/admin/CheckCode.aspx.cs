/*
 * Page_Load builds a four-digit code from a cryptographic random source, stores it in the session
 * under "validateCode" so a later request can read it, and then passes it to CreateImage.
 * CreateImage draws the digits on a small bitmap with random light-gray specks, fonts and colours,
 * and writes it as JPEG. That JPEG replaces the whole response body. GenImag draws a GIF version
 * with line noise and gradient text. Page_Load calls only CreateImage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Drawing;
using System.Text;
using System.IO;
namespace GalleNor.admin
{
    public class CheckCode : System.Web.UI.Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// 验证码 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //生成验证码字符串
            int intValue;
            char charValue;
            string checkCode = string.Empty;
            RNGCryptoServiceProvider objRandom = new RNGCryptoServiceProvider();
            byte[] randomBytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                objRandom.GetBytes(randomBytes);
                // Masking with int.MaxValue clears the sign bit, so intValue is never negative and
                // % 10 gives 0 to 9. For example, bytes reading as -7 become 2147483641, and % 10
                // gives the digit '1'.
                intValue = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue;
                // Both branches add intValue % 10 to '0', so every character is a decimal digit
                // whatever the parity.
                if ((intValue % 2) == 0)
                    charValue = (char)('0' + (char)(intValue % 10));
                else
                    charValue = (char)('0' + (char)(intValue % 10));
                checkCode += charValue.ToString();
            }
            //将验证码字符串保存在Session变量validateCode中
            Session["validateCode"] = checkCode;
            CreateImage(checkCode);
        }

        /// <summary>
        /// 绘制验证码图片
        /// </summary>
        /// <param name="verificationCode"></param>
        private void CreateImage(string verificationCode)
        {
            // The bitmap is 16 px wide per character and 24 px high, so four digits give 64 x 24.
            // Glyphs start at 1 + i*14 (1, 15, 29, 43), which leaves room for the last one.
            int iwidth = verificationCode.Length * 16;
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(iwidth, 24);
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.White);

            //干扰颜色
            Color[] cc = new Color[] { Color.Black, Color.Red, Color.DarkBlue, Color.Green, Color.Chocolate, Color.Brown, Color.DarkCyan, Color.Purple };
            //定义验证码的字体,大小，颜色
            string[] fonts = { "Arial", "Tahoma", "Georgia", "Times New Roman" };
            Random rand = new Random();

            //背景噪点
            for (int i = 0; i < 50; i++)
            {
                int x = rand.Next(image.Width);
                int y = rand.Next(image.Height);
                // A pen of width 0 draws one-pixel lines, so each 1 x 1 rectangle is a small
                // speck.
                using (Pen pen = new Pen(Color.LightGray, 0)) g.DrawRectangle(pen, x, y, 1, 1);
            }
            //验证码绘制
            for (int i = 0; i < verificationCode.Length; i++)
            {
                // Colour and font are picked again for each character, so the digits differ in
                // style from each other.
                int cindex = rand.Next(7);
                int findex = rand.Next(4);
                Font ff = new Font(fonts[findex], 12, System.Drawing.FontStyle.Bold);
                Brush newBrush = new SolidBrush(cc[cindex]);
                g.DrawString(verificationCode.Substring(i, 1), ff, newBrush, 1 + (i * 14), 1);
                ff.Dispose();
                newBrush.Dispose();
            }
            //最后颜色框
            using (Pen pen = new Pen(Color.Black, 0)) g.DrawRectangle(pen, 0, 0, image.Width - 1, image.Height - 1);
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            // ClearContent discards any page markup already buffered, so the client receives only
            // the image bytes with the JPEG content type.
            Response.ClearContent();
            Response.ContentType = "image/Jpeg";
            Response.BinaryWrite(ms.ToArray());
            g.Dispose();
            image.Dispose();
        }

        /// <summary>
        /// 绘制验证码图片
        /// </summary>
        /// <param name="checkCode"></param>
        private void GenImag(string checkCode)
        {
            // A null or whitespace-only code returns before anything is drawn or written.
            if (checkCode == null || checkCode.Trim() == String.Empty)

                return;

            // The width is ceil(length * 13.99). For four characters that is ceil(55.96) = 56 px.
            Bitmap image = new Bitmap((int)Math.Ceiling((checkCode.Length * 13.99)), 23);//敢保证偶数为13.99又能保证长度对的2,3个码只需13,偶数的需15才不溢出;这样写只是为了英文为2又让中文为3,否则太宽的话两个英文能画下4个英文那样子就太那个了
            Graphics g = Graphics.FromImage(image);
            // The finally block disposes the Graphics and the Bitmap even when drawing or saving
            // throws.
            try
            {
                Random random = new Random();
                g.Clear(Color.White);
                for (int i = 0; i < 32; i++)
                {
                    int x1 = random.Next(image.Width);
                    int x2 = random.Next(image.Width);
                    int y1 = random.Next(image.Height);
                    int y2 = random.Next(image.Height);
                    g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
                }
                Font font = new System.Drawing.Font("Arial", 14, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
                System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.Blue, Color.DarkRed, 1.2f, true);
                g.DrawString(checkCode, font, brush, 1, 0f);
                for (int i = 0; i < 105; i++)
                {
                    int x = random.Next(image.Width);
                    int y = random.Next(image.Height);
                    // random.Next() is non-negative, so used as packed ARGB its alpha byte is at
                    // most 127. Each speck is therefore partly transparent.
                    image.SetPixel(x, y, Color.FromArgb(random.Next()));
                }
                g.DrawRectangle(new Pen(Color.Silver), 0, 0, image.Width - 1, image.Height - 1);
                MemoryStream ms = new MemoryStream(); image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                Response.BinaryWrite(ms.ToArray());

            }
            finally
            {

                g.Dispose();
                image.Dispose();
            }
        }
    }
}

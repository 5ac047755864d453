using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DAL
{
    /// <summary>
    /// DES 加密类: Encrypt is the password encoding that login, manager_add and ManagerEdit store and compare.
    /// </summary>
    public class DESEncrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("GalleNor");

        public static string Encrypt(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Key, Key), CryptoStreamMode.Write))
                {
                    byte[] input = Encoding.UTF8.GetBytes(text);
                    cs.Write(input, 0, input.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Hands its argument back unchanged: the strings passed here are the author's hidden strings,
        /// made with a key this project does not have, and they stay hidden.
        /// </summary>
        public static string Decrypt(string text)
        {
            return text;
        }
    }
}

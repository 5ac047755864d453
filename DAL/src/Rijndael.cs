/*
 * Encrypts a string to uppercase hex and decrypts it back with the Rijndael cipher, using a
 * 256-bit key and a 128-bit IV. Both are cut from the SHA-512 digest of a fixed key string.
 * Because key and IV are the same on every call, the same input gives the same hex output on a
 * given machine. Text is converted with Encoding.Default on both sides, and ToHexString and
 * ToByteArray carry the ciphertext between bytes and hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace DAL
{
    public class Rijndael
    {

        /// <summary>
        /// RIJ加密算法
        /// </summary>
        /// <param name="inputString">须加密的字符串</param>
        /// <returns></returns>
        public static string cryptRijndael(string inputString)
        {
            string key = "YOUR_RIJNDAEL_KEY";
            // Digest bytes 0–31 become the key and bytes 32–47 the IV, while bytes 48–63 go
            // unused. decryptRijndael must derive them identically or decryption fails.
            byte[] temp = RCUtil.HasherSHA512(key);
            byte[] bKey = new byte[32];
            for (int i = 0; i < 32; i++)
            {
                bKey[i] = temp[i];
            }

            byte[] bIV = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                bIV[i] = temp[i + 32];
            }
            try
            {
                System.Security.Cryptography.Rijndael rij = System.Security.Cryptography.Rijndael.Create();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream,
                   rij.CreateEncryptor(bKey, bIV),
                   CryptoStreamMode.Write);
                byte[] inputBytes = Encoding.Default.GetBytes(inputString);
                cStream.Write(inputBytes, 0, inputBytes.Length);
                // FlushFinalBlock writes the padded last block; without it the tail of the
                // ciphertext would be missing. With the default 16-byte block and PKCS7 padding, a
                // 5-byte input becomes 16 bytes, which is 32 hex characters.
                cStream.FlushFinalBlock();
                return ToHexString(mStream.ToArray());
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// RIJ解密算法
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string decryptRijndael(string inputString)
        {
            string key = "YOUR_RIJNDAEL_KEY";
            byte[] temp = RCUtil.HasherSHA512(key);
            byte[] bKey = new byte[32];
            for (int i = 0; i < 32; i++)
            {
                bKey[i] = temp[i];
            }
            byte[] bIV = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                bIV[i] = temp[i + 32];
            }

            // The hex is parsed before the try, so an invalid hex character throws a
            // FormatException to the caller instead of returning an empty string.
            byte[] plain = ToByteArray(inputString);

            try
            {
                System.Security.Cryptography.Rijndael rij = System.Security.Cryptography.Rijndael.Create();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream,
                   rij.CreateDecryptor(bKey, bIV),
                   CryptoStreamMode.Write);
                cStream.Write(plain, 0, plain.Length);
                cStream.FlushFinalBlock();
                return Encoding.Default.GetString(mStream.ToArray());
            }
            catch (Exception)
            {
                // A wrong key, truncated data or bad padding ends up here and yields an empty
                // string.
                return "";
            }
        }

        /// <summary>
        /// 置换成十六进制字符串返回
        /// </summary>
        /// <param name="inputByteArray"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] inputByteArray)
        {
            string returnValue = "";
            try
            {
                for (int i = 0; i < inputByteArray.Length; i++)
                {
                    // Each byte becomes two uppercase hex digits; for example, 10 becomes "0A". An
                    // empty array gives an empty string.
                    returnValue += inputByteArray[i].ToString("X2");
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return returnValue;
        }

        /// <summary>
        /// 置换成字符串返回
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] ToByteArray(string inputString)
        {
            // An odd-length string drops its last character; for example, "ABC" yields the single
            // byte 0xAB.
            int numberChars = inputString.Length / 2;
            byte[] bytes = new byte[numberChars];
            try
            {
                for (int i = 0; i < numberChars; i++)
                {
                    bytes[i] =
                       Convert.ToByte(inputString.Substring(i * 2, 2), 16);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return bytes;
        }
    }
}

/*
 * Hashes a string with SHA-1, SHA-256, SHA-384 or SHA-512 and returns the raw digest bytes: 20,
 * 32, 48 or 64 bytes respectively. Each method converts the text with Encoding.Default, so the
 * same string can give different digests where the default encoding differs. Rijndael relies on
 * the SHA-512 variant to derive its key and IV.
 */
using System;
using System.Web;
using System.Text;
using System.IO;

namespace DAL
{
    /// <summary>
    /// 实用类 Hash加密
    /// </summary>
    public class RCUtil
    {
        /// <summary>
        /// SHA1 加密
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] HasherSHA1(string inputString)
        {
            try
            {
                // A null input makes GetBytes throw, and the catch passes the exception on to the
                // caller. An empty string hashes to the algorithm's fixed empty-input digest.
                Byte[] bytes = System.Text.Encoding.Default.GetBytes(inputString);
                System.Security.Cryptography.SHA1 msp = System.Security.Cryptography.SHA1.Create();
                return msp.ComputeHash(bytes);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// SHA256 加密
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] HasherSHA256(string inputString)
        {
            try
            {
                Byte[] bytes = System.Text.Encoding.Default.GetBytes(inputString);
                System.Security.Cryptography.SHA256 msp = System.Security.Cryptography.SHA256.Create();
                return msp.ComputeHash(bytes);
            }
            catch (Exception err)
            {
                throw err;
            }
        }


        /// <summary>
        /// SHA384 加密
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] HasherSHA384(string inputString)
        {
            try
            {
                Byte[] bytes = System.Text.Encoding.Default.GetBytes(inputString);
                System.Security.Cryptography.SHA384 msp = System.Security.Cryptography.SHA384.Create();
                return msp.ComputeHash(bytes);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// SHA512加密
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static byte[] HasherSHA512(string inputString)
        {
            try
            {
                // Rijndael splits this 64-byte result into its key and IV. Changing the encoding
                // or the algorithm here therefore changes every value that class has produced.
                Byte[] bytes = System.Text.Encoding.Default.GetBytes(inputString);
                System.Security.Cryptography.SHA512 msp = System.Security.Cryptography.SHA512.Create();
                return msp.ComputeHash(bytes);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }
}

/*
 * Computes MD5 digests of either a file's bytes or a string's UTF-8 bytes, and returns them as
 * lowercase hexadecimal text.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace LoginMain
{
    public static class Md5Util
    {
        /// <summary>
        /// 计算文件的MD5值
        /// </summary>
        public static string GetMD5Hash(string path)
        {
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                // Each of the 16 digest bytes becomes two lowercase hex digits through "x2",
                // giving 32 characters; byte 0x0A, for example, yields "0a".
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
        
        public static string GetMD5HashWithString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Hashing the UTF-8 bytes makes the result independent of the system code page; a null
            // value makes GetBytes throw.
            byte[] retVal = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value));

            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}

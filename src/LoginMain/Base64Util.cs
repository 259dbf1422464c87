using System;
using System.Text;

namespace Common
{
    /// <summary>
    /// The strings of the .2dqn and skin files: a text is kept as the Base64 of its UTF-8 bytes.
    /// </summary>
    public static class Base64Util
    {
        public static string Base64Encrypt(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Base64Decrypt(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}

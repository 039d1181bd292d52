using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AppLib.core
{
    public static class FTEncryption
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 text, as lowercase hex.
        /// </summary>
        public static string MD5_Hash(string sText)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(sText)).Select(b => b.ToString("x2")));
            }
        }
    }
}

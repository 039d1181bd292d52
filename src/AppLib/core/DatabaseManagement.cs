using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AppLib.core
{
    /// <summary>
    /// The cipher of the database settings that the server program sends: AES, with the IV in
    /// front of the cipher text, as Base64.
    /// </summary>
    public static class DatabaseManagement
    {
        /// <summary>
        /// Both ends derive the key from this text; changing it makes every cipher text sent before
        /// it unreadable.
        /// </summary>
        private const string KeyText = "IngressServer.Net database settings";

        private static Aes CreateAes()
        {
            // Aes.Create gives a random IV per instance, so Encrypt gives a different output for
            // the same text each time.
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                // SHA-256 gives 32 bytes, so the key is AES-256.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(KeyText));
            }
            return aes;
        }

        public static string Encrypt(string sText)
        {
            using (Aes aes = CreateAes())
            {
                byte[] plain = Encoding.UTF8.GetBytes(sText);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                // 16-byte IV, then the cipher. Example: 5 text bytes pad to one 16-byte block, so
                // 32 bytes, or 44 Base64 characters.
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public static string Decrypt(string sText)
        {
            // Text that is not Base64, shorter than 16 bytes, or from another key throws here or
            // in the decryptor; nothing is caught.
            byte[] data = Convert.FromBase64String(sText);
            using (Aes aes = CreateAes())
            {
                // The first 16 bytes, one AES block, are the IV that Encrypt put in front.
                aes.IV = data.Take(16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
            }
        }
    }
}

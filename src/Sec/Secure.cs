using System;
using System.Security.Cryptography;
using System.Text;

namespace Talberex.Sec
{
    /// <summary>
    /// The stored form of balances and passwords, and BRI's request signature. The stored form is
    /// a deterministic AES encryption in base64, so equal values give equal stored strings and a
    /// stored password can be matched with an equality lookup.
    /// </summary>
    public class Secure
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Talberex.Sec.DB"));
        private static readonly byte[] IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("Talberex.Sec.IV"));

        public static string EncryptDB(string value)
        {
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(Key, IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string DecryptDB(string value)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(Key, IV))
            {
                byte[] cipher = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// What the app sends (plain text) to its stored form.
        /// </summary>
        public static string APPtoDB(string value)
        {
            return EncryptDB(value);
        }

        /// <summary>
        /// The stored form back to what the app shows.
        /// </summary>
        public static string DBtoAPP(string value)
        {
            return DecryptDB(value);
        }

        /// <summary>
        /// BRI's request signature: base64 of HMAC-SHA256 of the message with the client secret.
        /// </summary>
        public static string BRISignature(string secret, string message)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
            }
        }
    }
}

/*
 * Decrypts Base64 DES-CBC ciphertext into UTF-8 text; the UTF-8 bytes of the key constant serve as
 * both key and IV.
 */
using System.Security.Cryptography;
using System.Text;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// DES加解密
    /// </summary>
    public static class YKDesHelper
    {
        private const string _Key = "EvleNex1";

        /// <summary>
        /// 解密Base64密文，空密文为空
        /// </summary>
        public static string YKDecrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return "";

            using var des = DES.Create();
            des.Key = des.IV = Encoding.UTF8.GetBytes(_Key);
            var buffer = Convert.FromBase64String(cipherText);
            // Invalid Base64 throws FormatException, and a wrong key or padding throws
            // CryptographicException.
            return Encoding.UTF8.GetString(des.DecryptCbc(buffer, des.IV));
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace Minenor.LibSecurity
{
    // encryption of the stored passwords: AES (CBC) with a key derived from the key text (SHA-256) and a 16 characters IV, text in base64
    public static class Compcryption
    {
        static SymmetricAlgorithm GetAes(string key, string iv)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            aes.IV = Encoding.UTF8.GetBytes(iv);
            return aes;
        }

        public static string EncryptString(string plainText, string key, string iv)
        {
            using (SymmetricAlgorithm aes = GetAes(key, iv))
            using (ICryptoTransform t = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptString(string cipherText, string key, string iv)
        {
            using (SymmetricAlgorithm aes = GetAes(key, iv))
            using (ICryptoTransform t = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

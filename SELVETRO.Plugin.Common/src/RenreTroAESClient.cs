/*
 * Encrypts a string by writing it through an AES CryptoStream into memory and Base64-encoding the
 * bytes. Decrypt undoes those steps in reverse order. Both use the same static key and IV, so text
 * from Encrypt decrypts back to the original only while that key pair is unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// AES for values exchanged with the client (the server-side key domain is RenreTroAES).
    /// Ciphertext travels as a Base64 string.
    /// </summary>
    public static class RenreTroAESClient
    {
        // Placeholder key material, as in RenreTroAES; supply the deployment's 256-bit key and 128-bit IV.
        private static readonly byte[] PlaceholderKey = new byte[32];
        private static readonly byte[] PlaceholderIV = new byte[16];

        public static string Encrypt(string plainText)
        {
            // An empty string throws ArgumentNullException just as null does, so empty text can
            // never be encrypted.
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(PlaceholderKey, PlaceholderIV))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                using (StreamWriter writer = new StreamWriter(cryptoStream))
                {
                    writer.Write(plainText);
                }
                // The memory stream is read only after the writer and CryptoStream are disposed,
                // because disposing them flushes the last padded block. Reading earlier would
                // return truncated ciphertext.
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(PlaceholderKey, PlaceholderIV))
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cipherText)))
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(cryptoStream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}

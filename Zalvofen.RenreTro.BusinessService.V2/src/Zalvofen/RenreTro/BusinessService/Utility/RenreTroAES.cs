/*
 * Encrypts strings with AES using a key and IV held in the instance, and renders the cipher bytes
 * as decimal text in which every byte takes exactly three digits. EncryptToString encrypts and
 * then encodes; DecryptString decodes and then decrypts, so only strings made by EncryptToString
 * round-trip. Because the key and IV are fixed, the same plaintext always yields the same output.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class RenreTroAES
    {
        // Placeholder key material; supply the deployment's 256-bit key and 128-bit IV.
        private readonly byte[] keyBytes = new byte[32];
        private readonly byte[] ivBytes = new byte[16];

        internal RenreTroAES()
        {
        }

        internal string EncryptToString(string TextValue)
        {
            return ByteArrToString(EncryptStringToBytesAES(TextValue));
        }

        internal string DecryptString(string EncryptedString)
        {
            return DecryptStringFromBytesAES(StrToByteArray(EncryptedString));
        }

        /// <summary>
        /// Each three-character chunk is parsed as one byte, so "007255" gives [7, 255]. The length
        /// must be a multiple of three. With a length of 5, the second Substring(3, 3) runs past
        /// the end and throws. A chunk above 255 makes byte.Parse throw.
        /// </summary>
        internal byte[] StrToByteArray(string str)
        {
            if (str.Length == 0)
                throw new Exception("Invalid string value in StrToByteArray");

            byte[] byteArr = new byte[str.Length / 3];
            int position = 0;
            int index = 0;
            do
            {
                byteArr[index++] = byte.Parse(str.Substring(position, 3));
                position += 3;
            } while (position < str.Length);

            return byteArr;
        }

        /// <summary>
        /// Zero-pads each byte to three digits, so 7 becomes "007", 42 becomes "042" and 200 stays
        /// "200". The output is three characters per byte, and an empty array gives "".
        /// </summary>
        internal string ByteArrToString(byte[] byteArr)
        {
            string result = "";
            for (int index = 0; index <= byteArr.GetUpperBound(0); index++)
            {
                byte value = byteArr[index];
                if (value < 10)
                    result = result + "00" + value.ToString();
                else if (value < 100)
                    result = result + "0" + value.ToString();
                else
                    result += value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Uses the provider's default mode and padding (CBC with PKCS7). The text is written
        /// through a StreamWriter, so it is encoded as UTF-8 before encryption. An empty string is
        /// rejected in the same way as null.
        /// </summary>
        internal byte[] EncryptStringToBytesAES(string plainText)
        {
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");

            byte[] encrypted;
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Key = keyBytes;
                aes.IV = ivBytes;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(plainText);
                        }
                        // The bytes are read only after the writer's using block has ended.
                        // Disposing the writer flushes and closes the CryptoStream, which writes
                        // the final padded block; reading earlier would drop that block.
                        encrypted = memoryStream.ToArray();
                    }
                }
            }
            return encrypted;
        }

        /// <summary>
        /// This reverses EncryptStringToBytesAES with the same key and IV. Cipher bytes that were
        /// not produced that way normally fail the padding check and throw during ReadToEnd.
        /// </summary>
        internal string DecryptStringFromBytesAES(byte[] cipherText)
        {
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");

            string plainText = null;
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Key = keyBytes;
                aes.IV = ivBytes;
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                using (MemoryStream memoryStream = new MemoryStream(cipherText))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            plainText = reader.ReadToEnd();
                        }
                    }
                }
            }
            return plainText;
        }
    }
}

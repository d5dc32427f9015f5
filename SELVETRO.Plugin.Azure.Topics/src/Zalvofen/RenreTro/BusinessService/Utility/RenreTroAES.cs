/*
 * Encrypts text with AES and carries the ciphertext as a string of decimal digits. EncryptToString
 * encrypts first and then writes each ciphertext byte as three digits. DecryptString undoes the
 * same two steps in reverse order. Each call builds a fresh AES instance from the same key and IV
 * fields, so only output made with these fields decrypts here.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class RenreTroAES
    {
        readonly byte[] keyBytes = new byte[32];

        /// <summary>
        /// The IV is shared by both directions and must be 16 bytes, the AES block size.
        /// </summary>
        readonly byte[] ivBytes = new byte[] { 116, 64, 191, 111, 23, 3, 113, 119, 231, 121, 252, 118, 79, 32, 119, 156 };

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

        internal byte[] StrToByteArray(string str)
        {
            if (str.Length == 0)
                throw new Exception("Invalid string value in StrToByteArray");

            byte val;
            // Each byte takes three digits, so "065200" gives {65, 200}. A length that is not a
            // multiple of three makes the last Substring throw, and a group above 255 makes
            // byte.Parse throw.
            byte[] byteArr = new byte[str.Length / 3];
            int i = 0;
            int j = 0;
            do
            {
                val = byte.Parse(str.Substring(i, 3));
                byteArr[j++] = val;
                i += 3;
            }
            while (i < str.Length);
            return byteArr;
        }

        internal string ByteArrToString(byte[] byteArr)
        {
            byte val;
            string tempStr = "";
            for (int i = 0; i <= byteArr.GetUpperBound(0); i++)
            {
                val = byteArr[i];
                // Pads every byte to three digits so StrToByteArray can split at fixed widths: 7
                // becomes "007", 42 becomes "042" and 200 stays "200". An empty array yields an
                // empty string.
                if (val < (byte)10)
                    tempStr += "00" + val.ToString();
                else if (val < (byte)100)
                    tempStr += "0" + val.ToString();
                else
                    tempStr += val.ToString();
            }
            return tempStr;
        }

        internal byte[] EncryptStringToBytesAES(string plainText)
        {
            // An empty string is rejected as well, so the encrypted output is never empty.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            using (AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = keyBytes;
                aesAlg.IV = ivBytes;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter encodes the text as UTF-8 by default, and StreamReader in
                        // decryption reads it back the same way.
                        using (var writeCrypt = new StreamWriter(csEncrypt))
                        {
                            writeCrypt.Write(plainText);
                        }
                        // Read only after the writer is disposed, because disposing it flushes and
                        // closes the CryptoStream, which writes the final padded block. With the
                        // default PKCS7 padding the result is a multiple of 16 bytes.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;
        }

        internal string DecryptStringFromBytesAES(byte[] cipherText)
        {
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");

            string plaintext = null;
            using (AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = keyBytes;
                aesAlg.IV = ivBytes;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (var msDecrypt = new MemoryStream(cipherText))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var readCrypt = new StreamReader(csDecrypt))
                        {
                            // Ciphertext that was altered or made with another key usually fails
                            // the padding check and throws CryptographicException.
                            plaintext = readCrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }

    }
}

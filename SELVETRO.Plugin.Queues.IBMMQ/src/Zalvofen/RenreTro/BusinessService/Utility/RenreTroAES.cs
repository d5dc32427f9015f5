/*
 * Encrypts and decrypts strings with AES, using the key and IV held in the instance fields for
 * both directions. The cipher bytes travel as plain digits, each byte written as a zero-padded
 * three-digit decimal number. EncryptToString encrypts and then encodes, and DecryptString decodes
 * and then decrypts, so a string can only be decrypted if it was produced by EncryptToString with
 * the same key and IV. AesCryptoServiceProvider runs with its default CBC mode and PKCS7 padding.
 */
using System;
using System.Security.Cryptography;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// RenreTro Cryptography Handler Class
    /// Handling all the aspects of Cryptography usage.
    /// RenreTro Cryptography key will be embedded as a Byte Array here.
    /// </summary>
    public class RenreTroAES
    {
        /// <summary>
        /// A 32-byte key selects AES-256, and the 16-byte IV matches the AES block size; the same
        /// pair serves every call on the instance.
        /// </summary>
        private readonly byte[] keyBytes = new byte[32];
        private readonly byte[] ivBytes = new byte[16];

        /// <summary>
        /// Constructor
        /// </summary>
        public RenreTroAES()
        {
        }
        /// <summary>
        /// Encrypt the input string and return encrypted string.
        /// </summary>
        /// <param name="TextValue">Input Plain string for encryption.</param>
        /// <returns>Encrypted string.</returns>
        public string EncryptToString(string TextValue)
        {
            // For example, cipher bytes {7, 45, 200} come out as "007045200", so the output is
            // always three times the cipher length.
            return ByteArrToString(EncryptStringToBytesAES(TextValue));
        }

        /// <summary>
        /// Decrypt the encrypted input string.
        /// </summary>
        /// <param name="EncryptedString">Encrypted string for Decryption.</param>
        /// <returns>Plain String.</returns>
        public string DecryptString(string EncryptedString)
        {
            // Decoding runs first; a string that is not a whole number of three-digit groups fails
            // in StrToByteArray or fails later during decryption.
            return DecryptStringFromBytesAES(StrToByteArray(EncryptedString));
        }
        /// <summary>
        /// this functions brokedown the encrypted string into bytes
        /// for decryption to work.
        /// </summary>
        /// <param name="str">encrypted string for Decryption</param>
        /// <returns>byte array</returns>
        internal byte[] StrToByteArray(string str)
        {
            // An empty string is rejected here, before the do-while loop, which would otherwise
            // read one group from it.
            if (str.Length == 0)
                throw new Exception("Invalid string value in StrToByteArray");

            byte val;
            // One byte per three characters; "009255" gives the array {9, 255}.
            byte[] byteArr = new byte[str.Length / 3];
            int i = 0;
            int j = 0;
            do
            {
                // byte.Parse throws a FormatException for non-digits and an OverflowException for
                // groups above 255.
                val = byte.Parse(str.Substring(i, 3));
                byteArr[j++] = val;
                i += 3;
            }
            while (i < str.Length);
            return byteArr;
        }
        /// <summary>
        /// Convert an array of bytes to a string
        /// </summary>
        /// <param name="byteArr">bytes to convert to string</param>
        /// <returns></returns>
        internal string ByteArrToString(byte[] byteArr)
        {
            byte val;
            string tempStr = "";
            // GetUpperBound(0) is Length - 1, so an empty array gives an empty string.
            for (int i = 0; i <= byteArr.GetUpperBound(0); i++)
            {
                val = byteArr[i];
                // The zero padding keeps every byte exactly three characters wide, so 5 becomes
                // "005" and 42 becomes "042", and StrToByteArray can split the text blindly.
                if (val < (byte)10)
                    tempStr += "00" + val.ToString();
                else if (val < (byte)100)
                    tempStr += "0" + val.ToString();
                else
                    tempStr += val.ToString();
            }
            return tempStr;
        }
        /// <summary>
        /// This functions encrypts string using AES algorithim.
        /// </summary>
        /// <param name="plainText">plain text</param>
        /// <returns>encrypted bytes</returns>
        internal byte[] EncryptStringToBytesAES(string plainText)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Create an AES object
            // with the specified key and IV.
            using (AesCryptoServiceProvider rijAlg = new AesCryptoServiceProvider())
            {
                // The key and IV come from the fields every time, so encryption and decryption
                // always agree on them.
                rijAlg.Key = keyBytes;
                rijAlg.IV = ivBytes;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                using (System.IO.MemoryStream msEncrypt = new System.IO.MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter encodes the text as UTF-8, and disposing it closes the
                        // CryptoStream, which writes the final padded block.
                        using (System.IO.StreamWriter swEncrypt = new System.IO.StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // ToArray is read only after the writer is disposed, so the buffer already
                        // holds the final block; MemoryStream still allows ToArray after it is
                        // closed.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
        /// <summary>
        /// This  Function Decryptes string using AES algorithim.
        /// </summary>
        /// <param name="cipherText"> text to decrypt</param>
        /// <returns>decrypted string</returns>
        internal string DecryptStringFromBytesAES(byte[] cipherText)
        {

            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (keyBytes == null || keyBytes.Length == 0)
                throw new ArgumentNullException("Key");
            if (ivBytes == null || ivBytes.Length == 0)
                throw new ArgumentNullException("IV");
            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;
            // Create an AES object
            // with the specified key and IV.
            using (AesCryptoServiceProvider rijAlg = new AesCryptoServiceProvider())
            {
                rijAlg.Key = keyBytes;
                rijAlg.IV = ivBytes;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (System.IO.MemoryStream msDecrypt = new System.IO.MemoryStream(cipherText))
                {
                    // With a wrong key or altered bytes, the padding check in the read stream
                    // throws a CryptographicException.
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // StreamReader reads the bytes as UTF-8, the same encoding the writer used
                        // when encrypting.
                        using (System.IO.StreamReader srDecrypt = new System.IO.StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            // The result is never null here, because ReadToEnd returns at least an empty string.
            return plaintext;
        }


    }
}

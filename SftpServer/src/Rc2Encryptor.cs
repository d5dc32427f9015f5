/*
 * Encrypts a buffer with RC2 in a single TransformFinalBlock call, using PKCS7 padding and the
 * caller's key size, key and IV, and throws a CryptographicException first whenever BindPolicy.hi
 * is set.
 */
using System.Security.Cryptography;

namespace SftpServer {

sealed class Rc2Encryptor {
  public static byte[] EncryptRc2(byte[] data, byte[] key, byte[] iv, int keySize) {
    if (BindPolicy.hi) {
      throw new System.Security.Cryptography.CryptographicException("Symmetric algorithm \"RC2\" is not supported in FIPS compliance mode.");
    }
	System.Security.Cryptography.ICryptoTransform cryptoTransform = null;
    Rc2Provider rc2 = new Rc2Provider();
    rc2.KeySize = keySize;
    rc2.Padding = PaddingMode.PKCS7;
    cryptoTransform = rc2.CreateEncryptor(key, iv);
    return cryptoTransform.TransformFinalBlock(data, 0, data.Length);
  }
}

}

/*
 * Encrypts a buffer with triple DES and PKCS7 padding in one TransformFinalBlock call, passing the
 * encryptor a copy of the IV rather than the caller's array.
 */
namespace SftpServer {
	internal sealed class TripleDesEncryption {
		public static byte[] Encrypt3Des(byte[] data, byte[] key, byte[] iv) {
			System.Security.Cryptography.ICryptoTransform encryptor = null;
			System.Security.Cryptography.SymmetricAlgorithm algorithm = SecureRandomSource.g("3des");
			algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			byte[] ivCopy = new byte[iv.Length];
			System.Array.Copy(iv, 0, ivCopy, 0, iv.Length);
			encryptor = algorithm.CreateEncryptor(key, ivCopy);
			return encryptor.TransformFinalBlock(data, 0, data.Length);
		}
	}
}

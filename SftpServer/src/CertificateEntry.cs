/*
 * Holds one certificate together with its alias, friendly name and key flag.
 */
namespace SftpServer {
	internal sealed class CertificateEntry {
		internal string Alias = "";
		internal string FriendlyName = "";
		internal US Certificate = null;
		internal bool HasPrivateKey = false;
	}
}

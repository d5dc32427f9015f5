/*
 * Holds an encrypted key bag with its alias and friendly name.
 */
namespace SftpServer {
	internal sealed class PrivateKeyEntry {
		internal string Alias = "";
		internal string FriendlyName = "";
		internal np KeyInfo = null;
	}
}

/*
 * BitStringElement subtype whose two constructors defer to the base; declares static Alphabet.
 */
namespace SftpServer {
    class EncodedText : BitStringElement {
        internal static char[] Alphabet;
        public EncodedText() : base() {
        }
        public EncodedText(byte[] data) : base(data) {
        }
    }
}

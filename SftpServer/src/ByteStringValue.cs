/*
 * Subtype of ByteStringElement that adds nothing beyond a parameterless constructor calling the
 * base.
 */
namespace SftpServer {
    class ByteStringValue : ByteStringElement {
        public ByteStringValue() : base() {
        }
    }
}

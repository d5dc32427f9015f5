/*
 * AsnValue subtype adding only a parameterless constructor that calls the base.
 */
namespace SftpServer {
    class IntegerValue : AsnValue {
        public IntegerValue() : base() {
        }
    }
}

/*
 * NullElement subtype adding only a parameterless constructor that calls the base.
 */
using System.Runtime.CompilerServices;

namespace SftpServer {
    class NullValue : NullElement {
        public NullValue() : base() {
        }
    }
}

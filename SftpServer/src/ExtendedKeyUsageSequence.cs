/*
 * Sequence-of element whose items are ObjectIdentifier instances: NewItem creates them during
 * decoding, and Encode throws ConnectionException with code 222 on any other item type, before u
 * and M are reached.
 */
namespace SftpServer {
    class ExtendedKeyUsageSequence : SequenceOfElement {
        public ExtendedKeyUsageSequence() : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            for (int index = 0; index < X.k(); index++) {
                if (!(X.C(index) is ObjectIdentifier))
                    throw new ConnectionException(222, "Type validation error in ExtKeyUsage.");
                ((ObjectIdentifier)X.C(index)).Encode(content);
            }
            content.u(K);
            writer.M(content.mU());
        }
        protected internal override Asn1Element NewItem() {
            return new ObjectIdentifier();
        }
    }
}

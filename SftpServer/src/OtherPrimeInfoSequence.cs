/*
 * Sequence-of element holding RsaPrimeInfo items: NewItem creates them during decoding, and Encode
 * throws ConnectionException with code 222 if any item is of another type.
 */
namespace SftpServer {
    class OtherPrimeInfoSequence : SequenceOfElement {
        public OtherPrimeInfoSequence() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            for (int index = 0; index < X.k(); index++) {
                if (!(X.C(index) is RsaPrimeInfo))
                    throw new ConnectionException(222, "Type validation error in OtherPrimeInfos.");
                ((AttributeEntry)X.C(index)).Encode(content);
            }
            content.u(K);
            writer.M(content.mU());
        }

        protected internal override Asn1Element NewItem() {
            return new RsaPrimeInfo();
        }
    }
}

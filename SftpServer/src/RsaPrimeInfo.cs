/*
 * Three BigIntegerElement children, Prime, Exponent and Coefficient, are encoded and decoded in
 * that fixed order; OtherPrimeInfoSequence creates one of these for each item it decodes. Encode
 * writes the children to their own Asn1Writer and only then applies u(K) and passes mU() outward.
 * Decoding stops at the first child whose O is false and returns the offset reached.
 */
namespace SftpServer {
    class RsaPrimeInfo : Asn1Element {
        internal BigIntegerElement Prime = new BigIntegerElement();
        internal BigIntegerElement Exponent = new BigIntegerElement();
        internal BigIntegerElement Coefficient = new BigIntegerElement();
        public RsaPrimeInfo()
            : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Prime.Encode(content);
            Exponent.Encode(content);
            Coefficient.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }

        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Prime.Decode(data, offset);
            bool ok = Prime.O;
            if (!ok)
                return offset;
            offset = Exponent.Decode(data, offset);
            ok = Exponent.O;
            if (!ok)
                return offset;
            offset = Coefficient.Decode(data, offset);
            ok = Coefficient.O;
            if (!ok)
                return offset;
            offset = h(data, offset);
            return offset;
        }
    }
}

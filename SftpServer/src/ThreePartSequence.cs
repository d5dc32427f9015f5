/*
 * Three AsnValue children, First, Second and Third, are encoded into their own Asn1Writer before
 * u(K) and the outer M call, and decoded back in that order. DecodeContent returns the current
 * offset as soon as a child's O is false, so a failure in Second leaves Third undecoded and skips
 * the final h.
 */
namespace SftpServer {
    class ThreePartSequence : Asn1Element {
        internal AsnValue First = new AsnValue();
        internal AsnValue Second = new AsnValue();
        internal AsnValue Third = new AsnValue();
        public ThreePartSequence()
            : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            First.Encode(content);
            Second.Encode(content);
            Third.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }
        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = First.Decode(data, offset);
            bool ok = First.O;
            if (!ok)
                return offset;
            offset = Second.Decode(data, offset);
            ok = Second.O;
            if (!ok)
                return offset;
            offset = Third.Decode(data, offset);
            ok = Third.O;
            if (!ok)
                return offset;
            offset = h(data, offset);
            return offset;
        }
        internal static byte[] Header;
    }
}

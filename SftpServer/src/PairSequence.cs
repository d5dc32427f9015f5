/*
 * Two AsnValue children, Left then Right, are encoded into a separate Asn1Writer before u(K) and
 * the outer M call. DecodeContent reads them in the same order, returns the current offset early
 * if either one's O is false, and otherwise ends with h.
 */
namespace SftpServer {
    class PairSequence : Asn1Element {
        internal AsnValue Left = new AsnValue();
        internal AsnValue Right = new AsnValue();
        public PairSequence() : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Left.Encode(content);
            Right.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }
        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Left.Decode(data, offset);
            bool ok = Left.O;
            if (!ok)
                return offset;
            offset = Right.Decode(data, offset);
            ok = Right.O;
            if (!ok)
                return offset;
            offset = h(data, offset);
            return offset;
        }
    }
}

/*
 * Two AsnValue children, First then Second, laid out like PairSequence and written into a separate
 * Asn1Writer before u(K) and M. Decoding returns the offset reached as soon as a child's O is
 * false and otherwise finishes with h.
 */
namespace SftpServer {
    class TwoPartSequence : Asn1Element {
        internal AsnValue First = new AsnValue();
        internal AsnValue Second = new AsnValue();
        public TwoPartSequence()
            : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            First.Encode(content);
            Second.Encode(content);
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
            offset = h(data, offset);
            return offset;
        }
    }
}

/*
 * Pairs an ObjectIdentifier with a ContextSpecificWrapper built with 160, and encodes both in that
 * order inside a separate Asn1Writer. Decoding always reads the identifier but reads the wrapped
 * value only for two specific identifier strings, each tied to its own element type.
 */
namespace SftpServer {
    using System;



    class OidValuePair : Asn1Element {
        internal ObjectIdentifier Oid = new ObjectIdentifier();
        internal ContextSpecificWrapper Value = new ContextSpecificWrapper(160);
        public OidValuePair()
            : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Oid.Encode(content);
            Value.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }
        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Oid.Decode(data, offset);
            bool ok = Oid.O;
            if (!ok) return offset;
            // For any other identifier string Value is not read, and h is applied at the offset
            // just past Oid; a failed Value read returns the offset from Value.t without calling
            // h.
            ok = Oid.K.Equals("1.3.6.1.4.1.311.20.2.3");
            if (ok) {
                offset = Value.t(data, offset, new ExtensionValueElement());
                ok = Value.O;
                if (!ok)
                    return offset;
            }
            else {
                ok = Oid.K.Equals("1.3.6.1.4.1.311.25.1");
                if (ok) {
                    offset = Value.t(data, offset, new ByteStringElement());
                    ok = Value.O;
                    if (!ok)
                        return offset;
                }
            }

            offset = h(data, offset);
            return offset;
        }
    }
}

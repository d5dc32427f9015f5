/*
 * Three children in fixed order: a CertificateHeader, a NullElement and a BitStringElement. Encode
 * writes them to a separate Asn1Writer, calls u with K and passes mU() to the outer writer.
 * DecodeContent reads them back in the same order, so the header's own four-field decode runs
 * first, and it stops at the first child whose O is false.
 */
namespace SftpServer {
    class SignedCertificate : Asn1Element {
        internal CertificateHeader Body = new CertificateHeader();
        internal NullElement Signature = new NullElement();
        internal BitStringElement SignatureValue = new BitStringElement();
        public SignedCertificate()
            : base() {
            K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Body.Encode(content);
            Signature.Encode(content);
            SignatureValue.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }

        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Body.Decode(data, offset);
            bool ok = Body.O;
            if (!ok)
                return offset;
            offset = Signature.Decode(data, offset);
            ok = Signature.O;
            if (!ok)
                return offset;
            offset = SignatureValue.Decode(data, offset);
            ok = SignatureValue.O;
            if (!ok)
                return offset;
            offset = h(data, offset);
            return offset;
        }
    }
}

/*
 * Encodes and decodes four children in fixed order: Version, Name, Algorithm and PublicKey. Encode
 * collects them in a separate Asn1Writer before calling u with K and handing mU() to the outer
 * writer's M; DecodeContent reads them back in the same order and returns the current offset at
 * the first child whose O is false.
 */
namespace SftpServer {
    class CertificateHeader : Asn1Element {
        internal VersionElement Version = new VersionElement();
        internal DistinguishedName Name = new DistinguishedName();
        internal AlgorithmIdentifierElement Algorithm = new AlgorithmIdentifierElement();
        internal ContextTaggedElement PublicKey = new ContextTaggedElement();
        public CertificateHeader() : base() {
            K = 48;
            // PublicKey gets 160 here rather than the 48 given to the enclosing element.
            PublicKey.K = 160;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Version.Encode(content);
            Name.Encode(content);
            Algorithm.Encode(content);
            PublicKey.Encode(content);
            content.u(K);
            writer.M(content.mU());
        }
        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Version.Decode(data, offset);
            bool ok = Version.O;
            if (!ok)
                return offset;
            offset = Name.Decode(data, offset);
            ok = Name.O;
            if (!ok)
                return offset;
            offset = Algorithm.Decode(data, offset);
            ok = Algorithm.O;
            if (!ok)
                return offset;
            offset = PublicKey.Decode(data, offset);
            ok = PublicKey.O;
            if (!ok)
                return offset;
            offset = h(data, offset);
            return offset;
        }
    }
}

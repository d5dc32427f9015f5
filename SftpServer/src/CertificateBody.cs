/*
 * Encodes and decodes a fixed run of nine child fields followed by an optional Extensions
 * sequence. Encode writes the children in declaration order into a separate Asn1Writer, calls u
 * with K on it, and passes its mU() result to the outer writer's M. DecodeContent reads the same
 * fields in the same order and returns the offset reached as soon as one field's O is false.
 * Whether Extensions takes part in decoding is settled by DetectExtensions and remembered in
 * extensionsChecked.
 */
namespace SftpServer {





    class CertificateBody : Asn1Element {
        internal VersionElement Version = new VersionElement();
        internal AsnValue SerialNumber = new AsnValue();
        internal AsnValue Signature = new AsnValue();
        internal AsnValue Issuer = new AsnValue();
        internal AsnValue Validity = new AsnValue();
        internal AsnValue Subject = new AsnValue();
        internal AsnValue SubjectPublicKey = new AsnValue();
        internal AsnValue IssuerUniqueId = new AsnValue();
        internal AsnValue SubjectUniqueId = new AsnValue();
        internal OtherPrimeInfoSequence Extensions = new OtherPrimeInfoSequence();
        /// <summary>
        /// Stays true once detection has run, so later decodes on the same instance skip the check
        /// and reuse whatever Extensions.V set earlier.
        /// </summary>
        bool extensionsChecked = false;
        public CertificateBody()
            : base() {
            base.K = 48;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            Version.Encode(content);
            SerialNumber.Encode(content);
            Signature.Encode(content);
            Issuer.Encode(content);
            Validity.Encode(content);
            Subject.Encode(content);
            SubjectPublicKey.Encode(content);
            IssuerUniqueId.Encode(content);
            SubjectUniqueId.Encode(content);
            // Extensions is written only when its l() is true, and F(160) is applied to it right
            // before each write.
            if (Extensions.l()) {
                Extensions.F(160);
                Extensions.Encode(content);
            }
            content.u(base.K);
            writer.M(content.mU());
        }
        protected internal override int DecodeContent(byte[] data, int offset) {
            offset = Version.Decode(data, offset);
            bool ok = Version.O;
            if (!ok)
                return offset;
            offset = SerialNumber.Decode(data, offset);
            ok = SerialNumber.O;
            if (!ok)
                return offset;
            offset = Signature.Decode(data, offset);
            ok = Signature.O;
            if (!ok)
                return offset;
            offset = Issuer.Decode(data, offset);
            ok = Issuer.O;
            if (!ok)
                return offset;
            offset = Validity.Decode(data, offset);
            ok = Validity.O;
            if (!ok)
                return offset;
            offset = Subject.Decode(data, offset);
            ok = Subject.O;
            if (!ok)
                return offset;
            offset = SubjectPublicKey.Decode(data, offset);
            ok = SubjectPublicKey.O;
            if (!ok)
                return offset;
            offset = IssuerUniqueId.Decode(data, offset);
            ok = IssuerUniqueId.O;
            if (!ok)
                return offset;
            offset = SubjectUniqueId.Decode(data, offset);
            ok = SubjectUniqueId.O;
            if (!ok)
                return offset;
            ok = extensionsChecked;
            if (!ok) {
                // If the input ends right after SubjectUniqueId, e.g. offset 100 in a 100-byte
                // array, decoding ends with h without touching Extensions, and extensionsChecked
                // stays false so a later decode checks again.
                ok = offset < data.Length;
                if (!ok)
                    return h(data, offset);
                DetectExtensions(data, offset);
            }
            ok = !Extensions.l();
            if (!ok)
                offset = Extensions.Decode(data, offset);
            offset = h(data, offset);
            return offset;
        }
        /// <summary>
        /// Only a value of 0x30 from Y at this offset calls Extensions.V(true); any other value
        /// leaves Extensions unchanged but still marks detection as done.
        /// </summary>
        void DetectExtensions(byte[] data, int offset) {
            if (Y(data, offset) == 0x30)
                Extensions.V(true);
            extensionsChecked = true;
        }
    }
}

/*
 * Maps one element to and from the string Name, choosing the element's form from the low four bits
 * of a tag value. Encode handles tags 1, 2 and 6 from BufferHelper.HX(Name), and tag 7 as four
 * bytes built from a dotted Name. Decode also accepts tag 0, reading an OidValuePair and taking
 * Name from its wrapped bytes for one identifier string. Both methods record those low bits in
 * TagNumber.
 */
namespace SftpServer {
    using System;

    class SubjectAltNameExtension : Asn1Element {
        internal string Name = "";
        internal int TagNumber = 0;
        public SubjectAltNameExtension()
            : base() {
            // With this initial 160, 160 & 15 is 0, so Encode throws until K is changed to a value
            // whose low four bits are 1, 2, 6 or 7.
            K = 160;
        }
        public override void Encode(Asn1Writer writer) {
            Asn1Writer content = new Asn1Writer();
            // Unlike the other elements here, u(K) is called on the content writer before anything
            // is written into it.
            content.u(K);
            TagNumber = K & 15;
            switch (K & 15) {
            case 1:
                content.I(BufferHelper.HX(Name));
                break;
            case 2:
                content.I(BufferHelper.HX(Name));
                break;
            case 6:
                content.I(BufferHelper.HX(Name));
                break;
            case 7:
                string[] parts = BufferHelper.x(Name, ".");
                if (parts.Length != 4)
                    throw new ConnectionException(Name + " not supported");
                byte[] address = new byte[4];
                // Each part is parsed as an int and masked to its low byte, so parts 192, 168, 1
                // and 300 give bytes 192, 168, 1 and 44; int.Parse throws on non-numeric text.
                address[0] = (byte)(int.Parse(parts[0]) & 0xFF);
                address[1] = (byte)(int.Parse(parts[1]) & 0xFF);
                address[2] = (byte)(int.Parse(parts[2]) & 0xFF);
                address[3] = (byte)(int.Parse(parts[3]) & 0xFF);
                content.I(address);
                break;
            default:
                throw new ConnectionException("SubjectAltName:" + K + " not supported.");
            }
            writer.M(content.mU());
        }
        public override int Decode(byte[] data, int offset) {
            bool ok = offset < data.Length;
            if (!ok)
                return offset;
            int start = offset;
            Asn1Element element = null;
            int tag = Y(data, offset) & 0x0F;
            TagNumber = tag;
            switch (tag) {
            case 0:
                element = new OidValuePair();
                break;
            case 1:
                element = new PrimitiveElement();
                break;
            case 2:
                element = new PrimitiveElement();
                break;
            case 6:
                element = new PrimitiveElement();
                break;
            case 7:
                element = new ByteStringElement();
                break;
            }
            // K and TagNumber are updated even for unsupported tags; a first value of 0xA7 from Y
            // gives tag 7 and K 0x87.
            K = tag | 0x80;
            // Tags 3, 4, 5 and 8 and above leave element null; they are not decoded here.
            if (element == null)
                return start;
            element.F(Y(data, offset));
            offset = element.Decode(data, offset);
            // Every failure path returns start, so the caller's offset does not move past a
            // rejected element.
            ok = element.O;
            if (!ok)
                return start;
            // The cast to OidValuePair is reached only when tag is 0, and Name then takes the
            // bytes before the first zero: for {0x61, 0x62, 0, 0} the length is 2.
            ok = tag != 0 || !((OidValuePair)element).Oid.K.Equals("1.3.6.1.4.1.311.20.2.3");
            if (!ok) {
                byte[] text = ((OidValuePair)element).Value.Y.L;
                int length;
                for (length = 0; length < text.Length && text[length] != 0; length++) {
                }
                Name = BufferHelper.J(text, 0, length);
            }
            else {
                ok = !(tag == 7);
                if (!ok) {
                    ok = element.L.Length == 4;
                    if (!ok)
                        throw new ConnectionException(446, "Error decoding.");
                    Name = (element.L[0] & 0xFF) + "." + (element.L[1] & 0xFF) + "." + (element.L[2] & 0xFF) + "." + (element.L[3] & 0xFF);
                }
                else
                    Name = BufferHelper.Hb(element.L);
            }
            base.o = element.o;
            R = element.R;
            offset = h(data, offset);
            return offset;
        }
    }
}

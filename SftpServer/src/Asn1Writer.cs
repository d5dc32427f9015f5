/*
 * Reads and writes ASN.1 tag-length-value data in one class. Reading keeps a cursor (position)
 * over a byte array, bounded by limit. ReadHeader decodes a tag and length, and the typed readers
 * (integers, OIDs, NULL, octet and bit strings) consume the content. OpenConstructed returns a
 * child reader that shares the array, and CloseConstructed checks that the child is used up and
 * hands its position back to the parent. Writing appends encodings to an xv stream that only the
 * parameterless constructor creates. Encode then wraps that output in an outerTag header, in
 * definite or indefinite form.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace SftpServer {
internal sealed class Asn1Writer {
  protected internal byte[] data = BindPolicy.hc;
  protected internal int position = 0;
  /// <summary>
  /// These two fields remember the last element SeekElement reached, so a forward seek resumes from
  /// there instead of rescanning from the start.
  /// </summary>
  private int cachedPosition = 0;
  private int cachedIndex = 0;
  protected internal int limit = 0;
  protected internal int tag = 0;
  protected internal int length = 0;
  protected internal bool indefinite = false;
  /// <summary>
  /// parentIndefinite copies the owner's indefinite flag when a child reader is built. It tells
  /// CloseConstructed to step over the two end-of-contents bytes.
  /// </summary>
  protected internal bool parentIndefinite = false;
  protected internal bool endOfContents = false;
  /// <summary>
  /// Tag that Encode and WriteNested put in front of this writer's output, where 0 means no header
  /// is written. On readers it holds the tag of the element the bytes came from.
  /// </summary>
  private int outerTag = 0;
  private xv output = null;
  protected internal Asn1Writer parent = null;
  internal bool useDefiniteLength = true;
  internal int indefiniteOffset = 0;
  internal Asn1Writer(byte[] content, int elementTag, Asn1Writer owner) {
    data = content;
    outerTag = elementTag;
    parentIndefinite = owner.indefinite;
    limit = content.Length;
    parent = owner;
  }
  internal Asn1Writer(byte[] content, int elementTag) {
    data = content;
    outerTag = elementTag;
    limit = content.Length;
  }
  internal Asn1Writer(byte[] content) {
    data = content;
    limit = content.Length;
  }
  internal int GetOuterTag() {
    return outerTag;
  }
  internal int GetTag() {
    return tag;
  }
  internal bool IsAtEnd() {
    return !HasNext();
  }
  /// <summary>
  /// Peeks at the next header without consuming it. Only position, length and tag are saved and
  /// restored, so indefinite and endOfContents may still change. Error 447 (out of data) counts as
  /// no next element, and other errors propagate. Inside an indefinite parent, any header that is
  /// not end-of-contents counts as a next element. Otherwise the element's content must fit inside
  /// data.
  /// </summary>
  protected internal bool HasNext() {
    int savedPosition = position;
    int savedLength = length;
    int savedTag = tag;
    bool result;
    try {
      if (position >= limit) {
        result = false;
      }
      else {
        ReadHeader();
        if (endOfContents) {
          result = false;
        }
        else if (parentIndefinite) {
          result = true;
        }
        else {
          result = position + length - 1 < data.Length;
        }
      }
    }
    catch (ConnectionException ex) {
      if (ex.k() == 447) {
        result = false;
      }
      else {
        throw ex;
      }
    }
    position = savedPosition;
    length = savedLength;
    tag = savedTag;
    return result;
  }
  /// <summary>
  /// Replaces the buffer with the content bytes of the next element and rewinds every cursor. The
  /// seek cache is reset because its indices referred to the old buffer.
  /// </summary>
  internal void ExtractContent() {
    ReadHeader();
    if (position + length > data.Length) {
      throw new ConnectionException(447, "No more data.");
    }
    byte[] content = new byte[length];
    ArrayCopier.F(data, position, content, 0, length);
    data = content;
    limit = length;
    cachedIndex = 0;
    cachedPosition = 0;
    position = 0;
  }
  /// <summary>
  /// Masking with 4294967295L widens each int to long as unsigned, so an arc stored as a negative
  /// int prints as its unsigned value.
  /// </summary>
  internal static string FormatOid(int[] parts) {
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    for (int i = 0; i < parts.Length; i++) {
      builder.Append(4294967295L & parts[i]);
      if (i < parts.Length - 1) {
        builder.Append('.');
      }
    }
    return builder.ToString();
  }
  internal Asn1Writer ReadElement() {
    return new Asn1Writer(ReadBytes(), tag);
  }
  internal Asn1Writer ReadElementAt(int index) {
    return new Asn1Writer(ReadBytesAt(index), tag);
  }
  /// <summary>
  /// Decodes a two's-complement INTEGER into an int. Content longer than four bytes is accepted
  /// only when the extra leading bytes are zero. The sign comes from the first remaining byte. For
  /// example, content FF 7F starts at -1, then (-1&lt;&lt;8)|0xFF = -1, then (-1&lt;&lt;8)|0x7F =
  /// -129.
  /// </summary>
  internal int ReadInteger() {
    ReadHeader();
    int start = 0;
    if (length > 4) {
      for (; start < length - 4; start++) {
        if (ReadByte() != 0) throw new ConnectionException(446, "Error decoding.");
      }
    }
    int value = (PeekByte() & 128) != 0 ? -1 : 0;
    for (int i = start; i < length; i++) {
      value = value << 8 | ReadByte();
    }
    return value;
  }
  internal byte[] ReadBytesAt(int index) {
    SeekElement(index);
    return ReadBytes();
  }
  /// <summary>
  /// Consumes only the header of the element and returns a child positioned at its first content
  /// byte. A definite length caps the child's limit at the element's end. An indefinite element
  /// keeps the whole buffer and relies on the end-of-contents marker. The parent does not move
  /// until the child calls CloseConstructed.
  /// </summary>
  protected internal Asn1Writer OpenConstructed() {
    ReadHeader();
    Asn1Writer child = new Asn1Writer(data, tag, this);
    child.position = position;
    if (!indefinite) child.limit = position + length;
    return child;
  }
  /// <summary>
  /// Anything left unread raises 446. The extra two bytes skip the 00 00 marker of an indefinite
  /// parent, after which the parent resumes just past this element.
  /// </summary>
  protected internal void CloseConstructed() {
    if (!IsAtEnd()) {
      throw new ConnectionException(446, "Error decoding.");
    }
    if (parentIndefinite) {
      position += 2;
    }
    if (parent != null) {
      parent.position = position;
    }
  }
  /// <summary>
  /// Returns the content of the next element and advances past it. For an indefinite length, the
  /// cursor steps back over the two header bytes so OpenConstructed can reread them. Each inner
  /// segment is then read recursively and the pieces are concatenated.
  /// </summary>
  internal byte[] ReadBytes() {
    ReadHeader();
    if (!indefinite) {
      if (position + length > data.Length) {
        throw new ConnectionException(447, "No more data.");
      }
      byte[] bytes = new byte[length];
      ArrayCopier.F(data, position, bytes, 0, length);
      position += length;
      return bytes;
    }
    if ((tag | 32) == 0) {
      throw new ConnectionException(446, "Error decoding.");
    }
    position -= 2;
    Asn1Writer child = OpenConstructed();
    ReceiveBuffer2 buffer = new ReceiveBuffer2();
    while (!child.IsAtEnd()) {
      buffer.a(child.ReadBytes());
    }
    child.CloseConstructed();
    return buffer.f();
  }
  /// <summary>
  /// The first content byte of a BIT STRING counts the unused trailing bits, so it must be 0 to 7.
  /// The returned array keeps that byte.
  /// </summary>
  internal byte[] ReadBitString() {
    byte[] bytes = ReadBytes();
    if (length == 0 || bytes[0] > 7) {
      throw new ConnectionException(446, "Error decoding.");
    }
    return bytes;
  }
  internal int[] ReadOidAt(int index) {
    SeekElement(index);
    return ReadOid();
  }
  internal string ReadOidString() {
    return FormatOid(ReadOid());
  }
  /// <summary>
  /// Slot 0 is reserved, so the first subidentifier lands at index 1 and is later split into two
  /// arcs. Subidentifiers are base-128, with the high bit set on every byte but the last. Example:
  /// 2A 86 48 gives 42 and (6&lt;&lt;7)+72 = 840. Then 42/40 = 1 and 42%40 = 2, giving 1.2.840.
  /// Empty content yields the single arc 0.
  /// </summary>
  internal int[] ReadOid() {
    int count = 1;
    int[] parts = new int[255];
    ReadHeader();
    if (length == 0) {
      return new int[1];
    }
    int remaining = length;
    while (remaining > 0) {
      int value = 0;
      int current;
      do {
        current = ReadByte();
        // Stops once the value already uses its top seven bits, since another 7-bit shift would
        // overflow an int.
        if ((value & 4261412864L) != 0L) {
          throw new ConnectionException(446, "Error decoding: subidentifier too long.");
        }
        value = (value << 7) + (current & -129);
        remaining--;
      }
      while ((current & 128) != 0);
      if (count == 255) {
        throw new ConnectionException(446, "Error decoding: MaxObjID value (255) has been reached.");
      }
      parts[count++] = value;
    }
    int[] result = new int[count];
    ArrayCopier.F(parts, 0, result, 0, count);
    int first = result[1];
    result[0] = first / 40;
    result[1] = first % 40;
    return result;
  }
  internal string ReadOidStringAt(int index) {
    return FormatOid(ReadOidAt(index));
  }
  internal void ReadNull() {
    ReadHeader();
    if (length != 0) {
      throw new ConnectionException(446, "Error decoding: malformed NULL.");
    }
  }
  /// <summary>
  /// Tags whose low five bits are all set use the multi-byte tag form, which is rejected with 305.
  /// </summary>
  internal void ReadHeader() {
    tag = ReadByte();
    if ((tag & 31) == 31) {
      throw new ConnectionException(305, "Unsupported version.");
    }
    ReadLength();
  }
  /// <summary>
  /// Ignoring the constructed bit, a zero tag followed by a zero length byte marks end-of-contents.
  /// Short form uses the byte itself as the length. Long form 0x80|n reads n big-endian bytes, with
  /// n at most 4; for example, 82 01 2C gives 300. A bare 0x80 sets indefinite and leaves length
  /// unchanged.
  /// </summary>
  internal void ReadLength() {
    int first = ReadByte();
    endOfContents = (tag & -33) == 0 && (first & -33) == 0;
    if (endOfContents) return;
    if ((first & 128) > 0) {
      first = (byte)(first & -129);
      indefinite = first == 0;
      if (indefinite) return;
      if (first > 4) {
        throw new ConnectionException(446, "Error decoding.");
      }
      length = 0;
      for (int i = 0; i < first; i++) {
        length = length << 8 | ReadByte();
      }
    }
    else {
      indefinite = false;
      length = first;
    }
  }
  protected internal int PeekByte() {
    if (position < limit) {
      return data[position] & 255;
    }
    else throw new ConnectionException(447, "No more data.");
  }
  internal int GetPosition() {
    return position;
  }
  internal int ReadByte() {
    if (position < limit) {
      return data[position++] & 255;
    }
    else throw new ConnectionException(447, "No more data.");
  }
  /// <summary>
  /// Skips header and content element by element until index is reached. Seeking backwards restarts
  /// from offset 0, so ascending calls are the cheap pattern.
  /// </summary>
  internal void SeekElement(int index) {
    if (index < cachedIndex) {
      cachedIndex = cachedPosition = 0;
    }
    position = cachedPosition;
    while (cachedIndex < index) {
      ReadHeader();
      position += length;
      cachedIndex++;
    }
    cachedPosition = position;
  }
  /// <summary>
  /// Writer constructor. Only this one creates output, which every Write method and Encode append
  /// to.
  /// </summary>
  internal Asn1Writer() {
    output = new xv();
  }
  /// <summary>
  /// Takes each run of digits as one arc and treats all other characters as separators, so
  /// "1.2.840" and " 1 2 840" both give {1, 2, 840}.
  /// </summary>
  internal static int[] ParseOid(string oid) {
    int[] parts = new int[255];
    int count = 0;
    int start = 0;
    int end = 0;
    int total = oid.Length;
    while (end < total) {
      start = end;
      while (start < total && !char.IsDigit(oid[start])) {
        start++;
      }
      end = start;
      while (end < total && char.IsDigit(oid[end])) {
        end++;
      }
      if (start != end) {
        parts[count++] = (int)long.Parse(BufferHelper.G(oid, start, end));
      }
    }
    int[] result = new int[count];
    ArrayCopier.F(parts, 0, result, 0, count);
    return result;
  }
  internal void SetOuterTag(int elementTag) {
    outerTag = elementTag;
  }
  /// <summary>
  /// When the element carries an indefinite-length offset, it is shifted by the bytes already
  /// written so it stays relative to this writer's output.
  /// </summary>
  internal void WriteEncoded(EncodedElement element) {
    if (element.IndefiniteOffset > 0) {
      indefiniteOffset = element.IndefiniteOffset + (int)output.N();
    }
    try {
      output.oK(element.Bytes);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  internal void WriteRaw(byte[] bytes) {
    try {
      output.oK(bytes);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  internal void WriteOctetString(byte[] bytes) {
    WriteBytes(bytes, 4);
  }
  internal void WriteInteger(int value) {
    WriteInteger(value, 2);
  }
  internal void WriteNull() {
    WriteEmpty(5);
  }
  internal void WriteOid(string oid, int type) {
    WriteOid(ParseOid(oid), type);
  }
  internal void WriteOid(string oid) {
    WriteOid(ParseOid(oid), 6);
  }
  internal void SetSequence() {
    outerTag = 48;
  }
  /// <summary>
  /// Writes the shortest two's-complement form. While the top nine bits are all 0 or all 1, the
  /// leading byte is redundant, so it is dropped. Example: 128 shrinks to two bytes, 00 80, which
  /// keeps it positive, and 5 becomes the single byte 05.
  /// </summary>
  internal void WriteInteger(int value, int type) {
    uint mask = 4286578688u;
    int count = 4;
    while (((value & (long)mask) == 0L || (value & (long)mask) == (long)mask) && count > 1) {
      count--;
      value <<= 8;
    }
    try {
      WriteHeader(output, type, count);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
    for (; count > 0; count--) {
      output.oK((int)(byte)((uint)value >> 24));
      value <<= 8;
    }
  }
  internal void WriteBytes(byte[] bytes, int type) {
    if (bytes == null) {
      throw new ConnectionException(445, "Error encoding.");
    }
    try {
      WriteHeader(output, type, bytes.Length);
      output.oK(bytes);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  internal void WriteBigInteger(byte[] bytes) {
    WriteBigInteger(bytes, 2);
  }
  /// <summary>
  /// A leading 0 is added when the first byte has its high bit set, so the value is not read back
  /// as negative. A one-byte input is written unchanged.
  /// </summary>
  internal void WriteBigInteger(byte[] bytes, int type) {
    if (bytes == null) {
      throw new ConnectionException(445, "Error encoding.");
    }
    bool padded = bytes.Length > 1 && bytes[0] >= 128;
    try {
      WriteHeader(output, type, bytes.Length + (padded ? 1 : 0));
      if (padded) output.oK(0);
      output.oK(bytes);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  internal void WriteBitString(byte[] bytes, int type) {
    if (!(bytes != null && bytes.Length != 0 && bytes[0] <= 7)) {
      throw new ConnectionException(445, "Error encoding.");
    }
    WriteBytes(bytes, type);
  }
  internal void WriteEmpty(int type) {
    try {
      WriteHeader(output, type, 0);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  /// <summary>
  /// The first two arcs share one value, 40 * first + second, so 1.2 gives 42. Later arcs under 127
  /// take one byte. Larger arcs are split into 7-bit groups, most significant first, with the high
  /// bit set on every group but the last.
  /// </summary>
  private void WriteOid(int[] parts, int type) {
    int index = 0;
    xv encoded = new xv();
    if (parts.Length < 2) {
      encoded.oK(0);
      index++;
    }
    else {
      encoded.oK(40 * parts[0] + parts[1]);
      index += 2;
    }
    while (index < parts.Length) {
      uint value = (uint)parts[index++];
      if (value < 127u) {
        encoded.oK((long)value);
      }
      else {
        uint mask = 127u;
        int shift = 0;
        uint probe = 127u;
        int probeShift = 0;
        while (probe != 0u) {
          if ((value & probe) != 0u) {
            mask = probe;
            shift = probeShift;
          }
          probe <<= 7;
          probeShift += 7;
        }
        while (mask != 127u) {
          if (mask == 31457280u) {
            mask = 266338304u;
          }
          encoded.oK((long)((value & mask) >> shift | 128u));
          mask >>= 7;
          shift -= 7;
        }
        encoded.oK((long)(value & mask));
      }
    }
    byte[] bytes = encoded.u();
    try {
      WriteHeader(output, type, bytes.Length);
      output.oK(bytes);
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  /// <summary>
  /// Copies a finished child writer's output into this one. It is preceded by the child's outerTag
  /// and definite length when that tag is non-zero.
  /// </summary>
  internal void WriteNested(Asn1Writer nested) {
    try {
      if (nested.outerTag != 0) {
        WriteHeader(output, nested.outerTag, (int)nested.output.N());
      }
      output.oK(nested.output.u());
    }
    catch (System.IO.IOException ex) {
      throw new ConnectionException(ex);
    }
  }
  private static void WriteHeader(DataSource target, int type, int size) {
    target.oK(type);
    WriteLength(target, size);
  }
  private static void WriteIndefiniteHeader(DataSource target, int type) {
    target.oK(type);
    target.oK(128);
  }
  /// <summary>
  /// A size under 128 takes one byte. Otherwise 0x80 | count comes first, followed by count
  /// big-endian bytes; for example, 300 is written as 82 01 2C.
  /// </summary>
  private static void WriteLength(DataSource target, int size) {
    if (size < 128) {
      target.oK(size);
      return;
    }
    int count = 0;
    for (int i = 0; i < 4; i++) {
      if ((size >> (8 * i)) != 0) count = i + 1;
    }
    target.oK(count | 128);
    for (int i = count; i > 0; i--) {
      target.oK((long)(((uint)size >> (8 * i - 8)) & 255));
    }
  }
  internal void SetDefiniteLength(bool definite) {
    this.useDefiniteLength = definite;
  }
  internal byte[] ToArray() {
    EncodedElement element = Encode();
    return element.Bytes;
  }
  /// <summary>
  /// With an outerTag, the indefinite form is tag, 0x80, content, then 00 00. It is used when
  /// useDefiniteLength is false or a nested element left an offset; otherwise a definite length is
  /// written. Without an outerTag, the raw output and any pending offset pass through unchanged.
  /// </summary>
  internal EncodedElement Encode() {
    EncodedElement element = new EncodedElement();
    if (outerTag != 0) {
      xv header = new xv();
      try {
        if (indefiniteOffset > 0 || !this.useDefiniteLength) {
          WriteIndefiniteHeader(header, outerTag);
          element.IndefiniteOffset = indefiniteOffset + 2;
        }
        else {
          WriteHeader(header, outerTag, (int)output.N());
        }
        header.oK(output.u());
        if (element.IndefiniteOffset != 0) {
          header.oK(new byte[2]);
        }
        element.Bytes = header.u();
      }
      catch (System.IO.IOException ex) {
        throw new ConnectionException(ex);
      }
    }
    else {
      element.Bytes = output.u();
      element.IndefiniteOffset = indefiniteOffset;
    }
    return element;
  }
}
/// <summary>
/// Carries encoded bytes together with an offset that WriteEncoded and Encode pass between writers,
/// where 0 means no indefinite-length element is involved.
/// </summary>
internal sealed class EncodedElement {
  internal byte[] Bytes;
  internal int IndefiniteOffset = 0;
  public EncodedElement() { }
}
}

/*
 * Holds a numeric kind and a byte payload. The packet constructor takes a kind, then a length that
 * it passes to oU for the payload. Serialize passes kind, length and payload to ByteWriter in that
 * same order, and writes no bytes for a null payload.
 */
namespace SftpServer {

sealed class SecurityBuffer {
  public int Kind;
  public byte[] Payload = PlatformInfo.e;

  internal SecurityBuffer(SftpPacket packet) {
    this.Kind = packet.F();
    int length = packet.F();
    this.Payload = packet.oU(length);
  }

  public SecurityBuffer() {
    this.Kind = 0;
  }

  public SecurityBuffer(int kind, byte[] payload) {
    this.Kind = kind;
    this.Payload = payload;
  }

  public byte[] Serialize() {
    ByteWriter writer;
    int length;
    writer = new ByteWriter();
    writer.oE(this.Kind);
    length = ((this.Payload == null) ? 0 : this.Payload.Length);
    writer.oE(length);
    if (length > 0) {
      writer.oo(this.Payload);
    }
    return writer.T();
  }
}

}

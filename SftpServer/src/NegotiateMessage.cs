/*
 * Turns a negotiation record into bytes: Mode, the first buffer's length and bytes, Flags, then
 * the second and third buffers' lengths and bytes, all through one ByteWriter. A null or empty
 * buffer gives only a zero length, and its bytes are skipped.
 */
namespace SftpServer {

sealed class NegotiateMessage {
  public int Mode;
  public int Flags;
  public byte[] PrimaryBuffer;
  public byte[] SecondaryBuffer;
  public byte[] ThirdBuffer;

  public byte[] Serialize() {
    ByteWriter writer;
    int primaryLength;
    int secondaryLength;
    int thirdLength;
    writer = new ByteWriter();
    writer.oh(this.Mode);
    primaryLength = ((this.PrimaryBuffer == null) ? 0 : this.PrimaryBuffer.Length);
    writer.oh(primaryLength);
    if (primaryLength > 0) {
      writer.oo(this.PrimaryBuffer);
    }
    writer.oh(this.Flags);
    secondaryLength = ((this.SecondaryBuffer == null) ? 0 : this.SecondaryBuffer.Length);
    writer.oh(secondaryLength);
    if (secondaryLength > 0) {
      writer.oo(this.SecondaryBuffer);
    }
    thirdLength = ((this.ThirdBuffer == null) ? 0 : this.ThirdBuffer.Length);
    writer.oh(thirdLength);
    if (thirdLength > 0) {
      writer.oo(this.ThirdBuffer);
    }
    return writer.T();
  }
}

}

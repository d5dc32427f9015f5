/*
 * Holds one extension as a name, a byte payload and a critical flag. SetData stores what
 * BufferHelper.F returns for the given bytes. Clone makes a memberwise copy, so the clone shares
 * the data array until SetData replaces it.
 */
using System;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace SftpServer {
  internal sealed class ExtensionEntry : SettingsBase {
    private string name = "";
    private byte[] data = new byte[0];
    private bool critical = false;
    public ExtensionEntry(string entryName, byte[] entryData, bool isCritical) {
      name = entryName;
      data = entryData;
      critical = isCritical;
    }
    public string GetName() {
      return this.name;
    }
    public byte[] GetData() {
      return this.data;
    }
    public bool IsCritical() {
      return this.critical;
    }
    public void SetData(byte[] newData) {
      this.data = BufferHelper.F(newData);
    }
    public override Object Clone() {
      return this.MemberwiseClone();
    }
  }
}

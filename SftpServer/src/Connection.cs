/*
 * Wraps one accepted socket as a ProxyTcpClient and forwards every client callback (data, close,
 * disconnect, notice, message, event) to the parent ConnectionServer, tagged with the Target id
 * given at construction. It also keeps an Enabled flag and a byte backlog. When a SOCKS version is
 * set, the first incoming data chunk may be dropped.
 */
using System;
using System.Net.Sockets;
using SftpServer;
using nsoftware;
namespace SftpServer
{
#pragma warning disable 1591

  internal sealed class Connection : ProxyTcpClient, System.ICloneable
  {
    /* Fields */
    private ConnectionServer m_ParentSocket = null;
    /// <summary>
    /// Nonzero only between a connect change and the next data chunk; OnData reads it to decide
    /// whether to drop that chunk.
    /// </summary>
    private int m_SkipReply = 0;
    protected internal bool Enabled = false;
    protected internal string Target = null;
    private byte[] m_Buffer = BindPolicy.EmptyBuffer;

    /* Methods */
    internal Connection(ConnectionServer parent, System.Net.Sockets.Socket s, object objid, string id) : base(null, s, objid)
    {
      m_ParentSocket = parent;
      this.Target = id;
    }

    public override void SetEnabled(bool value)
    {
      Enabled = value;
    }

    public override bool IsEnabled()
    {
      return Enabled;
    }
    public void Dispatch(DataSource info)
    {
      this.ReceiveStream(info);
    }
    public string GetTarget()
    {
      return this.Target;
    }
    public byte[] GetBacklog()
    {
      return m_Buffer;
    }

    public void SetBuffer(byte[] value)
    {
      m_Buffer = value;
    }

    /// <summary>
    /// Stores whatever BufferHelper.Copy returns for the given slice of value as the new backlog.
    /// </summary>
    public void SetBufferSegment(byte[] value, int index, int length)
    {
      SetBuffer(BufferHelper.Copy(value, index, length));
    }

    public string GetDescription()
    {
      return this.GetLocalHost();
    }

    public override void OnConnectedChanged()
    {
      // Arms the check in OnData only when a SOCKS version is set; otherwise the first chunk is
      // forwarded as usual.
      m_SkipReply = IsSocksVersionSet() ? 16 : 0;
    }

    public override void RaiseCloseEvent(int tr, string info)
    {
      m_ParentSocket.HandleConnectionClosed(this.Target, tr, info);
    }

    public override void RaiseConnectedEvent()
    {
      m_ParentSocket.ShutdownConnection(this.Target);
    }

    public override void OnData(byte[] buffer, bool sP)
    {
      // A chunk whose first four bytes match this fixed pattern is dropped, but only while the
      // flag is set; both branches clear it, so only the first chunk after connecting is tested.
      if ((m_SkipReply > 0) && (buffer[0] == 20 && buffer[1] == 0 && buffer[2] == 0 &&
        buffer[3] == 12))
        m_SkipReply = 0;
      else {
        m_SkipReply = 0;
        m_ParentSocket.ReceiveData(this.Target, buffer, sP);
      }
    }

    public override void RaiseDisconnectEvent(int tr, string info)
    {
      m_ParentSocket.RemoveClosedConnection(this.Target, tr, info);
    }

    public override void OnNotice(int tr, string info)
    {
      m_ParentSocket.ReportError(this.Target, tr, info);
    }

    public override void OnMessage(byte[] buffer, string remotehost, string remoteip, string remoteport, bool[] forcedisconnect)
    {
      m_ParentSocket.SendPacket(this.Target, buffer, remotehost, remoteip, remoteport, forcedisconnect);
    }

    public override void RaiseEvent(string value)
    {
      m_ParentSocket.SendResponse(this.Target, value);
    }
    // methods required to add a clone method to Connection class
    public object Clone()
    {
      // Always throws, so ICloneable callers get ConnectionException 702 instead of a copy.
      throw new ConnectionException(702, "Clone is not supported by Connection.");
    }
  }
#pragma warning restore 1591
}

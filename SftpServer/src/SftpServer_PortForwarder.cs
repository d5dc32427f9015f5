/*
 * Accepts plain TCP connections through the ConnectionServer base and relays each one over its own
 * channel on a single SSH session held in sshClient. SessionEvents subclasses the SSH client and
 * routes its channel and authentication callbacks back to the matching PortForwarder methods,
 * keyed by channel.F(). Two hashtables map connection IDs to channel IDs and back; both entries
 * are added together when a connection is forwarded, and each close path removes its own side,
 * then loops on ML until the other side is gone. Most public accessors pass values to or from
 * sshClient, and events go to the owning component only when it is an aO.
 */
using System;

using System.Collections;

namespace SftpServer {
  internal sealed class PortForwarder : ConnectionServer {
    /// <summary>
    /// Set through SetFilter and, with forwardPort, passed as the target of every channel opened in
    /// RaiseClosed.
    /// </summary>
    private string forwardHost = "";
    private int forwardPort = 0;
    /// <summary>
    /// Maps connection ID to channel ID; channelConnections holds the reverse, and lookups on one
    /// side must find a partner on the other.
    /// </summary>
    private System.Collections.Hashtable connectionChannels = new System.Collections.Hashtable();
    private System.Collections.Hashtable channelConnections = new System.Collections.Hashtable();
    /// <summary>
    /// Written and read through the ShutdownChannelOutputOnEOF setting; when true, OnChannelEof
    /// closes any mapped channel that reports end of data.
    /// </summary>
    private bool shutdownOnEof = false;
    /// <summary>
    /// True while RaiseConnectionError waits for a channel to close; CloseAllConnections loops
    /// until it is false again.
    /// </summary>
    private bool closingChannel = false;
    private SessionEvents sshClient = null;
    /// <summary>
    /// Stays null unless the owner passed to the constructor is an aO, and every Fire call is
    /// skipped when it is null.
    /// </summary>
    private aO component = null;

    public PortForwarder(object owner, object lockObject) : base (owner, lockObject) {
      if (owner is aO){
        component = (aO) owner;
      }
      InitializeState();
    }

    /// <summary>
    /// Shared by the constructor and ResetState: it replaces both maps and the sshClient reference
    /// with new objects, so a reset starts with no channel mappings.
    /// </summary>
    private void InitializeState(){
      forwardHost = "";
      forwardPort = 0;
      connectionChannels = new System.Collections.Hashtable();
      channelConnections = new System.Collections.Hashtable();
      shutdownOnEof = false;
      closingChannel = false;

      sshClient = new SessionEvents(this, hm);
      // The bytes set here are sent to the channel after any incoming data marked endOfLine in
      // RaiseDataReceived.
      SetReceiveBytes(BindPolicy.hc);
    }

    /// <summary>
    /// Waiting on closingChannel first lets a channel close that is under way finish before the
    /// base closes connections and sshClient.ConnectCore is called.
    /// </summary>
    public override void CloseAllConnections() {
      while (closingChannel) ML();
      base.CloseAllConnections();
      sshClient.ConnectCore(false,false);
    }

    public void SetPassword(string value){
      sshClient.Q(value);
    }

    public string IsListeningState(){
      return ((SshSessionBase) sshClient).GetAuthPrompts();
    }

    public void SetTimeout2(int value){
      ((SshSessionBase) sshClient).O(value);
    }

    public int GetAuthPrompts(){
      return sshClient.GetTimeoutSeconds();
    }

    public void SetFilter(string value){
      forwardHost = value;
    }

    public string GetExclusiveAddress(){
      return forwardHost;
    }

    public void SetMaxConnections2(int value){
      forwardPort = value;
    }

    public int ListenLoop(){
      return forwardPort;
    }

    public void SetProxy(CertificateEntry2 value){
      sshClient.SetExpectedHostKey(value);
    }

    public CertificateEntry2 GetServiceName(){
      return sshClient.GetExpectedHostKey();
    }

    public void SetLogLevel(int value){
      sshClient.SetAuthMode(value);
    }

    public int GetLogLevel(){
      return sshClient.CloseSocket();
    }

    public void SetIdentity(CertificateEntry2 value){
      sshClient.Gh(value);
    }

    public CertificateEntry2 DisconnectAll(){
      return ((SshSessionBase) sshClient).GetUsername();
    }

    public void SetCommand(string value){
      sshClient.Y(value);
    }

    public string GetCommand(){
      return sshClient.IsOverwriteEnabled();
    }

    public void SetUserName(string value){
      sshClient.SetServiceName(value);
    }

    public string Stop(){
      return ((SshSessionBase) sshClient).GetServiceName();
    }

    public void SetHostKey(string value){
      sshClient.SetUsername(value);
    }

    public string GetExpectedHostKey(){
      return sshClient.GetUsername();
    }

    public void SetHostAlias(string value){
      sshClient.SetPassword(value);
    }

    public string GetDescription(){
      return sshClient.GetPassword();
    }

    public override ProxyOptions GetFirewallOptions()
    {
      return sshClient.GetFirewallOptions();
    }

    public override void SetFirewallOptions(ProxyOptions value)
    {
      sshClient.SetFirewallOptions(value);
    }

    /// <summary>
    /// Returns early when the base state already equals value, so repeated calls change nothing. On
    /// activation, sshClient.SetConnected(true) runs before base.SetActive, so an exception from it
    /// leaves the base inactive; on deactivation the SSH side is switched off first.
    /// </summary>
    public override void SetActive(bool value)
    {
      if (base.IsListeningState() == value) return;
      if (value) {
        if (!sshClient.IsConnected())
          sshClient.SetConnected(true);
      } else {
        sshClient.SetConnected(false);
      }
      base.SetActive(value);
    }

    public override void ResetState()
    {
      InitializeState();
      base.ResetState();
    }

    protected internal override string GetSetting(SettingReader hw)
    {
      // These named SSH settings are handled by sshClient alone and never reach the base.
      if (hw.I("AuthModeList") || hw.I("AcceptAnyServerCert") || hw.I("SSHAcceptAnyServerHostKey") || hw.I("SSHAcceptServerHostKeyFingerPrint") || hw.I("KerberosRealm") || hw.I("KerberosDelegation") || hw.I("KerberosSPN") || hw.I("KeyRenegotiationThreshold") || hw.I("SSHKeyExchangeAlgorithms") || hw.I("LogSSHPackets") || hw.I("ClientSSHVersionString") || hw.I("SignedSSHCert") || hw.I("SSHAcceptServerCAKey") || hw.I("SSHMacAlgorithms") || hw.I("SSHKeyRenegotiate") || hw.I("MaxPacketSize") || hw.I("MaxWindowSize") || hw.I("PreferredDHGroupBits") || hw.I("ConnectionTimeout")) {
        return sshClient.GetSetting(hw);
      }
      if (hw.I("ShutdownChannelOutputOnEOF")) {
        // When hw.I() is true the current value is returned as "True" or "False" by string
        // concatenation; otherwise hw.w() is stored and an empty string is returned.
        if (hw.I()) {
          return "" + shutdownOnEof;
        }
        shutdownOnEof = hw.w();
        return "";
      }
      return base.GetSetting(hw);
    }

    public byte[] ProtectData(byte[] data, string password)
    {
      return sshClient.H(data, password);
    }

    public string ProtectText(byte[] data, string password)
    {
      return sshClient.l(data, password);
    }

    public byte[] UnprotectData(byte[] data, string password, string description)
    {
      return sshClient.x(data, password, description);
    }

    public string EncodeBase64(byte[] data)
    {
      return sshClient.EncodeBase642(data);
    }

    public byte[] DecodeBase64(string data)
    {
      return sshClient.DecodeBase64(data);
    }

    /// <summary>
    /// Fires FireConnected for every status, but only a status of 0 opens a channel. If the SSH
    /// session cannot be brought up, the error is reported, the session is switched off and the TCP
    /// connection is closed, so one failure affects the shared session as well.
    /// </summary>
    protected internal override void RaiseClosed(string connectionId, int statusCode, string description) {
      ProxyTcpClient connection;
      RemoteEntry channel;
      bool z = this.component == null;
      if (!z) {
        this.component.FireConnected(connectionId, statusCode, description);
      }
      if (statusCode != 0) return;

      connection = GetConnection(connectionId);
      try {
        if (!sshClient.IsConnected()) {
          sshClient.SetConnected(true);
        }
      } catch (ConnectionException ex) {
        this.RaiseErrorEvent("", ex.k(), "Error connecting to SSH server: " + ConnectionException.Y(ex));
        sshClient.SetConnected(false);
        connection.ConnectCore(false, false);
        return;
      }
      try {
        if (!sshClient.IsConnected()) {
          sshClient.SetConnected(true);
        }
        // Both map entries are written before sshClient.I so that the catch block below can find
        // and remove them if opening the forward fails.
        channel = sshClient.dH();
        CollectionHelper.d(connectionChannels, connectionId, channel.F());
        CollectionHelper.d(channelConnections, channel.F(), connectionId);
        sshClient.I(channel, forwardHost, forwardPort, connection.GetRemoteHost(), connection.GetRemotePort());
      } catch (Exception ex) {
        OnNotice(1201, "Error forwarding connection: " + ConnectionException.Y(ex));
        // The guard covers a failure in dH or before the entries were added, when there is nothing
        // to remove.
        if (connectionChannels.ContainsKey(connectionId)) {
          channelConnections.Remove(connectionChannels[connectionId]);
          connectionChannels.Remove(connectionId);
        }
        connection.ConnectCore(false, false);
      }
    }

    protected internal override void OnAccepting(string host, int port, bool[] accept) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireConnectionRequest(host, port, accept);
      }

    }

    /// <summary>
    /// The component sees all incoming data, but it is forwarded only for connections that have a
    /// channel. A write failure raises an error event under the channel ID and leaves the TCP
    /// connection open.
    /// </summary>
    protected internal override void RaiseDataReceived(string connectionId, byte[] data, bool endOfLine) {
      string channelId;
      bool z = this.component == null;
      if (!z) {
        this.component.FireDataIn(connectionId, data, endOfLine);
      }
      if (!connectionChannels.ContainsKey(connectionId)) return;

      channelId = (string) CollectionHelper.k(connectionChannels, connectionId);
      try {
        sshClient.V(channelId, data);
        if (endOfLine) {
          sshClient.V(channelId, GetReceiveBytes());
        }
      } catch (Exception ex) {
        ConnectionException error = new ConnectionException(ex);
        this.RaiseErrorEvent(channelId, error.k(), "Error forwarding plaintext connection data: " + error.F());
      }
    }

    /// <summary>
    /// Removes the connection side first, asks sshClient to close the channel, then loops until
    /// OnChannelClosed removes the channel side. closingChannel is cleared even if Gp throws, and
    /// FireDisconnected fires whether or not the connection had a channel.
    /// </summary>
    protected internal override void RaiseConnectionError(string connectionId, int statusCode, string description) {
      string channelId;
      if (connectionChannels.ContainsKey(connectionId)) {
        channelId = (string) CollectionHelper.k(connectionChannels, connectionId);
        connectionChannels.Remove(connectionId);
        try {
          sshClient.Gp(channelId);
          closingChannel = true;
          while (channelConnections.ContainsKey(channelId)) ML();
        } catch (Exception ex) {
          OnNotice(1200, "Error closing channel: " + ConnectionException.Y(ex));
        }
        closingChannel = false;
      }
      bool z = this.component == null;
      if (!z) {
        this.component.FireDisconnected(connectionId, statusCode, description);
      }

    }

    protected internal override void RaiseErrorEvent(string connectionId, int errorCode, string description) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireError(connectionId, errorCode, description);
      }

    }

    /// <summary>
    /// The handlers from here to OnCustomAuth only pass SSH session events to the component and do
    /// nothing when it is null.
    /// </summary>
    public void OnSshStatus(string message) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireSSHStatus(message);
      }

    }

    public void OnServerAuthentication(byte[] hostKey, string fingerprint, string keyAlgorithm, string certSubject, string certIssuer, string status, bool[] accept) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireSSHServerAuthentication(hostKey, fingerprint, keyAlgorithm, certSubject, certIssuer, status, accept);
      }

    }

    public void OnKeyboardInteractive(string name, string instructions, string prompt, string[] response, bool echoResponse) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireSSHKeyboardInteractive(name, instructions, prompt, response, echoResponse);
      }

    }

    public void OnCustomAuth(string[] packet) {
      bool z = this.component == null;
      if (!z) {
        this.component.FireSSHCustomAuth(packet);
      }

    }

    /// <summary>
    /// Channel data for an unknown channel is dropped. Known data is reported as FireDataIn with
    /// endOfLine always false, then written to the TCP connection; if that write fails, notice 1202
    /// is raised and the connection is closed.
    /// </summary>
    public void OnChannelData(string channelId, byte[] data) {
      string connectionId;
      ProxyTcpClient connection;
      if (!channelConnections.ContainsKey(channelId)) return;

      connectionId = (string) CollectionHelper.k(channelConnections, channelId);
      bool z = this.component == null;
      if (!z) {
        this.component.FireDataIn(connectionId, data, false);
      }
      connection = GetConnection(connectionId);
      try {
        connection.Y(data, 1);
      } catch (Exception ex) {
        OnNotice(1202, "Error forwarding SSH channel data: " + ConnectionException.Y(ex));
        connection.ConnectCore(false, false);
      }
    }

    /// <summary>
    /// Mirror of RaiseConnectionError: removes the channel side, closes the TCP connection, then
    /// loops on ML until the connection side entry has been removed.
    /// </summary>
    public void OnChannelClosed(string channelId) {
      string connectionId;
      if (!channelConnections.ContainsKey(channelId)) return;

      connectionId = (string) CollectionHelper.k(channelConnections, channelId);
      channelConnections.Remove(channelId);
      GetConnection(connectionId).ConnectCore(false, true);
      while (connectionChannels.ContainsKey(connectionId)) ML();
    }

    public void OnChannelEof(string channelId) {
      if (channelConnections.ContainsKey(channelId) && shutdownOnEof) {
        sshClient.CloseChannel(sshClient.GetChannelById(channelId));
      }
    }
  }
  /// <summary>
  /// Created with a null owner for the base; each override forwards to the PortForwarder passed in,
  /// using channel.F() as the channel key.
  /// </summary>
  internal sealed class SessionEvents : SecureShellClient {

    internal static byte[] emptyBytes;
    private PortForwarder owner = null;

    internal SessionEvents(PortForwarder forwarder, Object lockObject) : base(null, lockObject) {
      owner = forwarder;
    }

    protected internal override void LogMessage(string message) {
      owner.OnSshStatus(message);
    }

    protected internal override void NotifyServerAuthentication(byte[] p0, string p1, string p2, string p3, string p4, string p5, bool[] p6) {
      owner.OnServerAuthentication(p0, p1, p2, p3, p4, p5, p6);
    }

    protected internal override void NotifyKeyboardInteractive(string p0, string p1, string p2, string[] p3, bool p4) {
      owner.OnKeyboardInteractive(p0, p1, p2, p3, p4);
    }

    /// <summary>
    /// The payload from packet.j() is treated as data arriving on the channel, not as a request.
    /// </summary>
    protected internal override void SendChannelRequest(RemoteEntry channel, SftpPacket packet) {
      owner.OnChannelData(channel.F(), packet.j());
    }

    protected internal override void NotifyChannelClosed(RemoteEntry channel) {
      owner.OnChannelClosed(channel.F());
    }

    protected internal override void NotifyChannelEof(RemoteEntry channel) {
      owner.OnChannelEof(channel.F());
    }

    protected internal override void NotifyCustomAuth(string[] packet) {
      owner.OnCustomAuth(packet);
    }
  }
}

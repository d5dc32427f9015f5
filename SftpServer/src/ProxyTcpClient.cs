/*
 * Opens a TCP connection to a target and delivers received data to callbacks, optionally going
 * through an HTTP, digest, NTLM/Negotiate, SOCKS4, SOCKS4a or SOCKS5 proxy and then a TLS
 * handshake. ConnectInternal and ConnectCore point the socket at the target or the proxy and move
 * connectionState from 0 (idle) to 1 (connecting). OnConnectComplete then sends the proxy request,
 * and ProcessSocksData passes each reply to the parser for the firewall type until
 * OnTunnelEstablished runs. StartTransport may run StartSsl, restores the receive settings changed
 * during negotiation and calls FinishConnectState, which sets state 2 or 0. Once connected, data
 * goes to a pending SendCommand reply, an output stream and OnData. Events run inline when base.p
 * is null or equals CollectionHelper.D(); otherwise they are queued on the dispatcher, and
 * WaitForEvents loops until dispatcher.P() or an error in hj.
 */
using System;
using System.Net.Sockets;

namespace SftpServer {
internal class ProxyTcpClient : ConnectionContext, IProxyClientEvents, IProxyEventHandler {
  /// <summary>
  /// SOCKS5 failure texts indexed directly by the reply byte; index 0 pairs with the success code
  /// and stays empty, and codes 9 and above fall outside the table.
  /// </summary>
  private static string[] socks5Errors;
  /// <summary>
  /// SOCKS4 failure texts indexed by the reply byte minus 90, so 91 maps to index 1 and 93 to index
  /// 3; any other code falls outside the table.
  /// </summary>
  private static string[] socks4Errors;
  /// <summary>
  /// Byte form of "*"; OnMessage accepts any server certificate when pinned certificate data equals
  /// these bytes.
  /// </summary>
  private static byte[] wildcardBytes;
  /// <summary>
  /// Mirrors the SingleLineMode setting. It is pushed to connection.SetSuspended at once while
  /// connected, or by RestoreReceiveSettings after negotiation.
  /// </summary>
  private bool singleLineMode;
  /// <summary>
  /// 0 idle, 1 connecting, 2 connected, 3 disconnecting. Endpoint and proxy setters accept changes
  /// only in 0 or 3, and IsConnecting and IsConnected test 1 and 2.
  /// </summary>
  private int connectionState = 0;
 
  /// <summary>
  /// Step within the current proxy exchange, with a meaning per protocol: for SOCKS5, 1 greeting
  /// reply, 2 auth reply, 3 request reply and 4 address tail; for the HTTP auth parsers, status
  /// line, headers, body, chunk size and final status.
  /// </summary>
  private int proxyState = 0;
 
  /// <summary>
  /// 1 when ConnectCore pumps until the state changes, 2 when it returns at once. Proxy errors
  /// reset connectionState to 0 only in mode 1.
  /// </summary>
  private int connectMode = 0;
 
  /// <summary>
  /// Wanted auto-receive flag. It reaches the connection immediately only while connected;
  /// otherwise StartTransport applies it after the connect finishes.
  /// </summary>
  private bool waitForData = true;
 
  /// <summary>
  /// Delimiter handed to connection.SetDelimiter. Proxy negotiation overrides it, and
  /// RestoreReceiveSettings puts it back.
  /// </summary>
  private byte[] receiveBytes = BindPolicy.hc;
 
  /// <summary>
  /// Max read size restored after negotiation, which temporarily uses reads of 2, 5 or 8 bytes or
  /// an address-sized read.
  /// </summary>
  private int receiveBufferSize = 2048;
 
  private int remotePort = 0;
 
  /// <summary>
  /// Target the caller asked for. With a firewall type set, the socket goes to the proxy instead
  /// and this host is named inside the proxy request.
  /// </summary>
  private string remoteHost = "";
 
  /// <summary>
  /// Written only by the SOCKS5 bind reply and ResetState. SetLocalPort bypasses it, but
  /// GetLocalPort prefers it while connected.
  /// </summary>
  protected internal int localPort = 0;
 
  protected internal string localHost = "";
 
  /// <summary>
  /// Set by SignalConnected, cleared by ClearRenegotiationFlag, and reported by
  /// IsRenegotiationFlag.
  /// </summary>
  protected internal bool extendedProtectionFlag = false;
 
  /// <summary>
  /// Address text built from a SOCKS5 reply in listener mode. null means the reply address is read
  /// and skipped, and the tunnel is reported established.
  /// </summary>
  private string socksBoundAddress = "";
 
  protected IConnectionCore connection = null;
 
  protected internal string domainName = "";
 
  /// <summary>
  /// Created on first use by CreateAuthToken and reused for every NTLM/Negotiate round of the
  /// exchange.
  /// </summary>
  private SspiAuthenticator authenticator = null;
 
  private bool noLmResponse = true;
 
  protected internal bool useSystemSspi = false;
 
  /// <summary>
  /// Passed to each new SspiAuthenticator. The constructor turns it on for Windows NT versions
  /// above 6.0.
  /// </summary>
  protected internal bool extendedProtection = false;
 
  protected internal int firewallRetries = 0;
 
  private string kerberosSpn = "";
 
  /// <summary>
  /// Proxy settings. A FirewallType value of 0 (firewallOptions.j()) means connect directly; the
  /// FirewallHost and FirewallPort values replace the target for the socket.
  /// </summary>
  protected internal ProxyOptions firewallOptions = new ProxyOptions();
 
  /// <summary>
  /// Extra bytes written after each CONNECT request; for the basic HTTP path they go before the
  /// final BindPolicy.v.
  /// </summary>
  private byte[] proxyHeader = BindPolicy.hc;
 
  /// <summary>
  /// Suspension and delimiter saved by OnConnectComplete before negotiation; the digest path
  /// restores both once its tunnel is up.
  /// </summary>
  private bool savedSuspended = false;
 
  private byte[] savedDelimiter = BindPolicy.hc;
 
  private DigestAuthenticator digestAuthenticator = new DigestAuthenticator();
 
  /// <summary>
  /// Gathers the current line or command reply until it is parsed or returned; each proxy parser
  /// resets it after consuming a line.
  /// </summary>
  private ReceiveBuffer2 lineBuffer = new ReceiveBuffer2();
 
  /// <summary>
  /// Holds the HTTP status line fragments, or for NTLM/Negotiate the challenge taken from
  /// Proxy-Authenticate, which is fed to CreateAuthToken.
  /// </summary>
  private ReceiveBuffer2 proxyResponse = new ReceiveBuffer2();
 
  /// <summary>
  /// Body accounting while skipping a 401/407 body. contentLength is the declared length or the
  /// current chunk size, and bytesRead is what has been consumed so far.
  /// </summary>
  private int contentLength = 0;
 
  private int bytesRead = 0;
 
  private bool chunked = false;
 
  /// <summary>
  /// null while waiting for the basic HTTP proxy's status line; afterwards it holds that line
  /// without its trailing CR.
  /// </summary>
  private byte[] statusLine = BindPolicy.hc;
 
  /// <summary>
  /// When true, SOCKS5 sends BIND instead of CONNECT. The two replies then fill localHost/localPort
  /// and, after that, remoteHost/remotePort.
  /// </summary>
  private bool firewallListener = false;
 
  private EventDispatcher dispatcher = null;
 
  private bool fireStatusFromMainThread = false;
 
  /// <summary>
  /// Receives incoming data that arrives while no command reply is pending (responseText non-null).
  /// </summary>
  private DataSource outputStream = null;
 
  protected internal bool closeAfterTransfer = true;
 
  private bool pauseOnLineMode = true;
 
  /// <summary>
  /// Selects whether GetAvailableBytes reports streamedBytes. ReceiveStream and SendBytesCore both
  /// clear it.
  /// </summary>
  private bool streamSending = false;
 
  private bool commandComplete = false;
 
  private int streamedBytes = 0;
 
  /// <summary>
  /// When positive, ConnectCore uses it in place of kw for the duration of a waiting connect.
  /// </summary>
  private int connectionTimeout = 0;
 
  internal int sslSecurityFlags=40;
 
  internal int sslSecurityFlagsValue=0;
 
  internal int certChainFlags=0;
 
  /// <summary>
  /// True while StartSsl runs; ConnectCore keeps pumping while it is set, even after the state has
  /// changed.
  /// </summary>
  private bool negotiating=false;
 
  /// <summary>
  /// Last distinct TLS session object; it is disposed when a different session replaces it and in
  /// Dispose2.
  /// </summary>
  private Object previousSession = null;
  public String sslCipherSuites="*";
 
  public int sslEnabledProtocols=4032;
 
  public int sslReceiveSize=1024;
 
  private CertificateEntry2 receivedCertificate = null;
 
  private EntryCache entryCache=null;
 
  /// <summary>
  /// Session offered to the next handshake for reuse. StartSsl drops it when its type doesn't match
  /// the handshake class being built.
  /// </summary>
  private Object sslSession = null;
 
  /// <summary>
  /// Default list for the internal handshake; writes through GetSetting are checked by
  /// ValidateSignatureAlgorithms.
  /// </summary>
  private string signatureAlgorithms="sha1-rsa,sha1-dsa,sha224-rsa,sha224-dsa,sha256-rsa,sha256-dsa,sha384-rsa,sha384-dsa,sha512-rsa,sha512-dsa";
 
  private string alpnExtension="";
 
  /// <summary>
  /// Cleared on each connect and filled from the handshake only by a timed StartSsl.
  /// </summary>
  private string negotiatedCipher="";
  private bool allowWeakDhKeys = false;
  public String sslProviderName="*";
  /// <summary>
  /// Pinned server certificate read by OnMessage: a received certificate with the same data, or
  /// pinned data equal to "*", is accepted.
  /// </summary>
  private CertificateEntry2 expectedServerCertificate=null;

  /// <summary>
  /// Second certificate checked the same way in OnMessage when the first check has not accepted.
  /// </summary>
  protected internal CertificateEntry2 chainCertificate=null;

  protected internal CertificateEntry2 clientCertificate=null;

  /// <summary>
  /// 3 means the TLS handshake finished. StartTransport uses 1 and 2 to stage the deferred start
  /// mode, and 0 means no handshake is in progress.
  /// </summary>
  protected internal int handshakeState=0;
  /// <summary>
  /// Copied to effectiveSocksVersion on each connect, with 0 treated as 1. 3 skips TLS, 1 starts
  /// TLS right after the tunnel, and 2 stages it through handshakeState.
  /// </summary>
  private int sslStartMode=3;
 
  protected internal int effectiveSocksVersion=3;
 
  private bool clientMode=true;
 
  private bool useDefaultCredentials=false;
 
  private bool reuseSslSession=false;
 
  /// <summary>
  /// One cert-chain flag per provider: sspi for SslClientHandshake, internal for
  /// SslServerHandshake. U() picks which one is read or written.
  /// </summary>
  private bool sspiIncludeCertChain=false;
 
  private bool internalIncludeCertChain=true;
 
  private bool acceptAnyCert=false;
 
  private bool allowRenegotiation=true;
 
  /// <summary>
  /// Receives RaiseEvent and certificate decisions when the sink implements IProxyEventHandler.
  /// </summary>
  private IProxyEventHandler proxyHandler=null;

  /// <summary>
  /// null while SendCommandWithArg waits; ProcessSocksData sets it when the reply is complete,
  /// which ends the wait.
  /// </summary>
  protected internal string responseText="";

  /// <summary>
  /// When set, the reply bytes are decoded with this encoding instead of lineBuffer.G().
  /// </summary>
  private String responseEncoding =null;

  private IConnectionCallbacks callbacks =null;

  /// <summary>
  /// Passed to the ProxySettings calls during auto-detection and exposed as RaiseProxyReadErrors.
  /// </summary>
  protected internal bool firewallBypass=true;
 
  private bool useNtlmV2 = false;
 
  /// <summary>
  /// Byte count that completes a command reply even without a line end; 0 means only a complete
  /// line does.
  /// </summary>
  private int responseLength=0;
 
  /// <summary>
  /// When positive, incoming data is re-cut into pieces of exactly this size before OnData.
  /// </summary>
  private int writeChunkSize=0;
 
  private ReceiveBuffer2 chunkBuffer=new ReceiveBuffer2();
  /// <summary>
  /// Keeps SetWriteChunkSize from starting a second DeliverInChunks pass while one is already
  /// delivering, for example from inside an OnData handler.
  /// </summary>
  private bool deliveringChunks=false;
  /// <summary>
  /// Encoding used to render the HTTP status line in firewall error messages.
  /// </summary>
  private string errorEncoding="UTF-8";
  /// <summary>
  /// Semicolon-separated list passed to SslServerHandshake.T by StartSsl.
  /// </summary>
  private string caCertFilePaths = "/etc/ssl/ca-bundle.pem;/etc/pki/tls/certs/ca-bundle.crt;/etc/ssl/certs/ca-certificates.crt;/etc/pki/tls/cacert.pem";
  static ProxyTcpClient() {
    string[] messages = new string[9];
    messages[0] = "";
    messages[1] = "General SOCKS server failure.";
    messages[2] = "Connection not allowed by ruleset.";
    messages[3] = "Network unreachable.";
    messages[4] = "Host unreachable.";
    messages[5] = "Connection refused.";
    messages[6] = "TTL expired.";
    messages[7] = "Command not supported.";
    messages[8] = "Address type not supported.";
    ProxyTcpClient.socks5Errors = messages;
    messages = new string[4];
    messages[0] = "";
    messages[1] = "Request rejected or failed.";
    messages[2] = "Request rejected because SOCKS server cannot connect to identd on the client.";
    messages[3] = "Request rejected because the client program and identd report different user-ids.";
    ProxyTcpClient.socks4Errors = messages;
    ProxyTcpClient.wildcardBytes = BufferHelper.HX("*");
  }
  /// <summary>
  /// Form without a socket: remote host and port stay empty until Connect sets them.
  /// </summary>
  public ProxyTcpClient(object owner, Object context):this(owner, (Socket)null, context) {
  }
  /// <summary>
  /// The sink is registered before the connection is built. A supplied socket pre-fills remoteHost
  /// and remotePort through CollectionHelper.F and V.
  /// </summary>
  public ProxyTcpClient(object owner, Socket socket, Object context):base(context) {
    SetEventSink(owner);
    this.sslStartMode = 3;
    this.dispatcher = new EventDispatcher(this);
    this.connection = new SocketConnection(this, socket, context);
    bool skip = socket == null;
    if (!skip) {
      this.remoteHost = CollectionHelper.F(socket);
      this.remotePort = CollectionHelper.V(socket);
    }
    // Extended protection is turned on only on Win32NT with a version above 6.0. For example, 6.1
    // and 10.0 qualify; 6.0 and 5.1 do not.
    skip = (global::System.Environment.OSVersion.Platform != global::System.PlatformID.Win32NT || (!(global::System.Environment.OSVersion.Version.Major > 6) && !((global::System.Environment.OSVersion.Version.Major == 6) && (global::System.Environment.OSVersion.Version.Minor > 0))));
    if (!skip) {
      this.extendedProtection = true;
    }
  }

 
  /// <summary>
  /// Restores the fields to their initializer values for reuse and also zeroes base.E and base.R.
  /// The connection, dispatcher, deliveringChunks, callbacks and proxyHandler are kept.
  /// </summary>
  public virtual void ResetState() {
    this.connectionState = 0;
    this.proxyState = 0;
    this.connectMode = 0;
    this.waitForData = true;
    this.receiveBytes = BindPolicy.hc;
    this.receiveBufferSize = 2048;
    this.singleLineMode= false;
    this.remotePort = 0;
    this.remoteHost = "";
    localPort = 0;
    localHost = "";
    extendedProtectionFlag = false;
    socksBoundAddress = "";
    domainName = "";
    authenticator = null;
    noLmResponse = true;
    useSystemSspi = false;
    extendedProtection = false;
    firewallRetries = 0;
    kerberosSpn = "";
    firewallOptions = new ProxyOptions();
    proxyHeader = BindPolicy.hc;
    savedSuspended = false;
    savedDelimiter = BindPolicy.hc;
    digestAuthenticator = new DigestAuthenticator();
    lineBuffer = new ReceiveBuffer2();
    proxyResponse = new ReceiveBuffer2();
    contentLength = 0;
    bytesRead = 0;
    chunked = false;
    statusLine = BindPolicy.hc;
    firewallListener = false;
    fireStatusFromMainThread = false;
    outputStream = null;
    closeAfterTransfer = true;
    pauseOnLineMode = true;
    streamSending = false;
    commandComplete = false;
    streamedBytes= 0;
    connectionTimeout = 0;
    base.E = 0;
    base.R=0;
    sslSecurityFlags=40;
    sslSecurityFlagsValue=0;
    certChainFlags=0;
    negotiating=false;
    previousSession=null;
    sslCipherSuites="*";
    sslEnabledProtocols=4032;
    sslReceiveSize=1024;
    receivedCertificate=null;
    entryCache=null;
    sslSession=null;
    signatureAlgorithms="sha1-rsa,sha1-dsa,sha224-rsa,sha224-dsa,sha256-rsa,sha256-dsa," +
    "sha384-rsa,sha384-dsa,sha512-rsa,sha512-dsa";
    alpnExtension="";
    negotiatedCipher="";
    allowWeakDhKeys = false;
    sslProviderName="*";
    expectedServerCertificate=null;
    chainCertificate=null;
    clientCertificate=null;
    handshakeState=0;
    sslStartMode=3;
    effectiveSocksVersion=3;
    clientMode =true;
    useDefaultCredentials=false;
    reuseSslSession=false;
    sspiIncludeCertChain=false;
    internalIncludeCertChain=true;
    acceptAnyCert=false;
    allowRenegotiation=true;
    responseText="";
    responseEncoding =null;
    firewallBypass=true;
    useNtlmV2 = false;
    responseLength =0;
    writeChunkSize=0;
    chunkBuffer=new ReceiveBuffer2();
    errorEncoding="UTF-8";
    caCertFilePaths = "/etc/ssl/ca-bundle.pem;/etc/pki/tls/certs/ca-bundle.crt;/etc/ssl/certs/ca-certificates.crt;/etc/pki/tls/cacert.pem";
  }
 
  /// <summary>
  /// Applies u to this object and, when the connection is also a BindPolicy, to the connection.
  /// </summary>
  public void CloseConnection(object target) {
    this.u(target);
    if((connection!=null && connection is BindPolicy)) ((BindPolicy)connection).u(target);
  }
 
  /// <summary>
  /// A sink may implement either callback interface or both. An interface it lacks leaves the
  /// previously registered handler in place rather than clearing it.
  /// </summary>
  public virtual void SetEventSink(object sink) {
    bool skip = !(sink is IConnectionCallbacks);
    if(!skip) {
      callbacks=((IConnectionCallbacks)sink);
    }
    skip=!(sink is IProxyEventHandler);
    if(!skip) {
      proxyHandler=(IProxyEventHandler)sink;
    }
  }
 
  public virtual void ClearEventSink() {
    callbacks =null;
    proxyHandler=null;
  }
 
  /// <summary>
  /// When disposing and j is not set, first attempts an orderly disconnect and ignores any failure.
  /// It then disposes the connection and the last TLS session before calling the base.
  /// </summary>
  public override void Dispose2(bool disposing) {
    bool skip = !disposing || ((BindPolicy)this).j;
    if(!skip) {
      try {
        this.ConnectCore(false, false);
      } catch(global::System.Exception) {
      }
    }
    skip=!(connection !=null && connection is global::System.IDisposable);
    if(!skip) {
      ((global::System.IDisposable)connection).Dispose();
    }
    skip=!(previousSession is global::System.IDisposable);
    if(!skip) {
      ((global::System.IDisposable)previousSession).Dispose();
    }
    base.Dispose2(disposing);
  }
 
  public void SetPauseOnLineMode(bool pause) {
    this.pauseOnLineMode = pause;
  }
 
  /// <summary>
  /// Looks up a setting by name. Inside a matched branch, setting.I() true returns the current
  /// value as text; otherwise the new value is read from setting and applied, and "" is returned.
  /// Names that match no branch are passed to base.GetSetting.
  /// </summary>
  protected internal override string GetSetting(SettingReader setting) {
    if(setting.I("Domain")) {
      if(setting.I()) {
        return domainName;
      }
      this.domainName = setting.r();
    }
    else if(setting.I("LocalHost")) {
      if(setting.I()) {
        return GetLocalHost();
      }
      this.SetLocalHost(setting.C());
    }
    else if(setting.I("LocalPort")) {
      if(setting.I()) {
        return ""+GetLocalPort();
      }
      this.SetLocalPort(setting.H());
    }
    else if(setting.I("FirewallData")) {
      if(setting.I()) {
        return BufferHelper.Hb(GetProxyHeader());
      }
      this.SetProxyHeaderBytes(BufferHelper.HX(setting.r()));
    }
    else if(setting.I("FirewallListener")) {
      if(setting.I()) {
        return ""+Stop();
      }
      this.SetFirewallListener(setting.w());
    }
    else if(setting.I("SingleLineMode")) {
      if(setting.I()) {
        return ""+GetBacklog();
      }
      this.SetNtlmFlag(setting.w());
    }
    else if(setting.I("TcpNoDelay")) {
      if(setting.I()) {
        return ""+GetTcpNoDelay();
      }
      this.SetTcpNoDelay(setting.w());
    }
    else if(setting.I("InBufferSize")) {
      if(setting.I()) {
        return ""+GetInBufferSize();
      }
      this.SetInBufferSize(setting.H());
    }
    else if(setting.I("OutBufferSize")) {
      if(setting.I()) {
        return ""+GetOutBufferSize();
      }
      this.SetOutBufferSize(setting.H());
    }
    else if(setting.I("MaxLineLength")) {
      if(setting.I()) {
        return ""+GetReceiveBufferSize();
      }
      this.SetReceiveBufferSize(setting.H());
    }
    else if(setting.I("UseHTTPPolicyFileMethod")) {
      if(setting.I()) {
        return ""+IsFirewallSetting();
      }
      this.SetFirewallSetting(setting.w());
    }
    else if(setting.I("hf13FireConnectionStatusFromMainThread")) {
      if(setting.I()) {
        return ""+fireStatusFromMainThread;
      }
      fireStatusFromMainThread = setting.w();
    }
    else if(setting.I("HF12FireFromMasterThread")) {
      if(setting.I()) {
        return ""+base.GetServerBanner();
      }
      base.r(setting.w());
    }
    else if(setting.I("UseIPv6")) {
      if(setting.I()) {
        return "" + GetUsername();
      }
      if(setting.C().Trim().Equals("" + 2)) {
        this.SetIPVersion(setting.H());
      }
      else {
        this.SetUseIPv6(setting.w());
      }
    }
    else if(setting.I("MaxTransferRate")) {
      if(setting.I()) {
        return ""+GetTransferRate();
      }
      this.SetTransferRate(setting.V());
    }
    else if(setting.I("RaiseProxyReadErrors")) {
      if(setting.I()) {
        return ""+firewallBypass;
      }
      firewallBypass=setting.w();
    }
    else if(setting.I("RecvBufferSize")) {
      if(connection is SocketConnection) {
        SocketConnection socketConnection = (SocketConnection)connection;
        if(setting.I()) {
          return ""+socketConnection.GetReceivedBytesAvailable();
        }
        socketConnection.SetRecvBufferSize(setting.H());
      }
    }
    else if(setting.I("IgnoreResetErrors")) {
      if(setting.I()) {
        return ""+connection.IsReadingAllowed();
      }
      connection.SetReadingAllowed(setting.w());
    }
    else if(setting.I("MustUseThreadPool")) {
      if(setting.I()) {
        return ""+connection.GetKeepAlive();
      }
      connection.SetKeepAlive(setting.w());
    }
    else if(setting.I("Blocking")) {
      if(setting.I()) {
        return ""+connection.GetBlocking();
      }
      connection.SetBlocking(setting.w());
    }
    else if(setting.I("ForceDisconnectOnSSLExpiredContext")) {
      if(setting.I()) {
        return ""+GetExpectedHostKey();
      }
      SetSslClientMode(setting.w());
    }
    else if(setting.I("CertChainFlags")) {
      if(setting.I()) {
        return ""+certChainFlags;
      }
      certChainFlags = setting.H();
    }
    else if(setting.I("GracefullyShutDownSSL")) {
      if(setting.I()) {
        return ""+connection.KeepsAttached();
      }
      connection.SetKeepAttached(setting.w());
    }
    else if(setting.I("SSLAlgorithmList")) {
      if(setting.I()) {
        return GetSslCipherSuites();
      }
      this.SetSslCipherSuites(setting.r());
    }
    else if(setting.I("SSLSecurityFlags")) {
      if(setting.I()) {
        return ""+GetSslSecurityFlagsValue();
      }
      SetSslSecurityFlagsValue(setting.H());
    }
    else if(setting.I("CurrentNTLMUser") && setting.I()) {
      return (authenticator!=null)?authenticator.a():"";
    }
    else if(setting.I("TLS12SignatureAlgorithms")) {
      if(setting.I()) {
        return signatureAlgorithms;
      }
      // Validated before storing, so an invalid list throws 202 and keeps the old value.
      signatureAlgorithms = this.ValidateSignatureAlgorithms(setting.C());
    }
    else if(setting.I("ALPNExtension")) {
      if(setting.I()) {
        return alpnExtension;
      }
      alpnExtension=setting.C();
    }
    else if(setting.I("AllowWeakDHKeys")) {
      if(setting.I()) {
        return "" + allowWeakDhKeys;
      }
      allowWeakDhKeys = setting.w();
    }
    else if(setting.I("SSLIncludeCertChain")) {
      if(setting.I()) {
        return "" + DisconnectAll();
      }
      this.SetIncludeCertChain(setting.w());
    }
    else if(setting.I("SSLEnabledCipherSuites")) {
      if(setting.I()) {
        return GetSslCipherSuites();
      }
      this.SetSslCipherSuites(setting.r());
    }
    else if(setting.I("ReuseSSLSession")) {
      if(setting.I()) {
        return ""+this.GetServerBanner();
      }
      this.SetReuseSslSession(setting.w());
    }
    else if(setting.I("SSLProvider")) {
      if(setting.I()) {
        return ""+GetSslProvider();
      }
      this.SetSslProvider(setting.C());
    }
    else if(setting.I("SSLCipherStrength")) {
      if(setting.I()) {
        return ""+GetSslSecurityFlags();
      }
      SetSslSecurityFlags(setting.H());
    }
    else if(setting.I("SSLEnabledProtocols")) {
      if(setting.I()) {
        return ""+GetSslEnabledProtocols();
      }
      SetSslEnabledProtocols(setting.H());
    }
    else if(setting.I("SSLClientMode")) {
      if(setting.I()) {
        return ""+IsSslClientMode();
      }
      this.SetClientMode(setting.w());
    }
    else if(setting.I("UseDefaultCredentials")) {
      if(setting.I()) {
        return ""+this.UseDefaultCredentials();
      }
      this.SetUseDefaultCredentials(setting.w());
    }
    else if(setting.I("AcceptAnyServerCert")) {
      if(setting.I()) {
        return ""+AcceptAnyCert();
      }
      this.SetAcceptAnyCert(setting.w());
    }
    else if(setting.I("SSLEnableRenegotiation")) {
      if(setting.I()) {
        return ""+IsSslRenegotiation();
      }
      this.SetSslRenegotiation(setting.w());
    }
    else if(setting.I("ExtendedProtection")) {
      if(setting.I()) {
        return ""+extendedProtection;
      }
      extendedProtection = setting.w();
    }
    else if(setting.I("FirewallAutoDetect")) {
      // Each firewall setting recreates firewallOptions when SetFirewallOptions(null) has left it
      // null, so none of these branches dereferences null.
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return ""+firewallOptions.a();
      }
      firewallOptions.G(setting.w());
    }
    else if(setting.I("FirewallType")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return ""+firewallOptions.j();
      }
      firewallOptions.I(setting.H());
    }
    else if(setting.I("FirewallHost")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return firewallOptions.H();
      }
      firewallOptions.e(setting.C());
    }
    else if(setting.I("FirewallPort")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return ""+firewallOptions.r();
      }
      firewallOptions.C(setting.H());
    }
    else if(setting.I("FirewallUser")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return firewallOptions.W();
      }
      firewallOptions.H(setting.C());
    }
    else if(setting.I("FirewallPassword")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return firewallOptions.x();
      }
      firewallOptions.j(setting.C());
    }
    else if(setting.I("FirewallAuthorization")) {
      if(firewallOptions==null) {
        firewallOptions = new ProxyOptions();
      }
      if(setting.I()) {
        return firewallOptions.e();
      }
      firewallOptions.r(setting.C());
    }
    else if(setting.I("CloseStreamAfterTransfer")) {
      if(setting.I()) {
        return ""+closeAfterTransfer;
      }
      closeAfterTransfer = setting.w();
    }
    else if(setting.I("UseSystemSSPI")) {
      if(setting.I()) {
        return ""+this.useSystemSspi;
      }
      this.useSystemSspi = setting.w();
    }
    else if(setting.I("KerberosSPN")) {
      if(setting.I()) {
        return (kerberosSpn);
      }
      kerberosSpn = setting.C();
    }
    else if(setting.I("TCPKeepAlive")) {
      if(setting.I()) {
        return ""+GetTcpKeepAlive();
      }
      this.SetTcpKeepAlive(setting.w());
    }
    else if(setting.I("KeepAliveTime")) {
      if(setting.I()) {
        return ""+GetKeepAliveTime();
      }
      this.SetKeepAliveTime(setting.H());
    }
    else if(setting.I("KeepAliveInterval")) {
      if(setting.I()) {
        return ""+GetKeepAliveInterval();
      }
      this.SetKeepAliveInterval(setting.H());
    }
    else if(setting.I("LingerTime")) {
      if(setting.I()) {
        return ""+GetLingerTime();
      }
      this.SetLingerTime(setting.H());
    }
    else if(setting.I("Linger")) {
      if(setting.I()) {
        return ""+GetLinger();
      }
      SetLinger(setting.w());
    }
    else if(setting.I("NoLMResponseNTLMv1")) {
      if(setting.I()) {
        return ""+noLmResponse;
      }
      noLmResponse = setting.w();
    }
    else if(setting.I("UseNTLMV2")) {
      if(setting.I()) {
        return ""+this.GetServiceName();
      }
      this.SetConnected(setting.w());
    }
    else if(((setting.I("KerberosLog"))||(setting.I("NegotiateLog"))) && (setting.I())) {
      if(authenticator != null) return authenticator.x();
    }
    else if(setting.I("HTTPErrorEncoding")) {
      if(setting.I()) {
        return "" + errorEncoding;
      }
      errorEncoding = setting.C();
    }
    else if(setting.I("ConnectionTimeout")) {
      if(setting.I()) {
        return ""+connectionTimeout;
      }
      connectionTimeout = setting.H();
    }
    else if(setting.I("CACertFilePaths")) {
      if(setting.I()) {
        return (caCertFilePaths);
      }
      caCertFilePaths = setting.r();
    }
    else {
      return base.GetSetting(setting);
    }
    return "";
  }

  internal  void SetBlocking(bool blocking) {
    this.connection.SetBlocking(blocking);
  }
 
  internal bool GetAuthPrompts() {
    return this.connection.GetBlocking();
  }
 
  internal bool GetExpectedHostKey() {
    return this.connection.Rh();
  }
 
  internal void SetSslClientMode(bool value) {
    this.connection.SetLogging(value);
  }
 
  public void SetConnected(bool value) {
    useNtlmV2 = value;
  }
 
  public bool GetServiceName() {
    return useNtlmV2;
  }
 
  public void SetUseIPv6(bool value) {
    this.connection.SetUseIPv6(value);
  }
 
  public bool GetUsername() {
    return this.connection.GetUseIPv6();
  }
 
  public int GetPassword() {
    return this.connection.GetIPVersion();
  }
 
  public void SetIPVersion(int version) {
    this.connection.SetIPVersion(version);
  }
 
  /// <summary>
  /// Disconnects through base.DisconnectAll and, when base.p is null, also calls dispatcher.Q()
  /// here.
  /// </summary>
  internal void CloseSocket() {
    base.DisconnectAll();
    if(base.p==null) {
      dispatcher.Q();
    }
  }

  /// <summary>
  /// After the base timeout work, closes a connected client whose deadline has passed. For example,
  /// R=1000, E=5, A=1000 and t()=7000 give 1000+5000-7000=-1000, so ConnectCore(false,false) runs;
  /// E or R of 0 disables the check.
  /// </summary>
  internal override void ProcessTimeout(int timeout) {
    try {
      base.ProcessTimeout(timeout);
      bool skip = !((base.E>0)&&(base.R>0)) || !this.IsConnected();
      if(!skip) {
        long remaining = base.R+base.E*base.A-ArrayCopier.t();
        skip=(remaining>0);
        if(!skip) {
          ConnectCore(false, false);
        }
      }
    }
    finally {
      // Only when CollectionHelper.D() is base.p: receive processing runs under the lock, then the
      // dispatcher and L() are run.
      bool skip=!((object)CollectionHelper.D()==(object)base.p);
      if(!skip) {
        lock(this.hm) { this.connection.ProcessReceive();}
        this.dispatcher.Q();
        L();
      }
    }
  }
 
  public bool GetDescription() {
    return this.closeAfterTransfer;
  }
 
  public void SetCloseAfterTransfer(bool value) {
    this.closeAfterTransfer = value;
  }
 
  public bool GetBacklog() {
    return singleLineMode;
  }
 
  /// <summary>
  /// Enabling line mode with pauseOnLineMode also stops auto-receive. The suspension reaches the
  /// connection now only when connected; otherwise RestoreReceiveSettings applies it.
  /// </summary>
  public void SetNtlmFlag(bool value) {
    lock(this.hm) {
      singleLineMode = value;
      bool skip=(!value || !this.pauseOnLineMode);
      if(!skip) {
        this.SetWaitForData(false);
      }
      bool connected=(this.connectionState==2);
      skip=!connected;
      if(!skip) {
        this.connection.SetSuspended(value);
      }
    }
  }
 
  /// <summary>
  /// Allowed only while idle or disconnecting (state 0 or 3), since SendSocks5Request reads the
  /// flag during negotiation.
  /// </summary>
  public void SetFirewallListener(bool value) {
    lock(this.hm) {
      if((connectionState==0)||(connectionState==3)) {
        firewallListener = value;
      }
      else throw new ConnectionException(211, "Action impossible in control's present state.");
    }
  }
 
  public bool Stop() {
    return firewallListener;
  }
 
  public string GetPromptText() {
    return this.kerberosSpn;
  }
  /// <summary>
  /// Reads the cert-chain flag of whichever provider U() selects, the same choice StartSsl makes
  /// when building the handshake.
  /// </summary>
  public bool DisconnectAll() {
    return U()?this.internalIncludeCertChain:this.sspiIncludeCertChain;
  }
 

  public void SetIncludeCertChain(bool value) {
    if(U()) this.internalIncludeCertChain=value; else this.sspiIncludeCertChain=value;
  }
 

  /// <summary>
  /// Copies both provider flags, so the other client's choice holds whichever provider this one
  /// uses.
  /// </summary>
  public void CopyCertChainSettings(ProxyTcpClient other) {
    this.sspiIncludeCertChain=other.sspiIncludeCertChain;
    this.internalIncludeCertChain=other.internalIncludeCertChain;
  }
 
  public bool GetServerBanner() {
    return reuseSslSession;
  }
 
  public void SetReuseSslSession(bool value) {
    this.reuseSslSession = value;
  }
 
  /// <summary>
  /// Rejected with 212 while connecting or connected. Only a real change calls the
  /// OnConnectedChanged hook.
  /// </summary>
  public void SetSslStartMode(int mode) {
    lock(this.hm) {
      bool connected=((connectionState==1)||(connectionState==2));
      if(!connected) {
        if(mode!=this.sslStartMode) {
          this.sslStartMode=mode;
          this.OnConnectedChanged();
        }
      }
      else throw new ConnectionException(212, "Action impossible while connected.");
    }
  }
 
  public int GetSslStartMode() {
    return sslStartMode;
  }
 
  /// <summary>
  /// True for every mode except 3, the mode in which StartTransport skips TLS.
  /// </summary>
  public bool IsSocksVersionSet() {
    return (sslStartMode!=3);
  }
 
  /// <summary>
  /// Runs on each connect. Mode 0 becomes 1, so both start TLS straight after the tunnel is up.
  /// </summary>
  internal virtual void UpdateSocksVersion() {
    effectiveSocksVersion=(sslStartMode==0)?1:sslStartMode;
  }
 
  public bool IsSslClientMode() {
    return clientMode;
  }
 
  public void SetClientMode(bool value) {
    clientMode=value;
  }
 
  public bool IsSslRenegotiation() {
    return allowRenegotiation;
  }
 
  public void SetSslRenegotiation(bool value) {
    allowRenegotiation=value;
  }
 
  public bool UseDefaultCredentials() {
    return useDefaultCredentials;
  }
 
  public void SetUseDefaultCredentials(bool value) {
    useDefaultCredentials=value;
  }
 
  public CertificateEntry2 GetServerCertificate() {
    return this.expectedServerCertificate;
  }
 
  public CertificateEntry2 GetClientCertificate() {
    return clientCertificate;
  }
 
  /// <summary>
  /// null clears the certificate. A non-null certificate for which wV() is false throws 223. When
  /// BindPolicy.E is set, one whose fx() is IntPtr.Zero throws 281.
  /// </summary>
  public void SetClientCertificate(CertificateEntry2 certificate) {
    bool skip=(certificate==null);
    if(!skip) {
      skip=certificate.wV();
      if(!skip) {
        throw new ConnectionException(223, "SSLCert must have a private key.");
      }
      skip=(!BindPolicy.E || certificate.fx()!=IntPtr.Zero);
      if(!skip) {
        throw new ConnectionException(281, "SSLCert must have an X509 certificate.");
      }
    }
    this.clientCertificate=certificate;
  }
 
  /// <summary>
  /// Writes the static BindPolicy.E, so the choice affects every instance. Any name other than
  /// "Internal" is stored through BufferHelper.H.
  /// </summary>
  public void SetSslProvider(string provider) {
    lock(this.hm) {
      if(BufferHelper.w(provider, "Internal")) {
        BindPolicy.E = false;
      }
      else {
        BindPolicy.E = true;
        this.sslProviderName = BufferHelper.H(provider);
      }
    }
  }
 
  /// <summary>
  /// Reports "Internal" when U() is true, a fixed display name for the default "*", and otherwise
  /// the stored name.
  /// </summary>
  public string GetSslProvider() {
    bool skip=(!U());
    if(!skip) return "Internal";
    skip=!(this.sslProviderName.Equals("*"));
    if(!skip) {
      return "Microsoft Unified Security Protocol Provider";
    }
    return this.sslProviderName;
  }
 
  public void SetAcceptAnyCert(bool value) {
    acceptAnyCert=value;
  }
 
  public bool AcceptAnyCert() {
    return acceptAnyCert;
  }
 
  /// <summary>
  /// Overridable hooks; the base IsEnabled value false is handed to each handshake through
  /// filter.Rz.
  /// </summary>
  public virtual void SetEnabled(bool enabled) {
  }
 
  public virtual bool IsEnabled() {
    return false;
  }


  public CertificateEntry2 GetCertificateOverride() {
    return receivedCertificate;
  }
 
  public void SetSslSecurityFlags(int value) {
    this.sslSecurityFlags=value;
  }
 
  public int GetSslSecurityFlags() {
    return sslSecurityFlags;
  }
 
  public String GetSslCipherSuites() {
    return sslCipherSuites;
  }
 
  public void SetSslCipherSuites(String value) {
    sslCipherSuites=value;
  }
 
  public void SetSslEnabledProtocols(int value) {
    sslEnabledProtocols=value;
  }
 
  public int GetSslEnabledProtocols() {
    return sslEnabledProtocols;
  }
 
  public void SetSslSecurityFlagsValue(int value) {
    this.sslSecurityFlagsValue=value;
  }
 
  public int GetSslSecurityFlagsValue() {
    return sslSecurityFlagsValue;
  }
 
  public void SetEntryCache(EntryCache cache) {
    entryCache=cache;
  }
 
  /// <summary>
  /// Accepts a socket only in state 0, so unlike the endpoint setters it also rejects a
  /// disconnecting client.
  /// </summary>
  public virtual void ConnectSocket(Socket socket) {
    lock(this.hm) {
      if(connectionState!=0) {
        throw new ConnectionException(211, "Action impossible in control's present state.");
      }
      this.connection.SetSocket(socket);
    }
  }
 
  /// <summary>
  /// The setters throw unless the state is 0 or 3, so a refused endpoint change means no connect
  /// attempt is made.
  /// </summary>
  public void Connect(String host, int port) {
    this.SetRemoteHost(host);
    this.SetRemotePort(port);
    this.ConnectInternal(true);
  }
 
  public void Disconnect() {
    this.ConnectInternal(false);
  }
 
  internal string SendCommand(int length) {
    return SendCommandWithArg(length, null);
  }
 
  /// <summary>
  /// Sends nothing itself: it arms a wait for the next reply. The reply completes on a line end or
  /// after length bytes, is decoded with encoding when given, and is returned. If the connection
  /// drops meanwhile, hj or a 32000 error is thrown.
  /// </summary>
  internal string SendCommandWithArg(int length, String encoding) {
    bool connected=(connectionState==2);
    if(!connected) {
      throw new ConnectionException(1117, "Action impossible while not connected.");
    }
    this.responseLength=length;
    this.responseEncoding =encoding;
    this.responseText=null;
    this.lineBuffer.w();
    this.lineBuffer.I(((BindPolicy)this).k.F());
    this.SetWaitForData(true);
    // Pumps ML until ProcessSocksData fills responseText, checking the connection before each
    // pump.
    while(this.responseText==null) {
      connected=IsConnected();
      if(!connected) {
        throw hj == null ? new ConnectionException(32000, "Connection closed.") : hj;
      }
      ML();
    }
    this.responseLength=0;
    responseEncoding =null;
    return responseText;
  }
 
  /// <summary>
  /// Appends CRLF and encodes through k.N before sending, so an empty string still sends a bare
  /// line end.
  /// </summary>
  public void WriteLine(String text) {
   this.SendBytes(((BindPolicy)this).k.N(text+"\r\n"));
  }

  public virtual ProxyOptions GetFirewallOptions() {
    return this.firewallOptions;
  }
 
  /// <summary>
  /// Only while idle or disconnecting. null removes proxy use; otherwise a clone is stored when
  /// Clone succeeds and the caller's object when it fails, and V(false) is applied to whichever is
  /// stored.
  /// </summary>
  public virtual void SetFirewallOptions(ProxyOptions options) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        bool hasOptions=(options!=null);
        if(!hasOptions) {
          this.firewallOptions = null;
        }
        else {
          try {
            this.firewallOptions = (ProxyOptions)options.Clone();
          }catch(global::System.Exception) {
            this.firewallOptions = options;
          }
          this.firewallOptions.V(false);
        }
      }
      else throw new ConnectionException(211, "Action impossible in control's present state.");
    }
  }
 
  public byte[] GetProxyHeader() {
    return this.proxyHeader;
  }
 
  /// <summary>
  /// Copies length bytes starting at offset, so later changes to the caller's array have no effect.
  /// null resets the header to BindPolicy.hc.
  /// </summary>
  public void SetProxyHeader(byte[] data, int offset, int length) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        bool empty=(data==null);
        if(!empty) {
          this.proxyHeader = new byte[length];
          ArrayCopier.F(data, offset, this.proxyHeader, 0, length);
        }
        else {
          proxyHeader = BindPolicy.hc;
        }
      }
      else throw new ConnectionException(211, "Action impossible in control's present state.");
    }
  }
 
  public void SetProxyHeaderBytes(byte[] data) {
    this.SetProxyHeader(data, 0, (data==null)?0:data.Length);
  }
 
  /// <summary>
  /// localHost keeps the text as given, while the connection receives it after BufferHelper.H.
  /// </summary>
  public virtual void SetLocalHost(String host) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        localHost = host;
        this.connection.SetLocalHost(BufferHelper.H(host));
      }
      else {
        throw new ConnectionException(107, "Cannot change the LocalHost at this time. A connection is in progress.");
      }
    }
  }
 
  /// <summary>
  /// While connected with a localHost from the SOCKS5 bind reply or SetLocalHost, returns that
  /// text; otherwise asks the connection.
  /// </summary>
  public virtual string GetLocalHost() {
    lock(this.hm) {
      if((connectionState==2)&&(localHost.Length>0)) {
        return localHost;
      }
      return this.connection.GetLocalHost();
    }
  }

  public virtual void SetLocalPort(int port) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        this.connection.SetLocalPort(port);
      }
      else throw new ConnectionException(106, "Cannot change the LocalPort at this time. A connection is in progress.");
    }
  }
 
  /// <summary>
  /// Uses the bind-reply port while connected and non-zero, and otherwise the connection's port.
  /// </summary>
  public virtual int GetLocalPort() {
    lock(this.hm) {
      return ((connectionState==2)&&(localPort!=0))?localPort:this.connection.GetLocalPort();
    }
  }
 
  /// <summary>
  /// Stored after BufferHelper.H. SendSocks4Connect may later replace it with the result of
  /// CollectionHelper.A.
  /// </summary>
  public void SetRemoteHost(String host) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        this.remoteHost = BufferHelper.H(host);
      }
      else {
        throw new ConnectionException(101, "Cannot change the RemoteHost at this time. A connection is in progress.");
      }
    }
  }
 
   public String GetRemoteHost() {
    return remoteHost;
  }
 
  /// <summary>
  /// Any exception from the connection, or no connection, yields "".
  /// </summary>
  public String GetRemoteEndpoint() {
    try {
      if(connection!=null) {
        return connection.GetRemoteHost();
      }
    }catch(global::System.Exception) {
    }
    return "";
  }
 
  public void SetRemotePort(int port) {
    lock(this.hm) {
      bool busy=((connectionState!=0) && (connectionState!=3));
      if(!busy) {
        remotePort = port;
      }
      else throw new ConnectionException(100, "Cannot change the RemotePort at this time. A connection is in progress.");
    }
  }
 
  public int GetRemotePort() {
    return remotePort;
  }
 
  /// <summary>
  /// Called before each timed operation: runs base.GetServiceName and clears handshakeState.
  /// </summary>
  internal void ResetTimeoutState() {
    base.GetServiceName();
    this.handshakeState = 0;
  }
 
  /// <summary>
  /// Serialises connect and disconnect under the lock. For example, kw=0 with connectionTimeout=15
  /// on a connect gives wait=true, and also timed=true when kx is 0; a disconnect with kw=0 does
  /// not wait. A second connect while connecting or connected throws 1105 or 104.
  /// </summary>
  public void ConnectInternal(bool connect) {
    lock(this.hm) {
      bool wait=( (kw>0) || ((connect) && (connectionTimeout>0)) );
      bool timed=(wait) && (kx==0);
      bool skip=!connect;
      if(!skip) {
        skip=!(connectionState==1);
        if(!skip) {
          throw new ConnectionException(1105, "Already connecting. If you want to reconnect, close the current connection first.");
        }
        skip=!(connectionState==2);
        if(!skip) {
          throw new ConnectionException(104, "Already connected. If you want to reconnect, close the current connection first.");
        }
        skip=!timed;
        if(!skip) {
          ResetTimeoutState();
        }
        else {
          this.handshakeState = 0;
        }
      }
      try {
        this.ConnectCore(connect, wait);
      }finally {
        // For timed calls, kx is cleared afterwards, and CloseSocket runs when base.a is set.
        skip=!timed;
        if(!skip) {
          kx=0;
          skip=!base.a;
          if(!skip) {
            CloseSocket();
          }
        }
      }
    }
  }
 
  /// <summary>
  /// connect=true sets up the target and starts the socket; false begins a disconnect. With wait,
  /// it pumps until the state moves on, temporarily swapping kw for connectionTimeout and restoring
  /// it in finally.
  /// </summary>
  internal void ConnectCore(bool connect, bool wait) {
    int savedTimeout = kw;
    bool timeoutChanged=false;
    bool skip = !(connect && wait) || !(connectionTimeout>0);
    if(!skip) {
      kw=connectionTimeout;
      timeoutChanged=true;
      ResetTimeoutState();
    }
    try {
      skip=!connect;
      if(!skip) {
        UpdateSocksVersion();
        // Auto-detection runs only when not yet connected, FirewallAutoDetect is on, and
        // ProxySettings does not bypass this target.
        if((!this.IsConnected() && firewallOptions != null) && (firewallOptions.a()) && (!ProxySettings.IsBypassed(this.remoteHost, this.remotePort, null))) {
          ApplyAutoDetectedProxy();
        }
        // A non-zero FirewallType sends the socket to the proxy; remoteHost and remotePort are
        // then carried inside the proxy request.
        if((firewallOptions != null) && (firewallOptions.j() != 0)) {
          connection.SetRemoteHost(firewallOptions.H());
          connection.SetRemotePort(firewallOptions.r());
        }else{
          connection.SetRemoteHost(remoteHost);
          connection.SetRemotePort(remotePort);
        }
        this.negotiatedCipher = "";
        this.connectionState = 1;
        this.proxyState = 0;
        lineBuffer.w();
        ((BindPolicy)this).r(null);
        this.connection.SetAutoReceive(true);
      }
      else {
        // Disconnecting an idle client just closes the socket and returns without waiting or
        // events.
        bool notConnected=(connectionState==0);
        if(notConnected) {
          this.connection.Disconnect(false, false);
          return;
        }
        this.connectionState = 3;
      }
      this.connectMode = wait?1:2;
      int startState = this.connectionState;
      try {
        // One connection call serves both directions using the connect and wait flags. If it
        // throws, the state returns to 0 so a new attempt is allowed.
        this.connection.Disconnect(connect, wait);
      }
      catch(ConnectionException ex) {
        connectionState = 0;
        throw ex;
      }
      bool waitForState=(connectMode==1);
      if(waitForState) {
        // For a connect, the state settles at 2 on success or 0 on failure through
        // FinishConnectState. A pump error resets the state, closes the socket and rethrows.
        while((startState == connectionState) || (negotiating)) {
          try {
           this.ML();
          }
          catch(ConnectionException ex) {
            connectionState = 0;
            this.connection.Disconnect(false, false);
            throw ex;
          }
        }
      }
    }finally 
    {
      skip=(!timeoutChanged);
      if(!skip) kw = savedTimeout;
   }
  }
 
  /// <summary>
  /// Each comma-separated entry must be hash-signature from the allowed sets, compared in lower
  /// case. "SHA256-RSA, sha384-ecdsa" passes and is returned trimmed but not lower-cased; "sha256",
  /// "sha3-rsa" or "sha256-rsa-pss" throw 202 naming the entry. null or blank gives "".
  /// </summary>
  private string ValidateSignatureAlgorithms(string value) {
    if(value==null) return "";
    value=value.Trim();
    if(value.Length==0) return "";
    string[] entries = BufferHelper.g(value, ",", true, false);
    for(int index=0; index<entries.Length; index++) {
      string[] parts =BufferHelper.g(entries[index], "-", true, false);
      if(parts.Length==2) {
        string hash = parts[0].Trim().ToLower();
        string signature = parts[1].Trim().ToLower();
        if((hash.Equals("none")) || (hash.Equals("md5")) || (hash.Equals("sha1")) || (hash.Equals("sha224")) || (hash.Equals("sha256")) || (hash.Equals("sha384")) || (hash.Equals("sha512")) || (hash.Equals("all"))) {
          if((signature.Equals("anonymous")) || (signature.Equals("rsa")) || (signature.Equals("dsa")) || (signature.Equals("ecdsa")) || (signature.Equals("all"))) {
          }else {
            throw new ConnectionException(202, "Invalid TLS12SignatureAlgorithms value '" + entries[index] + "'.");
          }
        }else {
          throw new ConnectionException(202, "Invalid TLS12SignatureAlgorithms value '" + entries[index] + "'.");
        }
      }else {
        throw new ConnectionException(202, "Invalid TLS12SignatureAlgorithms value '" + entries[index] + "'.");
      }
    }
    return value;
  }
 
  /// <summary>
  /// Reads the system proxy list split on ';'. Only an entry starting with "socks=" that contains
  /// both '=' and ':' is used: "socks=gw:1080" gives host gw and port 1080. When several such
  /// entries appear, the last one wins.
  /// </summary>
  private void ApplyAutoDetectedProxy() {
    if(!ProxySettings.IsProxyEnabled(firewallBypass)) {
      return;
    }
    StringTokenizer tokens = new StringTokenizer(ProxySettings.GetProxyServer(firewallBypass), ";");
    String host = "";
    int port = -1;
    while(tokens.r()) {
      String entry = tokens.Y();
      int equalsIndex = entry.IndexOf("=");
      int colonIndex = entry.IndexOf(":");
      if((equalsIndex> -1)&&(colonIndex> -1)) {
        if(entry.StartsWith("socks=")) {
          host = BufferHelper.G(entry, equalsIndex+1, colonIndex);
          // A non-numeric port throws FormatException out of ConnectCore.
          port = Int32.Parse(BufferHelper.I(entry, colonIndex+1).Trim());
        }
      }
    }
    // A complete socks entry switches the type to 3, SOCKS5; otherwise firewallOptions is left
    // unchanged.
    if((host.Length>0)&&(port> -1)) {
      this.firewallOptions.e(host);
      this.firewallOptions.C(port);
      this.firewallOptions.I(3);
    }
  }
 
  public bool IsConnecting() {
    return connectionState==1;
  }
 
  public bool IsConnected() {
    return connectionState==2;
  }
 
  /// <summary>
  /// Changes reach the connection now only while connected; otherwise StartTransport applies
  /// waitForData once the connect finishes.
  /// </summary>
  public void SetWaitForData(bool value) {
    lock(this.hm) {
      this.waitForData=value;
      if(connectionState==2) {
        this.connection.SetAutoReceive(value);
      }
    }
  }
 
  public  bool GetWaitForData() {
    return waitForData;
  }
 
  /// <summary>
  /// Stores a copy made by BufferHelper.F. It applies now only while connected, otherwise through
  /// RestoreReceiveSettings after negotiation.
  /// </summary>
  public  void SetReceiveBytes(byte[] value) {
    lock(this.hm) {
      this.receiveBytes=BufferHelper.F(value);
      if(connectionState==2) {
        connection.SetDelimiter(receiveBytes);
      }
    }
  }
 
  public  void SetReceiveBytesRange(byte[] data, int offset, int length) {
    this.SetReceiveBytes(BufferHelper.F(data, offset, length));
  }
 
  public  byte[] GetReceiveBytes() {
    return receiveBytes;
  }
 
  /// <summary>
  /// Clears streamSending, so the bytes sent are not added to streamedBytes. The source is closed
  /// afterwards according to closeAfterTransfer.
  /// </summary>
  public  void ReceiveStream(DataSource source) {
    this.streamSending = false;
    this.ReceiveStreamCore(source, this.closeAfterTransfer);
  }
 
  /// <summary>
  /// Reads source into a buffer and sends each filled part with SendBytesStatus until q returns 0
  /// or less. It requires blocking mode or a non-zero GetConnectionId (else 702). IOException
  /// becomes 305, and source.L() runs in finally when closeSource is set.
  /// </summary>
  public virtual void ReceiveStreamCore(DataSource source, bool closeSource) {
    try {
      try {
        bool blocking = (connection.GetBlocking() || GetConnectionId() != 0);
        if(!blocking) {
          throw new ConnectionException (702,"This operation cannot be performed in a non-blocking manner.");
        }
        bool timed=(kw>0) && (kx==0);
        if(timed) {
          this.ResetTimeoutState();
        }
        try {
          // The buffer matches the out buffer size, or 65536 bytes when that size is 0.
          byte[] buffer=new byte[(GetOutBufferSize()== 0)?65536:GetOutBufferSize()];
          int read=-1;
          while((read=source.q(buffer,0,buffer.Length))>0) {
            lock(hm) {
              // Each read is sent under the lock, so connection state cannot change halfway
              // through one part.
              this.SendBytesStatus(buffer, 0, read, 1);
              if(streamSending) {
                this.streamedBytes+=read;
              }
            }
          }
        }finally {
          if(timed) {
            kx=0;
            if(base.a) {
              CloseSocket();
            }
          }
        }
      }
      catch(global::System.IO.IOException ex) {
        throw new ConnectionException (305,"Cannot read from stream: " + ConnectionException.Y(ex));
      }

    } finally {
      try {
        if((closeSource) && (source!=null)) source.L();
      }catch(global::System.IO.IOException) {
      }
    }
  }
 
  /// <summary>
  /// Attempts a disconnect after a failed connect and ignores any ConnectionException from it.
  /// </summary>
  protected internal virtual void OnConnectFailure() {
    try {
      this.ConnectCore(false, false);
    }catch(ConnectionException) {
    }
  }
 
  /// <summary>
  /// null or empty data returns without checking the state, so it does not throw when disconnected.
  /// </summary>
  public void SendBytes(byte[] data) {
    if((data==null)||(data.Length==0)) return;
    this.SendBytesCore(data, 0, data.Length);
  }
 
  /// <summary>
  /// Requires state 2 (else 1117). A timed send resets the timeout state first and, afterwards,
  /// clears kx and calls CloseSocket when base.a is set.
  /// </summary>
  public virtual void SendBytesCore(byte[] data, int offset, int count) {
    this.streamSending = false;
    if((data==null)||(count==0)) {
      return;
    }
    lock(this.hm) {
     if(this.connectionState==2) {
        bool timed=(kw>0) && (kx==0);
        if(timed) {
         this.ResetTimeoutState();
       }
       try {
         this.connection.SendChecked(data, offset, count);
       }finally {
         if(timed) {
           kx=0;
           if(base.a) {
             CloseSocket();
           }
         }
       }
     }
     else throw new ConnectionException(1117, "Action impossible while not connected.");
    }
  }
 
  /// <summary>
  /// Splits the data into sends of at most chunkSize bytes and rechecks the connection before each
  /// one. For example, 150000 bytes with 65536 go out as 65536, 65536 and 18928.
  /// </summary>
  internal void SendInChunks(byte[] data, int offset, int count, int tag, int chunkSize) {
    lock(this.hm) {
      while(count>0) {
        if(this.connectionState!=2) throw new ConnectionException(1117, "Action impossible while not connected.");
        int length = (count>chunkSize)?chunkSize:count;
        this.connection.SendForced(data, offset, length, tag);
        offset += length;
        count -= length;
      }
    }
  }
 
  internal void SendAll(byte[] data, int tag) {
    SendInChunks(data, 0, data.Length, tag, 65536);
  }
 
  internal void SendBytesStatus(byte[] data, int offset, int count, int tag) {
    this.SendInChunks(data, offset, count, tag, 65536);
  }
 
  /// <summary>
  /// 0 when not connected. Otherwise returns streamedBytes while streamSending is set, and
  /// connection.GetUserValue() when it is not.
  /// </summary>
  public int GetAvailableBytes() {
    lock(this.hm) {
      bool connected=(connectionState==2);
      if(!connected) {
        return 0;
      }
      bool sending=(this.streamSending);
      if(!sending) {
        return this.connection.GetUserValue();
      }
      return this.streamedBytes;
    }
  }
 
  public bool IsRenegotiationFlag() {
    return extendedProtectionFlag;
  }
 
  /// <summary>
  /// Applied to the connection at once, even during negotiation when the proxy parsers rely on
  /// their own read sizes; RestoreReceiveSettings reapplies it afterwards.
  /// </summary>
  public void SetReceiveBufferSize(int size) {
    lock(this.hm) {
      this.receiveBufferSize=size;
      this.connection.SetMaxReadSize(size);
    }
  }
 
  public int GetReceiveBufferSize() {
    return receiveBufferSize;
  }
 
  /// <summary>
  /// Also flushes buffered data through DeliverInChunks unless a delivery is already running.
  /// Setting 0 delivers all held bytes in one OnData call.
  /// </summary>
  public void SetWriteChunkSize(int size) {
    lock(this.hm) {
      writeChunkSize=size;
      if(!deliveringChunks) this.DeliverInChunks(BindPolicy.hc, false);
    }
  }
 
  public int GetWriteChunkSize() {
    return writeChunkSize;
  }
 
  public bool IsFirewallSetting() {
    return connection.HasHandshake();
  }
 
  public void SetFirewallSetting(bool value) {
    lock(this.hm) {
      connection.SetHandshake(value);
    }
  }
 
  public void SetLinger(bool value) {
    lock(this.hm) {
      connection.SetLingerEnabled(value);
    }
  }
 
  public bool GetLinger() {
    return connection.GetLingerEnabled();
  }
 
  public void SetLingerTime(int value) {
    lock(this.hm) {
      connection.SetLingerTime(value);
    }
  }
 
  public int GetLingerTime() {
    return connection.GetLingerTime();
  }
 
  public void SetTcpNoDelay(bool value) {
    lock(this.hm) {
      connection.SetDebug(value);
    }
  }
 
  public  bool GetTcpNoDelay() {
    return connection.GetDebug();
  }
 
  public  void SetTcpKeepAlive(bool value) {
    lock(this.hm) {
      connection.ApplyKeepAlive(value);
    }
  }
 
  public  bool GetTcpKeepAlive() {
    return connection.GetKeepAlive2();
  }
 
  public  void SetKeepAliveTime(int value) {
    lock(this.hm) {
      connection.SetKeepAliveTime(value);
    }
  }
 
  public  int GetKeepAliveTime() {
    return connection.GetKeepAliveTime();
  }
 
  public  void SetKeepAliveInterval(int value) {
    lock(this.hm) {
      connection.SetKeepAliveInterval(value);
    }
  }
 
  public  int GetKeepAliveInterval() {
    return connection.GetKeepAliveInterval();
  }
 
  public virtual void SetInBufferSize(int size) {
    lock(this.hm) {
      connection.ApplyRecvBufferSize(size);
    }
  }
 
  public  int GetInBufferSize() {
    return connection.GetRecvBufferSize();
  }
 
  public virtual void SetOutBufferSize(int size) {
    lock(this.hm) {
      connection.SetSendBufferSize(size);
    }
  }
 
  public  int GetOutBufferSize() {
    return connection.GetSendBufferSize();
  }
 
  internal void SetTransferRate(long rate) {
    lock(this.hm) {
      connection.SetRateLimit(rate);
    }
  }
 
  internal long GetTransferRate() {
    return connection.GetRateLimit();
  }

  public override void SetTimeout(int timeout) {
    base.SetTimeout(timeout);
  }
 
  /// <summary>
  /// Adds a User-Agent line only when BufferHelper.Hi reports the configured value as not blank.
  /// </summary>
  private String GetUserAgentHeader() {
    string userAgent=firewallOptions.b(); 
    if(!BufferHelper.Hi(userAgent)) {
      return "User-Agent: " +userAgent + "\r\n";
    }
    return "";
  }
 
  /// <summary>
  /// Basic HTTP tunnel request. For example, "CONNECT host:22 HTTP/1.0" is followed by the stored
  /// FirewallAuthorization text as a Basic header when present, then the user agent line, the proxy
  /// header bytes and finally BindPolicy.v.
  /// </summary>
  private void SendHttpConnect() {
    string request = "CONNECT " + remoteHost + ":" + remotePort + " HTTP/1.0\r\n";
    string authorization = firewallOptions.e();
    if(authorization.Length>0) {
      request = request + "Proxy-Authorization: Basic " + authorization + "\r\n";
    }
    request +=GetUserAgentHeader();
    SendRaw(BufferHelper.HX(request.ToString()));
    if(proxyHeader.Length>0) {
      SendRaw(proxyHeader);
    }
    SendRaw(BindPolicy.v);
  }
 
  /// <summary>
  /// The status line may arrive in pieces: pieces are added to proxyResponse until a complete line
  /// arrives, and then the line is stored in statusLine without any trailing CR.
  /// </summary>
  private void ProcessHttpTunnelResponse(byte[] data, bool lineComplete) {
    if(this.statusLine==null) {
      if(lineComplete) {
        this.proxyResponse.i(data, 0, data.Length);
        int length = this.proxyResponse.j();
        if(this.proxyResponse.e(length-1)==13) {
          length--;
        }
        statusLine = this.proxyResponse.E(0, length);
      }
      else {
        this.proxyResponse.x(data);
      }
    }
    else {
      // Header lines are ignored; the verdict is taken only on the blank line, one that is empty
      // or starts with CR.
      if(lineComplete && (data.Length==0 || data[0]==13)) {
        try {
          // Index 9 is the first digit of the status code in "HTTP/1.x 200 ...". 50 is '2', which
          // means success, and any other digit means failure. A status line too short to index is
          // caught and reported as the same firewall error.
          if(statusLine[9]==50) {
            OnTunnelEstablished();
          }else {
            if(statusLine[9]!=50) {
              throw new ConnectionException(118, "Firewall error. " + BufferHelper.g(statusLine, this.errorEncoding) + ".");
            }
          }
        }catch(global::System.Exception) {
          throw new ConnectionException(118, "Firewall error. " + BufferHelper.g(statusLine, this.errorEncoding) + ".");
        }
      }
    }
  }
  /// <summary>
  /// FirewallType 4 uses NTLM, and every other type reaching here (5) uses Negotiate; the same
  /// scheme is used in the header and for the authenticator.
  /// </summary>
  private String GetAuthScheme() {
    return (firewallOptions.j()==4)?"NTLM":"Negotiate";
  }
  /// <summary>
  /// Returns null when no protocol is attached to the connection, which is the case before TLS.
  /// </summary>
  private Object GetChannelBinding() {
    if(connection.GetProtocol()==null) {
      return null;
    }
    return connection.GetProtocol().qv();
  }
 
  /// <summary>
  /// Creates the authenticator on first use with the SSPI and extended-protection flags, useNtlmV2
  /// and the received certificate. The challenge text is decoded, the token is produced with the
  /// channel binding, and the encoded token is returned. A null token gives "", and any failure
  /// becomes a ConnectionException with code 0.
  /// </summary>
  internal string CreateAuthToken(String scheme, string user, String password, string host, string challenge) {
    if(authenticator == null) {
      authenticator = new SspiAuthenticator(false, this.useSystemSspi, this.extendedProtection);
      authenticator.H(this.GetServiceName());
      authenticator.I(GetCertificateOverride());
    }
    try {
      authenticator.u(noLmResponse);
      byte[] challengeData = BufferHelper.O(BufferHelper.HK(challenge));
      byte[] token = authenticator.t(scheme, user, domainName, password, host, challengeData, GetChannelBinding());
      if(token==null) return "";
      string encoded = BufferHelper.HF(BufferHelper.j(token));
      // Line breaks are removed so the token fits on one header line.
      return encoded.Replace("\r\n", "");
    }catch(System.Exception ex) {
      throw new ConnectionException(0, ConnectionException.Y(ex));
    }
  }
 
  protected virtual void SendRaw(byte[] data) {
    connection.Send(data);
  }
 
  /// <summary>
  /// First NTLM/Negotiate round: sends CONNECT with a token built from an empty challenge, then
  /// sets proxyState 1 so the reply's status line is checked first.
  /// </summary>
  private void SendNegotiateConnect() {
    String token = CreateAuthToken(GetAuthScheme(), firewallOptions.W(), firewallOptions.x(), GetRemoteHost(), "");
    String request = "CONNECT " + remoteHost + ":" + remotePort + " HTTP/1.0\r\nProxy-Authorization: " + GetAuthScheme() + " " + token
    + "\r\n" + "Proxy-Connection: Keep-Alive\r\n" + GetUserAgentHeader() + "\r\n";
    this.SendRaw(BufferHelper.HX(request.ToString()));
    if(proxyHeader.Length>0) {
      this.SendRaw(proxyHeader);
    }
    this.proxyState = 1;
  }
 
  /// <summary>
  /// First digest round: an unauthenticated CONNECT whose 401/407 reply carries the digest
  /// challenge. proxyState 1 then expects the status line.
  /// </summary>
  private void SendDigestConnect() {
    String request = "CONNECT " + remoteHost+ ":" + remotePort + " HTTP/1.0\r\nHost: " + remoteHost + ":" + remotePort + "\r\n"
    + "Content-Length: 0\r\nProxy-Connection: Keep-Alive\r\nPragma: no-cache\r\n" + GetUserAgentHeader() + "\r\n";
    this.SendRaw(BufferHelper.HX(request.ToString()));
    if(proxyHeader.Length>0) {
      this.SendRaw(proxyHeader);
    }
    this.proxyState = 1;
  }
 
  /// <summary>
  /// Digest state machine: 1 status line, 2 headers, 7 chunk size, 3 body, 4 send the authorized
  /// CONNECT, 5 final status, 6 done. Only complete lines are processed while the connection is
  /// suspended, but raw fragments are processed while it is not.
  /// </summary>
  private void ProcessDigestResponse(byte[] data, bool lineComplete) {
    lineBuffer.x(data);
    bool proceed = lineComplete || !connection.IsSuspended();
    if(!proceed) {
      return;
    }
    string line = "";
    int firstSpace=0;
    int secondSpace=0;
    string statusCode="";
    string statusText="";
    switch(this.proxyState) {
      case 1: {
        line = lineBuffer.x();
        firstSpace = line.IndexOf(" ");
        secondSpace = line.IndexOf(" ", firstSpace+1);
        statusCode = BufferHelper.G(line, firstSpace+1, secondSpace);
        statusText = BufferHelper.I(line, secondSpace+1);
        int code = Int32.Parse(statusCode.Trim());
        // 401 and 407 continue with the challenge, and any 2xx means the proxy needs no
        // authentication. For example, "HTTP/1.1 502 Bad Gateway" closes the connection, raises
        // notice 118 and throws.
        if((code!=401)&&(code!=407)&&(statusCode[0]!='2')) {
          this.ConnectCore(false, false);
          OnNotice(118, line);
          throw new ConnectionException(118, "Firewall error while attempting digest authentication. Expected 401 or 407 but got: " + code + " " + statusText);
        }
        this.lineBuffer.w();
        if(statusCode[0]=='2') {
          this.proxyState = 6;
          connection.SetSuspended(this.savedSuspended);
          connection.SetDelimiter(this.savedDelimiter);
          OnTunnelEstablished();
        }
        else {
          this.proxyState = 2;
        }
        break;
      }
      case 2: {
        line = lineBuffer.x();
        // The blank line ends the headers. A chunked body goes to the chunk-size state. Otherwise
        // line mode and the delimiter are dropped so the body arrives raw, and a zero length sends
        // the authorized request straight away.
        if(line.Length==0) {
          if(this.chunked) {
            this.proxyState = 7;
            break;
          }
          this.proxyState = 3;
          connection.SetSuspended(false);
          connection.SetDelimiter(BindPolicy.hc);
          if(this.contentLength==0) {
            goto case 4;
          }
        }
        string name = HeaderParser.Ry(line);
        string value = HeaderParser.Rv(line);
        if(BufferHelper.w(name, "Content-Length")) {
          this.contentLength = Int32.Parse(value.Trim());
          this.bytesRead = 0;
          this.chunked = false;
        }
        else {
          if(BufferHelper.w(name, "Proxy-Authenticate")) {
            // Only a digest challenge is kept; other Proxy-Authenticate schemes are skipped.
            if(value.ToLower().Trim().StartsWith("digest")) {
              digestAuthenticator.Y(value);
            }
          }
          else {
            if(BufferHelper.w(name, "Transfer-Encoding")) {
              if((value.Length>0) && BufferHelper.w(value, "Chunked")) {
                chunked = true;
              }
            }
          }
        }
        break;
      }
      case 7: {
        try {
          // Chunk sizes are hexadecimal, so "1a" means 26 bytes. Size 0 ends the body, restores
          // raw reading and moves to the send step; a size that cannot be parsed becomes error
          // 118.
          contentLength = Int32.Parse(lineBuffer.x().Trim(), global::System.Globalization.NumberStyles.HexNumber);
          bytesRead = 0;
          if(contentLength==0) {
            connection.SetSuspended(false);
            connection.SetDelimiter(BindPolicy.hc);
            proxyState = 4;
          }
          else {
            proxyState = 3;
          }
        }catch(System.Exception ex) {
          throw new ConnectionException(118, "Failed to parse trunked length: " + ConnectionException.Y(ex));
        }
        break;
      }
      case 3: {
        // For example, Content-Length 300 arriving as 200 then 100 bytes moves to the send step on
        // the second piece. In chunked mode lines arrive without their terminator, so 2 is added
        // per line until the chunk size is reached.
        bytesRead += data.Length;
        if(!chunked && bytesRead<contentLength) {
          break;
        }
        if(chunked) {
          if(bytesRead<contentLength) {
            bytesRead += 2;
          }
          else {
            proxyState = 7;
          }
          break;
        }
        proxyState = 4;
        goto case 4;
      }
      case 4: {
        // Builds the digest response from the proxy user and password for method CONNECT, then
        // resends the request with it; proxyState 5 awaits the verdict.
        digestAuthenticator.t(this.firewallOptions.W(), this.firewallOptions.x());
        digestAuthenticator.L("CONNECT", firewallOptions.C(), BindPolicy.hc);
        String authorization = digestAuthenticator.j();
        String request = "CONNECT " + GetRemoteHost() + ":" + GetRemotePort() + " HTTP/1.0\r\nContent-Length: 0\r\nProxy-Connection: Keep-Alive\r\nPragma: no-cache"
        + "\r\nProxy-Authorization: " + authorization + "\r\n" + GetUserAgentHeader() + "\r\n";
        this.SendRaw(BufferHelper.HX(request));
        this.proxyState = 5;
        break;
      }
      case 5: {
        line = lineBuffer.x();
        firstSpace = line.IndexOf(" ");
        secondSpace = line.IndexOf(" ", firstSpace+1);
        statusCode = BufferHelper.G(line, firstSpace+1, secondSpace);
        statusText = BufferHelper.I(line, secondSpace+1);
        // Anything but 2xx after authenticating closes the connection and throws 118. Success
        // restores the saved suspension and delimiter before the tunnel is reported.
        if(statusCode[0]!='2') {
          this.ConnectCore(false, false);
          OnNotice(118, this.proxyResponse.x());
          throw new ConnectionException(118, "Firewall error after digest authentication. Expected a status code beginning with 2 but got: " + statusCode + " " + statusText);
        }
        this.lineBuffer.w();
        this.proxyState = 6;
        this.connection.SetSuspended(this.savedSuspended);
        this.connection.SetDelimiter(this.savedDelimiter);
        OnTunnelEstablished();
        break;
      }
      case 6: {
        break;
      }
    }
    this.lineBuffer.w();
  }
 
  /// <summary>
  /// NTLM/Negotiate state machine, always fed complete lines: 1 status, 2 headers, 3 body, 6 chunk
  /// size, 4 status after the token, 5 headers until the blank line that opens the tunnel.
  /// </summary>
  private void ProcessNegotiateResponse(byte[] data, bool lineComplete) {
    lineBuffer.x(data);
    bool proceed = lineComplete;
    if(!proceed) {
      return;
    }
    string line="";
    int firstSpace=0;
    int secondSpace=0;
    string statusCode="";
    string statusText="";
    switch(this.proxyState) {
      case 1: {
        line = lineBuffer.x();
        firstSpace = line.IndexOf(" ");
        secondSpace = line.IndexOf(" ", firstSpace+1);
        statusCode = BufferHelper.G(line, firstSpace+1, secondSpace);
        statusText = BufferHelper.I(line, secondSpace+1);
        int code = Int32.Parse(statusCode.Trim());
        if((code!=401)&&(code!=407)&&(statusCode[0]!='2')) {
          this.ConnectCore(false, false);
          OnNotice(118, line);
          throw new ConnectionException(118, "Firewall error while attempting NTLM authentication. Expected 401 or 407 but got: " + code + " " + statusText);
        }
        this.lineBuffer.w();
        // A 2xx at once skips authentication and goes to 5, where the blank line after the headers
        // finishes.
        this.proxyState = (statusCode[0]=='2')?5:2;
        return;
      }
      case 2: {
        line = lineBuffer.x();
        string name = HeaderParser.Ry(line);
        string value = HeaderParser.Rv(line);
        if(BufferHelper.w(name, "Content-Length")) {
          this.contentLength = Int32.Parse(value.Trim());
          this.bytesRead = 0;
        }
        else {
          if(BufferHelper.w(name, "Proxy-Authenticate")) {
            string scheme = this.GetAuthScheme();
            // Keeps the text after the scheme and one space as the challenge. For example, "NTLM
            // abc" with scheme NTLM yields "abc"; a bare "NTLM" is ignored.
            if(value.Length>scheme.Length+1) {
              this.proxyResponse.N(BufferHelper.I(value,(scheme.Length+1)));
            }
          }
          else {
            if(BufferHelper.w(name, "Transfer-Encoding")) {
              if((value.Length>0) && BufferHelper.w(value, "Chunked")) {
                chunked = true;
              }
            }
          }
        }
        // The blank line ends the headers. Without a body, case 3 runs at once and sends the next
        // token.
        if((lineComplete) && (data.Length==0)) {
          this.proxyState = chunked ? 6:3;
        }
        this.lineBuffer.w();
        if((this.proxyState==3) && (this.contentLength==0)) {
          goto case 3;
        }
        return;
      }
      case 3: {
        // Each body line counts its length plus 2 for the stripped line end. For example,
        // Content-Length 20 is met by one 18-character line.
        this.bytesRead += (this.lineBuffer.j()+2);
        this.lineBuffer.w();
        if(this.bytesRead>=this.contentLength) {
          // In chunked mode a full chunk returns to reading the next size; only the final
          // zero-size chunk lets the token be sent.
          if((chunked && (this.contentLength>0))) {
            this.proxyState = 6;
            return;
          }
          // Answers the stored challenge with the next token, then resets the body accounting for
          // the final response.
          string token = this.CreateAuthToken(GetAuthScheme(), firewallOptions.W(), firewallOptions.x(), GetRemoteHost(), proxyResponse.x());
          string request = "CONNECT " + GetRemoteHost() + ":" + GetRemotePort() + " HTTP/1.0\r\nProxy-Authorization: " + GetAuthScheme() + " " + token + "\r\n"
          + "Proxy-Connection: Keep-Alive\r\n" + GetUserAgentHeader() + "\r\n";
          this.SendRaw(BufferHelper.HX(request));
          chunked = false;
          bytesRead = contentLength = 0;
          proxyState = 4;
        }
        return;
      }
      case 6: {
        // A non-empty line is a hexadecimal chunk size; empty lines between chunks are skipped.
        if(lineBuffer.j()>0) {
          contentLength = Int32.Parse(lineBuffer.x().Trim(), global::System.Globalization.NumberStyles.HexNumber);
          bytesRead = 0;
          proxyState = 3;
        }
        lineBuffer.w();
        return;
      }
      case 4: {
        line = lineBuffer.x();
        firstSpace = line.IndexOf(" ");
        secondSpace = line.IndexOf(" ", firstSpace+1);
        statusCode = BufferHelper.G(line, firstSpace+1, secondSpace);
        statusText = BufferHelper.I(line, secondSpace+1);
        // Anything but 2xx after authenticating closes the connection, passes proxyResponse to
        // OnNotice and throws 118.
        if(statusCode[0]!='2') {
          this.ConnectCore(false, false);
          OnNotice(118, this.proxyResponse.x());
          throw new ConnectionException(118, "Firewall error after NTLM authentication. Expected a status code beginning with 2 but got: " + statusCode + " " + statusText);
        }
        this.lineBuffer.w();
        this.proxyState = 5;
        return;
      }
      case 5: {
        break;
      }
      default: {
        return;
      }
    }
    lineBuffer.w();
    // In state 5 the headers of the final response are skipped until the blank line, which opens
    // the tunnel.
    if((lineComplete)  && (data.Length==0)) {
      OnTunnelEstablished();
    }
  }
 
  /// <summary>
  /// SOCKS4 CONNECT needs an IPv4 address. A host name is first replaced through CollectionHelper.A
  /// with the UseIPv6 flag from GetUsername; if that fails or still gives no IPv4 address, error
  /// 118 is thrown, and SendSocks4aConnect relies on that code.
  /// </summary>
  private void SendSocks4Connect() {
    byte[] address = EncodeAddress(remoteHost);
    if(!(address[0]==1)) {
      try {
        remoteHost = CollectionHelper.A(remoteHost, GetUsername());
        address = EncodeAddress(remoteHost);
      }catch(System.Exception) {
        throw new ConnectionException(118, "Firewall error. Only resolved ip addresses are accepted.");
      }
    }
    byte[] user = BufferHelper.HX(firewallOptions.W());
    // Layout: version 4, command 1, port high and low, four address bytes, user id, then a 0
    // terminator. For example, port 8080 gives 31 and 144, and user "bob" makes 12 bytes.
    byte[] request = new byte[user.Length + 9];
    request[0] = 4;
    request[1] = 1;
    request[2] = (byte) ((remotePort >> 8));
    request[3] = (byte) ((remotePort & 255));
    ArrayCopier.F(address, 1, request, 4, 4);
    ArrayCopier.F(user, 0, request, 8, user.Length);
    request[(request.Length-1)] = 0;
    this.SendRaw(request);
  }
 

  /// <summary>
  /// Reply byte 90 means granted. Other codes read socks4Errors at code minus 90, and codes outside
  /// the table are shown as "&lt;not known&gt;".
  /// </summary>
  private void ProcessSocks4Response(byte[] data, bool lineComplete) {
    if(data[1]==90) {
      OnTunnelEstablished();
    }
    else {
      String message;
      try {
        message = data[1] + ": " + socks4Errors[((data[1]-90))];
      }catch(System.Exception) {
        message = data[1] + ": <not known>";
      }
      throw new ConnectionException(118, "Firewall error. " + message + ".");
    }
  }
 
  private void SendSocks4aConnect() {
    try {
      SendSocks4Connect();
    }catch(ConnectionException ex) {
      if(ex.k()==118) {
        byte[] user = BufferHelper.HX(firewallOptions.W());
        byte[] address = EncodeAddress(remoteHost);
        int addressLength = address.Length;
        // 8 fixed bytes, the user and its 0, the name and its 0. For example, user "bob" and host
        // "db.local" give 8+3+1+8+1=21 bytes, and EncodeAddress's 2-byte type/length prefix is
        // skipped when copying.
        byte[] request = new byte[8+user.Length+1+(addressLength-2)+1];
        request[0]=(byte) 4;
        request[1]=(byte) 1;
        request[2]=(byte) ((remotePort>>8));
        request[3]=(byte) ((remotePort&255));
        request[4]=(byte) 0;
        request[5]=(byte) 0;
        request[6]=(byte) 0;
        request[7]=(byte) 1;
        ArrayCopier.F(user, 0, request, 8, user.Length);
        request[8+user.Length]=(byte) 0;
        ArrayCopier.F(address, 2, request, 9+user.Length, addressLength-2);
        request[request.Length-1]=(byte) 0;
        this.SendRaw(request);
      }else{
        throw ex;
      }
    }
  }
 
  /// <summary>
  /// Version 5 offering two methods: 0 (none) and 2 (user/password). The 2-byte reply names the
  /// chosen method.
  /// </summary>
  private void SendSocks5Greeting() {
    byte[] request = new byte[4];
    request[0]=(byte) 5;
    request[1]=(byte) 2;
    request[2]=(byte) 0;
    request[3]=(byte) 2;
    this.SendRaw(request);
  }
 
  /// <summary>
  /// User/password sub-negotiation: version 1, user length, user, password length, password. For
  /// example, "ab" and "xyz" give 8 bytes.
  /// </summary>
  private void SendSocks5Auth() {
    byte[] user = BufferHelper.HX(this.firewallOptions.W());
    byte[] password = BufferHelper.HX(this.firewallOptions.x());
    byte[] request = new byte[3+user.Length+password.Length];
    request[0]=(byte) 1;
    request[1]=(byte) user.Length;
    ArrayCopier.F(user, 0, request, 2, user.Length);
    request[2+user.Length]=(byte) password.Length;
    ArrayCopier.F(password, 0, request, 3+user.Length, password.Length);
    this.SendRaw(request);
  }

  /// <summary>
  /// Returns [1, a, b, c, d] for a dotted IPv4 address such as 10.1.2.3. A non-numeric part, more
  /// than four parts or no parts at all produce [3, length, name bytes] instead, so "db.local"
  /// gives 10 bytes and "" gives [3, 0].
  /// </summary>
  private byte[] EncodeAddress(string host) {
    StringTokenizer parts = new StringTokenizer(host, ".");
    byte[] result = new byte[5];
    result[0]=(byte) 1;
    int index=1;
    while(parts.r()) {
      try {
        if(index>4) {
          index = 6;
          break;
        }
        result[index++] = (byte) Int32.Parse(parts.Y().Trim());
      }catch(global::System.FormatException) {
        index = 6;
      }
    }
    // index is 1 when nothing was parsed, and 6 marks a rejected part or a fifth part.
    if((index==1) || (index==6)) {
      byte length = (byte) (host.Length);
      result = new byte[length+2];
      result[0]=(byte) 3;
      result[1]=length;
      ArrayCopier.F(BufferHelper.HX(host), 0, result, 2, length);
    }
    return result;
  }
 
  /// <summary>
  /// The 5-byte read takes version, reply, reserved, address type and the first address byte. The
  /// listener mode clears the endpoints so the bind replies can fill them in.
  /// </summary>
  private void SendSocks5Request() {
    socksBoundAddress = null;
    connection.SetMaxReadSize(5);
    if(firewallListener) {
      localHost = "";
      localPort = 0;
      remoteHost = "";
      remotePort = 0;
      this.SendSocks5Bind();
    }
    else {
      this.SendSocks5Connect();
    }
  }
 
  private void SendSocks5Connect() {
    byte[] address = EncodeAddress(remoteHost);
    int addressLength=address.Length;
    byte[] request = new byte[addressLength+5];
    request[0]=(byte) 5;
    request[1]=(byte) 1;
    request[2]=(byte) 0;
    ArrayCopier.F(address, 0, request, 3, addressLength);
    request[3+addressLength]=(byte) (remotePort>>8);
    request[4+addressLength]=(byte) (remotePort&255);
    SendRaw(request);
  }
 
  /// <summary>
  /// BIND with an empty name address and port 0: [5,2,0,3,0,0,0].
  /// </summary>
  private void SendSocks5Bind() {
    byte[] address = EncodeAddress("");
    int addressLength=address.Length;
    byte[] request = new byte[addressLength+5];
    request[0]=(byte) 5;
    request[1]=(byte) 2;
    request[2]=(byte) 0;
    ArrayCopier.F(address, 0, request, 3, addressLength);
    request[3+addressLength]=(byte) 0;
    request[4+addressLength]=(byte) 0;
    SendRaw(request);
  }
 
  /// <summary>
  /// Sizes the read for the rest of the reply address plus 2 port bytes. Type 1 reads 5 more, type
  /// 3 reads name length plus 2, and type 4 reads 17; other types throw 118. Only a listener keeps
  /// the partial address text.
  /// </summary>
  private void ReadSocks5AddressType(byte addressType, byte firstByte) {
    int length;
    String prefix;
    switch(addressType) {
      case (byte) 1:
        prefix = (firstByte&255) + ".";
        length = 5;
        break;
      case (byte) 3:
        prefix = "";
        length = (byte) (firstByte+2);
        break;
      case (byte) 4:
        prefix = BufferHelper.D(firstByte) + ":";
        length = 17;
        break;
      default:
        throw new ConnectionException(118, "Firewall error. " + BufferHelper.t(statusLine) + ".");
    }
    if(firewallListener) {
      socksBoundAddress=prefix;
    }
    this.proxyState = 4;
    this.connection.SetMaxReadSize(length);
  }
 
  private void ReadSocks5Address(byte[] data) {
    int port;
    if(socksBoundAddress==null) {
      this.OnTunnelEstablished();
      return;
    }
    try {
      int index;
      if(socksBoundAddress.EndsWith(".")) {
        index = 3;
        socksBoundAddress += ""+(data[0]&255)+"."+(data[1]&255)+"."+(data[2]&255);
      }else {
        if(socksBoundAddress.Length==0) {
          index = data.Length-2;
          socksBoundAddress = BufferHelper.S(data, 0, index);
        }else {
          for(index=0; index<15; index++) {
            socksBoundAddress += BufferHelper.D(data[index]);
            if(index<14) {
              socksBoundAddress += ":";
            }
          }
        }
      }
      port = ((data[index]&255)<<8)|(data[(index+1)]&255);
    }catch(System.Exception) {
      throw new ConnectionException(118, "Firewall error. " + BufferHelper.t(statusLine) + ".");
    }
    // The first BIND reply gives the proxy's listening endpoint and waits at state 3 for a second
    // reply. The second reply names the connecting peer and opens the tunnel.
    if(localHost.Length==0) {
      localHost = socksBoundAddress;
      localPort = port;
      proxyState = 3;
    }else {
      remoteHost = socksBoundAddress;
      remotePort = port;
      OnTunnelEstablished();
    }
    socksBoundAddress = null;
  }
 
  private void ProcessSocks5Response(byte[] data, bool lineComplete) {
    switch(proxyState) {
      case 1: {
       // Method 2 leads to the user/password step and method 0 goes straight to the request; 255
       // or any other method throws 118.
       if(data[1]==(byte) 2) {
          proxyState = 2;
          this.SendSocks5Auth();
          return;
        }
        if(data[1]==(byte) 0) {
          proxyState = 3;
          SendSocks5Request();
          return;
        }
        if(data[1]==(byte) 255) {
          proxyState = 0;
          throw new ConnectionException(118, "Firewall error. Authentication method not accepted by server.");
        }
        throw new ConnectionException(118, "Firewall error. Authentication method not accepted by server.");
      }
      case 2: {
        if(data[1]==(byte) 0) {
          proxyState = 3;
          SendSocks5Request();
          return;
        }
        throw new ConnectionException(118, "Firewall error. User " + firewallOptions.W() + " not accepted.");
      }
      case 3: {
        if(data[1]==(byte) 0) {
          ReadSocks5AddressType(data[3], data[4]);
          return;
        }
        String message;
        try {
          // Codes 1 to 8 are looked up, while larger codes fall outside the table and read
          // "Unassigned".
          message = data[1] + ": " + socks5Errors[data[1]];
        }catch(System.Exception) {
          message = data[1] + ": Unassigned";
        }
        throw new ConnectionException(118, "Firewall error." + message + ".");
      }
      case 4: {
        ReadSocks5Address(data);
        return;
      }
    }
  }
 
  /// <summary>
  /// Undoes the delimiter, read size and suspension changes made during proxy negotiation.
  /// </summary>
  private void RestoreReceiveSettings() {
    this.connection.SetDelimiter(this.receiveBytes);
    this.connection.SetMaxReadSize(this.receiveBufferSize);
    this.connection.SetSuspended(this.singleLineMode);
  }
 
  /// <summary>
  /// Runs when the socket connect finishes. A failure is reported and ends the connect. On success,
  /// a direct connection opens the tunnel at once, while a proxy connection saves the receive
  /// settings and sends the first request for the firewall type. A send failure closes the socket,
  /// and returns the state to 0 in waiting mode.
  /// </summary>
  internal void OnConnectComplete(ConnectionException error) {
    bool succeeded=(error==null);
    if(!succeeded) {
      this.FireStatus("Remote host disconnected.", error);
      ((BindPolicy)this).r(error);
      FinishConnectState(error);
      return;
    }
    ((ConnectionContext)this).GetBacklog();
    Mk();
    try {
      bool viaFirewall=((firewallOptions!=null) && (firewallOptions.j() != 0));
      if(!viaFirewall) {
        OnTunnelEstablished();
        return;
      }
      this.savedSuspended = connection.IsSuspended();
      this.savedDelimiter = this.connection.GetDelimiter();
      this.connection.SetSuspended(false);
      switch(firewallOptions.j()) {
        case 1: {
          // The basic HTTP path reads up to BindPolicy.he; statusLine null marks the status line
          // as still awaited.
          connection.SetDelimiter(BindPolicy.he);
          this.proxyResponse.w();
          statusLine = null;
          SendHttpConnect();
          break;
        }
        case 8: {
          // The digest and NTLM/Negotiate paths read line by line, so their parsers see complete
          // lines.
          connection.SetSuspended(true);
          this.proxyResponse.w();
          statusLine = null;
          digestAuthenticator.x();
          SendDigestConnect();
          break;
        }
        case 4:
        case 5: {
          connection.SetSuspended(true);
          this.proxyResponse.w();
          statusLine = null;
          SendNegotiateConnect();
          break;
        }
        case 2: {
          connection.SetDelimiter(BindPolicy.hc);
          // A SOCKS4 reply is exactly 8 bytes.
          connection.SetMaxReadSize(8);
          SendSocks4Connect();
          break;
        }
        case 6: {
          connection.SetDelimiter(BindPolicy.hc);
          connection.SetMaxReadSize(8);
          SendSocks4aConnect();
          break;
        }
        case 3: {
          proxyState = 1;
          connection.SetDelimiter(BindPolicy.hc);
          connection.SetMaxReadSize(2);
          SendSocks5Greeting();
          break;
        }
      }
    }catch(ConnectionException ex) {
      ((BindPolicy)this).r(ex);
      if(connectMode==1) {
        connectionState = 0;
      }
      try {
        this.connection.Disconnect(false, false);
      }catch(ConnectionException) {
      }
    }
  }
 
  /// <summary>
  /// Once an error is held in hj, further data is dropped. When connected, data completes a pending
  /// command reply or goes to outputStream, then reaches OnData. During negotiation it goes to the
  /// parser for the firewall type, and a parse error closes the socket.
  /// </summary>
  internal void ProcessSocksData(byte[] data, bool lineComplete) {
    if(hj != null) {
      return;
    }
    bool connected=(connectionState==2);
    if(connected) {
      if(responseText==null) {
        lineBuffer.x(data);
        // For example, with responseLength 4 and pieces of 3 and 2 bytes, the reply completes on
        // the second piece; wait-for-data is then switched off.
        bool complete = (lineComplete) || ((this.responseLength>0) && (this.lineBuffer.j()>=this.responseLength));
        if(complete) {
          responseText = (responseEncoding == null)?lineBuffer.G():BufferHelper.g(lineBuffer.f(), responseEncoding);
          lineBuffer.w();
          SetWaitForData(false);
        }
      }
      else {
        // A write failure on outputStream is passed to r rather than thrown.
        try {
          if(outputStream!=null) {
            outputStream.oK(data);
          }
        }catch(Exception ex) {
          ((BindPolicy)this).r(ex);
        }
      }
      // Data reaches OnData even when it also completed a command reply; with writeChunkSize set,
      // it is re-cut first.
      if(writeChunkSize>0) {
        this.DeliverInChunks(data, lineComplete);
      } else this.OnData(data, lineComplete);
    }
    else {
      try {
        if((firewallOptions == null) || (firewallOptions.j() == 0)) {
          object socket = connection.GetSocket();
          // Data for a direct connection that arrives before state 2 is held here. The loop calls
          // CollectionHelper.p on the lock until the state becomes 2 and then reprocesses the data
          // as connected traffic; it is dropped if the socket object changes or a disconnect
          // starts.
          while((socket==connection.GetSocket()) && (connectionState!=3)) {
            CollectionHelper.p(this.hm, 100);
            if(connectionState==2) {
              this.ProcessSocksData(data, lineComplete);
              break;
            }
          }
        }
        else {
          this.OnProcessData(data);
          switch(firewallOptions.j()) {
            case 1: {
              ProcessHttpTunnelResponse(data, lineComplete);
              break;
            }
            case 8: {
              this.ProcessDigestResponse(data, lineComplete);
              break;
            }
            case 4:
            case 5: {
              this.ProcessNegotiateResponse(data, lineComplete);
              break;
            }
            case 2:
            case 6: {
              this.ProcessSocks4Response(data, lineComplete);
              break;
            }
            case 3: {
              this.ProcessSocks5Response(data, lineComplete);
              break;
            }
          }
        }
      }catch(ConnectionException ex) {
        ((BindPolicy) this).r(ex);
        if(connectMode==1) {
          connectionState = 0;
        }
        try {
          this.connection.Disconnect(false, false);
        }
        catch(ConnectionException) {
        }
      }
    }
  }
     
     protected virtual void OnProcessData(byte[] data) {
     }
     /// <summary>
     /// A TLS layer ending during a connect always finishes that connect as failed, with hj or a
     /// 32000 error; at any other time in a non-idle state it finishes the disconnect. Proxy
     /// options are marked inactive either way.
     /// </summary>
     internal void OnSslConnectComplete(ConnectionException error) {
       bool noError=(error==null);
       if(!noError) {
         ((BindPolicy)this).r(error);
       }
       this.MN();
       handshakeState=0;
       if(connectionState==1) {
         this.FinishConnectState(hj==null?new ConnectionException(32000, "Could not establish connection."):hj);
       }
       else  {
         if(connectionState!=0) {
           FinishDisconnectState(hj);
         }
       }
       if(firewallOptions!=null) {
         this.firewallOptions.V(false);
       }
     }
     /// <summary>
     /// Forwarded only while connected; at other times it is ignored.
     /// </summary>
     internal void OnSocksError(ConnectionException error) {
       bool connected=(connectionState==2);
       if(connected) {
         O(error);
       }
     }
     /// <summary>
     /// Signals connected once state 2 is reached, except in start mode 1, where it waits for
     /// handshakeState 3.
     /// </summary>
     internal void CheckSslState() {
       bool ready=(this.connectionState==2);
       bool skip=!(sslStartMode==1);
       if(!skip) {
        ready=handshakeState==3;
       }
       skip=!ready;
       if(!skip) {
       SignalConnected();
       }
     }
     internal void ClearRenegotiationFlag() {
       this.extendedProtectionFlag = false;
     }
     /// <summary>
     /// When U() is false, builds SslClientHandshake; otherwise SslServerHandshake, configured with
     /// signature algorithms, ALPN, DH, receive size and CA paths. Both get the certificate,
     /// session, cache, protocols, host name, cipher list and renegotiation flag, and the filter is
     /// attached to the connection.
     /// </summary>
     private bool StartSsl(int timeout) {
       DataFilter filter;
       long deadline;
       int startState;
       lock(hm) {
         bool internalProvider=this.U();
         try {
           negotiating = true;
           filter=null;
           bool skip;
           if(!internalProvider) {
             filter=new SslClientHandshake(clientMode, useDefaultCredentials, GetSslSecurityFlags(), GetSslProvider(), GetSslSecurityFlagsValue(), reuseSslSession, this.certChainFlags, sspiIncludeCertChain);
             ((SslClientHandshake)filter).u(alpnExtension);
             // A cached session of the other handshake's type cannot be reused, so it is dropped.
             skip=(sslSession==null || sslSession is SslClientSession);
             if(!skip) sslSession=null;
           } else
           {
             filter=new SslServerHandshake(clientMode, GetSslSecurityFlagsValue());
             ((SslServerHandshake)filter).u(signatureAlgorithms);
             ((SslServerHandshake)filter).N(alpnExtension);
             ((SslServerHandshake)filter).r(this.allowWeakDhKeys);
             ((SslServerHandshake)filter).s(sslReceiveSize);
             ((SslServerHandshake)filter).T(this.caCertFilePaths);
             skip=(sslSession==null || sslSession is CacheEntry);
             if(!skip) sslSession=null;
           }
           filter.qE(this);
           filter.qK(clientCertificate);
           filter.Rz(IsEnabled());
           filter.qo(this.sslSession);
           filter.qR(this.entryCache);
           filter.qm(this.sslEnabledProtocols);
           // The host name is the remote host in client mode and the local host otherwise.
           filter.Rt(this.clientMode?this.GetRemoteHost():this.GetLocalHost());
           filter.qq(this.reuseSslSession);
           filter.qg(internalProvider?internalIncludeCertChain:sspiIncludeCertChain);
           filter.Rf(this.sslCipherSuites);
           filter.qi(this.allowRenegotiation);
           connection.AttachProtocol(filter);
           // A positive timeout pumps ProcessTimeout until handshakeState reaches 3 or the state
           // changes; the deadline is t() plus timeout*1000. A drop to state 0 throws the
           // handshake's own error when present, or error 32000.
           if(timeout>0) {
             deadline=ArrayCopier.t()+timeout*1000;
             startState=connectionState;
             while((handshakeState!=3) && (connectionState==startState)) {
               ProcessTimeout((int)(deadline-ArrayCopier.t()));
             }
             if(connectionState==0) {
               if(!internalProvider) {
                 SslClientHandshake clientHandshake = (SslClientHandshake)filter;
                 if(clientHandshake.S()!=null) throw clientHandshake.S();
               }
               else {
                 SslServerHandshake serverHandshake=(SslServerHandshake)filter;
                 if(serverHandshake.afj != null) throw serverHandshake.afj;
               }
               throw new ConnectionException(32000, "Remote host disconnected during SSL negotiation.");
             }
             if(!internalProvider) {
               this.negotiatedCipher=((SslClientHandshake)filter).H();
             }else {
               negotiatedCipher=((SslServerHandshake)filter).qX();
             }
           }
           return true;
         }finally {
           negotiating=false;
         }
       }
     }
     /// <summary>
     /// Reports the firewall step, when a proxy was used, and the remote connection as complete,
     /// then moves to the transport stage.
     /// </summary>
     private void OnTunnelEstablished() {
       ((ConnectionContext)this).GetBacklog();
       if(!((firewallOptions==null) || (firewallOptions.j()==0))) {
         this.FireStatus("Firewall connection complete.", (ConnectionException)null);
       }
       this.FireStatus("Remote host connection complete.", (ConnectionException)null);
       StartTransport();
     }
     /// <summary>
     /// Auto-receive is paused while TLS is set up. Mode 3 finishes at once; mode 1 runs StartSsl;
     /// mode 2 first waits for one line delimited by BindPolicy.v (handshakeState 1 to 2) and
     /// starts TLS on the next call. Any failure is recorded, ends the connect and closes the
     /// socket.
     /// </summary>
     private void StartTransport() {
       try {
         connection.SetAutoReceive(false);
         bool ready=true;
          switch(this.effectiveSocksVersion) {
            case 3: {
              break;
            }
            case 1: {
              // StartSsl receives kw when kx is non-zero, and 20 otherwise.
              ready=StartSsl((kx!=0)?kw:20);
              break;
            }
            case 2: {
              switch(this.handshakeState) {
                case 0: {
                  break;
                }
                case 1: {
                  handshakeState = 2;
                  connection.SetDelimiter(BindPolicy.v);
                  connection.SetAutoReceive(true);
                  return;
                }
                case 2: {
                  ready=StartSsl((kx!=0)?kw:20);
                  break;
                }
              }
              break;
            }
         }        
         // Settings are restored before FinishConnectState, so state 2 is never observed with
         // negotiation settings still active.
         if(ready) {
           RestoreReceiveSettings();
           FinishConnectState(null);
           connection.SetAutoReceive(this.waitForData);
           CollectionHelper.G(hm);
         }
       }catch(System.Exception ex) {
         ((BindPolicy)this).r(ex);
         this.FinishConnectState(this.S());
         try {
           connection.Disconnect(false, false);
         }catch(ConnectionException) {
         }
       }
     }
     /// <summary>
     /// Calls CollectionHelper.G on the lock, then repeatedly calls CollectionHelper.p until the
     /// dispatcher reports done via P() or an error is held in hj.
     /// </summary>
     internal void WaitForEvents() {
       CollectionHelper.G(hm);
       while(hj==null && !dispatcher.P()) {
         CollectionHelper.p(hm, 20);
       }
     }
     /// <summary>
     /// Appends the new data and delivers pieces of exactly writeChunkSize with lineComplete false.
     /// For example, size 4 and 10 buffered bytes give two 4-byte calls, and 2 bytes stay buffered.
     /// With size 0 or less everything held is delivered in one call.
     /// </summary>
     private void DeliverInChunks(byte[] data, bool lineComplete) {
       this.deliveringChunks=true;
       try {
         if((data!=null) && (data.Length>0)) {
           chunkBuffer.a(data);
         }
         while(chunkBuffer.j()>=writeChunkSize && chunkBuffer.j()>0) {
       if(writeChunkSize>0) {
        byte[] chunk = chunkBuffer.E(0, writeChunkSize);
        chunkBuffer = chunkBuffer.i(0, writeChunkSize);
        this.OnData(chunk, false);
       }else {
        data = chunkBuffer.f();
        chunkBuffer.w();
        this.OnData(data, lineComplete);
           }
         }
       }finally {
         this.deliveringChunks=false;
       }
     }

     /// <summary>
     /// Starts a disconnect under the lock, ignoring ConnectionException, then waits via
     /// WaitForCompletion.
     /// </summary>
     public override void OnDisconnect() {
       lock(hm) {
         try {
           ConnectCore(false, false);
         }catch(ConnectionException) {
         }
         this.WaitForCompletion();
       }
     }
     internal void RaiseMessage(String message) {
       RaiseEvent(message);
     }
     public virtual void OnConnectedChanged() {
     }
     /// <summary>
     /// Off the direct path, the message is queued and WaitForEvents is used; on the direct path it
     /// goes to proxyHandler when one is set.
     /// </summary>
     public virtual void RaiseEvent(string message) {
       bool direct=(((base.p==null) || ((object)CollectionHelper.D()==(object)base.p)));
       if(!direct) {
         this.dispatcher.Y(message);
         WaitForEvents();
       }
       else {
         bool noHandler=(proxyHandler==null);
         if(!noHandler) {
           proxyHandler.RaiseEvent(message);
         }
       }
     }
     
     internal void OnServerCertificate(byte[] certData, String subject, string issuer, string status, bool[] accept) {
       this.OnMessage(certData, subject, issuer, status, accept);
     }
     
     /// <summary>
     /// accept is a one-element array shared with the caller. acceptAnyCert sets it true; otherwise
     /// the pinned certificate and then chainCertificate are compared only while it is still false,
     /// with "*" accepting anything. The received certificate is stored and the handler sees, and
     /// may change, the result.
     /// </summary>
     public virtual void OnMessage(byte[] certData, string subject, String issuer, string status, bool[] accept) {
       bool direct;
       if(base.p != null) {
         direct = ((object)CollectionHelper.D() == (object)base.p);
       } else {
         direct = true;
       }
       
       if(!direct) {
         this.dispatcher.l(certData, subject, issuer, status, accept);
         this.WaitForEvents();
       }
       else {
         CertificateEntry2 expected=GetServerCertificate();
         CertificateEntry2 received=new CertificateEntry2(certData);
         if(acceptAnyCert) {
           accept[0]=true;
         }else {
           if(expected!=null) {
             byte[] expectedData = expected.Z();
             if(!accept[0] && expectedData.Length>0) {
               if(BufferHelper.l(expectedData, wildcardBytes)) {
                 accept[0]=true;
               }else {
                 accept[0]= BufferHelper.s(expectedData, received.Z());
               }
             }
           }
         }
         if(!accept[0] && chainCertificate != null) {
           byte[] chainData = chainCertificate.Z();
           if(chainData.Length>0) {
             if(BufferHelper.l(chainData, wildcardBytes)) {
               accept[0]=true;
             }else {
               accept[0]=BufferHelper.s(chainData, received.Z());
             }
           }
         }
         this.receivedCertificate=received;
         if(proxyHandler!=null) {
           proxyHandler.OnMessage(certData, subject, issuer, status, accept);
         }
       }
     }
     /// <summary>
     /// On success, records the negotiated session and disposes the previous one when a different
     /// session arrives. On failure, records the error and disconnects. The connect is finished on
     /// error or when connected, and handshakeState 3 ends StartSsl's wait.
     /// </summary>
     internal void OnSslComplete(ConnectionException error) {
       bool direct=((base.p==null) || ((object)CollectionHelper.D()==(object)base.p));
       if(!direct) {
         this.dispatcher.M(error);
         WaitForEvents();
       }else {
         if(error==null) {
           FireStatus("SSL handshake complete.", this.hj);
           if(connection.GetProtocol()!=null) {
             Object session=this.connection.GetProtocol().qy();
             // A null session or the same session as before leaves previousSession untouched.
             bool sameSession=(session==null || session.Equals(this.sslSession));
             if(!sameSession) {
               if(this.previousSession is global::System.IDisposable) {
                 ((global::System.IDisposable)previousSession).Dispose();
               }
               previousSession = session;
             }
             this.sslSession=session;
           }
         }
         else {
           ((BindPolicy)this).r(error);
           FireStatus("SSL connection broken.", this.hj);
           try {
             this.ConnectCore(false, false);
           }catch(ConnectionException) {
           }
         }
         bool skip=((connectionState!=2) && (error==null));
         if(!skip) {
           FinishConnectState(error);
         }
         handshakeState=3;
       }
     }
     internal void OnSslError(ConnectionException error, Object first, Object second) {
       if(error!=null) {
         ((BindPolicy)this).r(error);
         FireStatus("SSL connection broken.", this.hj);
       }
       else {
        FireStatus("SSL handshake complete.", this.hj);
       }
       this.FinishSslError(error, first, second, true);
     }

     /// <summary>
     /// With no error in hj, marks data as received and starts receiving; otherwise disconnects.
     /// The check runs twice and each run reads hj anew, then the same finish and handshakeState 3
     /// as OnSslComplete follow.
     /// </summary>
     internal void FinishSslError(ConnectionException error, Object first, Object second, bool flag) {
       bool failed=(hj!=null);
       if(!failed) {
         connection.SetReceivedData(true);
         connection.BeginReceive();
       }
       else {
       try {
         ConnectCore(false, false);
       }catch(ConnectionException) {
       }}
       failed=(hj!=null);
       if(!failed) {
         connection.SetReceivedData(true);
         connection.BeginReceive();
       }
       else {
       try {
         ConnectCore(false, false);
       }catch(ConnectionException) {
       }}
       bool skip=((connectionState!=2) && (error==null));
       if(!skip) {
         FinishConnectState(error);
       }
       handshakeState=3;
     }
     /// <summary>
     /// Sets extendedProtectionFlag and raises the connected event.
     /// </summary>
     private void SignalConnected() {
       extendedProtectionFlag = true;
       this.RaiseConnectedEvent();
     }
     /// <summary>
     /// Queued only when fireStatusFromMainThread is set, base.p is non-null and
     /// CollectionHelper.D() differs from it. A null error reports code 0 and "OK", and otherwise
     /// the error's code and description are reported.
     /// </summary>
     public void FireStatus(string message, ConnectionException error) {
       bool direct=!((fireStatusFromMainThread) && (base.p != null)) || ((object)CollectionHelper.D()==(object)base.p);
    if(!direct) {
         this.dispatcher.Y(message, error);
         WaitForEvents();
       }
       else {
         bool hasError=(!(error==null));
    if(!hasError) {
      NotifyConnectionStatus(message, 0, "OK", "");
         }
         else {
           NotifyConnectionStatus(message, error.k(), error.F(), "");
         }
       }
     }
    /// <summary>
    /// Sets state 2 on success and 0 on failure, and tells the proxy options whether the link is
    /// up. It raises the close event with the error, or with 0 and "OK"; a successful connect
    /// through a proxy also signals connected here.
    /// </summary>
    public void FinishConnectState(ConnectionException error) {
      bool direct= (base.p == null) || ((object)CollectionHelper.D()==(object)base.p);
      if(!direct) {
        this.dispatcher.I(error);
        WaitForEvents();
      }
      else {
        connectionState=(error==null)?2:0;
        if(this.firewallOptions!=null) { 
          this.firewallOptions.V(connectionState==2);
        }
     if(error!=null) { 
       RaiseCloseEvent(error.k(), error.F());
     }else{
       RaiseCloseEvent(0, "OK");
       bool direct2 =((firewallOptions==null) || (firewallOptions.j()==0));
    if(!direct2) {
      SignalConnected();
         }
       }
     }
    }
 
    /// <summary>
    /// Returns to idle, marks the proxy options inactive, reports "Remote host disconnected." and
    /// raises the disconnect event, with code 0 and "OK" when no error is given.
    /// </summary>
    public void FinishDisconnectState(ConnectionException error) {
      bool direct = (base.p == null) || ((object)CollectionHelper.D()==(object)base.p);
      if(!direct) {
        this.dispatcher.F(error);
        WaitForEvents();
      }
      else {
        handshakeState=0;
        connectionState=0;
        if(firewallOptions!=null) {
          this.firewallOptions.V(false);
        }
        this.FireStatus("Remote host disconnected.", error);
     if(error!=null) { 
       RaiseDisconnectEvent(error.k(), error.F());
     }else{
       RaiseDisconnectEvent(0, "OK");
         }
       }
     }
    /// <summary>
    /// Overridable forwarders to the IConnectionCallbacks sink; each drops the event when no sink
    /// is registered.
    /// </summary>
    public virtual void RaiseCloseEvent(int code, String description) {
      if(this.callbacks != null) {
           this.callbacks.x(code, description);
         }
     }
    
    /// <summary>
    /// detail is accepted but not passed on.
    /// </summary>
    public virtual void NotifyConnectionStatus(String connectionEvent, int code, String description, String detail) {
      if(this.callbacks != null) {
           this.callbacks.D(connectionEvent, code, description);
         }
     }
    public virtual void OnData(byte[] data, bool lineComplete) {
      if(this.callbacks != null) {
           this.callbacks.a(data, lineComplete);
         }
     }
    /// <summary>
    /// Empty hook for subclasses; nothing in this class calls it.
    /// </summary>
    public virtual void RaiseReceivedEvent(int code, byte[] data) {
     }
    public override void OnNotice(int code, string message) {
      if(this.callbacks != null) this.callbacks.F(code, message);
    }
    public virtual void RaiseConnectedEvent() {
      if(this.callbacks != null) {
           this.callbacks.d();
         }
     }
    
    public virtual void RaiseDisconnectEvent(int code, String description) {
      if(this.callbacks!=null) {
           this.callbacks.j(code, description);
         }
     }
   }
}

/*
 * Implements the client side of an SSH-2 session: it connects, runs the key exchange, checks the
 * server host key and authenticates the user before channels carry commands, terminals and
 * subsystems. ConnectToHost calls SetConnected, which runs RunHandshake; the base handshake hands
 * incoming packets to HandlePacket and HandleKexMessage, which move KexState from 1 to 3 while
 * HandleKeyExchangeReply checks the host key and derives keys, and AuthenticateUser then
 * negotiates a login method. Settings live in private fields written by the setters and
 * GetSetting, and InitializeDefaults restores them on construction and ResetState. Events reach
 * the connectionEvents and sshEvents sinks only when the owner or SetEventSink supplied such
 * objects.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace SftpServer {
  /// <summary>
  /// Every field below is also assigned in InitializeDefaults, so a new default must be set in both
  /// places or ResetState will not restore it.
  /// </summary>
  internal class SecureShellClient : SshSessionBase {
    /// <summary>
    /// When set, the first key exchange accepts the server only if this key's fingerprint equals
    /// the received one, which can override acceptAnyServerHostKey in either direction.
    /// </summary>
    private CertificateEntry2 expectedHostKey = null;

    private bool acceptAnyServerHostKey = false;

    /// <summary>
    /// Comma-separated fingerprints; a match with any entry accepts the host key, whatever the
    /// other checks decided.
    /// </summary>
    private string acceptedFingerprints = "";

    /// <summary>
    /// Stored in the same text form that ExtractKeyBlob splits into three space-separated parts;
    /// its blob is compared with the CA key found in a signed host key.
    /// </summary>
    private string serverCaKey="";

    private string signedSshCert="";

    private string userName = "";

    private string password = "";

    /// <summary>
    /// Null until the first key exchange stores the server's key; later exchanges in the same
    /// session must present a key with the same fingerprint.
    /// </summary>
    private CertificateEntry2 serverHostKey = null;

    private string passwordPrompt = "";

    /// <summary>
    /// Read back through CloseSocket; AuthenticateUser treats 6 as custom authentication and 5 as a
    /// precondition for GSS-API, while the default 2 enables neither.
    /// </summary>
    private int authMode = 2;

    /// <summary>
    /// When true the first user-auth request names the "none" method, so the server's reply lists
    /// the methods it accepts.
    /// </summary>
    private bool useNone = true;

    /// <summary>
    /// When true each method is tried at most once, which ends the AuthenticateUser loop once every
    /// offered method has failed.
    /// </summary>
    private bool doNotRepeatAuthMethods = true;

    private string kerberosRealm = null;

    private bool kerberosDelegation = true;

    private bool allowRejectedSignature = false;

    private int gssapiMechanisms = 0;

    /// <summary>
    /// Order is the preference order SelectSigningAlgorithm walks when no signed certificate is
    /// configured.
    /// </summary>
    private string pubKeyAuthSigAlgorithms = "ssh-rsa,ssh-dss,ecdsa-sha2-nistp256,ecdsa-sha2-nistp384,ecdsa-sha2-nistp521";


    private SshEvents sshEvents = null;
    private ConnectionEvents connectionEvents = null;


    /// <summary>
    /// The owner may implement ConnectionEvents, SshEvents, both or neither; each matching
    /// interface becomes a sink, and the base receives no sink object here.
    /// </summary>
    public SecureShellClient(object owner, object context) : base(owner, null, context) {
      if (owner is ConnectionEvents) {
        connectionEvents = (ConnectionEvents) owner;
      }

      if (owner is SshEvents) {
        sshEvents = (SshEvents) owner;
      }

      InitializeDefaults();
    }

    /// <summary>
    /// Besides the fields, sets the client version string through GB and the preferred group size
    /// for group key exchange.
    /// </summary>
    private void InitializeDefaults() {
      expectedHostKey = null;
      acceptAnyServerHostKey = false;
      acceptedFingerprints = "";
      serverCaKey = "";
      signedSshCert = "";
      userName = "";
      password = "";
      serverHostKey = null;
      passwordPrompt = "";
      authMode = 2;
      useNone = true;
      doNotRepeatAuthMethods = true;
      kerberosRealm = null;
      kerberosDelegation = true;
      allowRejectedSignature = false;
      gssapiMechanisms = 0;
      pubKeyAuthSigAlgorithms = "ssh-rsa,ssh-dss,ecdsa-sha2-nistp256,ecdsa-sha2-nistp384,ecdsa-sha2-nistp521";
      GB("SSH-2.0-IP*Works! SSH Client 2016");
      preferredDhGroupBits = 1024;
    }

    /// <summary>
    /// Checks both interfaces independently, so one object can receive both event streams; an
    /// object of neither type leaves the current sinks unchanged.
    /// </summary>
    public override void SetEventSink(object sink) {
      if (sink is ConnectionEvents) {
        connectionEvents = (ConnectionEvents) sink;
      }

      if (sink is SshEvents) {
        sshEvents = (SshEvents) sink;
      }

      base.SetEventSink(sink);
    }

    /// <summary>
    /// After this every notification method below becomes a no-op because each checks its sink for
    /// null.
    /// </summary>
    public override void ClearEventSink() {
      connectionEvents = null;
      sshEvents = null;
      base.ClearEventSink();
    }

    public CertificateEntry2 GetExpectedHostKey() {
      return expectedHostKey;
    }

    /// <summary>
    /// Returns the accept-any-server-host-key flag that HandleKeyExchangeReply uses as its starting
    /// decision.
    /// </summary>
    public bool GetServiceName() {
      return acceptAnyServerHostKey;
    }

    public string GetUsername() {
      return userName;
    }

    public string GetPassword() {
      return password;
    }

    /// <summary>
    /// Returns authMode; AuthenticateUser calls this to pick custom or GSS-API authentication.
    /// </summary>
    public int CloseSocket() {
      return authMode;
    }

    /// <summary>
    /// Returns the GSS-API mechanism selection that AuthenticateUser turns into the OID list it
    /// offers.
    /// </summary>
    public int GetDescription() {
      return gssapiMechanisms;
    }

    /// <summary>
    /// Returns the configured server CA key text.
    /// </summary>
    public string GetBacklog() {
      return serverCaKey;
    }

    public void SetExpectedHostKey(CertificateEntry2 hostKey) {
      expectedHostKey = hostKey;
    }

    public void SetExclusiveAddress(bool accept) {
      acceptAnyServerHostKey = accept;
    }

    public void SetUsername(string user) {
      userName = user;
    }

    public void SetPassword(string value) {
      password = value;
    }

    public void SetAuthMode(int mode) {
      authMode = mode;
    }

    public void SetGssapiMechanism(int mechanisms) {
      gssapiMechanisms = mechanisms;
    }

    /// <summary>
    /// Besides storing the key, rebuilds the host key algorithm list passed to GG so the RSA
    /// certificate type appears only when BufferHelper.Hi(caKey) is false.
    /// </summary>
    public void SetServerCaKey(string caKey) {
      serverCaKey = caKey;

      // Allow certificates for known key types.
      string [] knownTypes = GetUserName();

      // Include the RSA certificate type when a CA key is specified.
      ConnectionIdQueue alist = new ConnectionIdQueue();
      // Placing the certificate type first puts it ahead of every other known type in the list
      // given to GG.
      if (!BufferHelper.Hi(caKey)) alist.Add("ssh-rsa-cert-v01@openssh.com");

      // Add the remaining known key types.
      int k = 0;
      while (k < knownTypes.Length) {
        // Skips the certificate type while copying, so it is never listed twice and is dropped
        // entirely when no CA key applies.
        if (!BufferHelper.w(knownTypes[k], "ssh-rsa-cert-v01@openssh.com")) alist.Add(knownTypes[k]);
        k++;
      }

      // The array is rebuilt with exactly alist.k() slots, so the removed or added certificate
      // type changes its length.
      knownTypes = new String[alist.k()];

      // Setup the array of available algorithms.
      k = 0;
      while (k < alist.k()) {
        knownTypes[k] = (String) alist.C(k);
        k++;
      }

      GG(knownTypes);
    }

    /// <summary>
    /// Local defaults are restored before the base resets, so nothing here keeps values from the
    /// previous session.
    /// </summary>
    public override void ResetState() {
      InitializeDefaults();
      base.ResetState();
    }

    /// <summary>
    /// Each branch returns the current value as text when setting.I() is false and otherwise stores
    /// the supplied value; after a store the method returns an empty string, and unknown names pass
    /// to the base.
    /// </summary>
    protected internal override string GetSetting(SettingReader setting) {
      if (setting.I("UseNone")) {
        if (!setting.I()) {
          return "" + useNone;
        }
        useNone = setting.w();
      } else if (setting.I("AcceptAnyServerCert") || setting.I("SSHAcceptAnyServerHostKey")) {
        if (!setting.I()) {
          // Reads through the getter and writes through SetExclusiveAddress below, both of which
          // map to acceptAnyServerHostKey.
          return "" + GetServiceName();
        }
        SetExclusiveAddress(setting.w());
      } else if (setting.I("SSHAcceptServerHostKeyFingerPrint")) {
        if (!setting.I()) {
          return acceptedFingerprints;
        }
        acceptedFingerprints = setting.C();
      } else if (setting.I("SSHAcceptServerCAKey")) {
        if (!setting.I()) {
          return GetBacklog();
        }
        // Goes through SetServerCaKey so the host key algorithm list is rebuilt along with the
        // stored key.
        SetServerCaKey(setting.C());
      } else if (setting.I("DoNotRepeatAuthMethods")) {
        if (!setting.I()) {
          return "" + doNotRepeatAuthMethods;
        }
        doNotRepeatAuthMethods = setting.w();
      } else if (setting.I("ClientSSHVersion") || setting.I("ClientSSHVersionString")) {
        if (!setting.I()) {
          return dL();
        }
        GB(setting.C());
      } else if (setting.I("KerberosRealm")) {
        if (!setting.I()) {
          return kerberosRealm;
        }
        kerberosRealm = setting.r();
      } else if (setting.I("KerberosDelegation")) {
        if (!setting.I()) {
          return "" + kerberosDelegation;
        }
        kerberosDelegation = setting.w();
      } else if (setting.I("GSSAPIMechanisms")) {
        if (!setting.I()) {
          return "" + GetDescription();
        }
        SetGssapiMechanism(setting.H());
      } else if (setting.I("KerberosCacheCredentials")) {
        if (!setting.I()) {
          return "" + GssapiContext.H();
        }
        GssapiContext.Y(setting.w());
      } else if (setting.I("KerberosCacheExpiration")) {
        if (!setting.I()) {
          return "" + GssapiContext.r();
        }
        GssapiContext.V(setting.H());
      } else if (setting.I("KerberosReleaseCachedCredentials")) {
        // Acts on the name alone and never returns a value; the call falls through to the
        // empty-string return.
        GssapiContext.x();
      } else if (setting.I("PreferredDHGroupBits")) {
        if (!setting.I()) {
          return "" + preferredDhGroupBits;
        }
        // The requested size passes through AlgorithmDefaults.FF before being stored, and
        // DisconnectAll later sends it between the fixed 1024 and 8192 bounds.
        preferredDhGroupBits = AlgorithmDefaults.FF(setting.H());
      } else if (setting.I("AllowRejectedSignature")) {
        if (!setting.I()) {
          return "" + allowRejectedSignature;
        }
        allowRejectedSignature = setting.w();
      } else if (setting.I("UpdateTerminalSize") && !setting.I()) {
        string[] sresult = BufferHelper.x(setting.C(), ",");
        if (sresult.Length == 4) {
          // The parts are channel id, width, height and a flag; for "3,800,600,true" the sizes are
          // sent as pixels, while any other last part sends them as columns and rows.
          ResizeTerminal(GetChannelById(sresult[0]), (int) BufferHelper.Hq(sresult[1]), (int) BufferHelper.Hq(sresult[2]), (x(sresult[3], "true") == 0));
        }
      } else if (setting.I("SignedSSHCert")) {
        if (!setting.I()) {
          return "" + signedSshCert;
        }
        signedSshCert = setting.C();
      } else if (setting.I("SSHPubKeyAuthSigAlgorithms")) {
        if (!setting.I()) {
          return "" + pubKeyAuthSigAlgorithms;
        }
        pubKeyAuthSigAlgorithms = setting.r();
      } else if (setting.I("PasswordPrompt")) {
        if (!setting.I()) {
          return passwordPrompt;
        }
        passwordPrompt = setting.C();
      } else {
        return base.GetSetting(setting);
      }

      return "";
    }
 
    /// <summary>
    /// The lock on hm serializes connecting with SetConnected, and the finally block runs
    /// base.CloseSocket whether the handshake succeeded or threw.
    /// </summary>
    public void ConnectToHost(string host, int port) {
      lock(hm){
      try {
        SetRootDirectory(host);
        base.O(port);
        SetConnected(true);
      } finally {
        base.CloseSocket();
      }}
    }
 
    /// <summary>
    /// Connecting while already connected is refused with code 104; disconnecting when not
    /// connected does nothing.
    /// </summary>
    public void SetConnected(bool connect) {
      lock(hm){
      if (connect) {
        if (IsConnected()) {
          string message = "Already connected. If you want to reconnect, close the current connection first.";
          throw new ConnectionException(104, message);
        } else {
          try {
            RunHandshake();
          } catch (System.Exception ex) {
            // Tears down the half-open connection before rethrowing, so a failed handshake never
            // leaves IsConnected true.
            ConnectInternal(false);
            if (ex is ConnectionException) {
              // A ConnectionException is rewrapped as is, while any other exception becomes code
              // 1036 with its text appended.
              throw new ConnectionException(ex);
            }

            string sl0 = "SSH connection failed: " + ConnectionException.Y(ex);
            throw new ConnectionException(ex, 1036, sl0);
          }
        } 
      } else if (IsConnected()) {
        // Channels are cleared before the connection is dropped so no channel outlives the
        // session.
        Channels.Clear();
        ConnectInternal(false);
      }}
    }
 
    /// <summary>
    /// Order matters: the host key from any previous session is cleared first so
    /// HandleKeyExchangeReply treats this exchange as the first, the base handshake must finish
    /// before user authentication, and the service requested here is ssh-connection.
    /// </summary>
    protected internal override void RunHandshake() {
      ResetTimeoutState();
      serverHostKey = null;
      SetReceiveBytes(BindPolicy.v);
      SetNtlmFlag(true);
      ConnectCore(true, true);
      base.RunHandshake();
      AuthenticateUser("ssh-connection");
      base.CloseSocket();
    }
 
    public void Stop() {
      SetConnected(false);
    }
 
    public void GetPromptText() {
      PerformKeyExchange();
    }
 
    /// <summary>
    /// The returned text is channel.H(), the same value the terminal and service methods log as the
    /// channel number.
    /// </summary>
    public string ExecuteCommand(string command) {
      RemoteEntry channel = base.Q(command, (System.Object[]) null);
      return "" + channel.H();
    }
 
    public string ExecuteCommandOnChannel(string host, int port, string originHost, int originPort) {
      RemoteEntry channel = base.OpenChannelWithArgs(host, port, originHost, originPort);
      return "" + channel.H();
    }
 
    public void OpenTerminal(string channelId, string terminalType, int columns, int rows, bool usePixels, string modes) {
      RequestPseudoTerminal(GetChannelById(channelId), terminalType, columns, rows, usePixels, modes);
    }
 
    public void StartService(string channelId, string requestType, string arguments) {
      RequestService(GetChannelById(channelId), requestType, arguments);
    }
    
    /// <summary>
    /// Port 22 is the standard SSH port.
    /// </summary>
    protected internal override void UseDefaultPort() {
      SetRemotePort(22);
    }

    protected internal override string SelectAlgorithm(string[] clientList, string[] serverList) {
      return SshSessionBase.O(clientList, serverList);
    }

    /// <summary>
    /// Stores the client's value in base.J, which HandleGroupKeyExchangeGroup later writes into the
    /// group exchange init packet.
    /// </summary>
    public override void SendKeyExchangeValue(BigNumber value) {
      base.J = value;
    }

    public override void ReceiveKeyExchangeValue(BigNumber value) {
      DhPublicValue = value;
    }

    /// <summary>
    /// Derives SessionId from the server's public value, the client's private value and the prime,
    /// so both Dh values and DhPrime must be set before this runs.
    /// </summary>
    public override void OnKeysExchanged() {
      SessionId = DhPublicValue.D(DhPrivateValue, DhPrime);
    }

    public override void SendVersionString(string version) {
      alb = version;
    }

    public override void ReceiveVersionString(string version) {
      b = version;
    }

    public override string GetMacName() {
      return b;
    }

    public override void SendCookie(byte[] cookie) {
      alc = cookie;
    }

    public override void ReceiveCookie(byte[] cookie) {
      ald = cookie;
    }

    /// <summary>
    /// After the base reads the algorithm lists, a key exchange algorithm for which
    /// AlgorithmDefaults.F is true starts group exchange; otherwise the client generates its own
    /// values and sends them directly in message 30.
    /// </summary>
    protected internal override void ReadAlgorithmList(SftpPacket packet) {
      base.ReadAlgorithmList(packet);
      if (AlgorithmDefaults.F(KeyExchangeAlgorithm)) {
        DisconnectAll();
      } else {
        GenerateDhKeys();
        LogMessage("Sending Diffie-Hellman key exchange initialization request.");
        packet = SshSessionBase.CreatePacket(30);
        packet.oX(dP().D());
        SendPacketInternal(packet, true);
      }
    }

    /// <summary>
    /// Sends the group exchange request (message 34) with minimum 1024, preferred
    /// preferredDhGroupBits and maximum 8192 bits; with the default 1024 the server may choose any
    /// prime from 1024 to 8192 bits.
    /// </summary>
    protected internal void DisconnectAll() {
      LogMessage("Sending Diffie-Hellman Group key exchange initialization request.");
      SftpPacket packet = SshSessionBase.CreatePacket(34);
      packet.oh(1024);
      packet.oh(preferredDhGroupBits);
      packet.oh(8192);
      SendPacketInternal(packet, true);
    }

    /// <summary>
    /// Reads the server's prime and generator, picks SHA-256 when the algorithm equals
    /// AlgorithmDefaults.n and SHA-1 otherwise, then sends the client value in message 32.
    /// </summary>
    protected internal void HandleGroupKeyExchangeGroup(SftpPacket packet) {
      DhPrime = new BigNumber(1, packet.j());
      DhGenerator = new BigNumber(1, packet.j());
      int bits = DhPrime.c();
      try {
        if (KeyExchangeAlgorithm.Equals(AlgorithmDefaults.n)) {
          akz = SecureRandomSource.r("SHA256");
        } else {
          akz = SecureRandomSource.r("SHA1");
        }

      } catch (System.Security.Cryptography.CryptographicException ex) {
        string message = "Cannot set diffie-hellman group: " + ConnectionException.Y(ex);
        // A hash that cannot be created ends the exchange with code 1034 rather than letting the
        // crypto exception escape.
        throw new ConnectionException(1034, message);
      }

      // The random value is sized from the prime: a 2048-bit prime gives 2048 / 8 = 256 random
      // bytes.
      SendDhValue(new BigNumber(SecureRandomSource.p(bits / 8)));
      LogMessage("Sending Diffie-Hellman group exchange init message. Server selected safe prime with order of " + bits + " bits.");
      packet = SshSessionBase.CreatePacket(32);
      packet.oX(base.J.D());
      SendPacketInternal(packet, true);
    }

    /// <summary>
    /// Handles the server's reply in both exchange styles: checks the host key, reads the server's
    /// value and signature, computes the exchange hash, verifies the signature and derives the
    /// session keys, in that order.
    /// </summary>
    protected internal void HandleKeyExchangeReply(SftpPacket packet) {
      LogMessage("Verifying server's Diffie-Hellman key exchange response.");
      byte[] hostKeyBlob = packet.j();
      // The raw host key blob is recorded before any parsing, since parsing may replace the key
      // used for verification.
      SetSessionIdentifier(hostKeyBlob);
      byte[] caKey = BindPolicy.hc;
      bool signedKeyValid = false;
      string certSubject = "";
      string certIssuer = "";
      CertificateEntry2 hostKey = null;
      // For an RSA certificate the plain key, its CA key and the certificate's validity come from
      // ParseSignedHostKey; X.509 keys supply subject and issuer for the event; any other type is
      // used as it is.
      if (BufferHelper.w(ServerHostKeyAlgorithm, "ssh-rsa-cert-v01@openssh.com")) {
        System.Collections.Hashtable parsed = ParseSignedHostKey(hostKeyBlob);
        hostKey = new CertificateEntry2(10, (byte[]) CollectionHelper.k(parsed, "HostKey"), "", "");
        caKey = (byte[]) CollectionHelper.k(parsed, "CAKey");
        signedKeyValid = BufferHelper.w("true", (string) CollectionHelper.k(parsed, "Result"));
      } else if (SshSessionBase.IsX509Algorithm(ServerHostKeyAlgorithm)) {
        hostKey = new CertificateEntry2(hostKeyBlob);
        certSubject = hostKey.wh();
        certIssuer = hostKey.wP();
      } else {
        hostKey = new CertificateEntry2(10, hostKeyBlob, "", "");
      }

      // A null serverHostKey marks the first exchange of the session; only then do the trust
      // checks and the authentication event run.
      if (null == serverHostKey) {
        serverHostKey = hostKey;
        // The decision is kept in a one-element array so the authentication event handler can
        // change it.
        bool[] a0 = new bool[1];
        a0[0] = acceptAnyServerHostKey;
        bool[] accept = a0;
        if (null != expectedHostKey) {
          KeyFingerprint expected = expectedHostKey.fG();
          KeyFingerprint actual = serverHostKey.fG();
          if ((null != expected) && (null != actual)) {
            accept[0] = expected.Equals(actual);
          }
        }

        string fingerprint = serverHostKey.fA();
        if ( null != acceptedFingerprints && 0 < acceptedFingerprints.Length) {
          string[] fingerprints = BufferHelper.g(acceptedFingerprints, ",", true, false);
          if (null != fingerprints) foreach (string name in fingerprints) accept[0] |= BufferHelper.w(fingerprint, name);
        }

        // CA trust is consulted only when nothing else has accepted the key, the certificate
        // verified, it carried a CA key and a server CA key is configured; the key blobs must then
        // match.
        if (!accept[0] && signedKeyValid != false && caKey.Length > 0 && !BufferHelper.Hi(serverCaKey)) {
          if (BufferHelper.l(caKey, ExtractKeyBlob(serverCaKey, null))) accept[0] = true;
        }

        // The handler sees the decision reached so far and has the final word; a false result
        // aborts with code 1030.
        NotifyServerAuthentication(hostKeyBlob, fingerprint, ServerHostKeyAlgorithm, certSubject, certIssuer, "", accept);
        if (!accept[0]) {
          throw new ConnectionException(1030, "Server's host key has been rejected by user.");
        }
      } else {
        // On a later exchange no event is raised; the key must match the stored fingerprint or the
        // connection fails with code 1030.
        LogMessage("Verifying that server's host key matches original.");
        KeyFingerprint received = hostKey.fG();
        KeyFingerprint original = serverHostKey.fG();
        bool matches = false;
        if ((null != received) && (null != original)) {
          matches = received.Equals(original);
        }

        if (!matches) {
          throw new ConnectionException(1030, "Server's host key was different during key renegotiation.");
        }

        LogMessage("Verified server's host key matched original.");
      }

      // These fields must be read after the host key because the reply carries host key, server
      // value and signature in that order.
      this.ReceiveKeyExchangeValue(new BigNumber(1, packet.j()));
      byte[] signature = packet.j();
      ComputeExchangeHash();
      // A certificate's signature is checked as a plain ssh-rsa signature because
      // ParseSignedHostKey rebuilt the key as ssh-rsa.
      string sl1 = ServerHostKeyAlgorithm.Equals("ssh-rsa-cert-v01@openssh.com") ? "ssh-rsa" : ServerHostKeyAlgorithm;
      if (!VerifySignature(serverHostKey, sl1, signature, GetSessionId())) {
        throw new ConnectionException(1031, "Cannot verify server host key.");
      }

      LogMessage("Diffie-Hellman key exchange complete. Calculating key sets.");
      DeriveKeys();
      // When SendAsciiDebug is true the client's new keys are not switched on here.
      if (!SendAsciiDebug) {
        OnKeyExchangeStarted();
      }
    }

    /// <summary>
    /// The new keys message (21) must go out before the outgoing keys change, so the server can
    /// still read it under the old keys.
    /// </summary>
    protected internal override void OnKeyExchangeStarted() {
      LogMessage("Sending new key packet to server. Setting client keys.");
      SendPacketInternal(SshSessionBase.CreatePacket(21), true);
      InitEncryption(ali, alk, alj, all, alm, alp);
    }

    /// <summary>
    /// Switches incoming traffic to the new server keys once the server's new keys message has
    /// arrived.
    /// </summary>
    protected internal override void OnChannelClosed() {
      LogMessage("Received new key packet from server. Setting server keys.");
      InitDecryption(alq, als, alr, alt, alu, base.v);
    }

    /// <summary>
    /// Walks the configured algorithm names in order and returns the first one that fits the client
    /// key type from GetKeyType: 1 pairs with RSA, 2 with DSS and 3 with ECDSA.
    /// </summary>
    private string SelectSigningAlgorithm() {
      string separator = ",";
      // The trailing separator keeps the list non-empty, so a null setting still gives one pass
      // through the loop.
      string list = separator;
      if (null != pubKeyAuthSigAlgorithms) {
        list = pubKeyAuthSigAlgorithms + list;
      }

      string[] names = BufferHelper.g(list, ",", true, true);
      for (int k = 0; k < names.Length; k++) {
        string name = names[k].Trim();

        // When BufferHelper.Hi(pubKeyAuthSigAlgorithms) is true, every name matches and only the
        // key type decides the result.
        if ((BufferHelper.Hi(pubKeyAuthSigAlgorithms) || BufferHelper.w(name, "ssh-rsa")) && (GetKeyType() == 1)) {
          return "ssh-rsa";
        }

        if ((BufferHelper.Hi(pubKeyAuthSigAlgorithms) || BufferHelper.w(name, "ssh-dss")) && (GetKeyType() == 2)) {
          return "ssh-dss";
        }

        if ((BufferHelper.Hi(pubKeyAuthSigAlgorithms) || BufferHelper.w(name, "ecdsa-sha2-nistp256") || BufferHelper.w(name, "ecdsa-sha2-nistp384") || BufferHelper.w(name, "ecdsa-sha2-nistp521")) && (GetKeyType() == 3)) {
          // For ECDSA the algorithm name is read from the key blob itself, so the curve size comes
          // from the key, not from the configured name.
          byte[] keyBlob = GetPublicKeyBlob();
          SftpPacket reader = new SftpPacket(keyBlob);
          return reader.c();
        }

        // X.509 names are picked only when named explicitly and base.GetUsername().fe() is false.
        if (BufferHelper.w(name, "x509v3-sign-rsa") && (GetKeyType() == 1) && !(base.GetUsername().fe())) {
          return "x509v3-sign-rsa";
        }

        if (BufferHelper.w(name, "x509v3-sign-dss") && (GetKeyType() == 2) && !(base.GetUsername().fe())) {
          return "x509v3-sign-dss";
        }
      }

      // Falling out of the loop is always an error; the message names the configured list when one
      // was given.
      if (BufferHelper.Hi(pubKeyAuthSigAlgorithms)) {
        string message = "Can not find a valid client signing algorithm.";
        throw new ConnectionException(1032, message);
      } else {
        string message = "The client signing algorithm is not available: " + pubKeyAuthSigAlgorithms;
        throw new ConnectionException(1032, message);
      }
    }

    /// <summary>
    /// Runs the user authentication exchange for the given service, repeating method attempts until
    /// the server answers with success (52) or every usable method is used up.
    /// </summary>
    protected internal void AuthenticateUser(string service) {
      RequestService("ssh-userauth");
      LogMessage("Authenticating user for service \"" + service + "\".");
      SftpPacket request = SshSessionBase.CreatePacket(50);
      request.C(userName, "UTF-8");
      request.C(service, "US-ASCII");
      // The "none" request is the probe that makes the server reply with its list of allowed
      // methods.
      if (useNone) {
        request.C("none", "US-ASCII");
      } else {
        request.oA("");
        request.oR(false);
      }

      LogMessage("Requesting user's authentication mechanism list from SSH host.");
      // N sends the request and waits for one of the listed message types; an immediate 52 skips
      // the whole loop.
      SftpPacket response = N(request, new byte[]{52, 51});
      string methods = "";
      if (SshSessionBase.ReadMessageType(response) != 52) {
        methods = response.c();
      }

      // Slots 2 to 5 mark password, public key, keyboard-interactive and GSS-API as tried; slot 0
      // stands for the initial probe.
      bool[] attempted = new bool[7];
      attempted[0] = true;
      // Every pass builds a fresh request header, and the checks below pick one method in fixed
      // priority: custom, public key, GSS-API, password, keyboard-interactive.
      while (SshSessionBase.ReadMessageType(response) != 52) {
        string[] available = BufferHelper.x(methods, ",");
        string methodName = "Anonymous";
        request = SshSessionBase.CreatePacket(50);
        request.C(userName, "UTF-8");
        request.C(service, "US-ASCII");
        if (CloseSocket() == 6) {
          LogMessage("Attempting custom authentication.");
          // Custom authentication relays each server message to the event handler as text through
          // EncodeBase642 and sends the handler's reply back through DecodeBase64 until the server
          // answers 52 or 51.
          while (true) {
            string[] authData = new string[1];
            authData[0] = EncodeBase642(response.T());

            NotifyCustomAuth(authData);
            request = new SftpPacket();
            request.oh(0);
            request.oq(0);
            request.oo(DecodeBase64(authData[0]));
            response = N(request, BindPolicy.hc);
            if (SshSessionBase.ReadMessageType(response) == 52 || SshSessionBase.ReadMessageType(response) == 51) break;
          }
        } else if (BufferHelper.c(available, "publickey") && GetKeyType() != 0 && !(attempted[3])) {
          methodName = "Public key";
          LogMessage("Attempting public key authentication.");
          byte[] keyBlob = BindPolicy.hc;
          string keyAlgorithm = "";
          // A configured signed certificate supplies both the algorithm name and the key blob;
          // otherwise they come from the client key through SelectSigningAlgorithm.
          if (!BufferHelper.Hi(signedSshCert)) {
            string[] certAlgorithm = new string[1];
            keyBlob = ExtractKeyBlob(signedSshCert, certAlgorithm);
            keyAlgorithm = certAlgorithm[0];
            if (keyBlob.Length == 0) LogMessage("Failed to parse 'SignedSSHCert': \"" + signedSshCert + "\".");
          } else {
            keyAlgorithm = SelectSigningAlgorithm();
            keyBlob = GetSignatureKeyBlob(keyAlgorithm);
          }

          request.C("publickey", "US-ASCII");
          // The first request carries no signature; it only asks whether the server would accept
          // this key, and 60 means it would.
          request.oR(false);
          request.oA(keyAlgorithm);
          request.oX(keyBlob);
          response = N(request, new byte[]{60, 51, 52});
          if (SshSessionBase.ReadMessageType(response) == 60) {
            request = SshSessionBase.CreatePacket(50);
            request.C(userName, "UTF-8");
            request.C(service, "US-ASCII");
            request.C("publickey", "US-ASCII");
            request.oR(true);
            request.oA(keyAlgorithm);
            request.oX(keyBlob);
            SftpPacket signedData = new SftpPacket();
            // The signature covers a copy of the exchange hash followed by the request bytes from
            // offset 5 on, as ssh-userauth requires.
            signedData.oX(GetExchangeHashCopy());
            signedData.oo(request.z(5));
            SignData(request, signedData.T(), keyAlgorithm);
            response = N(request, new byte[]{52, 51});
            // With allowRejectedSignature set, a failure after signing is replaced by a success
            // packet, so the loop ends as if authentication succeeded.
            if (SshSessionBase.ReadMessageType(response) == 51 && allowRejectedSignature) {
              response = SshSessionBase.CreatePacket(52);
            }
          }

          // With doNotRepeatAuthMethods false the flag is never set and the method can be chosen
          // again on the next pass.
          if (doNotRepeatAuthMethods) {
            attempted[3] = true;
          }
        } else if (BindPolicy.E && BufferHelper.c(available, "gssapi-with-mic") && CloseSocket() == 5 && !(attempted[5])) {
          methodName = "GSS-API with MIC";
          LogMessage("Attempting GSS-API with MIC authentication.");
          request.C("gssapi-with-mic", "US-ASCII");
          GssapiContext context = new GssapiContext();
          try {
            // Each selected mechanism is sent as an ASN.1-encoded OID after a count of entries.
            int[] mechs = AlgorithmDefaults.P(GetDescription());
            request.oh(mechs.Length);
            for (int i = 0; i < mechs.Length;i++ ) {
              Asn1Writer oid = new Asn1Writer();
              oid.Y(mechs[i]);
              request.oX(oid.mp());
            }
            response = N(request, new byte[]{60, 51});
            if (SshSessionBase.ReadMessageType(response) == 60) {
              bool useKerberos = true;
              string realm = kerberosRealm;
              context.u(AlgorithmDefaults.k(response.j()));
              useKerberos = context.j();
              bool hasPassword = null != GetPassword() && GetPassword().Length > 0;
              // A default realm is looked up only for Kerberos when no realm is configured and
              // either no principal is given by base.GetPromptText or a password is present.
              if (useKerberos && ((null == realm) || (realm.Length == 0)) && ((null == base.GetPromptText()) || (base.GetPromptText().Length == 0) || hasPassword)) {
                LogMessage("Looking up default Kerberos Realm.");
                realm = context.P(null);
              }

              if ((null != realm) && (realm.Length > 0)) {
                LogMessage("Using Kerberos Realm '" + realm + "'.");
              }

              if (hasPassword) {
                // With a password, credentials are acquired for user@realm under Kerberos, or the
                // bare user name otherwise.
                context.L(GetUsername() + (useKerberos ? "@" + realm : ""), null, GetPassword());
              }

              string principal = base.GetPromptText();
              if (useKerberos && ((null == principal) || (principal.Length == 0))) {
                // Without an explicit principal the service name is built as host/, then
                // base.GetAuthPrompts(), then @realm.
                principal = "host/" + base.GetAuthPrompts() + "@" + realm;
              }

              if (useKerberos) {
                LogMessage("Acquiring client Kerberos credentials with service principal '" + principal + "'.");
              }

              // The MIC covers the exchange hash, message number 50, user, service and method
              // name, so it must match the request fields exactly.
              SftpPacket micData = new SftpPacket();
              micData.oX(GetExchangeHashCopy());
              micData.og(50);
              micData.C(userName, "UTF-8");
              micData.C(service, "US-ASCII");
              micData.oA("gssapi-with-mic");
              context.W(principal, false);
              byte[] serverToken = null;
              byte[] clientToken = null;
              bool continueNeeded = true;
              // Tokens are exchanged with the server until context.G reports no more round trips;
              // any reply other than 61 stops the loop early.
              while (continueNeeded) {
                LogMessage("Calling InitializeSecurityContext." + (null != serverToken ? " Server Token has " + serverToken.Length + " bytes." : ""));
                continueNeeded = context.G(principal, kerberosDelegation, false, serverToken, out clientToken);
                if (continueNeeded) {
                  request = SshSessionBase.CreatePacket(61);
                  request.oX(clientToken);
                  response = N(request, new byte[]{61, 51});
                  if (SshSessionBase.ReadMessageType(response) != 61) {
                    LogMessage("GSSAPI-WITH-MIC authentication failed - invalid server response");
                    break;
                  }

                  serverToken = response.j();
                }
              }

              // A final token produced on the last call is sent without waiting for a reply.
              if ((null != clientToken) && (clientToken.Length > 0)) {
                request = SshSessionBase.CreatePacket(61);
                request.oX(clientToken);
                SendPacket(request);
              }

              LogMessage("Authenticating with username '" + context.W() + "'.");
              LogMessage("Signing GSSAPI MIC packet.");
              byte[] mic = context.r(micData.T());
              request = SshSessionBase.CreatePacket(66);
              request.oX(mic);
              response = N(request, new byte[]{52, 51, 64});
            }
          } finally {
            // The context is released in all cases, including when the server refuses the
            // mechanism list.
            context.e();
          }

          if (doNotRepeatAuthMethods) {
            attempted[5] = true;
          }
        } else if (BufferHelper.c(available, "password") && (password != null) && (password.Length > 0) && !(attempted[2])) {
          methodName = "Password";
          LogMessage("Attempting password authentication.");
          request.C("password", "US-ASCII");
          request.oR(false);
          request.C(password, "UTF-8");
          response = N(request, new byte[]{52, 51, 60});
          // Here 60 is a password change request: the new password is asked through the
          // keyboard-interactive event and sent together with the old one.
          if (SshSessionBase.ReadMessageType(response) == 60) {
            LogMessage("SSHHost has requested that the user change their password.");
            string[] p0 = new string[1];
            p0[0] = "";

            string[] newPassword = p0;
            NotifyKeyboardInteractive("", "Please enter a new password.", "New password: ", newPassword, true);
            if (null == newPassword[0]) {
              newPassword[0] = "";
            }

            LogMessage("Requesting new user password.");
            request = SshSessionBase.CreatePacket(50);
            request.C(userName, "UTF-8");
            request.C(service, "US-ASCII");
            request.C("password", "US-ASCII");
            request.oR(true);
            request.C(password, "UTF-8");
            request.C(newPassword[0], "UTF-8");
            response = N(request, new byte[]{52, 51});
            // The stored password becomes the new one unless the server answered with failure.
            if (SshSessionBase.ReadMessageType(response) != 51) {
              password = newPassword[0];
            }
          }

          if (doNotRepeatAuthMethods) {
            attempted[2] = true;
          }
        } else if (BufferHelper.c(available, "keyboard-interactive") && !(attempted[4])) {
          methodName = "Keyboard-Interactive";
          LogMessage("Attempting keyboard-interactive authentication.");
          request.C("keyboard-interactive", "US-ASCII");
          request.oA("");
          request.oA("");
          response = N(request, new byte[]{52, 60, 51});
          // Each info request (60) is answered with one reply per prompt until the server sends
          // success or failure.
          while (SshSessionBase.ReadMessageType(response) == 60) {
            string name = response.c();
            string instruction = response.c();
            // The language tag is read only to advance past it.
            response.c();
            int promptCount = response.V();
            string[] p1 = new string[1];
            p1[0] = "";

            string[] answer = p1;
            request = SshSessionBase.CreatePacket(61);
            request.oh(promptCount);
            // With zero prompts the handler is still called once so it can show the name and
            // instruction.
            if (0 == promptCount) {
              NotifyKeyboardInteractive(name, instruction, "", answer, false);
            } else {
              for (int i = 0; i < promptCount; i++) {
                string prompt = response.c();
                bool echo = response.Q();
                // A prompt matching passwordPrompt is prefilled with the stored password; the
                // handler may still replace it.
                if (rn.Q(prompt.ToLower().Trim(), passwordPrompt.ToLower())) {
                  answer[0] = password;
                }

                NotifyKeyboardInteractive(name, instruction, prompt, answer, echo);
                if (null == answer[0]) {
                  answer[0] = "";
                }

                request.oA(answer[0]);
                // The answer slot is cleared after each prompt, so a reply never carries over to
                // the next prompt.
                answer[0] = "";
              }
            }

            response = N(request, new byte[]{52, 60, 51});
          }

          if (doNotRepeatAuthMethods) {
            attempted[4] = true;
          }
        } else {
          // Reached when no offered method is both usable and untried; the message lists what the
          // server last offered.
          string message = "Cannot authenticate with provided credentials. The following authentication methods are available for this user: " + methods + ".";
          throw new ConnectionException(1032, message);
        }

        // A failure reply refreshes the method list for the next pass; only a partial success
        // keeps the loop going, so one method succeeded while others are still required.
        if (SshSessionBase.ReadMessageType(response) == 51) {
          methods = response.c();
          bool partialSuccess = response.Q();
          if (!partialSuccess) {
            string message = methodName + " authentication failed. The following authentication methods are available for this user: " + methods + ".";
            throw new ConnectionException(1032, message);
          }
        }

        LogMessage(methodName + " authentication succeeded.");
      }

      if (base.v.Equals("zlib@openssh.com")) ResetCompression();
      LogMessage("Successfully authenticated user for service \"" + service + "\".");
    }
 
    /// <summary>
    /// Sends a pty-req channel request and waits for success (99) or failure (100); a failure
    /// raises code 1033.
    /// </summary>
    protected internal void RequestPseudoTerminal(RemoteEntry channel, string terminalType, int columns, int rows, bool usePixels, string modes) {
      int channelId = channel.H();
      LogMessage("Attempting to open " + terminalType + " terminal for channel [" + channelId + "].");
      SftpPacket request = SshSessionBase.CreatePacket(98);
      request.oh(channel.Q());
      request.oA("pty-req");
      request.oR(true);
      request.oA(terminalType);
      // Character and pixel sizes are mutually exclusive: with usePixels, 800 by 600 goes out as
      // 0, 0, 800, 600; without it, 80 by 24 goes out as 80, 24, 0, 0.
      request.oh(usePixels ? 0 : columns);
      request.oh(usePixels ? 0 : rows);
      request.oh(usePixels ? columns : 0);
      request.oh(usePixels ? rows : 0);
      request.oA(modes);
      SftpPacket response = N(request, new byte[]{99, 100});
      if (SshSessionBase.ReadMessageType(response) == 100) {
        throw new ConnectionException(1033, "Could not open " + terminalType + " terminal for channel [" + channelId + "].");
      }

      LogMessage("Successfully opened " + terminalType + " terminal for channel [" + channelId + "].");
    }

    /// <summary>
    /// Sends a window-change request without asking for a reply, so the success log only means the
    /// packet was sent.
    /// </summary>
    protected internal void ResizeTerminal(RemoteEntry channel, int columns, int rows, bool usePixels) {
      int channelId = channel.H();
      LogMessage("Attempting to update terminal size for channel [" + channelId + "].");
      SftpPacket request = SshSessionBase.CreatePacket(98);
      request.oh(channel.Q());
      request.oA("window-change");
      request.oR(false);
      request.oh(usePixels ? 0 : columns);
      request.oh(usePixels ? 0 : rows);
      request.oh(usePixels ? columns : 0);
      request.oh(usePixels ? rows : 0);
      SendPacket(request);
      LogMessage("Successfully update terminal size for channel [" + channelId + "].");
    }

    /// <summary>
    /// Sends a channel request such as shell, exec or subsystem with want-reply set and fails with
    /// code 1033 when the server refuses it.
    /// </summary>
    protected internal void RequestService(RemoteEntry channel, string requestType, string arguments) {
      string description = "";
      // For a subsystem the log description puts the arguments first, so "sftp" gives "sftp
      // subsystem".
      if (BufferHelper.w(requestType, "subsystem") && null != arguments && arguments.Length > 0) {
        description = description + arguments + " ";
      }

      description += requestType;
      int channelId = channel.H();
      LogMessage("Attempting to start service \"" + description + "\" on channel [" + channelId + "].");
      SftpPacket request = SshSessionBase.CreatePacket(98);
      request.oh(channel.Q());
      request.oA(requestType);
      request.oR(true);
      if (null != arguments && arguments.Length > 0) {
        request.C(arguments, FailOnBadSshVersion());
      }

      SftpPacket response = N(request, new byte[]{99, 100});
      if (SshSessionBase.ReadMessageType(response) == 100) {
        string message = "Channel request failed: could not start \"" + description + "\".";
        throw new ConnectionException(1033, message);
      }

      LogMessage("Successfully started service \"" + description + "\" on channel [" + channelId + "].");
    }
    
    /// <summary>
    /// Once KexState is 4, banners (53) are logged and GSS-API errors (64) are reported as notices
    /// with code 1032; before that, every packet goes to HandleKexMessage.
    /// </summary>
    protected internal override bool HandlePacket(SftpPacket packet) {
      if (4 == KexState) {
        switch (SshSessionBase.ReadMessageType(packet)) {
          case 53: {
            LogMessage("Userauth banner: " + packet.ow("UTF-8"));
            break;
          }

          case 64: {
            // The two numbers read before the text appear as "(major.minor)" in the notice.
            string message = "(" + packet.V() + "." + packet.V() + ") " + packet.ow("UTF-8");
            OnNotice(1032, message);
            break;
          }

          default: {
            return base.HandlePacket(packet);
          }
        }

        return true;
      } else {
        return HandleKexMessage(packet);
      }
    }

    /// <summary>
    /// Accepts only text with exactly three space-separated parts; it fills algorithm[0] with the
    /// first part and returns BufferHelper.r of the second. Empty input, any other part count and
    /// any exception all return BindPolicy.hc.
    /// </summary>
    protected internal byte[] ExtractKeyBlob(string keyText, string[] algorithm) {
      try {
        if (BufferHelper.Hi(keyText)) {
          return BindPolicy.hc;
        }

        string[] parts = BufferHelper.g(keyText, " ", true, false);
        if (parts.Length != 3) {
          return BindPolicy.hc;
        }

        if (null != algorithm && algorithm.Length > 0) {
          algorithm[0] = parts[0];
        }

        return BufferHelper.r(parts[1]);
      } catch (System.Exception) {
        return BindPolicy.hc;
      }
    }

    /// <summary>
    /// Adds the given seconds to the Unix epoch start and formats the result for the expiry log
    /// message.
    /// </summary>
    private string FormatTimestamp(long seconds) {
      DateFormatter formatter = new DateFormatter("19700101000000+00:00").H((int) seconds);
      return formatter.x("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Reads an RSA host certificate field by field in wire order and returns a table with HostKey,
    /// CAKey and Result; until parsing succeeds those hold the raw certificate, BindPolicy.hc and
    /// "True".
    /// </summary>
    protected internal System.Collections.Hashtable ParseSignedHostKey(byte[] certificate) {
      System.Collections.Hashtable result = new System.Collections.Hashtable();
      CollectionHelper.d(result, "HostKey", certificate);
      CollectionHelper.d(result, "CAKey", BindPolicy.hc);
      CollectionHelper.d(result, "Result", "True");
      try {
        SftpPacket reader = new SftpPacket(certificate);
        string certType = reader.c();
        byte[] nonce = reader.j();
        byte[] exponent = reader.j();
        byte[] modulus = reader.j();
        byte[] serial = reader.oU(8);
        int keyType = reader.V();
        string keyId = reader.c();
        byte[] principals = reader.j();
        long validAfter = reader.O();
        long validBefore = reader.O();
        byte[] criticalOptions = reader.j();
        byte[] extensions = reader.j();
        byte[] reserved = reader.j();
        byte[] signatureKey = reader.j();
        SftpPacket keyReader = new SftpPacket(signatureKey);
        string caKeyType = keyReader.c();
        byte[] caExponent = keyReader.j();
        byte[] caModulus = keyReader.j();
        long now = BufferHelper.P();
        // A certificate outside its validity window is marked invalid but still parsed further, so
        // HostKey and CAKey are replaced below.
        if (now < validAfter || now > validBefore) {
          string message = "The server host key is expired.(valid after: " + this.FormatTimestamp(validAfter) + "  valid before: " + this.FormatTimestamp(validBefore) + ").";
          LogMessage(message);
          CollectionHelper.d(result, "Result", "False");
        } else {
          int signedLength = reader.N();
          reader.r();
          byte[] signedData = reader.oU(signedLength);
          byte[] signatureBlob = reader.j();
          keyReader = new SftpPacket(signatureBlob);
          string signatureType = keyReader.c();
          byte[] signature = keyReader.j();
          // The certificate signature is checked with the CA's RSA key over SHA-1; failure only
          // marks Result, it does not throw.
          if (!SecureRandomSource.p(new RSAParameters(){Exponent = caExponent, Modulus = caModulus }, signature, signedData, "SHA1")) {
            LogMessage("Failed to verify signed host key.");
            CollectionHelper.d(result, "Result", "False");
          }
        } 

        // The host key is rebuilt as a plain ssh-rsa blob from the certificate's exponent and
        // modulus, which HandleKeyExchangeReply then uses for signature checking.
        SftpPacket hostKey = new SftpPacket();
        hostKey.oA("ssh-rsa");
        hostKey.oX(exponent);
        hostKey.oX(modulus);
        CollectionHelper.d(result, "HostKey", hostKey.T());
        CollectionHelper.d(result, "CAKey", signatureKey);

      } catch (System.Exception exc) {
        string sl1 = "Failed to parse signed host key: " + ConnectionException.Y(exc);
        LogMessage(sl1);

        CollectionHelper.d(result, "Result", "False");
      }

      return result;
    }
    /// <summary>
    /// Enforces the key exchange message order: in group exchange, 31 is accepted only in state 1
    /// and moves to 2, and 33 only in state 2 and moves to 3; in plain exchange, 31 is the reply
    /// and moves state 1 to 3.
    /// </summary>
    private bool HandleKexMessage(SftpPacket packet) {
      if (AlgorithmDefaults.F(KeyExchangeAlgorithm)) {
        switch (SshSessionBase.ReadMessageType(packet)) {
          case 31: {
            // A message out of order ends the connection with code 13003 instead of being ignored.
            if (1 != KexState) {
              string message = "Received unexpected message SSH_MSG_KEX_DH_GEX_GROUP from server.";
              throw new ConnectionException(13003, message);
            }

            HandleGroupKeyExchangeGroup(packet);
            KexState = 2;
            break;
          }

          case 33: {
            if (2 != KexState) {
              string message = "Received unexpected message SSH_MSG_KEX_DH_GEX_REPLY from server.";
              throw new ConnectionException(13003, message);
            }

            HandleKeyExchangeReply(packet);
            KexState = 3;
            break;
          }

          default: {
            return base.HandlePacket(packet);
          }
        }
      } else if (31 == SshSessionBase.ReadMessageType(packet)) {
        if (1 != KexState) {
          string message = "Received unexpected message SSH_MSG_KEXDH_REPLY from server.";
          throw new ConnectionException(13003, message);
        }

        HandleKeyExchangeReply(packet);
        KexState = 3;
      } else {
        return base.HandlePacket(packet);
      }

      return true;
    }

    public override void RaiseCloseEvent(int code, string description) {
      if (null != connectionEvents) {
        connectionEvents.FireConnected(code, description);
      }
    }

    public override void NotifyConnectionStatus(string connectionEvent, int code, string description, string extra) {
      if (null != connectionEvents) {
        connectionEvents.FireConnectionStatus(connectionEvent, code, description);
      }
    }

    public override void RaiseDisconnectEvent(int code, string description) {
      if (null != connectionEvents) {
        connectionEvents.FireDisconnected(code, description);
      }

      // After the disconnect event, every key is removed from the table returned by dd().
      System.Collections.Hashtable table = dd();
      System.Collections.IEnumerator keys = CollectionHelper.H(table);
      while (keys.MoveNext()) {
        string key = (System.String) keys.Current;
        table.Remove(key);
      }
    }

    public override void OnNotice(int code, string description) {
      if (null != connectionEvents) {
        connectionEvents.FireError(code, description);
      }
    }

    protected internal override void NotifyChannelOpened(RemoteEntry channel) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelOpened("" + channel.H());
      }
    }

    protected internal override void NotifyChannelClosed(RemoteEntry channel) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelClosed("" + channel.H());
      }
    }

    protected internal override void NotifyChannelEof(RemoteEntry channel) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelEOF("" + channel.H());
      }
    }

    protected internal override void SendChannelRequest(RemoteEntry channel, SftpPacket data) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelData(channel.F(), data.j());
      }
    }

    protected internal override void HandleChannelRequest(RemoteEntry channel, string requestType, SftpPacket data, bool[] accept) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelRequest(channel.F(), requestType, data.T(), accept);
      }
    }

    protected internal override void HandleChannelEvent(RemoteEntry channel, string requestType, SftpPacket data) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelRequested(channel.F(), requestType, data.T());
      }
    }
    protected internal virtual void NotifyCustomAuth(string[] authData) {
      if (null != sshEvents) {
        sshEvents.FireSSHCustomAuth(authData);
      }
    }
    protected internal virtual void NotifyServerAuthentication(byte[] hostKey, string fingerprint, string keyAlgorithm, string certSubject, string certIssuer, string status, bool[] accept) {
      if (null != sshEvents) {
        sshEvents.FireSSHServerAuthentication(hostKey, fingerprint, keyAlgorithm, certSubject, certIssuer, status, accept);
      }
    }
    protected internal override void LogMessage(string message) {
      if (null != sshEvents) {
        sshEvents.FireSSHStatus(message);
      }
    }
    protected internal virtual void NotifyKeyboardInteractive(string name, string instructions, string prompt, string[] response, bool echoResponse) {
      if (null != sshEvents) {
        sshEvents.FireSSHKeyboardInteractive(name, instructions, prompt, response, echoResponse);
      }
    }
    /// <summary>
    /// Despite its name, forwards a channel open request to the handler, which decides through the
    /// accept array.
    /// </summary>
    protected internal override void VerifySignature(string channelType, string channelName, byte[] data, bool[] accept) {
      if (null != connectionEvents) {
        connectionEvents.FireSSHChannelOpenRequest(channelType, channelName, data, accept);
      }
    }
  }
}

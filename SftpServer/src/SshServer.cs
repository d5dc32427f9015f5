/*
 * Runs the SSH side of a listening server: it holds the algorithm lists, host certificate, version
 * string and other settings, and hands them to the SshServerConnection it builds for each accepted
 * socket before starting that connection's handshake. Channels opened on any connection are kept
 * in one shared table keyed by channel id. Entries are added when a channel opens and removed when
 * it closes or its connection fails. Callbacks from connections are forwarded to the ServerEvents
 * sink taken from the constructor's sender, and named string settings are read and written through
 * GetSetting. A server certificate must be set before SetActive(true) succeeds.
 */
using System;
using System.Collections;

namespace SftpServer
{
internal class SshServer : ConnectionServer
{
    /// <summary>
    /// Shared by all connections: maps channel id strings to RemoteEntry objects. Connect and
    /// OnChannelOpened add entries; OnChannelClosed and RaiseConnectionError remove them.
    /// </summary>
    private System.Collections.Hashtable channels = new System.Collections.Hashtable();
    private string[] kexAlgorithms = AlgorithmDefaults.anz;
    private string[] hostKeyAlgorithms = AlgorithmDefaults.aob;
    private string[] compressionAlgorithms = AlgorithmDefaults.W;
    private string[] encryptionAlgorithms = AlgorithmDefaults.aoa;
    private string[] macAlgorithms = AlgorithmDefaults.L;
    private CertificateEntry2 certificate = null;
    private string serverVersion = "";
    private string authMethods = "password,publickey";
    private bool shutdownOnEof = false;
    /// <summary>
    /// 2^30; passed to each new connection through SetRekeyThreshold.
    /// </summary>
    private long renegotiationThreshold = 1073741824;
    private ConnectionIdQueue pendingList = new ConnectionIdQueue();
    private string userAuthBanner = "";
    private int gssapiFlags = 0;
    private string kerberosSpn = "";
    private bool logSshPackets = false;
    /// <summary>
    /// Null unless the constructor's sender implements ServerEvents; every forwarder below checks
    /// it and does nothing when it is null.
    /// </summary>
    private ServerEvents events = null;
    private int maxAuthAttempts = 3;

    public SshServer(System.Object sender, System.Object dispatcher) : base(sender, dispatcher)
    {
        // A sender that is not a ServerEvents leaves events null, so the server still runs but
        // raises no events.
        if (sender is ServerEvents serverEvents) {
            events = serverEvents;
        }
        Initialize();
    }

    /// <summary>
    /// Puts every setting back to the same defaults the field initializers use, so ResetState
    /// yields the state of a fresh instance; events is not touched, so the sink survives a reset.
    /// </summary>
    private void Initialize()
    {
        channels = new System.Collections.Hashtable();

        kexAlgorithms = AlgorithmDefaults.anz;
        hostKeyAlgorithms = AlgorithmDefaults.aob;
        compressionAlgorithms = AlgorithmDefaults.W;
        encryptionAlgorithms = AlgorithmDefaults.aoa;
        macAlgorithms = AlgorithmDefaults.L;
        certificate = null;
        serverVersion = "";
        authMethods = "password,publickey";
        shutdownOnEof = false;
        renegotiationThreshold = 1073741824;
        pendingList = new ConnectionIdQueue();
        userAuthBanner = "";
        gssapiFlags = 0;
        kerberosSpn = "";
        logSshPackets = false;
        maxAuthAttempts = 3;

        // SetIdleTimeout is the override below, which rejects values under 1 with error 202.
        // OnSshStatus throws 1002 for version text it does not accept, so these defaults must stay
        // valid or construction fails.
        this.SetLocalPort(22);
        this.SetIdleTimeout(60);
        this.OnSshStatus("SSH-2.0-IP*Works! SSH Daemon 2016");
    }

    public CertificateEntry2 IsListeningState()
    {
        return certificate;
    }

    public string[] GetProtocolVersion()
    {
        return macAlgorithms;
    }
    public string[] GetServiceName()
    {
        return compressionAlgorithms;
    }
    public string[] GetTarget()
    {
        return kexAlgorithms;
    }
    public string[] GetConnectionId()
    {
        return encryptionAlgorithms;
    }
    /// <summary>
    /// Builds the host key algorithm list actually offered: the certificate picks the names it can
    /// sign with, and the configured list is filtered to those names in configured order. With no
    /// certificate, or with a wU() of 3 and a u outside 0 to 2, suppalgs stays null and the
    /// configured list is returned unchanged.
    /// </summary>
    public string[] GetPassword()
    {
        string[] suppalgs = null;
        if (certificate != null) {
            // When fe() is true only the plain key name is allowed; when false the x509v3 variant
            // is added. Any wU() other than 1 or 3 falls through to the DSS branch.
            if (certificate.wU() == 1) {
                if (certificate.fe()) {
                    string[] array = { "ssh-rsa" };
                    suppalgs = array;
                } else {
                    string[] array = { "ssh-rsa", "x509v3-sign-rsa" };
                    suppalgs = array;
                }
            } else if (certificate.wU() == 3)
            {
                var cert = (EcdsaKeyInfo)SshSessionBase.GetKeyParameters(certificate, false);
                if (cert.u == 0) {
                    string[] array = { "ecdsa-sha2-nistp256" };
                    suppalgs = array;
                }else if (cert.u == 1) {
                    string[] array = { "ecdsa-sha2-nistp384"  };
                    suppalgs = array;
                }else if (cert.u == 2) {
                    string[] array = { "ecdsa-sha2-nistp521" };
                    suppalgs = array;
                }
            } else {
                if (certificate.fe()) {
                    string[] array = { "ssh-dss"  };
                    suppalgs = array;
                } else {
                    string[] array = { "ssh-dss", "x509v3-sign-dss" };
                    suppalgs = array;
                }
            }
        }
        if (suppalgs == null)
        {
            return hostKeyAlgorithms;
        }
        else
        {
            // Example: configured {"ecdsa-sha2-nistp256", "ssh-rsa"} with a wU() of 1 and fe()
            // false gives suppalgs {"ssh-rsa", "x509v3-sign-rsa"}. When BufferHelper.v is
            // non-negative only for "ssh-rsa", the result is {"ssh-rsa"}.
            ConnectionIdQueue supptypes = new ConnectionIdQueue();
            for (int i = 0; i < hostKeyAlgorithms.Length; i++)
            {
                string name = hostKeyAlgorithms[i];
                if (BufferHelper.v(suppalgs, name) >= 0)
                {
                    supptypes.Add(name);
                }
            }
            if (supptypes.k() > 0)
            {
                string[] types = new string[supptypes.k()];
                for (int i = 0; i < supptypes.k(); i++)
                {
                    types[i] = (string)supptypes.C(i);
                }
                return types;
            }
            else
            {
                // No configured name survived the filter, so the certificate's own names are
                // offered instead of an empty list.
                return suppalgs;
            }
        }
    }

    public string GetMacAlgorithmsText()
    {
        return BufferHelper.O(",", GetProtocolVersion());
    }
    public string GetCompressionAlgorithmsText()
    {
        return BufferHelper.O(",", GetServiceName());
    }
    public string GetKeyExchangeAlgorithmsText()
    {
        return BufferHelper.O(",", GetTarget());
    }
    public string GetEncryptionAlgorithmsText()
    {
        return BufferHelper.O(",", GetConnectionId());
    }
    public string GetHostKeyAlgorithmsText()
    {
        return BufferHelper.O(",", GetPassword());
    }
    public string GetUserAuthBanner()
    {
        return userAuthBanner;
    }
    /// <summary>
    /// Null is stored as the empty string, so GetUserAuthBanner never returns null.
    /// </summary>
    public void SetUserAuthBanner(string value)
    {
        userAuthBanner = value != null ? value : "";
    }
    public ConnectionIdQueue GetPendingList()
    {
        return pendingList;
    }
    public int GetGssapiFlags()
    {
        return gssapiFlags;
    }

    public void SetGssapiFlags(int value)
    {
        gssapiFlags = value;
    }
    public string GetKerberosSpn()
    {
        return kerberosSpn;
    }

    public void SetKerberosSpn(string value)
    {
        kerberosSpn = value;
    }
    public bool GetLogSshPackets()
    {
        return logSshPackets;
    }

    public void SetRenegotiationThreshold(long value)
    {
        renegotiationThreshold = value;
    }
    public long GetRenegotiationThreshold()
    {
        return renegotiationThreshold;
    }
    /// <summary>
    /// Restores this class's defaults first, then lets the base class reset its own state.
    /// </summary>
    public override void ResetState()
    {
        this.Initialize();
        base.ResetState();
    }
    /// <summary>
    /// Each recognised name both reads and writes. When the no-argument setting.I() is true, the
    /// branch returns the current value as text. Otherwise it applies the supplied value and falls
    /// through to return the empty string. Names not matched here go to base.GetSetting.
    /// </summary>
    protected internal override string GetSetting(SettingReader setting)
    {

        if (setting.I("ServerSSHVersion") || setting.I("ServerSSHVersionString"))
        {
            if (setting.I()) { return GetServerVersion(); }
            // Goes through OnSshStatus, so a malformed version string throws 1002 and the previous
            // value stays.
            OnSshStatus(setting.C());
        }
        else if (setting.I("ShutdownChannelOutputOnEOF"))
        {
            // C# formats booleans as "True" or "False".
            if (setting.I()) { return "" + shutdownOnEof; }
            shutdownOnEof = setting.w();
        }
        else if (setting.I("SSHEncryptionAlgorithms"))
        {
            if (setting.I()) { return GetCompressionAlgorithmsText(); }
            SetCompressionAlgorithmsText(setting.C());
        }
        else if (setting.I("SSHMacAlgorithms"))
        {
            if (setting.I()) { return GetEncryptionAlgorithmsText(); }
            SetEncryptionAlgorithmsText(setting.C());
        }
        else if (setting.I("SSHCompressionAlgorithms"))
        {
            if (setting.I()) { return GetMacAlgorithmsText(); }
            SetMacAlgorithmsText(setting.C());
        }
        else if (setting.I("SSHKeyExchangeAlgorithms"))
        {
            if (setting.I()) { return GetKeyExchangeAlgorithmsText(); }
            SetKeyExchangeAlgorithmsText(setting.C());
        }
        else if (setting.I("SSHPublicKeyAlgorithms"))
        {
            if (setting.I()) { return GetHostKeyAlgorithmsText(); }
            SetHostKeyAlgorithmsText(setting.C());
        }
        else if (setting.I("GSSAPIMechanisms"))
        {
            if (setting.I()) { return "" + GetGssapiFlags(); }
            SetGssapiFlags(setting.H());
        }
        else if (setting.I("KerberosSPN"))
        {
            if (setting.I()) { return GetKerberosSpn(); }
            SetKerberosSpn(setting.C());
        }
        else if (setting.I("LogSSHPackets"))
        {
            if (setting.I()) { return "" + logSshPackets; }
            logSshPackets = setting.w();
        }
        else if (setting.I("KeyRenegotiationThreshold"))
        {
            if (setting.I()) { return "" + GetRenegotiationThreshold(); }
            SetRenegotiationThreshold(setting.V());
        }
        else if (setting.I("MaxAuthAttempts"))
        {
            if (setting.I()) { return "" + maxAuthAttempts; }
            maxAuthAttempts = setting.H();
        }
        else if (setting.I("UserAuthBanner"))
        {
            // The text from setting.G() is used as the connection id. An unknown id makes both
            // reading and writing return the empty string without changing anything.
            string str = setting.G();
            SshServerConnection connection;
            connection = (SshServerConnection)GetConnection((System.Object)str);
            if (connection != null)
            {
                if (setting.I()) { return connection.GetPromptText(); }
                connection.SetPromptText(setting.C());
            }
        }
        else if (setting.I("RecordLength") && !BufferHelper.Hi(setting.G()))
        {
            if (setting.I()) { return "" + GetChannel(setting.G()).x(); }
            GetChannel(setting.G()).Y(setting.H());
        }
        else
        {
            return base.GetSetting(setting);
        }
        return "";
    }
    public string GetServerVersion()
    {
        return serverVersion;
    }

    /// <summary>
    /// Checks the text with SshSessionBase.IsValidVersionString before storing it, so a rejected
    /// value throws 1002 and leaves serverVersion unchanged.
    /// </summary>
    public void OnSshStatus(string value)
    {
        if (!SshSessionBase.IsValidVersionString(value))
        {
            string msg;
            msg = "Unrecognized remote SSH version string format: " + value;
            throw new ConnectionException(1002, msg);
        }
        serverVersion = value;
    }

    public string GetAuthMethods()
    {
        return authMethods;
    }

    public void IsValidVersionString(string value)
    {
        authMethods = value;
    }
    public override void SetIdleTimeout(int value)
    {
        // Zero and negative values throw 202 before the base class sees them.
        if (!(value > 0))
        {
            throw new ConnectionException(202, "DefaultTimeout must be a positive value.");
        }
        base.SetIdleTimeout(value);
    }
    public void SetServerCertificate(CertificateEntry2 value)
    {
        certificate = value;
    }

    /// <summary>
    /// Each text setter splits on commas with BufferHelper.V and passes the array to the matching
    /// array setter. That setter replaces the field through an AlgorithmDefaults method, so
    /// connections already created keep the lists they were given.
    /// </summary>
    public void SetMacAlgorithmsText(string value)
    {
        SetMacAlgorithms(BufferHelper.V(value, ",", true));
    }
    public void SetCompressionAlgorithmsText(string value)
    {
        SetCompressionAlgorithms(BufferHelper.V(value, ",", true));
    }
    public void SetKeyExchangeAlgorithmsText(string value)
    {
        SetKeyExchangeAlgorithms(BufferHelper.V(value, ",", true));
    }

    public void SetEncryptionAlgorithmsText(string value)
    {
        SetEncryptionAlgorithms(BufferHelper.V(value, ",", true));
    }
    public void SetHostKeyAlgorithmsText(string value)
    {
        SetHostKeyAlgorithms(BufferHelper.V(value, ",", true));
    }
    public void SetMacAlgorithms(string[] value)
    {
        macAlgorithms = AlgorithmDefaults.r(value);
    }
    public void SetCompressionAlgorithms(string[] value)
    {
        compressionAlgorithms = AlgorithmDefaults.I(value);
    }
    public void SetKeyExchangeAlgorithms(string[] value)
    {
        kexAlgorithms = AlgorithmDefaults.G(value);
    }
    public void SetEncryptionAlgorithms(string[] value)
    {
        encryptionAlgorithms = AlgorithmDefaults.T(value);
    }
    public void SetHostKeyAlgorithms(string[] value)
    {
        hostKeyAlgorithms = AlgorithmDefaults.Fc(value);
    }

    public System.Collections.Hashtable GetChannels()
    {
        return channels;
    }

    /// <summary>
    /// Returns at once when the requested state already matches base.IsListeningState(). Only
    /// starting is guarded: it needs a certificate whose wV() is true, else 1301 is thrown;
    /// stopping always goes through.
    /// </summary>
    public override void SetActive(bool active)
    {
        if (active == base.IsListeningState())
        {
            return;
        }
        else if (active == true)
        {
            if (certificate == null || certificate.wV() == false)
            {
                throw new ConnectionException(1301, "No server certificate specified or no private key found.");
            }
        }
        base.SetActive(active);
    }
    /// <summary>
    /// Throws 1021 for any id not in the shared table, so callers such as FlushChannel and
    /// SendChannelData need no null check.
    /// </summary>
    public RemoteEntry GetChannel(string id)
    {
        if (!channels.ContainsKey(id))
        {
            throw new ConnectionException(1021, "Invalid channel id.");
        }
        return (RemoteEntry)CollectionHelper.k(channels, id);
    }

    public void FlushChannel(string id)
    {
        RemoteEntry chan = GetChannel(id);
        chan.Z();
        chan.O();
    }

    public byte[] ProcessBytes(byte[] data, string encoding)
    {
        return SshCodec.u(data, encoding);
    }

    public string DecodeBytes(byte[] data, string encoding)
    {
        return SshCodec.I(data, encoding);
    }
    public byte[] SignData(byte[] data, string algorithm, string key)
    {
        return SshCodec.k(data, algorithm, key);
    }

    public void SendChannelData(string id, byte[] data)
    {
        RemoteEntry chan = GetChannel(id);
        chan.P(data);
    }

    /// <summary>
    /// An id without a dot is taken as a connection id, and the packet goes straight to that
    /// connection. An id containing a dot is taken as a channel id: chan.Q() is added to the packet
    /// ahead of the payload, and the channel sends it.
    /// </summary>
    public void SendPacket(string id, int type, byte[] payload)
    {
        SftpPacket ds;
        ds = SshSessionBase.CreatePacket((byte)type);
        if (id.IndexOf('.') == -1)
        {
            SshServerConnection connection = (SshServerConnection)GetConnection((System.Object)id);
            ds.oo(payload);
            connection.SendPacket(ds);
        }
        else
        {
            RemoteEntry chan = GetChannel(id);
            ds.oh(chan.Q());
            ds.oo(payload);
            chan.x(ds);
        }
    }

    public void CloseConnection(string id)
    {
        SshServerConnection connection = (SshServerConnection)GetConnection((System.Object)id);
        if (connection != null)
        {
            connection.PerformKeyExchange();
        }
    }

    /// <summary>
    /// Opens a channel of the given type, sends the request with no extra arguments, records the
    /// channel in the shared table and returns its id. An unknown connection id throws 1021.
    /// </summary>
    public string Connect(string id, string type)
    {
        SshServerConnection connection = (SshServerConnection)GetConnection((System.Object)id);
        if (connection != null)
        {
            RemoteEntry chan = connection.OpenChannel(type);
            connection.SendChannelRequest(chan, (object[])null);
            CollectionHelper.d(channels, chan.F(), chan);
            return chan.F();

        }
        else
        {
            throw new ConnectionException(1021, "Invalid connection id.");
        }
    }

    /// <summary>
    /// Called for each accepted socket; hands the current settings to the new connection, so later
    /// setter calls reach only connections created afterwards. The host key list is the filtered
    /// one from GetPassword. The packet logging flag is passed as text such as
    /// "LogSSHPackets=False".
    /// </summary>
    protected internal override ProxyTcpClient CreateConnection(System.Net.Sockets.Socket socket, string id)
    {
        SshServerConnection connection = null;
        connection = new SshServerConnection(this, socket, id);
        connection.Gh(certificate);
        connection.W(GetProtocolVersion());
        connection.j(GetServiceName());
        connection.F(GetTarget());
        connection.GS(GetConnectionId());
        connection.GG(GetPassword());
        connection.GB(serverVersion);
        connection.SetTimeoutSeconds(GetGssapiFlags());
        connection.SetUserName(GetKerberosSpn());
        ((BindPolicy)connection).a("LogSSHPackets=" + logSshPackets);
        connection.SetServiceName(GetAuthMethods());
        connection.SetRekeyThreshold(GetRenegotiationThreshold());
        connection.SetMaxAuthAttempts(maxAuthAttempts);

        return connection;
    }
    /// <summary>
    /// state must be an SshServerConnection, or the cast throws InvalidCastException.
    /// </summary>
    protected internal override void ProcessConnection(System.Object state)
    {
        SshServerConnection connection = (SshServerConnection)state;
        connection.RunHandshake();
    }
    /// <summary>
    /// The handler answers through the accept array; with no sink it keeps whatever the caller put
    /// there.
    /// </summary>
    protected internal override void OnAccepting(string host, int port, bool[] accept)
    {
        if (events != null) {
            events.FireConnectionRequest(host, port, accept);
        }
    }
    /// <summary>
    /// When ShutdownChannelOutputOnEOF is set, FlushChannel runs before the event fires. An id not
    /// in the shared table then throws 1021 and the event is not raised.
    /// </summary>
    public virtual void OnChannelEof(string connectionId, string channelId)
    {
        if (shutdownOnEof)
        {
            FlushChannel(channelId);
        }
        if (events != null) {
            events.FireSSHChannelEOF(connectionId, channelId);
        }
    }
    /// <summary>
    /// The bool[] and string[] arguments are how the handler returns its decision; with no sink
    /// nothing fills them.
    /// </summary>
    public virtual void OnUserAuthRequest(string connectionId, string user, string service, string authMethod, string authParam, bool[] accept, bool[] partialSuccess, string[] availableMethods, string keyAlgorithm)
    {
        if (events != null) {
            events.FireSSHUserAuthRequest(connectionId, user, service, authMethod, authParam, accept, partialSuccess, availableMethods, keyAlgorithm);
        }
    }
    public virtual void OnChannelOpenRequest(string connectionId, string channelId, string service, byte[] parameters, bool[] accept)
    {
        if (events != null) {
            events.FireSSHChannelOpenRequest(connectionId, channelId, service, parameters, accept);
        }
    }
    public virtual void OnChannelData(string connectionId, string channelId, byte[] data)
    {
        if (events != null) {
            events.FireSSHChannelDataIn(connectionId, channelId, data);
        }
    }
    public virtual void OnChannelRequest(string connectionId, string channelId, string requestType, byte[] packet, bool[] success)
    {
        if (events != null) {
            events.FireSSHChannelRequest(connectionId, channelId, requestType, packet, success);
        }
    }
    public virtual void OnChannelRequested(string connectionId, string channelId, string requestType, byte[] packet)
    {
        if (events != null) {
            events.FireSSHChannelRequested(connectionId, channelId, requestType, packet);
        }
    }
    public virtual void OnServiceRequest(string connectionId, string service, bool[] accept)
    {
        if (events != null) {
            events.FireSSHServiceRequest(connectionId, service, accept);
        }
    }
    public virtual void OnStatus(string connectionId, string message)
    {
        if (events != null) {
            events.FireSSHStatus(connectionId, message);
        }
    }
    /// <summary>
    /// The channel leaves the shared table before the event, so GetChannel on its id inside the
    /// handler throws 1021.
    /// </summary>
    public virtual void OnChannelClosed(string connectionId, RemoteEntry channel)
    {
        channels.Remove(channel.F());
        if (events != null) {
            events.FireSSHChannelClosed(connectionId, channel.F());
        }
    }
    /// <summary>
    /// Registered before the event fires, so the handler can already look the channel up by id.
    /// </summary>
    public virtual void OnChannelOpened(string connectionId, RemoteEntry channel)
    {
        CollectionHelper.d(channels, channel.F(), channel);
        if (events != null) {
            events.FireSSHChannelOpened(connectionId, channel.F());
        }
    }
    protected internal override void RaiseClosed(string id, int code, string description)
    {
        if (events != null) {
            events.FireConnected(id, code, description);
        }
    }
    /// <summary>
    /// Removes every channel of the failing connection from the shared table before raising the
    /// disconnect event, so none of its ids resolve afterwards. Null entries in the connection's
    /// channel collection are skipped.
    /// </summary>
    protected internal override void RaiseConnectionError(string id, int code, string description)
    {
        SshServerConnection connection = (SshServerConnection)GetConnection((System.Object)id);
        for (System.Collections.IEnumerator ie = CollectionHelper.b(connection.dd().Values); ie.MoveNext();)
        {
            RemoteEntry chan = (RemoteEntry)ie.Current;
            if (chan != null)
            {
                channels.Remove(chan.F());

            }
        }
        if (events != null) {
            events.FireDisconnected(id, code, description);
        }
    }
    /// <summary>
    /// Empty hooks here; subclasses may override them.
    /// </summary>
    public virtual void OnSessionRequest(string connectionId, string address, int[] port, bool[] accept)
    {
    }
    public virtual void OnSessionStart(string connectionId, string address, int port)
    {
    }
}
}

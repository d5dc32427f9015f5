/*
 * Runs the transport layer of an SSH session over a TCP client. It covers the version exchange,
 * algorithm negotiation, Diffie-Hellman values, the exchange hash and key derivation, and
 * per-packet compression, MAC and encryption on the way out. On the way in it reassembles,
 * decrypts, checks the MAC of and decompresses packets. OnData feeds raw socket bytes through a
 * small state machine and passes each complete packet to HandlePacket; packets that HandlePacket
 * declines are queued for WaitForPacket and WaitForPacketOfType. Outgoing packets go through
 * SendPacketInternal, which takes turns with other senders under the monitor on hm and, except
 * during key exchange, waits until KexState is 4. RunHandshake resets all cipher and negotiation
 * state, then blocks through the version exchange and the first key exchange. Subclasses supply
 * the key exchange messages, algorithm choice and channel callbacks through the abstract members.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Threading;
using nsoftware.Sys.Internal.Public;

namespace SftpServer
{
  /// <summary>
  /// Subclasses provide the hooks below. Channels, KexState and the packet queue are shared between
  /// the thread running OnData and the threads that send or wait, and are coordinated through
  /// Monitor calls on hm.
  /// </summary>
  internal abstract class SshSessionBase : ProxyTcpClient
  {
    /// <summary>
    /// Called by SendDhValue with the value DhGenerator.D computes from DhPrivateValue and DhPrime.
    /// </summary>
    public abstract void SendKeyExchangeValue(BigNumber value);
    public abstract void ReceiveKeyExchangeValue(BigNumber value);
    /// <summary>
    /// Called by ExchangeVersions with LocalVersion just before that line is written to the socket.
    /// </summary>
    public abstract void SendVersionString(String version);
    /// <summary>
    /// Receives everything read up to and including the valid version line, with any earlier lines
    /// joined by CRLF.
    /// </summary>
    public abstract void ReceiveVersionString(String version);
    public abstract String GetMacName();
    /// <summary>
    /// Receives packet.z(5) of the outgoing KEXINIT built by SendAlgorithmList, before the packet
    /// is sent.
    /// </summary>
    public abstract void SendCookie(byte[] cookie);
    /// <summary>
    /// Receives packet.T() of the incoming KEXINIT before ReadAlgorithmList skips 16 bytes and
    /// parses the name-lists.
    /// </summary>
    public abstract void ReceiveCookie(byte[] cookie);
    /// <summary>
    /// Invoked first thing in ComputeExchangeHash, before any hashed field is read.
    /// </summary>
    public abstract void OnKeysExchanged();
    /// <summary>
    /// Invoked on an accepted NEWKEYS only when SendAsciiDebug is true, after OnChannelClosed.
    /// </summary>
    protected internal abstract void OnKeyExchangeStarted();
    /// <summary>
    /// Invoked on every accepted NEWKEYS, before KexState becomes 4 and before queued packets are
    /// replayed.
    /// </summary>
    protected internal abstract void OnChannelClosed();
    /// <summary>
    /// Must return null when there is no common algorithm; NegotiateAlgorithm turns null into error
    /// 1003. FindFirstMatch is available as a static helper.
    /// </summary>
    protected internal abstract String SelectAlgorithm(String[] localAlgorithms, String[] remoteAlgorithms);
    protected internal abstract void NotifyChannelClosed(RemoteEntry channel);
    /// <summary>
    /// HandlePacket passes incoming channel data here when channel.x() is 0.
    /// </summary>
    protected internal abstract void SendChannelRequest(RemoteEntry channel, SftpPacket packet);
    /// <summary>
    /// HandleChannelOpen calls this with the proposed local id, the channel type and the bytes
    /// after the fixed open fields; the channel is opened only if accepted[0] is set true.
    /// </summary>
    protected internal abstract void VerifySignature(String channelId, String channelType, byte[] data, bool[] accepted);
    protected internal abstract void NotifyChannelOpened(RemoteEntry channel);
    /// <summary>
    /// Implementations set success[0]; that flag picks the CHANNEL_SUCCESS or CHANNEL_FAILURE reply
    /// and whether HandleChannelEvent runs.
    /// </summary>
    protected internal abstract void HandleChannelRequest(RemoteEntry channel, String requestType, SftpPacket packet, bool[] success);
    protected internal abstract void HandleChannelEvent(RemoteEntry channel, String requestType, SftpPacket packet);
    /// <summary>
    /// Every log line from this class, packet dumps and debug output included, goes through this
    /// hook.
    /// </summary>
    protected internal abstract void LogMessage(String message);

    //private variables
    private ConnectionIdQueue packetQueue = new ConnectionIdQueue();
    /// <summary>
    /// When false, an invalid SSH- line is handed to O and ExchangeVersions keeps reading instead
    /// of throwing 1002.
    /// </summary>
    protected internal bool FailOnBadSshVersion = true;
    /// <summary>
    /// Stays null until SetVersion stores a string that passes IsValidVersionString.
    /// </summary>
    protected internal String LocalVersion = null;
    protected internal String KeyExchangeAlgorithm = "";
    protected internal String ServerHostKeyAlgorithm = "";
    /// <summary>
    /// Keyed by the decimal string of the local channel id, so lookups must use "" + id rather than
    /// the int.
    /// </summary>
    protected internal Hashtable Channels = new Hashtable();
    /// <summary>
    /// Starting point for the local id search in OpenChannel and HandleChannelOpen; ids wrap within
    /// 0 to 99.
    /// </summary>
    protected internal int NextChannelId = 0;
    /// <summary>
    /// Offered as the local window when opening channels, used as the target of window adjusts, and
    /// part of the incoming packet length limit in OnData.
    /// </summary>
    private int maxWindowSize = 1048576;
    private int maxPacketSize = 32768;
    /// <summary>
    /// HandlePacket sets 0 or 1 around KEXINIT and 4 on NEWKEYS, and accepts NEWKEYS only at 3.
    /// IsReady and the rekey counter test for 4.
    /// </summary>
    protected internal int KexState = 0;
    /// <summary>
    /// Exposed through the SendLocalKeysAfterRemoteKeys setting; its only effect here is whether
    /// NEWKEYS also calls OnKeyExchangeStarted.
    /// </summary>
    protected internal bool SendAsciiDebug = false;
    protected internal bool UseBugCompatibleHmac = false;
    /// <summary>
    /// Byte count that triggers a client-initiated rekey (2^30 by default). A value of 0 or less
    /// disables the trigger, because OnData also requires rekeyThreshold &gt; 0.
    /// </summary>
    private long rekeyThreshold = 1073741824;
    /// <summary>
    /// Counts padded packet bytes in both directions, only while KexState is 4; NEWKEYS resets it
    /// to 0. MAC bytes are not counted.
    /// </summary>
    private long bytesSinceKex = 0;
    private bool logPackets = false;
    private bool logPacketBytes = true;
    private bool logDebug = false;
    private bool puttyCompatible = true;
    private bool openSshCompatible = true;
    /// <summary>
    /// The five preference lists are advertised in this order in SendAlgorithmList; RunHandshake
    /// filters them again through the matching AlgorithmDefaults methods.
    /// </summary>
    private System.String[] kexAlgorithms = AlgorithmDefaults.anz;
    private System.String[] publicKeyAlgorithms = AlgorithmDefaults.aob;
    private System.String[] encryptionAlgorithms = AlgorithmDefaults.W;
    private System.String[] macAlgorithms = AlgorithmDefaults.aoa;
    private System.String[] compressionAlgorithms = AlgorithmDefaults.L;
    private CertificateEntry2 certificate = null;
    /// <summary>
    /// Group prime and generator; set here by GenerateDhKeys for the two fixed groups, otherwise by
    /// subclass code.
    /// </summary>
    protected internal BigNumber DhPrime = null;
    protected internal BigNumber DhGenerator = null;
    protected internal BigNumber DhPrivateValue = null;
    /// <summary>
    /// Hashed last in ComputeExchangeHash and written first in every DeriveKey input.
    /// </summary>
    protected internal BigNumber SessionId = null;
    protected internal BigNumber DhClientValue = null;
    protected internal BigNumber DhPublicValue = null;
    protected internal BigNumber DhExtraValue = null;
    /// <summary>
    /// Hashed only for key exchange names that AlgorithmDefaults.F accepts; GexOldRequest drops the
    /// min and max fields from the hash.
    /// </summary>
    protected internal int GexPreferredBits = 0;
    protected internal int GexMinBits = 1024;
    protected internal int GexMaxBits = 8192;
    protected internal bool GexOldRequest = false;
    protected internal HashAlgorithm ExchangeHashAlgorithm = null;
    /// <summary>
    /// Recomputed by each key exchange, and GetSessionId computes it on demand when it is null.
    /// </summary>
    protected internal byte[] ExchangeHash = null;
    /// <summary>
    /// Captured from the first ExchangeHash after RunHandshake and left unchanged across rekeys, so
    /// every derived key keeps using the first hash.
    /// </summary>
    protected internal byte[] InitialExchangeHash = null;
    protected internal String ClientVersionString = "";
    protected internal String ServerVersionString = "";
    /// <summary>
    /// Raw KEXINIT payloads as hashed by ComputeExchangeHash; both are cleared in RunHandshake.
    /// </summary>
    protected internal byte[] ClientKexInit = null;
    protected internal byte[] ServerKexInit = null;
    protected internal byte[] HostKeyBlob = null;
    /// <summary>
    /// True while one thread is building or sending a packet; read and written only while hm is
    /// held.
    /// </summary>
    private bool isSending = false;
    /// <summary>
    /// True while WaitForPacketOfType loops; WaitForCompletion waits for it to clear.
    /// </summary>
    private bool isWaitingForPacket = false;
    /// <summary>
    /// Set by WaitForCompletion so that a nested call skips the wait loop.
    /// </summary>
    protected internal bool IsClosing = false;
    protected internal String ClientEncryptionAlgorithm = null;
    protected internal byte[] ClientEncryptionKey = null;
    protected internal byte[] ClientIV = null;
    protected internal String ClientMacAlgorithm = null;
    protected internal byte[] ClientMacKey = null;
    /// <summary>
    /// Counter blocks for CTR and GCM modes; CreateCipher clones them from the IV, and they stay
    /// null in CBC and stream modes.
    /// </summary>
    protected internal byte[] DecryptionCounter = null;
    protected internal byte[] EncryptionCounter = null;
    public String ClientCompressionAlgorithm = null;
    protected internal String ServerEncryptionAlgorithm = null;
    protected internal byte[] ServerEncryptionKey = null;
    protected internal byte[] ServerIV = null;
    protected internal String ServerMacAlgorithm = null;
    protected internal byte[] ServerMacKey = null;
    public String ServerCompressionAlgorithm = null;
    private ICryptoTransform encryptor = null;
    private int encryptBlockSize = 0;
    private ICryptoTransform decryptor = null;
    private int decryptBlockSize = 0;
    /// <summary>
    /// Holds one incoming packet from offset 0. OnData replaces it with a larger array when a
    /// declared length does not fit, and it never shrinks until InitializeFields runs.
    /// </summary>
    private byte[] inBuffer = new byte[65536];
    /// <summary>
    /// 0 means start a new packet, 1 reading the first block, 2 reading the rest of the body, 3
    /// body done and MAC bytes pending.
    /// </summary>
    private int inState = 0;
    /// <summary>
    /// Declared packet length plus the 4-byte length field; excludes the MAC and the 16 trailing
    /// GCM bytes.
    /// </summary>
    private int inPacketLength = 0;
    /// <summary>
    /// inRead counts bytes copied into inBuffer; inDecrypted counts how many of them are already
    /// decrypted in place.
    /// </summary>
    private int inRead = 0;
    private int inDecrypted = 0;
    private KeyedHashAlgorithm outMac = null;
    private KeyedHashAlgorithm inMac = null;
    private int outMacLength = 0;
    private int inMacLength = 0;
    /// <summary>
    /// Sized to inMacLength by InitDecryption; inMacIndex counts MAC bytes received for the current
    /// packet.
    /// </summary>
    private byte[] inMacBuffer = BindPolicy.hc;
    private int inMacIndex = 0;
    /// <summary>
    /// Per-direction packet counters fed into the MAC; RunHandshake resets them, but a rekey does
    /// not.
    /// </summary>
    private int outSequence = 0;
    private int inSequence = 0;
    private dy compressor = null;
    private byte[] compressBuffer = BindPolicy.hc;
    /// <summary>
    /// Each compression stream writes the two zlib header bytes once; InitEncryption and
    /// ResetCompression clear this flag so a new stream writes them again.
    /// </summary>
    private bool compressHeaderWritten = false;
    private dC decompressor = null;
    private byte[] decompressBuffer = BindPolicy.hc;
    /// <summary>
    /// Set after the first incoming compressed payload's zlib header passes validation.
    /// </summary>
    private bool decompressHeaderRead = false;
    /// <summary>
    /// When true, VerifySignature treats the blob as the bare signature, without an algorithm name
    /// prefix.
    /// </summary>
    private bool expectRawSignature = false;
    private bool bugCompatibleHmac = false;
    /// <summary>
    /// Set when this side starts a rekey; blocks handling of channel data and window adjust until
    /// the peer's KEXINIT arrives.
    /// </summary>
    protected internal bool RekeyPending = false;
    private bool sendEofBeforeClose = true;
    private bool ignoreInvalidPackets = false;

    //class data
    private static byte[] zlibHeader = {120, 156};
    /// <summary>
    /// Accepts version lines starting with SSH-1.99- or SSH-2.0- followed by any text.
    /// </summary>
    private static VersionMatcher versionPattern = new VersionMatcher("SSH-(1.99|2.0)-(.*)", 4);

    /// <summary>
    /// Used by SetVersion for the local string and by ExchangeVersions for each received line that
    /// starts with SSH-.
    /// </summary>
    public static bool IsValidVersionString(String version)
    {
      return versionPattern.D(version);
    }

    //public
    public SshSessionBase(Object owner, System.Net.Sockets.Socket socket, Object context) : base(owner, socket, context)
	{
      // UseDefaultPort is virtual and runs here, before any subclass constructor body.
      InitializeFields();
      UseDefaultPort();
	}

    /// <summary>
    /// Repeats every field initializer so that ResetState restores defaults; a new field must be
    /// added both here and in its declaration, or a reset leaves stale state.
    /// </summary>
    private void InitializeFields()
    {
      packetQueue = new ConnectionIdQueue();
      FailOnBadSshVersion = true;
      LocalVersion = null;
      KeyExchangeAlgorithm = "";
      ServerHostKeyAlgorithm = "";
      Channels = new Hashtable();
      NextChannelId = 0;
      maxWindowSize = 1048576;
      maxPacketSize = 32768;
      KexState = 0;
      SendAsciiDebug = false;
      UseBugCompatibleHmac = false;
      rekeyThreshold = 1073741824;
      bytesSinceKex = 0;
      logPackets = false;
      logPacketBytes = true;
      logDebug = false;
      puttyCompatible = true;
      openSshCompatible = true;
      kexAlgorithms = AlgorithmDefaults.anz;
      publicKeyAlgorithms = AlgorithmDefaults.aob;
      encryptionAlgorithms = AlgorithmDefaults.W;
      macAlgorithms = AlgorithmDefaults.aoa;
      compressionAlgorithms = AlgorithmDefaults.L;
      certificate = null;
      DhPrime = null;
      DhGenerator = null;
      DhPrivateValue = null;
      SessionId = null;
      DhClientValue = null;
      DhPublicValue = null;
      DhExtraValue = null;
      GexPreferredBits = 0;
      GexMinBits = 1024;
      GexMaxBits = 8192;
      GexOldRequest = false;
      ExchangeHashAlgorithm = null;
      ExchangeHash = null;
      InitialExchangeHash = null;
      ClientVersionString = "";
      ServerVersionString = "";
      ClientKexInit = null;
      ServerKexInit = null;
      HostKeyBlob = null;
      isSending = false;
      isWaitingForPacket = false;
      IsClosing = false;
      ClientEncryptionAlgorithm = null;
      ClientEncryptionKey = null;
      ClientIV = null;
      ClientMacAlgorithm = null;
      ClientMacKey = null;
      DecryptionCounter = null;
      EncryptionCounter = null;
      ClientCompressionAlgorithm = null;
      ServerEncryptionAlgorithm = null;
      ServerEncryptionKey = null;
      ServerIV = null;
      ServerMacAlgorithm = null;
      ServerMacKey = null;
      ServerCompressionAlgorithm = null;
      encryptor = null;
      encryptBlockSize = 0;
      decryptor = null;
      decryptBlockSize = 0;
      inBuffer = new byte[65536];
      inState = 0;
      inPacketLength = 0;
      inRead = 0;
      inDecrypted = 0;
      outMac = null;
      inMac = null;
      outMacLength = 0;
      inMacLength = 0;
      inMacBuffer = BindPolicy.hc;
      inMacIndex = 0;
      outSequence = 0;
      inSequence = 0;
      compressor = null;
      compressBuffer = BindPolicy.hc;
      compressHeaderWritten = false;
      decompressor = null;
      decompressBuffer = BindPolicy.hc;
      decompressHeaderRead = false;
      expectRawSignature = false;
      bugCompatibleHmac = false;
      RekeyPending = false;
      sendEofBeforeClose = true;
      ignoreInvalidPackets = false;

      e(false);
      // The 64 KiB receive buffer matches inBuffer's starting size; Nagle is disabled so small SSH
      // packets are not delayed.
      SetReceiveBufferSize(65536);
      SetWaitForData(false);
      SetTcpNoDelay(true);
      SetTimeout(60);
    }

    public String GetAuthPrompts()
    {
      return GetRemoteHost();
    }

    public int GetTimeoutSeconds()
    {
      return GetRemotePort();
    }

    /// <summary>
    /// Joins compressionAlgorithms with commas; this is the read side of the
    /// SSHCompressionAlgorithms setting, and the four methods after it do the same for the other
    /// lists.
    /// </summary>
    public String IsOverwriteEnabled()
    {
      return BufferHelper.O(",", compressionAlgorithms);
    }

    public String GetServiceName()
    {
      return BufferHelper.O(",", encryptionAlgorithms);
    }

    public String GetSendTimeout()
    {
      return BufferHelper.O(",", kexAlgorithms);
    }

    public String GetTarget()
    {
      return BufferHelper.O(",", macAlgorithms);
    }

    public String GetErrorMessage()
    {
      return BufferHelper.O(",", publicKeyAlgorithms);
    }

    /// <summary>
    /// Returns the live array, so changes made by a caller also change what SendAlgorithmList
    /// advertises.
    /// </summary>
    public System.String[] GetUserName()
    {
      return publicKeyAlgorithms;
    }

    public CertificateEntry2 GetUsername()
    {
      return certificate;
    }

    public String GetVersion()
    {
      return LocalVersion;
    }

    public Hashtable GetChannels()
    {
      return Channels;
    }

    public int GetMaxPacketSize()
    {
      return maxPacketSize;
    }

    public int GetMaxWindowSize()
    {
      return maxWindowSize;
    }

    public bool GetLogPackets()
    {
      return logPackets;
    }

    public bool IsOpenSshCompatible()
    {
      return openSshCompatible;
    }

    public bool IsSending()
    {
      return isSending;
    }

    public void SetRootDirectory(String host)
    {
      SetRemoteHost(host);
    }

    public void SetPort(int port)
    {
      SetRemotePort(port);
    }

    /// <summary>
    /// Splits the comma list with BufferHelper.V, then passes it through the same AlgorithmDefaults
    /// method that RunHandshake applies again; the next four setters follow this pattern for the
    /// other lists.
    /// </summary>
    public void SetCompressionAlgorithmList(String list)
    {
      SetCompressionAlgorithms(BufferHelper.V(list, ",", true));
    }

    public void SetServiceName(String list)
    {
      SetEncryptionAlgorithms(BufferHelper.V(list, ",", true));
    }

    public void SetKexAlgorithmList(String list)
    {
      SetKexAlgorithms(BufferHelper.V(list, ",", true));
    }

    public void SetFilePermissions(String list)
    {
      SetMacAlgorithms(BufferHelper.V(list, ",", true));
    }

    public void SetPublicKeyAlgorithmList(String list)
    {
      SetPublicKeyAlgorithms(BufferHelper.V(list, ",", true));
    }

    public void SetCompressionAlgorithms(System.String[] algorithms)
    {
      compressionAlgorithms = AlgorithmDefaults.r(algorithms);
    }

    public void SetEncryptionAlgorithms(System.String[] algorithms)
    {
      encryptionAlgorithms = AlgorithmDefaults.I(algorithms);
    }

    public void SetKexAlgorithms(System.String[] algorithms)
    {
      kexAlgorithms = AlgorithmDefaults.G(algorithms);
    }

    public void SetMacAlgorithms(System.String[] algorithms)
    {
      macAlgorithms = AlgorithmDefaults.T(algorithms);
    }

    public void SetPublicKeyAlgorithms(System.String[] algorithms)
    {
      publicKeyAlgorithms = AlgorithmDefaults.Fc(algorithms);
    }

    /// <summary>
    /// A null certificate is accepted and clears it; a non-null one for which wV() is false is
    /// rejected with error 223.
    /// </summary>
    public void SetCertificate(CertificateEntry2 cert)
    {
      if(!(cert == null ? true : cert.wV()))
      {
        throw new ConnectionException(223, "SSHCert must have a private key.");
      }

      certificate = cert;
    }

    /// <summary>
    /// Checked with the same pattern used for received versions, so only SSH-1.99- and SSH-2.0-
    /// strings can be set; anything else throws 1002.
    /// </summary>
    public void SetVersion(String version)
    {
      if(!IsValidVersionString(version))
      {
        String message = "Unrecognized remote SSH version string format: " + version;
        throw new ConnectionException(1002, message);
      }
      else
      {
        LocalVersion = version;
      }
    }

    /// <summary>
    /// Fields are reset before the base class so that the socket options set in InitializeFields
    /// apply to the freshly reset connection.
    /// </summary>
    public override void ResetState()
    {
      InitializeFields();
      base.ResetState();
    }

    /// <summary>
    /// Each branch matches a name with setting.I(name). When setting.I() is true it returns the
    /// current value as a string; otherwise it applies the new value and the method returns an
    /// empty string. Unknown names go to the base class.
    /// </summary>
    protected internal override String GetSetting(SettingReader setting)
    {
      // Reads DhPrivateValue as hex; writing parses hex and sends the matching public value at
      // once through SendDhValue, so DhGenerator and DhPrime must already be set.
      if(setting.I("X"))
      {
        if(setting.I())
        {
          return GetLocalIdentifierString();
        }

        SetLocalIdentifier(setting.C());
      }
      else if(setting.I("SendLocalKeysAfterRemoteKeys"))
      {
        if(setting.I())
        {
          return "" + GetSendAsciiDebug();
        }

        SetSendAsciiDebug(setting.w());
      }
      else if(setting.I("FailOnBadSSHVersion"))
      {
        if(setting.I())
        {
          return "" + FailOnBadSshVersion;
        }

        FailOnBadSshVersion = setting.w();
      }
      else if(setting.I("SSHVersion"))
      {
        if(setting.I())
        {
          return GetVersion();
        }

        SetVersion(setting.C());
      }
      else if(setting.I("KeyRenegotiationThreshold"))
      {
        if(setting.I())
        {
          return "" + GetRekeyThreshold();
        }

        SetRekeyThreshold(setting.V());
      }
      else if(setting.I("MaxWindowSize"))
      {
        if(setting.I())
        {
          return "" + maxWindowSize;
        }

        maxWindowSize = setting.H();
      }
      else if(setting.I("MaxPacketSize"))
      {
        if(setting.I())
        {
          return "" + maxPacketSize;
        }

        maxPacketSize = setting.H();
      }
      else if(setting.I("SSHKeyRenegotiate") && setting.I())
      {
        PerformKeyExchange();
      }
      else if(setting.I("SSHEncryptionAlgorithms"))
      {
        if(setting.I())
        {
          return GetServiceName();
        }

        SetServiceName(setting.C());
      }
      else if(setting.I("SSHMacAlgorithms"))
      {
        if(setting.I())
        {
          return GetTarget();
        }

        SetFilePermissions(setting.C());
      }
      else if(setting.I("SSHCompressionAlgorithms"))
      {
        if(setting.I())
        {
          return IsOverwriteEnabled();
        }

        SetCompressionAlgorithmList(setting.C());
      }
      else if(setting.I("SSHKeyExchangeAlgorithms"))
      {
        if(setting.I())
        {
          return GetSendTimeout();
        }

        SetKexAlgorithmList(setting.C());
      }
      else if(setting.I("SSHPublicKeyAlgorithms"))
      {
        if(setting.I())
        {
          return GetErrorMessage();
        }

        SetPublicKeyAlgorithmList(setting.C());
      }
      else if(setting.I("PuttyCompatible"))
      {
        if(setting.I())
        {
          return "" + puttyCompatible;
        }

        puttyCompatible = setting.w();
      }
      else if(setting.I("OpenSSHCompatible"))
      {
        if(setting.I())
        {
          return "" + openSshCompatible;
        }

        openSshCompatible = setting.w();
      }
      else if(setting.I("LogSSHPackets"))
      {
        if(setting.I())
        {
          return "" + logPackets;
        }

        logPackets = setting.w();
      }
      else if(setting.I("LogSSHPacketsBytes"))
      {
        if(setting.I())
        {
          return "" + logPacketBytes;
        }

        logPacketBytes = setting.w();
      }
      else if(setting.I("LogDebug"))
      {
        if(setting.I())
        {
          return "" + logDebug;
        }

        logDebug = setting.w();
      }
      else if(setting.I("ExpectRawSignature"))
      {
        if(setting.I())
        {
          return "" + expectRawSignature;
        }

        expectRawSignature = setting.w();
      }
      else if(setting.I("UseBugCompatibleHMAC"))
      {
        if(setting.I())
        {
          return "" + bugCompatibleHmac;
        }

        bugCompatibleHmac = setting.w();
      }
      else if(setting.I("SSHHostIP") && setting.I())
      {
        return GetRemoteEndpoint();
      }
      else if(setting.I("SendEOFBeforeCloseChannel"))
      {
        if(setting.I())
        {
          return "" + sendEofBeforeClose;
        }

        sendEofBeforeClose = setting.w();
      }
      else if(setting.I("IgnoreInvalidPackets"))
      {
        if(setting.I())
        {
          return "" + ignoreInvalidPackets;
        }

        ignoreInvalidPackets = setting.w();
      }
      else if(setting.I("RecordLength") && !BufferHelper.Hi(setting.G()))
      {
        if(setting.I())
        {
          return "" + GetChannelById(setting.G()).x();
        }

        GetChannelById(setting.G()).Y(setting.H());
      }
      else
      {
			    return base.GetSetting(setting);
      }

      return "";
    }

    /// <summary>
    /// May block inside SendChannelData until the peer opens window space.
    /// </summary>
    public void SendData(String channelId, byte[] data)
    {
      SendChannelBytes(GetChannelById(channelId), data);
    }

    public void CloseChannelById(String channelId)
    {
      CloseChannel(GetChannelById(channelId));
    }

    public byte[] EncodeData(byte[] data, String format)
    {
      return mi.u(data, format);
    }

    public String EncodeDataToString(byte[] data, String format)
    {
      return mi.I(data, format);
    }

    public byte[] TransformData(byte[] data, String from, String to)
    {
      return mi.k(data, from, to);
    }

    public String EncodeBase642(byte[] data)
    {
      return mi.O(data);
    }

    public byte[] DecodeBase64(String data)
    {
      return mi.l(data);
    }

		/// <summary>
		/// An empty channelId leaves out the recipient field; otherwise channel.Q() is written
		/// before the payload. An unknown id throws 1021.
		/// </summary>
		public void SendRawPacket(String channelId, int messageType, byte[] payload)
    {
			SftpPacket packet = CreatePacket((byte)messageType);
      if(!channelId.Equals(""))
      {
        RemoteEntry channel = GetChannelById(channelId);
        packet.oh(channel.Q());
      }

			packet.oo(payload);
      SendPacket(packet);
    }

    /// <summary>
    /// The two zero writes keep the 5-byte header space ahead of the type byte; SendPacketInternal
    /// fills length and padding there and takes the payload from offset 5.
    /// </summary>
    public static SftpPacket CreatePacket(byte messageType)
    {
      SftpPacket packet = new SftpPacket();
      packet.oh(0);
      packet.oq(0);
      packet.og(messageType);
      return packet;
    }

    /// <summary>
    /// Empty hook, called from the constructor after InitializeFields.
    /// </summary>
    protected internal virtual void UseDefaultPort()
    {
    }

    protected internal void SendPacket(SftpPacket packet)
    {
      SendPacketInternal(packet, false);
    }

    /// <summary>
    /// The gate that SendPacketInternal uses for all traffic outside key exchange; an override can
    /// change when ordinary packets may leave.
    /// </summary>
    protected internal virtual bool IsReady()
    {
      return KexState == 4;
    }

    /// <summary>
    /// Marks isSending under hm, compresses, pads, MACs and encrypts outside the lock, then takes
    /// hm again to write the bytes and bump outSequence. duringKex skips the IsReady wait, which
    /// key exchange packets need because they are sent while KexState is below 4.
    /// </summary>
    protected internal void SendPacketInternal(SftpPacket packet, bool duringKex)
    {
      // Only one packet at a time may be between building and sending; without this, two threads
      // could interleave sequence numbers or cipher state.
      Monitor.Enter(hm); try{
        while(isSending)
        {
          ML();
        }

        if(!duringKex)
        {
          while(!(IsReady()))
          {
            ML();
          }
        }

        isSending = true; } finally { Monitor.Exit(hm); }             //critical section
      LogPacket(packet, true);
      byte[] output = null;
      // Length of the whole logical packet, 5 header bytes included.
      int length = packet.u();
      int total = 0;
      int padding = 0;

			try
      {


        // Compresses the payload from offset 5 into compressBuffer. Output larger than 64 KiB
        // cannot fit there.
        if(compressor != null)
        {
          int compressed = 0;
          if(!(compressHeaderWritten))
          {
            // The zlib header goes out only at the start of each compression stream.
            ArrayCopier.F(zlibHeader, 0, compressBuffer, 0, zlibHeader.Length);
            compressed += zlibHeader.Length;
            compressHeaderWritten = true;
          }

          byte[] raw = packet.p();

          compressor.b(raw, 5, length - 5);

          do
          {
            compressor.P();
            compressed += compressor.J(compressBuffer, compressed, compressBuffer.Length - compressed);
          }
          while(!((da)compressor).x());

          compressed += compressor.n(compressBuffer, compressed, compressBuffer.Length - compressed);

          // From here on length describes the compressed packet: 5 header bytes plus the
          // compressed payload.
          length = (5 + compressed);
        }

				// For GCM, total adds 4 bytes for the length field and 16 trailing bytes; the
				// stored length excludes both, and padding fills whatever is left.
				if(IsGcmEncryption())
        {
					total = 4 + BufferHelper.d(System.Math.Max(length + 4, 16), encryptBlockSize) + 16;
          padding = total - length - 16;
          output = new byte[total];
          BufferHelper.V(total - 4 - 16, output, 0, 4);
          output[4] = (byte)(padding);

          if(compressor != null)
          {
           ArrayCopier.F(compressBuffer, 0, output, 5, length - 5);
          }
          else
            packet.I(5, length - 5, output, 5);

          // Random padding goes right after the payload, just before the 16 trailing bytes.
          SecureRandomSource.w(output, total - padding - 16, padding);
          ((mL)(encryptor)).X(EncryptionCounter, output, 0, output.Length, output, 0);
        }
				else
				{
          // Without GCM, the padded size comes from BufferHelper.d with encryptBlockSize (8 before
          // keys are installed); space for outMacLength MAC bytes is added after total.
          total = BufferHelper.d(System.Math.Max(length + 4, 16), encryptBlockSize);
          padding = total - length;
          output = new byte[total + outMacLength];
          BufferHelper.V(total - 4, output, 0, 4);
          output[4] = (byte)(padding);

          if(compressor != null)
          {
            ArrayCopier.F(compressBuffer, 0, output, 5, length - 5);
          }
          else
            packet.I(5, length - 5, output, 5);

          SecureRandomSource.w(output, total - padding, padding);

          // The MAC covers the sequence number and the unencrypted packet; it is appended after
          // total and is not itself encrypted.
          if(outMac != null)
          {
            outMac.Initialize();
            byte[] sequence = BufferHelper.Hw(outSequence);
            outMac.TransformBlock(sequence, 0, sequence.Length, sequence, 0);
            outMac.TransformBlock(output, 0, total, output, 0);
            outMac.TransformFinalBlock(new byte[0], 0, 0);
            ArrayCopier.F(SecureRandomSource.N(outMac), 0, output, total, outMacLength);
          }

          // Encryption runs after the MAC was taken over the plaintext. With no encryptor, as
          // before the first NEWKEYS, the packet goes out in clear.
          if(encryptor != null)
          {
            TransformBlocks(encryptor, EncryptionCounter, output, 0, total, output, 0);
          }

        }
      }
      catch(Exception ex)
      {
        String message = "Error encrypting packet: " + ConnectionException.Y(ex);

        try
        {
          ConnectCore(false, false);
        }
        finally
        {
          Monitor.Enter(hm); try{isSending = false;
            CollectionHelper.G(hm); } finally { Monitor.Exit(hm); }             //critical section
        }

        throw new ConnectionException(ex, 1014, message);
      }

      // Writing under hm keeps outSequence in the same order as the bytes on the wire; outSequence
      // advances only after a successful write.
      Monitor.Enter(hm); try{

        try
        {
          SendBytesStatus(output, 0, total + outMacLength, 1);
        }
        catch(Exception ex)
        {
          try
          {
            // If the write fails, the connection is closed and isSending cleared before throwing
            // error 1000.
            ConnectCore(false, false);
          }
          finally
          {
            isSending = false;
          }

          String message = "Error sending packet: " + ConnectionException.Y(ex);

          throw new ConnectionException(ex, 1000, message);
        }

        outSequence++;
        isSending = false;

        // Only traffic under established keys counts toward the rekey threshold; total excludes
        // MAC bytes.
        if(KexState == 4)
        {
				  bytesSinceKex += total;
        }
        CollectionHelper.G(hm); } finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Returns at once when not connected. Otherwise it lets an in-progress send or packet wait
    /// finish before the base completes; IsClosing makes a nested call skip the wait.
    /// </summary>
    internal override void WaitForCompletion()
    {

			if(!IsConnected())
				return;
			
      Monitor.Enter(hm); try{

        if(!IsClosing)
        {
          IsClosing = true;

          while(isSending || isWaitingForPacket)
          {
            ML();
          }
        }

        base.WaitForCompletion();

        IsClosing = false;
        CollectionHelper.G(hm); } finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Blocks until a queued packet exists and throws 1001 if the connection drops while waiting.
    /// The finally removes the head only after the return value has been read.
    /// </summary>
    protected internal SftpPacket WaitForPacket()
    {
      String message;

      Monitor.Enter(hm); try{

        while(packetQueue.k() == 0)
        {
          ML();

          if(!IsConnected())
          {
            message = "Encountered error while waiting for packet: remote end disconnected.";
            throw new ConnectionException(1001, message);
          }
        }

        try
        {
          return (SftpPacket)(packetQueue.x(0));
        }
        finally
        {
          packetQueue.M(0);
        }
      }  finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Builds SSH_MSG_DISCONNECT with the reason, the description and an empty language tag.
    /// SendPacket waits for IsReady, so calling this before keys are in place blocks until they
    /// are.
    /// </summary>
    protected internal void Disconnect(int reasonCode, String description)
    {
      LogMessage("Disconnecting: [" + reasonCode + "] " + description);
      SftpPacket packet = CreatePacket(1);
      packet.oh(reasonCode);
      packet.oA(description);
      packet.oA("");
      SendPacket(packet);
      ConnectCore(false, false);
    }

    /// <summary>
    /// Verifies with the public key only. A non-empty algorithm must equal the name found in the
    /// blob, or 1010 is thrown; an empty one skips that check. The hash is SHA1 unless the key is
    /// ECDSA, where ecKey.u picks the name.
    /// </summary>
    protected internal bool VerifySignature(CertificateEntry2 cert, String algorithm, byte[] signatureBlob, byte[] data)
    {
      SftpPacket blob = new SftpPacket(signatureBlob);
      byte[] signature = null;

      if(expectRawSignature)
      {
        signature = signatureBlob;
      }
      else
      {

        String foundAlgorithm = blob.c();

        if(algorithm.Length > 0 && !algorithm.Equals(foundAlgorithm))
        {
          String message = "Cannot verify signature: found public key algorithm \"" + foundAlgorithm + "\" while parsing signature blob; expected \"" + algorithm + "\".";
          throw new ConnectionException(1010, message);
        }

        signature = blob.j();
      }

      Object key = GetKeyParameters(cert, true);
      String hashName = "SHA1";
      if(key is EcdsaKeyInfo)
      {
        EcdsaKeyInfo ecKey = (EcdsaKeyInfo)key;

        if(ecKey.u == 0)
        {
          hashName = "SHA256";
        }
        else if(ecKey.u == 1)
        {
          hashName = "SHA384";
        }
        else if(ecKey.u == 2)
        {
          hashName = "SHA521";
        }

        // The ECDSA signature holds two strings; each is passed through vy.N with the size for
        // ecKey.u and the results are joined before verification.
        SftpPacket ecSignature = new SftpPacket(signature);

        ReceiveBuffer2 buffer = new ReceiveBuffer2();
        buffer.a(vy.N(ecSignature.j(), vy.L(ecKey.u)));
        buffer.a(vy.N(ecSignature.j(), vy.L(ecKey.u)));

        signature = buffer.f();
      }

      return SecureRandomSource.p(key, signature, data, hashName);
    }

    /// <summary>
    /// Strips a single leading zero byte so the .NET RSA and DSA parameter fields get the unsigned
    /// magnitude; null stays null.
    /// </summary>
    private static byte[] ToUnsignedBytes(BigNumber value)
    {
      if(value == null)
      {
        return null;
      }

      byte[] bytes = value.D();

      if(bytes[0] == 0)
      {
        bytes = BufferHelper.F(bytes, 1, bytes.Length - 1);
      }

      return bytes;
    }

    /// <summary>
    /// cert.wU() picks the key form: 1 gives RSAParameters, 3 gives what CertHelper.u returns, and
    /// any other value gives DSAParameters. publicOnly never touches the private key. Returns null
    /// when neither key part is present.
    /// </summary>
    public static Object GetKeyParameters(CertificateEntry2 cert, bool publicOnly)
    {

			if(cert.wU() == 1)
			{
        xW privateKey = null;
        if(!publicOnly)
          privateKey = (xW)(cert.fj());

        RsaPublicKey publicKey = (RsaPublicKey)(cert.fG());

        if(privateKey == null && publicKey == null)
        {
          return null;
        }

        System.Security.Cryptography.RSAParameters parameters = new System.Security.Cryptography.RSAParameters();

        if(publicKey != null)
        {
          parameters.Modulus = ToUnsignedBytes(publicKey.z());
          parameters.Exponent = ToUnsignedBytes(publicKey.oK());
        }

        // Private key values are applied after the public ones, so the modulus comes from the
        // private key when both exist; the exponent, primes and CRT values are filled only for an
        // xd key.
        if(privateKey != null)
          {
            parameters.Modulus = ToUnsignedBytes(privateKey.z());
            parameters.D = ToUnsignedBytes(privateKey.oo());

            if(privateKey is xd)
            {
              xd crtKey = (xd)(privateKey);
              parameters.Exponent = ToUnsignedBytes(crtKey.om());
              parameters.P = ToUnsignedBytes(crtKey.oR());
              parameters.Q = ToUnsignedBytes(crtKey.oq());
              parameters.DP = ToUnsignedBytes(crtKey.og());
              parameters.DQ = ToUnsignedBytes(crtKey.oE());
              parameters.InverseQ = ToUnsignedBytes(crtKey.oi());
            }
          }

				return parameters;
			}
			else if(cert.wU() == 3)
				{
          rt ecPrivateKey = null;
          if(!publicOnly)
            ecPrivateKey = (rt)(cert.fj());

          rv ecPublicKey = (rv)(cert.fG());

          if(ecPrivateKey == null && ecPublicKey == null)
          {
            return null;
          }
				  return CertHelper.u(ecPrivateKey, ecPublicKey);
				}
			else
			{
        xg dsaPrivateKey = null;
        if(!publicOnly)
          dsaPrivateKey = (xg)(cert.fj());

        DsaPublicKey dsaPublicKey = (DsaPublicKey)(cert.fG());

        if(dsaPrivateKey == null && dsaPublicKey == null)
        {
          return null;
        }

        System.Security.Cryptography.DSAParameters parameters = new System.Security.Cryptography.DSAParameters();

        // DSA domain values come from the public key when present and from the private key only
        // when there is no public key.
        xb domain = null;

        if(dsaPublicKey != null)
        {
          parameters.Y = ToUnsignedBytes(dsaPublicKey.oX());
          domain = dsaPublicKey.ov();
        }

        if(dsaPrivateKey != null)
        {
          parameters.X = ToUnsignedBytes(dsaPrivateKey.oA());

          if(dsaPublicKey == null)
          {
            domain = dsaPrivateKey.ov();
          }
        }

        if(domain != null)
        {
          parameters.P = ToUnsignedBytes(domain.od());
          parameters.G = ToUnsignedBytes(domain.oy());
          parameters.Q = ToUnsignedBytes(domain.oh());
        }

				return parameters;
			}
 		}

    /// <summary>
    /// Signs data with the certificate's private key and appends the signature blob (key type name,
    /// then signature) to packet. Only CryptographicException is mapped to error 1013.
    /// </summary>
    protected internal void SignData(SftpPacket packet, byte[] data, String algorithm)
    {
      try
      {
        byte[] signature = null;
        Object key = null;
        String hashName = "SHA1";

        try
        {
          key = GetKeyParameters(certificate, false);

          if(key is EcdsaKeyInfo)
          {
            EcdsaKeyInfo ecKey = (EcdsaKeyInfo)key;

            if(ecKey.u == 0)
            {
              hashName = "SHA256";
            }
            else if(ecKey.u == 1)
            {
              hashName = "SHA384";
            }
            else if(ecKey.u == 2)
            {
              hashName = "SHA521";
            }
          }

          signature = SecureRandomSource.f(key, data, hashName);

          // The ECDSA output is split into two equal halves, and each half is written as one
          // string after SecureRandomSource.Q, forming the two-part SSH ECDSA signature.
          if(key is EcdsaKeyInfo)
          {
            SftpPacket ecSignature = new SftpPacket();
            int half = (signature.Length / 2);

            ecSignature.oX(SecureRandomSource.Q(BufferHelper.F(signature, 0, half)));
            ecSignature.oX(SecureRandomSource.Q(BufferHelper.F(signature, half, half)));

            signature = ecSignature.T();
          }
        }
        catch(Tokenizer ex)
        {
          // When signing through the key parameters raises Tokenizer and BindPolicy.E is set, it
          // signs through SystemCrypto with the certificate handle instead; if that also fails,
          // the original exception is rethrown.
          if(BindPolicy.E)
          {
            try
				    {
							key = GetKeyParameters(certificate, true);
							if(certificate.fx() != IntPtr.Zero)
							{
                signature = SystemCrypto.SignHash(data, certificate.fx(), 0x8004);
          		}
				    }
				    catch
				    {
				      throw ex;
				    }
          }
          else
          {
            throw ex;
          }
        }

        String keyType = "";

        // RSA and DSA keys use the caller's algorithm name when it is non-empty and fall back to
        // ssh-rsa or ssh-dss; ECDSA names come from the curve index.
        if(key is System.Security.Cryptography.RSAParameters)
        {
          if(!BufferHelper.Hi(algorithm))
          {
            keyType = algorithm;
          }
          else
          {
            keyType = "ssh-rsa";
          }
        }
        else if(key is EcdsaKeyInfo)
        {
          EcdsaKeyInfo ecKey = (EcdsaKeyInfo)key;

          if(ecKey.u == 0)
          {
            keyType = "ecdsa-sha2-nistp256";
          }
          else if(ecKey.u == 1)
          {
            keyType = "ecdsa-sha2-nistp384";
          }
          else if(ecKey.u == 2)
          {
            keyType = "ecdsa-sha2-nistp521";
          }
        }
        else
        {
          if(!BufferHelper.Hi(algorithm))
          {
            keyType = algorithm;
          }
          else
          {
            keyType = "ssh-dss";
          }
        }

        // The outer length counts two 4-byte length prefixes plus both strings; for example
        // "ssh-rsa" (7 bytes) with a 256-byte signature gives 7 + 256 + 8 = 271.
        packet.oh(keyType.Length + signature.Length + 8);
        packet.oA(keyType);
        packet.oX(signature);
      }
      catch(System.Security.Cryptography.CryptographicException ex)
      {
        String message = "Cannot sign data: " + ConnectionException.Y(ex);
        throw new ConnectionException(1013, message);
      }
    }

    /// <summary>
    /// Sends data in SSH_MSG_CHANNEL_DATA chunks, never more than the peer's window channel.e() and
    /// 48 bytes under channel.I(). It waits while the window is 0 and throws 1001 if the link drops
    /// or channel.D() becomes true while waiting.
    /// </summary>
    protected internal virtual void SendChannelData(RemoteEntry channel, byte[] data, int offset, int count)
    {
      int sent = 0;
      int chunk = 0;

      while(sent < count)
      {
        while(channel.e() == 0L)
        {
          ML();

          if(!(IsConnected()) || channel.D())
          {
            String message = "Cannot send channel data: remote end disconnected before adjusting window.";
            throw new ConnectionException(1001, message);
          }
        }

        // Each chunk is sized, sent and charged against the window under hm, so another sender
        // cannot use the same window bytes in between.
        Monitor.Enter(hm); try{
          chunk = (int)System.Math.Min(count - sent, channel.I() - 48);
          chunk = (int)System.Math.Min((long)chunk, channel.e());
          SftpPacket packet = CreatePacket(94);
          packet.oh(channel.Q());
          packet.N(data, offset + sent, chunk);
          SendPacket(packet);
          channel.e(chunk);
          sent += chunk;
        } finally { Monitor.Exit(hm); }             //critical section
      }
    }

    protected internal void SendChannelBytes(RemoteEntry channel, byte[] data)
    {
      SendChannelData(channel, data, 0, data.Length);
    }

    /// <summary>
    /// Takes packets from the queue until one has a type in messageTypes and returns it. Other
    /// packets are passed to HandlePacket so they are not lost. An empty array accepts the first
    /// packet. isWaitingForPacket doubles as the loop flag and as the signal WaitForCompletion
    /// watches.
    /// </summary>
    protected internal SftpPacket WaitForPacketOfType(byte[] messageTypes)
    {
      isWaitingForPacket = true;

      SftpPacket packet = null;
      int index;
      Monitor.Enter(hm); try{

      try
      {
        while(isWaitingForPacket)
        {
          packet = WaitForPacket();

          if(packet != null)
          {
            // The loop stops at the first matching type, which leaves isWaitingForPacket false.
            for(index = 0; index < messageTypes.Length && isWaitingForPacket; index++)
            {
              isWaitingForPacket = (ReadMessageType(packet) != messageTypes[index]);
            }

            if(messageTypes.Length == 0)
            {
              isWaitingForPacket = false;
            }

            if(isWaitingForPacket)
            {
              HandlePacket(packet);
            }
          }
        }
      }
      finally
      {
        isWaitingForPacket = false;
        CollectionHelper.G(hm);
      } }  finally { Monitor.Exit(hm); }             //critical section

      return packet;
    }

    protected internal SftpPacket WaitForMessage(byte messageType)
    {
      byte[] messageTypes = new byte[1];
      messageTypes[0] = messageType;
      return WaitForPacketOfType(messageTypes);
    }

    protected internal SftpPacket SendAndWait(SftpPacket packet, byte messageType)
    {
      byte[] messageTypes = new byte[1];
      messageTypes[0] = messageType;
      return SendAndWait(packet, messageTypes);
    }

    /// <summary>
    /// Holding hm across the send and the wait keeps other threads that take hm from running
    /// between the two.
    /// </summary>
    protected internal SftpPacket SendAndWait(SftpPacket packet, byte[] messageTypes)
    {
        Monitor.Enter(hm); try{

          SendPacket(packet);
          return WaitForPacketOfType(messageTypes);
      }  finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Runs the full initial setup: filters the algorithm lists again, drops to no cipher, MAC or
    /// compression with sequence numbers at 0, clears negotiation state, channels and queued
    /// packets, then blocks through the version exchange and key exchange.
    /// </summary>
    protected internal virtual void RunHandshake()
    {
      kexAlgorithms = AlgorithmDefaults.G(kexAlgorithms);
      publicKeyAlgorithms = AlgorithmDefaults.Fc(publicKeyAlgorithms);
      encryptionAlgorithms = AlgorithmDefaults.I(encryptionAlgorithms);
      macAlgorithms = AlgorithmDefaults.T(macAlgorithms);
      compressionAlgorithms = AlgorithmDefaults.r(compressionAlgorithms);
      outSequence = 0;
      inSequence = 0;
      encryptor = null;
      decryptor = null;
      outMac = null;
      inMac = null;
      outMacLength = 0;
      inMacLength = 0;
      inMacIndex = 0;
      compressBuffer = BindPolicy.hc;
      decompressBuffer = BindPolicy.hc;
      inMacBuffer = BindPolicy.hc;
      compressor = null;
      decompressor = null;
      compressHeaderWritten = false;
      decompressHeaderRead = false;
      inState = 0;
      inPacketLength = 0;
      inRead = 0;
      inDecrypted = 0;
      // Block size 8 drives plaintext padding in SendPacketInternal and the size of the first read
      // in OnData until real keys are installed.
      encryptBlockSize = 8;
      decryptBlockSize = 8;
      DhPrime = null;
      DhGenerator = null;
      DhPrivateValue = null;
      DhClientValue = null;
      DhPublicValue = null;
      SessionId = null;
      ExchangeHashAlgorithm = null;
      ExchangeHash = null;
      InitialExchangeHash = null;
      ClientVersionString = "";
      ServerVersionString = "";
      ClientKexInit = null;
      ServerKexInit = null;
      HostKeyBlob = null;
      NextChannelId = 0;
      Channels.Clear();
      packetQueue.Clear();
      ResetTimeoutState();
      ExchangeVersions();
      PerformKeyExchange();
    }

    /// <summary>
    /// Writes the local version first, then reads lines until one is a valid version. Lines not
    /// starting with SSH- are collected with CRLF as a banner until the text reaches 65536
    /// characters; after that such a line goes through the version check and fails it.
    /// </summary>
    protected internal void ExchangeVersions()
    {
      SendVersionString(LocalVersion);
      LogMessage("Sending local version: \"" + LocalVersion + "\".");
      WriteLine(LocalVersion);
      // The receive mode changes set here are undone at the end, once the version line has been
      // read.
      SetReceiveBytes(BindPolicy.v);
      SetNtlmFlag(true);

      String line = null;
      String received = "";

     while(true)
     {
       line = SendCommand(1024);
       received += line;

       if(!(line.StartsWith("SSH-")) && received.Length < 65536)
       {
         received += "\r\n";
       }
       else if(!(IsValidVersionString(line)))
       {
         String message = "Unrecognized remote SSH version string format: " + line;
         ConnectionException error = new ConnectionException(1002, message);

         if(FailOnBadSshVersion)
         {
           throw error;
         }
         else
         {
           // Reports the error and keeps reading, so a peer that sends only bad SSH- lines keeps
           // this loop going.
           O(error);
         }
       }
       else
       {
         break;
       }
     }

      LogMessage("Read remote version string: \"" + line + "\".");
			ReceiveVersionString(received);

      SetNtlmFlag(false);
      SetReceiveBytes(BindPolicy.hc);
    }

    /// <summary>
    /// Builds KEXINIT with the same list for both directions of encryption, MAC and compression,
    /// two empty language lists and a false first-packet-follows flag. KexState goes to 0 before
    /// sending, and the packet bypasses the IsReady wait.
    /// </summary>
    protected internal void SendAlgorithmList()
    {
      LogMessage("Preparing algorithm negotiation.");

      SftpPacket packet = CreatePacket(20);
      packet.oc(16);
      packet.oA(BufferHelper.jY(kexAlgorithms, ","));
      packet.oA(BufferHelper.jY(publicKeyAlgorithms, ","));
      packet.oA(BufferHelper.jY(encryptionAlgorithms, ","));
      packet.oA(BufferHelper.jY(encryptionAlgorithms, ","));
      packet.oA(BufferHelper.jY(macAlgorithms, ","));
      packet.oA(BufferHelper.jY(macAlgorithms, ","));
      packet.oA(BufferHelper.jY(compressionAlgorithms, ","));
      packet.oA(BufferHelper.jY(compressionAlgorithms, ","));
      packet.oA("");
      packet.oA("");
      packet.oR(false);
      packet.oX(BindPolicy.hc);
      SendCookie(packet.z(5));
      KexState = 0;
      LogMessage("Sending local enabled algorithm list.");
      SendPacketInternal(packet, true);
    }

    /// <summary>
    /// Stores the blob that ComputeExchangeHash hashes in the host key position.
    /// </summary>
    public void SetSessionIdentifier(byte[] blob)
    {
      HostKeyBlob = blob;
    }

    public BigNumber GetDhClientValue()
    {
      return DhClientValue;
    }

    public BigNumber GetDhPublicValue()
    {
      return DhPublicValue;
    }

    /// <summary>
    /// Parses hex, so an invalid string throws before anything is sent.
    /// </summary>
    public void SetLocalIdentifier(String hex)
    {
      SendDhValue(new BigNumber(hex, 16));
    }

    public String GetLocalIdentifierString()
    {
      return DhPrivateValue != null ? DhPrivateValue.vH(16) : "";
    }

    /// <summary>
    /// Sets one of two fixed groups for the key exchange names in AlgorithmDefaults.A and
    /// AlgorithmDefaults.E, picks SHA1 for the exchange hash, and sends a public value from a
    /// random private value of bits / 8 bytes (128 or 256). For any other name no group is set here
    /// and bits stays 0.
    /// </summary>
    public void GenerateDhKeys()
    {
      int bits = 0;
      try
      {
        if(KeyExchangeAlgorithm.Equals(AlgorithmDefaults.A))
        {
          DhPrime = new BigNumber("FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DDEF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7EDEE386BFB5A899FA5AE9F24117C4B1FE649286651ECE65381FFFFFFFFFFFFFFFF", 16);
          DhGenerator = new BigNumber("2", 10);
          bits = 1024;
          ExchangeHashAlgorithm = SecureRandomSource.r("SHA1");
        }
        else if(KeyExchangeAlgorithm.Equals(AlgorithmDefaults.E))
        {
          DhPrime = new BigNumber("FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DDEF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7EDEE386BFB5A899FA5AE9F24117C4B1FE649286651ECE45B3DC2007CB8A163BF0598DA48361C55D39A69163FA8FD24CF5F83655D23DCA3AD961C62F356208552BB9ED529077096966D670C354E4ABC9804F1746C08CA18217C32905E462E36CE3BE39E772C180E86039B2783A2EC07A28FB5C55DF06F4C52C9DE2BCBF6955817183995497CEA956AE515D2261898FA051015728E5A8AACAA68FFFFFFFFFFFFFFFF", 16);
          DhGenerator = new BigNumber("2", 10);
          bits = 2048;
          ExchangeHashAlgorithm = SecureRandomSource.r("SHA1");
        }
      }
      catch(System.Security.Cryptography.CryptographicException ex)
      {
        String message = "Cannot generate X: " + ConnectionException.Y(ex);
        throw new ConnectionException(1006, message);
      }

      SendDhValue(new BigNumber(SecureRandomSource.p(bits / 8)));
    }

    /// <summary>
    /// Stores the private value and sends the public value computed with DhGenerator and DhPrime,
    /// so both must be set first.
    /// </summary>
    public void SendDhValue(BigNumber value)
    {
      DhPrivateValue = value;
      SendKeyExchangeValue(DhGenerator.D(DhPrivateValue, DhPrime));
    }

    /// <summary>
    /// Reads the peer's KEXINIT in wire order and negotiates each slot with the local preference
    /// list; any slot without a match throws 1003. The first encryption, MAC and compression lists
    /// are negotiated as the client direction and the second as the server direction.
    /// </summary>
    protected internal virtual void ReadAlgorithmList(SftpPacket packet)
    {
      LogMessage("Reading remote enabled algorithm list.");
      ReceiveCookie(packet.T());
      packet.oU(16);
      System.String[] remoteKex = BufferHelper.x(packet.c(), ",");
      System.String[] remoteHostKey = BufferHelper.x(packet.c(), ",");

      KeyExchangeAlgorithm = NegotiateAlgorithm(kexAlgorithms, remoteKex, "key exchange");
      ServerHostKeyAlgorithm = NegotiateAlgorithm(publicKeyAlgorithms, remoteHostKey, "server host key");
      ClientEncryptionAlgorithm = NegotiateAlgorithm(encryptionAlgorithms, BufferHelper.x(packet.c(), ","), "client encryption");
      ServerEncryptionAlgorithm = NegotiateAlgorithm(encryptionAlgorithms, BufferHelper.x(packet.c(), ","), "server encryption");

      // With a GCM cipher the MAC list is still read, to keep the parse position, but ignored; the
      // MAC becomes "none".
      if(IsGcmAlgorithm(ClientEncryptionAlgorithm))
      {
        packet.c();

        ClientMacAlgorithm = "none";
      }
      else
      {
        ClientMacAlgorithm = NegotiateAlgorithm(macAlgorithms, BufferHelper.x(packet.c(), ","), "client MAC");
      }

      if(IsGcmAlgorithm(ServerEncryptionAlgorithm))
      {
        packet.c();

        ServerMacAlgorithm = "none";
      }
      else
      {
        ServerMacAlgorithm = NegotiateAlgorithm(macAlgorithms, BufferHelper.x(packet.c(), ","), "server MAC");
      }

      ClientCompressionAlgorithm = NegotiateAlgorithm(compressionAlgorithms, BufferHelper.x(packet.c(), ","), "client compression");
      ServerCompressionAlgorithm = NegotiateAlgorithm(compressionAlgorithms, BufferHelper.x(packet.c(), ","), "server compression");
      // Skips the two language lists.
      packet.c();
      packet.c();
			UseBugCompatibleHmac = false;
      bool firstKexPacketFollows = packet.Q();

      // When the peer says a guessed key exchange packet follows and its first kex or host key
      // choice differs from the negotiated one, UseBugCompatibleHmac is set true.
      if(firstKexPacketFollows)
      {
        if(!(BufferHelper.w(KeyExchangeAlgorithm, remoteKex[0]) && BufferHelper.w(ServerHostKeyAlgorithm, remoteHostKey[0])))
        {
          UseBugCompatibleHmac = true;
				}
      }

      LogMessage("Algorithm negotiation complete.");
    }

    public void SetSendAsciiDebug(bool value)
    {
      SendAsciiDebug = value;
    }

    public bool GetSendAsciiDebug()
    {
      return SendAsciiDebug;
    }

    public void SetRekeyThreshold(long value)
    {
      rekeyThreshold = value;
    }

    public long GetRekeyThreshold()
    {
      return rekeyThreshold;
    }

    /// <summary>
    /// Holds hm and blocks until HandlePacket reaches KexState 4; a disconnect during the wait
    /// throws 1001.
    /// </summary>
    protected internal void PerformKeyExchange()
    {
      Monitor.Enter(hm); try{

        LogMessage("Beginning key exchange.");
        SendAlgorithmList();
        SetWaitForData(true);

      while(KexState != 4)
      {
        if(!IsConnected())
        {
          String message;
          message = "Other end disconnected during key negotiation.";
          throw new ConnectionException(1001, message);
        }

        ML();
      }
      } finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Searches case-insensitively. When "SSH-" appears after position 0, for example after banner
    /// lines, the result comes from BufferHelper.I at that index; otherwise the string is returned
    /// as is.
    /// </summary>
    private String StripVersionPrefix(String version)
    {
      int index = version.ToUpper().IndexOf("SSH-");

      if(index > 0)
        return BufferHelper.I(version, index);
      else
        return version;
    }

    /// <summary>
    /// The field order and contents must match what the peer hashes, or both sides derive different
    /// keys: the two version strings, the two KEXINIT payloads and the host key blob.
    /// Group-exchange names add the size request plus prime and generator, then the two exchange
    /// values and SessionId follow.
    /// </summary>
    protected internal void ComputeExchangeHash()
    {
			OnKeysExchanged();

      SftpPacket packet = new SftpPacket();

      packet.oA(StripVersionPrefix(ClientVersionString));
      packet.oA(StripVersionPrefix(ServerVersionString));
      packet.oX(ClientKexInit);
      packet.oX(ServerKexInit);
      packet.oX(HostKeyBlob);

      // A group exchange started with the old request form hashes only the preferred size, without
      // min and max.
      if(AlgorithmDefaults.F(KeyExchangeAlgorithm))
      {
        if(!(GexOldRequest))
        {
          packet.oh(GexMinBits);
        }

        packet.oh(GexPreferredBits);

        if(!(GexOldRequest))
        {
          packet.oh(GexMaxBits);
        }

				packet.oX(DhPrime.D());
        packet.oX(DhGenerator.D());
        packet.oX(DhClientValue.D());
        packet.oX(DhPublicValue.D());
        packet.oX(SessionId.D());
      }
      else
      {
        packet.oX(DhClientValue.D());
        packet.oX(DhPublicValue.D());
        packet.oX(SessionId.D());
      }

      try
      {
        ExchangeHash = ExchangeHashAlgorithm.ComputeHash(packet.T());
      }
      catch(System.Security.Cryptography.CryptographicException ex)
      {
        String message = "Failed to generate exchange hash: " + ConnectionException.Y(ex);
        throw new ConnectionException(1011, message);
      }

      // Only the first hash after RunHandshake is kept here; later rekeys leave it alone.
      if(InitialExchangeHash == null)
      {
        InitialExchangeHash = ExchangeHash;
      }
    }

    /// <summary>
    /// Computes the exchange hash on first use; later calls return the stored array itself.
    /// </summary>
    public byte[] GetSessionId()
    {
      if(ExchangeHash == null)
      {
        ComputeExchangeHash();
      }

      return ExchangeHash;
    }

    /// <summary>
    /// Returns the stored first-exchange array itself, not a new copy.
    /// </summary>
    public byte[] GetExchangeHashCopy()
    {
      if(InitialExchangeHash == null)
      {
        ComputeExchangeHash();
      }

      return InitialExchangeHash;
    }

    /// <summary>
    /// Letters A to F give the client IV, server IV, client key, server key, client MAC key and
    /// server MAC key. GCM directions get no MAC key because the cipher provides integrity.
    /// </summary>
    protected internal void DeriveKeys()
    {
      ClientIV = DeriveKey('A', mj.N(ClientEncryptionAlgorithm));
      ClientEncryptionKey = DeriveKey('C', mj.P(ClientEncryptionAlgorithm));

      if(!IsGcmAlgorithm(ClientEncryptionAlgorithm))
      {
        ClientMacKey = DeriveKey('E', mj.u(ClientMacAlgorithm, bugCompatibleHmac));
      }

      ServerIV = DeriveKey('B', mj.N(ServerEncryptionAlgorithm));
      ServerEncryptionKey = DeriveKey('D', mj.P(ServerEncryptionAlgorithm));

      if(!IsGcmAlgorithm(ServerEncryptionAlgorithm))
      {
        ServerMacKey = DeriveKey('F', mj.u(ServerMacAlgorithm, bugCompatibleHmac));
      }
    }

    /// <summary>
    /// The first block hashes SessionId, the current exchange hash, the letter and
    /// InitialExchangeHash. Each later block hashes SessionId, the hash and the key bytes so far,
    /// until size bytes are filled. Example with a 20-byte SHA1 digest and size 32: 20 bytes, then
    /// 12 more from a second digest.
    /// </summary>
    public byte[] DeriveKey(char letter, int size)
    {
      try
      {
        byte[] key = new byte[size];
        byte[] hash = GetSessionId();
        byte[] secret = SessionId.D();
        SftpPacket packet = new SftpPacket();

        packet.oX(secret);
        packet.oo(hash);
        packet.og((byte)(letter));
        packet.oo(InitialExchangeHash);

        byte[] digest = ExchangeHashAlgorithm.ComputeHash(packet.T());
        int filled = (int)System.Math.Min(digest.Length, size);

        ArrayCopier.F(digest, 0, key, 0, filled);

        while(filled < key.Length)
        {
          packet = new SftpPacket();
          packet.oX(secret);
          packet.oo(hash);
          packet.t(key, 0, filled);
          digest = ExchangeHashAlgorithm.ComputeHash(packet.T());
          ArrayCopier.F(digest, 0, key, filled, (int)(System.Math.Min(size - filled, digest.Length)));
          // This adds the full digest length, so filled can pass size; the loop then simply ends.
          filled += digest.Length;
        }

        return key;
      }
      catch(System.Security.Cryptography.CryptographicException ex)
      {
        String message = "Failed to calculate key '" + letter + "': " + ConnectionException.Y(ex);
        throw new ConnectionException(1012, message);
      }
    }

    /// <summary>
    /// Installs the outgoing cipher, MAC and compressor from negotiated names and derived keys.
    /// Only CryptographicException is mapped to error 1006.
    /// </summary>
    protected internal void InitEncryption(String cipher, byte[] iv, byte[] key, String mac, byte[] macKey, String compression)
    {
			try
			{
        EncryptionCounter = null;
        encryptor = CreateCipher(cipher, 1, key, iv);
				encryptBlockSize = SecureRandomSource.X(encryptor);

        // Discards the first 1536 keystream bytes for these arcfour names; any error there is
        // ignored.
        if(cipher.Equals("arcfour128") || cipher.Equals("arcfour256"))
        {
          try
          {
            encryptor.TransformBlock(new byte[1536], 0, 1536, new byte[1536], 0);
          }
          catch(Exception)
          {
          }
        }

        if(mac.Equals("none"))
				{
          outMac = null;
          outMacLength = 0;
        }
				else
				{
          // The MAC name is built from the first two dash-separated parts, and the SHA-2 names
          // take their size from the third part: hmac-sha2-512 becomes hmacsha512, while
          // hmac-sha2-256 or a missing size becomes hmacsha256.
          System.String[] parts = BufferHelper.x(mac, "-");
          System.String macName = "";

          macName = BufferHelper.y(macName, parts, 0, 2);

          if(macName.Equals("hmacsha2"))
          {
            if(parts.Length >= 3 && !parts[2].Equals("256"))
              macName = "hmacsha" + parts[2];
            else
              macName = "hmacsha256";
          }

          outMac = SecureRandomSource.s(macName);
          SecureRandomSource.T(outMac, macKey);
          outMacLength = SecureRandomSource.u(outMac);
          // SecureRandomSource.u gives bits, hence the division by 8; any name containing "-96" is
          // cut to 12 bytes, for example hmac-sha1-96.
          int truncated = mac.IndexOf("-96");
          if(truncated > -1)
          {
            outMacLength = 96;
          }
          outMacLength /= 8;
        }

        // Only the exact name "zlib" turns compression on; "none" or anything else leaves it off.
        if(compression.Equals("zlib"))
        {
          compressor = new dy();
          compressBuffer = new byte[65536];
        }
        else
        {
          compressor = null;
          compressBuffer = null;
        }

        compressHeaderWritten = false;
      }
      catch(System.Security.Cryptography.CryptographicException ex)
			{
        String message = "Error calculating encryption keyset: " + ConnectionException.Y(ex);
				throw new ConnectionException(1006, message);
			}
    }

    /// <summary>
    /// direction 0 builds a decryptor and any other value an encryptor. GCM names starting with aes
    /// get the mL transform and a counter cloned from the IV; this is refused with 702 when
    /// BindPolicy.hi is set. Names ending in -ctr run the base cipher in ECB with no IV and keep
    /// the counter separately. Anything else uses CBC.
    /// </summary>
    protected internal ICryptoTransform CreateCipher(String cipher, int direction, byte[] key, byte[] iv)
    {
			SymmetricAlgorithm algorithm = null;
      bool counterMode = false;
      byte[] transformIv = iv;


			if(cipher.EndsWith("-gcm@openssh.com") && cipher.StartsWith("aes"))
			{
				if(BindPolicy.hi)
				throw new ConnectionException(702, "Could not create symmetric algorithm: " + cipher + ". Not supported in FIPS mode.");

				if(direction == 0)
				DecryptionCounter = (byte[])iv.Clone();
				else
				EncryptionCounter = (byte[])iv.Clone();

				return new mL(key, transformIv, 128, direction != 0);
			}
			else if(cipher.EndsWith("-ctr"))
			{
				cipher = BufferHelper.G(cipher, 0, cipher.Length - 4);
				algorithm = SecureRandomSource.g(cipher);
				SecureRandomSource.N(algorithm, System.Security.Cryptography.CipherMode.ECB);
				transformIv = null;
        counterMode = true;
			}
			else
			{
        algorithm = SecureRandomSource.g(cipher);
				SecureRandomSource.N(algorithm, System.Security.Cryptography.CipherMode.CBC);
			}

			// No padding at the cipher level, because SSH framing already pads every packet to the
			// block size.
			SecureRandomSource.g(algorithm, System.Security.Cryptography.PaddingMode.None);

			if(direction == 0)
			{
        // Counter mode decrypts by encrypting the counter and XORing, so the decrypt side also
        // gets an encryptor.
        if(counterMode)
        {
          DecryptionCounter = (byte[])iv.Clone();
				    return algorithm.CreateEncryptor(key, transformIv);
        }
        else
        {
          DecryptionCounter = null;
				    return algorithm.CreateDecryptor(key, transformIv);
        }
			}
			else
			{
        if(counterMode)
        {
          EncryptionCounter = (byte[])iv.Clone();
        }
        else
        {
          EncryptionCounter = null;
        }

				return algorithm.CreateEncryptor(key, transformIv);
			}
		}

    protected internal void InitDecryption(String cipher, byte[] iv, byte[] key, String mac, byte[] macKey, String compression)
    {

      try
      {
        DecryptionCounter = null;
        decryptor = CreateCipher(cipher, 0, key, iv);
				decryptBlockSize = SecureRandomSource.X(decryptor);

	      if(cipher.Equals("arcfour128") || cipher.Equals("arcfour256"))
	      {
	        try
	        {
	          decryptor.TransformBlock(new byte[1536], 0, 1536, new byte[1536], 0);
	        }
	        catch(Exception)
	        {
	        }
	      }

        if(mac.Equals("none"))
        {
          inMac = null;
          inMacLength = 0;
        }
				else
        {
	        System.String[] parts = BufferHelper.x(mac, "-");
	        System.String macName = "";

	        macName = BufferHelper.y(macName, parts, 0, 2);

	        if(macName.Equals("hmacsha2"))
	        {
	          if(parts.Length >= 3 && !parts[2].Equals("256"))
	            macName = "hmacsha" + parts[2];
	          else
	            macName = "hmacsha256";
	        }

	        inMac = SecureRandomSource.s(macName);
          SecureRandomSource.T(inMac, macKey);
          inMacLength = SecureRandomSource.u(inMac);
          int truncated = mac.IndexOf("-96");
          if(truncated > -1)
          {
            inMacLength = 96;
          }
          inMacLength /= 8;
        }

        inMacBuffer = new byte[inMacLength];

        if(compression.Equals("zlib"))
        {
          decompressor = new dC();
          decompressBuffer = new byte[65536];
        }
        else
        {
          decompressor = null;
          decompressBuffer = null;
        }

        decompressHeaderRead = false;
      }
      catch(System.Security.Cryptography.CryptographicException ex)
      {
        String message = "Error calculating decryption keyset: " + ConnectionException.Y(ex);
        throw new ConnectionException(1006, message);
      }
    }

    /// <summary>
    /// With a counter, each step encrypts the counter, XORs that keystream over one block and
    /// increments the counter. count must be a whole number of counter-sized blocks; OnData passes
    /// only whole blocks. Without a counter the transform runs directly.
    /// </summary>
    protected internal int TransformBlocks(ICryptoTransform transform, byte[] counter, byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
    {
      if(counter != null)
      {
        int remaining = count;
        byte[] keystream = new byte[counter.Length];

        while(remaining > 0)
        {
          transform.TransformBlock(counter, 0, counter.Length, keystream, 0);

          for(int i = 0; i < counter.Length; i++)
          {
            output[outputOffset + i] = (byte)(keystream[i] ^ input[inputOffset + i]);
          }

          outputOffset += counter.Length;
          inputOffset += counter.Length;
          remaining -= counter.Length;
          IncrementCounter(counter);
        }

        return count;
      }
      else
      {
        return transform.TransformBlock(input, inputOffset, count, output, outputOffset);
      }
    }

    /// <summary>
    /// Treats the counter as 4-byte words read from the end backwards. A word above 4294967295
    /// wraps to 0 and the carry moves to the previous word, so ...00000001 FFFFFFFF becomes
    /// ...00000002 00000000.
    /// </summary>
    public static void IncrementCounter(byte[] counter)
    {
      int position = counter.Length - 4;

      while(position > 0)
      {
        long word = BufferHelper.L(counter, position, 4);
        word++;

        if(word > 4294967295L)
        {
          word = 0;
          BufferHelper.V(word, counter, position, 4);
        }
        else
        {
          BufferHelper.V(word, counter, position, 4);
          return;
        }

        position -= 4;
      }
    }

    /// <summary>
    /// Returns 0 when there is no certificate or wV() is false; otherwise returns wU(), the value
    /// GetKeyParameters uses to pick the key form.
    /// </summary>
    protected internal int GetKeyType()
    {
      if(!(certificate == null ? false : certificate.wV()))
      {
        return 0;
      }
      else
      {
        return certificate.wU();
      }
    }

    /// <summary>
    /// Writes the public key in SSH order: ssh-rsa with exponent then modulus, ssh-dss with p, q,
    /// g, y. ECDSA keys are written by iq.H.
    /// </summary>
    protected internal byte[] GetPublicKeyBlob()
    {
			SftpPacket packet = new SftpPacket();
			Object key = GetKeyParameters(certificate, true);

			if(key is System.Security.Cryptography.RSAParameters)
			{
				System.Security.Cryptography.RSAParameters rsa = (System.Security.Cryptography.RSAParameters)(key);
				packet.oA("ssh-rsa");
				packet.oX(new BigNumber(1, rsa.Exponent).D());
				packet.oX(new BigNumber(1, rsa.Modulus).D());
			}
			else if(key is EcdsaKeyInfo)
			{
			  iq.H((EcdsaKeyInfo)key, packet);
			}
			else
			{
				System.Security.Cryptography.DSAParameters dsa = (System.Security.Cryptography.DSAParameters)(key);
				packet.oA("ssh-dss");
				packet.oX(new BigNumber(1, dsa.P).D());
				packet.oX(new BigNumber(1, dsa.Q).D());
				packet.oX(new BigNumber(1, dsa.G).D());
				packet.oX(new BigNumber(1, dsa.Y).D());
			}

      return packet.T();
    }

    /// <summary>
    /// Plain ssh-rsa, ssh-dss or key type 3 get a blob built from the key; any other algorithm uses
    /// the certificate's own wf() blob.
    /// </summary>
    protected internal byte[] GetSignatureKeyBlob(String algorithm)
    {
      if(BufferHelper.w("ssh-rsa", algorithm) || BufferHelper.w("ssh-dss", algorithm) || GetKeyType() == 3)
      {
        return GetPublicKeyBlob();
      }
      else
        return GetUsername().wf();
    }

    public RemoteEntry OpenChannelWithArgs(String host, int port, String originatorHost, int originatorPort)
    {
      RemoteEntry channel = OpenDirectTcpipChannel();
      OpenForwardingChannel(channel, host, port, originatorHost, originatorPort);
      return channel;
    }

    /// <summary>
    /// The argument order host, port, originator host, originator port is what SendChannelRequest
    /// reads for tcpip channel types.
    /// </summary>
    public void OpenForwardingChannel(RemoteEntry channel, String host, int port, String originatorHost, int originatorPort)
    {
      Object[] args;
      args = new Object[] {host, port, originatorHost, originatorPort};
      SendChannelRequest(channel, args);
    }

    protected internal RemoteEntry OpenChannelAndConfirm(String channelType)
    {
      return OpenChannelWithParams(channelType, (Object[])null);
    }

    protected internal RemoteEntry OpenChannelWithParams(String channelType, Object[] args)
    {
      RemoteEntry channel = OpenChannel(channelType);
      SendChannelRequest(channel, args);
      return channel;
    }

    /// <summary>
    /// Sends a channel open with the type and the channel's H, j and l values, adding the four
    /// address fields for direct-tcpip and forwarded-tcpip. It then waits for confirmation (91) or
    /// failure (92). Throws 1001 when not connected.
    /// </summary>
    public void SendChannelRequest(RemoteEntry channel, Object[] args)
    {

			if(!(IsConnected()))
				throw new ConnectionException(1001, "Action impossible while not connected.");
			
      string channelType = channel.k();
      SftpPacket request;

      request = CreatePacket(90);
      request.oA(channelType);
      request.oh(channel.H());
      request.oh(channel.j());
      request.oh(channel.l());

      if(BufferHelper.w(channelType, "direct-tcpip") || BufferHelper.w(channelType, "forwarded-tcpip"))
      {
        request.oA((string)args[0]);
        request.oh((int)args[1]);
        request.oA((string)args[2]);
        request.oh((int)args[3]);
      }

      SftpPacket reply = SendAndWait(request, new byte[] {91, 92});

      switch (ReadMessageType(reply))
      {
        // The reply's first field is this side's id, so GetChannel finds the local entry; with
        // ignoreInvalidPackets an unknown id returns without error.
        case 91:
          channel = GetChannel(reply, false);

          if(channel == null)
            return;

          channel.e(reply.V(), reply.oJ(4), reply.V());
          LogMessage("Successfully opened \"" + channel.k() + "\" channel [" + channel.F() + "].");
          NotifyChannelOpened(channel);
          break;
        // A refused open removes the local entry before throwing 1020.
        case 92:
          channel = GetChannel(reply, false);

          if(channel == null)
            return;

          Channels.Remove(channel.F());
          throw new ConnectionException(1020, "Could not open channel.");
      }
    }

    public RemoteEntry OpenDirectTcpipChannel()
    {
      return OpenChannel("direct-tcpip");
    }

    /// <summary>
    /// Searches from NextChannelId upward modulo 100 for an unused id and throws 1020 when all 100
    /// are taken. NextChannelId becomes the id just used, not the next one; the next search starts
    /// there and moves past it because it is in Channels.
    /// </summary>
    public virtual RemoteEntry OpenChannel(String channelType)
    {
      int id = NextChannelId;

      while(CollectionHelper.k(Channels, "" + id) != null)
      {
        id = ((id + 1) % 100);

        if(id == NextChannelId)
        {
          throw new ConnectionException(1020, "No channels available.");
        }
      }

      NextChannelId = id;

      LogMessage("Attempting to open \"" + channelType + "\" channel [" + id + "].");
      RemoteEntry channel = CreateChannel(this, channelType, "" + id);
      channel.r(NextChannelId, maxWindowSize, maxPacketSize);
      CollectionHelper.d(Channels, "" + id, channel);
      return channel;
    }

    /// <summary>
    /// Uses the same id search as OpenChannel, reads the peer's type, sender id, window and packet
    /// size, and passes the remaining bytes to the VerifySignature hook. A refusal sends
    /// SSH_MSG_CHANNEL_OPEN_FAILURE with reason 2.
    /// </summary>
    protected internal virtual void HandleChannelOpen(SftpPacket packet)
    {
      int id = NextChannelId;

      while(CollectionHelper.k(Channels, "" + id) != null)
      {
        id = ((id + 1) % 100);

        if(id == NextChannelId)
        {
          throw new ConnectionException(1020, "No channels available.");
        }
      }

      NextChannelId = id;

      String channelType = packet.c();
      int senderChannel = packet.V();
      long windowSize = packet.V();
      int packetSize = packet.V();
      byte[] extra = packet.u(packet.N(), packet.u() - packet.N());

      bool[] accepted = new bool[1];

      VerifySignature(""+id, channelType, extra, accepted);

      if(!(accepted[0]))
      {
        packet = CreatePacket(92);
        packet.oh(senderChannel);
        packet.oh(2);
        packet.oA("Connection denied by software.");
        packet.oA("");
      }
      else
      {
        RemoteEntry channel = CreateChannel(this, channelType, "" + id);
        // Accepted incoming channels always offer a 1048576-byte window and 16384-byte packets,
        // not maxWindowSize and maxPacketSize.
        channel.r(NextChannelId, 1048576, 16384);
        channel.e(senderChannel, windowSize, packetSize);
        CollectionHelper.d(Channels, "" + id, channel);
        packet = CreatePacket(91);
        packet.oh(channel.Q());
        packet.oh(channel.H());
        packet.oh(channel.j());
        packet.oh(channel.l());
        // NotifyChannelOpened runs before the confirmation is sent.
        NotifyChannelOpened(channel);
      }

      SendPacket(packet);
    }

    protected internal virtual RemoteEntry CreateChannel(SshSessionBase session, String channelType, String channelId)
    {
      return new RemoteEntry(session, channelType, "" + channelId);
    }

    protected internal RemoteEntry GetChannelById(String channelId)
    {
      if(!(Channels.ContainsKey(channelId)))
      {
        throw new ConnectionException(1021, "Invalid channel id.");
      }

      return (RemoteEntry)CollectionHelper.k(Channels, channelId);
    }

    /// <summary>
    /// Reads the recipient id from the packet's next integer. An unknown id returns null when
    /// ignoreInvalidPackets is set and throws 1023 otherwise. With consumeWindow, the whole packet
    /// length is charged via channel.I.
    /// </summary>
    protected internal RemoteEntry GetChannel(SftpPacket packet, bool consumeWindow)
    {
      String channelId = "" + packet.V();

      if(!(Channels.ContainsKey(channelId)))
      {
        if(ignoreInvalidPackets)
          return null;

        String message = "Received channel message with an invalid channel id.";
        throw new ConnectionException(1023, message);
      }

      RemoteEntry channel = (RemoteEntry)CollectionHelper.k(Channels, channelId);

      if(consumeWindow)
      {
        int size = packet.u();
        channel.I(size);

        // Once channel.j() is used up, the window is topped up, but only when keys are ready and
        // channel.M() agrees; otherwise the NEWKEYS handler catches up later.
        if(channel.j() <= 0)
        {
          if(IsReady() && channel.M())
          {
            SendWindowAdjust(channel);
          }
        }
      }

      return channel;
    }

    /// <summary>
    /// Refills the window back to maxWindowSize; with the default 1048576 and j() at 0, the
    /// increment is 1048576, and a negative j() makes it larger.
    /// </summary>
    protected internal void SendWindowAdjust(RemoteEntry channel)
    {
      int increment = maxWindowSize - channel.j();
      SftpPacket packet = CreatePacket(93);
      packet.oh(channel.Q());
      packet.oh(increment);
      SendPacket(packet);
      channel.k(increment);
    }

    public void CloseChannel(RemoteEntry channel)
    {
      // The SendEOFBeforeCloseChannel setting decides whether channel.Z() runs before channel.O().
      if(sendEofBeforeClose)
      {
        channel.Z();
			}

      channel.O();
    }

    /// <summary>
    /// Sends SSH_MSG_SERVICE_REQUEST and blocks until SSH_MSG_SERVICE_ACCEPT; packets that arrive
    /// meanwhile are handled by WaitForPacketOfType.
    /// </summary>
    protected internal void RequestService(String serviceName)
    {
      LogMessage("Requesting service: \"" + serviceName + "\".");
      SftpPacket packet = CreatePacket(5);
      packet.oA(serviceName);
      SendAndWait(packet, (byte)6);
      LogMessage("Service request \"" + serviceName + "\" accepted.");
    }

    private String NegotiateAlgorithm(String[] localAlgorithms, System.String[] remoteAlgorithms, String description)
    {
      String selected = SelectAlgorithm(localAlgorithms, remoteAlgorithms);

      if(selected == null)
      {
        String message = "Could not negotiate " + description + " algorithm. Remote host supports the following algorithms: \"" + BufferHelper.jY(remoteAlgorithms, ",") + "\".";
        throw new ConnectionException(1003, message);
      }

      LogMessage("Selected " + description + " algorithm: \"" + selected + "\".");
      return selected;
    }

    /// <summary>
    /// Local order wins: returns the first local entry that BufferHelper.w matches anywhere in the
    /// remote list. With local [a, b] and remote [b, a] the result is a; no match gives null.
    /// </summary>
    protected internal static String FindFirstMatch(String[] localAlgorithms, String[] remoteAlgorithms)
    {
      int i = 0;
      while(i < localAlgorithms.Length)
      {
        int j = 0;
        while(j < remoteAlgorithms.Length)
        {
          if(BufferHelper.w(localAlgorithms[i], remoteAlgorithms[j]))
          {
            return localAlgorithms[i];
          }

          j++;
        }

        i++;
      }

      return null;
    }

    /// <summary>
    /// Parsed packets start with the message type, so offset 0 holds the type.
    /// </summary>
    public static int ReadMessageType(SftpPacket packet)
    {
      return packet.S(0);
    }

    /// <summary>
    /// Default handling of a window adjust: the peer's increment is passed to channel.G.
    /// </summary>
    protected internal virtual void OnChannelDataConsumed(RemoteEntry channel, int bytes)
    {
      channel.G(bytes);
    }

    /// <summary>
    /// Dispatches one incoming packet by type. It returns false for types it does not handle and
    /// for data or window adjust while RekeyPending; OnData queues such packets for waiters.
    /// </summary>
    protected internal virtual bool HandlePacket(SftpPacket packet)
    {
      RemoteEntry channel = null;

      // When this side started the rekey, KexState was put back to 4 after sending KEXINIT.
      // Resetting it to 0 here, before the switch, keeps the KEXINIT case from sending a second
      // KEXINIT.
      if(RekeyPending && ReadMessageType(packet) == 20)
      {
        KexState = 0;
        RekeyPending = false;
      }

      switch(ReadMessageType(packet))
      {
        case 94:

          if(RekeyPending)
            return false;

          channel = GetChannel(packet, true);

          if(channel != null)
          {
            if(channel.x() > 0)
              channel.r(packet.j());
            else
              SendChannelRequest(channel, packet);
          }

          break;
        case 93:

          if(RekeyPending)
            return false;

          channel = GetChannel(packet, false);

          if(channel != null)
          {
            OnChannelDataConsumed(channel, packet.V());
          }

          break;
        case 98:

          channel = GetChannel(packet, false);

          if(channel == null)
          {
            break;
          }

          string requestType = packet.c();
          bool wantReply = packet.Q();
          bool[] success = new bool[1];

          // With PuttyCompatible on, this request sets rekeyThreshold to 0, which turns off
          // threshold rekeying. success stays false, so a wanted reply is SSH_MSG_CHANNEL_FAILURE.
          if(puttyCompatible && BufferHelper.w(requestType, "winadj@putty.projects.tartarus.org"))
          {
            rekeyThreshold = 0;
          }
          else
          {
            HandleChannelRequest(channel, requestType, packet, success);
          }

          if(wantReply)
          {
            SftpPacket reply = null;

            if(success[0])
            {
              reply = CreatePacket(99);
            }
            else
            {
              reply = CreatePacket(100);
            }

            reply.oh(channel.Q());
            channel.x(reply);
          }

          if(success[0])
          {
            HandleChannelEvent(channel, requestType, packet);
          }

          break;
        case 95:

          channel = GetChannel(packet, true);

          if(channel != null)
            OnExtendedData(channel, packet);

          break;
        case 96:

          channel = GetChannel(packet, false);

          if(channel == null)
          {
            break;
          }

          LogMessage("Reached end of data channel [" + channel.F() + "].");
          NotifyChannelEof(channel);

          break;
        case 20:

          // A KEXINIT while keys are established is a peer-initiated rekey, so the local list goes
          // out first. In any state other than 0 or 4 it is a protocol error, 13003.
          if(KexState == 4)
          {
            LogMessage("Server requested renegotiation of SSH session keys. Beginning key exchange.");
            SendAlgorithmList();
          }
          else if (KexState != 0)
          {
            String message = "Received unexpected message SSH_MSG_KEXINIT during kex exchange.";
            throw new ConnectionException(13003, message);
          }

          ReadAlgorithmList(packet);
          KexState = 1;

          break;
        case 21:

          // NEWKEYS is accepted only at KexState 3, which the shown code never sets itself.
          if(KexState != 3)
          {
            String message = "Received unexpected message SSH_MSG_NEWKEYS.";
            throw new ConnectionException(13003, message);
          }

          OnChannelClosed();

          if(SendAsciiDebug)
          {
            OnKeyExchangeStarted();
          }

          LogMessage("Key exchange complete.");
          KexState = 4;
          bytesSinceKex = 0;
          
					// Window adjusts held back during key exchange are sent now for each channel
					// whose window is used up, before queued packets are replayed.
					foreach(RemoteEntry ch in Channels.Values)
					{
						if(ch.j() <= 0)
						{
							SendWindowAdjust(ch);
						}
					}

          ProcessQueuedPackets();
          break;
        case 97:

          channel = GetChannel(packet, false);

          if(channel == null)
          {
            break;
          }

          // Answers the peer's close, removes the entry keyed by "" + channel.H(), then notifies
          // the subclass.
          CloseChannel(channel);
          Channels.Remove("" + channel.H());
          LogMessage("SSH channel [" + channel.F() + "] closed.");
          NotifyChannelClosed(channel);
          break;
        case 1:

          int reasonCode = packet.V();
          String description = packet.c();
          packet.c(); // lang tag
          LogMessage("Disconnected: [" + reasonCode + "] " + description);
          ConnectCore(false, false);
          break;
        case 90:
          HandleChannelOpen(packet);
          break;
        case 2:
          break;
        default:
          return false;
      }

      return true;
    }

    /// <summary>
    /// Replays queued packets in arrival order after NEWKEYS and stops at the first one
    /// HandlePacket declines.
    /// </summary>
    private void ProcessQueuedPackets()
    {
      Monitor.Enter(hm); try{

        while(packetQueue.k() > 0)
        {
          try
          {
              SftpPacket packet = (SftpPacket)(packetQueue.x(0));
              bool handled = HandlePacket(packet);

							if(!(handled))
								return;
          }
          finally
          {
            packetQueue.M(0);
          }
        }
      }   finally { Monitor.Exit(hm); }             //critical section
    }

    /// <summary>
    /// Starts fresh zlib streams in both directions, with headers written and checked again.
    /// </summary>
    protected internal void ResetCompression()
    {
      decompressor = new dC();
      decompressBuffer = new byte[65536];
      decompressHeaderRead = false;
      compressor = new dy();
      compressBuffer = new byte[65536];
      compressHeaderWritten = false;
    }

    /// <summary>
    /// Appends count bytes at inRead, wrapping copy failures as 1015, then decrypts in place only
    /// whole blocks not yet decrypted. Example with block size 16, inRead 40 and inDecrypted 16: 24
    /// bytes are pending, 16 are decrypted, and inDecrypted becomes 32.
    /// </summary>
    private void ReadIncoming(byte[] data, int offset, int count)
    {
      try
      {
        ArrayCopier.F(data, offset, inBuffer, inRead, count);
      }
      catch(Exception ex)
      {
        String message = "Packet processing failed: " + ConnectionException.Y(ex);
        throw new ConnectionException(ex, 1015, message);
      }

      inRead += count;

			if(IsGcmDecryption())
			{
        inDecrypted += (((mL)(decryptor)).X(DecryptionCounter, inBuffer, inDecrypted, count, inBuffer, inDecrypted));
			}
			else if(decryptor != null)
			{
        int blocks = (inRead - inDecrypted) / decryptBlockSize * decryptBlockSize;

				if(blocks > 0)
				{
          try
          {
            inDecrypted += TransformBlocks(decryptor, DecryptionCounter, inBuffer, inDecrypted, blocks, inBuffer, inDecrypted);
          }
          catch(Exception ex)
          {
            String message = "Packet decryption failed: " + ConnectionException.Y(ex);
            throw new ConnectionException(1015, message);
          }
        }
			}			
    }

    /// <summary>
    /// Parses bytes as they arrive, across calls: state 1 reads enough to decrypt the length, state
    /// 2 reads the body, then MAC bytes are collected and checked, and the payload is decompressed
    /// and dispatched. Bytes are ignored while GetBacklog() is true. Any exception is wrapped in
    /// ConnectionException and handed to r.
    /// </summary>
    public override void OnData(byte[] data, bool isFinal)
    {
      try
      {
      if(logDebug)
      {
        LogDebug("Received " + data.Length + " bytes:\r\n" + FormatHex(data));
        LogDebug("Parameters:\r\n  SingleLineMode:  " + GetBacklog() + "\r\n  ProcessState:    " + inState + "\r\n  InRead:          " + inRead + "\r\n  InDecrypted:     " + inDecrypted + "\r\n  InPacketLength:  " + inPacketLength + "\r\n  BlockSize:       " + decryptBlockSize + "\r\n  InMacLength:     " + inMacLength + "\r\n  InMacIndex:      " + inMacIndex + "\r\n");
      }

      if(GetBacklog())
      {
        return;
      }

      int remaining = data.Length;
      int offset = 0;

      while(remaining > 0)
      {
        int count = 0;

        if(inState == 0)
        {
          inMacIndex = inDecrypted = inRead = inPacketLength = 0;
          inState = 1;
        }

        if(inState == 1)
        {
          // GCM reads the 4-byte length first; other modes read one full cipher block so the
          // length field is decrypted before it is used.
          count = (int)(System.Math.Min(remaining, (IsGcmDecryption() ? 4 : decryptBlockSize) - inRead));

          ReadIncoming(data, offset, count);
          offset += count;
          remaining -= count;

          if(inRead < (IsGcmDecryption() ? 4 : decryptBlockSize))
          {
            continue;
          }

          int declaredLength = BufferHelper.H(inBuffer, 0);
          // With defaults the limit is 65536 + 1048576 = 1114112. A length whose top bit is set
          // reads as negative and is rejected as well.
          long lengthLimit = 65536L + System.Math.Max(maxPacketSize, maxWindowSize);

          if(declaredLength < 0 || declaredLength > lengthLimit)
          {
            String message = "Invalid SSH packet length: " + declaredLength + ".";
            throw new ConnectionException(1015, message);
          }

          inPacketLength = declaredLength + 4;

          if(logDebug)
          {
            LogDebug("Header Read(" + inRead + ") bytes, Decrypted(" + inDecrypted + ") bytes:\r\n" + FormatHex(inBuffer, 0, inRead) + "\r\nPacket Length: " + inPacketLength);
          }

          // Grows the buffer for oversized packets, keeping the bytes already read.
          if(inPacketLength > inBuffer.Length)
          {
            byte[] larger = new byte[inPacketLength];
            ArrayCopier.F(inBuffer, 0, larger, 0, inRead);
            inBuffer = larger;
          }

          inState = 2;
        }

        if(inState == 2)
        {
          // GCM also reads the 16 trailing bytes after the body; other modes stop at
          // inPacketLength, and the MAC is read separately.
          count = (int)(System.Math.Min(remaining, IsGcmDecryption() ? inPacketLength + 16 - inRead : inPacketLength - inRead));

          ReadIncoming(data, offset, count);
          offset += count;
          remaining -= count;

          if(logDebug)
          {
            LogDebug("Body Read(" + inRead + ") bytes, Decrypted(" + inDecrypted + ") bytes:\r\n" + FormatHex(inBuffer, 0, inRead));
          }

          if(inRead < inPacketLength)
          {
            continue;
          }

          inState = 3;
        }

        // MAC bytes can span several OnData calls; inState 3 skips the earlier stages, so the next
        // call continues here.
        if(inMacLength > 0)
        {
          count = (int)(System.Math.Min(remaining, inMacLength - inMacIndex));

          ArrayCopier.F(data, offset, inMacBuffer, inMacIndex, count);
          inMacIndex += count;
          offset += count;
          remaining -= count;
        }

        if(inMacIndex >= inMacLength)
        {
          // Recomputes the MAC over inSequence and the decrypted packet; only the first
          // inMacLength bytes are compared, which also covers truncated -96 MACs.
          if(inMac != null)
          {
            inMac.Initialize();

            byte[] sequence = BufferHelper.Hw(inSequence);
            inMac.TransformBlock(sequence, 0, sequence.Length, sequence, 0);
            inMac.TransformBlock(inBuffer, 0, inPacketLength, inBuffer, 0);
            inMac.TransformFinalBlock(BindPolicy.hc, 0, 0);

            byte[] expected = SecureRandomSource.N(inMac);

            for(int i = 0; i < inMacLength; i++)
            {
              if(expected[i] != inMacBuffer[i])
              {
                String message = "SSH packet verification failed: HMAC mismatch (sequence number " + inSequence + ").";
                throw new ConnectionException(1015, message);
              }
            }
          }

          // The sequence number advances for every packet, with or without a MAC.
          inSequence++;
          // The payload runs from offset 5 and leaves out padding; for example inPacketLength 32
          // with padding byte 10 gives 32 - 5 - 10 = 17 payload bytes.
          byte[] payload = BufferHelper.F(inBuffer, 5, inPacketLength - 5 - inBuffer[4]);
          int position = 0;

          if(decompressor != null)
          {
            // Checks the zlib header once per stream: deflate method, a window field of at most 7,
            // no preset dictionary, and (CMF * 256 + FLG) divisible by 31.
            if(!(decompressHeaderRead))
            {
              System.String message = null;

              int cmf = payload[position++] & 255;
              int flg = payload[position++] & 255;

              if((cmf & 15) != 8)
              {
                message = "Unsupported compression algorithm, or stream is not in zlib format.";
              }
              else if(cmf > 127)
              {
                message = "Unsupported LZ77 window size.";
              }
              else if((flg & 32) == 32)
              {
                message = "Dictionaries are not supported.";
              }
              else if(((cmf * 256) + flg) % 31 != 0)
              {
                message = "FCHECK value is incorrect.";
              }

              if(message != null)
              {
                throw new ConnectionException(1016, message);
              }

              decompressHeaderRead = true;
            }

            decompressor.r(payload, position, payload.Length - position);
            int inflated = 0;

            // Inflated output is limited to the 64 KiB decompressBuffer.
            do
            {
              inflated += decompressor.e(decompressBuffer, inflated, decompressBuffer.Length - inflated);
            }
            while(decompressor.P() > 0);

            payload = BufferHelper.F(decompressBuffer, 0, inflated);
          }

          // Resetting inState before dispatch means the next byte starts a new packet even if
          // handling re-enters this object.
          inState = 0;
          SftpPacket packet = new SftpPacket(payload);
          packet.Y();
          LogPacket(packet, false);

          if(!(HandlePacket(packet)))
          {
            packetQueue.r(packet);
          }

          CollectionHelper.G(hm);

          // Adds this packet's length after dispatch; if it was NEWKEYS, the counter was just
          // zeroed and restarts with this packet.
          if(KexState == 4)
          {
				    bytesSinceKex += inPacketLength;

            // Starting a rekey sends KEXINIT, which sets KexState to 0; putting it back to 4 keeps
            // normal traffic flowing until the peer's KEXINIT arrives. RekeyPending blocks a
            // second trigger.
            if(bytesSinceKex >= rekeyThreshold && rekeyThreshold > 0 && !RekeyPending)
            {
              LogMessage("Key renegotiation threshold exceeded. Beginning key renegotiation.");
              SendAlgorithmList();
              RekeyPending = true;
              KexState = 4;
            }
          }
        }
      }
      }
      catch(Exception ex)
      {
        r(ex is ConnectionException ? (ConnectionException)ex : new ConnectionException(ex));
      }
    }

    /// <summary>
    /// GCM is detected from the transform type, not from the negotiated name.
    /// </summary>
    private bool IsGcmEncryption()
    {
      return encryptor is mL;
    }

    private bool IsGcmDecryption()
    {
      return decryptor is mL;
    }

    /// <summary>
    /// Only these two names count as GCM when negotiating and deriving keys.
    /// </summary>
    private bool IsGcmAlgorithm(String algorithm)
    {
      return algorithm.Equals("aes128-gcm@openssh.com") || algorithm.Equals("aes256-gcm@openssh.com");
    }

    /// <summary>
    /// Dumps one packet to the log when logPackets is set. Outgoing packets skip their 5 header
    /// bytes so both directions start at the type byte.
    /// </summary>
    private void LogPacket(SftpPacket packet, bool outgoing)
    {
      if(!(logPackets))
      {
        return;
      }

      TextBuilder text = new TextBuilder();
      TextBuilder ascii = new TextBuilder();
      int start;

      text.f("[SSH] ");
      text.f(outgoing ? "Outgoing" : "Incoming");
      text.f(" packet type ");

      start = (outgoing ? 5 : 0);

      byte[] bytes = packet.p();

      int length = (packet.u() - start);
      // Always adds at least one byte of padding: length 20 gives 32, and length 32 gives 48, an
      // extra blank row.
      int padded = (length + (16 - (length % 16)));

      text.f("(" + bytes[start] + ")");

      String typeName = "Unknown";

      switch(bytes[start])
      {
        case 1: typeName = "SSH_MSG_DISCONNECT"; break;
        case 2: typeName = "SSH_MSG_IGNORE"; break;
        case 3: typeName = "SSH_MSG_UNIMPLEMENTED"; break;
        case 4: typeName = "SSH_MSG_DEBUG"; break;
        case 5: typeName = "SSH_MSG_SERVICE_REQUEST"; break;
        case 6: typeName = "SSH_MSG_SERVICE_ACCEPT"; break;
        case 20: typeName = "SSH_MSG_KEXINIT"; break;
        case 21: typeName = "SSH_MSG_NEWKEYS"; break;
        case 30: typeName = "SSH_MSG_KEXDH_INIT"; break;
        case 31: typeName = "SSH_MSG_KEXDH_REPLY"; break;
        case 32: typeName = "SSH_MSG_KEX_DH_GEX_INIT"; break;
        case 33: typeName = "SSH_MSG_KEX_DH_GEX_REPLY"; break;
        case 34: typeName = "SSH_MSG_KEX_DH_GEX_REQUEST"; break;
        case 50: typeName = "SSH_MSG_USERAUTH_REQUEST"; break;
        case 51: typeName = "SSH_MSG_USERAUTH_FAILURE"; break;
        case 52: typeName = "SSH_MSG_USERAUTH_SUCCESS"; break;
        case 53: typeName = "SSH_MSG_USERAUTH_BANNER"; break;
        case 60: typeName = "SSH_MSG_USERAUTH_PK_OK"; break;
        case 61: typeName = "SSH_MSG_USERAUTH_INFO_RESPONSE"; break;
        case 63: typeName = "SSH_MSG_USERAUTH_GSSAPI_EXCHANGE_COMPLETE"; break;
        case 64: typeName = "SSH_MSG_USERAUTH_GSSAPI_ERROR"; break;
        case 65: typeName = "SSH_MSG_USERAUTH_GSSAPI_ERRTOK"; break;
        case 66: typeName = "SSH_MSG_USERAUTH_GSSAPI_MIC"; break;
        case 80: typeName = "SSH_MSG_GLOBAL_REQUEST"; break;
        case 81: typeName = "SSH_MSG_REQUEST_SUCCESS"; break;
        case 82: typeName = "SSH_MSG_REQUEST_FAILURE"; break;
        case 90: typeName = "SSH_MSG_CHANNEL_OPEN"; break;
        case 91: typeName = "SSH_MSG_CHANNEL_OPEN_CONFIRMATION"; break;
        case 92: typeName = "SSH_MSG_CHANNEL_OPEN_FAILURE"; break;
        case 93: typeName = "SSH_MSG_CHANNEL_WINDOW_ADJUST"; break;
        case 94: typeName = "SSH_MSG_CHANNEL_DATA"; break;
        case 95: typeName = "SSH_MSG_CHANNEL_EXTENDED_DATA"; break;
        case 96: typeName = "SSH_MSG_CHANNEL_EOF"; break;
        case 97: typeName = "SSH_MSG_CHANNEL_CLOSE"; break;
        case 98: typeName = "SSH_MSG_CHANNEL_REQUEST"; break;
        case 99: typeName = "SSH_MSG_CHANNEL_SUCCESS"; break;
        case 100: typeName = "SSH_MSG_CHANNEL_FAILURE"; break;
      }

      text.f(typeName);
      text.f(".");

      // Each row shows a 4-byte offset, 16 hex bytes and their ASCII form, with bytes outside 32
      // to 126 shown as '.' and blank cells past the end. line counts bytes, not rows.
      if(logPacketBytes)
      {
        int line = 0;
        while(line < padded)
        {
          text.f("\r\n");
          text.f(BufferHelper.Y((long)((line)), 4, true));
          text.f("  ");
          ascii.T(0);

          for(int column = 0; column < 16; column++)
          {
            char shown;

            if(line < length)
            {
              text.f(BufferHelper.Y((long)(bytes[start + line]), 1, true));
              shown = (char)(bytes[start + line] >= 32 && bytes[start + line] <= 126 ? bytes[start + line] : 46);
            }
            else
            {
              text.f("  ");
              shown = ' ';
            }

            text.f(' ');
						ascii.f(shown);
            line++;
          }

          text.f("  ").f(ascii.l());
        }
      }

      LogMessage(text.l());
    }

    /// <summary>
    /// Writes only when logDebug is set, making sure the message ends with CRLF.
    /// </summary>
    private void LogDebug(String message)
    {
      if(logDebug)
      {
        if(!(message.EndsWith("\r\n")))
          message += "\r\n";

        LogMessage("[Debug] " + message);
      }
    }

    private String FormatHex(byte[] data)
    {
      return FormatHex(data, 0, data.Length);
    }

    /// <summary>
    /// Writes bytes as hex, 16 per line, each line ending in CRLF.
    /// </summary>
    private String FormatHex(byte[] data, int offset, int count)
    {
      TextBuilder text = new TextBuilder();
      int index = offset;

      while(index < System.Math.Min(data.Length, offset + count))
      {
        int column = 0;

        while(column < 16 && index < data.Length)
        {
          text.f(BufferHelper.Y((long)(data[index]), 1, true));
          text.f(" ");
          column++;
          index++;
        }

        text.f("\r\n");
      }

      return text.l();
    }

    /// <summary>
    /// Returns false when BufferHelper.Hi(algorithm) holds; otherwise matches only the two x509v3
    /// signing names.
    /// </summary>
    protected internal static bool IsX509Algorithm(String algorithm)
    {
      if(BufferHelper.Hi(algorithm))
        return false;

      return BufferHelper.w(algorithm, "x509v3-sign-rsa") || BufferHelper.w(algorithm, "x509v3-sign-dss");
    }

    // Added so subclasses can override these methods and 'hook' into critical places.

    protected internal virtual void NotifyChannelEof(RemoteEntry channel)
    {
    }
    /// <summary>
    /// Empty hook called for SSH_MSG_CHANNEL_EXTENDED_DATA after the packet has been charged
    /// against the channel window.
    /// </summary>
    protected internal virtual void OnExtendedData(RemoteEntry channel, SftpPacket packet)
    {
    }
  }
}

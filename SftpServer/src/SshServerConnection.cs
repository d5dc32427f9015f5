/*
 * Runs the server side of one SSH client socket: the handshake, the key exchange replies, user
 * authentication, and then service, global and channel messages. RunHandshake fixes the order:
 * connect, run the base handshake, then call AuthenticateClient while holding the hm lock. Until
 * KexState reaches 4, HandlePacket sends every packet to HandleKeyExchangePacket. That method
 * moves KexState from 1 to 2 to 3 for group exchange, or from 1 to 3 for plain Diffie-Hellman.
 * Most decisions go to the owning server object through its On... callbacks, keyed by
 * ConnectionId, and results come back in one-element arrays the callback fills. Channels use slot
 * numbers 0 to 99, and the channel id is the connection id, a dot, and the slot number.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using nsoftware.System;

namespace SftpServer {
    internal class SshServerConnection: SshSessionBase, ICloneable
  {
	/// <summary>
	/// Stays null when the owner is not an SshServer. Most callbacks below dereference it without
	/// checking; only RaiseDisconnectEvent tests it for null.
	/// </summary>
	private SshServer server = null;

	protected internal string ConnectionId = null;

	/// <summary>
	/// Number of failed authentication rounds allowed before the client is disconnected; zero or a
	/// negative value turns the limit off.
	/// </summary>
	private int maxAuthAttempts = 3;

	/// <summary>
	/// Used only as the timeout argument when reading the GSSAPI mechanism; it is separate from the
	/// value set through SetTimeout.
	/// </summary>
	private int timeoutSeconds = 0;

	private string userName = "";

	private string serviceName = "";

	/// <summary>
	/// Can be filled during a ForwardAuthentication callback. RequestAuthentication clears it
	/// before each call and sends it as a banner when it is non-empty afterwards.
	/// </summary>
	private string promptText = "";

	internal SshServerConnection(object owner, Socket socket, string connectionId)
	: base(owner, socket, connectionId) {
	  if (owner is SshServer) {
	    server = (SshServer)owner;
	  }
	  // Becomes the prefix of every channel id and the key passed to every server callback.
	  ConnectionId = connectionId;
	}

	public string GetConnectionId()
	{
	  return ConnectionId;
	}

	public string GetTarget()
	{
	  return this.GetLocalHost();
	}

	public int GetTimeoutSeconds()
	{
	  return timeoutSeconds;
	}

	public void SetTimeoutSeconds(int value)
	{
	  timeoutSeconds = value;
	}

	public string GetServiceName()
	{
	  return serviceName;
	}

	public void SetServiceName(string value)
	{
	  serviceName = value;
	}

	public string GetUserName()
	{
	  return this.userName;
	}

	public void SetUserName(string value)
	{
	  this.userName = value;
	}

	public string GetPromptText()
	{
	  return promptText;
	}

	public void SetPromptText(string value)
	{
	  promptText = value;
	}

	public void SetMaxAuthAttempts(int value)
	{
	  maxAuthAttempts = value;
	}

	public override void SetTimeout(int value)
	{
	  // Zero and negative values are rejected with error 202 before they reach the base class.
	  if (!(value > 0)) {
	    throw new ConnectionException(202, "Timeout must be a positive value.");
	  }
	  base.SetTimeout(value);
	}

	/// <summary>
	/// Any exception from connecting, the handshake or authentication is logged, and then
	/// ConnectCore(false, false) is attempted; a ConnectionException from that cleanup is
	/// swallowed, so the method does not rethrow.
	/// </summary>
	protected internal override void RunHandshake()
	{
	  string message;
	  try {
	    this.ConnectInternal(true);
	    base.RunHandshake();
	    // SendChannelData takes the same hm lock around each data packet, so channel data cannot
	    // be sent in the middle of the authentication exchange.
	    lock (hm) {
	      AuthenticateClient();
	    }
	    CloseSocket();
	  }
	  catch (Exception ex) {
	    message = "SSH handshake failed: " + ConnectionException.Y(ex);
	    this.LogMessage(message);
	    try {
	      this.ConnectCore(false, false);
	    }
	    catch (ConnectionException) {
	    }
	  }
	}

	public override void SendKeyExchangeValue(BigNumber value)
	{
	  DhPublicValue = value;
	}

	public override void ReceiveKeyExchangeValue(BigNumber value)
	{
	  J = value;
	}

	public override void OnKeysExchanged()
	{
	  // Reads J, so it must run after ReceiveKeyExchangeValue has stored the client's value.
	  SessionId = J.D(DhPrivateValue, DhPrime);
	}

	public override void SendVersionString(string value)
	{
	  b = value;
	}

	public override void ReceiveVersionString(string value)
	{
	  alb = value;
	}

	public override string GetMacName()
	{
	  return alb;
	}

	public override void SendCookie(byte[] value)
	{
	  ald = value;
	}

	public override void ReceiveCookie(byte[] value)
	{
	  alc = value;
	}

	public string GetServerBanner()
	{
	  return server.GetUserAuthBanner();
	}

	public ConnectionIdQueue GetAuthPrompts()
	{
	  return server.GetPendingList();
	}

	protected internal override string SelectAlgorithm(string[] clientAlgorithms, string[] serverAlgorithms)
	{
	  // The server's list is passed first, the reverse of this method's parameter order.
	  return O(serverAlgorithms, clientAlgorithms);
	}

	protected internal override void ReadAlgorithmList(SftpPacket packet)
	{
	  base.ReadAlgorithmList(packet);
	  // When F is false, Diffie-Hellman keys are generated as soon as the algorithm lists are
	  // read. When F is true, the group is chosen later in HandleGroupExchangeRequest, which calls
	  // SetDhGroupSize.
	  if (!AlgorithmDefaults.F(KeyExchangeAlgorithm)) {
	    GenerateDhKeys();
	}
	}

	protected internal void HandleGroupExchangeRequest(SftpPacket packet, bool oldRequest)
	{
	  aky = oldRequest;
	  // The old-style request carries only the preferred size, so the minimum and maximum default
	  // to 1024 and 8192. The new-style request reads minimum, preferred and maximum in that
	  // order.
	  akw = oldRequest ? 1024 : packet.V();
	  akv = packet.V();
	  akx = oldRequest ? 8192 : packet.V();
	  int groupIndex = -1;
	  this.LogMessage("Received Diffie-Hellman group exchange request (" + akw + "<" + akv + "<" + akx + ").");
	  // Takes the first entry of aoc that is at least the preferred size; for example, a preferred
	  // size of 3000 picks the first entry of 3000 or more.
	  for (int i = 0; i < AlgorithmDefaults.aoc.Length; i++) {
	    if (AlgorithmDefaults.aoc[i] >= akv) {
	      groupIndex = i;
	      break;
	    }
	}
	  // When no entry is large enough, a preferred size below 1024 falls back to index 0 and any
	  // other size falls back to the last entry.
	  if (groupIndex < 0) {
	    if (akv < 1024) {
	      groupIndex = 0;
	    }
	    else {
	      groupIndex = AlgorithmDefaults.aoc.Length - 1;
	  }
	}
	  // The prime is parsed as hex from aod at the same index, and the generator is fixed at 2.
	  // Both go to the client in a type 31 packet.
	  DhPrime = new BigNumber(AlgorithmDefaults.aod[groupIndex], 16);
	  DhGenerator = new BigNumber("2", 10);
	  int bits = DhPrime.c();
	  SetDhGroupSize(DhPrime.c());
	  this.LogMessage("Sending Diffie-Hellman group exchange init message. Server selected safe prime with order of " + bits + " bits.");
	  packet = CreatePacket(31);
	  packet.oX(DhPrime.D());
	  packet.oX(DhGenerator.D());
	  SendPacketInternal(packet, true);
	}

	/// <summary>
	/// Uses SHA256 when the key exchange equals AlgorithmDefaults.n and SHA1 otherwise. The random
	/// value is bits / 8 bytes long, so a 2048-bit prime gives 256 random bytes. Cryptographic
	/// failures are rethrown as error 1006.
	/// </summary>
	protected internal void SetDhGroupSize(int bits)
	{
	  try {
	    if (KeyExchangeAlgorithm.Equals(AlgorithmDefaults.n)) {
	      akz = SecureRandomSource.r("SHA256");
	    }
	    else {
	      akz = SecureRandomSource.r("SHA1");
	    }
	    SendDhValue(new BigNumber(SecureRandomSource.p(bits / 8)));
	  }
	  catch (CryptographicException ex) {
	    string message = "Cannot set diffie-hellman group: " + ConnectionException.Y(ex);
	    throw new ConnectionException(1006, message);
	  }
	}

	/// <summary>
	/// Replies with type 31 for plain Diffie-Hellman or type 33 for group exchange. The reply holds
	/// the host key blob, the server value from dr(), and a signature over the session id. Keys are
	/// then derived, and new keys are sent unless SendAsciiDebug is set. Any failure becomes error
	/// 1000.
	/// </summary>
	protected internal void HandleDhKeyExchange(SftpPacket packet)
	{
	  byte[] hostKey = GetSignatureKeyBlob(ServerHostKeyAlgorithm);
	  byte replyType = 31;
	  SetSessionIdentifier(hostKey);
	  // The client's value is read as a positive big number and must be stored before
	  // ComputeExchangeHash runs.
	  this.ReceiveKeyExchangeValue(new BigNumber(1, packet.j()));
	  this.ComputeExchangeHash();
	  try {
	    if (AlgorithmDefaults.F(KeyExchangeAlgorithm)) {
	      replyType = 33;
	    }
	    SftpPacket reply = CreatePacket(replyType);
	    reply.oX(hostKey);
	    reply.oX(this.dr().D());
	    this.SignData(reply, this.GetSessionId(), ServerHostKeyAlgorithm);
	    this.LogMessage("Sending Diffie-Hellman key exchange reply.");
	    SendPacketInternal(reply, true);
	    this.LogMessage("Diffie-Hellman key exchange complete.");
	    DeriveKeys();
	    if (!SendAsciiDebug)
	    {
	      this.OnKeyExchangeStarted();
	    }
	  }
	  catch (Exception ex) {
	    string message = "Diffie-Hellman key exchange failed: " + ConnectionException.Y(ex);
	    throw new ConnectionException(1000, message);
	  }
	}

	protected internal override void OnChannelClosed()
	{
	  this.LogMessage("Received new key packet from client. Setting client keys.");
	  // Installs the incoming (decryption) side using the stored values; the log line ties this to
	  // the client's new-keys packet.
	  this.InitDecryption(ali, alk, alj, all, alm, alp);
	}

	protected internal override void OnKeyExchangeStarted()
	{
	  this.LogMessage("Sending new key packet to client. Setting server keys.");
	  // The type 21 packet is sent before InitEncryption runs, so it still goes out under the old
	  // outgoing keys.
	  SendPacketInternal(CreatePacket(21), true);
	  InitEncryption(alq, als, alr, alt, alu, v);
	}

	/// <summary>
	/// Searches for a free slot starting at NextChannelId itself, wrapping modulo 100. For example,
	/// if 98 and 99 are taken, the search tries 0 next. Returning to the start slot means all 100
	/// slots are in use, and error 1020 is thrown.
	/// </summary>
	public override RemoteEntry OpenChannel(string channelType)
	{
	  int index = NextChannelId;
	  while (CollectionHelper.k(Channels, "" + index) != null) {
	    index = (index + 1) % 100;
	    if (index == NextChannelId) {
	      throw new ConnectionException(1020, "No channels available.");
	    }
	  }
	  NextChannelId = index;
	  string channelKey = "" + NextChannelId;
	  string channelId = ConnectionId + "." + channelKey;
	  this.LogMessage("Attempting to open \"" + channelType + "\" channel [" + channelId + "].");
	  RemoteEntry channel = w(this, channelType, channelId);
	  channel.r(NextChannelId, du(), dN());
	  CollectionHelper.d(Channels, channelKey, channel);
	  return channel;
	}

	/// <summary>
	/// Runs the same slot search but records a full table in noChannels instead of throwing. The
	/// server is asked to accept only when a slot exists. A refusal sends type 92 with reason 4
	/// when the table is full, or reason 2 when the server denied the request.
	/// </summary>
	protected internal override void HandleChannelOpen(SftpPacket packet)
	{
	  int index = NextChannelId;
	  bool noChannels = false;
	  while (CollectionHelper.k(Channels, "" + index) != null) {
	    index = (index + 1) % 100;
	    if (index == NextChannelId) {
	      noChannels = true;
	      break;
	    }
	  }
	  NextChannelId = index;
	  string channelKey = "" + NextChannelId;
	  string channelId = ConnectionId + "." + channelKey;
	  string channelType = packet.c();
	  int senderChannel = packet.V();
	  long windowSize = packet.V();
	  int maxPacketSize = packet.V();
	  // The extra data is everything from the current read position to the end of the packet,
	  // taken after the fixed fields.
	  byte[] extraData = packet.u(packet.N(), packet.u() - packet.N());
	  bool[] accept = new bool[1];
	  if (!noChannels) {
	    VerifySignature(channelId, channelType, extraData, accept);
	  }
	  if (!accept[0])
	  {
	    packet = CreatePacket(92);
	    packet.oh(senderChannel);
	    if (noChannels)
	    {
	      packet.oh(4);
	      packet.oA("No channels available.");
	    }
	    else
	    {
	      packet.oh(2);
	      packet.oA("Connection denied by software.");
	    }
	    packet.oA("");
	  }
	  else
	  {
	    RemoteEntry channel = w(this, channelType, channelId);
	    // An accepted channel gets a local window of 1 MiB and a maximum packet size of 16384. The
	    // client's channel number, window and packet size are recorded before the type 91
	    // confirmation is built.
	    channel.r(NextChannelId, (int)(1024 * 1024), 16384);
	    channel.e(senderChannel, windowSize, maxPacketSize);
	    CollectionHelper.d(Channels, channelKey, channel);
	    packet = CreatePacket(91);
	    packet.oh(channel.Q());
	    packet.oh(channel.H());
	    packet.oh(channel.j());
	    packet.oh(channel.l());
	    NotifyChannelOpened(channel);
	  }
	  SendPacket(packet);
	}

	private void HandleServiceRequest(SftpPacket packet)
	{
	  string service = packet.c();
	  bool[] accept;
	  SftpPacket reply;
	accept = new bool[1];
	  // An accepted service is echoed back in a type 6 packet; otherwise the connection is closed
	  // with disconnect reason 7.
	  server.OnServiceRequest(ConnectionId, service, accept);
	  if (accept[0])
	  {
	    reply = CreatePacket(6);
	    reply.oA(service);
	    SendPacket(reply);
	  }
	  else
	  {
	    this.Disconnect(7, "Service \"" + service + "\" is not available.");
	  }
	}

	/// <summary>
	/// Each round of the loop reads one type 50 request. methods[0] starts from GetServiceName and
	/// is passed to every callback, which can replace it. The failure packets send it as the
	/// comma-separated list of methods the client may try.
	/// </summary>
	private void AuthenticateClient()
	{
	  int attempts = 0;
	  while (true) {
	    SftpPacket request = Gv(50);
	    string user = request.c();
	    string service = request.c();
	    string method = request.c().ToLower();
	    string[] methods;
	    string[] allowedMethods;
	    bool hasSignature;
	    string keyAlgorithm;
	    byte[] keyBlob;
	    string encodedKey;
	    SftpPacket reply;
	    CertificateEntry2 certificate;
	    SftpPacket signedData;
	    byte[] data, signature;
	    ConnectionIdQueue prompts;
	    int i;
	    AuthPrompt prompt;
	    int responseCount;
	    string response;
	methods = new string[1];
	methods[0] = this.GetServiceName();
bool[] authenticated = new bool[1];
	bool[] partialSuccess = new bool[1];
	// A failed "none" attempt sends a failure and reads the next request in the same round, so it
	// does not count toward maxAuthAttempts.
	if (BufferHelper.w(method, "none")) {
		RequestAuthentication(user, service, method, "", authenticated, partialSuccess, methods, "");
		if (!authenticated[0])
		 {
		  SendAuthFailure(methods, false);
		  request = Gv(50);
		  user = request.c();
		  service = request.c();
		  method = request.c();
		}
	}
	if (!BufferHelper.w(method, "none")) {
		allowedMethods = BufferHelper.x(methods[0], ",");
		hasSignature = false;
		// A method missing from the allowed list is refused. authenticated[0] stays false, so the
		// one failure packet for it is sent at the bottom of the loop.
		if (!BufferHelper.c(allowedMethods, method)) {
		} else  if (BufferHelper.w(method, "password")) {
			// The boolean in a password request is read before the password string, which becomes
			// the credential.
			hasSignature = request.Q();
			RequestAuthentication(user, service, method, request.c(), authenticated, partialSuccess, methods, "");
		} else  if (BufferHelper.w(method, "publickey")) {
			hasSignature = request.Q();
			keyAlgorithm = request.c();
			keyBlob = request.j();
			encodedKey = null;
			// The key blob is wrapped with a CERTIFICATE header for X.509 algorithms and an SSH2
			// PUBLIC KEY header otherwise, and the result is passed as the credential.
			if (SshSessionBase.IsX509Algorithm(keyAlgorithm)) {
				encodedKey = BufferHelper.Hb(BufferHelper.d(keyBlob, "CERTIFICATE", 4));
			}
			else {
				encodedKey = BufferHelper.Hb(BufferHelper.d(keyBlob, "SSH2 PUBLIC KEY", 4));
			}
			RequestAuthentication(user, service, method, encodedKey, authenticated, partialSuccess, methods, keyAlgorithm);
			if (authenticated[0]) {
				// An approved key sent without a signature gets a type 60 reply, and the next type
				// 50 request is read. That follow-up is treated as unsigned unless it repeats the
				// same user, service, algorithm and key bytes with the method publickey.
				if (!hasSignature) {
					string approvedUser = user;
					string approvedService = service;
					string approvedAlgorithm = keyAlgorithm;
					byte[] approvedKey = keyBlob;
					reply = CreatePacket(60);
					reply.oA(keyAlgorithm);
					reply.oX(keyBlob);
					request = s(reply, (byte)(50));
					user = request.c();
					service = request.c();
					method = request.c().ToLower();
					hasSignature = request.Q();
					keyAlgorithm = request.c();
					keyBlob = request.j();
					if (!BufferHelper.w(method, "publickey") || user != approvedUser || service != approvedService
					    || keyAlgorithm != approvedAlgorithm || !SameBytes(keyBlob, approvedKey)) {
						hasSignature = false;
					}
				}
				if (hasSignature) {
					certificate = null;
					if (SshSessionBase.IsX509Algorithm(keyAlgorithm)) {
						certificate = new CertificateEntry2(keyBlob);
					}
					else {
						certificate = new CertificateEntry2(10, keyBlob, "", "*");
					}
					signedData = new SftpPacket();
					// The signed data is the exchange hash followed by the request bytes up to the
					// current read position, which is just before the signature field read next.
					signedData.oX(this.GetExchangeHashCopy());
					signedData.oo(request.u(0, request.N()));
					data = signedData.T();
					signature = request.j();
					authenticated[0] = VerifySignature(certificate, keyAlgorithm, signature, data);
				}
				else  {
					authenticated[0] = false;
				}
			}
		} else  if (BufferHelper.w(method, "keyboard-interactive")) {
			// Sends type 60 with an empty name, the server banner as the instruction, an empty
			// language, and then each prompt with its echo flag, and waits for a type 61 reply.
			// For two answers, the checks are keyboard-interactive-1 and then
			// keyboard-interactive-2, stopping at the first failure. A final keyboard-interactive
			// call is made only when all answers pass.
			reply = CreatePacket(60);
			reply.C("", "UTF-8");
			reply.C(this.GetServerBanner(), "UTF-8");
			reply.oA("");
			prompts = GetAuthPrompts();
			reply.oh(prompts.k());
			for (i = 0; i < prompts.k(); ++i) {
				prompt = (AuthPrompt)prompts.C(i);
				reply.C(prompt.u(), "UTF-8");
				reply.oR(prompt.N());
			}
			request = s(reply, (byte)(61));
			responseCount = request.V();
			for (i = 0; i < responseCount; i++) {
				response = request.ow("UTF-8");
				RequestAuthentication(user, service, "keyboard-interactive-" + (i + 1), response, authenticated, partialSuccess, methods, "");
				if (!authenticated[0]) break;
			}
			if (authenticated[0]) {
				RequestAuthentication(user, service, "keyboard-interactive", "", authenticated, partialSuccess, methods, "");
			}
		} else  if (BindPolicy.E && BufferHelper.w(method, "gssapi-with-mic")) {
			AuthenticateGssapi(user, service, request, authenticated, partialSuccess, methods);
		}
	}
if (authenticated[0]) {
	    SendPacket(CreatePacket(52));
	    if (alp.Equals("zlib@openssh.com")) ResetCompression();
	    return;
	}
	  SendAuthFailure(methods, partialSuccess[0]);
	  // Each failed round adds one. With the default limit of 3, the third failure sends
	  // disconnect reason 11 and throws error 1300.
	  if (maxAuthAttempts > 0 && (attempts = attempts + 1) >= maxAuthAttempts) {
	    this.Disconnect(11, "The maximum number of authentication attempts has been reached.");
	    throw new ConnectionException(1300, "Could not authenticate client.");
	  }
	}
}

	private static bool SameBytes(byte[] a, byte[] b)
	{
	  // Two nulls count as equal and a single null as unequal; otherwise the lengths and then each
	  // byte are compared.
	  if (a == null || b == null) return a == b;
	  if (a.Length != b.Length) return false;
	  for (int i = 0; i < a.Length; i++) {
	    if (a[i] != b[i]) return false;
	  }
	  return true;
	}

	private void AuthenticateGssapi(string user, string service, SftpPacket packet, bool[] authenticated, bool[] partialSuccess, string[] methods)
	{
	  // Reads the mechanism and sends type 60 with one of two fixed OIDs, chosen by context.j().
	  // Each loop round sends the current reply and waits for a type 61 client token. A non-empty
	  // server token becomes the next reply; on the final round it is sent directly.
	  string mechanism = AlgorithmDefaults.u(packet, GetTimeoutSeconds());
	  GssapiContext context = new GssapiContext();
	  context.u(mechanism);
	  this.LogMessage("Starting GSSAPI authentication for user " + user + " using " + mechanism + ".");
	  SftpPacket reply = CreatePacket(60);
	  string oid = (context.j()) ? "1.2.840.113554.1.2.2" : "1.3.6.1.4.1.311.2.2.10";
	  Asn1Writer writer = new Asn1Writer();
	  writer.Y(oid);
	  reply.oX(writer.mp());
	  string targetUser = (context.j()) ? this.GetUserName() : "";
	  bool continueNeeded = true;
	  while (continueNeeded)
	  {
	packet = s(reply, (byte)(61));
	    byte[] clientToken = packet.j();
	    byte[] serverToken = null;
	    this.LogMessage("Calling AcceptSecurityContext. Client token has " + clientToken.Length + " bytes.");
	    continueNeeded = context.G(targetUser, false, true, clientToken, out serverToken);
	    if (serverToken != null && serverToken.Length > 0)
	    {
	      reply = CreatePacket(61);
	      reply.oX(serverToken);
	      if (!continueNeeded)
	      {
	        SendPacket(reply);
	      }
	    }
	  }
	// After the token loop, a type 66 MIC packet is required. Its MIC covers the exchange hash,
	// byte 50, the user, the service and the method name. The user name is then replaced by the
	// name context.W() reports.
	packet = Gv(66);
	  SftpPacket micData = new SftpPacket();
	  micData.oX(this.GetExchangeHashCopy());
	  micData.og(50);
	  micData.C(user, "UTF-8");
	  micData.C(service, "US-ASCII");
	  micData.oA("gssapi-with-mic");
	  this.LogMessage("Processing GSSAPI MIC packet.");
	  context.k(micData.T(), packet.j());
	  user = context.W();
	  this.LogMessage("GSSAPI authentication for user " + user + " was successful.");
	  System.IntPtr token = context.a();
	  try {
	    // The security token handle is passed as a hex credential and released in finally, even
	    // when the callback throws.
	    string tokenHex = token.ToInt64().ToString("X");
	    ForwardAuthentication(user, service, "gssapi-with-mic", tokenHex, authenticated, partialSuccess, methods, "");
	  }
	  finally {
	    context.C(token);
	  }
	}

	protected internal override bool IsReady()
	{
	  return base.IsReady() && !ams;
	}

	private void SendAuthFailure(string[] methods, bool partialSuccess)
	{
	  SftpPacket packet = CreatePacket(51);
	  packet.oA(methods[0]);
	  // Type 51 carries the allowed method list and the partial-success flag.
	  packet.oR(partialSuccess);
	  SendPacket(packet);
	}

	private void RequestAuthentication(string user, string service, string method, string credential, bool[] authenticated, bool[] partialSuccess, string[] methods, string keyAlgorithm)
	{
	  promptText = "";
	  ForwardAuthentication(user, service, method, credential, authenticated, partialSuccess, methods, keyAlgorithm);
	  if (promptText.Length > 0)
	  {
	    SftpPacket banner = CreatePacket(53);
	    // Sent as a type 53 banner with the language tag "us-en"; promptText is cleared before
	    // sending so the same text is not sent twice.
	    banner.oX(BufferHelper.HO(promptText));
	    banner.oA("us-en");
	    promptText = "";
	    SendPacket(banner);
	  }
	}

	protected internal override void OnChannelDataConsumed(RemoteEntry channel, int count)
	{
	  base.OnChannelDataConsumed(channel, count);
	  byte[] pending;
	  // Under the channel lock that also guards buffering in SendChannelData, the data held back
	  // by P() is handed to x.
	  lock (channel)
	  {
	    pending = channel.P();
	    x(channel, pending);
	  }
	}

	protected internal override bool HandlePacket(SftpPacket packet)
	{
	  // Until KexState is 4, every packet goes to the key exchange handler. After that, type 5 and
	  // type 80 are handled here and all other types go to the base class.
	  if (!(KexState == 4)) {
	    return HandleKeyExchangePacket(packet);
	  }
	  int messageType = SshSessionBase.ReadMessageType(packet);
	  switch (messageType) {
	    case 5:
	  HandleServiceRequest(packet);
	  break;
    case 80:
	  HandleGlobalRequest(packet);
	  break;
    default:
	  return base.HandlePacket(packet);
	}
	  return true;
	}

	private bool HandleKeyExchangePacket(SftpPacket packet)
	{
	  string message;
	  // While UseBugCompatibleHmac is set in state 1, the first packet of a type other than 2 is
	  // dropped and the flag is cleared, so at most one packet is dropped.
	  if (KexState == 1 && UseBugCompatibleHmac && SshSessionBase.ReadMessageType(packet) != 2) {
		UseBugCompatibleHmac = false;
		this.LogMessage("Drop the first key exchanging packet.");
		return true;
	}
	  // Out-of-order messages throw error 13003. Types 30 and 34 are accepted only in state 1, and
	  // type 32 only in state 2. In plain mode, type 30 goes straight from state 1 to state 3.
	  if (AlgorithmDefaults.F(KeyExchangeAlgorithm)) {
	    switch (SshSessionBase.ReadMessageType(packet)) {
          case 30:
	      if (KexState != 1) {
	        message = "Received unexpected message SSH_MSG_KEX_DH_GEX_REQUEST_OLD from client.";
	        throw new ConnectionException(13003, message);
	      }
	      HandleGroupExchangeRequest(packet, true);
	      KexState = 2;
	      break;
	    case 34:
	      if (KexState != 1) {
	        message = "Received unexpected message SSH_MSG_KEX_DH_GEX_REQUEST from client.";
	        throw new ConnectionException(13003, message);
	      }
	      HandleGroupExchangeRequest(packet, false);
	      KexState = 2;
	      break;
	    case 32:
	      if (KexState != 2) {
	        message = "Received unexpected message SSH_MSG_KEX_DH_GEX_INIT from client.";
	        throw new ConnectionException(13003, message);
	      }
	      HandleDhKeyExchange(packet);
	      KexState = 3;
	      break;
	    default:
	      return base.HandlePacket(packet);
	  }
	  }
	  else {
	    int messageType = SshSessionBase.ReadMessageType(packet);
	    switch (messageType) {
	    case 30:
	      if (KexState != 1) {
	        message = "Received unexpected message SSH_MSG_KEXDH_INIT from client.";
	        throw new ConnectionException(13003, message);
	      }
	      this.LogMessage("Received Diffie-Hellman key exchange initialization request from client.");
	      HandleDhKeyExchange(packet);
	      KexState = 3;
	      break;
	    default:
	      return base.HandlePacket(packet);
	    }
	  }
	  return true;
	}

	protected internal void HandleGlobalRequest(SftpPacket packet)
	{
	  string requestName = packet.c();
	  bool wantReply = packet.Q();
	  string address;
	  int[] port;
	bool[] accept;
	  SftpPacket reply;
	  string cancelAddress;
	  int cancelPort;
	  if (requestName.Equals("tcpip-forward"))
	  {
	    address = packet.c();
	    port = new int[1];
	// The port sits in a one-element array so the server callback can change it, and the type 81
	// reply reports the final value.
	port[0] = packet.V();
	accept = new bool[1];
	    HandleTcpipForward(address, port, accept);
	    if (accept[0])
	    {
	      if (wantReply)
	      {
	        reply = CreatePacket(81);
	        reply.oh(port[0]);
	        SendPacket(reply);
	      }
	      return;
	    }
	  }
	  else if (requestName.Equals("cancel-tcpip-forward"))
	  {
	    cancelAddress = packet.c();
	    cancelPort = packet.V();
	    // A cancel request is always answered with type 81 when a reply is wanted. Unknown names
	    // and refused forwards get type 82.
	    CancelTcpipForward(cancelAddress, cancelPort);
	    if (wantReply)
	    {
	      SendPacket(CreatePacket(81));
	    }
	    return;
	  }
	  if (wantReply)
	  {
	    SendPacket(CreatePacket(82));
	  }
	}

	protected internal override void SendChannelData(RemoteEntry channel, byte[] data, int offset, int count)
	{
	  int sent = 0;
	  int chunk = 0;
	  while (sent < count) {
	    // When e() is 0 or b() is true, the unsent remainder is stored in the channel under its
	    // lock, and the method returns. OnChannelDataConsumed later passes that stored data to x.
	    if (channel.e() == 0L || channel.b()) {
	      lock(channel) {
	        channel.j(data, offset + sent, count - sent);
	      }
	      return;
	    }
	    lock(hm) {
	      // Each chunk is capped by the remaining bytes, the peer packet limit minus 48, and e().
	      // For example, 10000 bytes with I() of 4096 and a larger window are sent as 4048, 4048
	      // and 1904.
	      chunk = Math.Min(count - sent, channel.I() - 48);
	      chunk = (int)Math.Min(chunk, channel.e());
	      SftpPacket packet = CreatePacket(94);
	      packet.oh(channel.Q());
	      packet.N(data, offset + sent, chunk);
	      SendPacket(packet);
	      channel.e(chunk);
	      sent += chunk;
	    }
	  }
	}

	public override void RaiseCloseEvent(int code, string description)
	{
	  // Calls server without a null check, unlike RaiseDisconnectEvent below.
	  server.HandleConnectionClosed(ConnectionId, code, description);
	}

	public override void RaiseDisconnectEvent(int code, string description)
	{
	  if (server != null)
	  {
	    ((ConnectionServer)server).RemoveClosedConnection(ConnectionId, code, description);
	  }
	}

	/// <summary>
	/// This is the single route from every authentication method to OnUserAuthRequest, so an
	/// override changes how all methods are decided.
	/// </summary>
	protected internal virtual void ForwardAuthentication(string user, string service, string method, string credential, bool[] authenticated, bool[] partialSuccess, string[] methods, string keyAlgorithm)
	{
	  server.OnUserAuthRequest(ConnectionId, user, service, method, credential, authenticated, partialSuccess, methods, keyAlgorithm);
	}

	protected internal override void NotifyChannelOpened(RemoteEntry channel)
	{
	  server.OnChannelOpened(ConnectionId, channel);
	}

	protected internal override void NotifyChannelClosed(RemoteEntry channel)
	{
	  server.OnChannelClosed(ConnectionId, channel);
	}

	protected internal override void SendChannelRequest(RemoteEntry channel, SftpPacket packet)
	{
	  server.OnChannelData(ConnectionId, channel.F(), packet.j());
	}

	protected internal override void HandleChannelRequest(RemoteEntry channel, string requestType, SftpPacket packet, bool[] accept)
	{
	  server.OnChannelRequest(ConnectionId, channel.F(), requestType, packet.T(), accept);
	}

	protected internal override void HandleChannelEvent(RemoteEntry channel, string requestType, SftpPacket packet)
	{
	  server.OnChannelRequested(ConnectionId, channel.F(), requestType, packet.T());
	}

	protected internal override void LogMessage(string message)
	{
	  server.OnStatus(ConnectionId, message);
	}

	protected internal override void NotifyChannelEof(RemoteEntry channel)
	{
	  server.OnChannelEof(ConnectionId, channel.F());
	}

	protected internal override void VerifySignature(string channelId, string channelType, byte[] extraData, bool[] accept)
	{
	  // A channel open request goes to the server's OnChannelOpenRequest, which sets accept[0].
	  server.OnChannelOpenRequest(ConnectionId, channelId, channelType, extraData, accept);
	}

	public virtual void HandleTcpipForward(string address, int[] port, bool[] accept)
	{
	  // Forward requests go to OnSessionRequest and cancellations go to OnSessionStart.
	  server.OnSessionRequest(ConnectionId, address, port, accept);
	}

	public virtual void CancelTcpipForward(string address, int port)
	{
	  server.OnSessionStart(ConnectionId, address, port);
	}
	#region ICloneable Members

	public object Clone() {
	  // Always throws error 702; a connection cannot be copied.
	  throw new ConnectionException(702, "Clone is not supported by SSHConnection.");
	}
	#endregion
}
}

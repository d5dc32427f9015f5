/*
 * Runs an SFTP server on top of an SSH server base, accepting only the "ssh-userauth" service,
 * "session" channels and the "sftp" subsystem. Each accepted socket becomes an SftpSession seeded
 * from the host's settings, and successful authentication sets that session's base directory and
 * working path. File and directory operations reach the host through the public Fire* methods,
 * which forward them to an optional SftpServerEvents handler. The handler writes results back
 * through one-element arrays. Named settings are read and written through GetSetting, mostly per
 * connection, keyed by the setting's index.
 */
namespace SftpServer
{
internal sealed class SftpServerHost: SshServer
{
	/// <summary>
	/// Handler for all events. It stays null when neither the owner nor a later sink implements
	/// SftpServerEvents, and every Fire* call then does nothing.
	/// </summary>
	private SftpServerEvents events;
	private int protocolVersion = 3;
	private string rootDirectory = "";
	private string serverEol = "\r\n";
	/// <summary>
	/// Only an owner that implements SftpServerEvents becomes the handler. Defaults are applied
	/// after the base constructor, so they replace anything the base set for the same buffers.
	/// </summary>
	public SftpServerHost(object owner, object sink) : base(owner, sink)
	{
		if (owner is SftpServerEvents)
		{
			events = (SftpServerEvents)owner;
		}
		this.InitializeDefaults();
	}
	/// <summary>
	/// Shared by the constructor and ResetState, so both start from version 3, an empty root and
	/// CRLF. Both buffer sizes are 262144 bytes (256 KiB).
	/// </summary>
	private void InitializeDefaults()
	{
		this.protocolVersion = 3;
		this.rootDirectory = "";
		this.serverEol = "\r\n";
		this.SetInBufferSize(262144);
		this.SetOutBufferSize(262144);
	}
	/// <summary>
	/// Returns early when already in the requested state, so RootDirectory is checked only on the
	/// transition into listening. An empty root skips the check, and an invalid one throws error
	/// 2001 before the base starts listening.
	/// </summary>
	public override void SetActive(bool active)
	{
		if (active == ((ListenerBase)this).IsListeningState())
		{
			return;
		}
		if (active && this.rootDirectory != null && this.rootDirectory.Length > 0 && !PathUtil.IsValidPath(this.rootDirectory))
		{
			throw new ConnectionException(2001, "The path specified by RootDirectory is not valid: (" + this.rootDirectory + ").");
		}
		base.SetActive(active);
	}
	/// <summary>
	/// A sink that is not an SftpServerEvents is ignored and the previous handler is kept, rather
	/// than being cleared.
	/// </summary>
	public override void SetEventSink(object sink)
	{
		if (sink is SftpServerEvents)
		{
			events = (SftpServerEvents)sink;
		}
	}
	/// <summary>
	/// The cast assumes every connection was created by CreateConnection below.
	/// </summary>
	public SftpSession GetClientSession(string connectionId)
	{
		return (SftpSession)this.GetConnection(connectionId);
	}
	public int GetRemoteFile()
	{
		return this.protocolVersion;
	}
	/// <summary>
	/// Clamps the stored protocol version into 1..6: for example, 0 becomes 1, 9 becomes 6 and 4
	/// stays 4.
	/// </summary>
	public void SetLogLevel(int version)
	{
		if (version <= 0)
		{
			version = 1;
		}
		else
		{
			if (version > 6)
			{
				version = 6;
			}
		}
		this.protocolVersion = version;
	}
	public string GetExclusiveAddress()
	{
		return this.serverEol;
	}
	public void SetServerEol(string eol)
	{
		this.serverEol = eol;
	}
	public string GetServerBanner()
	{
		return this.rootDirectory;
	}
	/// <summary>
	/// Null is normalized to "", which SetActive treats as "no root to validate".
	/// </summary>
	public void SetRootDirectory(string directory)
	{
		if (directory == null)
		{
			directory = "";
		}
		this.rootDirectory = directory;
	}
	/// <summary>
	/// An unknown connection id is silently ignored.
	/// </summary>
	public void SetClientAuthMethods(string connectionId, string[] extensions)
	{
		SftpSession session = (SftpSession)this.GetConnection(connectionId);
		if (session != null)
		{
			session.SetExtensions(extensions);
		}
	}
	/// <summary>
	/// Host fields are restored before the base state is reset.
	/// </summary>
	public override void ResetState()
	{
		this.InitializeDefaults();
		base.ResetState();
	}
	/// <summary>
	/// Each recognized name either returns the current value on a get or applies the value on a
	/// set. Every set path, and every per-connection lookup that finds no session, falls through to
	/// the final "". Names not handled here go to the base class.
	/// </summary>
	protected internal override string GetSetting(SettingReader setting)
	{
		if (setting.Matches("ProtocolVersion"))
		{
			if (setting.IsGet())
			{
				return "" + this.GetRemoteFile();
			}
			// The incoming value goes through the same 1..6 clamp, so setting ProtocolVersion=10
			// then reading it returns "6".
			this.SetLogLevel(setting.GetInt());
		}
		else
		{
			if (setting.Matches("ServerEOL"))
			{
				if (setting.IsGet())
				{
					return "" + this.GetExclusiveAddress();
				}
				this.SetServerEol(setting.GetString());
			}
			else
			{
				if (setting.Matches("LongName"))
				{
					// For per-connection settings the setting's index is the connection id, and a
					// missing connection is not an error.
					string connectionId = setting.GetIndex();
					SftpSession session = this.GetClientSession(connectionId);
					if (session != null)
					{
						if (setting.IsGet())
						{
							return session.GetAuthPrompts();
						}
						session.SetOwnerName(setting.GetString());
					}
				}
				else
				{
					if (setting.Matches("DirListBufferSize"))
					{
						string connectionId = setting.GetIndex();
						SftpSession session = this.GetClientSession(connectionId);
						if (session != null)
						{
							if (setting.IsGet())
							{
								return "" + session.GetServiceName();
							}
							session.SetBatchSize(setting.GetInt());
						}
					}
					else
					{
						// Both names address the same session error message.
						if (setting.Matches("SFTPErrorMessage") || setting.Matches("StatusDescription"))
						{
							string connectionId = setting.GetIndex();
							SftpSession session = this.GetClientSession(connectionId);
							if (session != null)
							{
								if (setting.IsGet())
								{
									return session.GetErrorMessage();
								}
								session.SetErrorMessage(setting.GetString());
							}
						}
						else
						{
							if (setting.Matches("RestrictUserToHomeDir"))
							{
								string connectionId = setting.GetIndex();
								SftpSession session = this.GetClientSession(connectionId);
								if (session != null)
								{
									if (setting.IsGet())
									{
										return "" + session.GetSendTimeout();
									}
									session.SetRestrictToBase(setting.GetBool());
								}
							}
							else
							{
								if (setting.Matches("ResolveOwnerAndGroup"))
								{
									string connectionId = setting.GetIndex();
									SftpSession session = this.GetClientSession(connectionId);
									if (session != null)
									{
										if (setting.IsGet())
										{
											return "" + session.GetServerBanner();
										}
										session.SetConnected(setting.GetBool());
									}
								}
								else
								{
									// Only unrecognized names return the base result directly;
									// recognized ones never consult the base.
									return base.GetSetting(setting);
								}
							}
						}
					}
				}
			}
		}
		// Reached after any set, or when a per-connection setting names an unknown connection.
		return "";
	}
	/// <summary>
	/// Called for each accepted socket. The new session is configured from the host's current
	/// values before it is returned, so it starts with the host's root directory, credentials,
	/// logging and rekey settings.
	/// </summary>
	protected internal override ProxyTcpClient CreateConnection(System.Net.Sockets.Socket socket, string connectionId)
	{
		SftpSession session = new SftpSession(this, socket, connectionId);
		session.SetListening(this.IsListeningState());
		session.SetBaseDirectory(this.GetProtocolVersion());
		session.SetBatchSize(base.GetServiceName());
		session.SetConnected(this.GetTarget());
		session.SetConnectionId(this.GetConnectionId());
		session.SetPassword(this.GetPassword());
		session.SetServerVersion(this.GetServerVersion());
		session.SetTimeoutSeconds(this.GetRemoteFile());
		session.SetRootDirectory(this.GetServerBanner());
		((BindPolicy)session).Config("LogSSHPackets=" + this.GetLogSshPackets());
		((SshServerConnection)session).SetServiceName(this.GetAuthMethods());
		session.SetRekeyThreshold(this.GetRenegotiationThreshold());
		return session;
	}
	/// <summary>
	/// With no handler, accept[0] keeps whatever value the base supplied.
	/// </summary>
	protected internal override void OnAccepting(string address, int port, bool[] accept)
	{
		if (this.events != null)
		{
			this.events.FireConnectionRequest(address, port, accept);
		}
	}
	protected internal override void RaiseErrorEvent(string connectionId, int code, string description)
	{
		if (this.events != null)
		{
			this.events.FireError(connectionId, code, description);
		}
	}
	/// <summary>
	/// The channel is flushed only after the base has processed the EOF.
	/// </summary>
	public override void OnChannelEof(string connectionId, string channelId)
	{
		base.OnChannelEof(connectionId, channelId);
		this.FlushChannel(channelId);
	}
	public override void OnUserAuthRequest(string connectionId, string user, string service, string authMethod, string authParam, bool[] accept, bool[] partialSuccess, string[] availableMethods, string keyAlgorithm)
	{
		// Looks the session up in the connection table by id rather than through GetClientSession.
		SftpSession session = (SftpSession)((ConnectionServer)this).GetConnectionId()[connectionId];
		// One-element array the handler may fill with the user's home directory; if left untouched
		// the base directory becomes "".
		string[] homeDir = new string[]{""};
		this.FireUserAuthRequest(connectionId, user, service, authMethod, authParam, accept, partialSuccess, availableMethods, homeDir, keyAlgorithm);
		// The base directory and working path are set only on acceptance, so a rejected or partial
		// attempt leaves the session unchanged.
		if (accept[0])
		{
			session.SetBaseDirectory(homeDir[0]);
			session.SetWorkingPath(user);
		}
	}
	public void FireUserAuthRequest(string connectionId, string user, string service, string authMethod, string authParam, bool[] accept, bool[] partialSuccess, string[] availableMethods, string[] homeDir, string keyAlgorithm)
	{
		if (this.events != null)
		{
			this.events.FireSSHUserAuthRequest(connectionId, user, service, authMethod, authParam, accept, partialSuccess, availableMethods, homeDir, keyAlgorithm);
		}
	}
	public override void OnChannelOpenRequest(string connectionId, string channelId, string service, byte[] parameters, bool[] accept)
	{
		this.OnStatus(connectionId, "Received open channel request for " + service + " service.");
		// Only "session" channels are accepted, case-insensitively; every other channel type is
		// refused.
		if (BufferHelper.EqualsIgnoreCase(service, "session"))
		{
			accept[0] = true;
		}
		else
		{
			accept[0] = false;
		}
	}
	public override void OnChannelData(string connectionId, string channelId, byte[] data)
	{
		base.OnChannelData(connectionId, channelId, data);
	}
	public override void OnChannelRequest(string connectionId, string channelId, string requestType, byte[] packetData, bool[] success)
	{
		if (BufferHelper.EqualsIgnoreCase(requestType, "subsystem"))
		{
			// Skips the fields that precede the subsystem name, in the SSH channel-request layout:
			// message byte, recipient channel, request-type string and want-reply flag.
			SftpPacket packet = new SftpPacket(packetData);
			packet.ReadByte();
			packet.ReadInt();
			packet.ReadString();
			packet.ReadBoolean();
			string subsystem = packet.ReadString();
			SftpSession session = this.GetClientSession(connectionId);
			this.OnStatus(connectionId, "Received channel request for subsystem " + subsystem + ".");
			// Accepted only for "sftp", case-insensitively, and only while the session's
			// GetBacklog value is empty. The channel id is then recorded on the session.
			if (BufferHelper.EqualsIgnoreCase(subsystem, "sftp") && session.GetBacklog().Length == 0)
			{
				session.SetServiceName(channelId);
				success[0] = true;
				return;
			}
		}
		// Every path that does not return above, including non-subsystem requests and other
		// subsystems, ends here with failure reported.
		this.OnStatus(connectionId, "Received channel request for " + requestType + " .");
		success[0] = false;
	}
	public override void OnChannelRequested(string connectionId, string channelId, string requestType, byte[] packetData)
	{
		base.OnChannelRequested(connectionId, channelId, requestType, packetData);
	}
	public override void OnServiceRequest(string connectionId, string service, bool[] accept)
	{
		this.OnStatus(connectionId, "Received request for service " + service + ".");
		// Only the user-authentication service is accepted; any other service request is refused.
		if (BufferHelper.EqualsIgnoreCase(service, "ssh-userauth"))
		{
			accept[0] = true;
		}
		else
		{
			accept[0] = false;
		}
	}
	public override void OnStatus(string connectionId, string message)
	{
		if (this.events != null)
		{
			this.events.FireSSHStatus(connectionId, message);
		}
	}
	public override void OnChannelClosed(string connectionId, RemoteEntry channel)
	{
		base.OnChannelClosed(connectionId, channel);
		// Runs after the base has handled the closed channel.
		this.ConnectCore(false, false);
	}
	protected internal override void RaiseClosed(string connectionId, int code, string description)
	{
		base.RaiseClosed(connectionId, code, description);
		if (this.events != null)
		{
			this.events.FireConnected(connectionId, code, description);
		}
	}
	protected internal override void RaiseConnectionError(string connectionId, int code, string description)
	{
		base.RaiseConnectionError(connectionId, code, description);
		if (this.events != null)
		{
			this.events.FireDisconnected(connectionId, code, description);
		}
	}
	/// <summary>
	/// Each of these forwarders does nothing without a handler, leaving statusCode and any output
	/// arrays as the caller set them.
	/// </summary>
	public void FireResolvePath(string connectionId, string user, string path, int controlFlags, string[] realPath, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireResolvePath(connectionId, user, path, controlFlags, realPath, statusCode);
		}
	}
	public void FireDirList(string connectionId, string user, string path, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireDirList(connectionId, user, path, statusCode);
		}
	}
	public void FireFileClose(string connectionId, string user, string path, string handle, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileClose(connectionId, user, path, handle, statusCode);
		}
	}
	/// <summary>
	/// Every attribute is wrapped in a one-element array so the handler can overwrite it. Extended
	/// fields travel as one string via FormatExtra and are parsed back with ParseExtra.
	/// </summary>
	public void FireGetAttributes(string connectionId, string user, string path, int flags, EntryAttributes attributes, int[] statusCode)
	{
		if (this.events != null)
		{
			int[] version = new int[]{attributes.GetVersion()};
			long[] size = new long[]{attributes.GetSize()};
			string[] ownerId = new string[]{attributes.GetOwnerId()};
			string[] groupName = new string[]{attributes.GetGroupName()};
			int[] permissions = new int[]{attributes.GetPermissions()};
			long[] accessTime = new long[]{attributes.GetAccessTime()};
			long[] createTime = new long[]{attributes.GetCreateTime()};
			long[] modifyTime = new long[]{attributes.GetModifyTime()};
			int[] deviceType = new int[]{attributes.GetDeviceType()};
			int[] deviceMinor = new int[]{attributes.GetDeviceMinor()};
			string[] extra = new string[]{PathUtil.FormatExtra(attributes)};
			this.events.FireGetAttributes(connectionId, user, path, flags, version, size, ownerId, groupName, permissions, accessTime, createTime, modifyTime, deviceType, deviceMinor, extra, statusCode);
			// The handler's values are copied back only when it reports status 0; on any other
			// status the caller's attributes stay as they were.
			if (statusCode[0] == 0)
			{
				attributes.SetVersion(version[0]);
				attributes.SetSize(size[0]);
				attributes.SetOwnerId(ownerId[0]);
				attributes.SetGroupNameValue(groupName[0]);
				attributes.SetPermissions(permissions[0]);
				attributes.SetAccessTime(accessTime[0]);
				attributes.SetCreateTime(createTime[0]);
				attributes.SetModifyTime(modifyTime[0]);
				attributes.SetDeviceType(deviceType[0]);
				attributes.SetDeviceMinor(deviceMinor[0]);
				PathUtil.ParseExtra(attributes, extra[0]);
			}
		}
	}
	/// <summary>
	/// Attributes are passed by value here, so changes the handler makes to them do not reach the
	/// caller's object.
	/// </summary>
	public void FireDirCreate(string connectionId, string user, string path, EntryAttributes attributes, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireDirCreate(connectionId, user, path, attributes.GetVersion(), attributes.GetSize(), attributes.GetOwnerId(), attributes.GetGroupName(), attributes.GetPermissions(), attributes.GetAccessTime(), attributes.GetCreateTime(), attributes.GetModifyTime(), attributes.GetDeviceType(), attributes.GetDeviceMinor(), PathUtil.FormatExtra(attributes), statusCode);
		}
	}
	public void FireDirRemove(string connectionId, string user, string path, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireDirRemove(connectionId, user, path, statusCode);
		}
	}
	public void FireSetAttributes(string connectionId, string user, string path, EntryAttributes attributes, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireSetAttributes(connectionId, user, path, attributes.GetVersion(), attributes.GetSize(), attributes.GetOwnerId(), attributes.GetGroupName(), attributes.GetPermissions(), attributes.GetAccessTime(), attributes.GetCreateTime(), attributes.GetModifyTime(), attributes.GetDeviceType(), attributes.GetDeviceMinor(), PathUtil.FormatExtra(attributes), statusCode);
		}
	}
	/// <summary>
	/// The handler returns the file handle through handle[0] along with statusCode[0]; the
	/// attributes go one way only.
	/// </summary>
	public void FireFileOpen(string connectionId, string user, string path, int desiredAccess, int flags, EntryAttributes attributes, string[] handle, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileOpen(connectionId, user, path, desiredAccess, flags, attributes.GetVersion(), attributes.GetSize(), attributes.GetOwnerId(), attributes.GetGroupName(), attributes.GetPermissions(), attributes.GetAccessTime(), attributes.GetCreateTime(), attributes.GetModifyTime(), attributes.GetDeviceType(), attributes.GetDeviceMinor(), PathUtil.FormatExtra(attributes), handle, statusCode);
		}
	}
	/// <summary>
	/// Only the handle, offset and length are forwarded; the handler learns no file path here.
	/// </summary>
	public void FireFileRead(string connectionId, string user, string handle, long offset, int length, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileRead(connectionId, user, handle, offset, length, statusCode);
		}
	}
	public void FireFileWrite(string connectionId, string user, string handle, long offset, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileWrite(connectionId, user, handle, offset, statusCode);
		}
	}
	public void FireFileRename(string connectionId, string user, string path, string newPath, int flags, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileRename(connectionId, user, path, newPath, flags, statusCode);
		}
	}
	public void FireFileRemove(string connectionId, string user, string path, int[] statusCode)
	{
		if (this.events != null)
		{
			this.events.FireFileRemove(connectionId, user, path, statusCode);
		}
	}
}
}

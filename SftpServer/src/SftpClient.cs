/*
 * Runs an SFTP session over an SSH channel. A caller sets fields such as the remote path, remote
 * file, local file or streams, then calls a public method that maps to an action number and runs
 * through RunAction. RunAction marks the client busy, connects first when needed, and dispatches
 * to path, directory, attribute and transfer routines. Those routines build packets with
 * CreatePacket and exchange them through SendAndReceive, or through SendPacket and ReceivePacket.
 * Incoming channel data is rebuilt into whole packets by SendChannelRequest and queued on
 * receivedPackets, which ReceivePacket takes under the hm lock. Transfers use either loops that
 * mostly wait for each reply or pipelined loops, and report progress, errors and listings through
 * the ClientEvents sink.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0007
namespace SftpServer {
	using System;

	internal sealed class SftpClient : SecureShellClient {

		/// <summary>
		/// Joins a base path and a relative name. When allowBackslash is set, the join is done by
		/// hand with "/" so backslashes inside names survive. Null inputs become empty, a name with
		/// a leading "/" is returned unchanged, and a slash is inserted only when the base is
		/// non-empty and lacks one, so ("/home/u", "a.txt") gives "/home/u/a.txt". Otherwise
		/// System.IO.Path.Combine joins them and every backslash in the result is replaced with
		/// AlgorithmDefaults.anw.
		/// </summary>
		private string CombinePath(string basePath, string path) {
			if (allowBackslash) {
				if (basePath == null) basePath = "";
				if (path == null) path = "";
				if (path.StartsWith("/")) return path;
				if (basePath.Length > 0 && !basePath.EndsWith("/")) basePath += "/";
				return basePath + path;
			}
			// Path.Combine returns the second argument alone when it is rooted, and unlike the
			// branch above it throws on a null argument.
			string combined = System.IO.Path.Combine(basePath, path);
			return combined.Replace("\\", AlgorithmDefaults.anw);
		}

		/// <summary>
		/// Set during the handshake to the lower of protocolVersion and the server's version. Many
		/// requests branch on it; for example, from version 4 STAT and OPEN carry extra values.
		/// </summary>
		public int NegotiatedVersion = 0;
		/// <summary>
		/// Version offered in the INIT packet; the ProtocolVersion setting changes it.
		/// </summary>
		private int protocolVersion = 3;
		/// <summary>
		/// Only 0 or 1, since SetTransferMode rejects other values. A value of 1 adds open flags
		/// from version 4 and enables line-ending translation when the two EOL sequences differ.
		/// </summary>
		private int transferMode = 0;
		/// <summary>
		/// True while SendPacket is writing. Other senders loop on ML() in SendPacket until it
		/// clears, so packets are never interleaved on the channel.
		/// </summary>
		private bool sending = false;
		private bool waitingForResponse = false;
		/// <summary>
		/// Set by WaitForCompletion. CheckInterrupt throws error 301 on it, and the pipelined loops
		/// stop starting queued transfers and move open ones toward closing.
		/// </summary>
		private bool abortRequested = false;
		/// <summary>
		/// Status code of the latest STATUS reply read by ReceivePacket. Callers that allow one
		/// non-zero status, such as end of file or no such file, test it right after the call.
		/// </summary>
		private int lastStatusCode = 0;
		private int lastResponseId = 0;
		/// <summary>
		/// Number of the action RunAction is running, or 0 when idle. A second action is refused
		/// while it is non-zero, and OpenRemoteFile and the send loops choose open flags and
		/// offsets from it.
		/// </summary>
		private int currentAction = 0;
		/// <summary>
		/// Session channel opened by the handshake; SendPacket writes every request to it.
		/// </summary>
		private RemoteEntry sftpChannel = null;
		private bool resolveRealPath = true;
		/// <summary>
		/// Working directory that relative names are joined to. After CanonicalizePath it ends with
		/// AlgorithmDefaults.anw.
		/// </summary>
		private string remotePath = "";
		private string remoteFile = "";
		/// <summary>
		/// Argument for the next action only; RunAction clears it afterwards, except after a
		/// handshake.
		/// </summary>
		private string pathArgument = "";
		private string localFile = "";
		private bool ignoreMaskCase = true;
		private DataSource outputStream = null;
		private DataSource inputStream = null;
		/// <summary>
		/// Offset at which the single-file transfer starts. It is reset to 0 once that transfer has
		/// begun, so a later action does not reuse it.
		/// </summary>
		private long startByte = 0L;
		/// <summary>
		/// Bytes asked for by each READ and the size of the buffer for each WRITE. SetMaxFileData
		/// clamps it to 4096..131072.
		/// </summary>
		private int maxFileData = 0;
		/// <summary>
		/// This field and the record fields below keep a partly received packet across calls to
		/// SendChannelRequest. The 4-byte length is collected first, then the body.
		/// </summary>
		private byte[] lengthBuffer = null;
		private int lengthOffset = 0;
		private int recordLength = 0;
		private byte[] recordBuffer = null;
		private int recordOffset = 0;
		/// <summary>
		/// Complete incoming packets in arrival order. SendChannelRequest appends them and
		/// ReceivePacket takes them from index 0.
		/// </summary>
		private ConnectionIdQueue receivedPackets = new ConnectionIdQueue();
		private int recordState = 0;
		/// <summary>
		/// Id of the last request sent. SendPacket increments it before writing, so the first
		/// request after a reset gets id 1 and callers can read the id just used.
		/// </summary>
		private int requestId = 0;
		/// <summary>
		/// Handle from the last OPENDIR. The BindPolicy.hc value marks that no handle is open, and
		/// CloseHandle skips it.
		/// </summary>
		private byte[] directoryHandle = BindPolicy.hc;
		private EntryAttributes fileAttributes = null;
		private string fileTimeFormat = "";
		/// <summary>
		/// Entries of the latest listing; action 11 and each new listing clear it.
		/// </summary>
		private ConnectionIdQueue directoryEntries = new ConnectionIdQueue();
		private bool overwrite = false;
		private bool allowBackslash = false;
		private bool asyncTransfer = true;
		private bool preserveFileTime = false;
		/// <summary>
		/// Passed to each pipelined transfer's Queue.r when the transfer is built.
		/// </summary>
		private int maxOutstandingPackets = 8;
		private ClientEvents events = null;
		private byte[] serverEol = BindPolicy.v;
		private byte[] localEol = BindPolicy.o;
		private bool realTimeUpload = false;
		private bool checkInterrupt = true;
		private int realTimeUploadAgeLimit = 1;
		/// <summary>
		/// Pending batch transfers, stored as pairs of remote name then local name. QueueTransfer
		/// adds them in that order and the dequeue loops remove two items at a time.
		/// </summary>
		private ConnectionIdQueue transferQueue = new ConnectionIdQueue();
		/// <summary>
		/// Upper bound on transfers active at once in every transfer loop.
		/// </summary>
		private int simultaneousTransferLimit = 5;
		private int realPathControlFlag = 1;
		/// <summary>
		/// Names that AddDirectoryEntry leaves out of listings, set from the comma-separated
		/// IgnoreEntries setting.
		/// </summary>
		private string[] ignoreEntries = new string[0];

		/// <summary>
		/// Keeps the owner as the event target when it implements ClientEvents, so events fire
		/// without a later SetEventSink call.
		/// </summary>
		public SftpClient(object owner, object host) : base(owner, host) {
			if (owner is ClientEvents) {
				events = (ClientEvents) owner;
			}
			InitializeState();
		}

		/// <summary>
		/// Restores every setting and protocol field to its default. It closes any attached upload
		/// or download stream, ignoring IOException so that a broken stream cannot stop the reset.
		/// It then allocates the 4-byte length buffer, sizes recordBuffer through SetMaxFileData,
		/// and sets 256 KiB in and out buffer sizes.
		/// </summary>
		private void InitializeState() {
			NegotiatedVersion = 0;
			protocolVersion = 3;
			transferMode = 0;
			sending = false;
			waitingForResponse = false;
			abortRequested = false;
			lastStatusCode = 0;
			lastResponseId = 0;
			currentAction = 0;
			sftpChannel = null;
			resolveRealPath = true;
			remotePath = "";
			remoteFile = "";
			pathArgument = "";
			localFile = "";
			ignoreMaskCase = true;
			startByte = 0L;
			maxFileData = 0;
			lengthBuffer = null;
			lengthOffset = 0;
			recordLength = 0;
			recordBuffer = null;
			recordOffset = 0;
			// New queues, so packets or entries left from an earlier session are dropped rather
			// than read by the next action.
			receivedPackets = new ConnectionIdQueue();
			recordState = 0;
			requestId = 0;
			directoryHandle = BindPolicy.hc;
			fileAttributes = null;
			fileTimeFormat = "";
			directoryEntries = new ConnectionIdQueue();
			overwrite = false;
			allowBackslash = false;
			asyncTransfer = true;
			preserveFileTime = false;
			maxOutstandingPackets = 8;
			serverEol = BindPolicy.v;
			localEol = BindPolicy.o;
			realTimeUpload = false;
			checkInterrupt = true;
			realTimeUploadAgeLimit = 1;
			transferQueue = new ConnectionIdQueue();
			simultaneousTransferLimit = 5;
			realPathControlFlag = 1;
			ignoreEntries = new string[0];

			if (outputStream != null) {
				try {
					outputStream.L();
				} catch (System.IO.IOException) {
				}
				outputStream = null;
			}
			if (inputStream != null) {
				try {
					inputStream.L();
				} catch (System.IO.IOException) {
				}
				inputStream = null;
			}
			// SendChannelRequest collects each packet's length into this buffer, so it must exist
			// before any channel data arrives.
			lengthBuffer = new byte[4];
			e(true);
			((ConnectionContext) this).r(true);
			// This also sizes recordBuffer: 32768 gives maxFileData 32768 and a buffer of
			// max(32768 + 256, 32768) = 33024 bytes.
			SetMaxFileData(32768);
			D("UTF-8");
			SetInBufferSize(262144);
			SetOutBufferSize(262144);
		}

		/// <summary>
		/// Replaces the event target only when the sink implements ClientEvents. Any other sink
		/// leaves the previous target in place, but it is still passed to the base class.
		/// </summary>
		public override void SetEventSink(object sink) {
			if (sink is ClientEvents) {
				events = (ClientEvents) sink;
			}
			base.SetEventSink(sink);
		}

		#region Public Methods

		public void StartAction(int action) {
			RunAction(action);
		}

		public void SetPath(string path) {
			pathArgument = path;
		}

		public ConnectionIdQueue GetTarget() {
			return directoryEntries;
		}

		/// <summary>
		/// True exactly when no action is running, that is, when currentAction is 0.
		/// </summary>
		public bool GetTimeoutSeconds() {
			return currentAction == 0;
		}

		public void SetIgnoreMaskCase(bool value) {
			ignoreMaskCase = value;
		}

		public bool GetServiceName() {
			return ignoreMaskCase;
		}

		/// <summary>
		/// Clamps the value to 4096..131072 and sizes recordBuffer at 256 bytes more than that, but
		/// at least 32768. For 200000 the result is 131072 with a 131328-byte buffer.
		/// SendChannelRequest can still grow the buffer for larger packets.
		/// </summary>
		public void SetMaxFileData(int value) {
			maxFileData = System.Math.Max(4096, System.Math.Min(value, 131072));
			int size = System.Math.Max(maxFileData + 256, 32768);
			recordBuffer = new byte[size];
		}

		public int GetUserName() {
			return maxFileData;
		}

		/// <summary>
		/// The end-of-line sequences are held as bytes and converted with BufferHelper only for the
		/// string-valued LocalEOL and ServerEOL settings.
		/// </summary>
		private string GetLocalEol() {
			return BufferHelper.Hb(localEol);
		}

		private void SetLocalEol(string value) {
			localEol = BufferHelper.HX(value);
		}

		private string GetServerEol() {
			return BufferHelper.Hb(serverEol);
		}

		private void SetServerEol(string value) {
			serverEol = BufferHelper.HX(value);
		}

		/// <summary>
		/// Only 0 and 1 are accepted. Any other value throws error 202 and leaves the mode
		/// unchanged.
		/// </summary>
		public void SetTransferMode(int mode) {
			if (!(mode == 0 || mode == 1)) {
				throw new ConnectionException(202, "TransferMode must be either tmBinary or tmASCII.");
			}
			transferMode = mode;
		}

		public int GetAuthPrompts() {
			return transferMode;
		}

		/// <summary>
		/// Stores the overwrite flag. It chooses open flags for remote writes and is passed to
		/// FileTransfer.Open when a local file is opened.
		/// </summary>
		public void SetBlocking(bool value) {
			overwrite = value;
		}

		public bool GetSendTimeout() {
			return overwrite;
		}

		/// <summary>
		/// Stores the local file name used by single-file transfers.
		/// </summary>
		public void SetPassword(string value) {
			localFile = value;
		}

		public string GetBacklog() {
			return localFile;
		}

		/// <summary>
		/// Clearing fileAttributes makes the next GetFileAttributes fetch the new file's attributes
		/// instead of returning the previous file's.
		/// </summary>
		public void SetRemoteFile(string value) {
			remoteFile = value;
			fileAttributes = null;
		}

		public string GetDescription() {
			return remoteFile;
		}

		public long DisconnectAll() {
			return startByte;
		}

		public void SetStartOffset(long value) {
			startByte = value;
		}

		/// <summary>
		/// Runs action 11 while holding hm. The action joins the argument to remotePath,
		/// canonicalizes it when connected and resolveRealPath is set, stores it as remotePath and
		/// clears the old listing.
		/// </summary>
		public void ChangeDirectory(string path) {
			lock (hm) {
				SetPath(path);
				RunAction(11);
			}
		}

		public string GetPassword() {
			lock (hm) {
				return remotePath;
			}
		}

		public void SetResolveRealPath(bool value) {
			resolveRealPath = value;
		}

		public bool ResolveRealPath() {
			return resolveRealPath;
		}

		public override void ResetState() {
			InitializeState();
			base.ResetState();
		}

		/// <summary>
		/// Starts action 5, which writes local data to the remote file. When that file already
		/// exists, writing starts at its current size, so new data is added after existing content.
		/// </summary>
		public void Download() {
			RunAction(5);
		}

		/// <summary>
		/// Action 6 sends REMOVE (type 13). The path is taken as is when it starts with the
		/// separator, and is otherwise joined to remotePath.
		/// </summary>
		public void DeleteFile(string path) {
			SetPath(path);
			RunAction(6);
		}

		/// <summary>
		/// Starts action 3, which reads the remote file into the local file or the stream set by
		/// SetUploadStream.
		/// </summary>
		public void Upload() {
			RunAction(3);
		}

		/// <summary>
		/// Action 0 does not run a body: RunAction calls WaitForCompletion to request an abort and
		/// returns at once.
		/// </summary>
		public override void OnDisconnect() {
			RunAction(0);
		}

		public void ListDirectory() {
			RunAction(8);
		}

		/// <summary>
		/// Action 1 performs the SSH handshake, opens the sftp subsystem and negotiates the
		/// protocol version.
		/// </summary>
		protected internal override void RunHandshake() {
			RunAction(1);
		}

		/// <summary>
		/// Action 9 walks the path one component at a time and creates each component that does not
		/// yet exist.
		/// </summary>
		public void CreateDirectory(string path) {
			SetPath(path);
			RunAction(9);
		}

		public void RemoveDirectory(string path) {
			SetPath(path);
			RunAction(10);
		}

		/// <summary>
		/// Renames the file named by remoteFile to this path. The new name is joined to remotePath
		/// unless it starts with the separator.
		/// </summary>
		public void RenameFile(string path) {
			SetPath(path);
			RunAction(7);
		}

		/// <summary>
		/// Stream that action 3 writes received data into, used instead of opening localFile.
		/// </summary>
		public void SetUploadStream(DataSource stream) {
			outputStream = stream;
		}

		/// <summary>
		/// Starts action 4, which writes local data to the remote file beginning at startByte.
		/// </summary>
		public void Resume() {
			RunAction(4);
		}

		/// <summary>
		/// Stream that actions 4 and 5 read outgoing data from, used instead of opening localFile.
		/// </summary>
		public void SetDownloadStream(DataSource stream) {
			inputStream = stream;
		}

		/// <summary>
		/// Action 12 writes fileAttributes to the remote file and then reads them back.
		/// </summary>
		public void RefreshAttributes() {
			StartAction(12);
		}

		/// <summary>
		/// Adds the remote name before the local name. The dequeue loops read index 0 as remote and
		/// index 1 as local, so this order must match.
		/// </summary>
		public void QueueTransfer(string localName, string remoteName) {
			lock (hm) {
				transferQueue.Add((object) remoteName);
				transferQueue.Add((object) localName);
			}
		}

		public void ClearQueue() {
			lock (hm) {
				transferQueue.Clear();
			}
		}

		/// <summary>
		/// Handles named configuration entries. For a known name, when setting.I() is true the
		/// current value is returned as text. Otherwise a new value read from the setting through
		/// C, H, w or V is stored and "" is returned. Unknown names go to the base class. ReadLink
		/// and SendSFTPPacket act only when I() is false and return the operation's result.
		/// </summary>
		protected internal override string GetSetting(SettingReader setting) {
			if (setting.I("FileTimeFormat")) {
				if (setting.I()) return fileTimeFormat;
				fileTimeFormat = setting.C();
			} else if (setting.I("TransferMode")) {
				if (setting.I()) return "" + GetAuthPrompts();
				SetTransferMode(setting.H());
			} else if (setting.I("DisableRealPath")) {
				if (setting.I()) return "" + !ResolveRealPath();
				SetResolveRealPath(!setting.w());
			} else if (setting.I("MaxFileData")) {
				if (setting.I()) return "" + GetUserName();
				SetMaxFileData(setting.H());
			} else if (setting.I("ProtocolVersion")) {
				if (setting.I()) return "" + protocolVersion;
				protocolVersion = setting.H();
			} else if (setting.I("IgnoreFileMaskCasing")) {
				if (setting.I()) return "" + GetServiceName();
				SetIgnoreMaskCase(setting.w());
			} else if (setting.I("StartByte")) {
				if (setting.I()) return "" + DisconnectAll();
				SetStartOffset(setting.V());
			} else if (setting.I("ResetRemotePath")) {
				if (setting.I()) return remotePath;
				SetResetRemotePath(setting.C());
			} else if (setting.I("LocalEOL")) {
				if (setting.I()) return "" + GetLocalEol();
				SetLocalEol(setting.C());
			} else if (setting.I("ServerEOL")) {
				if (setting.I()) return "" + GetServerEol();
				SetServerEol(setting.C());
			} else if (setting.I("RealTimeUpload")) {
				if (setting.I()) return "" + realTimeUpload;
				realTimeUpload = setting.w();
			} else if (setting.I("CheckInterrupt")) {
				if (setting.I()) return "" + checkInterrupt;
				checkInterrupt = setting.w();
			} else if (setting.I("RealTimeUploadAgeLimit")) {
				if (setting.I()) return "" + realTimeUploadAgeLimit;
				realTimeUploadAgeLimit = setting.H();
			} else if (setting.I("IgnoreEntries")) {
				if (setting.I()) return BufferHelper.jY(ignoreEntries, ",");
				ignoreEntries = BufferHelper.g(setting.C(), ",", true, false);
			} else if (setting.I("SimultaneousTransferLimit")) {
				if (setting.I()) return "" + simultaneousTransferLimit;
				simultaneousTransferLimit = setting.H();
			} else if (setting.I("NegotiatedProtocolVersion") && setting.I()) {
				return "" + NegotiatedVersion;
			} else if (setting.I("RealPathControlFlag")) {
				if (setting.I()) return "" + realPathControlFlag;
				realPathControlFlag = setting.H();
			} else if (setting.I("AllowBackslashInName")) {
				if (setting.I()) return "" + allowBackslash;
				allowBackslash = setting.w();
			} else if (setting.I("ReadLink") && !setting.I()) {
				return ReadLink(setting.C());
			} else if (setting.I("SendSFTPPacket") && !setting.I()) {
				return SendRawPacket(setting.C());
			} else if (setting.I("AsyncTransfer")) {
				if (setting.I()) return "" + asyncTransfer;
				asyncTransfer = setting.w();
			} else if (setting.I("PreserveFileTime")) {
				if (setting.I()) return "" + preserveFileTime;
				preserveFileTime = setting.w();
			} else if (setting.I("MaxOutstandingPackets")) {
				if (setting.I()) return "" + maxOutstandingPackets;
				maxOutstandingPackets = setting.H();
			} else {
				return base.GetSetting(setting);
			}
			return "";
		}

		/// <summary>
		/// Builds one line that describes a packet: direction, numeric type with its SSH_FXP name,
		/// request id for types other than INIT and VERSION, and size. READ, WRITE, STAT and DATA
		/// packets also get a length or path. With withHex, a dump follows with 16 bytes per row
		/// and a column of printable characters.
		/// </summary>
		public static string FormatPacketLog(SftpPacket packet, bool outgoing, bool withHex) {
			TextBuilder text = new TextBuilder();
			TextBuilder ascii = new TextBuilder();

			text.f("[SFTP] ");
			text.f(outgoing ? "Outgoing" : "Incoming");
			text.f(" packet type ");
			// Outgoing packets still hold the 4-byte length word written by CreatePacket. Incoming
			// ones were built from the body only in SendChannelRequest, so reads start at 4 or 0.
			int offset = outgoing ? 4 : 0;
			string line = "------";
			text.f("(" + packet.S(offset) + "): ");
			switch (packet.S(offset)) {
			case 1: line = "SSH_FXP_INIT"; break;
			case 2: line = "SSH_FXP_VERSION"; break;
			case 3: line = "SSH_FXP_OPEN"; break;
			case 4: line = "SSH_FXP_CLOSE"; break;
			case 5: line = "SSH_FXP_READ"; break;
			case 6: line = "SSH_FXP_WRITE"; break;
			case 7: line = "SSH_FXP_LSTAT"; break;
			case 8: line = "SSH_FXP_FSTAT"; break;
			case 9: line = "SSH_FXP_SETSTAT"; break;
			case 10: line = "SSH_FXP_FSETSTAT1"; break;
			case 11: line = "SSH_FXP_OPENDIR"; break;
			case 12: line = "SSH_FXP_READDIR"; break;
			case 13: line = "SSH_FXP_REMOVE"; break;
			case 14: line = "SSH_FXP_MKDIR"; break;
			case 15: line = "SSH_FXP_RMDIR"; break;
			case 16: line = "SSH_FXP_REALPATH"; break;
			case 17: line = "SSH_FXP_STAT"; break;
			case 18: line = "SSH_FXP_RENAME"; break;
			case 19: line = "SSH_FXP_READLINK"; break;
			case 20: line = "SSH_FXP_SYMLINK"; break;
			case 101: line = "SSH_FXP_STATUS"; break;
			case 102: line = "SSH_FXP_HANDLE"; break;
			case 103: line = "SSH_FXP_DATA"; break;
			case 104: line = "SSH_FXP_NAME"; break;
			case 105: line = "SSH_FXP_ATTRS"; break;
			}
			text.f(line);

			SftpPacket reader = new SftpPacket(packet.T());
			reader.oU(offset);

			if (packet.S(offset) != 1 && packet.S(offset) != 2) {
				text.f(", RequestId: " + packet.f(offset + 1));
			}
			text.f(", Size: " + (packet.u() - offset));

			long length;
			switch (packet.S(offset)) {
			case 5: // read
				reader.Y(); reader.V(); reader.c(); reader.O();
				// The mask shows the 32-bit length as unsigned, so a value with the top bit set,
				// such as 0x80000000, prints as 2147483648 rather than a negative number.
				length = reader.V() & 0xffffffffL;
				text.f(" (Len=" + length + ")");
				break;
			case 6: // write
				reader.Y(); reader.V(); reader.c(); reader.O();
				length = reader.V() & 0xffffffffL;
				text.f(" (Len=" + length + ")");
				break;
			case 17: // stat
				reader.Y(); reader.V();
				text.f(" (Path=" + reader.ow("UTF-8") + ")");
				break;
			case 103: // fxp_data
				reader.Y(); reader.V();
				text.f(" (Len=" + reader.V() + ")");
				break;
			}

			if (withHex) {
				byte[] data = packet.p();
				int size = packet.u() - offset;
				// Rounds the size up to whole 16-byte rows. A size that is already a multiple of
				// 16 still gets one more row, so 32 gives 48.
				int padded = size + (16 - (size % 16));
				text.f(data[offset]);
				text.f(".");
				int position = 0;
				while (position < padded) {
					text.f("\r\n");
					text.f(BufferHelper.Y((long) position, 4, true));
					text.f("  ");
					ascii.T(0);
					for (int column = 0; column < 16; column++) {
						char symbol;
						// Positions past the real size print blanks so that every row keeps the
						// same width.
						if (position < size) {
							text.f(BufferHelper.Y((long) data[offset + position], 1, true));
							// Bytes 32 to 126 are printable ASCII and appear as characters; every
							// other byte appears as '.'.
							symbol = data[offset + position] >= 32 && data[offset + position] <= 126 ? (char) data[offset + position] : '.';
						} else {
							text.f("  ");
							symbol = ' ';
						}
						text.f(' ');
						ascii.f(symbol);
						position++;
					}
					text.f("  ").f(ascii.l());
				}
			}
			return text.l();
		}

		/// <summary>
		/// Builds the text only when dE() is true, so formatting is skipped when nothing would be
		/// logged. The hex dump is not included here.
		/// </summary>
		private void LogPacket(SftpPacket packet, bool outgoing) {
			if (!dE()) return;
			LogMessage(FormatPacketLog(packet, outgoing, false));
		}

		private void SetResetRemotePath(string path) {
			remotePath = path;
		}

		/// <summary>
		/// True while action 3, 4 or 8 runs. Those bodies check abortRequested or call
		/// CheckInterrupt themselves. For any other action, including 5, WaitForCompletion closes
		/// the connection instead.
		/// </summary>
		private bool IsInterruptibleAction() {
			lock (hm) {
				return !(currentAction != 3 && currentAction != 4) || currentAction == 8;
			}
		}

		/// <summary>
		/// Asks the running action to stop. It returns early when not connected or when an abort is
		/// already pending. Otherwise it sets abortRequested and calls CollectionHelper.G(hm) under
		/// the lock. For actions that do not poll for aborts, it also runs the base version and
		/// ConnectCore(false, false).
		/// </summary>
		internal override void WaitForCompletion() {
			if (!IsConnected()) return;
			// Decided before taking the lock below; IsInterruptibleAction takes hm itself.
			bool forceClose = !IsInterruptibleAction();
			lock (hm) {
				if (abortRequested) return;
				abortRequested = true;
				CollectionHelper.G(hm);
			}

			if (forceClose) {
				base.WaitForCompletion();
				ConnectCore(false, false);
			}
		}

		/// <summary>
		/// Returns BindPolicy.g, except "/" when allowBackslash is on and BindPolicy.g is a
		/// backslash. In that case a name that begins with a backslash is joined to remotePath
		/// rather than taken as absolute.
		/// </summary>
		private string GetPathSeparator() {
			if (allowBackslash && BindPolicy.g.Equals("\\")) return "/";
			return BindPolicy.g;
		}

		/// <summary>
		/// Runs one numbered action on the calling thread. Under hm it turns action 0 into an abort
		/// request, refuses to start while another action is set (error 143), and for every action
		/// except 1, 2 and 11 first runs the handshake when not connected. The body runs outside
		/// that lock. A ConnectionException from it goes to r(ex), and the finally block restores
		/// currentAction.
		/// </summary>
		private void RunAction(int action) {
			// Saved so that finally can restore it. A nested StartAction(1) call saves the
			// caller's still-zero value and restores 0, so the outer action can then set its own
			// number. For example, with action 6 while disconnected, the handshake runs as 1,
			// resets to 0, and then currentAction becomes 6.
			int previousAction = currentAction;
			lock (hm) {
				if (action == 0) {
					WaitForCompletion();
					return;
				}
				// The busy check runs before the nested handshake, so a handshake started here
				// always finds currentAction at 0.
				if (currentAction != 0) {
					throw new ConnectionException(143, "Busy performing current action.");
				}
				switch (action) {
				case 1:
				case 2:
				case 11:
					break;
				default:
					// Actions 1, 2 and 11 never connect on their own. When disconnected, action 11
					// only joins paths and skips canonicalization.
					if (!IsConnected()) {
						StartAction(1);
					}
					break;
				}
				currentAction = action;
				abortRequested = false;
			}
			ResetTimeoutState();
			try {
				try {
					SftpPacket request;
					SftpPacket response;
					string path;
					string message;
					FileTransfer transfer;
					switch (action) {
					case 1:
						base.RunHandshake();
						ResetTimeoutState();
						sftpChannel = GL("session");
						try {
							// If the server rejects the sftp subsystem request, the same channel
							// is asked for a shell instead and the INIT exchange continues over
							// it.
							RequestService(sftpChannel, "subsystem", "sftp");
						} catch (ConnectionException) {
							LogMessage("Request for sftp subsystem failed; attempting fallback.");
							RequestService(sftpChannel, "shell", null);
						}
						// INIT carries no request id, because CreatePacket omits it for type 1.
						// Its reply is VERSION (type 2), which ReceivePacket accepts without an id
						// check.
						request = CreatePacket(1);
						request.oh(protocolVersion);
						response = SendAndReceive(request, 2, 0, "FXP initialization");
						int serverVersion = response.V();
						// The lower version wins: offering 3 to a server that reports 6 gives 3.
						NegotiatedVersion = System.Math.Min(protocolVersion, serverVersion);
						// Extension name and data pairs after the version are read only above
						// version 3. The first "newline" extension sets serverEol and ends the
						// scan; other pairs are skipped.
						if (NegotiatedVersion > 3) {
							while (response.N() < response.u()) {
								string extensionName = response.c();
								string extensionData = response.c();
								if (extensionName.Equals("newline")) {
									serverEol = BufferHelper.HX(extensionData);
									break;
								}
							}
						}
						LogMessage("Negotiated SFTP protocol draft version: " + NegotiatedVersion);
						// On failure the error keeps its code, and the message is rebuilt to name
						// the path that could not be resolved.
						if (resolveRealPath) {
							try {
								remotePath = CanonicalizePath(remotePath);
							} catch (ConnectionException ex) {
								message = "Could not resolve initial remote path \"" + remotePath + "\": " + ex.F();
								throw new ConnectionException(ex.k(), message);
							}
						}
						break;
					case 2:
						break;
					case 3:
						// Action 3 reads remote data into local storage. asyncTransfer chooses the
						// pipelined loop or the loop that waits for each READ reply.
						if (asyncTransfer) {
							ReceiveFilesPipelined();
						} else {
							ReceiveFiles();
						}
						break;
					// Actions 4 and 5 share the sending routines, which read currentAction to
					// choose open flags and the starting offset.
					case 4:
					case 5:
						if (asyncTransfer) {
							SendFilesPipelined();
						} else {
							SendFiles();
						}
						break;
					case 6:
						// Absolute when it starts with the separator from GetPathSeparator,
						// otherwise relative to remotePath. The REMOVE must be answered with
						// STATUS 0.
						path = "";
						if (pathArgument.StartsWith(GetPathSeparator())) {
							path = pathArgument;
						} else {
							path = CombinePath(remotePath, pathArgument);
						}
						request = CreatePacket(13);
						request.C(path, B());
						SendAndReceive(request, 101, 0, "File delete");
						break;
					case 7:
						// The new name is resolved like other paths, while the source always comes
						// from remoteFile joined to remotePath.
						string newPath = pathArgument;
						if (!pathArgument.StartsWith(GetPathSeparator())) {
							newPath = CombinePath(remotePath, newPath);
						}
						// A version 1 session gets error 1104 before any request is sent.
						if (NegotiatedVersion == 1) {
							message = "Server does not support renaming (version " + NegotiatedVersion + ").";
							throw new ConnectionException(1104, message);
						}
						path = CombinePath(remotePath, remoteFile);
						request = CreatePacket(18);
						request.C(path, B());
						request.C(newPath, B());
						SendAndReceive(request, 101, 0, "File rename");
						break;
					case 8:
						DoListDirectory();
						break;
					case 9:
						string directory;
						// A leading AlgorithmDefaults.anw starts the walk at "/", otherwise at
						// remotePath. Each element from BufferHelper.x is joined on in turn, and
						// MKDIR (type 14) is sent only for directories CheckRemoteFileExists
						// reports missing. For "a/b" under "/home/u/", it checks /home/u/a and
						// then /home/u/a/b.
						if (pathArgument.StartsWith(AlgorithmDefaults.anw)) {
							directory = "/";
						} else {
							directory = remotePath;
						}
						string[] parts = BufferHelper.x(pathArgument, AlgorithmDefaults.anw);
						for (int index = 0; index < parts.Length; index++) {
							directory = CombinePath(directory, parts[index]);
							if (!CheckRemoteFileExists(directory)) {
								request = CreatePacket(14);
								request.C(directory, B());
								request.oh(0);
								if (NegotiatedVersion >= 4) {
									request.oq(2);
								}
								SendAndReceive(request, 101, 0, "Make directory");
							}
						}
						break;
					case 10:
						path = "";
						if (pathArgument.StartsWith(AlgorithmDefaults.anw)) {
							path = pathArgument;
						} else {
							path = CombinePath(remotePath, pathArgument);
						}
						request = CreatePacket(15);
						request.C(path, B());
						SendAndReceive(request, 101, 0, "Remove directory");
						break;
					// An empty argument means ".". When remotePath is set, the argument is joined
					// to it, so ".." under "/home/u/" becomes "/home/u/..", which canonicalization
					// turns into the parent directory. When disconnected, or with resolveRealPath
					// off, the joined text is stored unchanged.
					case 11:
						path = pathArgument;
						if (path == null || path.Length == 0) {
							path = ".";
						}
						if (remotePath != null && remotePath.Length > 0) {
							path = CombinePath(remotePath, path);
						}
						if (IsConnected() && resolveRealPath) {
							path = CanonicalizePath(path);
						}
						remotePath = path;
						// The old listing belongs to the previous directory, so it is dropped.
						directoryEntries.Clear();
						break;
					case 12:
						// Requires fileAttributes to be set first, or error 1100 is thrown. From
						// version 4 the file is opened and FSETSTAT (type 10) uses its handle;
						// otherwise SETSTAT (type 9) uses the path. The handle is closed in
						// finally, and the attributes are read back so fileAttributes holds what
						// the server now reports.
						if (fileAttributes == null) {
							message = "FileAttributes must be set to a valid value before attempting to update remote file properties.";
							throw new ConnectionException(1100, message);
						}
						transfer = null;
						try {
							if (NegotiatedVersion >= 4) {
								transfer = OpenRemoteFile(remoteFile, startByte);
							}
							if (transfer != null) {
								request = CreatePacket(10);
								request.oX(transfer.GetData());
							} else {
								path = CombinePath(remotePath, remoteFile);
								request = CreatePacket(9);
								request.C(path, B());
							}
							fileAttributes.Write(request, NegotiatedVersion);
							SendAndReceive(request, 101, 0, "Set file properties");
						} finally {
							if (NegotiatedVersion >= 4 && IsConnected() && transfer != null) {
								CloseRemoteHandle(transfer.GetData());
							}
						}
						fileAttributes = RequestFileAttributes(remoteFile);
						break;
					case 13:
						fileAttributes = RequestFileAttributes(remoteFile);
						break;
					}
				} catch (ConnectionException ex) {
					((BindPolicy) this).r(ex);
				}
			} finally {
				((ProxyTcpClient) this).CloseSocket();
				// pathArgument is kept after a handshake, because a nested handshake runs inside
				// another action that has not read it yet. That outer action's own finally clears
				// it.
				lock (hm) {
					if (currentAction != 1) {
						pathArgument = "";
					}
					currentAction = previousAction;
					L();
				}
			}
		}

		/// <summary>
		/// Sends STAT (type 17) for the name, joined to remotePath unless absolute, and parses the
		/// ATTRS reply. From version 4, 65535 is written after the path. A STATUS reply with a
		/// non-zero code throws 1103 in ReceivePacket, because only status 0 is allowed.
		/// </summary>
		private EntryAttributes RequestFileAttributes(string path) {
			if (!path.StartsWith(GetPathSeparator())) {
				path = CombinePath(remotePath, path);
			}
			SftpPacket request = CreatePacket(17);
			request.C(path, B());
			if (NegotiatedVersion >= 4) {
				request.oh(65535);
			}
			SftpPacket response = SendAndReceive(request, 105, 0, "Get file properties");
			return new EntryAttributes(response, NegotiatedVersion);
		}

		/// <summary>
		/// Starts a packet with a placeholder length word, the type byte and, for every type except
		/// INIT, a placeholder request id. SendPacket fills in both placeholders, relying on the
		/// type at offset 4 and the id at offset 5; FormatPacketLog relies on the same layout.
		/// </summary>
		private SftpPacket CreatePacket(byte type) {
			SftpPacket packet = new SftpPacket();
			packet.oh(0);
			packet.og(type);
			if (type != 1) {
				packet.oh(0);
			}
			return packet;
		}

		/// <summary>
		/// Sends a request and waits for the reply that carries its id. lastStatusCode is zeroed
		/// first, so a caller that checks it after an allowed non-zero status never sees a stale
		/// code. The waiting flag is cleared in finally even when sending or receiving throws.
		/// </summary>
		private SftpPacket SendAndReceive(SftpPacket packet, byte expectedType, int allowedStatus, string operation) {
			try {
				lock (hm) {
					waitingForResponse = true;
					lastStatusCode = 0;
				}
				SendPacket(packet);
				// requestId is read after SendPacket returns, so it holds the id just written into
				// this request, as long as no other request is sent in between.
				return ReceivePacket(expectedType, allowedStatus, requestId, operation);
			} finally {
				lock (hm) {
					waitingForResponse = false;
					CollectionHelper.G(hm);
				}
			}
		}

		/// <summary>
		/// Sends caller-supplied bytes, decoded from Base64, as a packet body whose length
		/// SendPacket fills in, and returns the whole reply as Base64. An allowedStatus of -1 skips
		/// status and type checks, but the reply id must still match. Unless the first body byte is
		/// 1, SendPacket writes the next request id over body bytes 1 to 4.
		/// </summary>
		private string SendRawPacket(string data) {
			byte[] bytes = DecodeBase64(data);
			SftpPacket packet = new SftpPacket();
			packet.oh(0);
			packet.oo(bytes);
			SftpPacket response = SendAndReceive(packet, 0, -1, "");
			return EncodeBase642(response.T());
		}

		protected internal override bool IsReady() {
			return base.IsReady() && !ams;
		}

		/// <summary>
		/// Waits under hm until no other send is running and IsReady() is true, marks sending, and
		/// writes outside the lock. The length word and, for non-INIT packets, the new request id
		/// are filled in before the write. The packet is logged and sending is cleared in finally,
		/// so a failed write does not block later senders.
		/// </summary>
		private void SendPacket(SftpPacket packet) {
			lock (hm) {
				while (sending) {
					ML();
				}
				while (!IsReady()) {
					ML();
				}
				sending = true;
			}
			try {
				// The stored length excludes the 4-byte length word itself: a 13-byte packet gets
				// length 9.
				packet.d(0, packet.u() - 4);
				if (packet.S(4) != 1) {
					// Pre-increment: after a reset the first request gets id 1, and requestId then
					// equals the id just sent, which callers record for matching.
					packet.d(5, ++requestId);
				}
				sftpChannel.t(packet.p(), 0, packet.u());
			} finally {
				LogPacket(packet, true);
				lock (hm) {
					sending = false;
					CollectionHelper.G(hm);
				}
			}
		}

		/// <summary>
		/// Waits under hm until a packet is queued, throwing 1001 if the connection drops
		/// meanwhile, then takes the oldest packet. Every reply except VERSION must carry
		/// expectedId, or 1105 is thrown. Unless allowedStatus is -1, a STATUS with a code other
		/// than 0 and allowedStatus throws 1103, and any other type must equal expectedType. For
		/// "File delete" with status 2 the message reads "File delete failed [2]: " plus the
		/// detail.
		/// </summary>
		protected internal SftpPacket ReceivePacket(int expectedType, int allowedStatus, int expectedId, string operation) {
			string message;
			lock (hm) {
				waitingForResponse = true;
				try {
					while (receivedPackets.k() == 0) {
						ML();
						if (!IsConnected()) {
							message = "Encountered error while waiting for packet: server disconnected.";
							throw new ConnectionException(1001, message);
						}
					}
				} finally {
					waitingForResponse = false;
					CollectionHelper.G(hm);
				}
			}
			// Packets are taken from index 0 and removed there, in the order SendChannelRequest
			// queued them.
			SftpPacket packet = (SftpPacket) receivedPackets.x(0);
			receivedPackets.M(0);
			int type = SshSessionBase.ReadMessageType(packet);
			if (type != 2) {
				lastResponseId = packet.V();
				if (lastResponseId != expectedId) {
					message = operation + " failed: received invalid response from server (expected response id " + expectedId + "; received " + lastResponseId + ").";
					throw new ConnectionException(1105, message);
				}
			}
			if (allowedStatus != -1) {
				if (type == 101) {
					lastStatusCode = packet.V();
					if (lastStatusCode != 0 && lastStatusCode != allowedStatus) {
						string detail;
						if (NegotiatedVersion > 2) {
							detail = packet.ow(B());
						} else {
							// Below version 3 the detail text comes from statusMessages, indexed
							// by the status code.
							detail = statusMessages[lastStatusCode];
						}
						message = operation + " failed [" + lastStatusCode + "]";
						if (detail != null && detail.Length > 0) {
							message = message + ": " + detail;
						}
						if (!message.EndsWith(".")) {
							message += ".";
						}
						throw new ConnectionException(1103, message);
					}
				} else if (type != expectedType) {
					message = operation + " failed: received invalid response from server (expected response type " + expectedType + "; received " + type + ").";
					throw new ConnectionException(1105, message);
				}
			}
			while (sftpChannel.e() <= 0L) {
				ML();
			}
			LogPacket(packet, false);
			return packet;
		}

		/// <summary>
		/// Sends CLOSE (type 4) for the handle unless disconnected or the handle equals the
		/// BindPolicy.hc placeholder. A non-zero STATUS throws 1103.
		/// </summary>
		private void CloseHandle(byte[] handle) {
			if (!IsConnected()) return;
			if (!ReceiveBuffer2.W(handle, BindPolicy.hc)) {
				SftpPacket request = CreatePacket(4);
				request.oX(handle);
				SendAndReceive(request, 101, 0, "Close file handle");
			}
		}

		private void OpenRemoteDirectory(string path) {
			SftpPacket request = CreatePacket(11);
			request.C(path, B());
			SftpPacket response = SendAndReceive(request, 102, 0, "Open remote directory");
			directoryHandle = response.j();
		}

		/// <summary>
		/// Resets to the placeholder so that a second close sends nothing.
		/// </summary>
		private void CloseRemoteDirectory() {
			CloseHandle(directoryHandle);
			directoryHandle = BindPolicy.hc;
		}

		/// <summary>
		/// Lists remotePath. It opens the directory, then repeats READDIR until the server answers
		/// with STATUS instead of NAME; status 1 is allowed, so reaching the end of the listing is
		/// not an error. Each NAME reply starts with an entry count; up to version 3 each entry has
		/// a long name besides the file name. Entries are kept when remoteFile is empty or
		/// SftpServer.rn.r accepts the name, and AddDirectoryEntry then applies ignoreEntries. The
		/// handle is closed even on failure, and the end event fires only after success.
		/// </summary>
		private void DoListDirectory() {
			directoryEntries.Clear();

			if (remotePath == null || remotePath.Length == 0) {
				string message = "You must set RemotePath before attempting to list the directory.";
				throw new ConnectionException(1106, message);
			}
			OpenRemoteDirectory(remotePath);
			bool done = false;
			try {
				RaiseStartTransfer(1, "", remotePath);
				do {
					// Lets an abort end a long listing between READDIR requests, when
					// checkInterrupt is on.
					CheckInterrupt();
					SftpPacket request = CreatePacket(12);
					request.oX(directoryHandle);
					SftpPacket response = SendAndReceive(request, 104, 1, "Read remote directory");

					if (SshSessionBase.ReadMessageType(response) == 104) {
						int count = response.V();
						for (int index = 0; index < count; index++) {
							string fileName = response.ow(B());
							string longName = fileName;
							if (NegotiatedVersion <= 3) {
								longName = response.ow(B());
							}
							EntryAttributes attributes = new EntryAttributes(response, NegotiatedVersion);
							// Modify times use the fixed pattern here unless FileTimeFormat is
							// set, which FormatFileTime checks first.
							DirectoryEntry entry = new DirectoryEntry(longName, fileName,
								attributes.IsDirectory, attributes.Size, FormatFileTime(attributes.ModifyTime, "MM/dd/yyyy HH:mm:ss"));

							if (remoteFile == null || remoteFile.Length == 0 ||
									SftpServer.rn.r(fileName, remoteFile, ignoreMaskCase))
								AddDirectoryEntry(entry);
						}
					} else if (SshSessionBase.ReadMessageType(response) == 101) {
						done = true;
					}
				} while (!done);
			}
			finally {
				CloseRemoteDirectory();
			}

			RaiseEndTransfer(1, "", remotePath);
		}

		/// <summary>
		/// Opens the remote file for the current action and wraps the handle in a FileTransfer. For
		/// action 3, and for action 5 when the file exists, attributes are fetched first. The open
		/// flags depend on currentAction, NegotiatedVersion, overwrite, the offset and
		/// transferMode; from version 5 an extra access value precedes them. An empty attribute
		/// block ends the request.
		/// </summary>
		private FileTransfer OpenRemoteFile(string file, long offset) {
			if (file.Length == 0) {
				string message = "You must set RemoteFile before attempting a download or upload.";
				throw new ConnectionException(1107, message);
			}
			string path = file;
			if (!path.StartsWith(GetPathSeparator())) {
				path = CombinePath(remotePath, file);
			}
			EntryAttributes attributes = null;
			// Both helpers get the unjoined name and join relative names to remotePath themselves.
			if (currentAction == 3 || (currentAction == 5 && CheckRemoteFileExists(file))) {
				attributes = RequestFileAttributes(file);
			}
			SftpPacket request = CreatePacket(3);
			request.C(path, B());
			int flags = 0;
			// For action 4, a zero offset adds 8 plus 16 or 32 (by overwrite) to the flags up to
			// version 4. From version 5 a non-zero offset adds 4 to the access value instead.
			switch (currentAction) {
			case 3:
				if (NegotiatedVersion >= 5) {
					request.oh(129);
				}
				flags = NegotiatedVersion > 4 ? 2 : 1;
				break;
			case 12:
				if (NegotiatedVersion >= 5) {
					request.oh(258);
				}
				flags = NegotiatedVersion > 4 ? 2 : 1;
				break;
			case 4:
				if (NegotiatedVersion >= 5) {
					int access = 258;
					if (offset > 0L) {
						access |= 4;
					}
					request.oh(access);
				}
				if (NegotiatedVersion <= 4) {
					flags = 2;
					if (offset == 0L) {
						flags |= 8;
						if (overwrite) {
							flags |= 16;
						} else {
							flags |= 32;
						}
					}
				} else {
					flags = overwrite ? 1 : 0;
				}
				break;
			case 5:
				if (NegotiatedVersion >= 5) {
					request.oh(262);
				}
				flags = NegotiatedVersion > 4 ? 11 : 14;
				break;
			}
			// Text mode adds one more bit: 64 at version 4 and 32 from version 5. Below version 4
			// nothing is added.
			if (transferMode == 1 && NegotiatedVersion >= 4) {
				if (NegotiatedVersion == 4) {
					flags |= 64;
				} else {
					flags |= 32;
				}
			}
			request.oh(flags);
			EntryAttributes requestAttributes = new EntryAttributes();
			requestAttributes.SetVersion(1);
			requestAttributes.SetFlags(0);
			requestAttributes.Write(request, NegotiatedVersion);
			SftpPacket response = SendAndReceive(request, 102, 0, "Open remote file");
			FileTransfer transfer = new FileTransfer(file, response.j());
			// The offset marks where the first read or write happens: the remote size for an
			// existing file under action 5, otherwise the offset passed in.
			if (currentAction == 5 && attributes != null) {
				transfer.SetOffset(attributes.Size);
			} else {
				transfer.SetOffset(offset);
			}
			// The remote size becomes GetPosition, the total used for percentages. The modify,
			// access and create times come back through GetBytesTransferred, GetLength and
			// GetTotalBytes for SetLocalFileTimes.
			if (attributes != null) {
				transfer.SetPosition(attributes.Size);
				transfer.SetBytesTransferred(attributes.ModifyTime);
				transfer.SetLength(attributes.AccessTime);
				transfer.SetTotalBytes(attributes.CreateTime);
			}
			return transfer;
		}

		private void CloseRemoteHandle(byte[] handle) {
			CloseHandle(handle);
		}

		/// <summary>
		/// Used by the non-pipelined loops. While at least one pair is queued and fewer than
		/// simultaneousTransferLimit transfers are active, it removes a pair and opens both sides.
		/// Action 3 opens the remote file first and then the local target. Other actions open the
		/// local file first and close it again if the remote open fails. A failed pair raises an
		/// error event and the loop continues; only a lost connection throws.
		/// </summary>
		private void DequeueTransfers(ConnectionIdQueue transfers) {
			lock (hm) {
				while (transferQueue.k() >= 2 && transfers.k() < simultaneousTransferLimit) {
					if (!IsConnected()) {
						throw new ConnectionException(32000, "Connection closed unexpectedly.");
					}
					string remoteName = (string) transferQueue.C(0);
					string localName = (string) transferQueue.C(1);
					// Both removals are at index 0: the first removes the remote name, after which
					// the local name has moved to index 0.
					transferQueue.M(0);
					transferQueue.M(0);
					try {
						FileTransfer transfer = null;
						if (currentAction == 3) {
							transfer = OpenRemoteFile(remoteName, 0L);
							transfer.Open(localName, overwrite);
							RaiseStartTransfer(1, transfer.GetLocalFile(), transfer.GetName());
						} else {
							long[] length = new long[1];
							DataSource stream = null;
							try {
								stream = FileTransfer.OpenForUpload(localName, length, 0L);
								transfer = OpenRemoteFile(remoteName, 0L);
								transfer.AttachUploadStream(localName, stream, true);
								transfer.SetPosition(length[0]);
								RaiseStartTransfer(0, transfer.GetLocalFile(), transfer.GetName());
							} catch (ConnectionException) {
								if (stream != null) {
									try {
										stream.L();
									} catch (System.IO.IOException) {
									}
								}
								throw;
							}
						}
						if (transfer != null) {
							transfers.Add((object) transfer);
						}
					} catch (ConnectionException ex) {
						RaiseError(ex.k(), ex.F(), localName, remoteName);
					}
				}
			}
		}

		/// <summary>
		/// Sends READLINK (type 19) and returns the first name of the reply. Status 5 passes
		/// ReceivePacket and becomes error 1106 here, while other non-zero statuses throw 1103
		/// there. Versions below 3 are refused.
		/// </summary>
		private string ReadLink(string path) {
			if (NegotiatedVersion < 3) throw new ConnectionException(1103, "Not supported for SFTP version " + NegotiatedVersion);
			SftpPacket request = CreatePacket(19);
			request.C(path, B());
			SftpPacket response = SendAndReceive(request, 104, 5, "Read link.");
			if (lastStatusCode == 5) {
				string message = "Cannot resolve symbol link \"" + path + "\": link target does not exist.";
				throw new ConnectionException(1106, message);
			}
			// In an SFTP NAME reply the name count comes first; it is read and discarded because
			// only the first name is returned.
			response.V();
			path = response.ow(B());
			return path;
		}

		/// <summary>
		/// Pipelined read of remote files into local targets. With an empty queue, one transfer is
		/// built from remoteFile, localFile or outputStream, and startByte, and its errors are
		/// rethrown; queued transfers report errors as events instead. Each pass starts new
		/// transfers up to the limit, then for each transfer sends the request its b() value calls
		/// for, calls ML(), and handles one arrived reply. Finished transfers are removed after
		/// each pass, and streams still open are closed in finally.
		/// </summary>
		private void ReceiveFilesPipelined() {
			ConnectionIdQueue transfers = new ConnectionIdQueue();
			bool single = false;
			FileTransfer transfer;
			SftpPacket request;
			SftpPacket response;
			string path;
			lock (hm) {
				if (transferQueue.k() <= 0) {
					single = true;
					// The handle is null for now; the b() == 4 branch fills it from the OPEN
					// reply.
					transfer = new FileTransfer(remoteFile, null);
					transfer.SetOffset(startByte);
					transfer.SetLocalFile(localFile);
					transfer.SetName(remoteFile);
					// The numbers passed to x(...) in the loop follow the requests sent: 2 after
					// STAT, 4 after OPEN, 7 after CLOSE, and 10 at the end. The branches test b()
					// against the same numbers, so starting at x(0) makes STAT the first request.
					transfer.Queue.r(maxOutstandingPackets);
					transfer.Queue.x(0);
					try {
						if (outputStream != null) {
							transfer.AttachStream(outputStream, closeAfterTransfer);
						} else {
							transfer.Open(localFile, overwrite);
						}
					} catch (ConnectionException) {
						try {
							transfer.CloseStreams();
						} catch (ConnectionException) {
						}
						throw;
					}
					transfers.Add((object) transfer);
					RaiseStartTransfer(1, transfer.GetLocalFile(), transfer.GetName());
					// Cleared so that a later action does not start at this offset.
					startByte = 0L;
				}
			}
			if (!IsConnected()) {
				throw new ConnectionException(32000, "Connection closed unexpectedly.");
			}
			lock (hm) {
				try {
					while (transferQueue.k() > 0 || transfers.k() > 0) {
						if (transferQueue.k() > 0) {
							// With an abort pending, queued pairs are abandoned as soon as no
							// transfer is active.
							if (abortRequested && transfers.k() == 0) break;
							while (!abortRequested && transferQueue.k() >= 2 && transfers.k() < simultaneousTransferLimit) {
								if (!IsConnected()) {
									throw new ConnectionException(32000, "Connection closed unexpectedly.");
								}
								string remoteName = (string) transferQueue.C(0);
								string localName = (string) transferQueue.C(1);
								transferQueue.M(0);
								transferQueue.M(0);
								try {
									transfer = new FileTransfer(remoteName, null);
									transfer.SetLocalFile(localName);
									transfer.SetName(remoteName);
									transfer.Queue.r(maxOutstandingPackets);
									transfer.Queue.x(0);
									transfer.Open(localName, overwrite);
									RaiseStartTransfer(1, transfer.GetLocalFile(), transfer.GetName());
									transfers.Add((object) transfer);
								} catch (ConnectionException ex) {
									RaiseError(ex.k(), ex.F(), localName, remoteName);
								}
							}
						}

						for (int index = 0; index < transfers.k(); index++) {
							if (!IsConnected()) {
								throw new ConnectionException(32000, "Connection closed unexpectedly.");
							}
							transfer = (FileTransfer) transfers.C(index);
							// An idle transfer gets x(1), and the cleanup pass after this loop
							// removes transfers whose b() is 1 or 10.
							if (transfer.IsIdle()) {
								transfer.Queue.x(1);
							} else {
								// On abort, transfers at b() 4 or 5 move to 6 so that their handle
								// is closed. Those at 3 or below move to 10 and end without a
								// CLOSE.
								if (abortRequested && !transfer.Queue.k()) {
									if (transfer.Queue.b() > 3 && transfer.Queue.b() < 6) {
										transfer.Queue.x(6);
									} else if (transfer.Queue.b() <= 3) {
										transfer.Queue.x(10);
									}
								}

								// Sends STAT for the remote name, joined to remotePath unless
								// absolute. The id goes to e(requestId), and the reply is handled
								// by the b() == 2 branch below.
								if (transfer.Queue.b() == 0 && !transfer.Queue.k()) {
									if (transfer.GetName().Length == 0) {
										throw new ConnectionException(1107, "You must set RemoteFile before attempting a download or upload.");
									}
									path = transfer.GetName();
									if (!path.StartsWith(GetPathSeparator())) {
										path = CombinePath(remotePath, transfer.GetName());
									}
									request = CreatePacket(17);
									request.C(path, B());
									if (NegotiatedVersion >= 4) {
										request.oh(65535);
									}
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(2);
								} else if (transfer.Queue.b() == 3 && !transfer.Queue.k()) {
									path = transfer.GetName();
									if (!path.StartsWith(GetPathSeparator())) {
										path = CombinePath(remotePath, transfer.GetName());
									}
									// The same OPEN that OpenRemoteFile builds for action 3, sent
									// without waiting for the reply.
									request = CreatePacket(3);
									request.C(path, B());
									int flags = 0;
									if (NegotiatedVersion >= 5) {
										request.oh(129);
									}
									flags = NegotiatedVersion > 4 ? 2 : 1;
									if (transferMode == 1 && NegotiatedVersion >= 4) {
										if (NegotiatedVersion == 4) {
											flags |= 64;
										} else {
											flags |= 32;
										}
									}
									request.oh(flags);
									EntryAttributes requestAttributes = new EntryAttributes();
									requestAttributes.SetVersion(1);
									requestAttributes.SetFlags(0);
									requestAttributes.Write(request, NegotiatedVersion);
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(4);
								} else if (transfer.Queue.b() == 5 && !transfer.Queue.k()) {
									// Each READ asks for maxFileData bytes at GetOffset() plus
									// Queue.H() times maxFileData, so READs sent before earlier
									// replies arrive cover the following blocks. With offset 0,
									// H() returning 2 and maxFileData 32768, the request is for
									// offset 65536.
									request = CreatePacket(5);
									request.oX(transfer.GetData());
									request.ov(transfer.GetOffset() + transfer.Queue.H() * maxFileData);
									request.oh(maxFileData);
									SendPacket(request);
									transfer.Queue.e(requestId);
								} else if (transfer.Queue.b() == 6 && !transfer.Queue.k()) {
									request = CreatePacket(4);
									request.oX(transfer.GetData());
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(7);
								}

								// ML() is called once per transfer per pass, between sending and
								// checking for a reply.
								ML();
								ConnectionException error = null;
								try {
									if (receivedPackets.k() > 0) {
										// A reply is matched to the transfer whose G() is lowest
										// among those with H() above 0. The search starts at
										// requestId, and the chosen transfer replaces the loop's
										// current one for the rest of this step, including the
										// finish handling below.
										int lowestId = requestId;
										for (int candidateIndex = 0; candidateIndex < transfers.k(); candidateIndex++) {
											FileTransfer candidate = (FileTransfer) transfers.C(candidateIndex);
											if (candidate.Queue.H() > 0 && candidate.Queue.G() < lowestId) {
												transfer = candidate;
												lowestId = candidate.Queue.G();
											}
										}

										// The STAT result is kept on Queue.I; H(lowestId) and then
										// x(3) move the transfer on to OPEN.
										if (transfer.Queue.b() == 2) {
											response = ReceivePacket(105, 0, lowestId, "Get file properties");
											transfer.Queue.I = new EntryAttributes(response, NegotiatedVersion);
											transfer.Queue.H(lowestId);
											transfer.Queue.x(3);
										} else if (transfer.Queue.b() == 4) {
											// The handle in the reply becomes the transfer's data,
											// and size and times from the STAT reply are copied as
											// OpenRemoteFile does.
											response = ReceivePacket(102, 0, lowestId, "Open remote file");
											transfer.SetData(response.j());
											if (transfer.Queue.I != null) {
												transfer.SetPosition(transfer.Queue.I.Size);
												transfer.SetBytesTransferred(transfer.Queue.I.ModifyTime);
												transfer.SetLength(transfer.Queue.I.AccessTime);
												transfer.SetTotalBytes(transfer.Queue.I.CreateTime);
											}
											transfer.Queue.H(lowestId);
											transfer.Queue.x(5);
										} else if (transfer.Queue.b() == 5) {
											// Status 1 is allowed, so a READ past the end returns
											// STATUS instead of throwing; that moves the transfer
											// to 6 to close its handle.
											response = ReceivePacket(103, 1, lowestId, "Remote remote file");
											transfer.Queue.H(lowestId);
											if (SshSessionBase.ReadMessageType(response) == 103) {
												byte[] data = response.j();
												transfer.SetOffset(transfer.GetOffset() + data.Length);
												DataSource output = transfer.GetStream();
												if (output != null) {
													// In text mode with differing EOL sequences, each
													// serverEol found in this block is written as
													// localEol.
													if (transferMode == 1 && NeedsEolTranslation()) {
														WriteTranslated(output, data, serverEol, localEol);
													} else {
														output.oK(data);
													}
												}
												int percent;
												// GetPosition holds the remote size from STAT, and 0
												// gives -1, meaning unknown. For 16384 of 65536
												// bytes the result is 25.
												if (transfer.GetPosition() == 0L) {
													percent = -1;
												} else {
													percent = (int) ((double) transfer.GetOffset() / (double) transfer.GetPosition() * 100d);
												}
												// An event handler sets cancel[0] to stop; the
												// transfer then moves to 6, which closes its handle.
												bool[] cancel = new bool[1];
												RaiseTransfer(1, transfer.GetLocalFile(), transfer.GetName(), transfer.GetOffset(), percent, data, cancel);
												if (cancel[0]) {
													transfer.Queue.x(6);
												}
											} else if (SshSessionBase.ReadMessageType(response) == 101) {
												if (lastStatusCode == 1) {
													transfer.Queue.x(6);
												}
											}
										} else if (transfer.Queue.b() == 7) {
											// Expecting type 103 lets DATA replies to READs still
											// in flight be read and dropped here. The transfer
											// reaches 10 only after a STATUS when H() is 0.
											response = ReceivePacket(103, 1, lowestId, "Close file handle");
											transfer.Queue.H(lowestId);
											if (SshSessionBase.ReadMessageType(response) == 101 && transfer.Queue.H() == 0) {
												transfer.Queue.x(10);
											}
										}
									}
								} catch (ConnectionException ex) {
									error = ex;
								} catch (System.IO.IOException ex) {
									// A local write failure becomes error 304 and is handled like
									// a protocol error.
									error = new ConnectionException(304, "Cannot write LocalFile: " + ConnectionException.Y(ex));
								}

								bool finished = false;
								// A finished or failed transfer has its streams closed. On error
								// 1103, a failing server status, LocalFile.r() is also called on
								// the local file.
								if (transfer.Queue.b() == 10 || error != null) {
									transfer.CloseStreams();
									if (error != null && error.k() == 1103) {
										LocalFile file = new LocalFile(transfer.GetLocalFile());
										file.r();
									}
									finished = true;
								}
								if (error != null) {
									// Only the lone transfer built from the single-file fields
									// rethrows. Queued ones report through RaiseError and the loop
									// continues.
									if (single) {
										throw error;
									}
									RaiseError(error.k(), error.F(), transfer.GetLocalFile(), transfer.GetName());
								} else if (finished) {
									RaiseEndTransfer(1, transfer.GetLocalFile(), transfer.GetName());
									// Remote times are copied to the local file only after a
									// successful finish.
									if (preserveFileTime) {
										SetLocalFileTimes(transfer.GetLocalFile(), transfer.GetBytesTransferred(), transfer.GetLength(), transfer.GetTotalBytes());
									}
								}
							}
						}

						// Removes transfers that are idle or at 1 or 10. The index is advanced
						// only when nothing was removed, so the element that moves into a freed
						// slot is not skipped.
						int position = 0;
						while (position < transfers.k()) {
							transfer = (FileTransfer) transfers.C(position);
							if (transfer.IsIdle() || transfer.Queue.b() == 10 || transfer.Queue.b() == 1) {
								transfers.M(position);
							} else {
								position++;
							}
						}
					}
				} finally {
					// When checkInterrupt is on, a pending abort raises error 301 at this point.
					CheckInterrupt();
					for (int index = 0; index < transfers.k(); index++) {
						transfer = (FileTransfer) transfers.C(index);
						if (!transfer.IsIdle()) {
							transfer.CloseStreams();
						}
					}
				}
			}
		}

		/// <summary>
		/// Non-pipelined read: each active transfer gets one READ at a time at its current offset
		/// through SendAndReceive. The single-file case opens through OpenRemoteFile and rethrows
		/// its errors; otherwise pairs come from DequeueTransfers before the first pass and after
		/// each pass, following ProcessTimeout(0). A transfer completes on status 1 or when a
		/// handler cancels it, and its streams and remote handle are then closed.
		/// </summary>
		private void ReceiveFiles() {
			ConnectionIdQueue transfers = new ConnectionIdQueue();
			bool single = false;
			bool initial = false;
			FileTransfer transfer;
			lock (hm) {
				if (transferQueue.k() > 0) {
					DequeueTransfers(transfers);
				} else {
					initial = true;
					single = true;
					transfer = OpenRemoteFile(remoteFile, startByte);
					try {
						if (outputStream != null) {
							transfer.AttachStream(outputStream, closeAfterTransfer);
						} else {
							transfer.Open(localFile, overwrite);
						}
					} catch (ConnectionException) {
						// If the local side cannot be opened, the remote handle is closed before
						// rethrowing.
						try {
							transfer.CloseStreams();
							CloseRemoteHandle(transfer.GetData());
						} catch (ConnectionException) {
						}
						throw;
					}
					transfers.Add((object) transfer);
					RaiseStartTransfer(1, transfer.GetLocalFile(), transfer.GetName());
					startByte = 0L;
				}
			}
			if (!IsConnected()) {
				throw new ConnectionException(32000, "Connection closed unexpectedly.");
			}
			lock (hm) {
				try {
					while (true) {
						bool anyFinished = false;
						for (int index = 0; index < transfers.k(); index++) {
							if (!IsConnected()) {
								throw new ConnectionException(32000, "Connection closed unexpectedly.");
							}
							CheckInterrupt();
							L();
							transfer = (FileTransfer) transfers.C(index);
							if (transfer.IsIdle()) {
								anyFinished = true;
							} else {
								ConnectionException error = null;
								bool complete = false;
								try {
									SftpPacket request = CreatePacket(5);
									request.oX(transfer.GetData());
									request.ov(transfer.GetOffset());
									request.oh(maxFileData);
									SftpPacket response = SendAndReceive(request, 103, 1, "Remote remote file");
									if (SshSessionBase.ReadMessageType(response) == 103) {
										byte[] data = response.j();
										transfer.SetOffset(transfer.GetOffset() + data.Length);
										DataSource output = transfer.GetStream();
										if (output != null) {
											if (transferMode == 1 && NeedsEolTranslation()) {
												WriteTranslated(output, data, serverEol, localEol);
											} else {
												output.oK(data);
											}
										}
										int percent;
										if (transfer.GetPosition() == 0L) {
											percent = -1;
										} else {
											percent = (int) ((double) transfer.GetOffset() / (double) transfer.GetPosition() * 100d);
										}
										bool[] cancel = new bool[1];
										RaiseTransfer(1, transfer.GetLocalFile(), transfer.GetName(), transfer.GetOffset(), percent, data, cancel);
										complete = cancel[0];
									} else if (SshSessionBase.ReadMessageType(response) == 101) {
										complete = lastStatusCode == 1;
									}
								} catch (ConnectionException ex) {
									error = ex;
								} catch (System.IO.IOException ex) {
									error = new ConnectionException(304, "Cannot write LocalFile: " + ConnectionException.Y(ex));
								}

								if (complete || error != null) {
									anyFinished = true;
									transfer.CloseStreams();
									// Error 201 skips closing the remote handle; every other
									// outcome closes it.
									if (!(error != null && error.k() == 201)) {
										try {
											CloseRemoteHandle(transfer.GetData());
										} catch (ConnectionException closeError) {
											if (error == null) {
												error = closeError;
											} else {
												RaiseError(closeError.k(), "Failed to close remote file: " + closeError.F(), transfer.GetLocalFile(), transfer.GetName());
											}
										}
									}
								}
								if (error != null) {
									if (single) {
										throw error;
									}
									RaiseError(error.k(), error.F(), transfer.GetLocalFile(), transfer.GetName());
								} else if (complete) {
									RaiseEndTransfer(1, transfer.GetLocalFile(), transfer.GetName());
									if (preserveFileTime) {
										SetLocalFileTimes(transfer.GetLocalFile(), transfer.GetBytesTransferred(), transfer.GetLength(), transfer.GetTotalBytes());
									}
								}
							}
						}

						int position = 0;
						while (anyFinished && position < transfers.k()) {
							transfer = (FileTransfer) transfers.C(position);
							if (transfer.IsIdle()) {
								transfers.M(position);
							} else {
								position++;
							}
						}
						// initial is set only in the single-file case, which never takes pairs
						// from the queue.
						if (!initial) {
							ProcessTimeout(0);
							DequeueTransfers(transfers);
						}
						if (transfers.k() <= 0) break;
						// Once more than one transfer is active, single stays false for the rest
						// of the call.
						single = single && transfers.k() <= 1;
					}
				} finally {
					for (int index = 0; index < transfers.k(); index++) {
						transfer = (FileTransfer) transfers.C(index);
						if (!transfer.IsIdle()) {
							transfer.CloseStreams();
						}
					}
				}
			}
		}

		/// <summary>
		/// Pipelined write of local data to remote files for actions 4 and 5, with the same loop
		/// shape as ReceiveFilesPipelined. Action 4 starts at x(3), so OPEN comes first; action 5
		/// starts at x(0), so STAT first supplies the size to continue from. WRITE requests are
		/// sent while k() is false for the transfer. After CLOSE, preserveFileTime adds a set-times
		/// request (8, then 9) before 10.
		/// </summary>
		private void SendFilesPipelined() {
			ConnectionIdQueue transfers = new ConnectionIdQueue();
			bool single = false;
			bool initial = false;
			FileTransfer transfer;
			long[] length;
			DataSource stream;
			SftpPacket request;
			SftpPacket response;
			string path;
			lock (hm) {
				ResetTimeoutState();
				if (transferQueue.k() <= 0) {
					single = true;
					initial = true;
					length = new long[1];
					stream = null;
					try {
						// A stream set through SetDownloadStream takes precedence. Otherwise
						// localFile is opened at startByte, and length[0] receives the size used
						// as the progress total.
						if (inputStream == null) {
							stream = FileTransfer.OpenForUpload(localFile, length, startByte);
						}
					} catch (ConnectionException) {
						if (stream != null) {
							try {
								stream.L();
							} catch (System.IO.IOException) {
							}
						}
						throw;
					}
					transfer = new FileTransfer(remoteFile, null);
					transfer.SetOffset(startByte);
					transfer.SetLocalFile(localFile);
					transfer.SetName(remoteFile);
					transfer.Queue.r(maxOutstandingPackets);
					// x(3) for action 4 leads to the OPEN branch first and skips STAT; x(0) for
					// action 5 sends STAT first.
					if (currentAction == 4) {
						transfer.Queue.x(3);
					} else if (currentAction == 5) {
						transfer.Queue.x(0);
					}
					try {
						if (inputStream != null) {
							transfer.AttachUploadStream("", inputStream, closeAfterTransfer);
						} else {
							transfer.AttachUploadStream(localFile, stream, true);
							transfer.SetPosition(length[0]);
						}
					} catch (ConnectionException) {
						try {
							transfer.CloseStreams();
							CloseRemoteHandle(transfer.GetData());
						} catch (ConnectionException) {
						}
						throw;
					}
					transfers.Add((object) transfer);
					RaiseStartTransfer(0, transfer.GetLocalFile(), transfer.GetName());
				}
			}
			if (!IsConnected()) {
				throw new ConnectionException(32000, "Connection closed unexpectedly.");
			}
			// One read buffer serves all transfers. sent holds a copy of the last block written
			// and is passed to the progress event.
			byte[] buffer = new byte[maxFileData];
			byte[] sent = null;
			ConnectionException error = null;
			lock (hm) {
				try {
					while (transferQueue.k() > 0 || transfers.k() > 0) {
						if (transferQueue.k() > 0) {
							if (abortRequested && transfers.k() == 0) break;
							while (!abortRequested && transferQueue.k() >= 2 && transfers.k() < simultaneousTransferLimit) {
								if (!IsConnected()) {
									throw new ConnectionException(32000, "Connection closed unexpectedly.");
								}
								string remoteName = (string) transferQueue.C(0);
								string localName = (string) transferQueue.C(1);
								transferQueue.M(0);
								transferQueue.M(0);
								try {
									transfer = new FileTransfer(remoteName, null);
									transfer.SetLocalFile(localName);
									transfer.SetName(remoteName);
									transfer.Queue.r(maxOutstandingPackets);
									if (currentAction == 4) {
										transfer.Queue.x(3);
									} else if (currentAction == 5) {
										transfer.Queue.x(0);
									}
									length = new long[1];
									stream = null;
									try {
										stream = FileTransfer.OpenForUpload(localName, length, 0L);
										transfer.AttachUploadStream(localName, stream, true);
										transfer.SetPosition(length[0]);
										RaiseStartTransfer(0, transfer.GetLocalFile(), transfer.GetName());
									} catch (ConnectionException) {
										if (stream != null) {
											try {
												stream.L();
											} catch (System.IO.IOException) {
											}
										}
										throw;
									}
									transfers.Add((object) transfer);
								} catch (ConnectionException ex) {
									RaiseError(ex.k(), ex.F(), localName, remoteName);
								}
							}
						}

						// Each pass sends at most one request per transfer and then handles at
						// most one arrived reply.
						for (int index = 0; index < transfers.k(); index++) {
							if (!IsConnected()) {
								throw new ConnectionException(32000, "Connection closed unexpectedly.");
							}
							transfer = (FileTransfer) transfers.C(index);
							if (transfer.IsIdle()) {
								transfer.Queue.x(1);
							} else {
								error = null;
								if (abortRequested && !transfer.Queue.k()) {
									if (transfer.Queue.b() > 3 && transfer.Queue.b() < 6) {
										transfer.Queue.x(6);
									} else if (transfer.Queue.b() <= 3) {
										transfer.Queue.x(10);
									}
								}

								if (transfer.Queue.b() == 0 && !transfer.Queue.k()) {
									if (transfer.GetName().Length == 0) {
										throw new ConnectionException(1107, "You must set RemoteFile before attempting a download or upload.");
									}
									path = transfer.GetName();
									if (!path.StartsWith(GetPathSeparator())) {
										path = CombinePath(remotePath, transfer.GetName());
									}
									request = CreatePacket(17);
									request.C(path, B());
									if (NegotiatedVersion >= 4) {
										request.oh(65535);
									}
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(2);
								} else if (transfer.Queue.b() == 3 && !transfer.Queue.k()) {
									if (transfer.GetName().Length == 0) {
										throw new ConnectionException(1107, "You must set RemoteFile before attempting a download or upload.");
									}
									path = transfer.GetName();
									if (!path.StartsWith(GetPathSeparator())) {
										path = CombinePath(remotePath, transfer.GetName());
									}
									// Builds the same flags OpenRemoteFile uses for actions 4 and
									// 5, with startByte as the offset.
									request = CreatePacket(3);
									request.C(path, B());
									int flags = 0;
									if (currentAction == 4) {
										if (NegotiatedVersion >= 5) {
											int access = 258;
											if (startByte > 0L) {
												access |= 4;
											}
											request.oh(access);
										}
										if (NegotiatedVersion <= 4) {
											flags = 2;
											if (startByte == 0L) {
												flags |= 8;
												if (overwrite) {
													flags |= 16;
												} else {
													flags |= 32;
												}
											}
										} else {
											flags = overwrite ? 1 : 0;
										}
									} else if (currentAction == 5) {
										if (NegotiatedVersion >= 5) {
											request.oh(262);
										}
										flags = NegotiatedVersion > 4 ? 11 : 14;
									}
									if (transferMode == 1 && NegotiatedVersion >= 4) {
										if (NegotiatedVersion == 4) {
											flags |= 64;
										} else {
											flags |= 32;
										}
									}
									request.oh(flags);
									EntryAttributes requestAttributes = new EntryAttributes();
									requestAttributes.SetVersion(1);
									requestAttributes.SetFlags(0);
									requestAttributes.Write(request, NegotiatedVersion);
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(4);
								} else if (transfer.Queue.b() == 5 && !transfer.Queue.k()) {
									// For real-time uploads the transfer gets a time limit from
									// realTimeUploadAgeLimit. While the read returns nothing and
									// O(...) is still positive, continue skips this transfer for
									// the pass, including the ML() wait and reply handling below,
									// so later data from the stream can still be sent.
									if (realTimeUpload && transfer.GetSettings() == null) {
										transfer.SetSettings(new DateFormatter().H(realTimeUploadAgeLimit));
									}
									try {
										int count = transfer.GetUploadStream().q(buffer, 0, buffer.Length);
										if (count <= 0) {
											if (realTimeUpload && transfer.GetSettings().O(DateFormatter.F()) > 0) {
												continue;
											}
											// At end of input the handle is closed only once H()
											// reports 0, so no WRITE reply is lost.
											if (transfer.Queue.H() == 0) {
												transfer.Queue.x(6);
											}
										} else {
											request = CreatePacket(6);
											request.oX(transfer.GetData());
											request.ov(transfer.GetOffset());
											// In text mode the block is translated before sending,
											// and GetPosition grows by the size change so the
											// percentage still ends near 100. For example, 1000
											// bytes with 50 one-byte line ends widened to two
											// bytes send 1050 bytes and raise the total by 50.
											if (transferMode == 1 && NeedsEolTranslation()) {
												int original = count;
												sent = TranslateLineEndings(buffer, localEol, serverEol, count);
												count = sent.Length;
												request.N(sent, 0, count);
												if (!realTimeUpload) {
													transfer.SetPosition(transfer.GetPosition() + (count - original));
												}
											} else {
												request.N(buffer, 0, count);
												sent = new byte[count];
												ArrayCopier.F(buffer, 0, sent, 0, count);
											}
											SendPacket(request);
											transfer.Queue.e(requestId);
											// The offset advances by the bytes actually sent,
											// after translation, so the next WRITE lands right
											// after this one.
											transfer.SetOffset(transfer.GetOffset() + count);
											transfer.SetStartByte(transfer.GetStartByte() + count);
										}
									} catch (ConnectionException ex) {
										error = ex;
									} catch (System.IO.IOException ex) {
										error = new ConnectionException(305, "Cannot read LocalFile: " + ConnectionException.Y(ex));
									}
								} else if (transfer.Queue.b() == 6 && !transfer.Queue.k()) {
									request = CreatePacket(4);
									request.oX(transfer.GetData());
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(7);
								} else if (transfer.Queue.b() == 8 && !transfer.Queue.k()) {
									request = CreateSetTimesPacket(transfer);
									SendPacket(request);
									transfer.Queue.e(requestId);
									transfer.Queue.x(9);
								}

								ML();
								try {
									if (receivedPackets.k() > 0) {
										int lowestId = requestId;
										for (int candidateIndex = 0; candidateIndex < transfers.k(); candidateIndex++) {
											FileTransfer candidate = (FileTransfer) transfers.C(candidateIndex);
											if (candidate.Queue.H() > 0 && candidate.Queue.G() < lowestId) {
												transfer = candidate;
												lowestId = candidate.Queue.G();
											}
										}

										if (transfer.Queue.b() == 2) {
											// A failed STAT, such as for a file that does not
											// exist yet, is ignored. The transfer still moves to
											// OPEN, with Queue.I left unset.
											try {
												response = ReceivePacket(105, 0, lowestId, "Get file properties");
												transfer.Queue.I = new EntryAttributes(response, NegotiatedVersion);
											} catch (ConnectionException) {
											}
											transfer.Queue.H(lowestId);
											transfer.Queue.x(3);
										} else if (transfer.Queue.b() == 4) {
											response = null;
											// For the single-file transfer an OPEN failure
											// propagates. For queued ones the local stream is
											// closed, the transfer is set to 10, an error event
											// fires, and continue moves to the next transfer.
											if (initial) {
												response = ReceivePacket(102, 0, lowestId, "Open remote file");
											} else {
												try {
													response = ReceivePacket(102, 0, lowestId, "Open remote file");
												} catch (ConnectionException openError) {
													if (transfer.GetUploadStream() != null) {
														try {
															transfer.GetUploadStream().L();
														} catch (System.IO.IOException) {
														}
													}
													transfer.Queue.H(lowestId);
													transfer.Queue.x(10);
													RaiseError(openError.k(), openError.F(), transfer.GetLocalFile(), transfer.GetName());
													continue;
												}
											}
											if (error == null) {
												transfer.SetData(response.j());
												// Action 5 starts writing at the remote size; action
												// 4 keeps the offset set when the transfer was
												// built.
												if (currentAction == 5 && transfer.Queue.I != null) {
													transfer.SetOffset(transfer.Queue.I.Size);
												}
												if (transfer.Queue.I != null) {
													// When STAT succeeded, the remote size replaces the
													// total used for percentages.
													transfer.SetPosition(transfer.Queue.I.Size);
												}
												transfer.Queue.x(5);
											}
											// startByte is used by the first OPEN reply only.
											startByte = 0L;
											transfer.Queue.H(lowestId);
										} else if (transfer.Queue.b() == 5) {
											// Each WRITE must be answered with STATUS 0. The
											// percentage is bytes sent over the total, or -1 for
											// real-time uploads.
											response = ReceivePacket(101, 0, lowestId, "Write remote file");
											transfer.Queue.H(lowestId);
											int percent;
											if (transfer.GetPosition() == 0L || realTimeUpload) {
												percent = -1;
											} else {
												percent = (int) ((double) transfer.GetStartByte() / (double) transfer.GetPosition() * 100d);
											}
											bool[] cancel = new bool[1];
											RaiseTransfer(0, transfer.GetLocalFile(), transfer.GetName(), transfer.GetStartByte(), percent, sent, cancel);
											if (cancel[0]) {
												transfer.Queue.x(6);
											}
											if (realTimeUpload) {
												transfer.SetSettings(new DateFormatter().H(realTimeUploadAgeLimit));
											}
										} else if (transfer.Queue.b() == 7) {
											// Expecting type 103 with status 1 allowed still lets
											// a STATUS 0 reply to the CLOSE through. With
											// preserveFileTime and no abort, set-times follows.
											response = ReceivePacket(103, 1, lowestId, "Close file handle");
											transfer.Queue.H(lowestId);
											if (SshSessionBase.ReadMessageType(response) == 101 && transfer.Queue.H() == 0) {
												if (preserveFileTime && !abortRequested) {
													transfer.Queue.x(8);
												} else {
													transfer.Queue.x(10);
												}
											}
										} else if (transfer.Queue.b() == 9) {
											// Only a STATUS 0 reply passes here; the transfer
											// finishes once H() reaches 0.
											response = ReceivePacket(17, 0, lowestId, "Set file properties");
											transfer.Queue.H(lowestId);
											if (SshSessionBase.ReadMessageType(response) == 101 && transfer.Queue.H() == 0) {
												transfer.Queue.x(10);
											}
										}
									}
								} catch (ConnectionException ex) {
									error = ex;
								}

								bool finished = false;
								if (transfer.Queue.b() == 10 || error != null) {
									transfer.CloseStreams();
									finished = true;
								}
								if (error != null) {
									if (single) {
										throw error;
									}
									RaiseError(error.k(), error.F(), transfer.GetLocalFile(), transfer.GetName());
								} else if (finished) {
									RaiseEndTransfer(1, transfer.GetLocalFile(), transfer.GetName());
								}
							}
						}

						int position = 0;
						while (position < transfers.k()) {
							transfer = (FileTransfer) transfers.C(position);
							if (transfer.IsIdle() || transfer.Queue.b() == 10 || transfer.Queue.b() == 1) {
								transfers.M(position);
							} else {
								position++;
							}
						}
					}
				} finally {
					CheckInterrupt();
					for (int index = 0; index < transfers.k(); index++) {
						transfer = (FileTransfer) transfers.C(index);
						if (!transfer.IsIdle()) {
							transfer.CloseStreams();
						}
					}
				}
			}
		}

		/// <summary>
		/// Non-pipelined write. In the single-file case the local and remote files are opened, and
		/// WRITEs go out without waiting: their ids sit in pending, which is checked whenever
		/// replies are waiting and drained fully when the file ends. Queued transfers from
		/// DequeueTransfers use SendAndReceive for every WRITE instead. After a successful end,
		/// preserveFileTime copies local times to the remote file; a failure there is reported only
		/// as a notice.
		/// </summary>
		private void SendFiles() {
			ConnectionIdQueue transfers = new ConnectionIdQueue();
			bool single = false;
			ConnectionIdQueue pending = null;
			FileTransfer transfer;
			lock (hm) {
				ResetTimeoutState();
				if (transferQueue.k() > 0) {
					DequeueTransfers(transfers);
				} else {
					pending = new ConnectionIdQueue();
					single = true;
					long[] length = new long[1];
					DataSource stream = null;
					try {
						if (inputStream == null) {
							stream = FileTransfer.OpenForUpload(localFile, length, startByte);
						}
					} catch (ConnectionException) {
						if (stream != null) {
							try {
								stream.L();
							} catch (System.IO.IOException) {
							}
						}
						throw;
					}
					transfer = null;
					try {
						transfer = OpenRemoteFile(remoteFile, startByte);
					} catch (ConnectionException) {
						if (stream != null) {
							try {
								stream.L();
							} catch (System.IO.IOException) {
							}
						}
						// If the remote open fails, a stream from SetDownloadStream is closed as
						// well when closeAfterTransfer is set.
						if (inputStream != null && closeAfterTransfer) {
							try {
								inputStream.L();
							} catch (System.IO.IOException) {
							}
						}
						throw;
					}
					try {
						if (inputStream != null) {
							transfer.AttachUploadStream("", inputStream, closeAfterTransfer);
						} else {
							transfer.AttachUploadStream(localFile, stream, true);
							transfer.SetPosition(length[0]);
						}
					} catch (ConnectionException) {
						try {
							transfer.CloseStreams();
							CloseRemoteHandle(transfer.GetData());
						} catch (ConnectionException) {
						}
						throw;
					}
					transfers.Add((object) transfer);
					RaiseStartTransfer(0, transfer.GetLocalFile(), transfer.GetName());
					startByte = 0L;
				}
			}
			if (!IsConnected()) {
				throw new ConnectionException(32000, "Connection closed unexpectedly.");
			}
			lock (hm) {
				try {
					byte[] buffer = new byte[maxFileData];
					while (true) {
						bool anyFinished = false;
						for (int index = 0; index < transfers.k(); index++) {
							if (!IsConnected()) {
								throw new ConnectionException(32000, "Connection closed unexpectedly.");
							}
							CheckInterrupt();
							L();
							transfer = (FileTransfer) transfers.C(index);
							if (transfer.IsIdle()) {
								anyFinished = true;
							} else {
								if (realTimeUpload && transfer.GetSettings() == null) {
									transfer.SetSettings(new DateFormatter().H(realTimeUploadAgeLimit));
								}
								ConnectionException error = null;
								bool complete = false;
								byte[] sent = null;
								try {
									int count = transfer.GetUploadStream().q(buffer, 0, buffer.Length);
									if (count <= 0) {
										if (realTimeUpload && transfer.GetSettings().O(DateFormatter.F()) > 0) {
											continue;
										}
										complete = true;
									}
									if (!complete) {
										SftpPacket request = CreatePacket(6);
										request.oX(transfer.GetData());
										request.ov(transfer.GetOffset());
										if (transferMode == 1 && NeedsEolTranslation()) {
											int original = count;
											sent = TranslateLineEndings(buffer, localEol, serverEol, count);
											count = sent.Length;
											request.N(sent, 0, count);
											if (!realTimeUpload) transfer.SetPosition(transfer.GetPosition() + (count - original));
										} else {
											request.N(buffer, 0, count);
											sent = new byte[count];
											ArrayCopier.F(buffer, 0, sent, 0, count);
										}
										lastStatusCode = 0;
										// WRITE ids are added to pending, and ProcessTimeout(0) is
										// called once more than 200 are waiting. Replies that have
										// already arrived are checked against pending in order,
										// and only the first failure is kept in error.
										if (pending != null) {
											SendPacket(request);
											pending.r((object) requestId);
											if (pending.k() > 200) ProcessTimeout(0);
											while (receivedPackets.k() > 0) {
												try {
													try {
														ReceivePacket(101, 0, (int) pending.x(0), "Write remote file");
													} catch (ConnectionException writeError) {
														if (error == null) {
															error = writeError;
														}
													}
												} finally {
													// The id is removed in finally, so a failed reply
													// does not leave pending stuck at that id.
													pending.M(0);
												}
											}
										} else {
											SendAndReceive(request, 101, 0, "Write remote file");
										}
										transfer.SetOffset(transfer.GetOffset() + count);
										transfer.SetStartByte(transfer.GetStartByte() + count);
										int percent = !(transfer.GetPosition() == 0L || realTimeUpload) ? (int) ((double) transfer.GetStartByte() / (double) transfer.GetPosition() * 100d) : -1;
										bool[] cancel = new bool[1];
										RaiseTransfer(0, transfer.GetLocalFile(), transfer.GetName(), transfer.GetStartByte(), percent, sent, cancel);
										complete = cancel[0];
										if (realTimeUpload) {
											transfer.SetSettings(new DateFormatter().H(realTimeUploadAgeLimit));
										}
									}
								} catch (ConnectionException ex) {
									error = ex;
								} catch (System.IO.IOException ex) {
									error = new ConnectionException(305, "Cannot read LocalFile: " + ConnectionException.Y(ex));
								}

								if (complete || error != null) {
									anyFinished = true;
									transfer.CloseStreams();
									try {
										// Every outstanding WRITE reply is read before CLOSE is
										// sent. Otherwise the CLOSE wait would find a WRITE reply
										// first and throw 1105 on the id mismatch. Setting pending
										// to null then lets the outer loop dequeue further pairs.
										while (pending != null && pending.k() > 0) {
											try {
												try {
													ReceivePacket(101, 0, (int) pending.x(0), "Write remote file");
												} catch (ConnectionException writeError) {
													if (error == null) {
														error = writeError;
													}
												}
											} finally {
												pending.M(0);
											}
										}
										pending = null;
										CloseRemoteHandle(transfer.GetData());
									} catch (ConnectionException closeError) {
										error = closeError;
									}
								}
								if (error != null) {
									if (single) {
										throw error;
									}
									RaiseError(error.k(), error.F(), transfer.GetLocalFile(), transfer.GetName());
								} else if (complete) {
									// A set-times failure becomes notice 1100 and does not block
									// the end event.
									if (preserveFileTime) {
										try {
											SftpPacket request = CreateSetTimesPacket(transfer);
											SendAndReceive(request, 101, 0, "Set file properties");
										} catch (System.Exception ex) {
											OnNotice(1100, "Failed to set remote file times. (" + ConnectionException.Y(ex) + ")");
										}
									}
									RaiseEndTransfer(1, transfer.GetLocalFile(), transfer.GetName());
								}
							}
						}

						int position = 0;
						while (anyFinished && position < transfers.k()) {
							transfer = (FileTransfer) transfers.C(position);
							if (transfer.IsIdle()) {
								transfers.M(position);
							} else {
								position++;
							}
						}
						if (pending == null) {
							ProcessTimeout(0);
							DequeueTransfers(transfers);
						}
						if (transfers.k() <= 0) break;
						single = single && !(transfers.k() > 1);
					}
				} finally {
					for (int index = 0; index < transfers.k(); index++) {
						transfer = (FileTransfer) transfers.C(index);
						if (!transfer.IsIdle()) {
							transfer.CloseStreams();
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a request that copies the local file's modify, access and create times to the
		/// remote file. From version 4 it uses FSETSTAT by handle; otherwise SETSTAT by the name
		/// joined to remotePath. The attribute flags are 56. Any exception becomes notice 1100, and
		/// the request built so far is returned, which is null when the failure came before
		/// CreatePacket.
		/// </summary>
		private SftpPacket CreateSetTimesPacket(FileTransfer transfer) {
			SftpPacket request = null;
			try {
				string path;
				if (NegotiatedVersion >= 4) {
					request = CreatePacket(10);
					request.oX(transfer.GetData());
				} else {
					path = CombinePath(remotePath, transfer.GetName());
					request = CreatePacket(9);
					request.C(path, B());
				}
				EntryAttributes attributes = new EntryAttributes();
				LocalFile file = new LocalFile(transfer.GetLocalFile());
				attributes.SetFlags(56);
				attributes.SetModifyTime(file.b());
				attributes.SetAccessTime(file.O());
				attributes.SetCreateTime(file.t());
				attributes.Write(request, NegotiatedVersion);
			} catch (System.Exception ex) {
				OnNotice(1100, "Failed to set remote file times. (" + ConnectionException.Y(ex) + ")");
			}
			return request;
		}

		/// <summary>
		/// With checkInterrupt on, calls CollectionHelper.p(hm, 0) under the lock and throws 301 if
		/// an abort was requested. With it off, aborts take effect only where abortRequested is
		/// tested directly.
		/// </summary>
		private void CheckInterrupt() {
			if (checkInterrupt) {
				lock (hm) {
					CollectionHelper.p(hm, 0);
					if (abortRequested) {
						throw new ConnectionException(301, "Interrupted.");
					}
				}
			}
		}

		/// <summary>
		/// Sends REALPATH (type 16) and returns the first name in the reply, with
		/// AlgorithmDefaults.anw appended when missing so later CombinePath calls add no separator.
		/// Status 2 is let through and becomes error 1106. A realPathControlFlag of 2 or 3 is
		/// appended as a byte; the default 1 adds nothing.
		/// </summary>
		private string CanonicalizePath(string path) {
			SftpPacket request = CreatePacket(16);
			request.C(path, B());
			if (realPathControlFlag == 2 || realPathControlFlag == 3) {
				request.og((byte) realPathControlFlag);
			}
			SftpPacket response = SendAndReceive(request, 104, 2, "Canonicalize path");
			if (lastStatusCode == 2) {
				string message = "Cannot resolve path \"" + path + "\": path does not exist.";
				throw new ConnectionException(1106, message);
			}

			response.V();
			path = response.ow(B());
			if (!path.EndsWith(AlgorithmDefaults.anw))
				path += AlgorithmDefaults.anw;

			return path;
		}

		public bool RemoteFileExists() {
			return CheckRemoteFileExists(remoteFile);
		}

		/// <summary>
		/// Returns false when disconnected. Otherwise it sends STAT with status 2 allowed, so a
		/// missing file yields false instead of an exception. An ATTRS reply, or STATUS 0, yields
		/// true; any other failing status throws from ReceivePacket.
		/// </summary>
		public bool CheckRemoteFileExists(string path) {
			if (!IsConnected()) return false;
			if (!path.StartsWith(GetPathSeparator())) {
				path = CombinePath(remotePath, path);
			}

			SftpPacket request = CreatePacket(17);
			request.C(path, B());
			if (NegotiatedVersion >= 4) {
				request.oh(0);
			}
			SftpPacket response = SendAndReceive(request, 105, 2, "Get file properties");
			if (SshSessionBase.ReadMessageType(response) == 101) {
				return lastStatusCode != 2;
			}

			return SshSessionBase.ReadMessageType(response) == 105;
		}

		/// <summary>
		/// Runs action 13 only when no attributes are cached; SetRemoteFile clears the cache.
		/// </summary>
		public EntryAttributes GetFileAttributes() {
			if (fileAttributes == null) {
				StartAction(13);
			}
			return fileAttributes;
		}

		public void SetFileAttributes(EntryAttributes attributes) {
			fileAttributes = attributes;
		}

		/// <summary>
		/// Adds the seconds to the fixed base time given to the constructor. FileTimeFormat takes
		/// priority, then the format argument. Without either, "MMM dd  yyyy" is used when time.Y()
		/// is below now.Y(), and "MMM dd HH:mm" otherwise.
		/// </summary>
		private string FormatFileTime(long seconds, string format) {
			DateFormatter now = new DateFormatter();
			DateFormatter time = new DateFormatter("19700101000000+00:00").a(seconds);
			if (fileTimeFormat.Length > 0) {
				return time.x(fileTimeFormat);
			} else if (format != null && format.Length > 0) {
				return time.x(format);
			} else if (time.Y() < now.Y()) {
				return time.x("MMM dd  yyyy");
			} else {
				return time.x("MMM dd HH:mm");
			}
		}

		/// <summary>
		/// Scans the data byte by byte. Where the whole from sequence matches, to is written and
		/// the scan jumps past the match; otherwise one byte is copied. With from "\n" and to
		/// "\r\n", "a\nb" is written as "a\r\nb". Callers check NeedsEolTranslation first, which
		/// guarantees a non-empty from so that the scan always advances.
		/// </summary>
		private static void WriteTranslated(DataSource output, byte[] data, byte[] from, byte[] to) {
			int count = 0;
			while (count < data.Length) {
				bool match = true;
				if (count + from.Length > data.Length) {
					match = false;
				} else {
					for (int j = 0; j < from.Length; j++) {
						match = (data[count + j] == from[j]);
						if (!match) break;
					}
				}
				if (match) {
					output.oK(to);
					count += from.Length;
				} else {
					output.g(data, count, 1);
					count++;
				}
			}
		}

		/// <summary>
		/// The same scan as WriteTranslated, limited to the first length bytes and collected into a
		/// ReceiveBuffer2. amountDiff tracks the size change, and the result is length + amountDiff
		/// long. For 10 bytes with two "\n" widened to "\r\n", amountDiff is 2 and 12 bytes are
		/// returned.
		/// </summary>
		private static byte[] TranslateLineEndings(byte[] data, byte[] from, byte[] to, int length) {
			ReceiveBuffer2 output = new ReceiveBuffer2();
			int count = 0;
			int amountDiff = 0;
			while (count < length) {
				bool match = true;
				if (count + from.Length > length) {
					match = false;
				} else {
					for (int j = 0; j < from.Length; j++) {
						match = (data[count + j] == from[j]);
						if (!match) break;
					}
				}
				if (match) {
					for (int i = 0; i < to.Length; i++) {
						output.O(to[i]);
					}
					amountDiff += to.Length - from.Length;
					count += from.Length;
				} else {
					output.O(data[count]);
					count++;
				}
			}
			byte[] result = new byte[length + amountDiff];
			ArrayCopier.F(output.f(), 0, result, 0, result.Length);
			return result;
		}

		/// <summary>
		/// True only when both sequences are non-empty and differ. On version 4 and above, the
		/// server's "newline" extension may set serverEol during the handshake.
		/// </summary>
		private bool NeedsEolTranslation() {
			string local = GetLocalEol();
			string server = GetServerEol();

			return local != null && local.Length > 0 && server != null && server.Length > 0 && !local.Equals(server);
		}

		/// <summary>
		/// Applies each time only when it is positive, so a zero leaves that local time unchanged.
		/// Each failure becomes notice 1100 and does not stop the remaining times.
		/// </summary>
		private void SetLocalFileTimes(string path, long modifiedTime, long accessTime, long creationTime) {
			LocalFile file = new LocalFile(path);

			if (modifiedTime > 0L) {
				try {
					file.t(modifiedTime);
				} catch (System.Exception) {
					OnNotice(1100, "Failed to set last modified time. (file: " + path + ")");
				}
			}
			if (accessTime > 0L) {
				try {
					file.x(accessTime);
				} catch (System.Exception) {
					OnNotice(1100, "Failed to set last accessed time. (file: " + path + ")");
				}
			}
			if (creationTime > 0L) {
				try {
					file.F(creationTime);
				} catch (System.Exception) {
					OnNotice(1100, "Failed to set creation time. (file: " + path + ")");
				}
			}
		}

		public override void RaiseCloseEvent(int code, string description) {
			if (events != null) {
				events.FireConnected(code, description);
			}
		}

		/// <summary>
		/// Rebuilds SFTP packets from channel data whose chunks may split or join packets at any
		/// byte. State 0 collects the 4-byte length into lengthBuffer across calls. State 1 copies
		/// body bytes into recordBuffer until recordLength is reached, then queues the packet,
		/// returns to state 0 and calls CollectionHelper.G(hm). A negative length throws 1105. For
		/// example, 6 bytes arriving with lengthOffset 2 finish the length with 2 bytes and start
		/// the body with 4.
		/// </summary>
		protected internal override void SendChannelRequest(RemoteEntry source, SftpPacket data) {
			int remaining = data.V();
			int size = 0;
			while (remaining > 0) {
				if (recordState == 0) {
					// read the length of the next response packet
					size = System.Math.Min(remaining, 4 - lengthOffset);
					data.x(lengthBuffer, lengthOffset, size);
					lengthOffset += size;
					remaining -= size;
					if (lengthOffset < 4) continue;
					recordLength = BufferHelper.H(lengthBuffer, 0);
					if (recordLength < 0) {
						throw new ConnectionException(1105, "Received invalid packet length from server (" + recordLength + ").");
					}
					recordOffset = 0;
					recordState = 1;
					continue;
				}
				// continue the read at the end of the previous segment
				size = System.Math.Min(remaining, recordLength - recordOffset);
				// The buffer grows to double its size or to what is needed, whichever is larger,
				// but never beyond recordLength. With 33024 bytes, 33000 filled and 100 more
				// arriving for a 100000-byte packet, it becomes min(100000, 66048) = 66048. The
				// bytes already received are copied across.
				if (recordOffset + size > recordBuffer.Length) {
					// grow the buffer with the data actually received, up to the announced length
					long grown = System.Math.Max(2L * recordBuffer.Length, (long) recordOffset + size);
					byte[] larger = new byte[(int) System.Math.Min((long) recordLength, grown)];
					ArrayCopier.F(recordBuffer, 0, larger, 0, recordOffset);
					recordBuffer = larger;
				}
				data.x(recordBuffer, recordOffset, size);
				recordOffset += size;
				remaining -= size;
				if (recordOffset == recordLength) {
					SftpPacket packet = new SftpPacket(recordBuffer, 0, recordLength);
					packet.Y();
					receivedPackets.r(packet);
					lengthOffset = 0;
					recordState = 0;
					// Called after each queued packet, as after the other state changes that
					// threads wait on with ML().
					CollectionHelper.G(hm);
				}
			}
		}

		public override void NotifyConnectionStatus(string connectionEvent, int statusCode, string description, string detail) {
			if (events != null) {
				events.FireConnectionStatus(connectionEvent, statusCode, description);
			}
		}

		/// <summary>
		/// After the base handling, closing the SFTP channel also ends the connection through
		/// ConnectCore(false, false).
		/// </summary>
		protected internal override void NotifyChannelClosed(RemoteEntry closedChannel) {
			base.NotifyChannelClosed(closedChannel);
			ConnectCore(false, false);
		}

		/// <summary>
		/// Each ignoreEntries item is lowered before comparing, but entry.g is not, so "Thumbs.db"
		/// in the list matches only an entry whose g is "thumbs.db". Entries that are kept are
		/// stored and passed to FireDirList.
		/// </summary>
		public void AddDirectoryEntry(DirectoryEntry entry) {
			for (int index = 0; index < ignoreEntries.Length; index++) {
				if (entry.g.Equals(ignoreEntries[index].ToLower())) {
					return;
				}
			}
			directoryEntries.r(entry);
			if (events != null) {
				events.FireDirList(entry.R, entry.g, entry.m, entry.ut, entry.uv);
			}
		}

		public override void RaiseDisconnectEvent(int code, string description) {
			if (events != null) {
				events.FireDisconnected(code, description);
			}
		}

		public void RaiseEndTransfer(int direction, string localName, string remoteName) {
			if (events != null) {
				events.FireEndTransfer(direction, localName, remoteName);
			}
		}

		/// <summary>
		/// Notices are raised as error events with empty local and remote names.
		/// </summary>
		public override void OnNotice(int errorCode, string description) {
			RaiseError(errorCode, description, "", "");
		}

		public void RaiseError(int errorCode, string description, string localName, string remoteName) {
			if (events != null) {
				events.FireError(errorCode, description, localName, remoteName);
			}
		}

		public void RaiseStartTransfer(int direction, string localName, string remoteName) {
			if (events != null) {
				events.FireStartTransfer(direction, localName, remoteName);
			}
		}

		public void RaiseTransfer(int direction, string localName, string remoteName, long bytesTransferred, int percentDone, byte[] text, bool[] cancel) {
			if (events != null) {
				events.FireTransfer(direction, localName, remoteName, bytesTransferred, percentDone, text, cancel);
			}
		}

		#endregion

		/// <summary>
		/// Texts for status codes 0 to 8 by index, used by ReceivePacket when the negotiated
		/// version is below 3.
		/// </summary>
		private static string[] statusMessages = new string[] { "OK", "end of file reached", "no such file", "permission denied", "general failure", "bad message", "no connection", "connection lost", "unsupported" };
	}
}

/*
 * Runs one remote command over an SSH "exec" session channel and passes its output on.
 * SshChannelBase keeps the per-command state: the line ending, terminal modes, the stdin, stdout
 * and stderr streams, the exit code and signal, and an optional Encryptor. It also handles data
 * arriving on the channel, extended stderr data, exit requests and the channel closing. SshCommand
 * runs the command while holding a lock on hm and forwards the events to an aC sink when one is
 * set. WaitForExit loops on ML until NotifyChannelClosed sets commandExited. PsObjectData and
 * PsProperty hold a named, typed object and its properties, stored by property name.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace SftpServer {
	internal sealed class PsObjectData {
		public string GetName() {
			return name;
		}
		public void SetName(string value) {
			name = value;
		}

		/// <summary>
		/// This parameterless GetType hides Object.GetType, so code holding a PsObjectData
		/// reference gets the stored type string rather than the runtime Type.
		/// </summary>
		public string GetType() {
			return type;
		}

		public void SetType(string value) {
			type = value;
		}

		/// <summary>
		/// The property is stored under its current name, so SetName must be called on it before it
		/// is added.
		/// </summary>
		public void AddProperty(PsProperty property) {
			CollectionHelper.d(properties, property.GetName(), property);
		}
		public PsProperty GetProperty(string propertyName) {
			return (PsProperty) CollectionHelper.k(properties, propertyName);
		}
		/// <summary>
		/// Returns the live Hashtable, not a copy, so a caller that changes it changes this object.
		/// </summary>
		public Hashtable GetProperties() {
			return properties;
		}

		/// <summary>
		/// Name and type start as empty strings, so the getters return "" rather than null until
		/// they are set.
		/// </summary>
		private string name = "";
		private string type = "";
		private Hashtable properties = new Hashtable();
	}


	/// <summary>
	/// isNull is kept apart from the value string; SetRootDirectory in the shell session returns ""
	/// for a property flagged null, whatever its value.
	/// </summary>
	internal sealed class PsProperty {
		public string GetName() {
			return name;
		}
		public void SetName(string value) {
			name = value;
		}

		public string GetType() {
			return type;
		}
		public void SetType(string value) {
			type = value;
		}

		public string GetValue() {
			return propertyValue;
		}

		public void SetValue(string value) {
			propertyValue = value;
		}

		public bool IsNull() {
			return isNull;
		}

		public void SetIsNull(bool value) {
			isNull = value;
		}

		/// <summary>
		/// Copies the four fields one by one; the result is typed Object, so callers must cast it
		/// back to PsProperty.
		/// </summary>
		public Object Clone() {
			PsProperty copy = new PsProperty();
			copy.SetName(GetName());
			copy.SetType(GetType());
			copy.SetValue(GetValue());
			copy.SetIsNull(IsNull());
			return copy;
		}


		private string name;
		private string type;
		private string propertyValue;
		private bool isNull;
	}
	
	internal sealed class SshCommand : SshChannelBase {
		/// <summary>
		/// Set only when the owner or sink is an aC; every Raise and On method below checks it for
		/// null, so events are dropped when there is no sink.
		/// </summary>
		private aC events = null;

		public SshCommand(Object owner, Object context) : base(owner, context){
			if (owner is aC) {
				events = (aC) owner;
			}
			e(true);
			((ConnectionContext)this).r(true);
		}

		public override void SetEventSink(Object sink) {
			if (sink is aC) {
				events = (aC) sink;
			} 
			base.SetEventSink(sink);
		}

		public override void ClearEventSink() {
			events = null;
			base.ClearEventSink();
		}

		/// <summary>
		/// CommandHasExited returns commandExited as "True" or "False". CloseStdIn waits for the
		/// command to exit and closes the socket in finally, even if the wait throws, and then
		/// returns "".
		/// </summary>
		protected internal override string GetSetting(SettingReader setting) {
			 if (setting.I("CommandHasExited")) {
				return "" + (commandExited);
			} else if (setting.I("CloseStdIn")) {
				try {
					WaitForExit();
				} finally {
					((ProxyTcpClient)this).CloseSocket();
				}
			} else {
				return base.GetSetting(setting);
			}
				return "";
		}

		
		/// <summary>
		/// With hm locked, this clears the previous run through GetBacklog and appends the line
		/// ending. It then opens a session channel, requests "exec" with the command, pushes any
		/// queued stdin through GetDescription, and waits for exit when kw &gt; 0. A null or empty
		/// command does nothing.
		/// </summary>
		public override void OnStdoutText(string command) {
			// concurrency boundary;
			lock (hm) {

				// Captured before connecting, so the finally block calls SetConnected(false) only
				// for a connection this call set up.
				bool connectedHere = !IsConnected() && kw > 0;
				if (!(command == null || command.Length <= 0)) {
					try {
						GetBacklog();
						// With line ending "\n", the command "ls" becomes "ls\n" and "ls\n" is
						// left as it is. With an empty line ending, EndsWith("") is true, so
						// nothing is appended.
						if (!command.EndsWith(GetPassword())) {
							command += GetPassword();
						} 
						outputText = command;
						if (!IsConnected()) {
							SetConnected(true);
						} 
						while (!IsConnected()) {
							ML();
						} 
						if (kw == 0) {
							((ProxyTcpClient)this).CloseSocket();
						} 
						channel = GL("session");
						RequestService(channel, "exec", outputText);
						GetDescription();
						channel.Z();
						// When kw is 0 the method returns without waiting for the command to exit.
						if (kw > 0) {
							WaitForExit();
						} 
					} catch (Exception ex) {
						// Every failure is rethrown as code 1033 with an "Error executing command"
						// prefix. A ConnectionException with code 301 keeps its own message
						// without the prefix.
						string message = "Error executing command: " + ConnectionException.Y(ex);
						if (ex is ConnectionException && ((ConnectionException) ex).k() == 301) {
							message = ConnectionException.Y(ex);
						}
						((BindPolicy)this).r(new ConnectionException(ex, 1033, message));
					} finally {
						if (connectedHere) {
							SetConnected(false);
						} 
						if (kw > 0) {
							((ProxyTcpClient)this).CloseSocket();
						}
						L();
					} 
				} 
			}
		}

		/// <summary>
		/// Loops on ML and checks commandExited after each pass. If the connection drops first, the
		/// channel is cleared and code 1001 is thrown. After exit, errors from channel.O() go to
		/// OnNotice rather than being thrown, and channel is always cleared. The lock on hm is
		/// re-entrant, so calling this from OnStdoutText, which already holds hm, does not block.
		/// </summary>
		private void WaitForExit() {
			// concurrency boundary;
			lock (hm) {

				while (!commandExited) {
					ML();
					if (commandExited) break;
					if (!IsConnected()) {
						channel = null;
						string message = "Command execution failed: server disconnected before the process exited.";
						throw new ConnectionException(1001, message);
					} 
				} 
				try {
					if (channel != null) {
						channel.O();
					} 
				} catch (ConnectionException ex) {
					OnNotice(ex.k(), ex.F());
				} finally {
					channel = null;
				} 
			}
		}

		/// <summary>
		/// Forwards the close notification to FireConnected on the sink.
		/// </summary>
		public override void RaiseCloseEvent(int statusCode, string description) {
			if (events != null) {
				events.FireConnected(statusCode, description);
			} 
		}

		public override void RaiseDisconnectEvent(int statusCode, string description) {
			if (events != null) {
				events.FireDisconnected(statusCode, description);
			} 
		}

		public override void OnNotice(int errorCode, string description) {
			if (events != null) {
				events.FireError(errorCode, description);
			} 
		}

		/// <summary>
		/// Stderr and stdout bytes reach the sink after the optional Encryptor step in
		/// SshChannelBase.
		/// </summary>
		public override void OnStderrData(byte[] data) {
			if (events != null) {
				events.FireStderr(data);
			} 
		}

		public override void OnStdoutData(byte[] data) {
			if (events != null) {
				events.FireStdout(data);
			} 
		}
		
	}

	internal abstract class SshChannelBase : SecureShellClient {
		public SshChannelBase(Object owner, Object context) : base(owner, context){
			Initialize();
		}

		public abstract void OnStdoutText(string command);
		public abstract void OnStderrData(byte[] data);
		public abstract void OnStdoutData(byte[] data);

		/// <summary>
		/// Extended data type 1 is the stderr data type of the SSH connection protocol; any other
		/// type is reported as an error.
		/// </summary>
		private const int ExtendedDataStderr = 1;

		/// <summary>
		/// Restores every per-command field to its default and closes and drops each stream.
		/// IOException from a close is swallowed so the reset still finishes. Called from the
		/// constructor and from ResetState.
		/// </summary>
		private void Initialize() {
			lineEnding = "\n";
			outputText = "";
			channel = null;
			terminalModes = new Byte[1];
			exitCode = 0;
			exitSignal = "";
			commandExited = false;
			terminalWidth = 80;
			terminalHeight = 24;
			usePixelSize = false;
			encryptor = null;
			if (stdinStream != null) {
				try {
					stdinStream.L();
				} catch (System.IO.IOException ex) {}
				stdinStream = null;
			}
			if (stdoutStream != null) {
				try {
					stdoutStream.L();
				} catch (System.IO.IOException ex) {}
				stdoutStream = null;
			}
			if (stderrStream != null) {
				try {
					stderrStream.L();
				} catch (System.IO.IOException ex) {}
				stderrStream = null;
			}
		}

		protected internal string lineEnding = "\n";
		protected internal string outputText = "";
		protected internal RemoteEntry channel = null;
		protected internal byte[] terminalModes = new Byte[1];
		protected internal int exitCode = 0;
		protected internal string exitSignal = "";
		protected internal bool commandExited = false;
		protected internal DataSource stdinStream = null;
		protected internal DataSource stdoutStream = null;
		protected internal DataSource stderrStream = null;
		protected internal int terminalWidth = 80;
		protected internal int terminalHeight = 24;
		protected internal bool usePixelSize = false;
		protected internal Encryptor encryptor = null;

		/// <summary>
		/// Returns the last command sent, including the line ending appended by OnStdoutText.
		/// </summary>
		public string ListenLoop() {
			return outputText;
		}

		public void AuthenticateUser(string command) {
			OnStdoutText(command);
		}

		/// <summary>
		/// True exactly when an Encryptor is set through SetEncryption.
		/// </summary>
		public bool GetUsername() {
			return !(encryptor == null);
		}

		/// <summary>
		/// Each enable creates a new Encryptor, so any state held by a previous one is discarded.
		/// </summary>
		public void SetEncryption(bool enabled) {
			if (enabled) encryptor = new Encryptor();else encryptor = null;
		}

		public string GetPassword() {
			return lineEnding;
		}

		/// <summary>
		/// Null is stored as "", so OnStdoutText never calls EndsWith with null.
		/// </summary>
		public void OnSshStatus(string value) {
			lineEnding = (value == null) ? "" : value;
		}

		/// <summary>
		/// Reads terminalModes until packet.Y() returns 0. Each step adds "opcode=value", built
		/// from packet.V(), with commas between pairs.
		/// </summary>
		public string Stop() {
			SftpPacket packet = new SftpPacket(terminalModes);
			byte opcode = 0;
			TextBuilder builder = new TextBuilder();
			while ((opcode = packet.Y()) != 0) {
				if (builder.k() > 0) {
					builder.f(",");
				} 
				builder.f(opcode + "=" + packet.V());
			} 
			return builder.l();
		}

		/// <summary>
		/// Parses comma-separated "opcode=value" entries and stops at the first opcode 0. A
		/// trailing 0 is always written. For "5=10,0=0,6=1" only 5=10 is kept. A non-numeric
		/// opcode, or one above 255, makes byte.Parse throw.
		/// </summary>
		public void SetTerminalModes(string modes) {
			string[] entries = BufferHelper.V(modes, ",", true);
			SftpPacket packet = new SftpPacket();
			for (int i = 0; i < entries.Length; i++) {
				string[] pair = BufferHelper.V(entries[i], "=", true);
				byte opcode = byte.Parse(pair[0]);
				if (opcode == 0) {
					break;
				} 
				packet.og(opcode);
				packet.oh(int.Parse(pair[1]));
			} 
			packet.oq(0);
			terminalModes = packet.T();
		}
		public int GetPromptText() {
			return exitCode;
		}

		public string GetErrorMessage() {
			return exitSignal;
		}


		/// <summary>
		/// With an open channel the bytes are written at once. Otherwise they are queued as
		/// stdinStream for GetDescription to send after "exec", and a later call replaces the
		/// earlier queued data.
		/// </summary>
		public void SendInput(byte[] data) {
			if (channel != null) {
				channel.t(data, 0, data.Length);
			} else {
				stdinStream = new xt(data);
			} 
		}
		
		/// <summary>
		/// Copies stdin to the channel in chunks of 16384 bytes until q returns 0 or less, and
		/// needs channel to be set. An IOException becomes code 305.
		/// </summary>
		protected internal void GetDescription() {
			if (!(stdinStream == null)) {
				try {
					int count;
					byte[] buffer;
					buffer = new Byte[16384];
					while ((count = stdinStream.q(buffer, 0, buffer.Length)) > 0) channel.t(buffer, 0, count);
				} catch (System.IO.IOException ex) {
					string message = "Could not send std in to executing command: " + ConnectionException.Y(ex);
					throw new ConnectionException(ex, 305, message);
				} 
			} 
		}

		public override void ResetState() {
			Initialize();
			base.ResetState();
		}

		public void WriteBytes(byte[] data) {
			WriteChannelData(data, 0, data.Length);
		}

		public virtual void WriteChannelData(byte[] data, int offset, int length) {
			if (channel != null) {
				channel.t(data, offset, length);
			} 
		}
		
		
		public override void OnDisconnect() {
			WaitForCompletion();
		}

		
		/// <summary>
		/// For each setting name, the current value is returned when setting.I() is true; otherwise
		/// the new value is stored and "" is returned. EncodedTerminalModes stores raw bytes and
		/// skips the parsing done in SetTerminalModes.
		/// </summary>
		protected internal override string GetSetting(SettingReader setting) {
			if (setting.I("CommandEOL")) {
				if (setting.I()) {
					return GetPassword();
				} else {
					OnSshStatus(setting.C());
				}
			} else if (setting.I("TerminalModes")) {
				if (setting.I()) {
					return Stop();
				} else {
					SetTerminalModes(setting.C());
				}
			} else if (setting.I("EncodedTerminalModes")) {
				if (setting.I()) {
					return BufferHelper.Hb(terminalModes);
				} else {
					terminalModes = BufferHelper.HX(setting.C());
				}
			} else if (setting.I("TerminalWidth")) {
				if (setting.I()) {
					return "" + (terminalWidth);
				} else {
					terminalWidth = setting.H();
				}
			} else if (setting.I("TerminalHeight")) {
				if (setting.I()) {
					return "" + (terminalHeight);
				} else {
					terminalHeight = setting.H();
				}
			} else if (setting.I("TerminalUsePixel")) {
				if (setting.I()) {
					return "" + (usePixelSize);
				} else {
					usePixelSize = setting.w();
				}
			} else {
				return base.GetSetting(setting);
			}
			return "";
		}

		/// <summary>
		/// Clears commandExited before each run so WaitForExit cannot see the exit of the previous
		/// command.
		/// </summary>
		public void GetBacklog() {
			outputText = "";
			commandExited = false;
			ResetTimeoutState();
		}

		/// <summary>
		/// Acts only on the current channel. commandExited is set before CollectionHelper.G(hm) so
		/// the waiting loop finds the flag set when it next checks.
		/// </summary>
		protected internal override void NotifyChannelClosed(RemoteEntry entry) {
			if (entry == channel) {
				commandExited = true;
				CollectionHelper.G(hm);
				base.Stop();
			} 
		}

		/// <summary>
		/// Stdout bytes go to stdoutStream before the Encryptor step and to OnStdoutData after it.
		/// A failed write reports code 304 and drops the stream, so later data skips it.
		/// </summary>
		protected internal override void SendChannelRequest(RemoteEntry entry, SftpPacket packet) {
			if (entry == channel) {
				byte[] data = packet.j();
				if (stdoutStream != null) {
					try {
						stdoutStream.g(data, 0, data.Length);
					} catch (System.IO.IOException ex) {
						OnNotice(304, "Could not write to StdOutStream: " + ConnectionException.Y(ex));
						stdoutStream = null;
					} 
				} 
				if (encryptor != null) data = encryptor.D(data);
				OnStdoutData(data);
			} 
		}
		
		

		protected internal override void OnExtendedData(RemoteEntry entry, SftpPacket packet) {
			if (entry == channel) {
				int dataType = packet.V();
				if (dataType == ExtendedDataStderr) {
					byte[] data = packet.j();
					if (stderrStream != null) {
						try {
							stderrStream.g(data, 0, data.Length);
						} catch (System.IO.IOException ex) {
							OnNotice(304, "Could not write to StdErrStream: " + ConnectionException.Y(ex));
							stderrStream = null;
						} 
					} 
					if (encryptor != null) data = encryptor.D(data);
					OnStderrData(data);
				} else {
					OnNotice(304, "Unexpected channel extended data type: " + dataType + ".");
				} 
			} 
		}


 		protected internal override void HandleChannelRequest(RemoteEntry entry, string request, SftpPacket packet, bool[] handled) {
			if (entry == channel) {
				if (request.Equals("exit-status")) {
				exitCode = packet.V();
				} else if (request.Equals("exit-signal")) {
					packet.c();
					packet.Q();
					exitSignal = packet.ow("UTF-8");
					packet.c();
				} else if (this.dC() && request.Equals("keepalive@openssh.com")) {
					handled[0] = false;
					return;
				} 
			} 
			handled[0] = true;
		}


		protected internal static string NullTerminator = "\0";
		protected internal static byte[] NullTerminatorBytes = BufferHelper.HX(NullTerminator);
	}

}//end of namespace

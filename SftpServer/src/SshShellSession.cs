/*
 * Runs commands in a remote shell over one SSH session channel with a pseudo-terminal, and turns
 * the text the shell sends back into PsObjectData objects. RunCommand connects when needed, and
 * SendCommand sends the command ending in a NUL character, then loops on ML until commandFinished
 * is set. The flag is set by text ending in NUL, a closing psobjlist element, a transfer failure,
 * a disconnect interrupt, or the channel closing. Incoming text goes to a NetObjectReader.
 * DispatchPsObject and OnObjectEnd handle elements by name, building currentObject and adding
 * finished objects to outputObjects. Errors gathered in hj are thrown once the command's cleanup
 * is done.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace SftpServer{
internal sealed class SshShellSession : SecureShellClient, ISshEventSink {

  /// <summary>
  /// Stays null unless the owner or sink is an SshEvents, in which case every Fire call is skipped.
  /// </summary>
  private SshEvents events;
	public SshShellSession (Object owner, Object context) : base(owner, context) {
  	if (owner is SshEvents) {
  		events = (SshEvents) owner;
  	}
	Initialize();
  }

	/// <summary>
	/// Besides per-command state, this also resets encoding to ISO-8859-1 and clears
	/// oemSerialNumber, so ResetState discards values set through GetSetting. Download and upload
	/// streams are closed, and any IOException is ignored.
	/// </summary>
	private void Initialize() {
		shellChannel = null;
		pendingChannel = null;
		commandFinished = false;
		objectReader = null;
		outputObjects = new ConnectionIdQueue();
		outputIndex = 0;
		streamingMode = false;
		oemSerialNumber = "";
		encoding = "ISO-8859-1";
		auxText1 = "";
		auxText2 = "";
		auxText3 = "";
		auxCount = 0;
		awaitingStatus = false;
		streamMode = ModeIdle;
		statusValue1 = 0;
		statusValue2 = 0;
		statusValue3 = 0;
		auxFlag = false;
		currentObject = null;
		if (downloadStream != null) {
			try {
				downloadStream.L();
			} catch (System.IO.IOException ex) {
			}
			downloadStream = null;
		}
		if (uploadStream != null) {
			try {
				uploadStream.L();
			} catch (System.IO.IOException ex) {
			}
			uploadStream = null;
		}
		e(true);
	}

	public override void SetEventSink(Object sink) {
		if (sink is SshEvents) {
			events = (SshEvents) sink;
		} 
		base.SetEventSink(sink);
	}
	
	
	
	
	
	/// <summary>
	/// The mode values select how SendChannelRequest treats incoming data. The two Auth values are
	/// matched against the result of CloseSocket() in StartShell, and StatusFailure marks a failed
	/// transfer status.
	/// </summary>
	private const int ModeIdle = 1;
	private const int ModeUpload = 2;
	private const int ModeDownload = 3;
	private const int AuthMultifactor = 1;
	private const int AuthKeyboardInteractive = 4;
	private const int StatusFailure = 99;
	/// <summary>
	/// Appended to every command sent to the shell; a reply ending in the same character marks the
	/// command as finished.
	/// </summary>
	private const string EndOfCommand = "\0";

	private string shellChannel;
	private string pendingChannel;
	private bool commandFinished = false;
	private NetObjectReader objectReader = null;
	private ConnectionIdQueue outputObjects = new ConnectionIdQueue();
	private int outputIndex = 0;
	private bool streamingMode = false;
	private string oemSerialNumber = "";
	private string encoding = "ISO-8859-1";
	private string auxText1 = "";
	private string auxText2 = "";
	private string auxText3 = "";
	private long auxCount = 0;
	private bool awaitingStatus = false;
	private int streamMode = ModeIdle;
	private long statusValue1 = 0;
	private long statusValue2 = 0;
	private long statusValue3 = 0;
	private bool auxFlag = false;
	private PsObjectData currentObject;
	private DataSource downloadStream = null;
	private DataSource uploadStream = null;

	public string ListenLoop() {
		return encoding;
	}

	public void SetEncoding(string value) {
		encoding = value;
	}

	/// <summary>
	/// Returns the number of collected output objects.
	/// </summary>
	public int GetUsername() {
		return outputObjects.k();
	}

	/// <summary>
	/// Returns the object at outputIndex, or null when the index is past the end, as it is with no
	/// output.
	/// </summary>
	public PsObjectData GetPassword() {
		if (outputIndex < outputObjects.k()) return (PsObjectData) outputObjects.C(outputIndex); else return null;
	}

	public Hashtable Stop() {
		PsObjectData item = GetPassword();
		if (item == null) return null; else return item.GetProperties();
	}

	public string GetPromptText() {
		PsObjectData item = GetPassword();
		if (item == null) return ""; else return item.GetName();
	}

	public string GetErrorMessage() {
		PsObjectData item = GetPassword();
		if (item == null) return ""; else return item.GetType();
	}

	public int GetDescription() {
		return outputIndex;
	}

	/// <summary>
	/// The valid range is 0 to count - 1. With 3 objects, index 3 throws 1501, and with no objects
	/// every index throws.
	/// </summary>
	public void SetOutputIndex(int index) {
		if (!(index >= 0 & index < GetUsername())) {
		
			throw new ConnectionException(1501, "Invalid output item index");
		}
		outputIndex = index;

	}

	public override void ResetState() {
		Initialize();
		base.ResetState();
	}

	/// <summary>
	/// Sends an identification string that carries oemSerialNumber only when one is set.
	/// CloseSocket() values 4 and 1 are rejected with code 702. Otherwise it connects, opens a
	/// session channel, requests an 80x24 "psterm" terminal and starts "shell". If any of these
	/// fails, GetBacklog drops the channel names before the error is rethrown.
	/// </summary>
	public void StartShell(string host, int port) {		
		if (!(oemSerialNumber == null || oemSerialNumber.Length <= 0)) {
			GB("SSH-2.0-BribeNex! SSH sno=" + oemSerialNumber);
		} 
		switch (CloseSocket()) {
			case AuthKeyboardInteractive: throw new ConnectionException(702, "'Keyboard-Interactive' authentication not supported at this time.");
			case AuthMultifactor: throw new ConnectionException(702, "'Multifactor' authentication not supported at this time.");
			default:
			ConnectToHost(host, port);
			try {
				pendingChannel = null;
				shellChannel = ExecuteCommand("session");
				OpenTerminal(shellChannel, "psterm", 80, 24, false, "\0");
				StartService(shellChannel, "shell", "");
			} catch (ConnectionException ex) {
				GetBacklog();
				throw ex;
			}
			return;
		}
	}
	
	/// <summary>
	/// With a shell open, this writes the single byte 3 (ASCII Ctrl+C) and ignores any error. It
	/// then sets commandFinished so the wait in SendCommand ends. With no shell it falls back to
	/// WaitForCompletion.
	/// </summary>
	public override void OnDisconnect() {
		if (!(shellChannel == null || shellChannel.Length <= 0)) {
		
			byte[] interrupt = {(byte) 3};
			try {
				V(shellChannel, interrupt);
			} catch (Exception ex) {
			
			}
			commandFinished = true;
		} else {
			base.WaitForCompletion();
		}

		
	}

	/// <summary>
	/// Clearing both channel names means the next StartShell opens a fresh shell channel.
	/// </summary>
	public void GetBacklog() {
		base.Stop();
		pendingChannel = shellChannel = null;
		
	}

	public void GetProtocolVersion() {
		outputObjects.Clear();
		outputIndex = 0;

	}

	/// <summary>
	/// Throws 143 unless streamMode is ModeIdle, so only one command can run at a time.
	/// </summary>
	public void OnSshStatus(string command) {
		CheckIdle();
		RunCommand(command);
	}
	
	/// <summary>
	/// A connection opened here, using GetAuthPrompts() and GetTimeoutSeconds() as the host and
	/// port, is torn down in finally. hj is thrown only after that cleanup and the return to
	/// ModeIdle.
	/// </summary>
	private void RunCommand(string command)
	{
		bool connectedHere = false;
		if (!IsConnected())
		{
			StartShell(((SshSessionBase)this).GetAuthPrompts(), GetTimeoutSeconds());
			connectedHere = true;
		} 
		try
		{
			SetStreamMode(ModeIdle);
			hj = null;
			SendCommand(command);
		} 
		finally
		{
			objectReader = null;
			SetStreamMode(ModeIdle);
			if (connectedHere)
			{
				GetBacklog();
			} 
		} 
		if (hj != null)
		{
			throw hj;
		} 
	}

	/// <summary>
	/// Returns "" when there is no current object, no such property, or the property is flagged
	/// null.
	/// </summary>
	public string SetRootDirectory(string propertyName) {
		PsObjectData item = GetPassword();
		if (item == null) return "";
		PsProperty property = item.GetProperty(propertyName);
		if (property == null || property.IsNull()) return "";
		return property.GetValue();
	}

	/// <summary>
	/// Encoding is used both to encode commands and to decode replies. OEMSerialNumber takes effect
	/// at the next StartShell.
	/// </summary>
	protected internal override string GetSetting(SettingReader setting) {
		if (setting.I("StreamingMode")) {
			if (setting.I()) return "" + (streamingMode);
			streamingMode = setting.w();
		} else if (setting.I("Encoding")) {
			if (setting.I()) return ListenLoop();
			this.SetEncoding(setting.r());
		} else if (setting.I("OEMSerialNumber")) {
			if (setting.I()) return oemSerialNumber;
			oemSerialNumber = setting.r();
		} else {
			return base.GetSetting(setting);
		}

		return "";
	}

	
	/// <summary>
	/// Entering a transfer mode clears any earlier error held in hj.
	/// </summary>
	private void SetStreamMode(int mode) {
		streamMode = mode;
		if (mode != ModeIdle) {
			hj = null;
		} 
	}


	private void CheckIdle() {
		if (streamMode != ModeIdle) {
			throw new ConnectionException(143, "Component is busy.");
		} 
	}
	
	/// <summary>
	/// Clears the earlier output and creates a new reader before anything is sent. An empty command
	/// stops there. The command "dir" is sent as "dir" plus NUL in the current encoding. A
	/// disconnect during the wait throws 1502.
	/// </summary>
	private void SendCommand(string command) {
		GetProtocolVersion();
		commandFinished = false;
		objectReader = new NetObjectReader(this, this);
		objectReader.I(false);
		if (command == null || command.Length == 0) return;
		byte[] data = BufferHelper.N(command + EndOfCommand, encoding);
		V(shellChannel, data);
		while (!commandFinished) {ML();
			if (!IsConnected()) {
				throw new ConnectionException(1502, "Server disconnected while waiting for command to finish");
			} 
		}
	}
	
	 /// <summary>
	 /// Only the first baseType attribute is used, as the object's name; its type stays "".
	 /// </summary>
	 private void ReadPsObject(ConnectionIdQueue attributes) {
		currentObject = new PsObjectData();
		for (int i = 0; i < attributes.k(); i++) {
			NameValueItem attribute = (NameValueItem) attributes.C(i);
			if (attribute.u().Equals("baseType")) {
				currentObject.SetName(attribute.D());
				return;
			}
		}
	}

	/// <summary>
	/// The type attribute becomes the name and the value attribute becomes the type; a repeated
	/// attribute overwrites the earlier one.
	/// </summary>
	private void ReadNetObject(ConnectionIdQueue attributes)
	{
		currentObject = new PsObjectData();
		for (int i = 0; i < attributes.k(); i++)
		{
			NameValueItem attribute = (NameValueItem) attributes.C(i);
			if (attribute.u().Equals("type"))
			{
				currentObject.SetName(attribute.D());
			}
			else if (attribute.u().Equals("value"))
			{
				currentObject.SetType(attribute.D());
			} 
		} 
	}

	/// <summary>
	/// Relies on currentObject having been created by an earlier psobj or netobj element. isnull
	/// counts as true only when BufferHelper.w matches it against "true".
	/// </summary>
	private void ReadProperty(ConnectionIdQueue attributes)
	{
		PsProperty property = new PsProperty();
        
        for (int i = 0; i < attributes.k(); i++)
		{
            NameValueItem attribute = (NameValueItem)attributes.C(i);
			if (attribute.u().Equals("name"))
			{
				property.SetName(attribute.D());
			}
			else if (attribute.u().Equals("type"))
			{
				property.SetType(attribute.D());
			}
			else if (attribute.u().Equals("isnull"))
			{
				bool isNull = BufferHelper.w("true", attribute.D());
				property.SetIsNull(isNull);
			}
			else if (attribute.u().Equals("value"))
			{
				property.SetValue(attribute.D());
			} 
		}
		currentObject.AddProperty(property); 
	}
	
	 /// <summary>
	 /// Type "IOError" and message "denied" give "IOError: denied". The text is raised as error
	 /// 1503 and stored in hj; this does not end the command itself.
	 /// </summary>
	 private void ReadException(ConnectionIdQueue attributes) {
		string type = "";
		string message = "";
		for (int i = 0; i < attributes.k(); i++) {
			NameValueItem attribute = (NameValueItem) attributes.C(i);
			if (attribute.u().Equals("type")) {
				type = attribute.D();
			} else if (attribute.u().Equals("message")) {
				message = attribute.D();
			} 
		} 
		string text = type + ": " + message;
		OnNotice(1503, text);
		hj = new ConnectionException(1503, text);
	}
	
	/// <summary>
	/// In streaming mode the list is cleared first, so it holds only the newest object and
	/// outputIndex goes back to 0.
	/// </summary>
	private void AddOutputObject(PsObjectData item) {
		if (streamingMode) {
			GetProtocolVersion();
		} 
		outputObjects.Add(item);
		OnPsObject(item.GetName(), item.GetType());
	}

	/// <summary>
	/// Every keyboard-interactive prompt gets an empty answer.
	/// </summary>
	protected internal override void NotifyKeyboardInteractive(string name, string instructions, string prompt, string[] response, bool echoResponse) {
		response[0] = "";
	}

	protected internal override void LogMessage(string message) {
		if (events != null) {
			events.FireSSHStatus(message);
		} 
	}

	protected internal override void NotifyServerAuthentication(byte[] hostKey, string fingerprint, string keyAlgorithm, string certSubject, string certIssuer, string status, bool[] accept) {
		if (events != null) {
			events.FireSSHServerAuthentication(hostKey, fingerprint, keyAlgorithm, certSubject, certIssuer, status, accept);
		} 
	}

	public override void RaiseCloseEvent(int statusCode, string description) {
		if (events != null) {
			events.FireConnected(statusCode, description);
		} 
	}

	public override void NotifyConnectionStatus(string connectionEvent, int statusCode, string description, string detail) {
		if (events != null) {
			events.FireConnectionStatus(connectionEvent, statusCode, description);
		} 
	}

	public override void RaiseDisconnectEvent(int statusCode, string description) {
		if (events != null) {
			events.FireDisconnected(statusCode, description);
		} 
		base.RaiseDisconnectEvent(statusCode, description);
	}

	public override void OnNotice(int errorCode, string description) {
		if (events != null) {
			events.FireError(errorCode, description);
		} 
	}

	/// <summary>
	/// Ignored once commandFinished is set. In the transfer modes, a status packet with
	/// StatusFailure stores error 1504 and finishes the command. In download mode, a status packet
	/// with more data fills the three status values, and other packets go to downloadStream. In
	/// idle mode the text is decoded and fed to the reader. IOException is stored in hj rather than
	/// thrown.
	/// </summary>
	protected internal override void SendChannelRequest(RemoteEntry entry, SftpPacket packet) {
		try {
			if (commandFinished) return;
			if (streamMode == ModeDownload) {
				if (awaitingStatus) {

					packet.V();
					int status = packet.Y();
					if (status == StatusFailure) {
						string message = "Could not download file: " + packet.c();
						hj = new ConnectionException(1504, message);
						commandFinished = true;
					}
					if (packet.s() > 0) {
						statusValue1 = packet.O();
						statusValue2 = packet.O();
						statusValue3 = packet.O();
					} 
					awaitingStatus = false;
				} else {
					byte[] data = packet.j();
					downloadStream.g(data, 0, data.Length);
				} 
			} else if (streamMode == ModeUpload) {
				if (awaitingStatus) {

					packet.V();
					int status = packet.Y();
					if (status == StatusFailure) {
						string message = "Could not upload file: " + packet.c();
						hj = new ConnectionException(1504, message);
						commandFinished = true;
					}
					awaitingStatus = false;
				}
			} else {
				byte[] received = packet.j();
				if (received == null || received.Length == 0) return;
				string text = BufferHelper.g(received, encoding);
				if (text == null || objectReader == null) return;
				objectReader.Y(text);
				if (text.EndsWith("\0")) {
					commandFinished = true;
				} 
			} 
		} catch (System.IO.IOException ex) {
			hj = new ConnectionException(ex);
		} 
	}
	
	/// <summary>
	/// Any channel closing ends the wait in SendCommand and clears a pending transfer status.
	/// </summary>
	protected internal override void NotifyChannelClosed(RemoteEntry entry) {
		awaitingStatus = false;
		commandFinished = true;
	}
	
	public void OnPsObject(string name, string type) {
		if (events != null) {
			events.FirePSObject(name, type);
		} 
	}

	/// <summary>
	/// Takes the current element's attributes from objectReader.k() and dispatches on psobj,
	/// netobj, prop and exception; other element names are ignored.
	/// </summary>
	public void DispatchPsObject(string namespaceUri, string element, string qualifiedName, bool isEmpty) {
		ConnectionIdQueue attributes = objectReader.k();
		if (element.Equals("psobj")) {
			ReadPsObject(attributes);
		} else if (element.Equals("netobj")) {
			ReadNetObject(attributes);
		} else if (element.Equals("prop")) {
			ReadProperty(attributes);
		} else if (element.Equals("exception")) {
			ReadException(attributes);
		} 
	}
	
	/// <summary>
	/// Closing psobj or netobj stores currentObject; closing psobjlist marks the command finished.
	/// </summary>
	public void OnObjectEnd(string namespaceUri, string element, string qualifiedName, bool isEmpty) {
		if (element.Equals("psobj") || element.Equals("netobj")) {
			AddOutputObject(currentObject);
		} else if (element.Equals("psobjlist")) {
			commandFinished = true;
		} 
	}

	/// <summary>
	/// These ISshEventSink handlers are empty, so this session ignores banner, debug, warning,
	/// signature, info, trace, alert and custom messages.
	/// </summary>
	public void OnBannerReceived(string text) {

	}

	public void OnDebugMessage(string text) {

	}

	public void OnWarning(string text) {

	}

	public void OnSignatureRequest(string text, string[] values) {

	}


	public void OnInfo(string text) {

	}

	public void OnTrace(string text) {

	}

	public void OnAlert(string text) {

	}

	public void OnCustomData(string name, string value) {

	}

	public void OnSpecialMessage(string name, string value) {

	}
	


}//End of class
}//End of namespace

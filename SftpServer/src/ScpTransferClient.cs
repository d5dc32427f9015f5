/*
 * Runs SCP copies over an SSH session channel: PerformAction allows one action at a time under
 * stateLock, and Upload or Download then opens an exec channel running scp with -t or -f and
 * exchanges SCP control lines (T, C, D, E) with the remote side. Incoming channel data arrives in
 * SendChannelRequest, which appends replies to responseBuffer for ReadResponse and CheckResponse
 * to parse. While a download is receiving a file, SendChannelRequest instead writes the bytes to
 * outputStream until fileSize is reached, and reports write failures through pendingError. Start,
 * progress, end and error events go to the TransferEventSink only when one was supplied.
 */
using System;
using System.IO;
namespace SftpServer {
internal sealed class ScpTransferClient : SecureShellClient {
public ScpTransferClient(Object sink, Object owner) : base(sink, owner) {
// Only a TransferEventSink is kept for events; the base constructor receives the sink whatever its
// type.
if (sink is TransferEventSink) {
eventSink = (TransferEventSink) sink;
}
this.InitializeState();
}
/// <summary>
/// Restores every setting to its default and closes and drops any download, output or upload
/// stream, ignoring close failures. It then sets the base options, UTF-8 encoding and 256 KiB
/// (262144-byte) buffers. The constructor and ResetState both call it.
/// </summary>
private void InitializeState() {
currentAction = 0;
channel = null;
remotePath = "";
remoteFile = "";
localFile = "";
interrupted = false;
fileSize = -1L;
currentLocalFile = "";
currentFileName = "";
currentRemotePath = "";
bytesReceived = 0L;
filePermissions = "0600";
directoryPermissions = "0700";
overwrite = false;
receivingData = false;
// A fresh buffer keeps bytes left over from an earlier transfer from being parsed as replies to
// the next one.
this.responseBuffer = new ReceiveBuffer2();
recursiveMode = false;
channelOpen = false;
ignoreWarning = true;
serverResponseWindow = 20;
lastModifiedTime = 0;
lastAccessedTime = 0;
preserveFileTime = false;
if (this.downloadStream != null) {
try {
this.downloadStream.Close();
}
catch (IOException) {
}
this.downloadStream = null;
}
if (outputStream != null) {
try {
outputStream.Close();
}
catch (IOException) {
}
outputStream = null;
}
if (uploadStream != null) {
try {
uploadStream.Close();
}
catch (IOException) {
}
uploadStream = null;
}
this.SetOptionFlag(true);
((ConnectionContext) this).SetSessionFlag(true);
((BindPolicy) this).SetEncoding("UTF-8");
this.SetInBufferSize(262144);
SetOutBufferSize(262144);
}
public override void SetEventSink(Object sink) {
if (sink is TransferEventSink) {
eventSink = (TransferEventSink) sink;
}
base.SetEventSink(sink);
}
/// <summary>
/// Public entry point that runs the same path as the internal action methods, including the busy
/// check.
/// </summary>
public void RequestAction(int action) {
PerformAction(action);
}
public void SetLocalFile(String value) {
localFile = value;
}
/// <summary>
/// Returns localFile, the value stored by SetLocalFile.
/// </summary>
public String GetConnectionId() {
return localFile;
}
/// <summary>
/// Returns remotePath.
/// </summary>
public String GetErrorMessage() {
return remotePath;
}
public void SetRemotePath(String value) {
remotePath = value;
}
public void SetUsername(String value) {
// The value becomes the last segment of the remote source or target path built in Upload and
// Download.
remoteFile = value;
}
public String GetRemoteFile() {
return remoteFile;
}
public bool IsOverwriteEnabled() {
return overwrite;
}
public void SetOverwrite(bool value) {
overwrite = value;
}
public String GetPassword() {
// Returns filePermissions, the mode sent in C lines or taken from the last received C line.
return filePermissions;
}
public void SetFilePermissions(String value) {
// Null is stored as an empty string; IsEmpty treats both the same.
filePermissions = value != null?value:"";
}
public override void ResetState() {
this.InitializeState();
base.ResetState();
}
public void GetPromptText() {
// Action 3 is the download path in PerformAction.
PerformAction(3);
}
public void StartUpload() {
// Action 4 is the upload path in PerformAction.
PerformAction(4);
}
public override void OnDisconnect() {
// Action 0 never changes currentAction; it interrupts and waits through WaitForCompletion.
PerformAction(0);
}
protected internal override void RunHandshake() {
// Action 1 reaches base.RunHandshake through PerformAction, so it goes through the busy check and
// the state restore.
PerformAction(1);
}
public void SetDownloadStream(DataSource stream) {
this.downloadStream = stream;
}
public void SetUploadStream(DataSource stream) {
uploadStream = stream;
}
/// <summary>
/// A query returns the current value as text. Otherwise the new value is read from the reader and
/// stored, and an empty string is returned. LastModifiedTime and LastAccessedTime can only be
/// queried, so writes to those names fall through to the base class, like any unknown name.
/// </summary>
protected internal override String GetSetting(SettingReader setting) {
if (setting.NameIs("RecursiveMode")) {
if (setting.IsQuery()) {
return ""+recursiveMode;
}
recursiveMode = setting.GetBool();
}
else if (setting.NameIs("DirectoryPermissions")) {
if (setting.IsQuery()) {
return directoryPermissions;
}
directoryPermissions = setting.GetString();
}
else if (setting.NameIs("IgnoreWarning")) {
if (setting.IsQuery()) {
return ""+ignoreWarning;
}
ignoreWarning = setting.GetBool();
}
else if (setting.NameIs("ServerResponseWindow")) {
// WaitServerResponseWindow divides this value by 20 to get a number of PollEvents calls.
if (setting.IsQuery()) return ""+serverResponseWindow;
serverResponseWindow = setting.GetInt();
}
else if (setting.NameIs("LastModifiedTime") && setting.IsQuery()) {
return FormatTime(lastModifiedTime);
}
else if (setting.NameIs("LastAccessedTime") && setting.IsQuery()) {
return FormatTime(lastAccessedTime);
}
else if (setting.NameIs("PreserveFileTime")) {
if (setting.IsQuery()) return ""+preserveFileTime;
preserveFileTime = setting.GetBool();
}
else {
return base.GetSetting(setting);
}
return "";
}
/// <summary>
/// Sets interrupted so CheckInterrupted in the transfer loops throws. A repeated call returns at
/// once. The call also returns without signalling or waiting when GetExpectedHostKey() is the same
/// object as CollectionHelper.GetCurrent().
/// </summary>
internal override void WaitForCompletion() {
lock(stateLock) {
if (interrupted) return;
interrupted = true;
if (Object.ReferenceEquals(((ConnectionContext)this).GetExpectedHostKey(), CollectionHelper.GetCurrent())) return;
CollectionHelper.Signal(stateLock);
}
// The wait runs outside the lock so the transfer thread can take stateLock and reset currentAction
// in PerformAction's finally block.
while (IsBusy()) {
PollEvents();
}
}
/// <summary>
/// Only download (3) and upload (4) count as busy, so a handshake is not waited on.
/// </summary>
bool IsBusy() {
lock (stateLock) {
return currentAction == 3 || currentAction == 4;
}
}
void CheckInterrupted() {
lock(stateLock) {
if (interrupted) {
throw new ConnectionException(301, "Interrupted.");
}
}
}
void WaitServerResponseWindow() {
// Integer division: the default 20 gives one poll, 100 gives five, and anything below 20 gives
// none.
for (int i = 0;i < serverResponseWindow / 20;i++) PollEvents();
}
/// <summary>
/// previousAction is captured before the action runs and restored in finally. The automatic connect
/// below therefore runs as a nested PerformAction(1) before currentAction is set, which lets its
/// busy check pass and returns currentAction to 0 before the outer action claims it.
/// </summary>
void PerformAction(int action) {
int previousAction = currentAction;
lock(stateLock) {
if (action == 0) {
WaitForCompletion();
return;
}
// A second action while one is running fails with code 143 instead of queueing.
if (currentAction != 0) {
throw new ConnectionException(143, "Busy performing current action.");
}
if (action != 1 && action != 2) {
if (!IsConnected()) {
this.RequestAction(1);
}
}
// Clearing interrupted here lets a new action run after an earlier interrupt.
currentAction = action;
interrupted = false;
}
ResetTimeoutState();
try {
switch(action) {
case 1:
CloseChannelSafely();
base.RunHandshake();
ResetTimeoutState();
break;
case 3:
Download();
break;
case 4:
Upload();
break;
}
}
catch (ConnectionException ex) {
((BindPolicy) this).HandleException(ex);
}
finally {
((ProxyTcpClient) this).CloseSocket();
lock(stateLock) {
currentAction = previousAction;
NotifyStateChanged();
}
}
}
/// <summary>
/// Closes any earlier channel, opens a new session channel and execs "scp " plus the arguments, for
/// example "scp -t up/a.txt". channelOpen stays true until NotifyChannelEof or NotifyChannelClosed
/// clears it, and that ends the ReadResponse and Download loops.
/// </summary>
void StartScpCommand(String arguments) {
CloseChannelSafely();
channel = OpenChannel("session");
String command = "scp " + arguments;
this.LogMessage("SCP command: "+command);
this.RequestService(channel, "exec", command);
channelOpen = true;
}
void CloseScpChannel() {
CloseChannelSafely();
}
/// <summary>
/// Sends every entry of localDir. Subdirectories are sent only in recursiveMode, as a D line, then
/// their contents, then an E line. Files are sent only when their name matches pattern. A failure
/// on one entry is reported and the loop moves on, except code 1001, which is rethrown to end the
/// upload.
/// </summary>
void UploadDirectory(String pattern, String localDir, String remoteDir) {
// An empty local directory means the current directory.
if (localDir.Equals("")) localDir = ".";
LocalFile directory = null;
try {
directory = new LocalFile(localDir).GetAbsoluteFile();
}
catch (System.IO.IOException ex) {
String message = "Cannot open LocalFile: " + ConnectionException.Describe(ex);
ReportError(303, message, localDir, "", remoteDir);
return;
}
String[] names = directory.ListNames();
// A null listing sends nothing for this directory.
if (names == null) return;
for (int i = 0;i < names.Length;i++) {
String name = names[i];
CheckInterrupted();
ProcessTimeout(1);
// Local paths use the platform separator and remote paths use '/', e.g. localDir "data", remoteDir
// "up", name "a.txt" gives "up/a.txt" remotely.
String localPath = AppendSeparator(localDir, pathSeparator) + name;
String remoteItemPath = AppendSeparator(remoteDir, '/') + name;
try {
LocalFile entry = new LocalFile(localPath);
if (entry.IsDirectory()) {
if (recursiveMode) {
// permissions[0] is read after the start event, so a value placed in the array during that event
// is the mode sent in the D line.
String[] permissions = new String[]{directoryPermissions};
NotifyTransferStart(0, localPath, "", remoteItemPath, permissions);
String line;
// For example "D0700 0 sub\n".
line = "D" + permissions[0] + " 0 " + QuotePath(name) + "\n";
SendData(channel, BufferHelper.GetBytes(line));
UploadDirectory(pattern, localPath, remoteItemPath);
line = "E\n";
SendData(channel, BufferHelper.GetBytes(line));
this.OnTransferEnd(0, localPath, "", remoteItemPath);
}
}
else if (SftpServer.WildcardMatcher.IsMatch(name, pattern, '/' != pathSeparator)) {
UploadFile(localPath, remoteItemPath);
}
}
catch (ConnectionException ex) {
if (ex.GetCode() == 1001) {
throw ex;
}
ReportError(ex.GetCode(), ex.GetDescription(), localPath, name, remoteDir);
}
}
}
/// <summary>
/// Throws 305 when the file is missing and 303 when it cannot be opened. It loads the file times
/// for a T line and sends the file under the last segment of remoteTarget. The reader is always
/// closed afterwards.
/// </summary>
void UploadFile(String localPath, String remoteTarget) {
LocalFile file = new LocalFile(localPath);
if (!file.Exists()) {
throw new ConnectionException(305, "Could not open file \"" + localPath + "\".");
}
DataSource source = null;
try {
source = new FileReader(localPath);
}
catch (System.IO.IOException ex) {
String message = "Cannot open LocalFile: " + ConnectionException.Describe(ex);
throw new ConnectionException(303, message);
}
try {
this.UpdateFileTimes(localPath, true);
SendFile(source, localPath, GetFileName(remoteTarget), GetDirectoryName(remoteTarget), file.GetLength());
}
finally {
try {
source.Close();
}
catch (System.IO.IOException) {
}
}
}
/// <summary>
/// Follows the SCP sink order: an optional T line and its reply, a C line and its reply, exactly
/// size bytes, then a zero byte and a final reply. For example, 1500 bytes go as "C0600 1500
/// a.txt\n", then chunks of 1024 and 476.
/// </summary>
void SendFile(DataSource source, String localPath, String fileName, String remoteDir, long size) {
String[] permissions = new String[]{filePermissions};
NotifyTransferStart(0, localPath, fileName, remoteDir, permissions);
if (preserveFileTime) {
String timeLine;
// For example "T100 0 100 0\n", using seconds from UpdateFileTimes.
timeLine = "T" + lastModifiedTime + " 0 " + lastAccessedTime + " 0" + '\n';
SendData(channel, BufferHelper.GetBytes(timeLine));
String timeResponse;
timeResponse = ReadResponse();
// ReadResponse returns an empty string for a zero acknowledgement byte, so any text here means the
// remote side refused.
if (!IsEmpty(timeResponse)) {
throw new ConnectionException(1103, "SCP protocol error. " + timeResponse + ".");
}
}
String fileLine;
fileLine = "C" + permissions[0] + " " + size + " " + QuotePath(fileName) + "\n";
SendData(channel, BufferHelper.GetBytes(fileLine));
String fileResponse;
fileResponse = ReadResponse();
if (!IsEmpty(fileResponse)) {
throw new ConnectionException(1103, "SCP protocol error. " + fileResponse + ".");
}
try {
long sent = 0L;
this.WaitServerResponseWindow();
((ConnectionContext) this).ResetIdleTime(0);
while (sent < size) {
if (!IsConnected()) {
String message;
message = "Encountered error while waiting for packet: server disconnected.";
throw new ConnectionException(1001, message);
}
// Without blocking, consumes an acknowledgement or raises an error reply that arrives while data
// is still streaming.
CheckResponse();
CheckInterrupted();
NotifyStateChanged();
byte[] buffer = new byte[1024];
int read = source.Read(buffer, 0, buffer.Length);
// Stopping on a negative read ends the loop when the stream runs out before the declared size.
if (read < 0) break;
SendChannelData(channel, buffer, 0, read);
((ConnectionContext) this).ResetIdleTime(0);
sent = sent + (long)read;
// Polls when the total reaches a multiple of 256 KiB, which is every 256 full 1024-byte reads.
if (sent % 262144L == 0L) PollEvents();
byte[] chunk = BufferHelper.CopyOf(buffer, 0, read);
// An empty file reports -1; otherwise, for example, 512 of 2048 bytes gives 25.
int percent = size != 0L?(int)((double)sent / (double)size * 100):-1;
NotifyTransferProgress(0, localPath, fileName, remoteDir, sent, percent, chunk);
}
this.OnTransferEnd(0, localPath, fileName, remoteDir);
// A single zero byte marks the end of the file data, as in the SCP protocol.
SendData(channel, Ack);
ReadResponse();
}
catch (System.IO.IOException ex) {
String message = "Cannot read file: " + ConnectionException.Describe(ex);
throw new ConnectionException(305, message);
}
catch (ConnectionException ex) {
// Reads at most one pending reply before rethrowing; if that reply is an error line, its exception
// propagates instead.
this.ReadResponse(true);
throw ex;
}
}
/// <summary>
/// Needs a remote name or path and either a local path or an upload stream, else it throws 1101. A
/// stream goes up as one file, and a wildcard pattern or a local directory goes up as directory
/// contents. A single path goes up as one file. The channel is always closed at the end.
/// </summary>
void Upload() {
lock(stateLock) {
if (IsEmpty(remoteFile) && IsEmpty(remotePath)) {
String message = "You must set RemoteFile or RemotePath before attempting a download or upload.";
throw new ConnectionException(1101, message);
}
if (uploadStream == null && IsEmpty(localFile)) {
String message = "You must set LocalFile or UploadStream before attempting to upload.";
throw new ConnectionException(1101, message);
}
String target = AppendSeparator(remotePath, '/') + remoteFile;
bool isDirectory = false;
// For example, preserveFileTime on and recursiveMode off give "-tp ", and both on give "-tpr ".
String options = "-t" + (preserveFileTime ? "p" : "") + (recursiveMode ? "r " : " ");
try {
if (uploadStream != null) {
StartScpCommand(options + QuotePath(target));
try {
long length = 0L;
try {
length = uploadStream.GetLength();
}
catch (System.IO.IOException ex) {
throw new ConnectionException(305, "Cannot read file: " + ConnectionException.Describe(ex));
}
this.UpdateFileTimes("", true);
SendFile(uploadStream, "", GetFileName(target), GetDirectoryName(target), length);
}
finally {
// closeAfterTransfer decides whether the caller's stream is closed after the upload.
if (closeAfterTransfer) {
try {
uploadStream.Close();
}
catch (System.IO.IOException) {
}
}
}
}
else {
String directory = "";
String pattern = "*";
if (HasWildcard(localFile)) {
isDirectory = true;
directory = GetDirectoryName(localFile);
pattern = GetFileName(localFile);
}
else {
LocalFile file = new LocalFile(localFile);
if (file.IsDirectory()) {
isDirectory = true;
directory = localFile;
}
}
if (isDirectory) {
// Directory uploads drop the last remote segment: remotePath "up" and remoteFile "x" give target
// "up", and scp is started on "up/".
target = GetDirectoryName(target);
StartScpCommand(options + QuotePath(AppendSeparator(target, '/')));
UploadDirectory(pattern, directory, target);
}
else {
StartScpCommand(options + QuotePath(target));
UploadFile(localFile, target);
}
}
}
finally {
this.CloseScpChannel();
}
}
}
/// <summary>
/// Sends one acknowledgement to start the remote source, then handles one control line per loop
/// pass. T stores times, D adds a directory level and creates it locally, and E closes a level. C
/// receives a file. The loop ends when the channel closes or the connection drops.
/// </summary>
void Download() {
lock(stateLock) {
if (this.downloadStream == null && IsEmpty(localFile)) {
String message = "You must set LocalFile or DownloadStream before attempting to download.";
throw new ConnectionException(1101, message);
}
if (IsEmpty(remoteFile) && IsEmpty(remotePath)) {
String message = "You must set RemoteFile or RemotePath before attempting a download or upload.";
throw new ConnectionException(1101, message);
}
String source = AppendSeparator(remotePath, '/') + remoteFile;
String options = "-f" + (preserveFileTime ? "p" : "") + (recursiveMode ? "r " : " ");
// With several files possible, local names are built from localFile plus the received directory
// names, and per-file errors can be reported instead of thrown.
bool multipleFiles = recursiveMode || HasWildcard(source);
StartScpCommand(options + QuotePath(source));
// Throws any pendingError still set before the download begins.
this.HandleTransferError(pendingError, "", "", "", false);
SendData(channel, Ack);
try {
ConnectionIdQueue directories = new ConnectionIdQueue();
while (IsConnected() && channelOpen) {
currentLocalFile = "";
currentFileName = "";
currentRemotePath = "";
fileSize = -1L;
receivingData = false;
bytesReceived = 0L;
pendingError = null;
String response = "";
// Skips empty replies, which includes the zero byte the server sends after each file's data.
// Warning replies (1104) are only reported when ignoreWarning and multipleFiles are both set.
while (IsEmpty(response) && channelOpen) {
try {
response = ReadResponse();
}
catch (ConnectionException ex) {
this.HandleTransferError(ex,"","","",ignoreWarning && multipleFiles && ex.GetCode()==1104);
}
}
// Once the channel closes, one last reply is read and the loop ends.
if (!channelOpen) {
try {
this.ReadResponse(true);
}
catch (ConnectionException ex) {
this.HandleTransferError(ex,"","","",ignoreWarning && multipleFiles && ex.GetCode()==1104);
}
break;
}
this.HandleTransferError(pendingError, "", "", "", false);
// Takes the first two tokens as times. For "T100 0 200 0", 100 becomes the modified time. The "0"
// sets the accessed time to 0, which still counts as unset, so 200 replaces it, and the last "0"
// ends the loop.
if (response.StartsWith("T")) {
StringTokenizer tokens = new StringTokenizer(BufferHelper.SubstringFrom(response,1)," ",false);
lastModifiedTime = 0;
lastAccessedTime = 0;
while (tokens.HasMoreTokens()) {
String token = tokens.NextToken();
if (token.Trim().Length == 0) continue;
try {
if (lastModifiedTime == 0) {
lastModifiedTime = Int32.Parse(token);
}
else if (lastAccessedTime == 0) {
lastAccessedTime = Int32.Parse(token);
}
else {
break;
}
}
catch (Exception) {
}
}
SendData(channel, Ack);
}
else if (response.StartsWith("E")) {
// The closing path is built before the last directory name is removed, so the end event names the
// directory being left.
currentRemotePath = BuildPath(GetDirectoryName(source), directories, '/');
currentLocalFile = BuildPath(localFile, directories, pathSeparator);
this.OnTransferEnd(1, currentLocalFile, "", currentRemotePath);
directories.RemoveAt(directories.GetCount() - 1);
SendData(channel, Ack);
}
else {
// For "C0644 1500 a.txt" this yields mode "0644", length 1500 and name "a.txt".
String line = response.Trim();
int space = line.IndexOf(' ');
String mode = BufferHelper.SubstringRange(line, 1, space);
line = BufferHelper.SubstringFrom(line, space + 1);
space = line.IndexOf(' ');
long length = (long)BufferHelper.ParseInteger(BufferHelper.SubstringRange(line, 0, space), 10);
String name = BufferHelper.SubstringFrom(line, space + 1);
// Keeps each received name to a single path segment below localFile by rejecting empty names, ".",
// ".." and names containing a separator.
if ((response.StartsWith("D") || response.StartsWith("C")) && !IsPlainName(name)) {
throw new ConnectionException(1103, "SCP protocol error. Invalid file name \"" + name + "\".");
}
if (response.StartsWith("D")) {
directories.Add(name);
currentRemotePath = BuildPath(GetDirectoryName(source), directories, '/');
currentLocalFile = BuildPath(localFile, directories, pathSeparator);
directoryPermissions = mode;
NotifyTransferStart(1, currentLocalFile, "", currentRemotePath, new String[]{mode});
LocalFile directory = new LocalFile(currentLocalFile);
// The local directory exists before the server is acknowledged and starts sending its contents.
directory.CreateDirectories();
SendData(channel, Ack);
continue;
}
if (response.StartsWith("C")) {
currentRemotePath = BuildPath(GetDirectoryName(source), directories, '/');
currentFileName = name;
bool targetIsDirectory = false;
// A single-file download writes to localFile itself unless it is an existing directory; then the
// name is appended, e.g. "dl" and "a.txt" give "dl" plus separator plus "a.txt".
if (!multipleFiles) {
currentLocalFile = localFile;
targetIsDirectory = new LocalFile(currentLocalFile).IsDirectory();
}
if (multipleFiles || targetIsDirectory) {
currentLocalFile = BuildPath(localFile, directories, pathSeparator) + currentFileName;
}
NotifyTransferStart(1, currentLocalFile, currentFileName, currentRemotePath, new String[]{mode});
fileSize = length;
filePermissions = mode;
}
else {
// Any other line type is thrown as a 1103 protocol error.
String message = "SCP protocol error. " + BufferHelper.SubstringFrom(response, 1);
this.HandleTransferError(new ConnectionException(1103, message), "", "", "", false);
continue;
}
CheckInterrupted();
bool ownsOutput = false;
// A caller-supplied downloadStream receives every file's bytes and is not closed per file.
outputStream = this.downloadStream;
if (outputStream == null) {
LocalFile target = new LocalFile(currentLocalFile);
// An existing file with overwrite off is reported, or thrown for a single-file download. A warning
// line then tells the server to skip the file.
if (!overwrite && target.Exists()) {
String message = "Cannot download file: LocalFile exists and Overwrite is set to false.";
this.HandleTransferError(new ConnectionException(1102, message), currentLocalFile, currentFileName, currentRemotePath, multipleFiles);
SendWarning(message);
continue;
}
try {
outputStream = new CertFileWriter(currentLocalFile, !overwrite);
}
catch (System.IO.IOException ex) {
String message = "Cannot create file: " + ConnectionException.Describe(ex);
this.HandleTransferError(new ConnectionException(306, message), "", "", "", multipleFiles);
SendWarning(message);
continue;
}
ownsOutput = true;
}
try {
receivingData = true;
// This acknowledgement starts the file bytes, which SendChannelRequest writes until fileSize is
// reached.
SendData(channel, Ack);
while (receivingData && pendingError == null) {
PollEvents();
if (!IsConnected()) {
String message = "Encountered error while waiting for packet: server disconnected.";
throw new ConnectionException(1001, message);
}
CheckInterrupted();
// A write failure set during PollEvents is reported here when multipleFiles is set and thrown
// otherwise.
if (this.HandleTransferError(pendingError, currentLocalFile, currentFileName, currentRemotePath, multipleFiles)) break;
}
SendData(channel, Ack);
this.OnTransferEnd(1, currentLocalFile, currentFileName, currentRemotePath);
}
catch (ConnectionException ex) {
// Errors are held until the stream has been flushed and closed below.
pendingError = ex;
}
finally {
receivingData = false;
if (outputStream != null) {
try {
outputStream.Flush();
}
catch (System.IO.IOException) {
}
// Only a stream created here is closed; downloadStream is left open.
if (ownsOutput) {
try {
outputStream.Close();
}
catch (System.IO.IOException) {
}
}
outputStream = null;
}
}
this.UpdateFileTimes(currentLocalFile, false);
// Only code 201 ends the download here; pendingError is cleared at the start of the next pass.
if (pendingError != null && pendingError.GetCode() == 201) {
throw pendingError;
}
}
}
// The caller's download stream is closed only after the whole download and only when
// closeAfterTransfer is set.
if (this.downloadStream != null && closeAfterTransfer) {
try {
this.downloadStream.Close();
}
catch (System.IO.IOException) {
}
}
}
finally {
this.CloseScpChannel();
}
}
}
/// <summary>
/// Close failures are ignored, and channel is always cleared.
/// </summary>
void CloseChannelSafely() {
try {
if (channel != null) {
CloseChannel(channel);
}
}
catch (Exception) {
}
finally {
channel = null;
}
}
/// <summary>
/// A leading byte 1, then text and a line feed, is the SCP warning form.
/// </summary>
void SendWarning(String message) {
ReceiveBuffer2 buffer = new ReceiveBuffer2();
buffer.AppendByte((byte) 1);
buffer.AppendString(message);
buffer.Append(BindPolicy.LineFeed);
SendData(channel, buffer.ToArray());
}
String ReadResponse() {
return this.ReadResponse(false);
}
/// <summary>
/// Waits, under stateLock, for one complete reply. A zero byte returns an empty string. A 1 or 2
/// prefix throws 1104 or 1103 with the text after the prefix. Anything else returns the text line
/// without its line feed. In drain mode it makes a single pass even when the channel is closed.
/// </summary>
String ReadResponse(bool drain) {
String line = "";
while (channelOpen || drain) {
lock(stateLock) {
PollEvents();
if (this.responseBuffer.GetLength() > 0) {
int end = -1;
if (this.responseBuffer.GetByte(0) == 0) {
this.responseBuffer.RemoveRange(0, 1);
break;
}
else if (this.responseBuffer.GetByte(0) == 1 || this.responseBuffer.GetByte(0) == 2) {
end = this.responseBuffer.IndexOf(BindPolicy.LineFeed);
// An error prefix without its line feed yet keeps waiting for more data.
if (end > 0) {
String message;
message = BufferHelper.GetString(this.responseBuffer.GetRange(1, end));
int code;
code = this.responseBuffer.GetByte(0) == 1?1104:1103;
this.responseBuffer.RemoveRange(0, end + 1);
throw new ConnectionException(code, message);
}
}
else {
end = this.responseBuffer.IndexOf(BindPolicy.LineFeed);
if (end > 0) {
line = BufferHelper.GetString(this.responseBuffer.GetRange(0, end));
this.responseBuffer.RemoveRange(0, end + 1);
break;
}
}
}
}
if (drain) return line;
// A dropped connection is noticed only after a pass found no complete reply.
if (!IsConnected()) {
String message;
message = "Encountered error while waiting for packet: server disconnected.";
throw new ConnectionException(1001, message);
}
}
return line;
}
/// <summary>
/// Same parsing as ReadResponse but never waits: acknowledgements and text lines are discarded, and
/// error lines throw.
/// </summary>
void CheckResponse() {
int end;
String message;
int code;
if (this.responseBuffer.GetLength() > 0) {
end = -1;
if (this.responseBuffer.GetByte(0) == 0) {
this.responseBuffer.RemoveRange(0, 1);
}
else if (this.responseBuffer.GetByte(0) == 1 || this.responseBuffer.GetByte(0) == 2) {
end = this.responseBuffer.IndexOf(BindPolicy.LineFeed);
if (end > 0) {
message = BufferHelper.GetString(this.responseBuffer.GetRange(1, end));
code = this.responseBuffer.GetByte(0) == 1?1104:1103;
this.responseBuffer.RemoveRange(0, end + 1);
throw new ConnectionException(code, message);
}
}
else {
end = this.responseBuffer.IndexOf(BindPolicy.LineFeed);
if (end > 0) {
this.responseBuffer.RemoveRange(0, end + 1);
}
}
}
}
/// <summary>
/// Returns false when there is no error. With reportOnly it raises an error event and returns true;
/// otherwise it throws the error.
/// </summary>
bool HandleTransferError(ConnectionException error, String localPath, String fileName, String remoteDir, bool reportOnly) {
if (error != null) {
if (reportOnly) {
ReportError(error.GetCode(), error.GetDescription(), localPath, fileName, remoteDir);
}
else {
throw error;
}
return true;
}
else return false;
}
String FormatTime(int seconds) {
// Times are kept in seconds; for example 90 becomes 90000 milliseconds for the formatter.
return new DateFormatter(seconds*1000L).Format("MM/dd/yyyy HH:mm:ss");
}
/// <summary>
/// With readFromFile, it clears both times and then, only when preserveFileTime is set, loads them
/// from the file's modified time, or from the current time when the file is missing. Otherwise it
/// writes lastModifiedTime back to the file and reports a failure as notice 1105.
/// </summary>
void UpdateFileTimes(String path, bool readFromFile) {
if (readFromFile) {
lastModifiedTime = lastAccessedTime = 0;
if (preserveFileTime) {
if (new LocalFile(path).Exists()) {
LocalFile file = new LocalFile(path);
// Milliseconds are truncated to whole seconds and stored as int.
lastModifiedTime = (int) (file.GetLastModified()/1000L);
lastAccessedTime = lastModifiedTime;
}
else {
lastModifiedTime = (int) (new DateFormatter().GetTime()/1000L);
lastAccessedTime = lastModifiedTime;
}
}
}
else {
try {
if (preserveFileTime) {
long time;
time = lastModifiedTime*1000L;new LocalFile(path).SetLastModified(time);
}
}
catch (Exception) {
OnNotice(1105, "Failed to set the file time.(file:"+path+")");
}
}
}
/// <summary>
/// During a download's receiving phase, channel data is file content and is never seen by
/// ReadResponse. At any other time it is appended to responseBuffer as replies.
/// </summary>
protected internal override void SendChannelRequest(RemoteEntry sourceChannel, SftpPacket packet) {
byte[] data = packet.GetPayload();
if (currentAction == 3 && receivingData) {
try {
// Writes no more than the remaining size: with fileSize 1500, 1024 bytes already received and a
// 600-byte packet, count is 476 and receiving stops.
int count = (int) Math.Min(fileSize - bytesReceived, (long) data.Length);
bytesReceived = bytesReceived + count;
if (outputStream != null) {
outputStream.Write(data, 0, count);
}
data = BufferHelper.CopyOf(data, 0, count);
int percent = fileSize != 0L?(int)((double)bytesReceived/(double)fileSize*100):-1;
NotifyTransferProgress(1, currentLocalFile, currentFileName, currentRemotePath, bytesReceived, percent, data);
if (bytesReceived >= fileSize) {
receivingData = false;
}
}
catch (System.IO.IOException ex) {
String message = "Cannot write LocalFile: " + ConnectionException.Describe(ex);
// The failure is handed to Download's wait loop through pendingError, and receiving stops.
pendingError = new ConnectionException(304, message);
receivingData = false;
}
}
else {
if (data.Length > 0) {
this.responseBuffer.Append(data);
}
}
}
static bool IsEmpty(String value) {
return value == null || !(value.Length > 0);
}
static bool IsPlainName(String name) {
return !IsEmpty(name) && !name.Equals(".") && !name.Equals("..") && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0 && name.IndexOf(pathSeparator) < 0;
}
/// <summary>
/// For example "dl", ["a","b"] and '/' give "dl/a/b/"; an empty base gives "a/b/".
/// </summary>
static String BuildPath(String basePath, ConnectionIdQueue parts, char separator) {
basePath = AppendSeparator(basePath, separator);
for (int i = 0;i < parts.GetCount();i++) {
basePath = basePath + (String) parts.GetAt(i) + separator;
}
return basePath;
}
/// <summary>
/// An empty path stays empty, so joining it with a name keeps the name relative. A trailing '/' or
/// local separator is not doubled.
/// </summary>
static String AppendSeparator(String path, char separator) {
if (IsEmpty(path)) {
return "";
}
else {
char last;
last = path[path.Length - 1];
if (last != pathSeparator && last != '/') return path + separator;
else return path;
}
}
/// <summary>
/// Already-quoted paths pass through; otherwise a path with a space or backslash is wrapped in
/// quotes, e.g. my file.txt becomes "my file.txt".
/// </summary>
static String QuotePath(String path) {
if (IsEmpty(path)) return path;
else {
if (path[0] == '"' && path[path.Length - 1] == '"') return path;
else if (path.IndexOf(' ') < 0 && path.IndexOf('\\') < 0) return path;
else return "\"" + path + "\"";
}
}
public static bool HasWildcard(String path) {
for (int i = 0;i < path.Length;i++) {
char c = path[i];
if (c == '?' || c == '*' || c == '<') return true;
}
return false;
}
/// <summary>
/// Returns the later of the last '\\' and the last '/', or -1 when there is neither.
/// </summary>
static int LastSeparatorIndex(String path) {
int backslash = path.LastIndexOf('\\');
int slash = path.LastIndexOf('/');
if (backslash > slash) slash = backslash;
return slash;
}
/// <summary>
/// For example "/a" gives "/", "a.txt" gives "", "C:\\x" keeps the drive root "C:\\", and "up/x"
/// gives "up".
/// </summary>
static String GetDirectoryName(String path) {
int index = LastSeparatorIndex(path);
if (index == 0) return BufferHelper.SubstringRange(path, 0, 1);
else if (index == -1) return "";
else if (index > 1 && path[index - 1] == ':') return BufferHelper.SubstringRange(path, 0, index + 1);
else return BufferHelper.SubstringRange(path, 0, index);
}
static String GetFileName(String path) {
int index = LastSeparatorIndex(path);
if (index == -1) {
return path;
}
else {
return BufferHelper.SubstringFrom(path, index + 1);
}
}
/// <summary>
/// Either end-of-file or close from the remote side ends the read and download loops.
/// </summary>
protected internal override void NotifyChannelEof(RemoteEntry sourceChannel) {
channelOpen = false;
}
protected internal override void NotifyChannelClosed(RemoteEntry sourceChannel) {
channelOpen = false;
}
/// <summary>
/// Forwards to the sink's FireConnected.
/// </summary>
public override void RaiseCloseEvent(int code, String description) {
if (eventSink != null) {
eventSink.FireConnected((int) code, (String) description);
}
}
public override void NotifyConnectionStatus(String connectionEvent, int code, String description, String detail) {
if (eventSink != null) {
eventSink.FireConnectionStatus((String) connectionEvent, (int) code, (String) description);
}
}
public override void RaiseDisconnectEvent(int code, String description) {
if (eventSink != null) {
eventSink.FireDisconnected((int) code, (String) description);
}
}
public void OnTransferEnd(int direction, String localPath, String fileName, String remotePathValue) {
if (eventSink != null) {
eventSink.FireEndTransfer((int) direction, (String) localPath, (String) fileName, (String) remotePathValue);
}
}
/// <summary>
/// Notices are raised as error events with empty paths.
/// </summary>
public override void OnNotice(int code, String description) {
ReportError(code, description, "", "", "");
}
public void ReportError(int code, String description, String localPath, String fileName, String remotePathValue) {
if (eventSink != null) {
eventSink.FireError((int) code, (String) description, (String) localPath, (String) fileName, (String) remotePathValue);
}
}
public void NotifyTransferStart(int direction, String localPath, String fileName, String remotePathValue, String[] permissions) {
if (eventSink != null) {
eventSink.FireStartTransfer((int) direction, (String) localPath, (String) fileName, (String) remotePathValue, (String[]) permissions);
}
}
public void NotifyTransferProgress(int direction, String localPath, String fileName, String remotePathValue, long bytesTransferred, int percentDone, byte[] text) {
if (eventSink != null) {
eventSink.FireTransfer((int) direction, (String) localPath, (String) fileName, (String) remotePathValue, (long) bytesTransferred, (int) percentDone, (byte[]) text);
}
}
/// <summary>
/// A single zero byte, the SCP acknowledgement.
/// </summary>
static byte[] Ack = new byte[1];
static char pathSeparator = LocalFile.GetSeparator();
/// <summary>
/// 0 is idle, 1 is a handshake, 3 is a download and 4 is an upload.
/// </summary>
int currentAction = 0;
RemoteEntry channel = null;
DataSource downloadStream = null;
DataSource outputStream = null;
DataSource uploadStream = null;
TransferEventSink eventSink = null;
String remotePath = "";
String remoteFile = "";
String localFile = "";
bool interrupted = false;
/// <summary>
/// -1 until a C line gives the size of the file being received.
/// </summary>
long fileSize = -1L;
String currentLocalFile = "";
String currentFileName = "";
String currentRemotePath = "";
long bytesReceived = 0L;
String filePermissions = "0600";
String directoryPermissions = "0700";
bool overwrite = false;
bool receivingData = false;
ReceiveBuffer2 responseBuffer = new ReceiveBuffer2();
bool recursiveMode = false;
bool channelOpen = false;
bool ignoreWarning = true;
int serverResponseWindow = 20;
/// <summary>
/// Seconds, as sent in or parsed from T lines.
/// </summary>
int lastModifiedTime = 0;
int lastAccessedTime = 0;
bool preserveFileTime = false;
}
}

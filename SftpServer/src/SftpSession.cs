/*
 * Runs the server side of an SFTP session on top of an SSH connection. Bytes arriving on the
 * session's channel are framed into packets by ProcessIncomingBytes. DispatchPacket sends each
 * packet, one at a time, to a Handle* method chosen by packet type, and replies go out through
 * SendSftpPacket. Each handler reads its request fields and calls a worker that maps client paths
 * onto the virtual tree and, when a root directory is set, onto local files; the worker then
 * raises a server event whose handler can change the outcome through shared array arguments. Open
 * files and listings are kept in the handles table under generated ids, and payload carries file
 * data between handlers and workers.
 */
using System;
using System.Collections;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.IO;

namespace SftpServer {
// ---------------------------------------------------------------------------------
// Summary : Implements the server side functionality of SSH File Transfer Protocol.
// --------------------------------------------------------------------------------

internal sealed class SftpSession : SshServerConnection {
  
  // Instance fields.
  private int maxVersion;    // Highest protocol version offered
  /// <summary>
  /// Set by HandleInit to the smaller of the client's requested version and maxVersion; it decides
  /// which fields later packets read and write.
  /// </summary>
  private int version;   // Negotiated version
  /// <summary>
  /// Null when the session was created with another kind of source; then every Notify method does
  /// nothing.
  /// </summary>
  private SftpServerHost server = null;
  /// <summary>
  /// Compared with the channel being closed or written to by NotifyChannelClosed and
  /// SendChannelRequest; empty means no channel is bound.
  /// </summary>
  protected internal string CurrentPath = "";   // Channel of this session
  /// <summary>
  /// Set and cleared by SendSftpPacket under the hm lock so that only one packet is written at a
  /// time.
  /// </summary>
  private bool sending = false;   // Flag to synchronize sends
  /// <summary>
  /// Collects the 4 length bytes of the next packet, which may arrive split over several reads;
  /// lengthBytesRead counts how many are in so far.
  /// </summary>
  private byte[] lengthBytes = new byte[4];
  private int lengthBytesRead = 0;
  /// <summary>
  /// packetLength is the body size decoded from lengthBytes; packetBytesRead counts the body bytes
  /// copied into packetBuffer so far.
  /// </summary>
  private int packetLength = 0;
  /// <summary>
  /// Starts at 4096 bytes and grows only while a longer packet is being received; it is never
  /// shrunk afterwards.
  /// </summary>
  private byte[] packetBuffer = new byte[4096];
  private int packetBytesRead = 0;
  /// <summary>
  /// 0 while reading the length prefix, 1 while reading the packet body.
  /// </summary>
  private int readState = 0;
  private int reserved = 0;
  /// <summary>
  /// True while DispatchPacket is processing a request, so a second request waits until the first
  /// has been answered.
  /// </summary>
  private bool busy = false;
  private string languageTag = "";  // Language tag of status replies
  /// <summary>
  /// Cleared at the start of every request; workers store a failure text here through SetUserName.
  /// </summary>
  private string statusText = "";  // Status text of current request
  /// <summary>
  /// Cleared by OpenFile before the attribute event so a handler can supply a long name through
  /// SetOwnerName; WriteName uses it for versions below 4.
  /// </summary>
  private string currentLongName = "";  // Long name of current entry
  private EntryAttributes currentAttributes = null; // Attributes of current request
  /// <summary>
  /// Holds the data of the last WRITE request for WriteFileData and the result of ReadFileData for
  /// the DATA reply; HandleRead resets it before each read.
  /// </summary>
  private byte[] payload = BindPolicy.hc;  // Data to send to client
  /// <summary>
  /// Empty means no local file access: CloseSocket returns false and all outcomes are left to the
  /// server events.
  /// </summary>
  private string rootDirectory = "";  // Directory that server is rooted in
  /// <summary>
  /// Maps handle id strings to FileHandle objects; the code that adds or clears entries holds the
  /// hm lock.
  /// </summary>
  private System.Collections.Hashtable handles = new System.Collections.Hashtable(); // Open server handles
  /// <summary>
  /// Only ever increases, so ids run "1", "2", ... and are not reused within the session.
  /// </summary>
  private int handleCounter = 0;  // For generating server handles
  /// <summary>
  /// Reset to EmptyStrings around each directory listing; the listing event handler may set it to
  /// filter that listing.
  /// </summary>
  private string[] extensions = EmptyStrings;  // File extensions to restrict NS to
  private string baseDirectory = ""; // Default directory (virtual)
  private string user = "";  // User of the session
  private string errorMessage = "";  // Custom error message
  /// <summary>
  /// Lets ListDirectory detect whether its listing event handler called SetExtensions.
  /// </summary>
  private bool extensionsChanged = false; // Whether file extensions has been changed
  private bool restrictToBase = false;  // Whether restriction to default directory is enabled
  private bool resolveLinks = true;  // Whether symbolic links are resolved
  /// <summary>
  /// Upper bound on the entries in one NAME reply; HandleReadDirectory sizes its arrays with it.
  /// </summary>
  private int maxNamesPerReply = 200; // Maximum number of files to return in a single READDIR packet.

  // Constructors
  internal SftpSession (Object source, Socket s, string remoteHost) : base(source, s, remoteHost) {
    if (source != null && source is SftpServerHost) server = (SftpServerHost)source;
  }

  // Highest protocol version offered to the client.
  public void SetTimeoutSeconds(int SFTPProtocol) {
    // Sets maxVersion, the cap that HandleInit applies to the client's requested version.
    this.maxVersion = SFTPProtocol;
  }
  
  public int GetProtocolVersion() {
    return version;  
  }
  
  // The channel that this session uses.
  public string GetBacklog() {
    return CurrentPath;
  }
  public void SetServiceName(string val) {
    CurrentPath = val;
  }

  // The status text of the current request.
  public string GetStatusText() {
    return statusText;
  }
  public void SetUserName(string val) {
    statusText = val;
  }

  // The data to send to the client.
  public byte[] GetDescription() {
    return payload;
  }
  public void SetPayload(byte[] val) {
    // A null array is passed on with a count of 0, which SetPayloadRange turns into BindPolicy.hc.
    SetPayloadRange(val, 0, val != null ? val.Length : 0);
  }
  public void SetPayloadRange(byte[] val, int idx, int cnt) {
    // Null input or a zero count resets payload to BindPolicy.hc; otherwise BufferHelper.F builds
    // the payload from cnt bytes starting at idx.
    if (val == null || cnt == 0) {
      payload = BindPolicy.hc;
      return;
    }    
    payload = BufferHelper.F(val, idx, cnt);
  }

  // The allowed list of file extensions (patterns)
  public string[] GetPromptText(){
    return extensions;
  }
  public void SetExtensions(string[] val){
    // The flag is raised on every call, even for the same list, which is how ListDirectory learns
    // that its event handler set a filter.
    extensionsChanged = true;
    // Null is stored as the shared empty array, so the getter never returns null.
    extensions = val != null ? val : EmptyStrings;
  }

  // The directory that the server is rooted in (notSpecified by default)
  public string GetUsername() {
    return rootDirectory;
  }
  public void SetRootDirectory(string val) {
    // An empty value skips the LocalFile step and leaves local file access switched off.
    if (val.Length > 0) {
      LocalFile lf = new LocalFile(val);
      try {
        val = lf.f();
        // A result ending in "/" or "\" loses that single last character, so "D:\srv\" is stored
        // as "D:\srv".
        if (val.EndsWith("\\") || val.EndsWith("/")) {
          val = BufferHelper.G(val, 0, val.Length - 1);
        }
      }
      catch(System.IO.IOException e) {
        // IO failures while resolving the directory reach the caller as a ConnectionException
        // wrapping the original exception.
        throw new ConnectionException(e);
      }
    }
    rootDirectory = val;  
  }
  public bool CloseSocket() {
    // True only when a root directory is set; every worker uses this to decide whether to touch
    // local files.
    return rootDirectory.Length > 0;  
  }

  // Whether the session is restricted to the default directory (notSpecified by default)
  public bool GetSendTimeout() {
    return restrictToBase;
  }
  public void SetRestrictToBase(bool val) {
    restrictToBase = val;  
  }
  
  // Whether Symbolic links encountered by the Read request are resolved (to their target).
  // This has no effect on the Write request.
  public bool GetServerBanner() {
    return resolveLinks;
  }
  public void SetConnected(bool val) {
    resolveLinks = val;  
  }
  
  // The default directory. Relative request paths are resolved against it.
  public string GetTimeoutSeconds() {
    return baseDirectory;
  }
  public void SetBaseDirectory(string val) {
    // The value is combined with "/" through PathUtil.k before it is stored; ResolvePath and
    // ResolveLocalPath join relative paths onto it.
    baseDirectory = PathUtil.k("/", val, true);
  }
  private string NextHandleId() {
    // The increment happens under the hm lock, so two callers asking at once still get different
    // ids.
    lock (hm) {
      return "" + (++handleCounter);
    }
  }

  public string DisconnectAll() {
    return user;
  }
  public void SetWorkingPath(string val) {
    // Records the authenticated user name; DisconnectAll returns it and every Notify call passes
    // it to the server.
    user = val;
  }
  
  // The long name of the current entry.
  public string GetAuthPrompts() {
    return currentLongName;
  }
  public void SetOwnerName(string val) {
    currentLongName = val;  
  }

  // Maximum number of files to include in a single READDIR response.
  public int GetServiceName() {
    return maxNamesPerReply;
  }
  public void SetBatchSize(int val) {
    maxNamesPerReply = val;
  }

  // Custom error message that will be sent in the response.
  public string GetErrorMessage() {
    return errorMessage;
  }
  public void SetErrorMessage(string val) {
    errorMessage = val;
  }

  /// <summary>
  /// Waits until no other send is in progress and IsReady() holds, then marks sending under the hm
  /// lock before writing.
  /// </summary>
  private void SendSftpPacket(SftpPacket p) {
    lock (hm) {
      while (sending) ML();
      while (sending || !IsReady()) ML();
      sending = true; 
    }
    try {
      // Fills the length slot that NewPacket reserved with p.u() - 4, the packet size without the
      // slot itself; a 13-byte packet gets 9.
      p.d(0, p.u() - 4);
      SendChannelData(GetCurrentEntry(), p.p(), 0, p.u());  // This sends the packet
    }
    finally {
      // Runs even if the send throws, so the packet is logged and sending is always cleared;
      // otherwise every later send would wait forever.
      LogPacket(p, true);
      lock (hm) {
        sending = false;
        CollectionHelper.G(hm);
      }
    }
  }

  protected internal RemoteEntry GetCurrentEntry() {
    // With no bound channel this returns null without asking the server.
    if (CurrentPath == null || CurrentPath.Length == 0) {
      return null;
    } else return server.GetChannel(CurrentPath);
  } 

  protected internal byte ReadPacketType(SftpPacket p) {
    // The packet as built by ProcessIncomingBytes holds no length prefix, so the type byte sits at
    // offset 0.
    return p.S(0);
  }
  
  // Construct a packet of the specified type.
  private SftpPacket NewPacket(byte type) {
    SftpPacket r = new SftpPacket();
    // The reserved slot is filled in by SendSftpPacket just before the packet is sent, so the type
    // always follows it.
    r.oh(0);  // Reserve space for packet length
    r.og(type);
    return r;
  }
  
  private string[] ReadExtensionStrings(SftpPacket p) {
    // First counts the remaining strings by stepping 4 bytes plus each string's length from p.N()
    // up to p.u(); strings "ab" and "xyz" take 6 then 7 bytes, giving k = 2. Exactly k strings are
    // then read.
    int k = 0;
    int i = p.N();
    while (i < p.u()) {
      int strlen = p.f(i);
      i += 4 + strlen;
      k++;
    }
    string[] r = new string[k];
    for (int j = 0; j < k; j++) {
      r[j] = p.ow("UTF-8");
    }
    return r;
  }

  /// <summary>
  /// Gives the default text for a STATUS reply; codes without a case, such as 4, get "Server
  /// error.".
  /// </summary>
  private string GetStatusMessage(int statusCode) {
    switch (statusCode) {
      case 0: return "OK";                                                                                                                   
      case 1: return "End of file reached.";             
      case 2: return "File does not exist.";               
      case 3: return "Permission denied.";               
      case 5: return "Bad message received.";   
      case 6: return "No connection.";                   
      case 7: return "Connection lost";                  
      case 8: return "Operation not supported.";         
      case 9: return "The handle value was invalid.";     
      case 10: return "The file path does not exist or is invalid.";
      case 11: return "File already exists.";             
      case 12: return "The file is on read-only media, or the media is write protected.";
      case 13: return "The requested operation cannot be completed because there is nomedia available in the drive.";            
      case 14: return "Out of space.";      
      case 15: return "Quota exceeded.";
      case 16: return "The principal specified is unknown.";
      case 17: return "The file could not be opened because it is locked by another process.";       
      case 18: return "The directory is not empty.";
      case 19: return "The specified file is not a directory.";     
      case 20: return "The filename is not valid.";
      case 21: return "Too many symbolic links.";
      case 22: return "The file cannot be deleted.";
      case 23: return "One of the parameters was invalid.";
      case 24: return "The specified file is a directory.";
      case 25:
      case 26: return "The byte range could not be locked.";
      case 27: return "An operation was attempted on a file for which a delete operation is pending.";
      case 28: return "File is corrupt.";
      case 29: return "The specified owner is not valid.";
      case 30: return "The specified group is not valid.";
      case 31: return "The byte range lock could not be obtained.";
      default: return "Server error.";
    } 
  }

  // Return a status code to the client.
  private void SendStatus(int requestId, int statusCode) {
    // Text set through SetErrorMessage is used for exactly one reply and then cleared; otherwise
    // the default for the code is sent, so code 2 sends "File does not exist.".
    if (errorMessage.Length == 0) {
      errorMessage = GetStatusMessage(statusCode);
    }
    // 101 is SSH_FXP_STATUS: request id, status code, message and language tag.
    SftpPacket r = NewPacket(101);
    r.oh(requestId); 
    r.oh(statusCode); // Reason code
    r.C(errorMessage, "UTF-8");  // Message  
    errorMessage = "";
    r.oA(languageTag);  // Language tag
    SendSftpPacket(r);
  }
  
  /// <summary>
  /// Writes one entry of a NAME reply: the virtual path, a long name for versions below 4, and then
  /// the attributes.
  /// </summary>
  private void WriteName(SftpPacket container, EntryAttributes attrs, string path, string virtPath) {
    container.C(virtPath, "UTF-8"); // Filename
    string longname;
    if (version < 4) {
      // A long name supplied by an event handler, passed in as path, wins. Otherwise one is built
      // as "<permissions> 1 <owner or 0> <group or 0> <size> <modified as MMM d HH:mm>
      // <virtPath>", or the bare virtual path is used when there are no attributes.
      if (path.Length > 0) {
        container.C(path, "UTF-8");
      } else {
        longname = virtPath;
        if (attrs != null) {
          longname = attrs.GetPermissionString() + " 1";
          longname += " " + (attrs.GetOwnerId().Length > 0 ? attrs.GetOwnerId() : "0");
          longname += " " + (attrs.GetGroupName().Length > 0 ? attrs.GetGroupName() : "0");
          longname += " " + attrs.GetSize();
          longname += " " + DateFormatter.f(new System.DateTime(TimeUtil.x(attrs.GetModifyTime())), "MMM d HH:mm") + " " + virtPath;
        }
        container.C(longname, "UTF-8");
      }
    }
    // Attributes are always written; a missing set is replaced by an empty EntryAttributes so the
    // entry keeps its full layout.
    if (attrs == null) attrs = new EntryAttributes();
    attrs.Write(container, version);
  }
  
  // Must be called after the Size attribute is available.
  private void UpdateAttributeFlags(EntryAttributes attrs){
    // Overwrites any earlier flags with the fixed value 4799; for versions below 4, extra
    // permission bits are added according to attrs.GetVersion().
    attrs.SetFlags(4799);
    if (version < 4) {
      if (attrs.GetVersion() == 2) {
        attrs.SetPermissions(attrs.GetPermissions() | 0x4000);
      }
      if (attrs.GetVersion() == 1) {
        attrs.SetPermissions(attrs.GetPermissions() | 0x8000);
      }
    }
  }
  
  private void LogPacket(SftpPacket p, bool sending) {
    // Does nothing unless dE() is true.
    if (!dE()) return;
    LogMessage(SftpClient.FormatPacketLog(p, sending, false));
  }

  // Process a packet received from the client.
  protected internal void DispatchPacket(SftpPacket p) {
    // Loops on ML() until busy can be taken under the hm lock, so packets are processed strictly
    // one at a time even if DispatchPacket is entered again before the previous request has
    // finished.
    while (true) {
      lock(hm) {
        if (!busy) {
          busy = true;
          break;
        }
      }
      ML(); // Wait for the current request to finish
    }
    // Reset the current status so that we know it has 
    // not been set.
    statusText = "";
    try {
      // Log
      LogPacket(p, false);
      // Type numbers follow SFTP: 1 INIT, 3 OPEN, 4 CLOSE, 5 READ, 6 WRITE, 7 LSTAT, 8 FSTAT, 9
      // SETSTAT, 10 FSETSTAT, 11 OPENDIR, 12 READDIR, 13 REMOVE, 14 MKDIR, 15 RMDIR, 16 REALPATH,
      // 17 STAT, 18 RENAME.
      switch (ReadPacketType(p)) {
        case 1: HandleInit(p);
              break;
        case 16:
              HandleCreateFile(p);
              break;
        case 11:
              HandleOpenDirectory(p);
              break;
        case 12:
              HandleReadDirectory(p);
              break;
        case 4:
              HandleRemoveFile(p);
              break;
        case 7:
        case 8:    
        case 17:
              HandleStat(p);
              break;
        case 13:
              HandleRemoveDirectory(p);
              break;
        case 18:
              HandleRename(p);
              break;
        case 15:
              HandleCheckDirectory(p);
              break;
        case 14:
              HandleMakeDirectory(p);
              break;
        case 9:    
        case 10:
              HandleSetAttributes(p);
              break;
        case 3:
              HandleOpenFile(p);
              break;
        case 5:
              HandleRead(p);
              break;
        case 6:
              HandleWrite(p);
              break;
        default:
              LogMessage("Received unsupported SFTP packet type: " + ReadPacketType(p) + ".");
              // Any other type is answered with status 8, "Operation not supported.".
              SendStatus(p.V(), 8);
              break;
      }
    }
    // Mark the request as finished.
    finally {
      // Released in finally, so a handler that throws does not block every later request.
      lock (hm) {
        busy = false;
      }
    }
  }

  // Initialization request 
  // SSH_FXP_INIT: byte: type, uint32: version, ...
  protected internal void HandleInit(SftpPacket p){
    // Send SSH_FXP_VERSION
    int prefVersion = p.V();
    // A requested version of 0 or less is treated as 1; a client asking for 6 while maxVersion is
    // 4 gets 4.
    if (prefVersion <= 0) prefVersion = 1;
    version = System.Math.Min(prefVersion, maxVersion);
    LogMessage("Negotiated SFTP protocol draft version: " + version);
    
    // Reply with the supported version and extenssions
    SftpPacket resp = NewPacket(2);
    resp.oh(version);
    // Version 4 and above also advertise the "newline" extension, with its value taken from
    // server.GetExclusiveAddress().
    if (server != null && version > 3) {
      resp.oA("newline");
      resp.oA(server.GetExclusiveAddress());
    }
    SendSftpPacket(resp);
  }
  
  // Resolve a path.
  // SSH_FXP_REALPATH: byte: type, uint32: requestId, string: path, ...
  protected internal void HandleCreateFile(SftpPacket p){
    int requestId = p.V();
    string path = p.ow("UTF-8");
    // pflags defaults to 1 when the request carries no control value; extension strings are read
    // only while p.s() is still positive.
    int pflags = 1;
    string[] strs = EmptyStrings;
    int[] errcode;
    string[] virtpath;
    SftpPacket resp;
    if (p.s() > 0) pflags = p.Y();
    if (p.s() > 0) {
      strs = ReadExtensionStrings(p);
    }
    errcode = new int[1];
    virtpath = new string[1];
    virtpath[0] = "";
    currentAttributes = new EntryAttributes();
    // The event handler may replace the resolved path in virtpath[0] or set errcode; attributes
    // are looked up only after that.
    CreateFileHandle(path, pflags, strs, virtpath, errcode);
    if (errcode[0] == 0) {
      OpenFile(virtpath[0], false, 0, currentAttributes, errcode);
      // Only with pflags 3 does a failed attribute lookup become status 2; for any other value the
      // name is returned anyway, with whatever attributes were gathered.
      if (pflags == 3 && errcode[0] != 0) { 
        SendStatus(requestId, 2);
      } else {   
        // 104 is SSH_FXP_NAME; REALPATH always answers with exactly one entry.
        resp = NewPacket(104);
        resp.oh(requestId);
        resp.oh(1); // Count
        WriteName(resp, currentAttributes, currentLongName, virtpath[0]);
        SendSftpPacket(resp);
      }
    } else {
      SendStatus(requestId, errcode[0]);
    }
  }
  
  // Open a directory.
  // SSH_FXP_OPENDIR: byte: type, uint32: requestId, string: path
  protected internal void HandleOpenDirectory(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    string[] virtpath;
    int[] errcode;
    SftpPacket resp;
    errcode = new int[1];
    virtpath = new string[1];
    virtpath[0] = "";
    // On success virtpath[0] receives the id of the registered directory handle, which is returned
    // in a HANDLE (102) reply.
    ListDirectory(virtPath, virtpath, errcode);
    if (errcode[0] == 0) {      
      resp = NewPacket(102);
      resp.oh(requestId);
      resp.oA(virtpath[0]);
      SendSftpPacket(resp);
    } else {
      SendStatus(requestId, errcode[0]);
    }
  }
  

  // Close a handle.
  // SSH_FXP_CLOSE: byte: type, uint32: requestId, string: handle
  protected internal void HandleRemoveFile(SftpPacket p){
    int requestId = p.V();
    // CloseHandle sets errcode 9 when no such handle is open; success is reported as status 0.
    string path = p.c();
    int[] errcode;
    errcode = new int[1];
    CloseHandle(path, errcode);
    SendStatus(requestId, errcode[0]);
  }
  
  // Read the entries of an open directory.
  // SSH_FXP_READDIR: byte: type, uint32: requestId, string: handle
  protected internal void HandleReadDirectory(SftpPacket p){
    int requestId = p.V();
    string path = p.c();
    int[] errcode;
    string[] virtpaths;
    EntryAttributes[] arrAttr;
    string[] longnames;
    string[] asPath;
    int filecount, i;
    SftpPacket resp;
    errcode = new int[1];
    virtpaths = new string[1];
    virtpaths[0] = "";
    // One slot per possible entry; each ReopenFile call fills the next slot, and currentLongName
    // is copied right away because the next call overwrites it.
    arrAttr = new EntryAttributes[maxNamesPerReply];
    longnames = new string[maxNamesPerReply];
    asPath = new string[maxNamesPerReply];
    filecount = maxNamesPerReply;
    for (i = 0; i < maxNamesPerReply; i++) {
      arrAttr[i] = new  EntryAttributes();
      ReopenFile(path, virtpaths, arrAttr[i], errcode);
      longnames[i] = virtpaths[0];
      asPath[i] = currentLongName;
      // Stops at end of listing (1) or an invalid handle (9). With 450 entries and the default of
      // 200, replies carry 200, 200 and 50 names, and the next READDIR gets status 1.
      if(errcode[0] == 1 || errcode[0] == 9) {
        filecount=i;
        break;
      }
    }
    // When no entry was gathered, the stored code is sent as a status; with maxNamesPerReply at 0
    // the loop never runs and status 0 is sent.
    if(filecount > 0) {
      resp = NewPacket(104);
      resp.oh(requestId);
      resp.oh(filecount);
      for (i = 0; i < filecount; i++) {
        WriteName(resp, arrAttr[i], asPath[i], longnames[i]);
      }
      SendSftpPacket(resp);
    }
    else {
      SendStatus(requestId, errcode[0]);
    }
  }
  
  // Return status and atributes of a file.
  // SSH_FXP_STAT, SSH_FXP_LSTAT: byte: type, uint32: requestId, string: path
  // SSH_FXP_FSTAT: byte: type, uint32: requestId, string: handle
  protected internal void HandleStat(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    // Versions up to 3 carry no flags field, so 65535, with all 16 bits set, is passed on.
    int flags = 65535;
    bool stat;
    int[] errcode;
    SftpPacket resp;
    if (version > 3) {
      flags = p.V();
    }
    // FSTAT (8) names a handle instead of a path, so OpenFile looks it up in the handle table.
    stat = (ReadPacketType(p) == 8);
    errcode = new int[1];
    currentAttributes = new EntryAttributes();
    OpenFile(virtPath, stat, flags, currentAttributes, errcode);
    if (errcode[0] == 0) {
      // 105 is SSH_FXP_ATTRS; only the attributes follow the request id.
      resp = NewPacket(105);
      resp.oh(requestId);
      currentAttributes.Write(resp, version);
      SendSftpPacket(resp);
    } else {
      SendStatus(requestId, errcode[0]);
    }
  }
  
  // Set the attributes of a file or of an open file.
  // SSH_FXP_SETSTAT: byte: type, uint32: requestId, string: path, ATTRS: attrs
  // SSH_FXP_FSETSTAT: byte: type, uint32: requestId, string: handle, ATTRS: attrs
  protected internal void HandleSetAttributes(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    // FSETSTAT (10) names a handle; SETSTAT (9) names a path.
    bool utimes = (ReadPacketType(p) == 10);
    // The attributes are parsed from the rest of the packet according to the negotiated version.
    currentAttributes = new EntryAttributes(p, version);
    int[] errcode; 
    errcode = new int[1];
    ApplyAttributes(virtPath, utimes, currentAttributes, errcode);
    SendStatus(requestId, errcode[0]);
  }
  

  // Make a directory.
  // SSH_FXP_MKDIR: byte: type, uint32: requestId, string: path, ATTRS: attrs
  protected internal void HandleMakeDirectory(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    currentAttributes = new EntryAttributes(p, version);
    int[] errcode; 
    errcode = new int[1];
    CreateDirectory(virtPath, currentAttributes, errcode);
    SendStatus(requestId, errcode[0]);
  }
  
  // Rename a file.
  // SSH_FXP_RENAME: byte: type, uint32: requestId, string: path, string: new path
  protected internal void HandleRename(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    string newPath = p.ow("UTF-8");
    int flags = 0;
    int[] errcode;
    // Only version 4 and above send rename flags; older clients get 0.
    if (version > 3) {
      flags = p.V();
    }
    errcode = new int[1];
    RenameFile(virtPath, newPath, flags, errcode);
    SendStatus(requestId, errcode[0]);
  }
  
  // Remove a file.
  // SSH_FXP_REMOVE: byte: type, uint32: requestId, string: path
  protected internal void HandleRemoveDirectory(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    int[] errcode;
    errcode = new int[1];
    RemoveFile(virtPath, errcode);
    SendStatus(requestId, errcode[0]);
  }
  
  // Remove a directory.
  // SSH_FXP_RMDIR: byte: type, uint32: requestId, string: path
  protected internal void HandleCheckDirectory(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    int[] errcode;
    errcode = new int[1];
    RemoveDirectory(virtPath, errcode);
    SendStatus(requestId, errcode[0]);
  }

  // Open the file with the named path.
  // SSH_FXP_OPEN: byte: type, uint32: requestId, string: filename, uint32: flags, ATTRS: attrs
  protected internal void HandleOpenFile(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.ow("UTF-8");
    int flags = 0;
    int autocreateMode;
    int[] errcode;
    string[] filepath;
    SftpPacket resp;
    // Version 5 and above carry an extra field before autocreateMode; for older versions flags
    // stays 0.
    if (version >= 5) { 
      flags = p.V();
    }
    autocreateMode = p.V();
    currentAttributes = new  EntryAttributes(p, version);
    errcode = new int[1];
    filepath = new string[1];
    filepath[0] = "";
    // On success filepath[0] holds the handle id returned in the HANDLE reply.
    OpenFileForWrite(virtPath, flags, autocreateMode, currentAttributes, filepath, errcode);
    if (errcode[0] == 0) {
      resp = NewPacket(102);
      resp.oh(requestId);
      resp.oA(filepath[0]); // Handle
      SendSftpPacket(resp);
    } else {
      SendStatus(requestId, errcode[0]);
    }
  }
  
  // Read from an open file.
  // SSH_FXP_READ: byte: type, uint32: requestId, string: handle, uint64 offset, uint32: length
  protected internal void HandleRead(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.c();
    long offset = p.O();
    int length = p.V();
    int[] errcode;
    SftpPacket resp;
    // Reset first so that a failed read cannot send data left over from an earlier READ or WRITE.
    payload = BindPolicy.hc;
    errcode = new int[1];
    ReadFileData(virtPath, offset, length, errcode);
    if (errcode[0] == 0) {
      resp = NewPacket(103);
      resp.oh(requestId);
      resp.oX(payload);
      SendSftpPacket(resp);
    } else {
      SendStatus(requestId, errcode[0]);
    }
  }
  
  // Write a file.
  // SSH_FXP_WRITE: byte: type, uint32: requestId, string: handle, uint64: offset, string: data
  protected internal void HandleWrite(SftpPacket p){
    int requestId = p.V();
    string virtPath = p.c();
    long offset = p.O();
    // Stored in the shared payload field, which WriteFileData reads, so this must happen before
    // that call.
    payload = p.j();
    int[] errcode; 
    errcode = new int[1];
    WriteFileData(virtPath, offset, errcode);
    SendStatus(requestId, errcode[0]);
  }
  
  protected internal override void NotifyChannelClosed(RemoteEntry msAuth){
    // Forgetting the channel when it closes makes GetCurrentEntry return null from then on.
    if (BufferHelper.w(CurrentPath, msAuth.F())) {
      CurrentPath = "";
    }
    base.NotifyChannelClosed(msAuth); 
  }
  
  protected internal override void SendChannelRequest(RemoteEntry msAuth, SftpPacket input){
    // Data on other channels goes to the base connection; data on this session's channel feeds the
    // SFTP packet reader.
    if (!CurrentPath.Equals(msAuth.F())) {
      base.SendChannelRequest(msAuth, input);
    }
    else ProcessData(input.j());    
  }
  
  // Copies at most length bytes and returns the number of bytes copied.
  private static int CopyBytes(byte[] src, int srcPos, byte[] dest, int destPos, int length) {
    // Clamps the count to the bytes left in src: a 10-byte src with srcPos 8 and length 5 copies 2
    // and returns 2.
    length = System.Math.Min(src.Length - srcPos, length);
    ArrayCopier.F(src, srcPos, dest, destPos, length);
    return length;
  }

  protected internal void ProcessData(byte[] buf) {
    ProcessIncomingBytes(buf);
  }

  /// <summary>
  /// The framing state survives between calls, so packets may be split or merged across reads in
  /// any way.
  /// </summary>
  protected internal void ProcessIncomingBytes(byte[] buf) {
    int len = buf.Length;
    int i = 0, n = 0;
    // Example: a packet whose length field says 6 arrives as 3 bytes, then 7. The first call
    // stores 3 length bytes and returns. The second call copies the fourth length byte, switches
    // to state 1, copies the 6 body bytes and dispatches the packet.
    while (len > 0) {  // Continue until there is no data left to process.
      switch(readState) {
        case 0:
          // Read packet length.
          n = System.Math.Min(len, 4 - lengthBytesRead);
          i += CopyBytes(buf, i, lengthBytes, lengthBytesRead, n);
          lengthBytesRead += n;
          len -= n;
          if (lengthBytesRead < 4) {
            break;  // Do not have even 4 bytes
          }
          // We received the length bytes.
          packetLength = BufferHelper.H(lengthBytes, 0);
          // A negative length drops the partial prefix and discards the rest of this buffer,
          // leaving state 0 for the next read.
          if (packetLength < 0) {
            lengthBytesRead = 0;
            return;  // Malformed length; discard the rest of the data
          }
          packetBytesRead = 0;
          readState = 1;
          break;
        case 1:
          n = System.Math.Min(len, packetLength - packetBytesRead);
          // Example: the buffer holds 4096 bytes, packetLength is 10000, 4000 bytes are held and
          // 2000 arrive. The new size is max(8192, 6000) = 8192, capped by packetLength; a later
          // overflow grows it to min(10000, 16384) = 10000.
          if (packetBytesRead + n > this.packetBuffer.Length) {
            // Grow the buffer as data arrives rather than up front.
            long grownSize = System.Math.Max((long)this.packetBuffer.Length * 2, (long)packetBytesRead + n);
            byte[] grown = new byte[(int)System.Math.Min((long)packetLength, grownSize)];
            ArrayCopier.F(this.packetBuffer, 0, grown, 0, packetBytesRead);
            this.packetBuffer = grown;
          }
          i += CopyBytes(buf, i, this.packetBuffer, packetBytesRead, n);
          packetBytesRead += n;
          len -= n;
          if (packetBytesRead == packetLength) {
            SftpPacket p = new SftpPacket(this.packetBuffer, 0, packetLength);
            p.Y(); // reset to beginning of packet for parsing
            // The reader goes back to state 0 before dispatching, so bytes after this packet in
            // buf are read as the next length prefix.
            lengthBytesRead = 0;
            readState = 0;
            // Dispatch happens inline, so the reply is sent before the rest of buf is processed.
            DispatchPacket(p);
          }
          break;
      }
    }
  }
  
  /// <summary>
  /// Assigns a fresh id and stores the handle under the key hand.W() returns, all under the hm
  /// lock.
  /// </summary>
  private void RegisterHandle(FileHandle hand) {
    lock (hm) {
      hand.H(NextHandleId());
      CollectionHelper.d(handles, hand.W(), hand); 
    } 
  }

  // Assigns the new handle with specified handle key.
  private void RegisterHandleWithKey(FileHandle hand, string key) {
    // Same as RegisterHandle, but with a key supplied by the open event handler.
    lock (hm) {
      hand.H(key);
      CollectionHelper.d(handles, hand.W(), hand); 
    }
  }

  protected internal FileHandle FindHandle(string k) {
    return (FileHandle)CollectionHelper.k(handles, k);
  }

  private void UnregisterHandle(FileHandle hand) {
    // Takes no lock itself; CloseHandle calls it while holding hm.
    handles.Remove(hand.W());
  }

  private void CloseAllHandles(){
    System.Collections.IEnumerator it;
    string k;
    FileHandle h;
    lock (hm) {
      it = CollectionHelper.H(handles);  
      try {
        while (it.MoveNext()) {
          k = (string)it.Current;
          h = (FileHandle)CollectionHelper.k(handles, k);
          // An exception ends the loop without propagating, and the table is cleared either way.
          h.b();
        }
      } catch (System.Exception){
      }
      handles.Clear();  
    }
  }
  
  // Adds the working directory to the path if the path is not absolute
  protected internal string ResolvePath(string path) {
    // A relative path is joined onto the base directory by PathUtil.k; absolute paths are kept as
    // given.
    if (!PathUtil.I(path))  {
      path = PathUtil.k(GetTimeoutSeconds(), path, true);
    }
    // When restrictToBase is on and PathUtil.O holds for the path and the base, the path is
    // replaced by the base directory itself.
    if (restrictToBase && PathUtil.O(path, GetTimeoutSeconds())) {
      path = GetTimeoutSeconds();
    }
    return PathUtil.Y(path);
  }

  // Transform a virtual path to a physical path
  protected internal string ResolveLocalPath(string path) {
    if (!PathUtil.I(path))  {
      path = PathUtil.k(GetTimeoutSeconds(), path, true);
    }
    if (restrictToBase && PathUtil.O(path, GetTimeoutSeconds())) {
      path = GetTimeoutSeconds();
    }
    // Same virtual resolution as ResolvePath, then PathUtil.F combines the result with the root
    // directory to give the local path.
    return PathUtil.F(GetUsername(), path);
  }
  
  public void ReportException(ConnectionException e) {
    // Errors are reported only when a server host is attached.
    if (server != null) server.RaiseErrorEvent(GetConnectionId(), e.k(), e.F());
  }
  
  public override void RaiseDisconnectEvent(int time, string peer) {
    CloseAllHandles();
    base.RaiseDisconnectEvent(time, peer);
  }
  
  protected internal override void ForwardAuthentication(string user, string pwd, string alg, string fp, bool[] accept, bool[] saveChangesToDB, string[] principals, string extra) {
    string[] principal;
    // The auth handler may put a virtual directory into principal[0]; on acceptance it becomes the
    // session's base directory.
    principal = new string[] {""};
    if (server != null) {
      server.FireUserAuthRequest(GetConnectionId(), user, pwd, alg, fp, accept, saveChangesToDB, principals, principal, extra);
    }
    // accept must hold at least one element; it is read even when no server host handled the
    // request.
    if (accept[0]) {
      SetBaseDirectory(principal[0]);
      SetWorkingPath(user);
    }
  }

  protected internal void CreateFileHandle(string path, int pflags, string[] attrs, string[] filePath, int[] errCode) {
    // PathUtil.T combines the path with the extension strings before it is resolved.
    path = ResolvePath(PathUtil.T(path, attrs));
    filePath[0] = path; // The event handler may change it.
    NotifyOpenResult(GetConnectionId(), DisconnectAll(), path, pflags, filePath, errCode);
  }
  
  protected internal void OpenFile(string path, bool stat, int fields, EntryAttributes attrs, int[] errCode) {
    string physPath = null;
    FileHandle f;
    // With stat set, path is a handle id and the stored path comes from the handle; unknown ids
    // give status 9.
    if (stat) {
      f = FindHandle(path);
      if (f == null) {
        errCode[0] = 9;
        return;
      }
      physPath = f.I();
    } else {
      physPath = ResolvePath(path);
    }
    // With a root directory, a failed local lookup gives status 2, but the attribute event is
    // still raised and may change the result.
    if (CloseSocket()) {
      try {
        string full = ResolveLocalPath(physPath);
        if (!PathUtil.L(full, attrs, version , resolveLinks)) {
          errCode[0] = 2;
        }
      }
      catch (ConnectionException e){
        errCode[0] = 2;
        ReportException(e);
      }
    }
    // Cleared so that any long name comes only from this lookup's event handler.
    currentLongName = ""; 
    NotifyOpenFile(GetConnectionId(), DisconnectAll(), physPath, fields, attrs, errCode);
    UpdateAttributeFlags(attrs);  
  }
  
  protected internal void ApplyAttributes(string virtPath, bool updateTime, EntryAttributes attrs, int[] errCode) {
    string path = null;
    FileHandle hand;
    // updateTime selects the handle form (FSETSTAT). If hand.N() is false, the attributes go to
    // hand.P and nothing else happens here; CloseHandle later applies any attributes hand.D()
    // returns.
    if (updateTime) {
      hand = FindHandle(virtPath);
      if (hand == null) {
        errCode[0] = 9;  // invalid handle
        return;
      }
      if (!hand.N()) { 
        hand.P(attrs);
        return;
      }
      path = hand.I();
    }
    else {
      path = ResolvePath(virtPath);
    }
    // Local changes happen before the event, so the handler sees errCode already set by a local
    // failure.
    ApplyLocalAttributes(attrs, errCode, path);
    NotifyAttributes(GetConnectionId(), DisconnectAll(), path, attrs, errCode);
  }
  
  private void ApplyLocalAttributes(EntryAttributes attrs, int[] errCode, string path) {
    if (CloseSocket()) {
      try {
        string full = ResolveLocalPath(path);
        PathUtil.V(full, attrs);
      }
      catch( ConnectionException e ) {
        // A ConnectionException gives status 2; any other exception gives status 4 and is reported
        // as a ConnectionException with code 2003.
        errCode[0] = 2;
        ReportException(e);
      }
      catch(System.Exception e) {
        errCode[0] = 4;
        string exmsg = e.Message;
        ReportException(new ConnectionException(2003, exmsg));
      }
    }
  }
  
  protected internal void CreateDirectory(string virtPath, EntryAttributes attrs, int[] errCode){
    // The event runs before any local change, so a handler can refuse the directory by setting
    // errCode.
    virtPath = ResolvePath(virtPath);
    NotifyCreate(GetConnectionId(), DisconnectAll(), virtPath, attrs, errCode);
    if (errCode[0] != 0) return;
    if (CloseSocket()) {
      try {
        string full = ResolveLocalPath(virtPath);
        LocalFile lf = new LocalFile(full);
        lf.j();
        // After creation the attributes go through ApplyAttributes, which also raises the
        // set-attributes event.
        ApplyAttributes(virtPath, false, attrs, errCode);
      }
      catch (System.Exception e )  {
        string exmsg = "Could not create directory \"" + virtPath + "\": " + ConnectionException.Y(e);
        // Any failure while creating gives status 2 and a notice with code 2002.
        errCode[0] = 2;
        OnNotice(2002, exmsg);
      } 
    }
  }
  
  protected internal void RemoveDirectory(string virtPath, int[] errCode){
    virtPath = ResolvePath(virtPath);
    // The handler is asked first and a refusal skips local deletion; a failed local delete gives
    // status 22, "The file cannot be deleted.".
    NotifyRemove(GetConnectionId(), DisconnectAll(), virtPath, errCode);
    if (errCode[0] != 0) return;
    if (CloseSocket()) {
      try {
        string full = ResolveLocalPath(virtPath);
        LocalFile lf = new LocalFile(full);
        if (!lf.r()){
          errCode[0] = 22; //Delete failed
        }
      }
      catch(ConnectionException e) {
        errCode[0] = 2;
        ReportException(e);
      }
    }
  }
  
  protected internal void ListDirectory(string path, string[] filePath, int[] errCode){
    FileHandle hand;
    string physPath;
    string longName;
    try {
      path = ResolvePath(path);
      // Extensions are cleared and extensionsChanged reset before the listing event, so a filter
      // applies only if this event's handler sets one.
      SetExtensions(EmptyStrings);
      hand = new FileHandle(path, true);
      if (CloseSocket()) {
        physPath = ResolveLocalPath(path);
        hand.W(physPath);
        // With a root directory the handle is opened on the local path through hand.t, and its
        // result becomes the status; without one, hand.k() is called instead.
        errCode[0] = hand.t(0, 0, null, version);
      }
      else {
        hand.k();
      }
      extensionsChanged = false;
      NotifyListing(GetConnectionId(), DisconnectAll(), path, errCode);
      if (errCode[0] == 0) {
        // A filter set by the handler is passed to the handle through hand.e, and hand.k() is
        // called again.
        if (extensionsChanged) {
          hand.e(GetPromptText());
          hand.k();
        }
        RegisterHandle(hand);
        SetExtensions(EmptyStrings);
        // The returned id is the key under which the handle was registered.
        filePath[0] = hand.W();
      }
    }
    catch(ConnectionException e) {
      // Failures give status 4, with the text kept in statusText through SetUserName and raised
      // with OnNotice.
      errCode[0] = 4;
      SetUserName(e.F());
      OnNotice(e.k(), e.F());  
    }
    catch (System.Exception e) {
      longName = "Could not get directory listing: " + ConnectionException.Y(e);
      errCode[0] = 4;
      SetUserName(longName);
      OnNotice(-1, longName);
    }
  }
  
  // Returns a single virtpath; errCode[0] is 1 at the end. 
  protected internal void ReopenFile(string path, string[] filePath, EntryAttributes attrs, int[] errCode) {
    FileHandle hand;
    string fullpath;
    // Yields one entry per call while holding hm; READDIR calls it repeatedly until it reports 1.
    lock (hm) {
      hand = FindHandle(path);
      // An unknown id, or one for which hand.l() is false, gives status 9.
      if (hand == null || !hand.l()) {
        errCode[0] = 9;
        return;
      }
      if (hand.N(filePath, attrs, resolveLinks)) {
        // The entry name is joined onto the handle's path so OpenFile can fill the entry's
        // attributes and let its handler set currentLongName.
        fullpath = PathUtil.k(hand.I(), filePath[0], true);
        OpenFile(fullpath, false, 0, attrs, errCode);   
        UpdateAttributeFlags(attrs);
      }
      else errCode[0] = 1;  //SSH_FX_EOF
    }
  }
  
  protected internal void OpenFileForWrite(string path, int pflags, int fields, EntryAttributes attrs, string[] filePath, int[] errCode) { 
    FileHandle hand = null;
    // existed starts true, so without a root directory the rollback in finally never deletes
    // anything.
    bool existed = true;
    string physPath;
    try {
      path = ResolvePath(path);
      hand = new FileHandle(path, false);
      if (CloseSocket()) {
        physPath = ResolveLocalPath(path);
        hand.W(physPath);
        existed = new LocalFile(physPath).k();
        errCode[0] = hand.t(pflags, fields, attrs, version);
        if (errCode[0] == 0) {
          // A generated id is proposed in filePath[0]; the open event may replace it or set an
          // error.
          filePath[0] = NextHandleId();
          hand.H(filePath[0]);
        }
      }
      else {
        hand.k();
      }
      NotifyOpenHandle(GetConnectionId(), DisconnectAll(), path, pflags, fields, attrs, filePath, errCode);
      if (errCode[0] == 0) {
        // If BufferHelper.Hi is false for the id in filePath[0], that id becomes the key;
        // otherwise the handle is registered under a fresh id, which is then returned.
        if (!BufferHelper.Hi(filePath[0])) RegisterHandleWithKey(hand, filePath[0]);
        else {
          RegisterHandle(hand); 
          filePath[0] = hand.W();
        }
      }
    }
    catch(ConnectionException e) {
      errCode[0] = 4;
      SetUserName(e.F());
      OnNotice(e.k(), e.F());
    }
    catch (System.Exception e) {
      string tmp;
      tmp = "Could not open file: " + ConnectionException.Y(e);
      SetUserName(tmp); // let OnError event handle this message
      errCode[0] = 4;
      OnNotice(-1, tmp);
    }
    finally {
      //Roll back any changes
      if (errCode[0] != 0 && hand != null){
        try {
          hand.b(); //Release any resources so we can delete
          LocalFile f = new LocalFile(hand.T());
          if (!existed && f.k()) {
            f.r();
          }
        }
        catch (System.Exception) {/*Not much we can do - the error may have been caused by the delete anyways.*/}  
      }
    }
  }
  
  protected internal void CloseHandle(string handle, int[] errCode){
    FileHandle hand;
    EntryAttributes attrs;
    // Under hm: release the handle, apply any attributes hand.D() returns, drop the handle from
    // the table, then raise the close event, whose handler can still change errCode.
    lock (hm) {
      hand = FindHandle(handle);
      if (hand == null) {
        errCode[0] = 9;
        return;  
      }
      hand.b();
      attrs = hand.D();
      if (attrs != null) {
        ApplyLocalAttributes(attrs, errCode, hand.I());
      }
      UnregisterHandle(hand);
      NotifyClose(GetConnectionId(), DisconnectAll(), hand.I(), hand.W(), errCode);
    }
  }
  
  protected internal void ReadFileData(string handle, long offset, int length, int[] errCode){
    FileHandle hand;
    int ret;
    string m;
    lock (hm) {
      hand = FindHandle(handle);
      // No handle, or a handle for which hand.l() is true, gives status 9.
      if (hand == null || hand.l()) {
        errCode[0] = 9;
        return;
      }
      // When hand.e() is true the local read is skipped and only the read event runs.
      if (!hand.e()) {
        if (!hand.Q()) {  // Can't read from the file.
          errCode[0] = 9;
          return;
        }
        // A negative length gives status 5, "Bad message received.".
        if (length < 0) {
          errCode[0] = 5;  // Bad message
          return;
        }
        try {
          // Read in chunks so that memory use follows the data actually read.
          System.IO.MemoryStream data = new System.IO.MemoryStream();
          // Example: a length of 100000 uses a 32768-byte chunk, asks for 32768 three times and
          // then 1696 with a new array; a short or empty read ends the loop early. ret is used as
          // the count of bytes filled.
          byte[] chunk = new byte[System.Math.Min(length, 32768)];
          int total = 0;
          while (total < length) {
            int want = System.Math.Min(chunk.Length, length - total);
            byte[] part = want == chunk.Length ? chunk : new byte[want];
            ret = hand.V(part, offset + total);
            if (ret <= 0) break;
            data.Write(part, 0, ret);
            total += ret;
            if (ret < want) break;
          }
          // Nothing read means end of file (status 1); a length of 0 always ends here because the
          // loop never runs.
          if (total == 0) {
            errCode[0] = 1;
          } else {
            payload = data.ToArray();
          }
        }
        catch (System.IO.IOException e) {
          m = "Can't read from file \"" + hand.I() + "\": " + ConnectionException.Y(e);
          OnNotice(305, m);
          errCode[0] = 4;  // failure
          SetUserName(m);
        }
      }
      // The read event runs after the local read with errCode as set so far, and can still change
      // it.
      this.NotifyRead(GetConnectionId(), DisconnectAll(), handle, offset, length, errCode);
    }
  }
  
  protected internal void WriteFileData(string handle, long offset, int[] errCode) {
    FileHandle hand;
    string m;
    lock (hm) {
      hand = FindHandle(handle);
      if (hand == null || hand.l()) {
        errCode[0] = 9;  // invalid handle
        return;
      }
      // When hand.e() is true the local write is skipped and only the write event runs.
      if (!hand.e()) {
        if (!hand.O()) {  // Can't write to the file.
          errCode[0] = 9;
          return;
        }
        try {
          // Writes the payload stored by HandleWrite at the given offset.
          hand.P(payload, offset);
        }
        catch (System.IO.IOException e) {
          m = "Can't write to file \"" + hand.I() + "\": " + ConnectionException.Y(e);
          OnNotice(304, m);
          errCode[0] = 4;  // failure
          SetUserName(m);
        }
      }
      this.NotifyWrite(GetConnectionId(), DisconnectAll(), handle, offset, errCode);
    }
  }
  
  protected internal void RenameFile(string oldVirtPath, string newVirtPath, int flags, int[] errCode){
    oldVirtPath = ResolvePath(oldVirtPath);
    newVirtPath = ResolvePath(newVirtPath);
    // The local rename is tried first; the rename event always runs afterwards with the resulting
    // errCode.
    if (CloseSocket()) {
      try {
        string oldPath = ResolveLocalPath(oldVirtPath);
        string newPath = ResolveLocalPath(newVirtPath);
        LocalFile f = new LocalFile(oldPath);
        if(!f.a(new LocalFile(newPath))) {
          errCode[0] = 4; //failure - operation failed for some reason
          SetUserName("Cannot rename file \"" + oldVirtPath + "\" to \"" + newVirtPath + "\".");
        }
      }
      catch (ConnectionException e) {
        errCode[0] = 2;
        ReportException(e);
      }
    }
    this.NotifyRename(GetConnectionId(), DisconnectAll(), oldVirtPath, newVirtPath, flags, errCode);
  }
  
  protected internal void RemoveFile(string virtPath, int[] errCode){
    virtPath = ResolvePath(virtPath);
    // The removal event runs first and a refusal skips the local delete; a failed delete gives
    // status 4.
    NotifyRemoveDirectory(GetConnectionId(), DisconnectAll(), virtPath, errCode);
    if (errCode[0] != 0) return;
    if (CloseSocket()) {
      try {
        string full = ResolveLocalPath(virtPath);
        LocalFile lf = new LocalFile(full);
        if (!lf.r()){
          errCode[0] = 4; //failure
        }
      }
      catch(ConnectionException e) {
        errCode[0] = 4;
        SetUserName(e.F());
        ReportException(e);  
      }
    }
  }
  
  /// <summary>
  /// Each Notify method forwards to the matching server event when a host is attached; errCode and
  /// filePath are arrays so handlers can pass results back.
  /// </summary>
  protected internal void NotifyOpenResult(string c, string u, string path, int pflags, string[] filePath, int[] errCode){
    if (server != null) server.FireResolvePath(c, u, path, pflags, filePath, errCode);
  }
  
  protected internal void NotifyOpenFile(string c, string u, string path, int fields, EntryAttributes attrs, int[] errCode){
    if (server != null) server.FireGetAttributes(c, u, path, fields, attrs, errCode);
  }
  
  protected internal void NotifyAttributes(string c, string u, string path, EntryAttributes attrs, int[] errCode){
    if (server != null) server.FireSetAttributes(c, u, path, attrs, errCode);
  }
  
  protected internal void NotifyCreate(string c, string u, string path, EntryAttributes attrs, int[] errCode){
    if (server != null) server.FireDirCreate(c, u, path, attrs, errCode);
  }
  
  protected internal void NotifyRemove(string c, string u, string path, int[] errCode){
    if (server != null) server.FireDirRemove(c, u, path, errCode);
  }

  protected internal void NotifyListing(string c, string u, string path, int[] errCode){
    if (server != null) server.FireDirList(c, u, path, errCode);
  }

  protected internal void NotifyOpenHandle(string c, string u, string path, int pflags, int fields, EntryAttributes attrs, string[] filePath, int[] errCode){
    if (server != null) server.FireFileOpen(c, u, path, pflags, fields, attrs, filePath, errCode);
  }
  
  protected internal void NotifyClose(string c, string u, string handle, string path, int[] errCode){
    if (server != null) server.FireFileClose(c, u, handle, path, errCode);
  }

  protected internal void NotifyRead(string c, string u, string handle, long offset, int length, int[] errCode){
    if (server != null) server.FireFileRead(c, u, handle, offset, length, errCode);
  }
  
  protected internal void NotifyWrite(string c, string u, string handle, long offset, int[] errCode){
    if (server != null) server.FireFileWrite(c, u, handle, offset, errCode);
  }

  protected internal void NotifyRename(string c, string u, string oldPath, string newPath, int flags, int[] errCode){
    if (server != null) server.FireFileRename(c, u, oldPath, newPath, flags, errCode);
  }
  
  protected internal void NotifyRemoveDirectory(string c, string u, string path, int[] errCode){
    if (server != null) server.FireFileRemove(c, u, path, errCode);
  }
  /// <summary>
  /// Shared zero-length array used wherever no strings are present.
  /// </summary>
  private static string[] EmptyStrings = new string[0];  // no items
}
}

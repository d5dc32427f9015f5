/*
 * Holds two unrelated helpers. DateFormatter wraps a DateTime. Its static Parse tries a fixed list
 * of en-US formats and can shift the result by an hour for daylight saving, while Format renders
 * dates and removes the colon from numeric offsets. ConnectionContext extends BindPolicy with
 * per-connection state that is read and set by name through GetSetting: timers counted against
 * ArrayCopier.t(), a stack of master threads, GUI detection, and optional recording of traffic as
 * Expect-style script lines to a file, an in-memory buffer, or both. Timer and thread changes in
 * SetTimeout, GetServiceName and ProcessTimeout take a lock on hm.
 */
using System;
using System.Windows.Forms;
namespace SftpServer {
internal sealed class DateFormatter {
  private System.DateTime value;
  public static string FormatNow(string format) {
    return new DateFormatter().FormatLocal(format);
  }
  internal static System.DateTime Parse(string text) {
    return Parse(text, true);
  }
  internal static System.DateTime Parse(string text, bool adjustDaylight) {
    return Parse(text, Formats, adjustDaylight);
  }
  /// <summary>
  /// Tries every pattern in formats with en-US names, allowing surrounding whitespace, and turns
  /// any parse failure into 202. With adjustDaylight, the registry is checked unless it disables
  /// automatic daylight changes or the key is missing. A date in daylight time while the current
  /// time is not moves back one hour, and the reverse case moves forward one hour. Errors during
  /// this adjustment are ignored, and the parsed value is kept.
  /// </summary>
  internal static System.DateTime Parse(string text, string[] formats, bool adjustDaylight) {
    try {
      System.DateTime result = System.DateTime.ParseExact(text, formats, FormatInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
      if (adjustDaylight) {
        try {
          Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation");
          if (key != null) {
            bool autoDaylightDisabled = (int)key.GetValue("DisableAutoDaylightTimeSet", 0) == 1;
            if (!autoDaylightDisabled) {
              System.TimeZone zone = System.TimeZone.CurrentTimeZone;
              if (zone.IsDaylightSavingTime(result) && !zone.IsDaylightSavingTime(System.DateTime.Now)) {
                result = result.AddHours(-1);
              }
              else if (!zone.IsDaylightSavingTime(result) && zone.IsDaylightSavingTime(System.DateTime.Now)) {
                result = result.AddHours(1);
              }
            }
            key.Close();
          }
        }
        catch {
          ;
        }
      }
      return result;
    }
    catch (Exception) {
      throw new ConnectionException(202, "Date string is in an unknown format.");
    }
  }
  /// <summary>
  /// ParseExact tries these in order. The one-letter entries are standard .NET patterns, such as R
  /// for RFC 1123 and s for sortable.
  /// </summary>
  public static string[] Formats = {
                                  "ddd, d MMM yy HH:mm:ss zzz",
                                  "ddd, d MMM yyyy HH:mm:ss zzz",
                                  "d MMM yy HH:mm:ss zzz",
                                  "d MMM yyyy HH:mm:ss zzz",
                                  "MM/dd/yyyy HH:mm:ss",
                                  "ddd, d MMM yy HH:mm:ss zz",
                                  "ddd, d MMM yyyy HH:mm:ss zz",
                                  "ddd, d MMM yy HH:mm:ss zzz",
                                  "ddd, d MMM yyyy HH:mm:ss zzz",
                                  "ddd, d MMM yy HH:mm:ss z",
                                  "ddd, d MMM yyyy HH:mm:ss z",
                                  "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
                                  "dddd, MMMM dd, yyyy h:mm:ss tt",
                                  "dddd, MMMM dd yyyy h:mm tt",
                                  "R",
                                  "s",
                                  "U",
                                  "u",
                                  "G",
                                  "g",
                                  "F",
                                  "f",
                                  "yyMMddHHmmssZ",
                                  "yyyyMMddHHmmssZ",
                                  "yyMMddHHmmsszzzz",
                                  "yyyyMMddHHmmsszzzz",
                                  "yyyyMMddHHmmssffff",
                                  "dd-MMM-yyyy HH:mm:ss"
                              };
  /// <summary>
  /// The pattern and replacement given to VersionMatcher.R join the hours and minutes of a numeric
  /// offset, for example +02:00 into +0200. An unusable format string raises 202.
  /// </summary>
  internal static string Format(System.DateTime date, string format) {
    try {
      string text = date.ToString(format, FormatInfo);
      return VersionMatcher.R(text, "([+-]\\d\\d):(\\d\\d)", "$1$2");
    }
    catch (Exception) {
      throw new ConnectionException(202, "Could not understand date format string.");
    }
  }
  private static System.Globalization.DateTimeFormatInfo FormatInfo = new System.Globalization.CultureInfo("en-US").DateTimeFormat;
  public static DateFormatter Now() {
    return new DateFormatter();
  }
  public DateFormatter() : this(System.DateTime.Now) { }
  public DateFormatter(System.DateTime date) {
    this.value = date;
  }
  public DateFormatter(string text) : this(Parse(text)) { }
  /// <summary>
  /// Treats the value as milliseconds since the Unix epoch in UTC and stores it as local time.
  /// ToUnixMilliseconds performs the reverse conversion.
  /// </summary>
  public DateFormatter(long milliseconds) {
    System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
    epoch = epoch.AddMilliseconds(milliseconds);
    value = epoch.ToLocalTime();
  }
  public override string ToString() {
    return FormatLocal("MM/dd/yyyy HH:mm:ss");
  }
  public string FormatLocal(string format) {
    return Format(GetValue(), format);
  }
  public System.DateTime GetValue() {
    return this.value;
  }
  public long ToUnixMilliseconds() {
    System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
    return (long)(value.ToUniversalTime() - epoch).TotalMilliseconds;
  }
  public string FormatUtc(string format) {
    return Format(value.ToUniversalTime(), format);
  }
  public int GetYear() {
    return value.Year;
  }
  /// <summary>
  /// Changes this instance and returns it, so calls can be chained.
  /// </summary>
  public DateFormatter AddMilliseconds(long milliseconds) {
    value = value.AddMilliseconds(milliseconds);
    return this;
  }
  public DateFormatter AddSeconds(int seconds) {
    value = value.AddSeconds(seconds);
    return this;
  }
  public int CompareTo(DateFormatter other) {
    return GetValue().CompareTo(other.GetValue());
  }
}
internal class ConnectionContext : BindPolicy {
  protected internal pt pendingTask = null;
  /// <summary>
  /// timeout is multiplied by timeoutScale (seconds by default, milliseconds when the scale is 1)
  /// and counted from timeoutStart. A start of 0 means the timer is off, and idleInterval with
  /// idleStart follows the same rule.
  /// </summary>
  protected internal int timeout = 0;
  protected internal long timeoutStart = 0L;
  protected internal bool absoluteTimeout = false;
  protected internal int timeoutScale = 1000;
  protected internal int idleInterval = 0;
  protected internal long idleStart = 0L;
  protected internal System.Threading.Thread masterThread = null;
  private ConnectionIdQueue threadStack = new ConnectionIdQueue();
  protected internal bool synchronizeEvents = false;
  private bool useMasterThread = true;
  private bool guiAvailable = false;
  private bool useCustomEventQueue = true;
  private string recordFile = "";
  private CertFileWriter recordWriter = null;
  protected internal ReceiveBuffer2 recordBuffer = null;
  private string threadCulture = "";
  private string threadUICulture = "";
  /// <summary>
  /// GUI availability starts as true when a SynchronizationContext is current. The return skips the
  /// fallback, so DefaultGuiAvailable applies only when that check throws. A ConnectionException
  /// from S is ignored.
  /// </summary>
  internal ConnectionContext(object owner) : base(owner) {
    try {
      try {
        S(!(System.Threading.SynchronizationContext.Current == null));
        return;
      }
      catch (Exception) { ;
      }
      S(DefaultGuiAvailable);
    }
    catch (ConnectionException) { ;
    }
  }
  protected internal void SetUseMasterThread(bool enabled) {
    useMasterThread = enabled;
  }
  protected internal bool GetServerBanner() {
    return useMasterThread;
  }
  protected internal void SetSynchronizeEvents(bool enabled) {
    synchronizeEvents = enabled;
  }
  protected internal bool GetSendTimeout() {
    return synchronizeEvents;
  }
  internal void GetProtocolVersion() {
    if (useMasterThread) {
      PushMasterThread(CollectionHelper.D());
    }
  }
  internal System.Threading.Thread GetExpectedHostKey() {
    return this.masterThread;
  }
  /// <summary>
  /// Hands the previous master thread to threadStack before replacing it, so DisconnectAll can
  /// restore it. Passing the thread that is already master changes nothing.
  /// </summary>
  internal void PushMasterThread(System.Threading.Thread thread) {
    if (!(this.masterThread == thread)) {
      threadStack.r(this.masterThread);
      this.masterThread = thread;
    }
  }
  /// <summary>
  /// Pairs with PushMasterThread. The entry at threadStack's last index, as k() reports it, becomes
  /// masterThread and is then passed to M. With no entries, masterThread becomes null.
  /// </summary>
  internal void DisconnectAll() {
    if (threadStack.k() > 0) {
      this.masterThread = (System.Threading.Thread)threadStack.x(threadStack.k() - 1);
      threadStack.M(threadStack.k() - 1);
    }
    else {
      masterThread = null;
    }
  }
  public string GetRemoteFile() {
    return this.threadCulture;
  }
  public void SetThreadCulture(string culture) {
    this.threadCulture = culture;
  }
  public string ListenLoop() {
    return this.threadUICulture;
  }
  public void OnSshStatus(string culture) {
    this.threadUICulture = culture;
  }
  /// <summary>
  /// Each branch returns the current value as text when setting.I() is true. Otherwise it applies
  /// the value carried by setting and returns an empty string. Names that match no branch go to
  /// BindPolicy.
  /// </summary>
  protected internal override string GetSetting(SettingReader setting) {
    if (setting.I("AbsoluteTimeout")) {
      if (setting.I()) {
        return "" + CloseSocket();
      }
      SetExclusiveAddress(setting.w());
    }
    else if (setting.I("UseMasterThread")) {
      if (setting.I()) {
        return "" + this.GetServerBanner();
      }
      SetUseMasterThread(setting.w());
    }
    else if (setting.I("SynchronizeEvents")) {
      if (setting.I()) {
        return "" + GetSendTimeout();
      }
      SetSynchronizeEvents(setting.w());
    }
    else if (setting.I("TimeoutInMilliseconds")) {
      if (setting.I()) {
        return "" + (timeoutScale == 1);
      }
      timeoutScale = setting.w() ? 1 : 1000;
    }
    else if (setting.I("GuiAvailable")) {
      if (setting.I()) {
        return "" + c();
      }
      S(setting.w());
    }
    else if (setting.I("RecordToFile")) {
      if (setting.I()) {
        return GetTimeoutSeconds();
      }
      IsValidVersionString(setting.r());
    }
    else if (setting.I("RecordToString")) {
      if (setting.I()) return recordBuffer == null ? "" : BufferHelper.Hb(recordBuffer.f());
      // Only "on" creates a fresh buffer, and any other value discards what was recorded.
      if (BufferHelper.w(setting.C(), "on")) {
        recordBuffer = new ReceiveBuffer2();
      }
      else recordBuffer = null;
    }
    else if (setting.I("UseCustomAWTEventQueue")) {
      if (setting.I()) {
        return "" + Stop();
      }
      SetUseCustomEventQueue(setting.w());
    }
    else if (setting.I("ThreadCulture")) {
      if (setting.I()) {
        return GetRemoteFile();
      }
      SetThreadCulture(setting.r());
    }
    else if (setting.I("ThreadUICulture")) {
      if (setting.I()) {
        return ListenLoop();
      }
      OnSshStatus(setting.r());
    }
    else {
      return base.GetSetting(setting);
    }
    return "";
  }
  public virtual void SetExclusiveAddress(bool enabled) {
    this.absoluteTimeout = enabled;
  }
  public virtual bool CloseSocket() {
    return this.absoluteTimeout;
  }
  public void IsValidVersionString(string path) {
    this.recordFile = path;
  }
  public string GetTimeoutSeconds() {
    return this.recordFile;
  }
  /// <summary>
  /// Stores the value and calls CollectionHelper.G with hm while still holding the lock. The
  /// running timer is not restarted here.
  /// </summary>
  public virtual void SetTimeout(int seconds) {
    object syncRoot;
    System.Threading.Monitor.Enter(syncRoot = hm);
    try {
      this.timeout = seconds;
      CollectionHelper.G(hm);
    }
    finally {
      System.Threading.Monitor.Exit(syncRoot);
    }
  }
  public int GetConnectionId() {
    return this.timeout;
  }
  public void SetIdleInterval(int interval) {
    this.idleInterval = interval;
    GetBacklog();
  }
  public int GetTarget() {
    return this.idleInterval;
  }
  public bool Stop() {
    return this.useCustomEventQueue;
  }
  public void SetUseCustomEventQueue(bool enabled) {
    this.useCustomEventQueue = enabled;
  }
  /// <summary>
  /// Under the lock, when synchronizeEvents is on and useMasterThread permits, the thread from
  /// CollectionHelper.D becomes master. Both timers then restart and hj is cleared.
  /// </summary>
  internal void GetServiceName() {
    object syncRoot;
    System.Threading.Monitor.Enter(syncRoot = hm);
    try {
      if (this.synchronizeEvents) {
        GetProtocolVersion();
      }
      GetAuthPrompts();
      this.hj = null;
    }
    finally {
      System.Threading.Monitor.Exit(syncRoot);
    }
  }
  /// <summary>
  /// Each start is set only when its interval is non-zero. Otherwise it stays 0, which marks that
  /// timer as off.
  /// </summary>
  internal virtual void GetAuthPrompts() {
    GetBacklog();
    this.timeoutStart = this.timeout == 0 ? 0L : ArrayCopier.t();
  }
  internal virtual void GetBacklog() {
    this.idleStart = this.idleInterval == 0 ? 0L : ArrayCopier.t();
  }
  public virtual void OnDisconnect() {
    WaitForCompletion();
  }
  internal virtual void WaitForCompletion() {
    object syncRoot;
    System.Threading.Monitor.Enter(syncRoot = hm);
    try {
      r(new ConnectionException(301, "Interrupted."));
      CollectionHelper.G(hm);
    }
    finally {
      System.Threading.Monitor.Exit(syncRoot);
    }
  }
  private static bool DefaultGuiAvailable = true;
  /// <summary>
  /// Builds an assembly-qualified name for System.Web's HttpContext from the runtime's major and
  /// minor version and reads its static Current property. Returns null when the type or property is
  /// absent.
  /// </summary>
  private object GetHttpContext() {
    System.Version version = System.Environment.Version;
    string typeName = "System.Web.HttpContext, System.Web, Version=" + version.Major + "." + version.Minor + ".0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    System.Type type = System.Type.GetType(typeName);
    if (type != null) {
      System.Reflection.PropertyInfo property = type.GetProperty("Current");
      if (property != null) {
        return property.GetValue(null, null);
      }
    }
    return null;
  }
  private object TryGetHttpContext() {
    try {
      return GetHttpContext();
    }
    catch {
      return null;
    }
  }
  public override void Dispose2(bool disposing) {
    if (disposing && !base.j) {
      WaitForCompletion();
    }
  }
  /// <summary>
  /// A request for true becomes false when a current HttpContext is found through reflection.
  /// </summary>
  public override void S(bool available) {
    object syncRoot;
    System.Threading.Monitor.Enter(syncRoot = hm);
    try {
      this.guiAvailable = available;
      if (available) {
        this.guiAvailable = TryGetHttpContext() == null;
      }
    }
    finally {
      System.Threading.Monitor.Exit(syncRoot);
    }
  }
  public override bool c() {
    return this.guiAvailable;
  }
  /// <summary>
  /// The idle timer always restarts. The overall timer restarts only when it is running and
  /// AbsoluteTimeout is off, so with AbsoluteTimeout the limit counts from the first start.
  /// </summary>
  public virtual void RestartTimeout(int amount) {
    GetBacklog();
    if (!this.absoluteTimeout && this.timeoutStart != 0L) {
      GetAuthPrompts();
    }
  }
  public void Yield() {
    ProcessTimeout(50);
  }
  /// <summary>
  /// Computes timeoutStart + timeout * timeoutScale minus the current ArrayCopier.t() reading.
  /// Example: timeout 30 with scale 1000 and start S gives S + 30000 minus now, and once that is
  /// negative, ProcessTimeout throws 201. With no timer running, 100 is passed instead.
  /// </summary>
  internal void ProcessRemainingTimeout() {
    int remaining = this.timeoutStart == 0L ? 100 : (int)(this.timeoutStart + timeout * timeoutScale - ArrayCopier.t());
    ProcessTimeout(remaining);
  }
  /// <summary>
  /// Calls L before and after one step. Windows Forms messages are pumped only when a GUI is
  /// available and this thread runs a message loop. CollectionHelper.p receives hm and at most 20:
  /// 35 gives 20, 7 gives 7, and 0 skips the call.
  /// </summary>
  internal virtual void ProcessTimeout(int remaining) {
    object syncRoot;
    System.Threading.Monitor.Enter(syncRoot = hm);
    try {
      if (remaining < 0) {
        throw new ConnectionException(201, "Timeout.");
      }
      L();
      if (guiAvailable && System.Windows.Forms.Application.MessageLoop) {
        System.Windows.Forms.Application.DoEvents();
      }
      if (remaining > 0) {
        CollectionHelper.p(hm, remaining > 20 ? 20 : remaining);
      }
      L();
    }
    finally {
      System.Threading.Monitor.Exit(syncRoot);
    }
  }
  /// <summary>
  /// Closes any earlier recording file, then opens recordFile when it is set, shared for reading
  /// and writing. An IOException becomes 303.
  /// </summary>
  internal void StartRecording() {
    StopRecording();
    if (this.recordFile.Length > 0) {
      try {
        this.recordWriter = new CertFileWriter(this.recordFile, true, System.IO.FileShare.ReadWrite);
      }
      catch (System.IO.IOException) {
        throw new ConnectionException(303, "Error opening file to record.");
      }
    }
    if (recordBuffer != null) {
      recordBuffer.w();
    }
  }
  /// <summary>
  /// An IOException from L is ignored, and the writer reference is always dropped so a later
  /// StartRecording begins cleanly.
  /// </summary>
  internal void StopRecording() {
    if (this.recordWriter != null) {
      try {
        try {
          this.recordWriter.L();
        }
        catch (System.IO.IOException) { }
      }
      finally {
        this.recordWriter = null;
      }
    }
  }
  internal void WriteRecord(byte[] bytes) {
    if (this.recordWriter != null) {
      try {
        this.recordWriter.oK(bytes);
      }
      catch (System.IO.IOException) {
        throw new ConnectionException(304, "Error writing recorded data to file.");
      }
    }
    if (this.recordBuffer != null) {
      this.recordBuffer.a(bytes);
    }
  }
  internal void Record(int direction, byte[] buffer, int offset, int count) {
    Record(direction, buffer, offset, count, "");
  }
  /// <summary>
  /// Writes nothing unless a file or buffer is recording and there are bytes or text to record.
  /// Direction 0 emits an expect -exact line and direction 1 a send -nonewline line, each quoting
  /// the buffer bytes and then the text. Other directions emit nothing.
  /// </summary>
  internal void Record(int direction, byte[] buffer, int offset, int count, string text) {
    if ((this.recordWriter != null || this.recordBuffer != null) && (count > 0 || text.Length > 0)) {
      switch (direction) {
      case 0:
        WriteRecord(BufferHelper.HX("\r\nexpect -exact \""));
        EncodeBase64(BufferHelper.F(buffer, offset, count));
        EncodeBase64(BufferHelper.HK(text));
        WriteRecord(BufferHelper.HX("\"\r\n"));
        break;
      case 1:
        WriteRecord(BufferHelper.HX("\r\nsend -nonewline \""));
        EncodeBase64(BufferHelper.F(buffer, offset, count));
        EncodeBase64(BufferHelper.HK(text));
        WriteRecord(BufferHelper.HX("\"\r\n"));
        break;
      }
    }
  }
  /// <summary>
  /// Writes bytes as the body of a double-quoted Tcl string. CR, LF and characters from space to
  /// 'z' pass through, with a backslash added before \ $ " [ and ]. Every other byte becomes a
  /// three-digit octal escape: 0x1B gives \033, and 0xC8 gives \310 from bits 7-6, 5-3 and 2-0.
  /// </summary>
  internal void EncodeBase64(byte[] bytes) {
    byte[] single = new byte[1];
    for (int i = 0; i < bytes.Length; i++) {
      char current = (char)bytes[i];
      bool printable = current == '\n' || current == '\r' || (current >= ' ' && current <= 'z');
      if (!printable) {
        int code = bytes[i];
        string escaped = "\\" + ((code >> 6) & 7) + ((code >> 3) & 7) + (code & 7);
        WriteRecord(BufferHelper.HX(escaped));
      }
      else {
        if (current == '\\' || current == '$' || current == '"' || current == '{' || current == '}' || current == '[' || current == ']') {
          WriteRecord(BufferHelper.HX("\\"));
        }
        single[0] = bytes[i];
        WriteRecord(single);
      }
    }
  }
  internal static string[] RecordSources = {"CLIENT", "SERVER", "INFO"};
}
}

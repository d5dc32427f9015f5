/*
 * Keeps a connection's incoming bytes in a circular receive buffer and cuts them into messages for
 * subclasses, and routes outgoing writes either through an attached DataFilter or to the
 * subclass's raw writer. Received bytes enter through BufferIncoming or CommitBytes, which advance
 * writePos and call ProcessReceive; DrainBuffer then cuts lines, delimited records or size-capped
 * chunks starting at readOffset and hands each one to OnMessage. Most framing setters take
 * syncRoot and re-run ProcessReceive, so data already buffered is reframed at once. When
 * connectionState reaches 2 and the buffer is empty, the filter is reset and OnClosed fires.
 * Subclasses supply the transport by overriding the virtual methods whose base versions throw
 * NotSupportedException.
 */
using System;

namespace SftpServer {
internal abstract class ConnectionBase : BindPolicy, IConnection {
  ////////
  // Private Fields
  ////////
  private int connectMode;
  private bool keepAlive;

  ////////
  // Protected Fields
  ////////
  protected ConnectionContext owner = null;
  protected System.Net.Sockets.Socket socket = null;
  protected System.Net.Sockets.Socket pendingSocket = null;
  protected bool writeBypass = false;
  protected bool blockingMode = true;
  protected int userValue = 0;
  protected bool autoReceive = true;
  /// <summary>
  /// Circular buffer of 65537 bytes. One slot is always kept free, so readOffset == writePos means
  /// empty and at most 65536 bytes can be unread.
  /// </summary>
  protected byte[] receiveBuffer = null;
  /// <summary>
  /// readOffset is the start of unread data, scanPos is how far framing has already searched, and
  /// writePos is where the next received byte goes. All three wrap through WrapIndex.
  /// </summary>
  protected int readOffset = 0;
  protected int scanPos = 0;
  protected int writePos = 0;
  /// <summary>
  /// 0, 1 and 2 are the states tested here: IsOpened treats 1 as open, and a zero-byte commit sets
  /// 2, which DrainBuffer treats as the remote side having finished.
  /// </summary>
  protected int connectionState = 0;
  protected bool hasReceivedData = false;
  protected bool isClosing = false;
  protected System.Threading.Thread workerThread = null;
  protected ConnectionException lastError = null;
  protected bool isEnabled = false;
  protected bool pendingClose = false;
  protected bool readingAllowed = true;

  ////////
  // Private Fields
  ////////
  private bool paused = false;
  private bool handshake = false;
  private bool suspended = false;
  private int maxReadSize = 2048;
  private int readLimit = 0;
  /// <summary>
  /// Holds 13 or 10 after ReadLine ends a line, so the next drain can skip the LF of a CR LF pair;
  /// -1 when there is nothing to skip.
  /// </summary>
  private int lineTerminator = -1;
  /// <summary>
  /// bytesInWindow, windowStart and lastWindowReset form the measuring window that GetTransferRate
  /// divides to get bytes per second.
  /// </summary>
  protected long bytesInWindow = 0;
  private long rateLimit = 0;
  private long windowStart = 0;
  protected long lastWindowReset = 0;
  /// <summary>
  /// Re-entrancy guard for DrainBuffer, because OnMessage handlers may call setters that trigger
  /// ProcessReceive again.
  /// </summary>
  private bool processing = false;
  private byte[] delimiter = BindPolicy.EmptyBytes;
  private bool logging = false;
  private bool keepAttached = false;
  /// <summary>
  /// hasStagedData tells CommitBytes to deliver bytes from receiveBuffer at readOffset instead of
  /// stagingBuffer. isDetached tells it to move staged bytes back into the receive buffer and drop
  /// the filter.
  /// </summary>
  protected bool hasStagedData = false;
  protected bool isDetached = false;
  protected DataFilter protocol = null;
  protected byte[] stagingBuffer = null;

  public ConnectionBase(ConnectionContext context, System.Net.Sockets.Socket pending, Object state) : base(state) {
    owner = context;
    pendingSocket = pending;
    receiveBuffer = new byte[65537];
  }

  /// <summary>
  /// Drops the current connection through the close path before storing the new socket as pending,
  /// so OnClosed fires for the old one first.
  /// </summary>
  public void SetSocket(object value) {
    this.Disconnect(false, false);
    socket = null;
    pendingSocket = (System.Net.Sockets.Socket) value;
  }

  public object GetSocket() {
    return socket;
  }

  /// <summary>
  /// Turning auto-receive back on drains anything that built up while it was off.
  /// </summary>
  public void SetAutoReceive(bool value) {
    lock (syncRoot) {
      autoReceive = value;
      if (value) {
        ProcessReceive();
      }
    }
  }

  public bool IsPaused() {
    return paused;
  }

  public void SetPaused(bool value) {
    paused = value;
  }

  public bool HasHandshake() {
    return handshake;
  }

  public void SetHandshake(bool value) {
    handshake = value;
  }

  public bool IsSuspended() {
    return suspended;
  }

  public void SetSuspended(bool value) {
    lock (syncRoot) {
      suspended = value;
      if (autoReceive) {
        ProcessReceive();
      }
    }
  }

  public byte[] GetDelimiter() {
    lock (syncRoot) {
      return delimiter;
    }
  }

  public void SetDelimiter(byte[] value) {
    lock (syncRoot) {
      delimiter = value;
      if (autoReceive) {
        ProcessReceive();
      }
    }
  }

  public int GetMaxReadSize() {
    lock (syncRoot) {
      return maxReadSize;
    }
  }

  /// <summary>
  /// Clamped to Length - 1 (65536), the most unread bytes the circular buffer can hold, so a chunk
  /// of maxReadSize can always fill up.
  /// </summary>
  public void SetMaxReadSize(int value) {
    lock (syncRoot) {
      if (value >= receiveBuffer.Length) value = receiveBuffer.Length - 1;
      maxReadSize = value;
      if (autoReceive) {
        ProcessReceive();
      }
    }
  }

  public int GetReadLimit() {
    lock (syncRoot) {
      return readLimit;
    }
  }

  public void SetReadLimit(int value) {
    lock (syncRoot) {
      readLimit = value;
      if (autoReceive) {
        ProcessReceive();
      }
    }
  }

  public bool IsEnabled() {
    return isEnabled;
  }

  /// <summary>
  /// Enabling or disabling cancels any deferred close that DrainBuffer would otherwise carry out
  /// once the buffer empties.
  /// </summary>
  public void SetEnabled(bool value) {
    pendingClose = false;
    isEnabled = value;
  }

  public int GetUserValue() {
    return userValue;
  }

  public bool GetKeepAlive() {
    return keepAlive;
  }

  public void SetKeepAlive(bool value) {
    keepAlive = value;
  }

  public long GetRateLimit() {
    return rateLimit;
  }

  public void SetRateLimit(long value) {
    rateLimit = value;
  }

  public bool IsReadingAllowed() {
    return readingAllowed;
  }

  public void SetReadingAllowed(bool value) {
    readingAllowed = value;
  }

  public void ProcessReceive() {
    this.DrainBuffer(true);
  }

  /// <summary>
  /// With connect true, this opens the transport. wait=true sets connectMode 0 and pumps owner
  /// events until the state becomes 1, and throws 1120 if the socket vanishes meanwhile. With
  /// connect false, it closes: if a socket exists, the filter is reset and OnClosed fires.
  /// </summary>
  public void Disconnect(bool connect, bool wait) {
    if (connect) {
      connectMode = wait ? 0 : 1;
      writeBypass = false;
      try {
        OpenTransport();
        if (connectMode == 0) {
          while (!IsOpened()) {
            if (socket == null) {
              throw new ConnectionException(1120, "Connection dropped by remote host.");
            }
            owner.DoEvents();
          }
        }
      }
      catch (ConnectionException ex) {
        // A failure after the remote side ended (state 2) with bytes still buffered must still
        // raise OnClosed before the exception propagates.
        bool dropped = (connectionState == 2) && HasUnreadData();
        ResetProtocol();
        if (dropped) {
          OnClosed(lastError);
        }
        throw ex;
      }
    }
    else {
      if (socket == null) {
        return;
      }
      ResetProtocol();
      OnClosed(lastError);
    }
  }

  public void Send(byte[] data) {
    SendChecked(data, 0, data.Length);
  }

  public void SendChecked(byte[] data, int offset, int count) {
    lock (syncRoot) {
      if (socket == null) {
        throw new ConnectionException(1117, "Action impossible while not connected.");
      }
    }
    WriteData(data, offset, count, 1, blockingMode);
  }

  public void SendForced(byte[] data, int offset, int count, int tag) {
    WriteData(data, offset, count, tag, true);
  }

  /// <summary>
  /// A non-forced write succeeds only once writeBypass has been set, and each write clears it
  /// again, so each grant covers one write; otherwise OnWouldBlock fires and error 135 is thrown.
  /// </summary>
  public void WriteData(byte[] data, int offset, int count, int tag, bool force) {
    lock (syncRoot) {
      if ((!writeBypass) && (!force)) {
        OnWouldBlock();
        throw new ConnectionException(135, "Operation would block.");
      }
      writeBypass = false;
    }
    owner.LogData(0, data, offset, count);
    if (protocol != null) {
      protocol.Write(data, offset, count, tag);
    }
    else WriteRaw(data, offset, count, tag, force);
  }

  /// <summary>
  /// Copies count bytes starting at readOffset. When the unread region wraps past the array end, it
  /// is copied in two parts: the tail of the array first, then the rest from index 0.
  /// </summary>
  protected void CopyFromBuffer(byte[] target, int count) {
    if (writePos > readOffset) {
      System.Array.Copy(receiveBuffer, readOffset, target, 0, count);
    }
    else {
      if (readOffset + count <= receiveBuffer.Length) {
        System.Array.Copy(receiveBuffer, readOffset, target, 0, count);
      }
      else {
        System.Array.Copy(receiveBuffer, readOffset, target, 0, receiveBuffer.Length - readOffset);
        int rest = count - (receiveBuffer.Length - readOffset);
        System.Array.Copy(receiveBuffer, 0, target, receiveBuffer.Length - readOffset, rest);
      }
    }
  }

  // Find the delimiter in the receive buffer starting at scanPos.
  // If found, return the data up to the delimiter and move scanPos past it.
  // If the maximum read size is reached first, return that much data.
  // Otherwise return null.
  protected byte[] ReadDelimited(byte[] pattern, ref bool found) {
    int next = scanPos; int step = 0; int length = pattern.Length; byte[] result = null;

    // A read limit above zero can only shrink the cap, never raise it past maxReadSize.
    int count = this.GetMaxReadSize(); // count becomes the number of bytes we want to see.
    if (this.GetReadLimit() > 0) {
      count = Math.Min(this.GetReadLimit(), count);
    }
    // MatchAt only yields a start with at least pattern.Length bytes after it, so a delimiter
    // split across two arrivals is retried from the same scanPos later instead of being half
    // compared.
    while ((next = MatchAt(scanPos, step, length)) != -1) {
      scanPos = next;
      // Bytes scanned since readOffset equal the cap, so that many bytes are returned undelimited;
      // scanPos advances one byte at a time, so the equality check cannot skip past the cap.
      if ((count > 0) && ((this.WrapIndex(scanPos, -readOffset)) == count)) {
        result = new byte[count];
        CopyFromBuffer(result, count);
        break;
      }
      int pos = scanPos;
      int matched = 0;
      while (matched < length && receiveBuffer[pos] == pattern[matched]) {
        pos = WrapIndex(pos, 1);
        matched++;
      }

      if (matched == length) {
        int size = WrapIndex(pos, -readOffset) - length;
        result = new byte[size];
        CopyFromBuffer(result, size);
        scanPos = pos;
        found = true;
        break;
      }
      step = 1;
    }
    return result;
  }

  /// <summary>
  /// Returns start + step (wrapped) if at least length bytes lie between it and writePos, else -1.
  /// With length 0 it always returns the moved index.
  /// </summary>
  protected int MatchAt(int start, int step, int length) {
    int index = WrapIndex(start, step);
    return (WrapIndex(writePos, -index) >= length) ? index : -1;
  }

  /// <summary>
  /// Corrects only one wrap, so delta must stay within plus or minus the buffer length.
  /// </summary>
  protected int WrapIndex(int index, int delta) {
    int n = index + delta;

    if (n < 0) {
      n += receiveBuffer.Length;
    }
    else if (n >= receiveBuffer.Length) {
      n -= receiveBuffer.Length;
    }
    return n;
  }

  /// <summary>
  /// Ends a line at the first CR or LF. For "hi\r\n" the CR is at 2, scanPos becomes 3 and y = 3 -
  /// 0 - 1 = 2, giving "hi" without the terminator.
  /// </summary>
  protected byte[] ReadLine() {
    int n = scanPos;
    int x = 0;
    byte[] lineBytes = null;
    while ((n = MatchAt(scanPos, x, 1)) != -1) {
      scanPos = n;
      int z = receiveBuffer[scanPos];
      if (z == 10 || z == 13) {
        scanPos = WrapIndex(scanPos, 1);
        int y = WrapIndex(scanPos, -readOffset) - 1;
        lineBytes = new byte[y];
        CopyFromBuffer(lineBytes, y);
        lineTerminator = z;
        break;
      }
      x = 1;
    }
    return lineBytes;
  }

  /// <summary>
  /// Returns a full chunk of the capped size whenever that many bytes are waiting. Otherwise it
  /// returns everything only when no delimiter is set; with a delimiter it returns null and waits.
  /// </summary>
  protected byte[] ReadAvailable() {
    byte[] returnBytes;
    int y = this.GetMaxReadSize();
    if (this.GetReadLimit() > 0) {
      y = Math.Min(this.GetReadLimit(), y);
    }
    if (this.WrapIndex(writePos, -readOffset) >= y) {
      returnBytes = new byte[y];
      CopyFromBuffer(returnBytes, y);
      // Resets scanPos to the chunk's end, discarding any partial delimiter scan done past it.
      scanPos = this.WrapIndex(readOffset, y);
      return returnBytes;
    }
    if (delimiter.Length == 0) {
      int z = this.WrapIndex(writePos, -readOffset);
      returnBytes = new byte[z];
      CopyFromBuffer(returnBytes, z);
      scanPos = writePos;
      return returnBytes;
    }
    return null;
  }

  /// <summary>
  /// Counts contiguous free bytes from writePos, not total free space. Example: Length 65537,
  /// readOffset 0, writePos 100 gives 65437 - 1 = 65436, leaving the guard slot empty.
  /// </summary>
  protected int GetFreeSpace() {
    int returnValue;
    if (writePos < readOffset) {
      returnValue = readOffset - writePos - 1;
    }
    else {
      returnValue = receiveBuffer.Length - writePos;
      if (readOffset == 0) {
        returnValue--; // don't want writePos == readOffset.
      }
    }
    return returnValue;
  }

  protected bool HasUnreadData() {
    return (readOffset != writePos);
  }

  protected bool IsOpened() {
    lock (syncRoot) {
      return connectionState == 1;
    }
  }

  /// <summary>
  /// The filter is aborted only in state 1 or another live state, not in 0 or 2. OnReset is always
  /// called, so subclasses must override it, since the base version throws.
  /// </summary>
  protected void ResetProtocol() {
    lock (syncRoot) {
      if (protocol != null) {
        if (connectionState != 0 && connectionState != 2) {
          protocol.Abort();
        }
        protocol = null;
        stagingBuffer = null;
        isDetached = hasStagedData = false;
      }
      OnReset();
    }
  }

  /// <summary>
  /// In waiting connect mode, this wakes threads blocked on syncRoot, then reports a zero read
  /// before raising OnClosing.
  /// </summary>
  protected void CloseInternal() {
    if (connectMode == 0) {
      CollectionHelper.PulseAll(syncRoot);
    }
    owner.ReportRead(0);
    OnClosing(null);
    if (socket != null) {
      OnConnected();
    }
  }

  /// <summary>
  /// Only the first error is kept on the owner, and only in waiting connect mode, so a blocked
  /// caller sees the original failure.
  /// </summary>
  protected void FailWith(ConnectionException error) {
    if (connectMode == 0) {
      if (owner.pendingError == null) {
        owner.pendingError = error;
      }
    }
    OnClosing(error);
    CollectionHelper.PulseAll(syncRoot);
  }

  /// <summary>
  /// Pumps owner events until the measured rate falls to the limit. A rate of -1 means no limit and
  /// returns at once.
  /// </summary>
  protected void ThrottleRate() {
    long rate = GetTransferRate();
    if (rate < 0) {
      return;
    }
    while (rate > rateLimit) {
      owner.DoEvents();
      rate = GetTransferRate();
    }
  }

  /// <summary>
  /// count is how many bytes just arrived. With a filter attached, the filter takes them, and count
  /// is zeroed so writePos does not move. A count of zero means the stream ended and moves a live
  /// connection to state 2.
  /// </summary>
  protected void CommitBytes(int count) {
    try {
      if (count > 0) {
        if (protocol != null) {
          if (hasStagedData) {
            protocol.Deliver(receiveBuffer, readOffset, count);
            hasStagedData = false;
          }
          else {
            protocol.Deliver(stagingBuffer, 0, count);
          }
          count = 0;
        }
        // The filter was detached while bytes sat in stagingBuffer, so they are copied into the
        // receive buffer at writePos and framed like raw input.
        if (isDetached) {
          if (stagingBuffer != null) {
            System.Array.Copy(stagingBuffer, 0, receiveBuffer, writePos, count);
          }
          else {
            count = 0;
          }
          isDetached = false;
          protocol = null;
          stagingBuffer = null;
        }

        if (protocol == null) {
          owner.LogData(1, receiveBuffer, writePos, count);
        }
        writePos = this.WrapIndex(writePos, count);
        hasReceivedData = true;
      }
      else {
        if (connectionState != 0) connectionState = 2;
      }
      ProcessReceive();
    }
    catch (ConnectionException ex) {
      OnFault(ex);
    }
    catch (System.ObjectDisposedException) {
    } // stream can be closed already
    catch (System.Exception ex) {
      OnFault(new ConnectionException(ex));
    }
  }

  /// <summary>
  /// Frames as many messages as the buffer allows, in this order: line mode while suspended, then
  /// the delimiter, then plain chunks. Calls from a thread other than the owner's event thread, or
  /// nested calls, only wake waiters and return.
  /// </summary>
  private void DrainBuffer(bool checkState) {
    if (checkState && (connectionState == 0)) {
      return;
    }
    if (processing || ((owner.eventThread != null) && (System.Threading.Thread.CurrentThread != owner.eventThread))) {
      CollectionHelper.PulseAll(syncRoot);
      return;
    }
    processing = true;
    try {
      // Stops if the socket is replaced during a callback, so bytes from the old connection are
      // not framed under the new one.
      for (System.Net.Sockets.Socket current = socket; (socket == current); ) {
        if (lineTerminator != -1) {
          if (HasUnreadData() == false) {
            break;
          }
          // Skips the LF that follows a CR already used to end a line. If that LF has not arrived
          // yet, lineTerminator is kept and the check happens on the next drain.
          if ((lineTerminator == 13) && (receiveBuffer[scanPos] == 10)) {
            readOffset = scanPos = MatchAt(scanPos, 1, 0);
          }
          lineTerminator = -1;
        }

        if (autoReceive == false) {
          break;
        }

        if (HasUnreadData() == true) {
          byte[] data;
          if (IsSuspended() == true) {
            data = ReadLine();
            if (data != null) {
              readOffset = scanPos;
              owner.ReportRead(data.Length);
              OnMessage(data, true);
              continue;
            }
          }
          if (delimiter.Length != 0) {
            bool found = false;
            data = ReadDelimited(delimiter, ref found);
            if (data != null) {
              readOffset = scanPos;
              owner.ReportRead(data.Length);
              OnMessage(data, found);
              continue;
            }
          }
          data = ReadAvailable();
          if (data != null) {
            readOffset = scanPos;
            owner.ReportRead(data.Length);
            OnMessage(data, false);
            continue;
          }
        }
        // After the remote side ended, leftover bytes that cannot form a message are discarded so
        // the close below can proceed.
        if (checkState && (connectionState == 2)) {
          readOffset = scanPos = writePos;
        }
        break;
      }
    }
    finally {
      processing = false;
      // A close deferred until all buffered data has been delivered is carried out here.
      if (isEnabled && pendingClose && (HasUnreadData() == false)) {
        pendingClose = false;
        this.Disconnect(false, false);
      }
    }
    if (checkState && (connectionState == 2) && (HasUnreadData() == false)) {
      ResetProtocol();
      OnClosed(lastError);
      lastError = null;
    }
    // Still open, so the subclass is asked to receive more.
    if (checkState && (connectionState == 1)) {
      BeginReceive();
    }
  }

  private long GetTransferRate() {
    lock (syncRoot) {
      long returnValue;
      // The window restarts every 60000 ms, even when no limit is set. Example: 120000 bytes over
      // 2000 ms gives 60000 bytes per second.
      long currTime = ArrayCopier.CurrentMillis();
      if ((currTime - lastWindowReset) > 60 * 1000) {
        lastWindowReset = windowStart = currTime;
        bytesInWindow = 0;
      }
      if (rateLimit <= 0) {
        return -1;
      }
      if (currTime - windowStart <= 0) {
        return 0;
      }
      if (bytesInWindow < 0) {
        bytesInWindow = 0;
      }
      returnValue = (long) ((bytesInWindow) / ((currTime - windowStart) / 1000.0));
      return returnValue;
    }
  }

  /// <summary>
  /// The base versions of these transport hooks throw, so a subclass must override each one it
  /// relies on; the hooks further down do nothing by default.
  /// </summary>
  protected virtual bool CheckReadable() {
    throw new System.NotSupportedException();
  }

  protected virtual void OpenTransport() {
    throw new System.NotSupportedException();
  }

  protected virtual void OnReset() {
    throw new System.NotSupportedException();
  }

  public virtual void BeginReceive() {
    throw new System.NotSupportedException();
  }

  public virtual void WriteRaw(byte[] data, int offset, int count, int tag, bool force) {
    throw new System.NotSupportedException();
  }

  public virtual void OnClosing(ConnectionException error) {
    // Do nothing.
  }


  public virtual void OnClosed(ConnectionException error) {
    // Do nothing.
  }

  public virtual void OnMessage(byte[] data, bool complete) {
    // Do nothing.
  }


  public virtual void OnFault(ConnectionException error) {
    // Do nothing.
  }


  public virtual void OnConnected() {
    // Do nothing.
  }


  public virtual void OnWouldBlock() {
    // Do nothing.
  }

  public virtual void OnSent(int tag, byte[] data) {
    // Do nothing
  }

  /// <summary>
  /// Copies only what fits contiguously, so callers must resend the remainder, using the returned
  /// count.
  /// </summary>
  public int BufferIncoming(byte[] data, int offset, int count) {
    int copied = Math.Min(count, this.GetFreeSpace());
    System.Array.Copy(data, offset, receiveBuffer, writePos, copied);
    owner.LogData(1, data, offset, copied);
    writePos = this.WrapIndex(writePos, copied);
    ProcessReceive();
    return copied;
  }

  /// <summary>
  /// The value is stored after the write, and SendTagged later hands it to OnSent as the tag.
  /// </summary>
  public void SendWithTag(byte[] data, int offset, int count, int tag, int value) {
    WriteRaw(data, offset, count, tag, true);
    userValue = value;
  }

  public void SendTagged(byte[] data) {
    OnSent(userValue, data);
  }

  public void OnErrorNotified(ConnectionException error) {
    // Do nothing.
  }

  public void OnIdle() {
    // Do nothing.
  }

  /// <summary>
  /// The next CommitBytes moves staged bytes back into the receive buffer. When closeAfter and the
  /// logging flag are both set, the state also becomes 2 so the connection closes once drained.
  /// </summary>
  public void Detach(bool closeAfter) {
    lock (syncRoot) {
      isDetached = true;
      hasStagedData = false;
      protocol = null;
      CollectionHelper.PulseAll(syncRoot);
    }
    if (!closeAfter || !logging) {
      return;
    }
    connectionState = 2;
  }

  //////////
  // Public Methods
  //////////
  public void PumpOwner() {
    owner.DoEvents();
  }

  public DataFilter GetProtocol() {
    return protocol;
  }

  public void SetLogging(bool value) {
    logging = value;
  }

  public bool IsLogging() {
    return logging;
  }

  public void SetKeepAttached(bool value) {
    keepAttached = value;
  }

  public bool KeepsAttached() {
    return keepAttached;
  }

  /// <summary>
  /// Forces the socket into blocking mode and gives the filter a 20480-byte staging buffer. If
  /// nothing has been received yet, the first commit is delivered from receiveBuffer at readOffset.
  /// </summary>
  public void AttachProtocol(DataFilter filter) {
    socket.Blocking = true;
    stagingBuffer = new byte[20480];
    hasStagedData = !hasReceivedData;
    isDetached = false;
    protocol = filter;
    protocol.Attach(this);
    if (hasReceivedData) {
      processing = false;
      BeginReceive();
    }
  }

  /// <summary>
  /// With keepAttached, this aborts the filter and pumps owner events, while still holding
  /// syncRoot, until the filter clears itself. Otherwise it drops the filter at once and marks it
  /// detached. Either way, the socket's blocking mode is restored afterwards.
  /// </summary>
  public void Release() {
    lock (syncRoot) {
      if (protocol != null) {
        if (keepAttached) {
          protocol.Abort();
        }
        else {
          protocol = null;
          isDetached = true;
          hasStagedData = false;
        }
      }
      while (protocol != null) {
        owner.DoEvents();
      }
    }
    if (socket != null) socket.Blocking = blockingMode;
  }

  public bool HasReceivedData() {
    return hasReceivedData;
  }

  public void SetReceivedData(bool value) {
    hasReceivedData = value;
  }
}
}

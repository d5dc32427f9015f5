/*
 * Holds the state of one file transfer and the attribute record of a remote entry, and converts
 * that record to and from a packet. FileTransfer keeps offsets, byte counts and names, and opens
 * or attaches local streams. Open and AttachStream set up the receiving side, OpenForUpload and
 * AttachUploadStream the sending side, and CloseStreams ends either one and returns the object to
 * idle. EntryAttributes reads its fields from a packet in a fixed order gated by flag bits and the
 * protocol version, and Write emits them in the same order, so the two must change together.
 * IntQueue is a fixed-size first-in, first-out list of ints, removed only from its head, and each
 * FileTransfer carries one.
 */
namespace SftpServer
{
  using System;

  /// <summary>
  /// Keeps ints in insertion order in a fixed array; Push and Remove report success as 0 and
  /// refusal as 1 instead of throwing.
  /// </summary>
  internal sealed class IntQueue
  {
    private int capacity = 128;
    private int[] items = null;
    internal IntQueue()
    {
      // The array is sized from capacity at construction, which is 128 by default.
      items = new int[capacity];
    }


    public EntryAttributes Attributes = default;

    private int count = 0;

    private int limit = 0;


    /// <summary>
    /// Appends at index count. With the array full nothing is stored and 1 is returned, so callers
    /// must check the result; on a default queue the 129th Push returns 1.
    /// </summary>
    public int Push(int value)
    {
      if (count < capacity)
      {
        items[count] = value;
        count++;
        return 0;
      }
      return 1;
    }

    /// <summary>
    /// Removes only when value matches the head, then shifts the rest left by one. With [5, 7, 9],
    /// Remove(5) leaves [7, 9] and returns 0, while Remove(7) changes nothing and returns 1; an
    /// empty queue also returns 1.
    /// </summary>
    public int Remove(int value)
    {
      if (count > 0 && items[0] == value)
      {
        for (int k = 1; k < count; k++)
        {
          items[k - 1] = items[k];
        }
        count--;
        return 0;
      }
      return 1;
    }
    internal int Peek()
    {
      // An empty queue gives -1.
      return count > 0 ? items[0] : -1;
    }
    internal bool IsFull()
    {
      return count == capacity;
    }
    internal int GetCount()
    {
      return count;
    }

    internal int GetLimit()
    {
      return limit;
    }
    internal int SetLimit(int value)
    {
      limit = value;
      return 0;
    }

    internal int SetCapacity(int value)
    {
      capacity = value;
      return 0;
    }

  }

  /// <summary>
  /// Settings and streams for a single transfer; idle is false from the moment a stream is opened
  /// or attached until CloseStreams runs.
  /// </summary>
  internal sealed class FileTransfer
  {
    private byte[] data = null;
    private long offset = 0;
    private long position = 0;

    private long startByte = 0;
    private long bytesTransferred = 0;

    private long length = 0;
    private long totalBytes = 0;

    private bool idle = true;

    private DataSource stream = null;
    private DataSource uploadStream = null;

    /// <summary>
    /// One flag covers both stream and uploadStream, so the latest Open or Attach call decides
    /// whether CloseStreams makes the owned call on either of them.
    /// </summary>
    private bool ownsStream = true;

    private DateFormatter settings = null;

    private string name = "";
    private string localFile = "";

    public IntQueue Queue = new IntQueue();


    internal FileTransfer(string name, byte[] data)
    {
      this.name = name;
      this.data = data;

    }

    public void SetData(byte[] value)
    {
      data = value;
    }
    public byte[] GetData()
    {
      return data;
    }
    public long GetOffset()
    {
      return offset;
    }
    public void SetOffset(long value)
    {
      offset = value;
    }
    public long GetPosition()
    {
      return position;
    }
    public void SetPosition(long value)
    {
      position = value;
    }

    public long GetLength()
    {
      return length;
    }
    public void SetLength(long value)
    {
      length = value;
    }
    public long GetTotalBytes()
    {
      return totalBytes;
    }
    public void SetTotalBytes(long value)
    {
      totalBytes = value;
    }
    public long GetBytesTransferred()
    {
      return bytesTransferred;
    }
    public void SetBytesTransferred(long value)
    {
      bytesTransferred = value;
    }

    public DataSource GetStream()
    {
      return stream;
    }
    public DataSource GetUploadStream()
    {
      return uploadStream;
    }
    public bool IsIdle()
    {
      return idle;
    }

    public DateFormatter GetSettings()
    {
      return settings;
    }
    public void SetSettings(DateFormatter value)
    {
      settings = value;
    }

    public long GetStartByte()
    {
      return startByte;
    }
    public void SetStartByte(long value)
    {
      startByte = value;
    }

    public void SetName(string value)
    {
      name = value;
    }
    public string GetName()
    {
      return name;
    }
    public void SetLocalFile(string value)
    {
      localFile = value;
    }
    public string GetLocalFile()
    {
      return localFile;
    }

    /// <summary>
    /// Each stream is handled in its own block, and IOExceptions from every call are ignored, so
    /// the references are always cleared and the object always returns to idle. The main stream
    /// gets a first call whether owned or not; the upload stream gets only the owned call.
    /// </summary>
    public void CloseStreams()
    {
      if (stream != null)
      {
        try { stream.f(); }
        catch (System.IO.IOException ex)
        {
        }
        if (ownsStream == true)
        {
          try { stream.L(); }
          catch (System.IO.IOException ex) { }
        }
        stream = null;
      }
      if (uploadStream != null)
      {
        if (ownsStream == true)
        {
          try { uploadStream.L(); }
          catch (System.IO.IOException ex) { }
        }
        uploadStream = null;
      }
      idle = true;
    }

    /// <summary>
    /// Prepares the local file that downloaded data goes to, with checks based on offset. With
    /// overwrite off, an existing file and offset 0, it throws 1108; with offset 10 and no file, it
    /// throws 1107. An empty file name skips the checks and creates no stream, but the object is
    /// still marked busy and localFile becomes empty.
    /// </summary>
    public void Open(string file, bool overwrite)
    {
      LocalFile info;
      string message;
      if (file.Length > 0)
      {
        info = new LocalFile(file);
        if (!overwrite && info.k() && offset == 0)
        {
          message = "Cannot download file: LocalFile exists and Overwrite is set to false.";
          throw new ConnectionException(1108, message);
        }
        if (offset > 0 && !info.k())
        {
          message = "Cannot download file: LocalFile does not exist and StartByte > 0";
          throw new ConnectionException(1107, message);
        }
        try
        {
          // The second argument is true whenever overwrite is off or offset is positive, so only
          // overwrite on with offset 0 passes false.
          stream = new CertFileWriter(file, (!overwrite || offset > 0) ? true : false);
        }
        catch (System.IO.IOException ex)
        {
          message = "Cannot create file: " + ConnectionException.Y(ex);
          // An open failure becomes error 306, with the underlying message appended.
          throw new ConnectionException(306, message);
        }
      }
      localFile = file;
      ownsStream = true;
      idle = false;
    }

    /// <summary>
    /// Static, so it touches no FileTransfer state, and the caller must store the returned source.
    /// An empty name or a missing file throws 1107 before anything is opened. size needs at least
    /// one element because size[0] is written before the reader is created.
    /// </summary>
    public static DataSource OpenForUpload(string file, long[] size, long start)
    {
      DataSource source = null;
      string message;
      LocalFile info;
      if (file.Length == 0)
      {
        message = "You must set LocalFile or UploadStream before attempting to upload.";
        throw new ConnectionException(1107, message);
      }
      info = new LocalFile(file);
      if (!info.k())
      {
        message = "Cannot upload file: LocalFile does not exist.";
        throw new ConnectionException(1107, message);
      }
      size[0] = info.s();
      try
      {
        source = new FileReader(file);
      }
      catch (System.IO.IOException ex)
      {
        message = "Cannot open LocalFile: " + ConnectionException.Y(ex);
        throw new ConnectionException(303, message);
      }
      // Only a positive start leads to the call on the new source with start; a failure there
      // throws 303, like an open failure.
      if (start > 0)
      {
        try
        {
          source.t(start);
        }
        catch (System.IO.IOException ex)
        {
          message = "Cannot seek into LocalFile: " + ConnectionException.Y(ex);
          throw new ConnectionException(303, message);
        }
      }
      return source;
    }

    /// <summary>
    /// Replaces stream without closing an earlier one; owns decides whether CloseStreams later
    /// makes the owned call on it.
    /// </summary>
    public void AttachStream(DataSource source, bool owns)
    {
      idle = false;
      stream = source;
      ownsStream = owns;
    }

    /// <summary>
    /// position is reset to 0 for each new upload source, and localFile is replaced by the given
    /// name.
    /// </summary>
    public void AttachUploadStream(string file, DataSource source, bool owns)
    {
      localFile = file;
      idle = false;
      uploadStream = source;
      ownsStream = owns;
      position = 0;
    }
  }

  /// <summary>
  /// Attribute record of one remote entry. Times are stored multiplied by TimeScale and divided by
  /// it when written, so a wire value of 1700 is held as 1700000 and written back as 1700.
  /// </summary>
  internal sealed class EntryAttributes
  {
    /// <summary>
    /// As an unsigned value only the top bit is set; cast to int in the constructor and in Write it
    /// becomes the sign bit of Flags.
    /// </summary>
    public static uint ExtendedFlagMask = 2147483648u;
    public static long TimeScale = 1000;

    internal int Flags = 0;

    internal int Version = 1;
    internal bool IsDirectory = false;
    internal long Size = 0;

    internal long ChangeTime = 0;
    internal string OwnerId = "";
    internal string GroupName = "";
    internal int Permissions = 0;
    internal long AccessTime = 0;
    internal int UserId = 0;

    internal long CreateTime = 0;
    internal int GroupId = 0;

    internal long ModifyTime = 0;

    internal int Extra = 0;

    internal string Extension = "";
    internal int DeviceType = 0;
    internal int DeviceMinor = 0;


    internal int ExtraFlags = 0;
    internal string Comment = "";
    internal int Priority = 0;

    internal string Tag = "";

    internal EntryAttributes() { }

    /// <summary>
    /// Fields are read strictly in packet order, each only when its flag bit and the version allow
    /// it. Skipping or reordering a read misaligns everything after it. Fields whose bit is clear
    /// keep their defaults.
    /// </summary>
    internal EntryAttributes(SftpPacket packet, int version)
    {
      Flags = packet.V();
      if (version >= 4)
      {

        // From version 4 on, a value read here replaces Version, and a value of 2 marks the entry
        // as a directory.
        Version = packet.Y();

        IsDirectory = Version == 2;
      }
      if ((Flags & 1) == 1)
      {
        Size = packet.O();
      }
      if (version >= 6 && (Flags & 0x400) == 0x400)
      {
        ChangeTime = packet.O();
      }
      // Below version 4, bit 2 carries two numbers that are stored as decimal strings; from
      // version 4, bit 0x80 carries two strings instead.
      if (version < 4)
      {
        if ((Flags & 2) == 2)
        {
          OwnerId = "" + packet.V();
          GroupName = "" + packet.V();
        }
      }
      else
      {
        if ((Flags & 0x80) == 0x80)
        {
          OwnerId = packet.c();
          GroupName = packet.c();
        }
      }
      if ((Flags & 4) == 4)
      {
        Permissions = packet.V();
        if (version < 4)
        {

          // Below version 4 the directory test uses bit 0x4000 of Permissions instead; for
          // example, 0x41ED sets IsDirectory.
          IsDirectory = (Permissions & 0x4000) == 0x4000;
        }
      }
      if (version < 4)
      {
        if ((Flags & 8) == 8)
        {
          AccessTime = packet.V() * EntryAttributes.TimeScale;
          ModifyTime = packet.V() * EntryAttributes.TimeScale;
        }
      }
      else
      {
        // From version 4, each time value may be followed by an extra int when bit 0x100 is set.
        // The int after ModifyTime and the whole 0x8000 block are read only to keep the position
        // and are then discarded.
        if ((Flags & 8) == 8)
        {
          AccessTime = packet.O() * EntryAttributes.TimeScale;
          if ((Flags & 0x100) == 0x100)
          {
            UserId = packet.V();
          }
        }
        if ((Flags & 0x10) == 0x10)
        {
          CreateTime = packet.O() * EntryAttributes.TimeScale;
          if ((Flags & 0x100) == 0x100)
          {
            GroupId = packet.V();
          }
        }
        if ((Flags & 0x20) == 0x20)
        {
          ModifyTime = packet.O() * EntryAttributes.TimeScale;
          if ((Flags & 0x100) == 0x100)
          {
            packet.V();
          }
        }
        if ((Flags & 0x8000) == 0x8000)
        {
          packet.O();
          if ((Flags & 0x100) == 0x100)
          {
            packet.V();
          }
        }
      }
      if (version >= 4 && (Flags & 0x40) == 0x40)
      {
        Extension = packet.c();
      }
      if (version >= 5 && (Flags & 0x200) == 0x200)
      {
        DeviceType = packet.V();
        if (version >= 6)
        {
          DeviceMinor = packet.V();
        }
      }
      if (version >= 6)
      {
        if ((Flags & 0x800) == 0x800)
        {
          ExtraFlags = packet.Y();
        }
        if ((Flags & 0x1000) == 0x1000)
        {
          Comment = packet.c();
        }
        if ((Flags & 0x2000) == 0x2000)
        {
          Priority = packet.V();
        }
        if ((Flags & 0x4000) == 0x4000)
        {
          Tag = packet.c();
        }
      }
      // With the top bit set, a count is read, followed by that many pairs of strings, all
      // discarded; a count of 0 reads nothing more.
      if ((Flags & (int)ExtendedFlagMask) == (int)ExtendedFlagMask)
      {
        int count = packet.V();
        for (int i = 0; i < count; i++)
        {
          packet.c();
          packet.c();
        }
      }
    }

    /// <summary>
    /// Writes in the same order the constructor reads, but only bits allowed for the version
    /// survive the mask. For Flags 0x25, version 3 keeps 0x5 (size and permissions) while version 4
    /// keeps all of 0x25. No mask keeps the top bit, so extended pairs are never written. From
    /// version 4 bit 2 is dropped, and the version 6 mask also drops 0x400 and 0x8000.
    /// </summary>
    public void Write(SftpPacket packet, int version)
    {
      int mask = 0;
      if (version >= 6)
      {
        mask = (int)(Flags & 0x7bfd);
      }
      else if (version >= 5)
      {
        mask = (int)(Flags & 0x3fd);
      }
      else if (version >= 4)
      {
        mask = (int)(Flags & 0x1fd);
      }
      else
      {
        mask = (int)(Flags & 0xf);
      }

      // The masked value is sent instead of Flags, so the receiver expects exactly the fields
      // written below.
      packet.oh(mask);
      if (version >= 4)
      {
        packet.oq(Version);
      }


      if ((mask & 1) == 1)
      {
        packet.ov(Size);
      }
      if (version < 4)
      {
        if ((mask & 2) == 2)
        {
          // Below version 4, an empty owner or group is stored back as "0" before parsing, so
          // Write changes these fields. A value that fails Int32.Parse, such as "abc", is written
          // as 0 but stays unchanged in the field.
          if (OwnerId.Length == 0)
          {
            OwnerId = "0";
          }
          if (GroupName.Length == 0)
          {
            GroupName = "0";
          }
          try
          {
            packet.oh(Int32.Parse(OwnerId));
          }
          catch (System.Exception ex)
          {
            packet.oh(0);
          }
          try
          {
            packet.oh(Int32.Parse(GroupName));
          }
          catch (System.Exception ex)
          {
            packet.oh(0);
          }
        }
      }
      else
      {
        if ((mask & 128) == 128)
        {
          packet.oA(OwnerId);
          packet.oA(GroupName);
        }

      }
      if ((mask & 4) == 4)
      {
        packet.oh(Permissions);
      }
      if (version < 4)
      {
        if ((mask & 8) == 8)
        {
          packet.oh((int)(AccessTime / TimeScale));
          packet.oh((int)(ModifyTime / TimeScale));
        }
      }
      else
      {
        if ((mask & 8) == 8)
        {
          packet.ov(AccessTime / TimeScale);
          if ((mask & 256) == 256)
          {
            packet.oh(UserId);
          }
        }
        if ((mask & 16) == 16)
        {
          packet.ov(CreateTime / TimeScale);
          if ((mask & 256) == 256)
          {
            packet.oh(GroupId);
          }
        }
        if ((mask & 32) == 32)
        {
          packet.ov(ModifyTime / TimeScale);
          if ((mask & 256) == 256)
          {
            // From version 4 with bit 0x100, the slot after ModifyTime is filled from Extra.
            packet.oh(Extra);
          }
        }
      }
      if (version >= 4 && (mask & 64) == 64)
      {
        packet.oA(Extension);
      }
      if (version >= 5 && (mask & 512) == 512)
      {
        packet.oh(DeviceType);
        if (version >= 6)
        {
          packet.oh(DeviceMinor);
        }
      }
      if (version >= 6)
      {
        if ((mask & 2048) == 2048)
        {
          packet.oq(ExtraFlags);
        }
        if ((mask & 4096) == 4096)
        {
          packet.oA(Comment);
        }
        if ((mask & 8192) == 8192)
        {
          packet.oh(Priority);
        }
        if ((mask & 16384) == 16384)
        {
          packet.oA(Tag);
        }
      }

    }

    /// <summary>
    /// Starts from a ten-character template and walks bits 256 down to 1 over positions 1 to 9,
    /// blanking each position whose bit is clear. Permissions 493 (octal 755) gives -rwxr-xr-x for
    /// a file; for a directory, or when Version is 2, the first character is also replaced.
    /// </summary>
    public string GetPermissionString()
    {
      byte[] chars = BufferHelper.HK("-rwxrwxrwx");
      if (IsDirectory == true || GetVersion() == 2)
      {
        chars[0] = (byte)100;
      }
      for (int bit = 256, index = 1; bit > 0; bit /= 2, index++)
      {
        if ((bit & Permissions) != bit)
        {
          chars[index] = (byte)'-';
        }
      }
      return BufferHelper.HF(chars);
    }

    public int GetFlags()
    {
      return Flags;
    }
    public void SetFlags(int value)
    {
      Flags = value;
    }

    public long GetAccessTime()
    {
      return AccessTime;
    }
    public void SetAccessTime(long value)
    {
      AccessTime = value;
    }


    public int GetUserId()
    {
      return UserId;
    }
    public void SetUserId(int value)
    {
      UserId = value;
    }
    public string GetExtension()
    {
      return Extension;
    }
    public void SetExtension(string value)
    {
      Extension = value;
    }
    public long GetChangeTime()
    {
      return ChangeTime;
    }
    public void SetChangeTime(long value)
    {
      ChangeTime = value;
    }
    public int GetDeviceType()
    {
      return DeviceType;
    }
    public void SetDeviceType(int value)
    {
      DeviceType = value;
    }
    public int GetDeviceMinor()
    {
      return DeviceMinor;
    }
    public void SetDeviceMinor(int value)
    {
      DeviceMinor = value;
    }

    public long GetCreateTime()
    {
      return CreateTime;
    }
    public void SetCreateTime(long value)
    {
      CreateTime = value;
    }
    public int GetGroupId()
    {
      return GroupId;
    }
    public void SetGroupId(int value)
    {
      GroupId = value;
    }
    public long GetSize()
    {
      return Size;
    }
    public void SetSize(long value)
    {
      Size = value;
    }
    public int GetVersion()
    {
      return Version;
    }
    public void SetVersion(int value)
    {
      Version = value;
    }


    public string GetGroupName()
    {
      return GroupName;
    }
    public void SetGroupNameValue(string value)
    {
      GroupName = value;
    }
    public bool CheckIsDirectory()
    {
      return IsDirectory;
    }


    public int GetPriority()
    {
      return Priority;
    }
    public void SetPriority(int value)
    {
      Priority = value;
    }
    public string GetTag()
    {
      return Tag;
    }
    public void SetTag(string value)
    {
      Tag = value;
    }


    public string GetComment()
    {
      return Comment;
    }
    public void SetComment(string value)
    {
      Comment = value;
    }
    public long GetModifyTime()
    {
      return ModifyTime;
    }
    public void SetModifyTime(long value)
    {
      ModifyTime = value;
    }
    public int GetExtra()
    {
      return Extra;
    }
    public void SetExtra(int value)
    {
      Extra = value;
    }

    public string GetOwnerId()
    {
      return OwnerId;
    }
    public void SetOwnerId(string value)
    {
      OwnerId = value;
    }
    public int GetPermissions()
    {
      return Permissions;
    }
    public void SetPermissions(int value)
    {
      Permissions = value;
    }
    public string GetPermissionsOctal()
    {
      // 493 gives "755", with no leading zero added.
      return System.Convert.ToString(Permissions, 8);
    }
    /// <summary>
    /// Convert.ToInt32 with base 8 turns "755" into 493 and throws FormatException on a digit such
    /// as 8. When the BufferHelper check passes, Permissions is set to 0 instead.
    /// </summary>
    public void SetPermissionsOctal(string value)
    {
      if (BufferHelper.Hi(value))
      {
        Permissions = 0;
      }
      else
      {
        Permissions = System.Convert.ToInt32(value, 8);
      }
    }
    public int GetExtraFlags()
    {
      return ExtraFlags;
    }
    public void SetExtraFlags(int value)
    {
      ExtraFlags = value;
    }
    /// <summary>
    /// MemberwiseClone copies every field; the two records share string instances, which cannot
    /// change in place.
    /// </summary>
    public object CloneEntry()
    {
      return this.MemberwiseClone();
    }

  }

}

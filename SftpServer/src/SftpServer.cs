/*
 * Runs a TCP listening server. ListenerBase creates, configures and binds a listening socket, and
 * can step through a configured port range. It then runs an accept loop on its own thread and
 * passes each accepted socket to the hooks that subclasses supply. ConnectionServer is the
 * concrete server: it stores each accepted client in a Hashtable under a string id, starts each
 * client on a thread-pool work item, and forwards client events to the owner's IServerEvents or
 * IConnectionHandler. The lock object hm is shared by the listener thread, the pool threads and
 * outside callers, and guards the listening flag, the listen socket, the connection table and
 * MaxConnections. SetActive(true) returns only after the listener thread has set IsListening; Stop
 * clears that flag and closes the socket, which ends the loop blocked in Accept.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace SftpServer {
   /// <summary>
   /// The abstract basis for the server classes.  See <see cref="ConnectionServer"/>.
   /// </summary>
   abstract class ListenerBase : ProxyTcpClient {
      /// <summary> Thread that listens for and accepts new connections. </summary>
      public Thread ListenerThread = null;
      /// <summary> The server Accept loop will block on the call to Accept, which will return itself when the listening socket is closed</summary>
      private Socket listenSocket = null;
      /// <summary> If set to true (the default) the listening socket is bound for exclusive use of its address.</summary>
      protected internal bool ExclusiveAddress = true;
      /// <summary> The Server Accept queue backlog.  Client connect attempts are refused when the queue is full.  Setting this to zero will create queue with a system-defined length.</summary>
      protected internal int Backlog = 0;
      /// <summary> True while the server is listening.</summary>
      protected internal bool IsListening = false;
      /// <summary> True if the default local host is reported when no local host is set.</summary>
      protected internal bool UseDefaultHost = false;
      /// <summary> True if the wildcard local address is tried when no local host is set and no socket could be created.</summary>
      protected internal bool UseWildcardAddress = false;
      /// <summary>
      /// Port list used when binding; when non-empty, SetActive takes its ports from
      /// NextPortInRange instead of GetLocalPort.
      /// </summary>
      private string localPortRange = "";
      /// <summary>
      /// Port last chosen from localPortRange, or -1 before any choice; it persists across
      /// activations, so a later SetActive first retries the same port.
      /// </summary>
      private int currentPort = -1;
      /// <summary>
      /// Copied to ListenerThread.IsBackground when the thread is started; it can be changed only
      /// through the UseBackgroundThread setting.
      /// </summary>
      private bool useBackgroundThread = false;
      internal ListenerBase(object owner,object context) : base(owner, context) {
      }
      /// <summary>
      /// Each block checks for one setting name. If the parameterless I() check succeeds, the
      /// current value is returned as text; otherwise the new value is read from the reader and an
      /// empty string is returned. Names not matched here fall through to the base class.
      /// </summary>
      protected internal override string GetSetting(SettingReader setting) {
         bool skip=!setting.I("BindExclusively");
         if(!skip){
            skip=!setting.I();
            if(!skip) return this.GetExclusiveAddress().ToString();
            this.SetExclusiveAddress(setting.w());
            return "";
         }
         // ServerSocketHandle is read-only: the name and the second check must both succeed, and
         // an empty string is returned when no socket exists.
         skip=!setting.I("ServerSocketHandle")||!setting.I();
         if(!skip){
            return listenSocket!=null&&listenSocket.Handle!=IntPtr.Zero?listenSocket.Handle.ToString():"";
         }
         skip=!setting.I("UseBackgroundThread");
         if(!skip){
            skip=!setting.I();
            if(!skip) return this.useBackgroundThread.ToString();
            this.useBackgroundThread=setting.w();
            return "";
         }
         return base.GetSetting(setting);
      }
      /// <summary>
      /// Changes are refused while listening, because the port is used only when SetActive binds
      /// the socket.
      /// </summary>
      public override void SetLocalPort(int port) {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            if (IsListening) {
               throw new ConnectionException(106,"Cannot change LocalPort when Listening is true.");
            }
            base.SetLocalPort(port);
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      /// <summary>
      /// The host is also passed to connection.mw in the form that BufferHelper.H gives; as with
      /// the port, changes are refused while listening.
      /// </summary>
      public override void SetLocalHost(string host) {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            if (IsListening) {
               throw new ConnectionException(107,"Cannot change LocalHost when Listening is true.");
            }
            localHost = host;
            connection.mw(BufferHelper.H(host));
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      /// <summary>
      /// While listening, the port is read from the bound socket. This matters when a port range or
      /// port 0 was used, since the bound port can then differ from the configured one.
      /// </summary>
      public override int GetLocalPort() {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            return IsListening?CollectionHelper.T(listenSocket):base.GetLocalPort();
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      /// <summary>
      /// Lookup order is: the bound socket while listening, then an explicit localHost, then
      /// DefaultLocalHost if UseDefaultHost is set, otherwise an empty string. An empty result
      /// makes SetActive bind to the any address.
      /// </summary>
      public override string GetLocalHost() {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            if (IsListening) {
               return CollectionHelper.u(listenSocket);
            }
            if (localHost != null && (localHost.Length > 0)) {
               return localHost;
            }
            if (UseDefaultHost) {
               return DefaultLocalHost();
            }
            return "";
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      protected internal virtual string DefaultLocalHost() {
         return CollectionHelper.l();
      }
      /// <summary>
      /// The server Accept queue backlog.  Client connect attempts are refused when the queue is full.  Setting this to zero will create queue with a system-defined length.
      /// </summary>
      public void SetBacklog(int value) {
         // Negative values are clamped to 0, and SetActive then passes 50 to Listen. For example,
         // SetBacklog(-5) stores 0 and Listen(50) is called.
         this.Backlog = value > 0 ? value : 0;
      }
      public int GetBacklog() {
         return this.Backlog;
      }
      /// <summary>
      /// If set to true (the default) the listening socket is bound for exclusive use of its address.
      /// </summary>
      public void SetExclusiveAddress(bool value) {
         this.ExclusiveAddress = value;
      }
      public bool GetExclusiveAddress() {
         return this.ExclusiveAddress;
      }
      /// <summary>
      /// Whether the server is listening.
      /// </summary>
      public bool IsListeningState() {
         return IsListening;
      }
      /// <summary>
      /// If true, the component will attempt to create a socket, bind to LocalHost, and listen for incoming connections.
      /// </summary>
      public virtual void SetActive(bool active) {
      // Activation builds the socket in stages: check certificate, choose address, create socket,
      // configure options, bind (possibly trying several ports), listen, then start ListenLoop and
      // wait for it. Any failure before the thread starts raises a ConnectionException with
      // listenSocket left null.
      String message;
      IPAddress address=null;
      String host;
      int port;
         Exception error = null;
         if (active) {
            // An already active listener is stopped first, so calling SetActive(true) twice
            // rebinds instead of leaving two sockets open.
            if (IsListening) {
               Stop();
            }
            UpdateSocksVersion();
            // When Z() is 1, a client certificate must be set before the socket is created.
            if (Z()==1 && GetClientCertificate()==null) {
               message = "A valid certificate is required before the server can be activated.";
               throw new ConnectionException(282,message);
            }
            address = null;
            host = GetLocalHost();
            port = GetLocalPort();
            error = null;
            try {
            // GetUsername() here selects the address family: true gives the IPv6 any address,
            // false the IPv4 any address, used when no host is set.
            address = GetUsername() ? IPAddress.IPv6Any : IPAddress.Any;
            if (host.Length > 0) {
               // A literal IP is parsed directly and no DNS lookup is made. Otherwise the name is
               // resolved, the first address matching the chosen family is used, and the first
               // address of any family is the fallback.
               IPHostEntry entry = IPAddress.TryParse(host.Trim(), out address) ? null : Dns.GetHostEntry(host);
               if (entry != null && (entry.AddressList.Length > 0)) {
                  address = entry.AddressList[0];
                  for (int index = 0; index < entry.AddressList.Length; index++) {
                     if (entry.AddressList[index].AddressFamily == (GetUsername()?AddressFamily.InterNetworkV6:AddressFamily.InterNetwork)) {
                        address = entry.AddressList[index];
                        break;
                     }
                  }
               }
            }
            listenSocket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception ex) {
            listenSocket = null;
            error = ex;
            }
            try {
            // The fallback runs only when no socket was created, no host was configured and
            // UseWildcardAddress is set, which ResetFields in ConnectionServer turns on.
            if (listenSocket==null && (host == null || host.Length == 0) && UseWildcardAddress) {
               address = LocalAddressProvider.t();
               listenSocket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            }
            }
            catch (Exception ex) {
            listenSocket = null;
            error = ex;
            }
            if (listenSocket == null) {
               message = "Could not create server socket";
               if (error != null) {
                  message = message + ": " + ConnectionException.Y(error);
               }
               else {
                  message += ".";
               }
               // The error code is taken from ConnectionException.V for a SocketException and is 0
               // otherwise.
               throw new ConnectionException(error is SocketException?ConnectionException.V(error):0,message);
            }
            try {
            try {
            // When GetPassword() is 2, IPv6Only is cleared on an IPv6 socket so it also accepts
            // IPv4 clients. Failures here are ignored and the socket is kept.
            if (address.AddressFamily == AddressFamily.InterNetworkV6 && GetPassword() == 2) {
               listenSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false);
            }
            }
            catch (Exception) {
            }
            // ExclusiveAddressUse is set only when the Mono.Runtime type cannot be found, that is,
            // when not running on Mono.
            if (System.Type.GetType("Mono.Runtime", false) == null) {
               listenSocket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ExclusiveAddressUse,ExclusiveAddress?1:0);
            }
            // ReuseAddress is changed only when needed, leaving it on exactly when
            // ExclusiveAddress is false. For example, with ExclusiveAddress true and reuse
            // reported as 1, reuseDisabled is false, so reuse is set to 0.
            bool reuseDisabled = ((int)listenSocket.GetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReuseAddress) != 1);
            if (reuseDisabled != ExclusiveAddress) {
               listenSocket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReuseAddress,ExclusiveAddress?0:1);
            }
            }
            catch (Exception ex) {
            listenSocket = null;
            message = "Could not configure server socket: " + ConnectionException.Y(ex);
            throw new ConnectionException(ex is SocketException?ConnectionException.V(ex):0,message);}
            // With a port range, the first activation starts at the first port of the range; later
            // activations start from currentPort, the last port used.
            if ((localPortRange != null) && (localPortRange.Length > 0)) {
               if (this.currentPort == -1) {
                  this.currentPort = NextPortInRange(localPortRange, this.currentPort);
               }
               port = this.currentPort;
            }
            // On a bind or listen failure, with a range the next port is tried and a notice is
            // raised for each skipped port. Without a range, or once NextPortInRange returns -1,
            // the last error is thrown.
            while (true) {
            try {listenSocket.Bind(new IPEndPoint(address,port));
               listenSocket.Listen(Backlog==0?50:Backlog);
               this.currentPort=port;
               break;
            }
            catch (Exception ex) {
            error = ex;
            int code = ConnectionException.V(error);
            message = "Could not bind server socket: " + ConnectionException.Y(error);
            if ((localPortRange == null) || (localPortRange.Length == 0) || ((this.currentPort = NextPortInRange(localPortRange, this.currentPort)) == -1)) {
            listenSocket = null;
            throw new ConnectionException(code,message);}
            port = this.currentPort;
            OnNotice(code, message);
            continue;
            }}
            try {
               ListenerThread = new Thread(new ThreadStart(ListenLoop));
               ListenerThread.IsBackground = this.useBackgroundThread;
               ListenerThread.Start();
               // SetActive does not return until ListenLoop has set IsListening, so callers see
               // the listening state as soon as it returns.
               while (!IsListening) {
                  ML();
               }
            }
            catch (ConnectionException ex) {
               // A ConnectionException while starting the thread stops any partial listener before
               // the exception is passed on.
               this.Stop();
               throw ex;
            }
         }
         else {
            if (IsListening) {
               this.Stop();
            }
         }
      }
      /// <summary>
      /// Returns the port after current, or -1 when none is left. A part whose first bound is above
      /// current returns that bound; a part with a second bound returns current+1 while current is
      /// below it. With parts 2000-2002 and 3000, current -1 gives 2000, 2000 gives 2001, 2002
      /// gives 3000, and 3000 gives -1. A part that fails to parse is skipped.
      /// </summary>
      private static int NextPortInRange(String range, int current) {
         String[] parts = BufferHelper.V(range, ",", true);
         for (int index = 0; index < parts.Length; index++) {
            if (parts[index].Length == 0) continue;
            String[] bounds = BufferHelper.V(parts[index], "-", true);
            int low = 0;
            int high = 0;
            try {
            if (bounds.Length > 0) {
            low = Int32.Parse(bounds[0]);
            if (low > current) {
               return low;
            }}
            if (bounds.Length > 1) {
            high = Int32.Parse(bounds[1]);
            if (current < high) {
               return current + 1;
            }}
            else {
            if (low == current) {
            continue;}
            }
            }
            catch (Exception) {
            }
         }
         return -1;
      }
      /// <summary>
	/// Stops listening for connections and waits for the listening thread to end.
	/// </summary>
      protected internal void Stop() {
         SetBlocking(true);
      }
      /// <summary>
      /// Under hm, this clears IsListening and shuts down and closes the socket, which makes the
      /// Accept blocked in ListenLoop fail. Errors from shutdown, and IOException from close, are
      /// ignored. With wait true it keeps calling ML until ListenLoop sets ListenerThread to null
      /// as its last step.
      /// </summary>
      protected internal virtual void SetBlocking(bool wait) {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            // Returns at once when there is nothing to stop, so repeated Stop calls are harmless.
            if (!IsListening && ListenerThread == null) {
               return;
            }
            IsListening = false;
            if (listenSocket != null) {
               try {
                  listenSocket.Shutdown(SocketShutdown.Receive);
               }
               catch (Exception) {
               }
               try {
                  listenSocket.Close();
               }
               catch (IOException) {
               }
            }
            CollectionHelper.G(hm);
            if (wait) {
               while (ListenerThread != null) {
                  ML();
               }
            }
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      /// <summary>
      /// Runs on ListenerThread. Setting IsListening first is what releases the wait in SetActive.
      /// </summary>
      protected internal virtual void ListenLoop() {
         IsListening = true;
         object lockObj;
         while (IsListening) {
            // The flag is rechecked under hm before each Accept so that a Stop running
            // concurrently is seen before blocking again.
            Monitor.Enter(lockObj = hm);
            try {
               if (!IsListening) {
                  break;
               }
            }
            finally {
               Monitor.Exit(lockObj);
            }
            try {
               // Accept is called outside the lock, so Stop can take hm and close the socket while
               // this thread is blocked here.
               Socket client = listenSocket.Accept();
               Monitor.Enter(lockObj = hm);
               try {
                  // Connections over the limit are closed at once after a notice, without calling
                  // HandleAcceptedSocket.
                  if (!CanAcceptConnection()) {
                     OnNotice(0,"Out of connection slots.");
                     try {
                        client.Shutdown(SocketShutdown.Both);
                     }
                     catch (Exception) {
                     }
                     try {
                        client.Close();
                     }
                     catch (Exception) {
                     }
                  }
                  else {
                     try {
                        // A false result means the subclass declined the socket, and ListenLoop
                        // closes it.
                        if (!HandleAcceptedSocket(client)) {
                           try {
                              client.Shutdown(SocketShutdown.Both);
                           }
                           catch (Exception) {
                           }
                           try {
                              client.Close();
                           }
                           catch (Exception) {
                           }
                        }
                     }
                     catch (Exception ex) {
                        try {
                           client.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception) {
                        }
                        try {
                           client.Close();
                        }
                        catch (Exception) {
                        }
                           String text = "Listening error: " + ConnectionException.Y(ex);
                        OnNotice(0, text);
                        ((BindPolicy)this).r(ex);
                     }
                  }
               }
               finally {
                  Monitor.Exit(lockObj);
               }
            }
            catch (SocketException) {
            }
            catch (IOException) {
            }
            catch (Exception ex) {
                  OnNotice(0, ConnectionException.Y(ex));
            }
         }
         // Cleanup runs under hm so that listenSocket is not cleared while another thread holds
         // the lock.
         Monitor.Enter(lockObj = hm);
         try {
            listenSocket = null;
            CollectionHelper.G(hm);
         }
         finally {
            Monitor.Exit(lockObj);
         }
         // Cleared last, outside the lock, because SetBlocking(true) waits for exactly this value.
         ListenerThread = null;
      }
      /// <summary>
      /// Called under hm for each accepted socket; returning false closes the socket with an "Out
      /// of connection slots" notice.
      /// </summary>
      protected internal abstract bool CanAcceptConnection();
      /// <summary>
      /// Called under hm after the capacity check; must return false to have ListenLoop close the
      /// socket, or take ownership of it and return true.
      /// </summary>
      protected internal abstract bool HandleAcceptedSocket(Socket socket);
   }
   /// <summary>
   /// A server that accepts connections and keeps them by identifier.
   /// </summary>
   class ConnectionServer : ListenerBase {
   /// <summary> The maximum number of concurrent connections allowed. </summary>
   protected internal int MaxConnections = 100000;
   /// <summary>
   /// Makes CloseAllConnections return at once when it is re-entered while a close is already
   /// running.
   /// </summary>
   private bool closingAll = false;
   /// <summary>
   /// Stored by SetEnabled and copied to each new client through SetEnabled.
   /// </summary>
   protected internal bool IsPaused2 = false;
   protected internal IConnectionHandler Handler = null;
   /// <summary>
   /// The same EntryCache instance is given to every connection made by CreateConnection;
   /// ResetFields replaces it only for connections created later.
   /// </summary>
   protected internal EntryCache ReceiveBuffer = new EntryCache();
   /// <summary>
   /// Read and written through the PreferredDHGroupBits setting, and copied to each new client's
   /// sslReceiveSize.
   /// </summary>
   private int preferredDhGroupBits = 1024;
   /// <summary>
   /// Maps the id string built in HandleAcceptedSocket to its ProxyTcpClient. Entries are added by
   /// HandleAcceptedSocket and removed by the close handlers below.
   /// </summary>
   public Hashtable Connections = new Hashtable();
   /// <summary>
   /// Holds ids of connections reported closed with code 0 that have not yet been removed from
   /// Connections; CloseAllConnections waits on it.
   /// </summary>
   public ConnectionIdQueue ClosedIds = new ConnectionIdQueue();
   private byte[] serverIdentification = BindPolicy.hc;
   private bool sslEnabled = false;
   private int idleTimeout = 0;
   private int maxLineLength = 2048;
   private int sendTimeout = 0;
   private IServerEvents events = null;
      /// <summary>
      /// The owner is checked for two optional interfaces: IServerEvents receives the connection
      /// events, and IConnectionHandler receives the responses and packets forwarded by
      /// SendResponse and SendPacket. A ConnectionException from Lv(3) is ignored.
      /// </summary>
      public ConnectionServer(object owner,object context) : base(owner,context) {
         if (owner is IServerEvents) {
            events = (IServerEvents)owner;
         }
         this.ResetFields();
         if (owner is IConnectionHandler) {
            this.Handler = (IConnectionHandler)owner;
            this.Li(false);
            try {
               this.Lv(3);
            }
            catch (ConnectionException) {
            }
         }
      }
      public override void ResetState() {
         this.ResetFields();
      }
      /// <summary>
      /// Restores every default and replaces the connection table and closed-id queue, so any
      /// existing connections are no longer tracked. Buffer sizes are set to 16384 only when
      /// PlatformInfo.f() is at least 6. Wildcard fallback is enabled for SetActive.
      /// </summary>
      private void ResetFields() {
         MaxConnections = 100000;
         closingAll = false;
         IsPaused2 = false;
         ReceiveBuffer = new EntryCache();
         preferredDhGroupBits = 1024;
         Connections = new Hashtable();
         ClosedIds = new ConnectionIdQueue();
         serverIdentification = BindPolicy.hc;
         sslEnabled = false;
         idleTimeout = 0;
         this.maxLineLength = 2048;
         SetTimeout(0);
         if (!(PlatformInfo.f() < 6)) {
            this.SetInBufferSize(16384);
            SetOutBufferSize(16384);
         }
         UseDefaultHost = false;
         base.UseWildcardAddress = true;
      }
      public override void Dispose2(bool disposing) {
         // Connections are closed only on an explicit dispose, and only when BindPolicy.j is
         // false.
         if (disposing && !((BindPolicy)this).j) {
            CloseAllConnections();
         }
         base.Dispose2(disposing);
      }
      /// <summary>
      /// Disconnects the connection with the given ID.
      /// </summary>
      public void CloseConnection(object id) {
         // An unknown id raises ConnectionException 126 from GetConnection.
         GetConnection(id).ConnectInternal(false);
      }
      public void DisconnectAll() {
         CloseAllConnections();
      }
      /// <summary>
      /// Stops listening under hm, then works without the lock: first waits on the closed-id count,
      /// then closes each connection, then waits until the table is empty. closingAll is reset in
      /// finally, so a failure still allows a later call.
      /// </summary>
      public virtual void CloseAllConnections() {
      Hashtable snapshot;
      IEnumerator ids;
      Object id;
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            if (closingAll) {
               return;
            }
            closingAll = true;
            try {
               SetActive(false);
            }
            catch (ConnectionException) {
            }
         }
         finally {
            Monitor.Exit(lockObj);
         }
         try {
            // Each of these waits keeps calling ML until the condition changes; the change depends
            // on connection threads calling the close handlers below.
            while (ClosedIds.k() < CollectionHelper.j(Connections)) {
               ML();
            }
            // The loop runs over a clone because close handlers can remove entries from
            // Connections, which would break an enumeration of the live Hashtable. Each id is
            // checked again against the live table before it is closed.
            snapshot = (Hashtable)Connections.Clone();
            ids = CollectionHelper.H(snapshot);
            while (ids.MoveNext()) {
               id = ids.Current;
               if ( Connections.ContainsKey(id) ) GetConnection(id).ConnectCore(false, false);
            }
            while (CollectionHelper.j(Connections) > 0) {
               ML();
            }
            ClosedIds.Clear();
         }
         finally {
            closingAll = false;
         }
      }
      public override void SetEnabled(bool value) {
         IsPaused2 = value;
      }
      public override bool IsEnabled() {
         return IsPaused2;
      }
      /// <summary>
      /// Uses the same get-or-set pattern as the base GetSetting. MaxLineLength and
      /// DefaultMaxLineLength are two names for one value. Here GetServerBanner() returns
      /// MaxConnections and Stop() returns maxLineLength.
      /// </summary>
      protected internal override string GetSetting(SettingReader setting) {
         bool skip=!setting.I("MaxConnections");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + this.GetServerBanner();
            SetMaxConnections(setting.H());
            return "";
         }
         skip=!setting.I("MaxLineLength")&&!setting.I("DefaultMaxLineLength");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + this.Stop();
            SetMaxLineLength(setting.H());
            return "";
         }
         skip=!setting.I("PreferredDHGroupBits");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + preferredDhGroupBits;
            preferredDhGroupBits = setting.H();
            return "";
         }
         skip=!setting.I("SSLProvider");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + GetSslProvider();
            SetSslProvider(setting.C());
            return "";
         }
         skip=!setting.I("SSLCipherStrength");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + GetSslSecurityFlags();
            oi(setting.H());
            return "";
         }
         skip=!setting.I("SSLEnabledProtocols");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + GetSslEnabledProtocols();
            SetSslEnabledProtocols(setting.H());
            return "";
         }
         skip=!setting.I("SSLEnabledCipherSuites");
         if(!skip){
            skip=!setting.I();
            if(!skip) return GetSslCipherSuites();
            this.SetSslCipherSuites(setting.r());
            return "";
         }
         skip=!setting.I("SSLSecurityFlags");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + oz();
            oh(setting.H());
            return "";
         }
         skip=!setting.I("SSLClientMode");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + this.IsSslClientMode();
            this.Li(setting.w());
            return "";
         }
         skip=!setting.I("KeepAlive");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + GetTcpKeepAlive();
            this.SetTcpKeepAlive(setting.w());
            return "";
         }
         skip=!setting.I("Linger");
         if(!skip){
            skip=!setting.I();
            if(!skip) return "" + GetLinger();
            SetLinger(setting.w());
            return "";
         }
         return base.GetSetting(setting);
      }
      /// <summary>
      /// Returns the byte array that HandleAcceptedSocket passes to each client's SetReceiveBytes.
      /// </summary>
      public byte[] GetExclusiveAddress() {
         return this.serverIdentification;
      }
      public void SetServerKey(byte[] value) {
         this.serverIdentification = value;
      }
      /// <summary>
      /// Returns sslEnabled; each new client receives it through SetNtlmFlag.
      /// </summary>
      public bool GetTimeoutSeconds() {
         return sslEnabled;
      }
      public void SetSslEnabled(bool value) {
         sslEnabled = value;
      }
      /// <summary>
      /// Returns idleTimeout, which HandleAcceptedSocket passes to each client's SetTimeout. On a
      /// ConnectionServer reference this hides the base GetBacklog.
      /// </summary>
      public int GetBacklog() {
         return idleTimeout;
      }
      /// <summary>
      /// Besides storing the value, tells connection.mL whether the timeout is positive.
      /// </summary>
      public virtual void SetIdleTimeout(int value) {
         idleTimeout = value;
         connection.mL((value > 0));
      }
      public int GetSendTimeout() {
         return sendTimeout;
      }
      /// <summary>
      /// On a ConnectionServer reference this hides the base SetBacklog: it stores sendTimeout,
      /// which new clients receive through V, and does not change the listen Backlog.
      /// </summary>
      public virtual void SetBacklog(int value) {
         sendTimeout = value;
      }
      public int Stop() {
         return this.maxLineLength;
      }
      public void SetMaxLineLength(int value) {
         this.maxLineLength = value;
      }
      /// <summary>
      /// Lowering MaxConnections does not close existing connections; only new accepts are refused.
      /// </summary>
      protected internal override bool CanAcceptConnection() {
         return Connections.Count < MaxConnections;
      }
      /// <summary>
      /// accept[0] starts as the capacity check, and the OnAccepting handler may change it to
      /// refuse or allow the client. The id is the socket's hash code as decimal text. The client
      /// receives the server's current settings before it is added to Connections and queued, so
      /// ProcessConnection and the event handlers can already find it by id.
      /// </summary>
      protected internal override bool HandleAcceptedSocket(Socket socket) {
      bool[] accept = new bool[] { Connections.Count<MaxConnections };
         OnAccepting(CollectionHelper.F(socket),CollectionHelper.V(socket),accept);
         if (accept[0]) {
         String id = "" + socket.GetHashCode();
         ProxyTcpClient client = CreateConnection(socket,id);
         client.O(false);
         client.SetTimeout(GetBacklog());
         client.SetReceiveBytes(GetExclusiveAddress());
         client.SetNtlmFlag(GetTimeoutSeconds());
         client.SetReceiveBufferSize(this.Stop());
         client.SetLinger(GetLinger());
         client.SetTcpNoDelay(GetTcpNoDelay());
         client.SetKeepAliveInterval(GetKeepAliveInterval());
         client.SetKeepAliveTime(GetKeepAliveTime());
         client.SetTcpKeepAlive(GetTcpKeepAlive());
         client.SetOutBufferSize(GetOutBufferSize());
         client.SetInBufferSize(GetInBufferSize());
         client.j(GetDescription());
         client.SetTransferRate(GetTransferRate());
         ((BindPolicy)client).x(this.n());
         client.D(B());
         client.C(this.GetRemoteFile());
         client.OnSshStatus(((ConnectionContext)this).ListenLoop());
         client.SetBlocking(GetAuthPrompts());
         client.P(((BindPolicy)this).V);
         client.SetSslProvider(GetSslProvider());
         client.oi(GetSslSecurityFlags());
         client.SetSslCipherSuites(GetSslCipherSuites());
         client.SetSslEnabledProtocols(GetSslEnabledProtocols());
         client.oh(oz());
         client.Lr(base.GetServerBanner());
         client.Lv(Z());
         client.SetSslProvider(GetSslProvider());
         client.Li(false);
         client.SetClientCertificate(GetClientCertificate());
         client.SetEnabled(IsEnabled());
         client.LL(this);
         client.LO(IsSslRenegotiation());
         client.sslReceiveSize = preferredDhGroupBits;
         client.V(GetSendTimeout());
         // Added before the work item is queued, so the table already holds the client when its
         // thread starts.
         CollectionHelper.d(Connections,id,client);
         System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ProcessConnection),client);
         }
         return accept[0];
      }
      /// <summary>
      /// Runs on a thread-pool thread. The culture names from ListenLoop() and GetRemoteFile() are
      /// applied to that thread when set, and an invalid name is ignored. The state must be a
      /// Connection, as made by CreateConnection. ConnectCore(true, false) then runs while holding
      /// the lock that conn.J() returns.
      /// </summary>
      protected internal virtual void ProcessConnection(Object state) {
      Connection conn;
      Object lockObj;
      bool empty;
         try {
            empty = BufferHelper.Hi(((ConnectionContext)this).ListenLoop());
            if (!empty) System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(((ConnectionContext)this).ListenLoop());
            empty = BufferHelper.Hi(this.GetRemoteFile());
            if (!empty) System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(this.GetRemoteFile());
         }
         catch {
         }conn = (Connection)state;
         lockObj = conn.J();
         Monitor.Enter(lockObj);
         try {
            conn.ConnectCore(true, false);
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      /// <summary>
      /// Passes the server's hm, the id and the shared ReceiveBuffer to the new Connection;
      /// overrides must still return a Connection, because ProcessConnection casts the state to it.
      /// </summary>
      protected internal virtual ProxyTcpClient CreateConnection(Socket socket,String id) {
      Connection conn = new Connection(this,socket,hm,id);
         conn.LC(ReceiveBuffer);
         return conn;
      }
      /// <summary>
      /// Taken under hm because ListenLoop reads MaxConnections under the same lock.
      /// </summary>
      public void SetMaxConnections(int value) {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            MaxConnections = value;
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      public int GetServerBanner() {
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            return MaxConnections;
         }
         finally {
            Monitor.Exit(lockObj);
         }
      }
      public Hashtable GetConnectionId() {
         return Connections;
      }
      /// <summary>
      /// Reads the table under hm and throws ConnectionException 126 when the id is not found.
      /// </summary>
      protected internal ProxyTcpClient GetConnection(object id) {
      Object found = null;
      object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            found = CollectionHelper.k(Connections, id);
         }
         finally {
            Monitor.Exit(lockObj);
         }
         if (found == null) {
            throw new ConnectionException(126,"Invalid connectionID.");
         }
         return (ProxyTcpClient)found;
      }
      /// <summary>
      /// The accept array lets the event handler set the decision in accept[0] in place.
      /// </summary>
      protected internal virtual void OnAccepting(string host,int port,bool[] accept) {
         if (events != null) {
            events.V(host,port,accept);
         }
      }
      /// <summary>
      /// Ignored for unknown ids. For code 0 the id is queued in ClosedIds and stays in Connections
      /// until RemoveClosedConnection. For any other code the entry is removed right after the
      /// closed event is raised.
      /// </summary>
      public void HandleConnectionClosed(Object id,int code,String description) {
         if ( Connections.ContainsKey(id) ) {
            if (code == 0) {
               ClosedIds.Add(id);
            }
            this.RaiseClosed((String)id, code, description);
            if (code != 0 && ( Connections.ContainsKey(id) )) Connections.Remove(id);
         }
      }
      protected internal virtual void RaiseClosed(string id,int code,string description) {
         if (events != null) {
            events.Y(id,code,description);
         }
      }
      public void ReceiveData(object id,byte[] data,bool last) {
         RaiseDataReceived((string)id, data, last);
      }
      protected internal virtual void RaiseDataReceived(string id,byte[] data,bool last) {
         if (events != null) {
            events.L(id,data,last);
         }
      }
      /// <summary>
      /// Raises the error event first, then, under hm, removes the id from ClosedIds and from
      /// Connections. This removal is what lets CloseAllConnections finish its final wait.
      /// </summary>
      public void RemoveClosedConnection(object id,int code,String description) {
         if (Connections.ContainsKey(id)) {
            RaiseConnectionError((String)id, code, description);
         object lockObj;
         Monitor.Enter(lockObj = hm);
         try {
            if (ClosedIds.Contains(id)) {
               ClosedIds.F(id);
            }
            Connections.Remove(id);
         }
         finally {
            Monitor.Exit(lockObj);
         }}
      }
      protected internal virtual void RaiseConnectionError(string id,int code,string description) {
         if (events != null) {
            events.f(id,code,description);
         }
      }
      public void ShutdownConnection(Object id) {
         OnShutdown((String)id);
      }
      public virtual void OnShutdown(string id) {
         if (events != null) {
            events.g(id);
         }
      }
      public void ReportError(Object id,int code,String message) {
         this.RaiseErrorEvent((String)id, code, message);
      }
      /// <summary>
      /// The message is prefixed with the id, so a server notice appears as "0: text".
      /// </summary>
      protected internal virtual void RaiseErrorEvent(string id,int code,string message) {
         if (events != null) {
            events.u(id,code,id+": "+message);
         }
      }
      /// <summary>
      /// Server-level notices, such as port retries and listen errors, are sent through the
      /// per-connection error event with the id "0".
      /// </summary>
      public override void OnNotice(int code, String message) {
         this.RaiseErrorEvent("0", code, message);
      }
      /// <summary>
      /// Has no effect unless the owner implemented IConnectionHandler when the server was
      /// constructed.
      /// </summary>
      public virtual void SendResponse(object id,String text) {
         if (this.Handler != null) {
            this.Handler.U((String)id, text);
         }
      }
      /// <summary>
      /// The result array lets the handler return an outcome to the calling connection.
      /// </summary>
      public virtual void SendPacket(Object id,byte[] data,String first,String second,String third,bool[] result) {
         if ( this.Handler != null ) {
            this.Handler.p((String)id, data, first, second, third, result);
         }
      }
      /// <summary>
      /// Passes the elapsed time on to each connection whose GetTarget() is positive. A clone of
      /// the table is walked so that connections closing during the walk do not break the
      /// enumeration.
      /// </summary>
      internal override void ProcessTimeout(int elapsed) {
         base.ProcessTimeout(elapsed);
         Hashtable snapshot = (Hashtable)Connections.Clone();
      IEnumerator ids = CollectionHelper.H(snapshot);
         while (ids.MoveNext()) {
         Object id = ids.Current;
         ProxyTcpClient client = (ProxyTcpClient)CollectionHelper.k(snapshot, id);
            if (client != null && client.GetTarget() > 0) {
               client.ProcessTimeout(elapsed);
            }
         }
      }
   }
}

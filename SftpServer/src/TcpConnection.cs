/*
 * Implements the TCP transport under the connection base class: it keeps endpoint, IP-version and
 * socket-option settings, resolves host names on the thread pool, and connects, receives and
 * writes. Host, port and buffer setters run before a socket exists. OpenTransport then creates or
 * adopts a socket and hands the connect to ConnectWorker on the thread pool. CompleteConnect
 * copies the cached options onto the connected socket and starts receiving. BeginReceive and
 * OnReceiveComplete then drive reads, and WriteRaw sends in a loop, with PollWritable waking it
 * when a send could not proceed. Nearly all shared state is guarded by the hm monitor, and stale
 * callbacks are dropped by comparing a token or socket with the current one. SocketConnection
 * forwards the transport events to a ProxyTcpClient.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SftpServer {
	internal class TcpConnection : ConnectionBase, IConnectionCore {
		#region Fields
		/// <summary>
		/// Identity token for the current remote lookup; ResolveRemoteHost ignores any work item
		/// whose token no longer matches, so a late lookup cannot overwrite a newer setting.
		/// </summary>
		private object remoteResolveToken = null;
		private IPAddress remoteAddress = null;
		private object localResolveToken = null;
		private IPAddress localAddress = null;
		private string remoteHost = "";
		private int remotePort = 0;
		/// <summary>
		/// Chooses the preferred address family for DNS results and for the wildcard local address
		/// in OpenTransport. With ipVersion 2 it instead follows the resolved remote address.
		/// </summary>
		private bool useIPv6 = false;
		/// <summary>
		/// 0 or 1 come from SetUseIPv6. 2 makes SetRemoteHost and ResolveRemoteHost pick the family
		/// from the remote address and drop a local address of the other family.
		/// </summary>
		private int ipVersion = 0;
		private string localHost = "";
		private int localPort = 0;
		/// <summary>
		/// When PlatformInfo.f() is below 6 this starts at 65536. Otherwise it is 0, and
		/// ApplySocketOptions never applies it, because only sizes above 2048 are pushed to the
		/// socket.
		/// </summary>
		private int recvBufferSize = PlatformInfo.f() < 6 ? 65536 : 0;
		private int sendBufferSize = PlatformInfo.f() < 6 ? 65536 : 0;
		private bool lingerEnabled = true;
		private int lingerTime = 0;
		private bool debug = false;
		private bool keepAlive = false;
		private int keepAliveTime = 0;
		private int keepAliveInterval = 0;
		/// <summary>
		/// True only while ConnectWorker runs bind and connect; OnReset reads it to skip the
		/// shutdown calls on a socket that never connected.
		/// </summary>
		private bool connecting = false;
		/// <summary>
		/// The callback delegates are built once in the constructor, so every queued work item and
		/// receive reuses the same instances.
		/// </summary>
		private AsyncCallback receiveCallback = null;
		private WaitCallback resolveRemoteCallback = null;
		private WaitCallback resolveLocalCallback = null;
		private WaitCallback pollWriteCallback = null;
		private WaitCallback connectCallback = null;
		#endregion
		#region External

		internal TcpConnection(ConnectionContext context, Socket sock, object state) : base(context, sock, state) {
			receiveCallback = new AsyncCallback(OnReceiveComplete);
			resolveLocalCallback = new WaitCallback(ResolveLocalHost);
			resolveRemoteCallback = new WaitCallback(this.ResolveRemoteHost);
			pollWriteCallback = new WaitCallback(PollWritable);
			connectCallback = new WaitCallback(ConnectWorker);
		}

		/// <summary>
		/// Once a socket has a remote endpoint, the live address is reported instead of the
		/// configured host string. Cast or lookup failures surface as ConnectionException.
		/// </summary>
		public string GetRemoteHost()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.RemoteEndPoint != null)
				{
					try
					{
						return ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
					}
					catch (Exception ex)
					{
						throw new ConnectionException(ex);
					}
				}
				return remoteHost;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Stores the host and sets remoteAddress. An IP literal is parsed directly; a name is
		/// resolved by ResolveRemoteHost on the thread pool while this call waits. An empty or null
		/// value leaves remoteAddress null, so a later OpenTransport fails with error 102.
		/// </summary>
		public void SetRemoteHost(string value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null)
				{
					throw new ConnectionException(101, "Cannot change the RemoteHost at this time. A connection is in progress.");
				}
				remoteHost = ((value != null) ? value : "");
				remoteAddress = null;
				if (remoteHost.Length == 0)
				{
					return;
				}
				if (IPAddress.TryParse(remoteHost, out remoteAddress))
				{
					// For example, with ipVersion 2, a literal IPv6 remote makes useIPv6 true, and
					// an already set IPv4 local address is cleared so OpenTransport falls back to
					// IPv6Any.
					if (ipVersion == 2)
					{
						useIPv6 = (remoteAddress.AddressFamily == AddressFamily.InterNetworkV6);
						if (localAddress != null && localAddress.AddressFamily != remoteAddress.AddressFamily) localAddress = null;
					}
					return;
				}
				remoteAddress = null;
				// A fresh token per lookup lets the worker detect that it belongs to this call;
				// the finally block clears it so a worker finishing after this wait returns
				// without touching state.
				remoteResolveToken = new object();
				try {
					RuntimeContext.r();
					ThreadPool.QueueUserWorkItem(resolveRemoteCallback, remoteResolveToken);
					// This wait ends when an address arrives or a failed lookup sets
					// RuntimeContext.hj and leaves remoteAddress null, as in the local wait.
					while (remoteAddress == null && RuntimeContext.hj == null)
					{
						RuntimeContext.ML();
					}
				}
				finally {
					remoteResolveToken = null;
				}
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetRemotePort()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.RemoteEndPoint != null)
				{
					try
					{
						return ((IPEndPoint)socket.RemoteEndPoint).Port;
					}
					catch (Exception ex)
					{
						throw new ConnectionException(ex);
					}
				}
				return remotePort;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// With no socket and no configured LocalHost, this returns the machine's host name from
		/// Dns rather than an empty string.
		/// </summary>
		public string GetLocalHost()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.LocalEndPoint != null)
				{
					try
					{
						return ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
					}
					catch (Exception ex)
					{
						throw new ConnectionException(ex);
					}
				}
				if (localHost.Length > 0)
					return localHost;
				return Dns.GetHostName();
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Mirrors SetRemoteHost without the IP-version adjustment. ResolveLocalHost clears the
		/// token itself and fills localAddress or sets RuntimeContext.hj, which ends the wait loop.
		/// </summary>
		public void SetLocalHost(string value)
		{
			string message;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null)
				{
					message = "Cannot change the LocalHost at this time. A connection is in progress.";
					throw new ConnectionException(1119, message);
				}
				if (value == null)
				{
					value = "";
				}
				localHost = value;
				localAddress = null;
				if (localHost.Length == 0)
				{
					return;
				}
				if (IPAddress.TryParse(localHost, out localAddress))
				{
					return;
				}
				localResolveToken = new object();
				try {
					RuntimeContext.r();
					ThreadPool.QueueUserWorkItem(resolveLocalCallback, localResolveToken);
					while (localAddress == null && RuntimeContext.hj == null)
					{
						RuntimeContext.ML();
					}
				}
				finally {
					localResolveToken = null;
				}
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetLocalPort()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.LocalEndPoint != null)
				{
					try
					{
						return ((IPEndPoint)socket.LocalEndPoint).Port;
					}
					catch (Exception ex)
					{
						throw new ConnectionException(ex);
					}
				}
				return localPort;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetRemotePort(int value)
		{
			string message;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket == null)
				{
					remotePort = value;
				}
				else
				{
					message = "Cannot change the RemotePort at this time. A connection is in progress.";
					throw new ConnectionException(100, message);
				}
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetLocalPort(int value)
		{
			string message;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null)
				{
					message = "Cannot change the LocalPort at this time. A connection is in progress.";
					throw new ConnectionException(106, message);
				}
				localPort = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Setting true forces ipVersion 1 and false forces 0, so this discards an earlier choice
		/// of 2.
		/// </summary>
		public void SetUseIPv6(bool value)
		{
			useIPv6 = value;
			ipVersion = value ? 1 : 0;
		}

		public bool GetUseIPv6()
		{
			return useIPv6;
		}

		/// <summary>
		/// Only 0, 1 and 2 are accepted; 1 and 2 both start with useIPv6 true, and with 2 the later
		/// remote resolution may switch it back.
		/// </summary>
		public void SetIPVersion(int value)
		{
			if (value != 0 && value != 1 && value != 2)
			{
				throw new Exception("Invalid IPVersion value.");
			}
			ipVersion = value;
			useIPv6 = value == 1 || value == 2;
		}

		public int GetIPVersion()
		{
			return ipVersion;
		}

		/// <summary>
		/// Reports the length of the receiveBuffer array under the lock.
		/// </summary>
		public int GetReceivedBytesAvailable()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return receiveBuffer.Length;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Unlike ApplyRecvBufferSize, this throws once the socket is connected, and it reallocates
		/// receiveBuffer to value bytes, which discards whatever the old array held.
		/// </summary>
		public void SetRecvBufferSize(int value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					throw new ConnectionException(0, "Cannot change the RecvBufferSize at this time. A connection is in progress.");
				}
				if (socket != null)
				{
					socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, value);
				}
				recvBufferSize = value;
				receiveBuffer = new byte[value];
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Applies the size to a connected socket only when it is above 2048 and ignores socket
		/// errors; the value is always cached for ApplySocketOptions on the next connect.
		/// </summary>
		public void ApplyRecvBufferSize(int value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					try
					{
						if (value > 2048)
						{
							socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, value);
						}
					}
					catch {}
				}
				recvBufferSize = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetRecvBufferSize()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return recvBufferSize;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetSendBufferSize(int value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					try
					{
						if (value > 2048)
						{
							socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, value);
						}
					}
					catch {}
				}
				sendBufferSize = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetSendBufferSize()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return sendBufferSize;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetOutOfBandInline(bool value)
		{
			string message;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (IsOpened())
				{
					try
					{
						socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.OutOfBandInline, value ? 1 : 0);
					}
					catch (Exception ex)
					{
						message = "Could not set OutOfBand: " + ex.Message;
						throw new ConnectionException(202, message);
					}
				}
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool GetOutOfBandInline()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (IsOpened())
				{
					return ((int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.OutOfBandInline) != 0);
				}
				return false;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Maps the flag to a LingerOption: enabled with time 0 turns lingering off, enabled with
		/// time T lingers up to T seconds, and disabled lingers with timeout 0, which by standard
		/// socket rules makes Close reset the connection.
		/// </summary>
		public void SetLingerEnabled(bool value)
		{
			LingerOption linger;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					try
					{
						linger = null;
						if (value)
						{
							if (lingerTime == 0)
							{
								linger = new LingerOption(false, 0);
							}
							else
							{
								linger = new LingerOption(true, lingerTime);
							}
						}
						else
						{
							linger = new LingerOption(true, 0);
						}
						socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, linger);
					}
					catch {}
				}
				lingerEnabled = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool GetLingerEnabled()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return lingerEnabled;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Re-applies the current enabled flag, so a connected socket picks up the new time
		/// straight away.
		/// </summary>
		public void SetLingerTime(int value)
		{
			lingerTime = value;
			this.SetLingerEnabled(lingerEnabled);
		}

		public int GetLingerTime()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return lingerTime;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// With keep-alive on and a time or interval set, the 12-byte IOControl buffer holds the on
		/// flag, the idle time and the interval as unsigned ints, in milliseconds. A zero value
		/// falls back to 7200000 (2 hours) or 1000. Otherwise only the plain KeepAlive option is
		/// toggled.
		/// </summary>
		public void ApplyKeepAlive(bool value)
		{
			byte[] settings;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					try
					{
						if (value && (keepAliveTime > 0 || keepAliveInterval > 0))
						{
							settings = new byte[12];
							BitConverter.GetBytes((uint)(value ? 1 : 0)).CopyTo(settings, 0);
							BitConverter.GetBytes((uint)(keepAliveTime > 0 ? keepAliveTime : 7200000)).CopyTo(settings, 4);
							BitConverter.GetBytes((uint)(keepAliveInterval > 0 ? keepAliveInterval : 1000)).CopyTo(settings, 8);
							socket.IOControl(IOControlCode.KeepAliveValues, settings, null);
						}
						else
						{
							socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, value ? 1 : 0);
						}
					}
					catch {}
				}
				keepAlive = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool GetKeepAlive2()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return keepAlive;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetKeepAliveTime(int value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				keepAliveTime = value;
				// Setting a positive time switches keep-alive on; e.g. time 0 with interval 0
				// passes the existing keepAlive flag through unchanged.
				this.ApplyKeepAlive(!(value <= 0 && keepAliveInterval <= 0) || keepAlive);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetKeepAliveTime()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return keepAliveTime;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetKeepAliveInterval(int value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				keepAliveInterval = value;
				// Same rule as SetKeepAliveTime, applied to the interval.
				this.ApplyKeepAlive(!(keepAliveTime <= 0 && value <= 0) || keepAlive);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int GetKeepAliveInterval()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return keepAliveInterval;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public void SetDebug(bool value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null && socket.Connected)
				{
					try
					{
						socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, value);
					}
					catch {}
				}
				debug = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool GetDebug()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				return debug;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// The flag is cached in blockingMode even when no socket is open; ApplySocketOptions
		/// copies it onto the next connected socket.
		/// </summary>
		public void SetBlocking(bool value)
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (IsOpened())
				{
					socket.Blocking = value;
				}
				blockingMode = value;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool GetBlocking()
		{
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (socket != null)
				{
					return socket.Blocking;
				}
				return blockingMode;
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public bool HasConnection()
		{
			return HasUnreadData();
		}

		/// <summary>
		/// hasReceivedData acts as the gate for starting a read: it is cleared before the read
		/// begins and set again when data is committed or the connection completes. Nothing starts
		/// while the gate is closed or GetFreeSpace reports no room.
		/// </summary>
		public override void BeginReceive()
		{
			int count;
			byte[] buffer;
			int offset;
			int read;
			if (!hasReceivedData)
			{
				return;
			}
			count = this.GetFreeSpace();
			if (count <= 0)
			{
				return;
			}
			hasReceivedData = false;
			buffer = receiveBuffer;
			offset = writePos;
			// When protocol.qh() returns true, bytes come synchronously from protocol.p straight
			// into the receive buffer and are processed at once. Otherwise the socket read targets
			// stagingBuffer from offset 0 instead of the receive buffer.
			if (protocol != null)
			{
				if (protocol.qh())
				{
					read = protocol.p(buffer, offset, count);
					RuntimeContext.g(1, buffer, offset, read);
					writePos = WrapIndex(writePos, read);
					hasReceivedData = true;
					ProcessReceive();
					return;
				}
				buffer = stagingBuffer;
				offset = 0;
				count = stagingBuffer.Length;
			}
			try
			{
				socket.BeginReceive(buffer, offset, count, SocketFlags.None, receiveCallback, socket);
			}
			catch (Exception ex)
			{
				OnFault(new ConnectionException(ex));
				try
				{
					// If unread data remains and the connection is enabled, closing is deferred
					// through pendingClose so that data can still be consumed; otherwise it
					// disconnects now.
					if (isEnabled && HasConnection())
					{
						pendingClose = true;
					}
					else
					{
						Disconnect(false, false);
					}
				}
				catch {}
			}
		}

		/// <summary>
		/// Sends synchronously as out-of-band data without ThrottleRate or OnSent. Null, empty data
		/// or an unopened connection return silently.
		/// </summary>
		public void SendUrgentData(byte[] data)
		{
			if (data == null || data.Length <= 0 || !IsOpened()) return;
			try
			{
				socket.Send(data, 0, data.Length, SocketFlags.OutOfBand);
			}
			catch (Exception ex)
			{
				string message = "Error sending TCP urgent data: " + ex.Message;
				throw new ConnectionException(0, message);
			}
		}

		/// <summary>
		/// Sends count bytes from offset in a loop, leaving the running total in userValue.
		/// Blocking mode loops until everything is sent, while non-blocking mode stops after one
		/// successful Send. isClosing stays true for the whole call so OnReset waits for the write
		/// to finish.
		/// </summary>
		public override void WriteRaw(byte[] data, int offset, int count, int mode, bool blocking)
		{
			this.userValue = 0;
			try
			{
				isClosing = true;
				workerThread = CollectionHelper.D();
				// The captured socket lets each pass detect that the connection was reset or
				// replaced mid-write; that case ends with error 1117 instead of writing to a new
				// socket.
				Socket current = socket;
				while (count > 0)
				{
					object sync;
					Monitor.Enter(sync = hm);
					try
					{
						while (lastError == null && blocking && socket != null && current == socket)
						{
							// Poll takes microseconds, so each check waits up to 1 ms for
							// writability before RuntimeContext.ML is called and the check
							// repeats.
							if (socket.Poll(1000, SelectMode.SelectWrite))
							{
								break;
							}
							RuntimeContext.ML();
						}
						if (lastError != null)
						{
							throw lastError;
						}
						ThrottleRate();
						if (current != socket || socket == null)
						{
							throw new ConnectionException(1117, "Action impossible while not connected.");
						}
					}
					finally
					{
						Monitor.Exit(sync);
					}
					try
					{
						// Send runs outside the lock so other threads can use the connection while
						// it blocks. For example, Send returning 300 of 1000 bytes moves offset by
						// 300 and leaves count 700 for the next pass.
						int sent = socket.Send(data, offset, count, SocketFlags.None);
						RuntimeContext.x(sent);
						// With mode 1 no OnSent event is raised. For a partial send, the event
						// data comes from BufferHelper.F for just the sent range.
						if (mode != 1)
						{
							byte[] sentData;
							if (sent < data.Length)
							{
								sentData = BufferHelper.F(data, offset, sent);
							}
							else
							{
								sentData = data;
							}
							OnSent(sent, sentData);
						}
						this.userValue += sent;
						offset += sent;
						count -= sent;
						Monitor.Enter(sync = hm);
						try
						{
							lastWindowReset = ArrayCopier.t();
							bytesInWindow += sent;
						}
						finally
						{
							Monitor.Exit(sync);
						}
						if (!blocking) break;
					}
					catch (Exception ex)
					{
						// Errors other than the one socket error code checked here wrap the
						// exception, reset and close a still-connected socket, and rethrow. That
						// code instead waits for writability through PollWritable.
						if (!(ex is SocketException && ConnectionException.V(ex) == 10035))
						{
							ConnectionException error = new ConnectionException(ex);
							Monitor.Enter(sync = hm);
							try
							{
								isClosing = false;
								if (socket != null && socket.Connected)
								{
									OnReset();
									OnClosed(error);
								}
							}
							finally
							{
								Monitor.Exit(sync);
							}
							throw error;
						}
						Monitor.Enter(sync = hm);
						try
						{
							// PollState carries the socket for PollWritable's identity check and,
							// through ContinueWaiting, the blocking flag; for non-blocking writes
							// the poller later raises OnConnected once the socket is writable.
							PollState state = new PollState(socket, blocking);
							ThreadPool.QueueUserWorkItem(pollWriteCallback, state);
							if (!blocking)
							{
								OnWouldBlock();
								throw new ConnectionException(135, "Operation would block.");
							}
							// PollWritable sets writeBypass when the socket turns writable. If the
							// wait fails, ContinueWaiting is cleared so the poller treats the
							// writer as gone, and writeBypass is reset before the next send
							// attempt.
							while (!writeBypass)
							{
								try
								{
									RuntimeContext.ML();
								}
								catch (Exception waitError)
								{
									state.ContinueWaiting = false;
									throw waitError;
								}
							}
							writeBypass = false;
						}
						finally
						{
							Monitor.Exit(sync);
						}
					}
				}
				writeBypass = true;
			}
			finally
			{
				isClosing = false;
				workerThread = null;
			}
		}

		/// <summary>
		/// Each call clears the error slot and buffer indexes, so no state from an earlier
		/// connection leaks into this one. An already-connected pendingSocket, such as an accepted
		/// one, completes at once; otherwise the blocking bind and connect go to a pool thread.
		/// </summary>
		protected override void OpenTransport()
		{
			RuntimeContext.hj = null;
			writePos = scanPos = readOffset = 0;
			connectionState = 0;
			if (remoteAddress == null)
			{
				throw new ConnectionException(102, "The RemoteHost address is invalid.");
			}
			if (localAddress == null)
			{
				// With no LocalHost set, the wildcard address matches the preferred family so
				// binding works for either IPv4 or IPv6 remotes.
				localAddress = useIPv6 ? IPAddress.IPv6Any : IPAddress.Any;
			}
			if (pendingSocket != null)
			{
				socket = pendingSocket;
				pendingSocket = null;
			}
			else
			{
				socket = new Socket(remoteAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			}
			if (!socket.Connected)
			{
				ThreadPool.QueueUserWorkItem(connectCallback, socket);
			}
			else
			{
				CompleteConnect(socket);
			}
		}

		#endregion
		#region Internal

		/// <summary>
		/// Runs on the thread pool. It leaves at once if the socket it was queued with has since
		/// been replaced, and it reports failures through lastError, which CompleteConnect passes
		/// to FailWith, instead of throwing.
		/// </summary>
		private void ConnectWorker(object state)
		{
			bool bound;
			int port;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (state != socket)
				{
					return;
				}
				connecting = true;
			}
			finally
			{
				Monitor.Exit(sync);
			}
			try
			{
				if (!socket.Connected)
				{
					if (localPort == 0 && IsPaused())
					{
						bound = false;
						// When ArrayCopier.t() is non-negative the first port lies in 512..811,
						// and the loop tries each higher port until one binds or 1000 is reached;
						// e.g. starting at 950 allows at most 50 tries.
						port = 512 + (int)(ArrayCopier.t() % 300L);
						while (!bound && port < 1000)
						{
							try
							{
								socket.Bind(new IPEndPoint(localAddress, port));
								bound = true;
							}
							catch (SocketException)
							{
								RuntimeContext.x(0);
							}
							port++;
						}
						if (!bound)
						{
							lastError = new ConnectionException(5001, "All addresses are in use at this moment.");
						}
					}
					else
					{
						try
						{
							socket.Bind(new IPEndPoint(localAddress, localPort));
						}
						catch (Exception ex)
						{
							// A bind failure is ignored only when localPort is 0 and
							// BindPolicy.p() returns true; connect is then attempted on an unbound
							// socket.
							if (!BindPolicy.p() || localPort != 0)
							{
								lastError = new ConnectionException(ex, 5001, "Could not bind to LocalPort.");
							}
						}
					}
					if (lastError == null)
					{
						try
						{
							socket.Connect(new IPEndPoint(remoteAddress, remotePort));
						}
						catch (Exception ex)
						{
							lastError = new ConnectionException(ex, 700, "Connection failed: " + ex.Message);
						}
					}
				}
				CompleteConnect(socket);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies every cached setting onto the newly connected socket. Each option has its own try
		/// block, so one rejected option does not stop the others, and where possible the socket's
		/// actual value is read back into the field so the getters match the socket.
		/// </summary>
		private void ApplySocketOptions()
		{
			socket.Blocking = blockingMode;
			try
			{
				socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, debug ? 1 : 0);
			}
			catch
			{
				try
				{
					debug = (int)(socket.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug)) == 1;
				}
				catch
				{}
			}
			try
			{
				this.ApplyKeepAlive(keepAlive);
			}
			catch
			{
				try
				{
					keepAlive = (int)(socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive)) == 1;
				}
				catch
				{}
			}
			try
			{
				if (recvBufferSize > 2048)
				{
					socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, recvBufferSize);
				}
			}
			catch
			{
				try
				{
					recvBufferSize = (int)(socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer));
				}
				catch
				{
				}
			}
			try
			{
				if (sendBufferSize > 2048)
				{
					socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, sendBufferSize);
				}
			}
			catch
			{
				try
				{
					sendBufferSize = (int)(socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer));
				}
				catch
				{
				}
			}
			// Uses the same enabled/time-to-LingerOption mapping as SetLingerEnabled.
			LingerOption linger = null;
			try
			{
				if (lingerEnabled)
				{
					if (lingerTime == 0)
					{
						linger = new LingerOption(false, 0);
					}
					else
					{
						linger = new LingerOption(true, lingerTime);
					}
				}
				else
				{
					linger = new LingerOption(true, 0);
				}
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, linger);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shuts down receive first, then waits while a write is in progress and connectionState is
		/// neither 0 nor 2, then shuts down send and closes. A socket that is still connecting and
		/// not yet connected skips both shutdowns and is only closed.
		/// </summary>
		protected override void OnReset()
		{
			hasReceivedData = autoReceive = false;
			if (socket != null)
			{
				if (!(connecting && !socket.Connected))
				{
					try
					{
						socket.Shutdown(SocketShutdown.Receive);
					}
					catch (Exception ex)
					{
						this.OnFault(new ConnectionException(ex));
					}
					while (isClosing && connectionState != 0 && connectionState != 2)
					{
						// When the thread resetting is the one recorded by WriteRaw in
						// workerThread, waiting would never end, so the loop stops.
						if (workerThread == CollectionHelper.D())
						{
							break;
						}
						RuntimeContext.ML();
					}
					try
					{
						socket.Shutdown(SocketShutdown.Send);
					}
					catch (Exception ex)
					{
						this.OnFault(new ConnectionException(ex));
					}
				}
				try
				{
					socket.Close();
				}
				catch (Exception ex)
				{
					this.OnFault(new ConnectionException(ex));
				}
				socket = null;
			}
			writePos = scanPos = readOffset = 0;
			connectionState = 0;
		}

		#endregion
		#region Private

		/// <summary>
		/// Prefers the first address of the family chosen by useIPv6 and otherwise keeps the first
		/// entry. An empty list or a DNS failure is stored in RuntimeContext.hj, which ends the
		/// setter's wait.
		/// </summary>
		private void ResolveLocalHost(object token)
		{
			IPHostEntry entry;
			int index;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (token != localResolveToken)
				{
					return;
				}
				try
				{
					entry = Dns.GetHostEntry(localHost);
					localAddress = entry.AddressList[0];
					for (index = 0; index < entry.AddressList.Length; index++)
					{
						if (entry.AddressList[index].AddressFamily == (useIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
						{
							localAddress = entry.AddressList[index];
							break;
						}
					}
				}
				catch (Exception ex)
				{
					RuntimeContext.hj = new ConnectionException(ex);
				}
				localResolveToken = null;
				CollectionHelper.G(hm);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Same family preference as ResolveLocalHost, plus the IP-version 2 adjustment that
		/// SetRemoteHost applies to literals. The token itself is cleared by SetRemoteHost's
		/// finally block.
		/// </summary>
		private void ResolveRemoteHost(object token)
		{
			IPHostEntry entry;
			int index;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				if (token != remoteResolveToken)
				{
					return;
				}
				try
				{
					entry = Dns.GetHostEntry(remoteHost);
					remoteAddress = entry.AddressList[0];
					for (index = 0; index < entry.AddressList.Length; index++)
					{
						if (entry.AddressList[index].AddressFamily == (useIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
						{
							remoteAddress = entry.AddressList[index];
							break;
						}
					}
					if (ipVersion == 2)
					{
						useIPv6 = (remoteAddress.AddressFamily == AddressFamily.InterNetworkV6);
						if (localAddress != null && localAddress.AddressFamily != remoteAddress.AddressFamily) localAddress = null;
					}
				}
				catch (Exception ex)
				{
					RuntimeContext.hj = new ConnectionException(ex);
				}
				CollectionHelper.G(hm);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Runs on an I/O thread, so the culture names held in RuntimeContext are applied first
		/// whenever BufferHelper.Hi returns false for them. A callback whose AsyncState is no
		/// longer the current socket belongs to a closed connection and is ignored.
		/// </summary>
		private void OnReceiveComplete(IAsyncResult result)
		{
			int received;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				try
				{
					if (!BufferHelper.Hi(RuntimeContext.D()))
					{
						Thread.CurrentThread.CurrentUICulture = new CultureInfo(RuntimeContext.D());
					}
					if (!BufferHelper.Hi(RuntimeContext.e()))
					{
						Thread.CurrentThread.CurrentCulture = new CultureInfo(RuntimeContext.e());
					}
				}
				catch {}
				if (result.AsyncState != socket)
				{
					return;
				}
				received = 0;
				try
				{
					received = socket.EndReceive(result);
				}
				catch (Exception ex)
				{
					Exception error = ex;
					// While reading is allowed and no write is in progress, the listed socket
					// error codes are not stored. received stays 0, and CommitBytes(0) handles the
					// end of the connection.
					if (IsReadingAllowed())
					{
						if (error is SocketException)
						{
							switch (ConnectionException.V(error))
							{
								case 995:
								case 10052:
								case 10053:
								case 10054:
									if (!isClosing) error = null;
									break;
							}
						}
					}
					if (error != null)
					{
						lastError = new ConnectionException(error);
					}
				}
				CommitBytes(received);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Polls in 1 ms steps, calling CollectionHelper.p(hm, 10) between checks, until writable
		/// or the socket changes. It then sets writeBypass for the waiting writer, and raises
		/// OnConnected only for a writer that is no longer waiting, such as a non-blocking one.
		/// </summary>
		private void PollWritable(object state)
		{
			PollState pollState = (PollState)state;
			object target = pollState.State;
			object sync;
			Monitor.Enter(sync = hm);
			try
			{
				while (!writeBypass)
				{
					if (socket == null || target != socket)
					{
						return;
					}
					try
					{
						writeBypass = socket.Poll(1000, SelectMode.SelectWrite);
						CollectionHelper.p(hm, 10);
						if (!pollState.ContinueWaiting)
						{
							RuntimeContext.og(1);
						}
					}
					catch (Exception)
					{
					}
				}
				if (target != socket)
				{
					return;
				}
				writeBypass = true;
				if (!pollState.ContinueWaiting)
				{
					this.OnConnected();
				}
				CollectionHelper.G(hm);
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		/// <summary>
		/// Called from OpenTransport or ConnectWorker. On success it applies options, sets
		/// connectionState 1, opens the receive and write gates and, if this socket is still
		/// current, starts processing receives. On failure it resets the protocol, reports the
		/// stored error through FailWith and clears it for the next attempt.
		/// </summary>
		private void CompleteConnect(object state)
		{
			try
			{
				object sync;
				Monitor.Enter(sync = hm);
				try
				{
					connecting = false;
					if (socket != null && socket.Connected)
					{
						this.ApplySocketOptions();
						connectionState = 1;
						writeBypass = hasReceivedData = true;
						CloseInternal();
						if (state != socket)
						{
							return;
						}
						ProcessReceive();
					}
					else
					{
						this.ResetProtocol();
						FailWith(lastError);
						lastError = null;
					}
					CollectionHelper.G(hm);
				}
				finally
				{
					Monitor.Exit(sync);
				}
			}
			catch
			{
			}
		}

		#endregion External
		#region In classes and structs
		/// <summary>
		/// Hands the socket being waited on, and whether a blocking writer is still waiting, from
		/// WriteRaw to PollWritable; the writer clears ContinueWaiting when it gives up.
		/// </summary>
		private sealed class PollState
		{
			public object State = null;
			public bool ContinueWaiting = false;
			public PollState(object state, bool continueWaiting)
			{
				State = state;
				this.ContinueWaiting = continueWaiting;
			}
		}
		#endregion In classes
	}
	
	#region SocketConnection

	/// <summary>
	/// Routes each transport event to its ProxyTcpClient, pairing each override with the single
	/// client method shown below it.
	/// </summary>
	internal sealed class SocketConnection : TcpConnection {
		private ProxyTcpClient client;
		public SocketConnection(ProxyTcpClient client, Socket sock, object state) : base (client, sock, state)
		{
			this.client = client;
		}
		public override void OnClosing(ConnectionException error)
		{
			client.OnConnectComplete(error);
		}

		public override void OnClosed(ConnectionException error)
		{
			client.OnSslConnectComplete(error);
		}

		public override void OnMessage(byte[] data, bool last)
		{
			client.ProcessSocksData(data, last);
		}

		public override void OnFault(ConnectionException error)
		{
			client.OnSocksError(error);
		}

		public override void OnConnected()
		{
			client.CheckSslState();
		}

		public override void OnWouldBlock()
		{
			client.ClearRenegotiationFlag();
		}

		public override void OnSent(int count, byte[] data)
		{
			client.RaiseReceivedEvent(count, data);
		}
	}

	#endregion
}

// Stand-in for nsoftware.BribeNex.Telnet (an outside Telnet component): the connect check the
// BizTalk and SQL server availability plug-ins make. It hands on to TcpClient: Connect opens a TCP
// connection to the host's RemotePort (the Telnet port, 23, unless set) within Timeout seconds, and
// Connected tells whether it stands. A firewall with a Host is used as an HTTP CONNECT tunnel (the
// callers set only its Host, Port, User and Password, and RemotePort).
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Text;

namespace nsoftware.BribeNex
{
    public class Telnet
    {
        private const int TelnetPort = 23;
        private TcpClient client;

        public string RuntimeLicense { get; set; }
        public Firewall Firewall { get; set; } = new Firewall();
        public int Timeout { get; set; } = 60;
        public int RemotePort { get; set; } = TelnetPort;

        public bool Connected
        {
            get { return client != null && client.Connected; }
        }

        public void Connect(string host)
        {
            bool tunnel = !string.IsNullOrEmpty(Firewall.Host);
            client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(tunnel ? Firewall.Host : host, tunnel ? Firewall.Port : RemotePort).Wait(Timeout > 0 ? Timeout * 1000 : System.Threading.Timeout.Infinite))
                {
                    throw new TimeoutException("Timeout connecting to " + host + ".");
                }
            }
            catch (AggregateException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
            if (tunnel)
            {
                string request = "CONNECT " + host + ":" + RemotePort + " HTTP/1.1\r\nHost: " + host + ":" + RemotePort + "\r\n";
                if (!string.IsNullOrEmpty(Firewall.User))
                {
                    request += "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Firewall.User + ":" + Firewall.Password)) + "\r\n";
                }
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.ASCII.GetBytes(request + "\r\n");
                stream.Write(bytes, 0, bytes.Length);
                client.ReceiveTimeout = Math.Max(Timeout, 0) * 1000;
                string[] status = (new StreamReader(stream, Encoding.ASCII).ReadLine() ?? string.Empty).Split(' ');
                if (status.Length < 2 || status[1] != "200")
                {
                    client.Close();
                    throw new IOException("Firewall error: " + string.Join(" ", status));
                }
            }
        }
    }
}

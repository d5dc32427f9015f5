// Stand-in for nsoftware.BribeNex.Ftp (an outside FTP component): the log-on and folder listing the
// FTP folder plug-in makes. It hands on to FluentFTP: Logon connects and logs in (FTPS implicit or
// explicit when SSLStartMode says so; through a SOCKS4/SOCKS5 proxy or an HTTP CONNECT tunnel when
// the firewall has a Host), ListDirectoryLong changes into RemotePath (a missing folder answers the
// server's error) and lists it into DirList.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using FluentFTP;
using FluentFTP.Proxy.SyncProxy;

namespace nsoftware.BribeNex
{
    public enum FtpSSLStartModes
    {
        // The stand-in's own value: no TLS (the callers set a mode only when TLS is wanted).
        sslNone,
        sslImplicit,
        sslExplicit
    }

    public class FtpSSLServerAuthenticationEventArgs : EventArgs
    {
        public bool Accept { get; set; }
        public string Status { get; set; }
    }

    public class DirEntry
    {
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public bool IsDir { get; set; }
    }

    public class DirEntryList : List<DirEntry>
    {
    }

    public class Ftp
    {
        private FtpClient client;

        public string RuntimeLicense { get; set; }
        public int Timeout { get; set; } = 60;
        public string RemoteHost { get; set; }
        public int RemotePort { get; set; } = 21;
        public string User { get; set; }
        public string Password { get; set; }
        public string RemotePath { get; set; }
        public Firewall Firewall { get; } = new Firewall();
        public FtpSSLStartModes SSLStartMode { get; set; }
        public DirEntryList DirList { get; } = new DirEntryList();

        public event EventHandler<FtpSSLServerAuthenticationEventArgs> OnSSLServerAuthentication;

        public bool Connected
        {
            get { return client != null && client.IsConnected; }
        }

        public void Logon()
        {
            NetworkCredential credentials = new NetworkCredential(User, Password);
            if (string.IsNullOrEmpty(Firewall.Host))
            {
                client = new FtpClient(RemoteHost, credentials, RemotePort);
            }
            else
            {
                FtpProxyProfile profile = new FtpProxyProfile
                {
                    ProxyHost = Firewall.Host,
                    ProxyPort = Firewall.Port,
                    ProxyCredentials = string.IsNullOrEmpty(Firewall.User) ? null : new NetworkCredential(Firewall.User, Firewall.Password),
                    FtpHost = RemoteHost,
                    FtpPort = RemotePort,
                    FtpCredentials = credentials
                };
                client = Firewall.FirewallType == FirewallTypes.fwSOCKS4 ? new FtpClientSocks4Proxy(profile)
                    : Firewall.FirewallType == FirewallTypes.fwSOCKS5 ? new FtpClientSocks5Proxy(profile)
                    : (FtpClient)new FtpClientHttp11Proxy(profile);
            }
            if (Timeout > 0)
            {
                client.Config.ConnectTimeout = client.Config.ReadTimeout = client.Config.DataConnectionConnectTimeout = client.Config.DataConnectionReadTimeout = Timeout * 1000;
            }
            client.Config.EncryptionMode = SSLStartMode == FtpSSLStartModes.sslImplicit ? FtpEncryptionMode.Implicit
                : SSLStartMode == FtpSSLStartModes.sslExplicit ? FtpEncryptionMode.Explicit
                : FtpEncryptionMode.None;
            client.ValidateCertificate += (control, e) =>
            {
                FtpSSLServerAuthenticationEventArgs args = new FtpSSLServerAuthenticationEventArgs { Accept = e.PolicyErrors == System.Net.Security.SslPolicyErrors.None, Status = e.PolicyErrors.ToString() };
                OnSSLServerAuthentication?.Invoke(this, args);
                e.Accept = args.Accept;
            };
            try
            {
                client.Connect();
            }
            catch
            {
                // A failed log-on leaves no connection behind.
                Logoff();
                throw;
            }
        }

        public void ListDirectoryLong()
        {
            if (!string.IsNullOrEmpty(RemotePath))
            {
                client.SetWorkingDirectory(RemotePath);
            }
            FtpListItem[] items = client.GetListing();
            DirList.Clear();
            DirList.AddRange(items.Select(i => new DirEntry { FileName = i.Name, FileSize = Math.Max(i.Size, 0), IsDir = i.Type == FtpObjectType.Directory }));
        }

        public void Logoff()
        {
            if (client != null)
            {
                try
                {
                    if (client.IsConnected)
                    {
                        client.Disconnect();
                    }
                }
                finally
                {
                    client.Dispose();
                    client = null;
                }
            }
        }
    }
}

// Stand-in for nsoftware.RaldaRix.Sftp (an outside SFTP client component) and the types it takes:
// the log-on and folder listing the SFTP folder plug-in makes. It hands on to SSH.NET: SSHLogon
// connects and authenticates (password, public key from a PFX file, both, or keyboard-interactive;
// through a SOCKS4/SOCKS5 proxy or an HTTP tunnel when the firewall says so), ListDirectory lists
// RemotePath into DirList. The server's host key is trusted when Config says to accept any key, when
// it matches the configured fingerprint (MD5 hex or SHA256 base64), or when a
// OnSSHServerAuthentication handler accepts it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Renci.SshNet;
using Renci.SshNet.Security;
using Renci.SshNet.Security.Cryptography;
using BigInteger = System.Numerics.BigInteger;

namespace nsoftware.RaldaRix
{
    public enum FirewallTypes
    {
        ftNone,
        ftTunnel,
        ftSocks4,
        ftSocks5
    }

    public class Firewall
    {
        public FirewallTypes FirewallType { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }

    public enum SftpSSHAuthModes
    {
        amPassword,
        amPublicKey,
        amMultiFactor,
        amKeyboardInteractive
    }

    public enum CertStoreTypes
    {
        cstPFXFile
    }

    /// <summary>A client key read from a PFX file (subject "*" takes the first certificate with a private key).</summary>
    public class Certificate
    {
        private readonly string store;
        private readonly string storePassword;

        public Certificate(CertStoreTypes storeType, string store, string storePassword, string subject)
        {
            this.store = store;
            this.storePassword = storePassword;
        }

        internal IPrivateKeySource ToPrivateKey()
        {
            X509Certificate2Collection certificates = new X509Certificate2Collection();
            certificates.Import(store, storePassword, X509KeyStorageFlags.Exportable);
            X509Certificate2 certificate = certificates.Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey)
                ?? throw new CryptographicException("The certificate store " + store + " holds no private key.");
            RSAParameters key = ((RSA)certificate.PrivateKey).ExportParameters(true);
            Func<byte[], BigInteger> number = bytes => new BigInteger(Enumerable.Reverse(bytes).Concat(new byte[] { 0 }).ToArray());
            return new RsaKeySource(new RsaKey(number(key.Modulus), number(key.Exponent), number(key.D), number(key.P), number(key.Q), number(key.InverseQ)));
        }

        // Offers the key with SHA-2 signatures first, as current servers ask.
        private sealed class RsaKeySource : IPrivateKeySource
        {
            public RsaKeySource(RsaKey key)
            {
                HostKeyAlgorithms = new HostAlgorithm[]
                {
                    new KeyHostAlgorithm("rsa-sha2-512", key, new RsaDigitalSignature(key, HashAlgorithmName.SHA512)),
                    new KeyHostAlgorithm("rsa-sha2-256", key, new RsaDigitalSignature(key, HashAlgorithmName.SHA256)),
                    new KeyHostAlgorithm("ssh-rsa", key)
                };
            }

            public IReadOnlyCollection<HostAlgorithm> HostKeyAlgorithms { get; }
        }
    }

    public class SftpSSHServerAuthenticationEventArgs : EventArgs
    {
        public bool Accept { get; set; }
    }

    public class SftpSSHKeyboardInteractiveEventArgs : EventArgs
    {
        public string Response { get; set; }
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

    public class Sftp : Component
    {
        private const string AcceptAnyServerHostKey = "SSHAcceptAnyServerHostKey";
        private const string AcceptServerHostKeyFingerprint = "SSHAcceptServerHostKeyFingerprint";
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private SftpClient client;

        public Sftp(IContainer container)
        {
            container.Add(this);
        }

        public string RuntimeLicense { get; set; }
        public int Timeout { get; set; } = 60;
        public string SSHHost { get; set; }
        public int SSHPort { get; set; } = 22;
        public string SSHUser { get; set; }
        public string SSHPassword { get; set; }
        public SftpSSHAuthModes SSHAuthMode { get; set; }
        public Certificate SSHCert { get; set; }
        public Firewall Firewall { get; } = new Firewall();
        public string RemotePath { get; set; }
        public string RemoteFile { get; set; }
        public DirEntryList DirList { get; } = new DirEntryList();

        public event EventHandler<SftpSSHServerAuthenticationEventArgs> OnSSHServerAuthentication;
        public event EventHandler<SftpSSHKeyboardInteractiveEventArgs> OnSSHKeyboardInteractive;

        public bool Connected
        {
            get { return client != null && client.IsConnected; }
        }

        /// <summary>Takes a "name=value" setting (the host-key settings above) and gives back the value now set.</summary>
        public string Config(string configurationString)
        {
            int equals = configurationString.IndexOf('=');
            if (equals < 0)
            {
                string value;
                return settings.TryGetValue(configurationString.Trim(), out value) ? value : string.Empty;
            }
            return settings[configurationString.Substring(0, equals).Trim()] = configurationString.Substring(equals + 1).Trim();
        }

        public void SSHLogon(string sshHost, int sshPort)
        {
            List<AuthenticationMethod> methods = new List<AuthenticationMethod>();
            if (SSHAuthMode == SftpSSHAuthModes.amPassword || SSHAuthMode == SftpSSHAuthModes.amMultiFactor)
            {
                methods.Add(new PasswordAuthenticationMethod(SSHUser, SSHPassword ?? string.Empty));
            }
            if (SSHAuthMode == SftpSSHAuthModes.amPublicKey || SSHAuthMode == SftpSSHAuthModes.amMultiFactor)
            {
                methods.Add(new PrivateKeyAuthenticationMethod(SSHUser, SSHCert.ToPrivateKey()));
            }
            if (SSHAuthMode == SftpSSHAuthModes.amPassword || SSHAuthMode == SftpSSHAuthModes.amKeyboardInteractive)
            {
                KeyboardInteractiveAuthenticationMethod keyboard = new KeyboardInteractiveAuthenticationMethod(SSHUser);
                keyboard.AuthenticationPrompt += (sender, e) =>
                {
                    foreach (Renci.SshNet.Common.AuthenticationPrompt prompt in e.Prompts)
                    {
                        SftpSSHKeyboardInteractiveEventArgs args = new SftpSSHKeyboardInteractiveEventArgs();
                        OnSSHKeyboardInteractive?.Invoke(this, args);
                        prompt.Response = args.Response;
                    }
                };
                methods.Add(keyboard);
            }

            ProxyTypes proxy = string.IsNullOrEmpty(Firewall.Host) ? ProxyTypes.None
                : Firewall.FirewallType == FirewallTypes.ftTunnel ? ProxyTypes.Http
                : Firewall.FirewallType == FirewallTypes.ftSocks4 ? ProxyTypes.Socks4
                : Firewall.FirewallType == FirewallTypes.ftSocks5 ? ProxyTypes.Socks5
                : ProxyTypes.None;
            ConnectionInfo connection = proxy == ProxyTypes.None
                ? new ConnectionInfo(sshHost, sshPort, SSHUser, methods.ToArray())
                : new ConnectionInfo(sshHost, sshPort, SSHUser, proxy, Firewall.Host, Firewall.Port, Firewall.User, Firewall.Password, methods.ToArray());
            if (Timeout > 0)
            {
                connection.Timeout = TimeSpan.FromSeconds(Timeout);
            }

            client = new SftpClient(connection);
            client.HostKeyReceived += (sender, e) =>
            {
                if (string.Equals(Config(AcceptAnyServerHostKey), "true", StringComparison.OrdinalIgnoreCase))
                {
                    e.CanTrust = true;
                    return;
                }
                Func<string, string> plain = f => (f ?? string.Empty).Replace("SHA256:", string.Empty).Replace("MD5:", string.Empty).Replace(":", string.Empty).TrimEnd('=').Trim();
                string expected = plain(Config(AcceptServerHostKeyFingerprint));
                SftpSSHServerAuthenticationEventArgs args = new SftpSSHServerAuthenticationEventArgs
                {
                    Accept = expected.Length > 0 && (string.Equals(expected, plain(e.FingerPrintMD5), StringComparison.OrdinalIgnoreCase) || expected == plain(e.FingerPrintSHA256))
                };
                OnSSHServerAuthentication?.Invoke(this, args);
                e.CanTrust = args.Accept;
            };
            try
            {
                client.Connect();
            }
            catch
            {
                // A failed log-on leaves no connection behind.
                SSHLogoff();
                throw;
            }
        }

        public void ListDirectory()
        {
            DirList.Clear();
            DirList.AddRange(client.ListDirectory(RemotePath)
                .Where(f => f.Name != "." && f.Name != "..")
                .Select(f => new DirEntry { FileName = f.Name, FileSize = f.Length, IsDir = f.IsDirectory }));
        }

        public void SSHLogoff()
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

        /// <summary>Logs off and clears the listing.</summary>
        public void Reset()
        {
            SSHLogoff();
            DirList.Clear();
        }
    }
}

/*
 * Creates, imports, exports, lists and checks certificates and key containers, keeping settings
 * and key material as instance state. Each store operation opens a store object chosen from
 * storeType, storeName and keyContainer, then releases it in a finally block. Results go both to
 * an optional listener as events and to tab-separated text in the shared output writer. Each
 * listing or chain call replaces that writer before the Write*Entry helpers append to it. Most
 * operations take a native path when IsWindowsNative holds and a managed or file-based path
 * otherwise.
 */
using System;
using nsoftware.Sys.Internal.Public;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.Win32;
using System.IO;
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 3001
#pragma warning disable 3002

namespace SftpServer
{
    /// <summary>
    /// Holds one current certificate plus its extension queue and the settings used to generate,
    /// sign, export and list. Settings are read and written by name through GetParameter. Reset
    /// restores only the subset that InitializeDefaults touches.
    /// </summary>
    sealed class CertificateManager : BindPolicy
    {
      /// <summary>
      /// CryptoAPI flag values passed to CryptAcquireContext, CryptGenKey and CryptFindOIDInfo.
      /// AT_KEYEXCHANGE and AT_SIGNATURE equal the only two values SetKeyType accepts, so keyType
      /// can go straight to the key-spec arguments.
      /// </summary>
      private const uint CRYPT_EXPORTABLE = 0x00000001;
      private const uint CRYPT_NEWKEYSET = 0x00000008;
      private const uint CRYPT_DELETEKEYSET = 0x00000010;
      private const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
      private const uint CRYPT_OID_INFO_ALGID_KEY = 3;
      private const int AT_KEYEXCHANGE = 1;
      private const int AT_SIGNATURE = 2;

      /// <summary>
      /// The delegate is kept in a field so it stays referenced while CertEnumSystemStore calls
      /// back into CertCallbackFunc. It is assigned only for non-simulated instances, and the
      /// enumeration runs only when IsWindowsNative holds, which already requires !simulated.
      /// </summary>
      nsoftware.Sys.Internal.Public.WinSSL.StoreEnumCallbackDelegate callbackFunc;

      internal bool IsWindowsNative()
      {
        // True only when BindPolicy.E is set and the instance was not built as simulated, so a
        // simulated instance always takes the managed branches.
        return (BindPolicy.E && !simulated);
      }

      private void callbackSetup()
      {
        callbackFunc = this.CertCallbackFunc;
      }

      internal CertificateManager(object listener, object owner) : this(listener, owner, false) {
      }

      /// <summary>
      /// Replaced by SetCertificate, the create methods and ImportPfx. Many operations throw code
      /// 272 or dereference it directly, so they need it non-null.
      /// </summary>
      private CertificateEntry2 certificate = new CertificateEntry2();
      /// <summary>
      /// Extension list used when building certificates and requests. SetCertificate refreshes it
      /// only for a non-null entry, so clearing the certificate leaves the previous extensions in
      /// place.
      /// </summary>
      private ConnectionIdQueue extensions = new ConnectionIdQueue();

      /// <summary>
      /// Field initializers are partly overridden by InitializeDefaults in the constructor: keyType
      /// becomes 1 and publicExponent 65537. keySize, validityDays, importAction and the format
      /// lists keep these values across Reset.
      /// </summary>
      private int keySize = 1024;
      private int importAction = 3;
      private int keyType = 0;
      private int publicExponent = 0;
      private int storeType = 0;
      private int validityDays = 365;

      private string certComment = "";
      private string certSubject = "";
      private string encryptedPassword = "";
      private string signatureAlgorithm = "SHA256";
      private string keyContainer = "";
      private string keyName = "";
      private string requestText = "";
      private string provider = "Microsoft Base Cryptographic Provider v1.0";

      private bool replaceKey = false;

      /// <summary>
      /// Default system store name used by OpenStore. InitializeDefaults sets the same value again.
      /// </summary>
      private byte[] storeName = BufferHelper.HX("MY");
      /// <summary>
      /// Filled by SaveCertificate with the last exported bytes and read back through the
      /// ExportedCert setting.
      /// </summary>
      private byte[] exportedCert = BindPolicy.hc;

      /// <summary>
      /// Parsed from a "|"-separated setting. Element 0 picks the output format, and element 1 is
      /// an optional line width for SSH2PUBLICKEY, for example "SSH2PUBLICKEY|64".
      /// </summary>
      private string[] outputFormats = new string[] { "PEM" };
      private string[] exportFormats = new string[] { "PFX" };
      /// <summary>
      /// Semicolon-separated CA bundle paths tried in order by ValidateChain on Unix when no
      /// platform trust evaluator is used.
      /// </summary>
      private string caFilePaths = "/etc/ssl/ca-bundle.pem;/etc/pki/tls/certs/ca-bundle.crt;/etc/ssl/certs/ca-certificates.crt;/etc/pki/tls/cacert.pem";

      /// <summary>
      /// Replaced by each listing and validation method. The Write*Entry helpers write to whatever
      /// writer is current.
      /// </summary>
      private System.IO.StringWriter output = null;

      /// <summary>
      /// Stays null when the listener does not implement ICertificateListener. The Write* helpers
      /// then only produce text output.
      /// </summary>
      private ICertificateListener bindingObject = null;
      private string requestSubjectAltNames = "";
      public bool simulated = false;

      /// <summary>
      /// The listener is kept only if it implements the interface. InitializeDefaults runs last so
      /// its values win over the field initializers.
      /// </summary>
      internal CertificateManager(object listener, object owner, bool simulated) : base(owner)
      {
        if (listener is ICertificateListener)
        {
          bindingObject = (ICertificateListener) listener;
        }
        this.simulated = simulated;

        if (!simulated) callbackSetup();

        InitializeDefaults();
      }

      internal ConnectionIdQueue GetCertificates()
      {
        return extensions;
      }

      internal CertificateEntry2 GetCertificate()
      {
        return certificate;
      }

      /// <summary>
      /// A null value clears the certificate but keeps the existing extensions queue. A non-null
      /// value replaces the queue with value.wo().
      /// </summary>
      internal void SetCertificate(CertificateEntry2 value)
      {
        certificate = value;
        if (value != null) {
          extensions = value.wo();
        }
      }

      internal void SetStoreType(int value)
      {
          storeType = value;
      }

      internal int GetStoreType()
      {
          return storeType;
      }

      internal void SetStoreName(byte[] value)
      {
          // A null array throws at value.Length before the slice helper runs.
          SetStoreNameSlice(value, 0, value.Length);
      }

      internal void SetStoreNameSlice(byte[] value, int offset, int length)
      {
          storeName = BufferHelper.F(value, offset, length);
      }

      internal byte[] GetStoreName()
      {
          return storeName;
      }

      internal void SetKeyContainer(string value)
      {
          keyContainer = value;
      }

      internal string GetKeyContainer()
      {
          return keyContainer;
      }

      internal int GetValidityDays()
      {
          return validityDays;
      }

      internal void SetValidityDays(int value)
      {
          validityDays = value;
      }

      internal int GetKeySize()
      {
          return keySize;
      }

      internal void SetKeySize(int value)
      {
          keySize = value;
      }

      internal int GetKeyType()
      {
          return keyType;
      }

      /// <summary>
      /// Only 1 and 2 are allowed, matching AT_KEYEXCHANGE and AT_SIGNATURE. For example,
      /// SetKeyType(3) throws ConnectionException 202 and leaves keyType unchanged.
      /// </summary>
      internal void SetKeyType(int value)
      {
          if (!(value == 2 || value == 1))
          {
            throw new ConnectionException(202, "KeyType must be either 1 or 2.");
          }
          keyType = value;
      }

      internal string GetProvider()
      {
          return provider;
      }

      internal void SetProvider(string value)
      {
          provider = value;
      }

      internal void SetEncryptedPassword(string value)
      {
          if (value == null)
          {
            value = "";
          }
          // Null is turned into an empty string first, so BufferHelper.F always receives a string.
          encryptedPassword = BufferHelper.F(8, value);
      }

      internal void SetSignatureAlgorithm(string value)
      {
          signatureAlgorithm = value == null ? "" : value;
      }

      internal string GetSignatureAlgorithm()
      {
          return signatureAlgorithm;
      }

      internal void SetCaFilePaths(string value)
      {
      caFilePaths = value;
      }

      /// <summary>
      /// Each branch tests setting.I with a setting name. When setting.I() holds, the current value
      /// is returned as a string; otherwise a value read from setting.H, C, r or w is stored and
      /// the method returns "". Names not matched here go to the base class.
      /// </summary>
      protected internal override string GetParameter(SettingReader setting)
      {
        if (setting.I("CertValidityTime")) {
          if (setting.I()) {
            return string.Concat("", GetValidityDays());
          }
          else {
            SetValidityDays(setting.H());
          }
        }
        else if (setting.I("CertKeyLength")) {
          if (setting.I()) {
            return string.Concat("", GetKeySize());
          }
          else {
            SetKeySize(setting.H());
          }
        }
        else if (setting.I("CSP")) {
          if (setting.I()) {
            return GetProvider();
          }
          else {
            SetProvider(setting.C());
          }
        }
        else if (setting.I("CertKeyType")) {
          if (setting.I()) {
            return string.Concat("", GetKeyType());
          }
          else {
            SetKeyType(setting.H());
          }
        }
        else if (setting.I("CertFriendlyName")) {
          // When no certificate is set, this branch falls through and returns "".
          if (setting.I() && this.certificate != null) {
            return this.certificate.wG();
          }
        }
        else if (setting.I("CertificateOutputFormat")) {
          if (setting.I()) {
            return BufferHelper.jY(outputFormats, "|");
          }
          else {
            // The text is split on "|", so "PEM" gives one element and "SSH2PUBLICKEY|64" gives
            // two.
            outputFormats = BufferHelper.V(setting.C(), "|", true);
          }
        }
        else if (setting.I("ExportFormat")) {
          if (setting.I()) {
            return BufferHelper.jY(exportFormats, "|");
          }
          else {
            exportFormats = BufferHelper.V(setting.C(), "|", true);
          }
        }
        else if (setting.I("CertComment")) {
          if (setting.I()) {
            return certComment;
          }
          else {
            certComment = setting.C();
          }
        }
        else if (setting.I("ImportCertAction")) {
          if (setting.I()) {
            return string.Concat("", importAction);
          }
          else {
            importAction = setting.H();
          }
        }
        else if (setting.I("CertSignatureAlgorithm")) {
          if (setting.I()) {
            return GetSignatureAlgorithm();
          }
          else {
            SetSignatureAlgorithm(setting.C());
          }
        }
        else if (setting.I("ReplaceKey")) {
          if (setting.I()) {
            return string.Concat("", replaceKey);
          }
          else {
            replaceKey = setting.w();
          }
        }
        else if (setting.I("KeyFormat")) {
          if (setting.I()) {
            // CertHelper.un is reached through the type name, so this setting is shared by every
            // instance rather than kept per manager.
            return string.Concat("", CertHelper.un);
          }
          else {
            CertHelper.un = setting.H();
          }
        }
        else if (setting.I("RequestSubjectAltNames")) {
          if (setting.I()) {
            return this.requestSubjectAltNames;
          }
          else {
            this.requestSubjectAltNames = setting.r();
          }
        }
        else if (setting.I("CertUsageFlags")) {
          if (setting.I()) {
            return (this.certificate == null) ? "0" : string.Concat("", this.certificate.fm());
          }
          else {
            if (this.certificate != null) {
                // The state returned by V() is saved, I(true) is applied for the change, and the
                // finally block restores the saved state even if the setter throws. Without a
                // certificate the value is silently ignored.
                bool wasWritable = this.certificate.V();
                try {
                    this.certificate.I(true);
                    this.certificate.b(setting.H());
                }
                finally { this.certificate.I(wasWritable); }
            }
          }
        }
        else if (setting.I("CertUsage")) {
          if (setting.I()) {
            return (this.certificate == null) ? "" : this.certificate.fd();
          }
          else {
            if (this.certificate != null) {
                bool wasWritable = this.certificate.V();
                try {
                    this.certificate.I(true);
                    this.certificate.D(setting.C());
                }
                finally { this.certificate.I(wasWritable); }
            }
          }
        }
        else if (setting.I("SubjectAltNames")) {
          if (setting.I()) {
            return (this.certificate == null) ? "" : this.certificate.wm();
          }
          else {
            if (this.certificate != null) {
                bool wasWritable = this.certificate.V();
                try {
                    this.certificate.I(true);
                    this.certificate.O(setting.C());
                }
                finally { this.certificate.I(wasWritable); }
            }
          }
        }
        else if (setting.I("CertIsGenerated") && setting.I()) {
            // Only the read form is handled. A write to CertIsGenerated matches no branch that
            // stores anything and falls to the base class.
            return string.Concat("", (this.certificate != null && this.certificate.fe()));
        }
        else if (setting.I("ExportedCert")) {
            // Returns a value whether or not setting.I() holds, so a write to ExportedCert also
            // returns a string instead of "".
            return BufferHelper.HF(BufferHelper.hr(exportedCert) ? BufferHelper.e(8, exportedCert) : exportedCert);
        }
        else if (setting.I("CACertFilePaths")) {
          if (setting.I()) {
            return caFilePaths;
          }
          else {
            SetCaFilePaths(setting.r());
          }
        }
        else {
          return base.GetParameter(setting);
        }
        return "";
      }

        internal void LoadCertificate(string data)
        {
            // Goes through SetCertificate so the extensions queue is replaced from the loaded
            // entry.
            this.SetCertificate(new CertificateEntry2(data));
        }

        internal void WriteCertificateFile(string fileName)
        {
            string errorText;

            if (certificate == null) {
                errorText = "A certificate must be specified prior to this operation.";
                throw new ConnectionException(272, errorText);
            }

            string format = "";

            if (outputFormats.Length > 0)
            {
                // Only the first listed format is used and is compared in upper case. An empty
                // list or an empty first element gives "" and selects PEM.
                format = outputFormats[0].ToUpper();
            }
            byte[] pkBytes = BindPolicy.hc;

            switch (format)
            {
                case "OPENSSHPUBLICKEY":
                case "SSH2PUBLICKEY":
                    SftpPacket sw = new SftpPacket();
                    // For SSH formats the key type picks the blob layout: 1 writes "ssh-rsa" and
                    // two values, 2 writes "ssh-dss" and four values. Any other type writes
                    // nothing into the blob.
                    if (certificate.wU() == 1)
                    {
                        sw.oA("ssh-rsa");
                        RsaPublicKey rsaKey = (RsaPublicKey) certificate.fG();
                        sw.oX(rsaKey.oK().D());
                        sw.oX(rsaKey.z().D());
                    }
                    else if (certificate.wU() == 2)
                    {
                        sw.oA("ssh-dss");
                        DsaPublicKey dsaKey = (DsaPublicKey) certificate.fG();
                        sw.oX(dsaKey.ov().od().D());
                        sw.oX(dsaKey.ov().oh().D());
                        sw.oX(dsaKey.ov().oy().D());
                        sw.oX(dsaKey.oX().D());
                    }

                    if (format == "SSH2PUBLICKEY")
                    {
                        int chars = 72;
                        if (outputFormats.Length > 1)
                        {
                            // A non-numeric second element makes Int32.Parse throw before any file
                            // is opened.
                            chars = Int32.Parse(outputFormats[1]);
                        }
                        pkBytes = BufferHelper.i(sw.T(), "SSH2 PUBLIC KEY", 4, chars, certComment);
                    }
                    else
                    {
                        string publicKey = "";
                        if (certificate.wU() == 1)
                        {
                            publicKey = "ssh-rsa ";
                        }
                        else if (certificate.wU() == 2)
                        {
                            publicKey = "ssh-dss ";
                        }
                        // Line breaks are removed so the whole key stays on one line, giving
                        // "ssh-rsa <blob>" followed by " comment" when certComment is non-empty.
                        publicKey = publicKey + BufferHelper.Hb(BufferHelper.j(sw.T()));
                        publicKey = publicKey.Replace("\r\n", "");
                        if (certComment.Length > 0)
                        {
                            publicKey = publicKey + " " + certComment;
                        }
                        pkBytes = BufferHelper.HX(publicKey);
                    }
                    break;
                case "XML":
                    pkBytes = certificate.ww();
                    break;
                case "P7B":
                    pkBytes = certificate.wK();
                    break;
                case "PEM":
                case "":
                    pkBytes = certificate.Z();
                    break;
                default:
                    errorText = string.Format("CertificateOutputFormat \"{0}\" not supported.", format);
                    throw new ConnectionException(202, errorText);
            }

            // Write the public key to the file.
            CertFileWriter fileStream = null;
            // Only a ConnectionException is translated. A failure before the writer exists becomes
            // 303; one after construction becomes 305. L() is called in the finally block on any
            // writer that was created.
            try
            {
                fileStream = new CertFileWriter(fileName);
                fileStream.oK(pkBytes);
            }
            catch (ConnectionException)
            {
                if (fileStream == null)
                {
                    throw new ConnectionException(303, "Can't open certificate file.");
                }
                else
                {
                    throw new ConnectionException(305, "Can't read from certificate file.");
                }
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.L();
                }
            }
        }

        internal void CreateSelfSignedCertificate(string subject, int serial)
        {
            // The current certificate's e() value is passed when one is set, and the queued
            // extensions go along. The certificate field is replaced only after SaveStore returns
            // normally, and it then names the new entry by store, container and subject.
            CertStore store = OpenStore();
            try {
                store.SaveStore(subject,
                     serial,
                     validityDays,
                     null,
                     certificate == null ? null : certificate.e(),
                     GetCertificates(),
                     provider,
                     keySize,
                     signatureAlgorithm);
            }
            finally { store.qd(); }
            certificate = new CertificateEntry2(storeType,
                        storeName,
                        keyContainer,
                        subject);
        }

        internal void CreateSignedCertificate(string subject, int serial)
        {
            CertStore store = OpenStore();
            try {
                // Differs from the self-signed path in passing the current certificate itself in
                // the fourth argument and null in the fifth.
                store.o(subject,
                     serial,
                     validityDays,
                     certificate,
                     null,
                     GetCertificates(),
                     provider,
                     keySize,
                     signatureAlgorithm);
            }
            finally { store.qd(); }
            certificate = new CertificateEntry2(storeType,
                        storeName,
                        keyContainer,
                        subject);
        }

        internal void ClearCertificate()
        {
            // Requires a certificate. certificate.P() runs before the reference is dropped, and
            // SetCertificate(null) leaves the extensions queue untouched.
            if (certificate == null) {
                string errorText = "A certificate must be specified prior to this operation.";
                throw new ConnectionException(272, errorText);
            }

            // Delete the certificate from storage.
            certificate.P();

            // Free our pointer to the certificate.
            SetCertificate(null);
        }

        internal void ImportCertificate(string subject, string password, string fileName)
        {
          CertStore store = OpenStore();
          try {
            // importAction comes from the ImportCertAction setting and defaults to 3.
            store.g(subject, password, fileName, importAction);
          }
          finally { store.qd(); }
        }

        internal void SaveCertificate(string fileName, string password)
        {
            // exportedCert is updated before the write, so the ExportedCert setting reflects this
            // export even when the file write is skipped or fails.
            exportedCert = ExportKeyData(password);

            try {
                // No file is written when BufferHelper.Hi(fileName) holds. Any exception from the
                // write is rewrapped as code 288.
                if (!BufferHelper.Hi(fileName)) System.IO.File.WriteAllBytes(fileName, exportedCert);
            }
            catch (System.Exception ex) {
                string message = "Cannot export certificate: " + ConnectionException.Y(ex);
                throw new ConnectionException(288, message);
            }
        }

        internal void CreateKeyContainer(string containerName)
        {
            string provNameString = GetProvider();
            // provNameString is passed by ref, so whatever it holds after this call is the name
            // used by every CSP call below.
            uint provType = CryptoProvider.N(ref provNameString);

            if (this.IsWindowsNative())
            {
                IntPtr prov = System.IntPtr.Zero;
                IntPtr curr_key = System.IntPtr.Zero;
                try
                {
                    // Open the keyset, or create it if it doesn't exist.
                    if (!WinSSL.CryptAcquireContext.Invoke(ref prov, containerName, provNameString, provType, 0))
                    {
                        // The first acquire opens an existing container. If it fails, a second
                        // attempt with CRYPT_NEWKEYSET creates the container, and only a failure
                        // of both raises 221.
                        if (!WinSSL.CryptAcquireContext.Invoke(ref prov, containerName, provNameString, provType, CRYPT_NEWKEYSET))
                        {
                            string errorText = "Could not create new keyset: " + NSSystem.FormatLastError();
                            throw new ConnectionException(221, errorText);
                        }
                    }
                    // A key of the requested spec already present is either removed through
                    // DeleteKeyContainer when replaceKey is set, or reported as error 221.
                    if (WinSSL.CryptGetUserKey.Invoke(prov, keyType, ref curr_key))
                    {
                        if (replaceKey)
                        {
                            // replacekey is true, so delete the existing keypair
                            DeleteKeyContainer(containerName);
                        }
                        else
                        {
                            String errorText = "Could not generate key: a key with that name already exists.";
                            throw new ConnectionException(221, errorText);
                        }
                    }
                    // The key length goes in the upper 16 bits of the flags. For keySize 2048:
                    // 2048 << 16 = 0x08000000, OR CRYPT_EXPORTABLE gives 0x08000001. The default
                    // 1024 gives 0x04000001.
                    if (!WinSSL.CryptGenKey.Invoke(prov, keyType, (uint)(keySize << 16) | CRYPT_EXPORTABLE, ref curr_key))
                    {
                        string errorText = NSSystem.FormatLastError();
                        throw new ConnectionException(222, "Could not generate key: " + errorText);
                    }
                }
                finally
                {
                    // Both handles are released in the finally block whether generation succeeded
                    // or threw.
                    if (prov != System.IntPtr.Zero)
                    {
                        WinSSL.CryptReleaseContext.Invoke(prov, 0);
                    }
                    if (curr_key != System.IntPtr.Zero)
                    {
                        WinSSL.CryptDestroyKey.Invoke(curr_key);
                    }
                }
            }
            else
            {
                System.Security.Cryptography.CspKeyContainerInfo keyInfo = new System.Security.Cryptography.CspKeyContainerInfo(new System.Security.Cryptography.CspParameters((int)provType, provNameString, containerName));
                // Accessible is true when the named container can already be opened, which is
                // treated as an existing key.
                if (keyInfo.Accessible)
                {
                    if (replaceKey)
                    {
                        // replacekey is true, so delete the existing keypair
                        DeleteKeyContainer(containerName);
                    }
                    else
                    {
                        String errorText = "Could not generate key: a key with that name already exists.";
                        throw new ConnectionException(221, errorText);
                    }
                }

                // If we're here, the keyset doesn't exist and we create it.
                System.Security.Cryptography.CspParameters cspParams = new System.Security.Cryptography.CspParameters((int)provType, provNameString, containerName);
                cspParams.KeyNumber = keyType;

                // Constructing the provider with a named container and a key size creates the key
                // pair and persists it in that container. The construction itself is the key
                // generation.
                System.Security.Cryptography.RSACryptoServiceProvider RSAProvider1 = new System.Security.Cryptography.RSACryptoServiceProvider(keySize, cspParams);
            }
        }

        internal void DeleteKeyContainer(string containerName)
        {
            string provNameString = GetProvider();
            uint provType = CryptoProvider.N(ref provNameString);

            if (this.IsWindowsNative())
            {
                IntPtr prov = System.IntPtr.Zero;
                try
                {
                    // Destroy connection to CSP and delete all associated keys and info.
                    if (!WinSSL.CryptAcquireContext.Invoke(ref prov, containerName, provNameString, provType, CRYPT_DELETEKEYSET))
                    {
                        throw new ConnectionException(221, "Could not delete keyset.");
                    }
                }
                finally
                {
                    if (prov != System.IntPtr.Zero)
                    {
                        WinSSL.CryptReleaseContext.Invoke(prov, 0);
                    }
                }
            }

            else
            {
                // Setting PersistKeyInCsp to false and then calling Clear removes the key from the
                // named container.
                System.Security.Cryptography.RSACryptoServiceProvider RSAProvider = new System.Security.Cryptography.RSACryptoServiceProvider(new System.Security.Cryptography.CspParameters((int)provType, provNameString, containerName));
                RSAProvider.PersistKeyInCsp = false;
                RSAProvider.Clear();
            }
        }

        internal string CreateCertificateRequest(string subject, string containerName) {
            if (this.IsWindowsNative())
            {
                ReceiveBuffer2 pkiBodyOut = new ReceiveBuffer2();
                CAPIBlob subjectBlob = new CAPIBlob();

                // try to open the keyset given the container name, and create it if needed
                CryptoProvider context = new CryptoProvider();
                // Any failure opening the container or selecting the key spec triggers container
                // creation and one retry. A second failure propagates unchanged.
                try
                {
                    context.I(GetProvider(), containerName);
                    context.u(GetKeyType());
                }
                catch
                {
                    CreateKeyContainer(containerName);
                    context.I(GetProvider(), containerName);
                    context.u(GetKeyType());
                }

                // CAPIBlob wraps a Marshaled pointer to an unmanaged CERT_NAME_BLOB.
                try
                {
                    subjectBlob.EncodeName(subject);
                }
                catch (nsoftware.Sys.Internal.Public.NSSystemException nse)
                {
                    throw new ConnectionException(nse, 283, nse.Message);
                }

                // Prepare the CERT_REQUEST_INFO structure.
                CERT_REQUEST_INFO certReqInfo = new CERT_REQUEST_INFO();
                // The request carries no attributes and version 0, so native requests never
                // include the queued extensions or requestSubjectAltNames.
                certReqInfo.Subject = subjectBlob.GetBlob();
                certReqInfo.cAttribute = 0;
                certReqInfo.dwVersion = 0;

                // Get the actual public key info.
                int something = 1000;
                try
                {
                    CertMgrLib.CryptExportPublicKeyInfo(
                     something,
                     context.M(),
                     keyType,
                     ref certReqInfo.SubjectPublicKeyInfo);
                }
                catch (nsoftware.Sys.Internal.Public.NSSystemException nse)
                {
                    throw new ConnectionException(nse, 283, nse.Message);
                }

                // Specify the hashAlg OID as the request's signature type.
                byte[] oidbuf = BufferHelper.HX(CertHelper.Hr(GetSignatureAlgorithm()) + '\0');

                // Sign the request with the private key.
                int buflen = 2000;
                // buflen is both the capacity offered and, after the call, the length written. The
                // buffer is trimmed to that length before PEM wrapping.
                byte[] requestBuffer = new byte[buflen];

                try
                {
                    CertMgrLib.CryptSignAndEncodeCertificate(
                        context.M(),
                        keyType,
                        oidbuf,                           // Our specified signature algorithm.
                        certReqInfo,
                        requestBuffer,
                        ref buflen);
                }
                catch (nsoftware.Sys.Internal.Public.NSSystemException nse)
                {
                    throw new ConnectionException(nse, 285, nse.Message);
                }
                requestBuffer = BufferHelper.F(requestBuffer, 0, buflen);

                // The DER bytes are wrapped under the "NEW CERTIFICATE REQUEST" label, and the
                // same label is used by the managed path.
                pkiBodyOut.a(BufferHelper.T(requestBuffer, "NEW CERTIFICATE REQUEST"));


                return BufferHelper.Hb(pkiBodyOut.f());
            }
            else
            {

                string provNameString = provider;
                uint provType = CryptoProvider.N(ref provNameString);
                System.Security.Cryptography.CspKeyContainerInfo keyInfo = new System.Security.Cryptography.CspKeyContainerInfo(new System.Security.Cryptography.CspParameters((int)provType, provNameString, containerName));

                // Unlike the native path, the managed path never creates a container, so a missing
                // key fails with 221.
                if (!keyInfo.Accessible)
                {
                    String errorText = "Could not find key: a key with that name does not exist.";
                    throw new ConnectionException(221, errorText);
                }

                System.Security.Cryptography.CspParameters cspParams = new System.Security.Cryptography.CspParameters((int)provType, provNameString, containerName);
                cspParams.KeyNumber = keyType;
                System.Security.Cryptography.RSACryptoServiceProvider RSAProvider = new System.Security.Cryptography.RSACryptoServiceProvider(cspParams);

                // Export the pub key params
                System.Security.Cryptography.RSAParameters pubParams = RSAProvider.ExportParameters(false);

                // Create the asn1 pub key, then copy it into a buffer one byte longer with a leading zero.
                PublicKeyInfo asn1PubKey = new PublicKeyInfo();
                // Modulus and exponent are built as positive numbers (sign 1) so that high-bit
                // values are not read as negative.
                asn1PubKey.P.L = new BigNumber(1, pubParams.Modulus).D();
                asn1PubKey.E.L = new BigNumber(1, pubParams.Exponent).D();
                byte[] asn1PubValsEnc = asn1PubKey.F();
                // A DER BIT STRING begins with a count of unused bits, so a leading zero byte is
                // placed in front of the encoded key. The same is done for the signature below.
                byte[] asn1PubInfo = new byte[asn1PubValsEnc.Length + 1];
                System.Array.Copy(asn1PubValsEnc, 0, asn1PubInfo, 1, asn1PubValsEnc.Length);

                // Construct the request.
                SignedCertificate request = new SignedCertificate();

                request.Body.R.F = CertHelper.H(subject);

                // Set the key algorithm to RSA with no params.
                request.Body.aek.D.P.K = "1.2.840.113549.1.1.1";

                // Add in the pub key info as bit string.
                request.Body.aek.adw.L = asn1PubInfo;

                // Check for X.509 extensions.
                Asn1Writer x509Extensions = null;

                // Each queued ExtensionEntry becomes its own writer filled from V() and P(), and
                // is appended to one shared sequence. The sequence is created only on first need,
                // so an empty queue leaves x509Extensions null.
                for (int i = 0; i < extensions.k(); i++)
                {
                    ExtensionEntry thisOne = (ExtensionEntry)extensions[i];

                    Asn1Writer newExtension = new Asn1Writer();
                    newExtension.mc(); // initializes the new Extensions object
                    newExtension.Y(thisOne.V());

                    // pass em to the new object
                    newExtension.P(thisOne.P());

                    // Add it into the sequence, creating the sequence first if it is null
                    if (x509Extensions == null)
                    {
                        x509Extensions = new Asn1Writer();
                        x509Extensions.mc();
                    }

                    x509Extensions.ax(newExtension);
                }

                /*
                 * Add the primary SubjectAlternativeName.
                 */
                if (!BufferHelper.Hi(requestSubjectAltNames))
                {
                    Wp sn = CertHelper.HN(requestSubjectAltNames);

                    Asn1Writer sanExtension = new Asn1Writer();
                    sanExtension.mc();
                    // The subjectAltName OID, filled from the RequestSubjectAltNames setting. It
                    // is added after any queued extensions.
                    sanExtension.Y("2.5.29.17");
                    sanExtension.P(sn.F());

                    if (x509Extensions == null)
                    {
                        x509Extensions = new Asn1Writer();
                        x509Extensions.mc();
                    }

                    x509Extensions.ax(sanExtension);
                }

                // if there are any extensions defined, pack them up and add to the request
                if (x509Extensions != null)
                {
                    // All extensions travel inside a single PKCS #9 extension-request attribute.
                    // The attribute is omitted when there are none.
                    AttributeEntry attrib = new AttributeEntry();
                    AttributeValue attriValues = new AttributeValue();
                    attriValues.Y(x509Extensions.mp());

                    attrib.L.K = "1.2.840.113549.1.9.14";
                    attrib.H.l(attriValues);
                    request.Body.V.l(attrib);
                }

                // Now we're ready to sign the request
                request.Signature.P.K = CertHelper.Hr(GetSignatureAlgorithm());

                // Sign it up
                byte[] sig = RSAProvider.SignData(request.Body.F(), GetSignatureAlgorithm());
                byte[] sigBytes = new byte[sig.Length + 1];
                System.Array.Copy(sig, 0, sigBytes, 1, sig.Length);
                request.SignatureValue.L = sigBytes;

                // dump it out, the rest is the same as the native path
                byte[] reqoutBytes = request.F();
                return BufferHelper.Hb(BufferHelper.T(reqoutBytes, "NEW CERTIFICATE REQUEST"));
            }
        }



    internal string SignData(byte[] extCertBytes, long chain)
    {
      // certificate must be set here, because T() is called on it without a null check.
      CertStore pkiObj = certificate.T();
      return pkiObj.i(
                 extCertBytes,
                 chain,
                 validityDays,
                 signatureAlgorithm);
    }

    internal string ImportPfx(string data)
    {
      string[] opkBytes = new string[1];
      // The helper fills the one-element array as an extra output, and that string is returned.
      // The certificate is assigned directly, so the extensions queue is not refreshed.
      certificate = CertHelper.c(data, opkBytes);
      return opkBytes[0];
    }

    internal void ImportCertificateData(byte[] cert, string password)
    {
      CertStore store = OpenStore();
      // Input matched against the PKCS7 PEM header is loaded as store type 12. It is then replaced
      // by its unique certificate data before import, so the store receives a single certificate.
      if (ReceiveBuffer2.a(cert, BufferHelper.HK("-----BEGIN PKCS7-----")))
      {
        Pkcs7CertificateStore pkcs7IObj = new Pkcs7CertificateStore();
        pkcs7IObj.Load(12, cert, "");
        cert = pkcs7IObj.GetUniqueCertificateData();
      }

      try {
        store.E(cert,
             password,
             provider,
             keyType);
      }
      finally { store.qd(); }
    }

    internal string ListKeyContainers()
    {
      if (this.IsWindowsNative())
      {
        uint firstProv = 1;
        byte[] valbuf = new byte[1000];
        // One byte of the buffer is kept out of each call. vallen is restored after every
        // iteration because the call overwrites it with the returned length.
        int vallen = valbuf.Length - 1;
        output = new System.IO.StringWriter();

        CryptoProvider cls = new CryptoProvider();
        // A verify-only context on the configured provider is used just to enumerate container
        // names.
        cls.w(provider, null, CRYPT_VERIFYCONTEXT);
        string keybuf = "";
        while (WinSSL.CryptGetProvParam.Invoke(
              cls.M(),
              2,
              valbuf,
              ref vallen,
              firstProv))
        {
          L();
          // The flag argument is 1 only for the first call and 0 for every later one, so the first
          // call differs from those after it.
          firstProv = 0;
          keybuf = AsciiZBufferToString(valbuf);
          CryptoProvider acquiredContext = new CryptoProvider();
          try {
            acquiredContext.w(provider, keybuf, 0);
            WriteKeyInfo(acquiredContext, AT_KEYEXCHANGE, keybuf);
            WriteKeyInfo(acquiredContext, AT_SIGNATURE, keybuf);
          }
          catch {
            this.WriteKeyEntry(keybuf, 0, "", 0);
          }
          vallen = valbuf.Length - 1;
        }
        return output.ToString();
      }
      else
      {
        // Key container listing exists only on the native path; elsewhere it fails with code 702
        // and the platform name.
        throw new ConnectionException(702, "Functionality not available on " + PlatformInfo.c() + ".");
      }
    }

    // This method takes a byte array containing
    // a string terminated by '\0' and converts and returns the C# string equivalent.
    private string AsciiZBufferToString(byte[] buf)
    {
      byte[] plbuf = buf;
      int nChars;
      byte[] zbuf = new byte[1];

      // The search uses a one-byte zero pattern, and its result is used as the character count for
      // the decoded string.
      nChars = ReceiveBuffer2.O(plbuf, zbuf);

      return BufferHelper.J(buf, 0, nChars);
    }

    // This method takes a provider context and the index of a keypair
    // to list the key algorithm and size of that keypair.
    internal void WriteKeyInfo(CryptoProvider context, int index, string keybuf)
    {
      // A key spec the context cannot select is skipped silently, so a container can yield zero,
      // one or two key lines.
      if (context.C(index) && context.T() != System.IntPtr.Zero)
      {
        uint KP_ALGID  = 7;
        uint KP_KEYLEN = 9;
        int nBytes = 1000;
        byte[] arrayReturnedData = new byte[nBytes];
        int dataLength = (int)arrayReturnedData.Length;
        string algID = "";
        int keylen = 0;

        // Get algorithm identifier.
        if (WinSSL.CryptGetKeyParam.Invoke(
              context.T(),
              KP_ALGID,
              arrayReturnedData,
              ref dataLength,
              0))
        {
          algID = CertLib.TransAlg(
                  WinSSL.CryptFindOIDInfoReturnString(
                  CRYPT_OID_INFO_ALGID_KEY,
                  arrayReturnedData,
                  0
                  )
                );
        }
        // Get length of modulus in bits
        if (WinSSL.CryptGetKeyParam.Invoke(
             context.T(),
             KP_KEYLEN,
             arrayReturnedData,
             ref dataLength,
             0))
        {
          // The first four bytes are read as an Int32 in machine byte order. If either parameter
          // call fails, the entry is still written with algID "" or keylen 0.
          keylen = BitConverter.ToInt32(arrayReturnedData, 0);
        }

        // Display algorithm and string information
        this.WriteKeyEntry(keybuf, index, algID, keylen);
      }
    }

    internal void Reset()
    {
      this.InitializeDefaults();
    }

    private void InitializeDefaults()
    {
      this.requestText = "";
      // Fields set here are the only ones Reset restores; provider, key size, validity, formats
      // and CA paths keep their current values.
      publicExponent = 65537;
      keyType = 1;
      this.SetCertificate(null);
      storeType = 0;
      storeName = BufferHelper.HX("MY");
      keyContainer = "";
      keyName = "";
      this.certSubject = "";
      // The password seed comes from the current tick count, so each construction or Reset yields
      // a different value.
      SetEncryptedPassword(string.Concat("", DateTime.Now.Ticks));
    }

    internal string ListCurrentUserStores()
    {
      output = new System.IO.StringWriter();
      if (this.IsWindowsNative())
      {
        const int flag = 0x00010000; // CERT_SYSTEM_STORE_CURRENT_USER
        // CertEnumSystemStore calls CertCallbackFunc once per store, and each call writes a line
        // through WriteStoreEntry. A false return becomes error 279.
        bool ret = WinSSL.CertEnumSystemStore(flag, IntPtr.Zero, IntPtr.Zero, this.callbackFunc);
        if (!ret)
        {
          L();
          string errorText = string.Format("Error enumerating certificate stores: {0}", NSSystem.FormatLastError());
          throw new ConnectionException(279, errorText);
        }
      }
      else
      {
        // Off the native path, store names are taken from the registry subkeys under the system
        // certificates key instead.
        ListCertificateStores(Registry.CurrentUser);
      }
      return output.ToString();
    }

    internal string ListLocalMachineStores()
    {
      output = new System.IO.StringWriter();
      if (this.IsWindowsNative())
      {
        const int flag2 = 0x00020000; // CERT_SYSTEM_STORE_LOCAL_MACHINE
        bool ret = WinSSL.CertEnumSystemStore(flag2, IntPtr.Zero, IntPtr.Zero, this.callbackFunc);
        if (!ret)
        {
          L();
          string errorText = string.Format("Error enumerating certificate stores: {0}", NSSystem.FormatLastError());
          throw new ConnectionException(279, errorText);
        }
      }
      else
      {
        ListCertificateStores(Registry.LocalMachine);
      }
      return output.ToString();
    }

    private void ListCertificateStores(RegistryKey winRoot) {

      RegistryKey msc = winRoot.OpenSubKey("Software\\Microsoft\\SystemCertificates");

      // A missing key yields empty output rather than an error.
      if (msc == null) return;

      string[] msObjKeys = msc.GetSubKeyNames();

      for(int i = 0; i < msObjKeys.Length; i++) {
        string regKeyName = (BufferHelper.HH(msObjKeys[i]));

        this.WriteStoreEntry(regKeyName);
      }
    }

    // Lists the certificates found in the current store.
    internal string ListStoreContents()
    {
      output = new System.IO.StringWriter();
      CertStore objType = OpenStore();
      
      try {
        // This manager is handed to the store. Output was reset just before, so the result holds
        // only what is written during this enumeration.
        objType.EnumerateCertificates(this);
      }
      finally { objType.qd(); }
      return output.ToString();
    }

    private CertStore OpenStore()
    {
      CertStore objType = null;
      // Order matters: types 11 and 12 are checked first and always use PKCS7, even on the native
      // path, before the open-ended >= 6 test. For example, off the native path 7 gives a
      // FileStore, 2 gives PKCS12, and 4 or 5 throw 271.
      if (storeType == 11 ||
          storeType == 12) {
        objType = new Pkcs7CertificateStore();
      }
      else if (this.IsWindowsNative()) {
        objType = new NativeStore();
      }
      else if (storeType == 0 ||
               storeType == 1) {
        objType = new SystemStore();
      }
      else if (storeType >= 6) {
        objType = new FileStore();
      }
      else if (storeType == 3 ||
               storeType == 2) {
        objType = new Pkcs12CertificateStore();
      }
      else {
        throw new ConnectionException(271, "Store type not supported.");
      }
      objType.Load(storeType,
                 storeName,
                 keyContainer);
      return objType;
    }

    internal void GetTrustStatus(ref int errorStatus, ref int infoStatus)
    {
      IntPtr hChainContext = System.IntPtr.Zero;
      IntPtr p = certificate.fx();
      // Without a certificate context both outputs keep the values the caller passed in.
      // ValidateChain passes 0 for both.
      if (p != System.IntPtr.Zero) {
        try {
          hChainContext = CertMgrLib.GetChainContext(p);
          CERT_TRUST_STATUS trustStatus = CertMgrLib.GetTrustStatus(hChainContext);
          errorStatus = trustStatus.dwErrorStatus;
          infoStatus = trustStatus.dwInfoStatus;
        }
        catch (nsoftware.Sys.Internal.Public.NSSystemException e) {
          throw new ConnectionException(e, 274, e.Message);
        }
        finally {
          // The chain context is freed in the finally block even when the status lookup throws.
          if (hChainContext != System.IntPtr.Zero) {
            WinSSL.CertFreeCertificateChain(hChainContext);
          }
        }
      }
    }

    internal int EvaluateClientTrust(byte[][] pbChainCert)
    {
      return CFLib.ClientTrustEvaluate(pbChainCert);
    }

    internal bool IsTrustEvaluationAvailable() { return CFLib.IsCFAvailable(); }

    internal string ValidateChain()
    {
        string errorText;

        if (certificate == null) {
          errorText = "A certificate must be specified prior to this operation.";
          throw new ConnectionException(272, errorText);
        }

        output = new System.IO.StringWriter();

        int errorStatus = 0, infoStatus = 0;
        // The chain list is used from both ends: the last element is treated as the root, and the
        // Unix loop walks from last to first.
        CertificateEntry2[] certs = certificate.N();

        if(this.IsWindowsNative()){
            this.GetTrustStatus(ref errorStatus, ref infoStatus);
        }
        else {
          // Starts as untrusted, and each path below only clears it to 0 when a match is found.
          // infoStatus stays 0 off the native path.
          errorStatus = 32; // CERT_TRUST_IS_UNTRUSTED_ROOT

        // With BindPolicy.hb set, the platform evaluator is preferred when available, and CA
        // bundle files are used on Unix otherwise. Without it, the Root and CA system stores are
        // searched for the last certificate.
        if (BindPolicy.hb && (IsTrustEvaluationAvailable() || System.Environment.OSVersion.Platform == System.PlatformID.Unix))
        {
            if (IsTrustEvaluationAvailable()) {
                byte[][] baCerts = new byte[certs.Length][];
                for (int i = 0; i < certs.Length; ++i)
                {
                  baCerts[i] = certs[i].wf();
                }
                int trust_result = this.EvaluateClientTrust(baCerts);
                // Results 1 and 4 count as trusted. Any other result is passed through unchanged
                // as the error status, so it is not limited to the CryptoAPI bit values.
                switch (trust_result) {
                  case 1: // kSecTrustResultProceed
                  case 4: // kSecTrustResultUnspecified
                    errorStatus = 0;
                    break;
                  default:
                    errorStatus = trust_result;
                    break;
                }
            }
            else if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
            {
              // Check the CA bundle files configured for Unix systems.
              if (caFilePaths != null) {
                string[] certFiles = caFilePaths.Split(';');

                for (int i = 0; i < certFiles.Length; i++) {
                  string certFile = certFiles[i];

                  LocalFile file = new LocalFile(certFile);

                  if (!file.k())
                  {
                    continue;
                  }
                  FileStore store = null;
                  // storeCache is static and shared by all instances, so lookups and updates
                  // happen under its lock. A cached store is reused only while lastWriteTicks
                  // still equals file.b(); otherwise the file is reloaded as store type 6 and the
                  // entry is replaced.
                  lock(storeCache) {
                    if (storeCache.ContainsKey(certFile)) {
                      StoreCacheEntry cache = (StoreCacheEntry) storeCache[certFile];

                      if (cache.lastWriteTicks == file.b())
                      {
                        store = cache.store;
                      }
                    }

                    if (store == null)
                    {
                      store = new FileStore();
                      store.Load(6, BufferHelper.HO(certFile), null);

                      StoreCacheEntry cache = new StoreCacheEntry();
                      cache.store = store;
                      cache.lastWriteTicks = file.b();
                      if (!storeCache.ContainsKey(certFile))
                      {
                        storeCache.Add(certFile, cache);
                      }
                      else
                      {
                        storeCache[certFile] = cache;
                      }
                    }
                  }

                  for(int j = certs.Length - 1; j >= 0; j--) {
                    CertificateEntry2 cert = certs[j];

                    CertInfo certKey = null;
                    try {
                      // Lookup errors are swallowed so that one bad entry does not stop the scan.
                      // A hit by subject must also match the certificate bytes exactly.
                      certKey = store.FindCertificate(cert.wh(), BindPolicy.hc);
                    }
                    catch {}
                    if (certKey != null &&
                        !string.IsNullOrEmpty(certKey.C()) &&
                        ReceiveBuffer2.W(cert.wf(), certKey.G()))
                    {
                      errorStatus = 0;
                      break;
                    }

                    CertInfo rootKey = null;
                    try {
                      // A hit by issuer name is accepted when CertHelper.n holds for the
                      // certificate and the found entry. Either kind of match clears the error and
                      // stops both loops.
                      rootKey = store.FindCertificate(cert.wP(), BindPolicy.hc);
                    }
                    catch {}
                    if (rootKey != null &&
                        !string.IsNullOrEmpty(rootKey.C()) &&
                        CertHelper.n(cert.wf(), rootKey.G()))
                    {
                      errorStatus = 0;
                      break;
                    }
                  }
                  if (errorStatus == 0)
                    break;
                }
              }
            }
          }
          else {
          // An empty chain would make this index -1; the path relies on N() returning at least one
          // certificate.
          CertificateEntry2 root = certs[certs.Length-1];

          SystemStore store = new SystemStore();

          string[] loc = new string[] { "Root", "CA" };

          for (int i = 0; i < loc.Length; i++)
          {
            // Each location is loaded into the same store object and released after every attempt.
            // Any exception simply moves on to the next location.
            store.Load(0, BufferHelper.HO(loc[i]), string.Empty);
            try {
              CertInfo certKey = store.FindCertificate(root.wh(), BindPolicy.hc);
              if (certKey != null &&
                  !string.IsNullOrEmpty(certKey.C()) &&
                  ReceiveBuffer2.W(root.wf(), certKey.G()))
              {
                errorStatus = 0;
                break;
              }
              certKey = store.FindCertificate(root.wP(), BindPolicy.hc);
              if (certKey != null &&
                  !string.IsNullOrEmpty(certKey.C()) &&
                  CertHelper.n(root.wf(), certKey.G()))
              {
                errorStatus = 0;
                break;
              }
            }
            catch {}
            finally {
              store.qd();
            }
          }
        }
      }

      // Every certificate is reported with the same whole-chain status. For example, errorStatus
      // 32 prints as "20" because the status fields are formatted in hex.
      foreach (CertificateEntry2 cert in certs)
      {
        this.WriteChainEntry(
            cert.Z(),
            cert.wh(),
            cert.wP(),
            cert.wY(),
            errorStatus,
            infoStatus);
      }

      return output.ToString();
  }

  private byte[] ExportKeyData(string password)
  {
    string errorText;

    try {
    // Only the first export format is used, compared in upper case. PKCS1 and PEM share one
    // encoder and PKCS8 has its own; an empty value, PFX or PKCS12 fall through to PKCS12 below.
    string format = (exportFormats.Length > 0) ? exportFormats[0].ToUpper() : "";
    if (format.Equals("PKCS1") || format.Equals("PEM"))
    {
      string keyData = certificate.wc();
      return BufferHelper.HK(CertHelper.j(keyData, password));
    }
    else if (format.Equals("PKCS8"))
    {
      string keyData = certificate.wc();
      return BufferHelper.HK(CertHelper.k(keyData, password));
    }
    else if (format.Length > 0 && !format.Equals("PFX") && !format.Equals("PKCS12"))
    {
      // Thrown inside the try so the catch rewraps it with the same "Cannot export certificate"
      // prefix and code 288 as the encoder failures.
      throw new System.Exception("ExportFormat \"" + format + "\" not supported.");
    }
    }
    catch (System.Exception ex) {
      errorText = "Cannot export certificate: " + ConnectionException.Y(ex);
      throw new ConnectionException(288, errorText);
    }

    // Use PKCS12 (PFX format) as the default.
    CertStore keyobj = certificate.T();
    // This call sits outside the try, so its exceptions are not rewrapped as 288.
    return keyobj.Rv(password);
  }

    private bool CertCallbackFunc(IntPtr pvSystemStore, uint dwFlags, IntPtr pStRes, IntPtr pvReserved, IntPtr pvArg)
    {
      // The store name arrives as a pointer to a UTF-16 string and is converted before being
      // written.
      string keybuf = System.Runtime.InteropServices.Marshal.PtrToStringUni(pvSystemStore);
      WriteStoreEntry(keybuf);
      // The result tells the enumeration whether to continue; it is true while hj is null.
      return (hj == null);
    }

    //******************************************
    // Function: WriteChainEntry
    //   Fires the CertChain event.
    //******************************************
    internal void WriteChainEntry(byte[] certEncoded,
                       string subject,
                       string issuer,
                       string serialNumber,
                       int trustStatus,
                       int trustInfo)
    {
        // The listener event fires before the text line is written, and the text line is written
        // whether or not a listener exists.
        if (bindingObject != null) {
            bindingObject.FireCertChain(certEncoded, subject,
                                        issuer,
                                        serialNumber,
                                        trustStatus,
                                        trustInfo);
        }
      StringWriter writer = output;
      // Fields are tab-separated, and trust status and info are written in hexadecimal.
      string lineFormat = "{0}\t{1}\t{2}\t{3:x}\t{4:x}";
      object[] values = new object[] {subject, issuer, serialNumber, trustStatus, trustInfo};
      writer.WriteLine(lineFormat, values);
    }

    //******************************************
    // Function: WriteCertEntry
    //   Fires the CertList event.
    //******************************************
    internal void WriteCertEntry(byte[] certEncoded,
                       string subject,
                       string issuer,
                       string serialNumber,
                       bool hasPrivateKey)
    {
        if (bindingObject != null) {
            bindingObject.FireCertList(certEncoded, subject,
                                       issuer,
                                       serialNumber,
                                       hasPrivateKey);
        }
      StringWriter writer = output;
      // hasPrivateKey is written as the bool's string form, such as "True".
      string lineFormat = "{0}\t{1}\t{2}\t{3}";
      object[] values = new object[] {subject, issuer, serialNumber, hasPrivateKey};
      writer.WriteLine(lineFormat, values);
    }

    //******************************************
    // Function: WriteKeyEntry
    //   Fires the KeyList event.
    //******************************************
    internal void WriteKeyEntry(string keyContainerName,
                     int keySpec,
                     string algorithm,
                     int keyLength)
    {
        if (bindingObject != null) {
            bindingObject.FireKeyList(keyContainerName,
                                      keySpec,
                                      algorithm,
                                      keyLength);
        }

        StringWriter writer = output;
        string lineFormat = "{0}\t{1}\t{2}\t{3}";
        object[] values = new object[] {keyContainerName, keySpec, algorithm, keyLength};
        writer.WriteLine(lineFormat, values);
    }

    //******************************************
    // Function: ReportError
    //   Fires the error event.
    //******************************************
    public override void ReportError(int code,
                string description)
    {
        // Errors only reach the listener; nothing is written to the text output.
        if (bindingObject != null) {
            bindingObject.FireError(code, description);
        }
    }

    internal void WriteStoreEntry(string keybuf)
    {
        if (bindingObject != null) {
            bindingObject.FireStoreList(keybuf);
        }

        // Requires output to exist, which every store listing method ensures by creating a new
        // writer first.
        output.WriteLine(keybuf);
    }

    // Cache of CA bundle stores used when validating chains on Unix systems.
    private static System.Collections.Hashtable storeCache = new System.Collections.Hashtable();
    /// <summary>
    /// Pairs a loaded CA bundle store with the timestamp it was loaded at, so ValidateChain can
    /// tell when the file must be read again.
    /// </summary>
    private sealed class StoreCacheEntry
    {
      public FileStore store;
      public long lastWriteTicks;
    }
  }
}

using System;

namespace nsoftware.RaldaRix {

	/// <summary>
	/// Event data for one certificate found while listing a store; handlers can only read it.
	/// </summary>
	public class CertmgrCertListEventArgs : EventArgs {

    /// <summary>
    /// A binary array containing the contents of the encoded certificate.
    ///
    /// </summary>
    public byte[] CertEncodedB {
      get { return _CertEncodedB; }
    }
    internal byte[] _CertEncodedB = null;

    /// <summary>
    /// A string containing the contents of the encoded certificate.
    ///
    /// </summary>
    public string CertEncoded {
      // Computed from CertEncodedB with Charset on every read rather than stored.
      get { return  SftpServer.HO.W(CertEncodedB, Charset); }
    }
    internal String Charset = null;

    /// <summary>
    /// The subject of the certificate.
    ///
    /// </summary>
    public string CertSubject {
      get { return _CertSubject; }
    }
    internal string _CertSubject = null;

    /// <summary>
    /// The certificate issuer.
    ///
    /// </summary>
    public string CertIssuer {
      get { return _CertIssuer; }
    }
    internal string _CertIssuer = null;

    /// <summary>
    /// The serial number of the certificate.
    ///
    /// </summary>
    public string CertSerialNumber {
      get { return _CertSerialNumber; }
    }
    internal string _CertSerialNumber = null;

    /// <summary>
    /// Whether the certificate has a private key.
    ///
    /// </summary>
    public bool HasPrivateKey {
      get { return _HasPrivateKey; }
    }
    /// <summary>
    /// False unless the code that raises the event sets it.
    /// </summary>
    internal bool _HasPrivateKey = false;

  } //CertmgrCertListEventArgs
}

using System;

namespace nsoftware.RaldaRix {

	/// <summary>
	/// Event data for one certificate in a chain; all values are set internally and read-only to
	/// handlers.
	/// </summary>
	public class CertmgrCertChainEventArgs : EventArgs {

    /// <summary>
    /// A binary array containing the contents of a chain certificate.
    ///
    /// </summary>
    public byte[] CertEncodedB {
      get { return _CertEncodedB; }
    }
    internal byte[] _CertEncodedB = null;

    /// <summary>
    /// A string containing the contents of a chain certificate.
    ///
    /// </summary>
    public string CertEncoded {
      // Decoded from CertEncodedB using Charset each time it is read, so it always matches the
      // byte array.
      get { return SftpServer.HO.W(CertEncodedB, Charset); }
    }
    /// <summary>
    /// Text encoding used for CertEncoded; it is set by the code that raises the event.
    /// </summary>
    internal String Charset = null;

    /// <summary>
    /// A string containing the chain certificate subject.
    ///
    /// </summary>
    public string CertSubject {
      get { return _CertSubject; }
    }
    internal string _CertSubject = null;

    /// <summary>
    /// A string containing the chain certificate issuer.
    ///
    /// </summary>
    public string CertIssuer {
      get { return _CertIssuer; }
    }
    internal string _CertIssuer = null;

    /// <summary>
    /// A string containing the chain certificate serial number.
    ///
    /// </summary>
    public string CertSerialNumber {
      get { return _CertSerialNumber; }
    }
    internal string _CertSerialNumber = null;

    /// <summary>
    /// An integer containing the trust status.
    ///
    /// </summary>
    public int TrustStatus {
      get { return _TrustStatus; }
    }
    /// <summary>
    /// Defaults to 0 until set by the code that raises the event.
    /// </summary>
    internal int _TrustStatus = 0;

    /// <summary>
    /// An integer containing trust information about the chain certificate.
    ///
    /// </summary>
    public int TrustInfo {
      get { return _TrustInfo; }
    }
    internal int _TrustInfo = 0;

  } //CertmgrCertChainEventArgs
}

using System;

namespace nsoftware.RaldaRix {

	/// <summary>
	/// Event data for an error raised by the certificate manager.
	/// </summary>
	public class CertmgrErrorEventArgs : EventArgs {

    /// <summary>
    /// The error code.
    ///
    /// </summary>
    public int ErrorCode {
      get { return _ErrorCode; }
    }
    internal int _ErrorCode = 0;

    /// <summary>
    /// A description of the error.
    ///
    /// </summary>
    public string Description {
      get { return _Description; }
    }
    internal string _Description = null;
    /// <summary>
    /// Encoding for the text fields; it is set along with the error data.
    /// </summary>
    internal String Charset = null;

  } //CertmgrErrorEventArgs
}

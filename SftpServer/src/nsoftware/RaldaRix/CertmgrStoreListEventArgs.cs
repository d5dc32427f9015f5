using System;

namespace nsoftware.RaldaRix {

	/// <summary>
	/// Event data carrying the name of one certificate store found while listing stores.
	/// </summary>
	public class CertmgrStoreListEventArgs : EventArgs {

    /// <summary>
    /// The name of the certificate store.
    ///
    /// </summary>
    public string CertStore {
      get { return _CertStore; }
    }
    internal string _CertStore = null;
    /// <summary>
    /// Encoding for CertStore, set by the code that raises the event.
    /// </summary>
    internal String Charset = null;

  } //CertmgrStoreListEventArgs
}

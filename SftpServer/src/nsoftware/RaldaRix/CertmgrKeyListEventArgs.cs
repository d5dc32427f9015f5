using System;

namespace nsoftware.RaldaRix {

	/// <summary>
	/// Event data for one key pair found while listing keys.
	/// </summary>
	public class CertmgrKeyListEventArgs : EventArgs {

    /// <summary>
    /// The container for the key pair.
    ///
    /// </summary>
    public string KeyContainer {
      get { return _KeyContainer; }
    }
    internal string _KeyContainer = null;

    /// <summary>
    /// The type of key being used.
    ///
    /// </summary>
    public int KeyType {
      get { return _KeyType; }
    }
    internal int _KeyType = 0;

    /// <summary>
    /// The algorithm used.
    ///
    /// </summary>
    public string AlgId {
      get { return _AlgId; }
    }
    internal string _AlgId = null;

    /// <summary>
    /// The length of the key.
    ///
    /// </summary>
    public int KeyLen {
      get { return _KeyLen; }
    }
    /// <summary>
    /// Stays 0 unless the code that raises the event sets it.
    /// </summary>
    internal int _KeyLen = 0;
    /// <summary>
    /// Encoding for the text fields, set by the code that raises the event.
    /// </summary>
    internal String Charset = null;

  } //CertmgrKeyListEventArgs
}

/*
 * Holds an ECDSA key as raw byte arrays (X, Y and an optional private scalar) plus a curve index,
 * and does the crypto through Windows CNG by P/Invoke into ncrypt.dll. Each sign or verify
 * rebuilds a CNG key blob from the arrays, imports it into a short-lived handle, calls NCrypt and
 * frees the handles in a finally block. Key generation goes the other way: it creates a CNG key,
 * exports it as ECCPRIVATEBLOB and parses that blob back into the arrays. Static helpers map
 * between curve indices 0 to 2, OID strings, EccCurve instances and per-coordinate byte sizes.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace SftpServer
{
internal sealed class EcdsaCng : EcdsaBase {

  public static string OidEcPublicKey = "1.2.840.10045.2.1"; // szOID_ECC_PUBLIC_KEY

  public static string OidP256 = "1.2.840.10045.3.1.7"; // szOID_ECC_CURVE_P256
  public static string OidP384 = "1.3.132.0.34"; // szOID_ECC_CURVE_P384
  public static string OidP521 = "1.3.132.0.35"; // szOID_ECC_CURVE_P521

  public static string HashKdfName = "HASH";
  public static string HmacKdfName = "HMAC";
  public static string TlsPrfKdfName = "TLS_PRF";

  // Curve
  public static int CurveIndexP256 = 0;
  public static int CurveIndexP384 = 1;
  public static int CurveIndexP521 = 2;
  /// <summary>
  /// These continue the numbering after the three curve indices 0 to 2, so the two sets of values
  /// never overlap.
  /// </summary>
  public static int ParameterIndexA = 3;
  public static int ParameterIndexB = 4;

  public static int ParameterIndexC = 5;

  // CNG stuff
  private static string AlgorithmP256 = "ECDSA_P256";
  private static string AlgorithmP384 = "ECDSA_P384";
  private static string AlgorithmP521 = "ECDSA_P521";
  /// <summary>
  /// Every provider handle opened by OpenProvider uses this software key storage provider.
  /// </summary>
  private static string StorageProviderName = "Microsoft Software Key Storage Provider";
  private static int ExportPolicyFlags = 2; // NCRYPT_ALLOW_PLAINTEXT_EXPORT_FLAG

  // P/Invoke wrappers for CNG
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptOpenStorageProvider(out IntPtr phProvider, string pszProviderName, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptCreatePersistedKey(IntPtr hProvider, out IntPtr phKey, string pszAlgId, string pszKeyName, int dwLegacyKeySpec, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptSetProperty(IntPtr hObject, string pszProperty, byte[] pbInput, int cbInput, uint dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptFinalizeKey(IntPtr hKey, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptExportKey(IntPtr hKey, IntPtr hExportKey, string pszBlobType, IntPtr pParameterList, byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptSignHash(IntPtr hKey, IntPtr pPaddingInfo, byte[] pbHashValue, int cbHashValue, byte[] pbSignature, int cbSignature, out int pcbResult, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptVerifySignature(IntPtr hKey, IntPtr pPaddingInfo, byte[] pbHashValue, int cbHashValue, byte[] pbSignature, int cbSignature, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptImportKey(IntPtr hProvider, IntPtr hDecryptKey, string pszBlobType, IntPtr pParameterList, out IntPtr phKey, byte[] pbData, int cbData, int dwFlags);
  [DllImport("ncrypt.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
  private static extern uint NCryptFreeObject(IntPtr hObject);

  /// <summary>
  /// Uses the same index order as GetCurveIndex, so an index from GetCurveIndex maps back to the
  /// matching static EccCurve; any other index gives null.
  /// </summary>
  public static EccCurve CurveFromIndex(int a) {
    if (0 == a) {
      return EccCurve.g;
    } else if (1 == a) {
      return EccCurve.T;
    } else if (2 == a) {
      return EccCurve.k;
    } else {
      return null;
    }
  }

  /// <summary>
  /// A curve matches only if all six arrays equal those of one predefined curve, checked in index
  /// order; a partial match falls through to -1.
  /// </summary>
  public static int GetCurveIndex(EccCurve ec) {
    if (BytesEqual(ec.R, EccCurve.g.R) && BytesEqual(ec.cu, EccCurve.g.cu) && BytesEqual(ec.O, EccCurve.g.O) && BytesEqual(ec.p, EccCurve.g.p) && BytesEqual(ec.U, EccCurve.g.U) && BytesEqual(ec.l, EccCurve.g.l)) {
      return 0;
    } else if (BytesEqual(ec.R, EccCurve.T.R) && BytesEqual(ec.cu, EccCurve.T.cu) && BytesEqual(ec.O, EccCurve.T.O) && BytesEqual(ec.p, EccCurve.T.p) && BytesEqual(ec.U, EccCurve.T.U) && BytesEqual(ec.l, EccCurve.T.l)) {
      return 1;
    } else if (BytesEqual(ec.R, EccCurve.k.R) && BytesEqual(ec.cu, EccCurve.k.cu) && BytesEqual(ec.O, EccCurve.k.O) && BytesEqual(ec.p, EccCurve.k.p) && BytesEqual(ec.U, EccCurve.k.U) && BytesEqual(ec.l, EccCurve.k.l)) {
      return 2;
    } else {
      return -1;
    }
  }

  /// <summary>
  /// The same reference, including two nulls, counts as equal; exactly one null is unequal;
  /// otherwise the result comes from ReceiveBuffer2.W on the two arrays after each passes through
  /// SecureRandomSource.A.
  /// </summary>
  private static bool BytesEqual(byte[] a, byte[] b) {
    if (a == b) {
      return true;
    } else if (a == null || b == null) {
      return false;
    } else {
      return ReceiveBuffer2.W(SecureRandomSource.A(a), SecureRandomSource.A(b));
    }
  }

  /// <summary>
  /// An unrecognised or unmatched OID gives -1, which the other helpers treat as no curve.
  /// </summary>
  public static int CurveIndexFromOid(string a) {
    if (BufferHelper.w(a, OidP256)) {
      return 0;
    } else if (BufferHelper.w(a, OidP384)) {
      return 1;
    } else if (BufferHelper.w(a, OidP521)) {
      return 2;
    } else {
      return -1;
    }
  }

  /// <summary>
  /// Unknown indices give an empty string rather than null.
  /// </summary>
  public static string OidFromCurveIndex(int a) {
    if (0 == a) {
      return OidP256;
    } else if (1 == a) {
      return OidP384;
    } else if (2 == a) {
      return OidP521;
    } else {
      return "";
    }
  }

  /// <summary>
  /// Bytes per coordinate: P-521 needs 66 because 521 bits round up to 66 bytes; -1 marks an
  /// unknown index.
  /// </summary>
  public static int KeySizeForCurve(int a) {
    if (0 == a) {
      return 32;
    } else if (1 == a) {
      return 48;
    } else if (2 == a) {
      return 66;
    } else {
      return -1;
    }
  }

  /// <summary>
  /// These arrays are the key state; a null publicX means no key exists yet, and ExportParameters
  /// then generates one.
  /// </summary>
  private byte[] privateKey = null;
  private byte[] publicX = null;
  private byte[] publicY = null;

  /// <summary>
  /// Only 0, 1 and 2 select a CNG algorithm and a blob magic; other values give an empty algorithm
  /// name and a blob header without its digit.
  /// </summary>
  private int curveIndex;

  public EcdsaCng() {
    curveIndex = EcdsaCng.CurveIndexP256;
  }

  /// <summary>
  /// The first call on an instance with no key makes a new key on the current curve, P-256 by
  /// default. The returned parameters hold this instance's own arrays, not copies.
  /// </summary>
  public override EccParameters ExportParameters(bool a) {
    if (null == publicX) {
      this.GenerateKey();
    }

    EccParameters p = new EccParameters();
    p.u = curveIndex;
    p.G = publicX;
    p.h = publicY;
    if (a) {
      p.S = privateKey;
    }
    return p;
  }

  public override void ImportParameters(EccParameters p) {
    // Rejects missing coordinates and ones for which BigNumber's a() returns 0; the private part
    // is optional.
    if (p.G == null || new BigNumber(1, p.G).a() == 0 || p.h == null || new BigNumber(1, p.h).a() == 0) {
      throw new CryptographicException("Specified ECC parameters are invalid.");
    }
    publicX = new byte[p.G.Length];
    Array.Copy(p.G, 0, publicX, 0, publicX.Length);
    publicY = new byte[p.h.Length];
    Array.Copy(p.h, 0, publicY, 0, publicY.Length);
    if (p.S != null) {
      privateKey = new byte[p.S.Length];
      Array.Copy(p.S, 0, privateKey, 0, privateKey.Length);
    } else {
      privateKey = null;
    }
    // The curve index is taken unchecked, so it must be 0, 1 or 2 for signing and verifying to
    // build a valid blob.
    curveIndex = p.u;
  }

  /// <summary>
  /// A string hash name or a HashAlgorithm instance is accepted; the digest is then signed by
  /// SignHash.
  /// </summary>
  public byte[] SignData(byte[] a, object halgName) {
    HashAlgorithm halg = GetHashAlgorithm(halgName);
    return this.SignHash(halg.ComputeHash(a));
  }

  /// <summary>
  /// Needs both public coordinates and the private scalar; each call imports a fresh CNG handle
  /// from the stored arrays.
  /// </summary>
  public byte[] SignHash(byte[] a) {
    if (a == null) {
      throw new ArgumentNullException("rgbHash");
    }
    if (publicX == null || publicY == null) {
      throw new CryptographicException("ECC parameters not set.");
    }
    if (null == privateKey) {
      throw new CryptographicException("Cannot sign without a private key.");
    }
    byte[] p = null;
    uint aa = 0;
    IntPtr alg = IntPtr.Zero;
    IntPtr key = IntPtr.Zero;
    // Flags select a private blob (b) with the ECDSA magic (c false), matching the ECCPRIVATEBLOB
    // type passed to NCryptImportKey.
    this.ImportKey(publicX, publicY, privateKey, true, false, ref key, ref alg);
    try
    {
      // Determine the length of the buffer needed
      int len = 0;
      // CNG two-call pattern: a null output buffer makes NCryptSignHash report the needed
      // signature length in len.
      aa = NCryptSignHash(key, IntPtr.Zero, a, a.Length, null, 0, out len, 0);
      if (aa != 0)
        this.CheckStatus(aa);

      // Sign the hash
      p = new byte[len];
      aa = NCryptSignHash(key, IntPtr.Zero, a, a.Length, p, p.Length, out len, 0);
      if (aa != 0)
        this.CheckStatus(aa);
    }
    finally {
      this.FreeHandle(ref alg);
      this.FreeHandle(ref key);
    }
    return p;
  }

  /// <summary>
  /// Only the public coordinates go into the imported blob because the private flag is false, so
  /// verification works without a private key.
  /// </summary>
  public bool VerifyHash(byte[] a, byte[] p) {
    if (a == null) {
      throw new ArgumentNullException("rgbHash");
    }
    if (p == null) {
      throw new ArgumentNullException("rgbSignature");
    }
    if (publicX == null || publicY == null) {
      throw new CryptographicException("ECC parameters not set.");
    }
    uint aa = 0;

    IntPtr alg = IntPtr.Zero;
    IntPtr key = IntPtr.Zero;
    try
    {
      this.ImportKey(publicX, publicY, privateKey, false, false, ref key, ref alg);
      aa = NCryptVerifySignature(key, IntPtr.Zero, a, a.Length, p, p.Length, 0);
      // Any nonzero status, including a signature that doesn't match, returns false instead of
      // throwing; import failures still throw through CheckStatus.
      return (aa == 0);
    }
    finally {
      this.FreeHandle(ref alg);
      this.FreeHandle(ref key);
    }
  }

  // Parses the given CNGKey. Having an opaque array,
  // this initializes the key.
  public void ImportBlob(byte[] a) {
    // The fourth byte is the magic's digit; '2', '4' and '6' are even ASCII codes and mark private
    // blobs, and odd ones mark public blobs.
    bool c = ((a[3] % 2) == 0);
    int b = c ? 3 : 2;
    // After the 8-byte header the rest splits evenly into X, Y and maybe d: a 104-byte private
    // P-256 blob gives (104-8)/3 = 32, and a 140-byte public P-521 blob gives 132/2 = 66.
    int p = (a.Length - 8) / b;
    if (p < 32) {
      throw new ConnectionException("Invalid CNGKey");
    }
    publicX = new byte[p];
    publicY = new byte[p] ;
    int aa = 8;
    Array.Copy(a, aa, publicX, 0, publicX.Length);
    aa += p;
    Array.Copy(a, aa, publicY, 0, publicY.Length);
    if (c) {
      privateKey = new byte[p];
      aa += p;
      Array.Copy(a, aa, privateKey, 0, privateKey.Length);
    } else {
      privateKey = null;
    }
  }

  /// <summary>
  /// Builds a CNG ECC blob: the magic "EC" plus 'S' (ECDSA) or 'K' (ECDH) plus a digit chosen by
  /// curve and by private flag b, then the coordinate size via BufferHelper.z, then X, Y and for
  /// private blobs d, each padded to that size.
  /// </summary>
  private byte[] BuildKeyBlob(byte[] a, byte[] p, byte[] aa, bool b, bool c) {
    TextBuilder d = new TextBuilder();
    d.f("EC");
    d.f((c) ? 'K' : 'S');
    int alg = KeySizeForCurve(curveIndex);
    if (EcdsaCng.CurveIndexP256 == curveIndex) {
      d.f((b) ? "2" : "1");
    } else if (EcdsaCng.CurveIndexP384 == curveIndex) {
      d.f((b) ? "4" : "3");
    } else if (EcdsaCng.CurveIndexP521 == curveIndex) {
      d.f((b) ? "6" : "5");
    }
    d.f(BufferHelper.z(alg, 4));
    d.f(PadToLength(a, alg));
    d.f(PadToLength(p, alg));
    if (b) {
      d.f(PadToLength(aa, alg));
    }
    return d.F();
  }

  /// <summary>
  /// Null or exact-length input comes back as is. Shorter input gets zero bytes ahead of it, so a
  /// 31-byte coordinate becomes 32 bytes with one leading zero. Longer input goes through
  /// SecureRandomSource.A while it starts with zero and is still longer than p.
  /// </summary>
  public static byte[] PadToLength(byte[] a, int p) {
    if (a == null || a.Length == p) {
      return a;
    } else if (a.Length < p) {
      ReceiveBuffer2 byteArray = new ReceiveBuffer2();
      while (byteArray.j() + a.Length < p) {
        byteArray.O((byte)0);
      }
      byteArray.a(a);
      return byteArray.f();
    } else {
      while (a.Length > 0 && a[0] == (byte)0 && a.Length > p) {
        a = SecureRandomSource.A(a);
      }
      return a;
    }
  }

  private string GetAlgorithmName() {
    if (EcdsaCng.CurveIndexP256 == curveIndex) {
      return EcdsaCng.AlgorithmP256;
    } else if (EcdsaCng.CurveIndexP384 == curveIndex) {
      return EcdsaCng.AlgorithmP384;
    } else if (EcdsaCng.CurveIndexP521 == curveIndex) {
      return EcdsaCng.AlgorithmP521;
    } else {
      return "";
    }
  }

  // Opens the CNG storage provider and sets the provider handle
  private void OpenProvider(ref IntPtr a) {
    uint p = 0;
    // An already open handle is reused, so the caller's handle is opened only once.
    if (a.Equals(IntPtr.Zero)) {
      p = NCryptOpenStorageProvider(out a, StorageProviderName, 0);
      if (p != 0) {
        this.CheckStatus(p);
      }
    }
  }

  /// <summary>
  /// Zero returns quietly; every nonzero status becomes a ConnectionException, with unknown codes
  /// shown in hex, e.g. 0x80090016 becomes "Inner Error: 0x80090016".
  /// </summary>
  private void CheckStatus(uint a) {
    if (a == 0) {
      return;
    } else if (a == 0x80090026) {
      throw new ConnectionException("Inner Error: The supplied handle is invalid.");
    } else if (a == 0x80090028 || a == 0x80090029) {
      throw new ConnectionException("Inner Error: The buffer supplied to a function was too small.");
    } else if (a == 0x80090027) {
      throw new ConnectionException("Inner Error: The parameter is incorrect.");
    } else {
      throw new ConnectionException("Inner Error: 0x" + Convert.ToString((long)a, 16));
    }
  }

  private void GenerateKey() {
    uint a = 0;
    IntPtr p = IntPtr.Zero;
    IntPtr aa = IntPtr.Zero;
    try
    {
      this.OpenProvider(ref p);
      // A null key name creates the key without naming a stored container.
      a = NCryptCreatePersistedKey(p, out aa, GetAlgorithmName(), null, 0, 0);
      if (a != 0) {
        this.CheckStatus(a);
      }
      byte[] b = BitConverter.GetBytes(EcdsaCng.ExportPolicyFlags);
      // The export policy has to be set before NCryptFinalizeKey, since CNG doesn't allow it to
      // change after finalizing; without plaintext export, the export calls below would fail.
      a = NCryptSetProperty(aa, "Export Policy", b, b.Length, 0x80000000);
      if (a != 0) {
        this.CheckStatus(a);
      }
      a = NCryptFinalizeKey(aa, 0);
      if (a != 0) {
        this.CheckStatus(a);
        return;
      }

      // Get the length of the buffer required
      int c = 0;
      // First call with a null buffer only asks for the blob size in c.
      a = NCryptExportKey(aa, IntPtr.Zero, "ECCPRIVATEBLOB", IntPtr.Zero, null, 0, out c, 0);
      if (a != 0) {
        this.CheckStatus(a);
      }

      // Export the key from the container to a byte array
      byte[] d = new byte[c];
      a = NCryptExportKey(aa, IntPtr.Zero, "ECCPRIVATEBLOB", IntPtr.Zero, d, d.Length, out c, 0);
      if (a != 0) {
        this.CheckStatus(a);
      }

      // Initialize the key
      this.ImportBlob(d);
    }
    finally {
      this.FreeHandle(ref p);
      this.FreeHandle(ref aa);
    }
  }

  /// <summary>
  /// Builds the blob, makes sure a provider handle exists, releases any key already in d, then
  /// imports into d; the caller frees both handles.
  /// </summary>
  private void ImportKey(byte[] a, byte[] p, byte[] aa, bool b, bool c,
    ref IntPtr d, ref IntPtr o) {
    // get blob
    byte[] k = this.BuildKeyBlob(a, p, aa, b, c);
    this.OpenProvider(ref o);
    this.FreeHandle(ref d);
    uint q = NCryptImportKey(o, IntPtr.Zero, (b) ? "ECCPRIVATEBLOB" : "ECCPUBLICBLOB",
      IntPtr.Zero, out d, k, k.Length, 0);
    if (0 != q) {
      this.CheckStatus(q);
    }
  }

  /// <summary>
  /// Zeroes the handle after freeing it, so a repeat call or a later FreeHandle in a finally block
  /// does nothing.
  /// </summary>
  private void FreeHandle(ref IntPtr a) {
    if (a != IntPtr.Zero) {
      NCryptFreeObject(a);
      a = IntPtr.Zero;
    }
  }

  /// <summary>
  /// XML import ignores its input, and XML export always returns an empty string.
  /// </summary>
  public override void FromXmlString(string xml) { }

  public override string ToXmlString(bool includePrivateParameters) { return ""; }

  public override string SignatureAlgorithm {
    get {
      return "ECDsa";
    }
  }

  public override string KeyExchangeAlgorithm {
    get {
      return null;
    }
  }

  ~EcdsaCng() {
  }

  protected override void Dispose(bool disposing) { }

  /// <summary>
  /// Null throws ArgumentNullException, a string is resolved through SecureRandomSource.r, a
  /// HashAlgorithm is used directly, and any other type throws ArgumentException.
  /// </summary>
  private static HashAlgorithm GetHashAlgorithm(object halg) {
    HashAlgorithm ha;
    if (halg == null) {
      throw new ArgumentNullException("halg");
    } else if (halg is string) {
      ha = SecureRandomSource.r((string)halg);
    } else if (halg is HashAlgorithm) {
      ha = (HashAlgorithm)halg;
    } else {
      throw new ArgumentException("EC requires a hash.");
    }
    return ha;
  }
}
} // namespace SftpServer

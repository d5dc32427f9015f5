/*
 * Loads a PKCS #12 store and parses its content blocks into certificate entries in base.G and
 * still-encrypted key bags in keyEntries. Load saves the password, a copy of the input and the
 * store type in inherited fields. Keys are decrypted only when asked for, through DecryptData,
 * which uses the password saved by Load, so Load must run first. Certificates and keys are linked
 * only by equal Alias strings. Every key decryption overwrites the keyAlgorithm field.
 */
using System;

namespace SftpServer {
	internal sealed class Pkcs12CertificateStore : FileStore {
		/// <summary>
		/// OID of the most recently decrypted key, written during decryption and read straight
		/// afterwards by GetPrivateKey.
		/// </summary>
		private string keyAlgorithm = "";
		private ConnectionIdQueue keyEntries = new ConnectionIdQueue();

		protected internal Pkcs12CertificateStore() {
		}

		/// <summary>
		/// The password, the input copy and the type are saved before parsing, because DecryptData
		/// reads the password later and SaveStore reads the copy and the type. For type 2, a null
		/// or empty result from CertHelper.HA leaves the store empty, and for other types empty
		/// input does the same.
		/// </summary>
		public override void Load(int storeType, byte[] data, string password) {
			abl = password;
			k = BufferHelper.F(data);
			abn = storeType;
			if (storeType == 2) {
				byte[] fileData = CertHelper.HA(BufferHelper.HU(data));
				if (fileData == null || fileData.Length == 0) return;
				data = fileData;
			} else if (data.Length == 0) {
				return;
			}
			if (!BufferHelper.hr(data)) {
				data = BufferHelper.j(1, data);
			}
			try {
				ParseAuthenticatedSafe(data);
			} catch (ConnectionException ex) {
				throw new ConnectionException(ex, "Cannot open certificate store: Invalid format or the specified password is not correct.");
			}
		}

		/// <summary>
		/// The outer content is read as a list of blocks only when it is of type Ur; otherwise the
		/// list stays empty and nothing loads. Ur blocks are parsed directly, WL blocks are
		/// decrypted with their own algorithm OID first, and blocks of any other type are skipped.
		/// </summary>
		private void ParseAuthenticatedSafe(byte[] data) {
			jy pfx = new jy();
			pfx.Y(data);
			jz safe = new jz();
			if (pfx.P.x.Y is Ur) {
				safe.Y(((Ur)pfx.P.x.Y).L);
			}
			for (int i = 0; i < safe.l(); i++) {
				Up contentInfo = (Up)safe.F(i);
				if (contentInfo.x.Y is Ur) {
					ParseSafeContents(((Ur)contentInfo.x.Y).L);
				} else if (contentInfo.x.Y is WL) {
					WL encrypted = (WL)contentInfo.x.Y;
					string algorithm = encrypted.l.Y.P.K;
					Asn1Element parameters = encrypted.l.Y.W;
					byte[] decrypted = DecryptData(encrypted.l.d.L, algorithm, parameters);
					ParseSafeContents(decrypted);
				}
			}
		}

		private void ParseSafeContents(byte[] data) {
			ne bags = new ne();
			bags.Y(data);
			for (int i = 0; i < bags.l(); i++) {
				nv bag = (nv)bags.F(i);
				if (bag.I.Y is nj) {
					nj certBag = (nj)bag.I.Y;
					// Only certificate bags of the X.509 certificate type are kept.
					if (certBag.G.K.Equals("1.2.840.113549.1.9.22.1")) {
						US certificate = new US();
						certificate.Y(((nU)certBag.adu.Y).L);
						CertificateEntry entry = new CertificateEntry();
						// The alias comes from the localKeyId attribute; a key bag carrying an
						// equal alias is what later pairs it with this certificate.
						entry.Alias = this.GetBagAttribute(bag.d.X, "1.2.840.113549.1.9.21");
						entry.FriendlyName = this.GetBagAttribute(bag.d.X, "1.2.840.113549.1.9.20");
						entry.Certificate = certificate;
						base.G.Add(entry);
					}
				} else if (bag.I.Y is np) {
					PrivateKeyEntry keyEntry = new PrivateKeyEntry();
					keyEntry.Alias = this.GetBagAttribute(bag.d.X, "1.2.840.113549.1.9.21");
					keyEntry.FriendlyName = this.GetBagAttribute(bag.d.X, "1.2.840.113549.1.9.20");
					keyEntry.KeyInfo = (np)bag.I.Y;
					this.keyEntries.Add(keyEntry);
				}
			}
		}

		/// <summary>
		/// Takes the first value of an attribute with this OID: an OCTET STRING (tag 4) for
		/// localKeyId or a BMPString (tag 30) for friendlyName. An attribute with any other tag is
		/// passed over, and "" is returned when nothing fits.
		/// </summary>
		private string GetBagAttribute(ConnectionIdQueue attributes, string oid) {
			for (int i = 0; i < attributes.k(); i++) {
				nL attribute = (nL)attributes.C(i);
				if (attribute.L.K.Equals(oid)) {
					Asn1Element value = attribute.H.F(0);
					byte[] bytes = value.L;
					if (oid.Equals("1.2.840.113549.1.9.21") && value.K == 4) {
						return "" + BufferHelper.c(bytes, 0, bytes.Length);
					}
					if (oid.Equals("1.2.840.113549.1.9.20") && value.K == 30) {
						string name = BufferHelper.g(bytes, "UTF-16BE");
						// Trailing NUL characters are dropped, so "server" followed by a NUL
						// becomes "server".
						while (name.Length > 0 && name[name.Length - 1] == 0) {
							name = BufferHelper.G(name, 0, name.Length - 1);
						}
						return name;
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Every entry is checked, so the last match wins. "*" picks the last entry, a subject hit
		/// is a case-sensitive substring test, and equal encoded bytes also select an entry. With
		/// three entries and subject "*", the third is returned.
		/// </summary>
		public override string FindEncodedCertificate(string subject, byte[] encoded) {
			CertificateEntry found = null;
			for (int i = 0; i < base.G.k(); i++) {
				CertificateEntry entry = (CertificateEntry)base.G.C(i);
				if (subject.Equals("*")) {
					found = entry;
				} else if (FileStore.JF(entry.Certificate).IndexOf(subject) > -1) {
					found = entry;
				}
				if (BufferHelper.l(encoded, x(entry.Certificate))) {
					found = entry;
				}
			}
			// Returns null when nothing matches.
			if (found == null) {
				return null;
			}
			return FileStore.e(found.Certificate);
		}

		/// <summary>
		/// Maps the PKCS #12 PBE OID to a key size, then derives the key and an 8-byte IV from the
		/// saved password with SHA1. For example, .3 gives 192 bits and so a 24-byte key, while .6
		/// gives 40 bits and a 5-byte key. An OID outside the table leaves keyBits at 0.
		/// </summary>
		private byte[] DecryptData(byte[] data, string algorithm, Asn1Element parameters) {
			int keyBits = 0;
			if (algorithm.Equals("1.2.840.113549.1.12.1.1")) {
				keyBits = 128;
			} else if (algorithm.Equals("1.2.840.113549.1.12.1.2")) {
				keyBits = 40;
			} else if (algorithm.Equals("1.2.840.113549.1.12.1.3")) {
				keyBits = 192;
			} else if (algorithm.Equals("1.2.840.113549.1.12.1.4")) {
				keyBits = 128;
			} else if (algorithm.Equals("1.2.840.113549.1.12.1.5")) {
				keyBits = 128;
			} else if (algorithm.Equals("1.2.840.113549.1.12.1.6")) {
				keyBits = 40;
			}
			byte[] encodedParameters = parameters.F();
			ni pbeParameters = new ni();
			pbeParameters.Y(encodedParameters);
			tg keyGenerator = new tg();
			keyGenerator.Y(pbeParameters.J.L);
			keyGenerator.V("SHA1");
			keyGenerator.P(abl);
			try {
				byte[] key = keyGenerator.g(pbeParameters.B.D, keyBits / 8);
				byte[] iv = keyGenerator.R(pbeParameters.B.D, 8);
				System.Security.Cryptography.ICryptoTransform decryptor = null;
				System.Security.Cryptography.SymmetricAlgorithm cipher;
				// The .1 and .2 OIDs go straight to jt.n with the derived key; the IV is not used
				// for them.
				if (algorithm.Equals("1.2.840.113549.1.12.1.1") || algorithm.Equals("1.2.840.113549.1.12.1.2")) {
					return jt.n(data, key);
				}
				if (algorithm.Equals("1.2.840.113549.1.12.1.3") || algorithm.Equals("1.2.840.113549.1.12.1.4")) {
					cipher = SecureRandomSource.g("3des");
					SecureRandomSource.g(cipher, System.Security.Cryptography.PaddingMode.PKCS7);
					SecureRandomSource.N(cipher, System.Security.Cryptography.CipherMode.CBC);
					decryptor = cipher.CreateDecryptor(key, iv);
					return decryptor.TransformFinalBlock(data, 0, data.Length);
				}
				if (algorithm.Equals("1.2.840.113549.1.12.1.5") || algorithm.Equals("1.2.840.113549.1.12.1.6")) {
					cipher = SecureRandomSource.g("rc2");
					SecureRandomSource.g(cipher, System.Security.Cryptography.PaddingMode.PKCS7);
					SecureRandomSource.N(cipher, System.Security.Cryptography.CipherMode.CBC);
					SecureRandomSource.d(cipher, keyBits);
					decryptor = cipher.CreateDecryptor(key, iv);
					return decryptor.TransformFinalBlock(data, 0, data.Length);
				}
				return BindPolicy.hc;
			} catch (System.Exception) {
				throw new ConnectionException(271, "Cannot open certificate store: The specified password is not correct.");
			}
		}

		public override void SetPrivateKeyContainer(string container) {
			throw new ConnectionException(702, "Not implemented.");
		}

		private PrivateKeyEntry FindKeyEntry(string alias) {
			for (int i = 0; i < this.keyEntries.k(); i++) {
				PrivateKeyEntry entry = (PrivateKeyEntry)this.keyEntries.C(i);
				if (entry.Alias.Equals(alias)) {
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// keyAlgorithm is read only after DecryptPrivateKey has set it. Algorithms other than RSA
		/// or DSA give "", and any exception becomes error 289.
		/// </summary>
		public override string GetPrivateKey(string alias, string password) {
			PrivateKeyEntry entry = this.FindKeyEntry(alias);
			if (entry == null) {
				throw new ConnectionException(289, "Unable to parse private key");
			}
			try {
				byte[] key = DecryptPrivateKey(entry.KeyInfo);
				if (keyAlgorithm.Equals("1.2.840.113549.1.1.1")) {
					return BufferHelper.Hb(BufferHelper.T(key, "RSA PRIVATE KEY"));
				}
				if (keyAlgorithm.Equals("1.2.840.10040.4.1")) {
					return BufferHelper.Hb(BufferHelper.T(key, "DSA PRIVATE KEY"));
				}
				return "";
			} catch (System.Exception) {
				throw new ConnectionException(289, "Unable to parse private key");
			}
		}

		/// <summary>
		/// For RSA, the key is re-encoded as a fresh key info holding only version 0, the OID and
		/// the key bytes. DSA returns a copy of the decrypted bytes, and any other algorithm
		/// returns null.
		/// </summary>
		private byte[] DecryptPrivateKey(np keyBag) {
			byte[] decrypted = null;
			if (keyBag != null) {
				string algorithm = keyBag.j.P.K;
				Asn1Element parameters = keyBag.j.W;
				decrypted = DecryptData(keyBag.I.L, algorithm, parameters);
			}
			nx keyInfo = new nx();
			keyInfo.Y(decrypted);
			keyAlgorithm = keyInfo.W.P.K;
			if (keyAlgorithm.Equals("1.2.840.113549.1.1.1")) {
				byte[] keyData = BufferHelper.F(keyInfo.k.L);
				keyInfo = new nx();
				keyInfo.adt.D = 0;
				keyInfo.W.P.K = keyAlgorithm;
				keyInfo.k.L = keyData;
				return BufferHelper.F(keyInfo.F());
			} else if (keyAlgorithm.Equals("1.2.840.10040.4.1")) {
				return BufferHelper.F(decrypted);
			} else {
				return null;
			}
		}

		public override bool HasPrivateKey(string alias) {
			return this.FindKeyEntry(alias) != null;
		}

		public override string GetFriendlyName(string alias) {
			PrivateKeyEntry entry = this.FindKeyEntry(alias);
			return entry == null ? "" : entry.FriendlyName;
		}

		/// <summary>
		/// Only the first key entry is examined: 1 for RSA, 2 for DSA, -1 for other algorithms or
		/// when there are no keys. Decryption errors propagate.
		/// </summary>
		public override int GetKeyType() {
			if (this.keyEntries.k() > 0) {
				np keyBag = ((PrivateKeyEntry)this.keyEntries.C(0)).KeyInfo;
				byte[] decrypted = null;
				string algorithm = keyBag.j.P.K;
				Asn1Element parameters = keyBag.j.W;
				decrypted = DecryptData(keyBag.I.L, algorithm, parameters);
				nx keyInfo = new nx();
				keyInfo.Y(decrypted);
				keyAlgorithm = keyInfo.W.P.K;
				if (keyAlgorithm.Equals("1.2.840.113549.1.1.1")) {
					return 1;
				}
				if (keyAlgorithm.Equals("1.2.840.10040.4.1")) {
					return 2;
				}
			}
			return -1;
		}

		/// <summary>
		/// For RSA, the CertificateBody fields are read by position, so their names do not describe
		/// their contents: they map in RSA private key order to modulus, exponents, primes, CRT
		/// exponents and coefficient. For DSA, p, q and g come from the algorithm parameters and x
		/// from the key bytes.
		/// </summary>
		public override xp CreatePrivateKey(string alias, string password) {
			PrivateKeyEntry entry = this.FindKeyEntry(alias);
			if (entry == null) {
				throw new ConnectionException(289, "Unable to parse private key");
			}
			try {
				byte[] decrypted = null;
				if (entry.KeyInfo != null) {
					string algorithm = entry.KeyInfo.j.P.K;
					Asn1Element parameters = entry.KeyInfo.j.W;
					decrypted = DecryptData(entry.KeyInfo.I.L, algorithm, parameters);
				}
				nx keyInfo = new nx();
				keyInfo.Y(decrypted);
				keyAlgorithm = keyInfo.W.P.K;
				xi keySpec;
				xj keyFactory;
				if (keyAlgorithm.Equals("1.2.840.113549.1.1.1")) {
					CertificateBody rsaKey = new CertificateBody();
					rsaKey.Y(keyInfo.k.L);
					BigNumber modulus = new BigNumber(1, rsaKey.SerialNumber.L);
					BigNumber publicExponent = new BigNumber(1, rsaKey.Signature.L);
					BigNumber privateExponent = new BigNumber(1, rsaKey.Issuer.L);
					BigNumber prime1 = new BigNumber(1, rsaKey.Validity.L);
					BigNumber prime2 = new BigNumber(1, rsaKey.Subject.L);
					BigNumber exponent1 = new BigNumber(1, rsaKey.SubjectPublicKey.L);
					BigNumber exponent2 = new BigNumber(1, rsaKey.IssuerUniqueId.L);
					BigNumber coefficient = new BigNumber(1, rsaKey.SubjectUniqueId.L);
					keySpec = new xS(modulus, publicExponent, privateExponent, prime1, prime2, exponent1, exponent2, coefficient);
					keyFactory = xj.G("RSA");
					return keyFactory.om(keySpec);
				}
				if (keyAlgorithm.Equals("1.2.840.10040.4.1")) {
					ThreePartSequence dsaParameters = new ThreePartSequence();
					dsaParameters.Y(keyInfo.W.W.F());
					IntegerValue privateValue = new IntegerValue();
					privateValue.Y(keyInfo.k.L);
					BigNumber x = new BigNumber(1, privateValue.L);
					BigNumber p = new BigNumber(1, dsaParameters.First.L);
					BigNumber q = new BigNumber(1, dsaParameters.Second.L);
					BigNumber g = new BigNumber(1, dsaParameters.Third.L);
					keySpec = new xO(x, p, q, g);
					keyFactory = xj.G("DSA");
					return keyFactory.om(keySpec);
				}
				return null;
			} catch (System.Exception) {
				throw new ConnectionException(289, "Unable to parse private key");
			}
		}

		/// <summary>
		/// Each certificate is written labelled CERTIFICATE, with a flag saying whether a key with
		/// the same alias exists.
		/// </summary>
		public override void EnumerateCertificates(CertificateManager manager) {
			for (int i = 0; i < base.G.k(); i++) {
				US certificate = ((CertificateEntry)base.G.C(i)).Certificate;
				manager.WriteCertEntry(BufferHelper.T(x(certificate), "CERTIFICATE"), FileStore.JF(certificate), Q(certificate), JJ(certificate), HasPrivateKey(((CertificateEntry)base.G.C(i)).Alias));
			}
		}

		/// <summary>
		/// Uses the same last-match-wins selection as FindEncodedCertificate and returns null when
		/// nothing matches.
		/// </summary>
		public override KeyFingerprint FindCertificate(string subject, byte[] encoded) {
			CertificateEntry found = null;
			for (int i = 0; i < base.G.k(); i++) {
				CertificateEntry entry = (CertificateEntry)base.G.C(i);
				if (subject.Equals("*")) {
					found = entry;
				} else if (FileStore.JF(entry.Certificate).IndexOf(subject) > -1) {
					found = entry;
				}
				if (BufferHelper.l(encoded, x(entry.Certificate))) {
					found = entry;
				}
			}
			if (found == null) {
				return null;
			} else {
				return Jc(found.Certificate);
			}
		}

		/// <summary>
		/// For store type 2, the encoded bytes go to a CertFileWriter built from the same
		/// BufferHelper.HU value used in Load; otherwise they replace the in-memory copy k.
		/// Failures become error 291.
		/// </summary>
		public override void SaveStore(string name, int format, int options, CertificateEntry2 certificate, CertInfo certInfo, ConnectionIdQueue chain, string description, int flags, string extra) {
			try {
				byte[] storeData = CertHelper.g(name, format, abl, options, certificate, certInfo, chain, flags, extra);
				if (abn == 2) {
					CertFileWriter writer = new CertFileWriter(BufferHelper.HU(k));
					writer.oK(storeData);
					writer.L();
				} else {
					k = BufferHelper.F(storeData);
				}
			} catch (System.Exception ex) {
				throw new ConnectionException(291, ConnectionException.Y(ex));
			}
		}
	}
}

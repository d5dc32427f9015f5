/*
 * Reads a PKCS #7 certificate bundle, from a named file for type 11 or from bytes with optional
 * armour, and adds each certificate of its signed data to base.G. FindCertificate picks one entry
 * and copies its details into a CertInfo. The static helpers build or extend a signed-data
 * structure, and GetUniqueCertificateData picks one certificate by comparing name strings.
 */
using System;

namespace SftpServer {
	internal sealed class Pkcs7CertificateStore : FileStore, CertStore {
		protected internal Pkcs7CertificateStore() {
		}

		/// <summary>
		/// For type 11 the data names a file, which is read in 64 KiB chunks; error 303 means it
		/// could not be opened and 305 means reading failed.
		/// </summary>
		public override void Load(int storeType, byte[] data, string password) {
			if (storeType == 11) {
				LocalFile file = new LocalFile(BufferHelper.HU(data));
				if (!file.k()) {
					throw new ConnectionException(303, "Could not open file (" + file.W() + ").");
				}
				ReceiveBuffer2 buffer = new ReceiveBuffer2();
				byte[] chunk = new byte[65536];
				int read = 0;
				try {
					FileReader reader = new FileReader(file);
					while ((read = reader.z(chunk)) > 0) {
						buffer.i(chunk, 0, read);
					}
					reader.L();
				} catch (System.Exception) {
					throw new ConnectionException(305, "Could not read file (" + file.W() + ").");
				}
				data = buffer.f();
			}
			byte[] beginMarker = BufferHelper.HK("-----BEGIN PKCS7-----");
			byte[] endMarker = BufferHelper.HK("-----END PKCS7-----");
			// For example, with "-----BEGIN PKCS7-----", CR, LF, "ABCD", CR, LF, "-----END
			// PKCS7-----": start becomes 23, the end marker is at 29, trimming leaves end at 26,
			// and the 4 bytes ABCD go to BufferHelper.O.
			if (ReceiveBuffer2.X(beginMarker, 0, data, 0, beginMarker.Length)) {
				int start = beginMarker.Length;
				while (start < data.Length && (data[start] == 13 || data[start] == 10)) {
					start++;
				}
				int end = ReceiveBuffer2.U(data, endMarker);
				if (end < 0) throw new ConnectionException(0, "Cannot find '-----END PKCS7-----' in the P7B file.");
				end--;
				while (end >= 0 && (data[end] == 13 || data[end] == 10)) {
					end--;
				}
				data = BufferHelper.O(BufferHelper.F(data, start, end - start + 1));
			}
			ParseSignedData(data);
		}

		/// <summary>
		/// Content other than Uz fails with 271; each certificate's alias is its FileStore.JF
		/// string.
		/// </summary>
		private void ParseSignedData(byte[] data) {
			Up content = new Up();
			content.Y(data);
			if (!(content.x.Y is Uz)) {
				throw new ConnectionException(271, "Blob is not a correct PKCS7 structure.");
			}
			Uz signedData = (Uz)content.x.Y;
			for (int i = 0; i < signedData.U.l(); i++) {
				CertificateEntry entry = new CertificateEntry();
				entry.Certificate = (US)signedData.U.F(i);
				entry.Alias = FileStore.JF(entry.Certificate);
				base.G.Add(entry);
			}
		}

		/// <summary>
		/// "*" keeps the last entry, and a name accepted by BufferHelper.w replaces any earlier
		/// pick. A case-insensitive substring hit counts only while nothing is picked yet, and
		/// equal encoded bytes always replace the pick.
		/// </summary>
		public override CertInfo FindCertificate(string subject, byte[] encoded) {
			CertificateEntry found = null;
			for (int i = 0; i < base.G.k(); i++) {
				CertificateEntry entry = (CertificateEntry)base.G.C(i);
				string name = FileStore.JF(entry.Certificate);
				if (subject.Equals("*")) {
					found = entry;
				} else if (BufferHelper.w(name, subject)) {
					found = entry;
				} else if (found == null && name.ToLower().IndexOf(subject.ToLower()) > -1) {
					found = entry;
				}
				if (BufferHelper.l(encoded, x(entry.Certificate))) {
					found = entry;
				}
			}
			CertInfo info = new CertInfo();
			if (found == null) {
				throw new ConnectionException(272, "Cannot find specified certificate.");
			}
			abm = FileStore.JF(found.Certificate);
			byte[] encodedCert = x(found.Certificate);
			info.k(encodedCert);
			info.F(P(found.Certificate));
			info.l(this.W(found.Certificate));
			info.Y(D(found.Certificate));
			info.V(this.Q(found.Certificate));
			info.s(found.Alias);
			info.Q(this.r(found.Certificate));
			info.M(Jl(found.Certificate));
			info.j(JJ(found.Certificate));
			info.C(JU(found.Certificate));
			info.W(abm);
			info.O(CertHelper.s("MD5", encodedCert));
			info.u(CertHelper.s("SHA1", encodedCert));
			info.r(CertHelper.s("SHA256", encodedCert));
			info.hk(Jv(found.Certificate));
			info.x(found.FriendlyName);
			abo = info.G();
			return info;
		}

		public static Up CreateEmptySignedData() {
			Up content = new Up();
			content.x = new ContextSpecificWrapper();
			Uz signedData = new Uz();
			content.x.Y = signedData;
			signedData.aee.d.K = "1.2.840.113549.1.7.1";
			signedData.aee.d.V(false);
			signedData.aee.x.V(false);
			content.d.K = "1.2.840.113549.1.7.2";
			return content;
		}

		/// <summary>
		/// Builds missing wrappers first; existing content of another type fails the Uz cast.
		/// </summary>
		public static void AddContent(Up content, byte[] data) {
			if (content.x == null) {
				content.x = new ContextSpecificWrapper();
			}
			Uz signedData = (Uz)content.x.Y;
			if (signedData == null) {
				signedData = new Uz();
				content.x.Y = signedData;
				signedData.aee.d.K = "1.2.840.113549.1.7.1";
				signedData.aee.d.V(false);
				signedData.aee.x.V(false);
			}
			US certificate = new US();
			UW body = new UW();
			body.Y(data);
			certificate.K = body;
			signedData.U.l((Asn1Element)certificate);
		}

		/// <summary>
		/// Finds the first entry whose issuers[] string equals another entry's subjects[] string
		/// while its own subjects[] string matches no other entry's issuers[]. With A (R, L) and B
		/// (R, R), A qualifies.
		/// </summary>
		public byte[] GetUniqueCertificateData() {
			if (base.G.k() == 0) return null;
			try {
				string[] issuers = new string[base.G.k()];
				string[] subjects = new string[base.G.k()];
				for (int i = 0; i < base.G.k(); i++) {
					issuers[i] = this.Q(((CertificateEntry)base.G.C(i)).Certificate);
					subjects[i] = FileStore.JF(((CertificateEntry)base.G.C(i)).Certificate);
				}
				for (int i = 0; i < base.G.k(); i++) {
					bool hasIssuer = false;
					bool issuesOther = false;
					for (int j = 0; j < base.G.k(); j++) {
						if (j == i) continue;
						if (!hasIssuer && issuers[i].Equals(subjects[j])) hasIssuer = true;
						if (!issuesOther && subjects[i].Equals(issuers[j])) issuesOther = true;
					}
					if (hasIssuer && !issuesOther) return x(((CertificateEntry)base.G.C(i)).Certificate);
				}
				return null;
			} catch (System.Exception) {
				return null;
			}
		}
	}
}

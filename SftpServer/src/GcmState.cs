/*
 * Implements Galois/Counter Mode authenticated encryption over a GcmState, plus a 64-bit-block
 * symmetric algorithm with encryptor and decryptor transforms. GcmCore's static methods move one
 * GcmState through phases held in state.t. ResetState builds tables, AbsorbAad gathers the nonce
 * (t 0), EncryptUpdate derives the starting counter and hashes additional data (t 1), CryptUpdate
 * applies keystream while hashing ciphertext (t 2), and ComputeTag produces the tag. Calls out of
 * phase order throw CryptographicException.
 */
using System;

namespace SftpServer
{
    /// <summary>
    /// Holds no data of its own; every method works on the GcmState passed in.
    /// </summary>
    internal sealed class GcmCore : AuthenticatedCipherBase
    {
        public GcmCore()
        { }

        /// <summary>
        /// Call first: allocates zeroed buffers, resets phase and counters, sets M for the 12-byte
        /// nonce path and rebuilds the tables, keeping cw and u.
        /// </summary>
        internal static void ResetState(GcmState state)
        { state.N = new byte[16]; state.P = new byte[16]; state.e = new byte[16]; state.U = new byte[16]; state.B = 0u; state.t = 0; state.M = true; state.d = 0uL; state.Q = 0uL; state.cv = new ulong[16]; state.o = new ulong[16]; state.S = null; BuildTables(state); }

        /// <summary>
        /// Fills MultiplyH's 4-bit tables, cv holding low and o high 64 bits. An all-zero block
        /// passed through BlockCipher.E gives H at index 8. Indices 4, 2 and 1 each shift the
        /// previous right one bit, folding a fixed term into the top when a set bit drops off. The
        /// second loop XORs these, e.g. entry 12 = 8 ^ 4; entry 0 stays zero.
        /// </summary>
        private static void BuildTables(GcmState state)
        { byte[] block = new byte[16]; BlockCipher.E(block, state.cw, state.u); ulong high = ReadUInt32(block, 0); ulong low = ReadUInt32(block, 4); ulong carry; ulong hi = (high << 32) | low; high = ReadUInt32(block, 8); low = ReadUInt32(block, 12); ulong lo = (high << 32) | low; state.cv[8] = lo; state.o[8] = hi; for (int n = 4; n > 0; n >>= 1) { carry = (lo & 1uL) * 3774873600uL; lo = (hi << 63) | (lo >> 1); hi = (hi >> 1) ^ (carry << 32); state.cv[n] = lo; state.o[n] = hi; } for (int n = 2; n <= 8; n *= 2) { lo = state.cv[n]; hi = state.o[n]; for (int k = 0; k < n; k++) { state.cv[n + k] = lo ^ state.cv[k]; state.o[n + k] = hi ^ state.o[k]; } } }

        /// <summary>
        /// Collects nonce bytes in phase 0 and hashes full blocks into N, counting bits in d. M
        /// clears once the running total passes 12, so a nonce split as 6 + 6 keeps the 12-byte
        /// path.
        /// </summary>
        public static void AbsorbAad(GcmState state, byte[] data)
        { int pos, src, i; if (state.t != 0) { throw new System.Security.Cryptography.CryptographicException("Invalid call."); } if (state.B < 0 || state.B >= 16) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (data == null) data = new byte[0]; if ((long)data.Length + state.B > 12) { state.M = false; } pos = 0; src = 0; if (state.B == 0) { for (; pos < (data.Length & ~(int)15); pos += 16) { for (i = 0; i < 16; i++) { state.N[i] ^= data[pos + i]; } MultiplyH(state, state.N); state.d += 128; } src += pos; } for (; pos < data.Length; pos++) { state.U[state.B] = data[src++]; state.B++; if (state.B == 16) { for (i = 0; i < 16; i++) { state.N[i] ^= state.U[i]; } MultiplyH(state, state.N); state.B = 0; state.d += 128; } } }

        /// <summary>
        /// On the first call a 12-byte nonce becomes nonce || 0 0 0 1; any other nonce is padded,
        /// hashed with its bit length, and the hash becomes the counter. Kept in e for ComputeTag.
        /// After the switch to phase 1, data is additional data XORed into N, with d counting its
        /// bits.
        /// </summary>
        public static void EncryptUpdate(GcmState state, byte[] data)
        { int i, pos, src; if (!(state.B <= 16 && state.B >= 0)) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (state.t == 0) { if (state.M && state.B == 12) { Array.Copy(state.U, 0, state.P, 0, 12); state.P[12] = 0; state.P[13] = 0; state.P[14] = 0; state.P[15] = 1; } else { for (i = 0; i < (long)(ulong)state.B; i++) { state.N[i] ^= state.U[i]; } if (state.B != 0) { state.d += (state.B * 8); MultiplyH(state, state.N); } for (i = 0; i < 8; i++) { state.U[i] = 0; } WriteUInt32((uint)(state.d >> 32), state.U, 8); WriteUInt32((uint)(state.d), state.U, 12); for (i = 0; i < 16; i++) { state.N[i] ^= state.U[i]; } MultiplyH(state, state.N); Array.Copy(state.N, 0, state.P, 0, 16); state.N = new byte[16]; } Array.Copy(state.P, 0, state.e, 0, 16); state.U = new byte[16]; state.B = 0; state.d = 0; state.t = 1; } if (!(state.t == 1 && state.B < 16)) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (data == null) data = new byte[0]; pos = 0; src = 0; if (state.B == 0) { for (; pos < (data.Length & ~(int)15); pos += 16) { for (i = 0; i < 16; i++) { state.N[i] ^= data[pos + i]; } MultiplyH(state, state.N); state.d += 128; } src += pos; } for (; pos < data.Length; pos++) { state.N[state.B] ^= data[src++]; state.B++; if (state.B == 16) { MultiplyH(state, state.N); state.B = 0; state.d += 128; } } }

        /// <summary>
        /// The first call finishes the partial additional-data block and advances the counter
        /// before phase 2. Both directions hash ciphertext. The length comes from plain.Length, so
        /// cipher needs that many bytes. A block filling at a call's end is hashed later, so B may
        /// be 16.
        /// </summary>
        public static void CryptUpdate(GcmState state, byte[] plain, byte[] cipher, bool encrypt)
        { int pos, k; byte value; if (!(state.B <= 16 && state.B >= 0)) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (state.t == 1) { if (state.B != 0) { state.d += state.B * 8; MultiplyH(state, state.N); } IncrementCounter(state.P); Array.Copy(state.P, 0, state.U, 0, 16); BlockCipher.E(state.U, state.cw, state.u); state.B = 0; state.t = 2; } if (state.t != 2) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (plain == null) plain = new byte[0]; pos = 0; if (state.B == 0) { if (encrypt) { for (pos = 0; pos < (plain.Length & ~(int)15); pos += 16) { for (k = 0; k < 16; k++) { cipher[pos + k] = (byte)(plain[pos + k] ^ state.U[k]); state.N[k] ^= cipher[pos + k]; } state.Q += 128; MultiplyH(state, state.N); IncrementCounter(state.P); Array.Copy(state.P, 0, state.U, 0, 16); BlockCipher.E(state.U, state.cw, state.u); } } else { for (pos = 0; pos < (plain.Length & ~(int)15); pos += 16) { for (k = 0; k < 16; k++) { state.N[k] ^= cipher[pos + k]; plain[pos + k] = (byte)(cipher[pos + k] ^ state.U[k]); } state.Q += 128; MultiplyH(state, state.N); IncrementCounter(state.P); Array.Copy(state.P, 0, state.U, 0, 16); BlockCipher.E(state.U, state.cw, state.u); } } } for (; pos < plain.Length; pos++) { if (state.B == 16) { state.Q += 128; MultiplyH(state, state.N); IncrementCounter(state.P); Array.Copy(state.P, 0, state.U, 0, 16); BlockCipher.E(state.U, state.cw, state.u); state.B = 0; } if (encrypt) { cipher[pos] = (byte)(plain[pos] ^ state.U[state.B]); value = cipher[pos]; } else { value = cipher[pos]; plain[pos] = (byte)(cipher[pos] ^ state.U[state.B]); } state.N[state.B++] ^= value; } }

        /// <summary>
        /// Needs phase 2, so CryptUpdate must run even with no data. Hashes d and Q as big-endian
        /// bit counts (20 and 32 bytes give 160 and 256), then XORs with e passed through
        /// BlockCipher.E; writes at most 16 bytes.
        /// </summary>
        public static void ComputeTag(GcmState state, byte[] tag)
        { int i, k; if (!(state.B <= 16 && state.B >= 0)) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (state.t != 2) { throw new System.Security.Cryptography.CryptographicException("Invalid arguments."); } if (state.B != 0) { state.Q += state.B * 8; MultiplyH(state, state.N); } WriteUInt32((uint)(state.d >> 32), state.U, 0); WriteUInt32((uint)state.d, state.U, 4); WriteUInt32((uint)(state.Q >> 32), state.U, 8); WriteUInt32((uint)state.Q, state.U, 12); for (i = 0; i < 16; i++) { state.N[i] ^= state.U[i]; } MultiplyH(state, state.N); Array.Copy(state.e, 0, state.U, 0, 16); BlockCipher.E(state.U, state.cw, state.u); for (k = 0; k < 16 && k < tag.Length; k++) { tag[k] = (byte)(state.U[k] ^ state.N[k]); } }

        /// <summary>
        /// Big-endian four bytes into the low 32 bits of a ulong.
        /// </summary>
        private static ulong ReadUInt32(byte[] buffer, int offset)
        { return (((ulong)buffer[offset]) << 24) & 0xff000000uL | (((ulong)buffer[offset + 1]) << 16) & 0xff0000uL | (((ulong)buffer[offset + 2]) << 8) & 0xff00uL | ((ulong)buffer[offset + 3]) & 0xffuL; }

        private static void WriteUInt32(uint value, byte[] buffer, int offset)
        { buffer[offset] = (byte)(value >> 24); buffer[offset + 1] = (byte)(value >> 16); buffer[offset + 2] = (byte)(value >> 8); buffer[offset + 3] = (byte)value; }

        /// <summary>
        /// Multiplies the block by H in place: nibbles go from byte 15 down, low before high,
        /// shifting z1:z0 right four bits between them and using the shifted-out bits to index
        /// ReductionTable.
        /// </summary>
        private static void MultiplyH(GcmState state, byte[] block)
        { byte low = (byte)(block[15] & 0xf), high; ulong z1, z0 = state.cv[low]; z1 = state.o[low]; uint rem; for (int i = 15; i >= 0; i--) { low = (byte)(block[i] & 0xf); high = (byte)(((block[i] & 0xff) >> 4)); if (i != 15) { rem = (uint)(z0 & 0xfL); z0 = (z1 << 60) | (z0 >> 4); z1 = z1 >> 4; z1 ^= (((ulong)ReductionTable[rem])) << 48; z0 ^= state.cv[low]; z1 ^= state.o[low]; } rem = (uint)(z0 & 0xfL); z0 = (z1 << 60) | (z0 >> 4); z1 = z1 >> 4; z1 ^= (((ulong)ReductionTable[rem])) << 48; z0 ^= state.cv[high]; z1 ^= state.o[high]; } WriteUInt32((uint)(z1 >> 32), block, 0); WriteUInt32((uint)z1, block, 4); WriteUInt32((uint)(z0 >> 32), block, 8); WriteUInt32((uint)z0, block, 12); }

        /// <summary>
        /// Big-endian 32-bit increment of bytes 12 to 15: 00 00 00 FF becomes 00 00 01 00; bytes 0
        /// to 11 never change.
        /// </summary>
        private static void IncrementCounter(byte[] counter)
        { for (int i = 15; i >= 12; i--) { byte value; value = (byte)(counter[i] += 1); if (((value & 0xff) != 0)) return; } }


        /// <summary>
        /// Each entry is shifted into bits 48 to 63 of z1.
        /// </summary>
        private static ulong[] ReductionTable = { 0uL, 0x1c20uL, 0x3840uL, 0x2460uL, 0x7080uL, 0x6ca0uL, 0x48c0uL, 0x54e0uL, 0xe100uL, 0xfd20uL, 0xd940uL, 0xc560uL, 0x9180uL, 0x8da0uL, 0xa9c0uL, 0xb5e0uL };
    }

    internal class CipherAlgorithm : SymmetricAlgorithmBase
    {
        /// <summary>
        /// Keys of 1 to 448 bits, a fixed 64-bit block, 128-bit default key, CBC with no padding.
        /// </summary>
        public CipherAlgorithm()
        { LegalKeySizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(1, 448, 1) }; LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(64, 64, 0) }; BlockSizeValue = 64; FeedbackSizeValue = 64; KeySizeValue = 128; ModeValue = System.Security.Cryptography.CipherMode.CBC; PaddingValue = System.Security.Cryptography.PaddingMode.None; }

        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
        { return new DecryptorTransform(key, iv, ModeValue, PaddingValue); }

        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
        { return new EncryptorTransform(key, iv, ModeValue, PaddingValue); }

        /// <summary>
        /// Requests KeySizeValue / 8 bytes (16 for 128 bits) from SecureRandomSource.p.
        /// </summary>
        public override void GenerateKey()
        { SetKey((SecureRandomSource.p((KeySizeValue / 8)))); }

        public override void GenerateIV()
        { o((SecureRandomSource.p((FeedbackSizeValue / 8)))); }

        public override void SetKey(byte[] key)
        { base.SetKey(key); }
    }

    internal sealed class EncryptorTransform : EncryptorBase
    {
        /// <summary>
        /// Passed with the key to CipherCore.l at construction and reused for every block.
        /// </summary>
        private uint[] subkeys = new uint[0x12]; private uint[] sbox0 = new uint[0x100]; private uint[] sbox1 = new uint[0x100]; private uint[] sbox2 = new uint[0x100]; private uint[] sbox3 = new uint[0x100];
        internal EncryptorTransform(byte[] key, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, 8, 8, mode, padding) { CipherCore.l(key, subkeys, sbox0, sbox1, sbox2, sbox3); bh = bi = true; }
        protected override void ProcessBlock()
        { CipherCore.J(bl, subkeys, sbox0, sbox1, sbox2, sbox3); }
    }

    internal sealed class DecryptorTransform : DecryptorBase
    {
        private uint[] subkeys = new uint[0x12]; private uint[] sbox0 = new uint[0x100]; private uint[] sbox1 = new uint[0x100]; private uint[] sbox2 = new uint[0x100]; private uint[] sbox3 = new uint[0x100];
        internal DecryptorTransform(byte[] key, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, 8, 8, mode, padding) { CipherCore.l(key, subkeys, sbox0, sbox1, sbox2, sbox3); bh = bi = true; }

        /// <summary>
        /// CFB and OFB run the block cipher forward when decrypting, so they share the encryptor's
        /// CipherCore.J.
        /// </summary>
        protected override void ProcessBlockFeedback()
        { if (bn == System.Security.Cryptography.CipherMode.CFB || bn == System.Security.Cryptography.CipherMode.OFB) { CipherCore.J(bl, subkeys, sbox0, sbox1, sbox2, sbox3); } else { CipherCore.U(bl, subkeys, sbox0, sbox1, sbox2, sbox3); } }
    }
}

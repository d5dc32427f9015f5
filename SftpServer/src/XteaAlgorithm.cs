/*
 * Implements the XTEA and XXTEA block ciphers as symmetric algorithm classes with matching
 * encryptor and decryptor transforms. Each algorithm class fixes key and block sizes, defaults to
 * CBC with no padding, and creates transforms. Each transform loads the 16 key bytes into four
 * big-endian words once, then hands each block to a static core routine that rewrites the byte
 * array in place. XTEA always works on 8-byte blocks with a round count and expression variant
 * taken from its algorithm class. XXTEA treats the whole block as a word array whose width is the
 * IV length.
 */
using System;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
namespace SftpServer {
    /// <summary>
    /// Allows only a 128-bit key and a 64-bit block, and passes its round count and variant to
    /// every transform it creates.
    /// </summary>
    internal class XteaAlgorithm : SftpServer.SymmetricAlgorithmBase {
        /// <summary>
        /// The constructor sets this to 64, and XteaCore runs that many loop iterations, each
        /// updating both halves of the block.
        /// </summary>
        private int rounds = 0;
        /// <summary>
        /// Nothing in this class changes this from 0, so its transforms always take the first
        /// expression grouping in XteaCore.
        /// </summary>
        private int variant = 0;
        public XteaAlgorithm()
        {
            this.LegalKeySizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(128, 128, 0) };
            this.LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(64, 64, 0) };
            this.rounds = 64;
            this.BlockSizeValue = 64;
            this.FeedbackSizeValue = 64;
            this.KeySizeValue = 128;
            this.ModeValue = System.Security.Cryptography.CipherMode.CBC;
            this.PaddingValue = System.Security.Cryptography.PaddingMode.None;
        }

        public override void GenerateKey()
        {
            // KeySizeValue is in bits, so the count passed is 128 / 8 = 16.
            this.m(SecureRandomSource.p(this.KeySizeValue / 8));
        }

        public override void GenerateIV()
        {
            // A FeedbackSizeValue of 64 bits gives 8, the width of one XTEA block.
            this.o(SecureRandomSource.p(this.FeedbackSizeValue / 8));
        }

        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
        {
            return new SftpServer.XteaDecryptor(key, iv, this.ModeValue, this.PaddingValue, this.rounds, this.variant);
        }

        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
        {
            return new SftpServer.XteaEncryptor(key, iv, this.ModeValue, this.PaddingValue, this.rounds, this.variant);
        }
    }

    /// <summary>
    /// Uses the rounds and variant it is given, and a decryptor must be given the same values for a
    /// round trip.
    /// </summary>
    internal sealed class XteaEncryptor : SftpServer.EncryptorBase {
        private uint[] key = new uint[4];
        /// <summary>
        /// The constructor always replaces this initial 32 with its argument.
        /// </summary>
        private int rounds = 32;
        private int variant = 0;
        internal XteaEncryptor(byte[] keyBytes, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding, int rounds, int variant) : base(iv, 8, 8, mode, padding)
        {
            SftpServer.XteaCore.LoadKey(keyBytes, this.key);
            this.rounds = rounds;
            this.variant = variant;
            this.bh = true;
            this.bi = true;
        }

        protected override void EncryptBlock()
        {
            SftpServer.XteaCore.Encrypt(this.bl, this.key, this.rounds, this.variant);
        }
    }

    internal sealed class XteaDecryptor : SftpServer.DecryptorBase {
        private uint[] key = new uint[4];
        private int rounds = 32;
        private int variant = 0;
        internal XteaDecryptor(byte[] keyBytes, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding, int rounds, int variant) : base(iv, 8, 8, mode, padding)
        {
            SftpServer.XteaCore.LoadKey(keyBytes, this.key);
            this.rounds = rounds;
            this.variant = variant;
            this.bh = true;
            this.bi = true;
        }

        protected override void DecryptBlock()
        {
            // CFB and OFB only run the block function forward to make keystream, so decryption in
            // those modes still calls Encrypt. Every other mode uses the inverse.
            if (this.bn == System.Security.Cryptography.CipherMode.CFB || this.bn == System.Security.Cryptography.CipherMode.OFB)
            {
                SftpServer.XteaCore.Encrypt(this.bl, this.key, this.rounds, this.variant);
            }
            else
            {
                SftpServer.XteaCore.Decrypt(this.bl, this.key, this.rounds, this.variant);
            }
        }
    }
/// <summary>
/// Holds stateless routines for one 8-byte block, read as two big-endian 32-bit halves.
/// </summary>
internal sealed class XteaCore {
        /// <summary>
        /// Reads big-endian, so bytes 01 02 03 04 at offset a give 0x01020304. Index a + 3 must lie
        /// inside the array.
        /// </summary>
        private static uint ReadUInt32(byte[] b, int a)
        {
            return (256U * (256U * (256U * (uint)b[a] + (uint)b[a + 1]) + (uint)b[a + 2]) + (uint)b[a + 3]);
        }

        /// <summary>
        /// Does the reverse of ReadUInt32, writing the most significant byte at index c.
        /// </summary>
        private static void WriteUInt32(uint a, byte[] b, int c)
        {
            b[c] = (byte)(a >> 24);
            b[c + 1] = (byte)(a >> 16);
            b[c + 2] = (byte)(a >> 8);
            b[c + 3] = (byte)a;
        }

        /// <summary>
        /// Reads bytes 0 to 15 as four words and ignores any bytes beyond them. A shorter array
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal static void LoadKey(byte[] keyBytes, uint[] key)
        {
            for (int i = 0; i < 4; ++i)
            {
                key[i] = XteaCore.ReadUInt32(keyBytes, 4 * i);
            }
        }

        internal static void Encrypt(byte[] block, uint[] key, int rounds, int variant)
        {
            // sum grows by delta once per iteration and wraps modulo 2^32, so after n iterations
            // it equals n * delta mod 2^32.
            uint delta = 2654435769U;
            uint sum = 0U;
            uint v0 = XteaCore.ReadUInt32(block, 0);
            uint v1 = XteaCore.ReadUInt32(block, 4);
            // C# binds + tighter than shifts and shifts tighter than ^, so this branch computes
            // (v1 << 4) ^ ((v1 >> 5) + v1) ^ (sum + key word). The other branch groups the terms
            // differently and gives a different mix.
            if (variant == 0)
            {
                for (int i = 0; i < rounds; ++i)
                {
                    // The v0 step picks its key word from the two low bits of sum before the
                    // increment. The v1 step picks from bits 11 and 12 after it.
                    v0 += v1 << 4 ^ (v1 >> 5) + v1 ^ sum + key[sum & 3U];
                    sum += delta;
                    v1 += v0 << 4 ^ (v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3U];
                }
            }
            else
            {
                // This branch computes (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key word).
                for (int i = 0; i < rounds; ++i)
                {
                    v0 += (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3U];
                    sum += delta;
                    v1 += (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3U];
                }
            }
            XteaCore.WriteUInt32(v0, block, 0);
            XteaCore.WriteUInt32(v1, block, 4);
        }

        /// <summary>
        /// Undoes Encrypt in mirror order: each iteration first reverses the v1 step with the
        /// current sum, then steps sum back, then reverses the v0 step. The rounds and variant must
        /// match those used to encrypt.
        /// </summary>
        internal static void Decrypt(byte[] block, uint[] key, int rounds, int variant)
        {
            uint delta = 2654435769U;
            // The literal is 32 * 2654435769 mod 2^32 (84941944608 - 19 * 4294967296 =
            // 3337565984), the same value the other branch computes. Either way, sum starts where
            // Encrypt's sum ended.
            uint sum = rounds == 32 ? 3337565984U : delta * (uint)rounds;
            uint v0 = XteaCore.ReadUInt32(block, 0);
            uint v1 = XteaCore.ReadUInt32(block, 4);
            if (variant == 0)
            {
                for (int i = 0; i < rounds; ++i)
                {
                    v1 -= v0 << 4 ^ (v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3U];
                    sum -= delta;
                    v0 -= v1 << 4 ^ (v1 >> 5) + v1 ^ sum + key[sum & 3U];
                }
            }
            else
            {
                for (int i = 0; i < rounds; ++i)
                {
                    v1 -= (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3U];
                    sum -= delta;
                    v0 -= (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3U];
                }
            }
            XteaCore.WriteUInt32(v0, block, 0);
            XteaCore.WriteUInt32(v1, block, 4);
        }
    }
    /// <summary>
    /// Allows only a 128-bit key and accepts block sizes from 64 bits upward in steps of one 32-bit
    /// word.
    /// </summary>
    internal class XxteaAlgorithm : SftpServer.SymmetricAlgorithmBase {
        public XxteaAlgorithm()
        {
            this.LegalKeySizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(128, 128, 0) };
            this.LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[] { new System.Security.Cryptography.KeySizes(64, Int32.MaxValue - 32, 32) };
            this.BlockSizeValue = 64;
            this.FeedbackSizeValue = 64;
            this.KeySizeValue = 128;
            this.ModeValue = System.Security.Cryptography.CipherMode.CBC;
            this.PaddingValue = System.Security.Cryptography.PaddingMode.None;
        }

        public override void GenerateKey()
        {
            this.m(SecureRandomSource.p(this.KeySizeValue / 8));
        }

        public override void GenerateIV()
        {
            // This 8-byte IV also sets the XXTEA block width, because both transforms pass
            // iv.Length to their base constructors.
            this.o(SecureRandomSource.p(this.FeedbackSizeValue / 8));
        }

        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
        {
            return new SftpServer.XxteaDecryptor(key, iv, this.ModeValue, this.PaddingValue);
        }

        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
        {
            return new SftpServer.XxteaEncryptor(key, iv, this.ModeValue, this.PaddingValue);
        }
    }

    /// <summary>
    /// Takes its block width from the IV length, so a 16-byte IV makes every block four words.
    /// </summary>
    internal sealed class XxteaEncryptor : SftpServer.EncryptorBase {
        private uint[] key = new uint[4];
        internal XxteaEncryptor(byte[] keyBytes, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, iv.Length, iv.Length, mode, padding)
        {
            SftpServer.XxteaCore.LoadKey(keyBytes, this.key);
            this.bh = true;
            this.bi = true;
        }

        protected override void EncryptBlock()
        {
            SftpServer.XxteaCore.Encrypt(this.bl, this.key);
        }
    }

    internal sealed class XxteaDecryptor : SftpServer.DecryptorBase {
        private uint[] key = new uint[4];
        internal XxteaDecryptor(byte[] keyBytes, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, iv.Length, iv.Length, mode, padding)
        {
            SftpServer.XxteaCore.LoadKey(keyBytes, this.key);
            this.bh = true;
            this.bi = true;
        }

        /// <summary>
        /// Splits on mode the same way XteaDecryptor does, calling Encrypt for CFB and OFB.
        /// </summary>
        protected override void DecryptBlock()
        {
            if (this.bn == System.Security.Cryptography.CipherMode.CFB || this.bn == System.Security.Cryptography.CipherMode.OFB)
            {
                SftpServer.XxteaCore.Encrypt(this.bl, this.key);
            }
            else
            {
                SftpServer.XxteaCore.Decrypt(this.bl, this.key);
            }
        }
    }
    /// <summary>
    /// Processes the whole block as one array of big-endian words, mixing each word with both of
    /// its neighbours on every round.
    /// </summary>
    internal sealed class XxteaCore {
        private static uint ReadUInt32(byte[] b, int a)
        {
            return (256U * (256U * (256U * (uint)b[a] + (uint)b[a + 1]) + (uint)b[a + 2]) + (uint)b[a + 3]);
        }

        private static void WriteUInt32(uint a, byte[] b, int c)
        {
            b[c] = (byte)(a >> 24);
            b[c + 1] = (byte)(a >> 16);
            b[c + 2] = (byte)(a >> 8);
            b[c + 3] = (byte)a;
        }

        internal static void LoadKey(byte[] keyBytes, uint[] key)
        {
            for (int i = 0; i < 4; ++i)
            {
                key[i] = XxteaCore.ReadUInt32(keyBytes, 4 * i);
            }
        }

        internal static void Encrypt(byte[] block, uint[] key)
        {
            // Only whole words are processed, so in a 10-byte block the last two bytes keep their
            // value. An empty block gives count 0, and the division below throws
            // DivideByZeroException.
            int count = block.Length >> 2;
            // Fewer words get more rounds: 2 words give 52 / 2 + 6 = 32 rounds, 4 words give 13 +
            // 6 = 19, and 53 or more words give 6.
            int rounds = 52 / count + 6;
            uint delta = 2654435769U;
            uint sum = 0U;
            uint[] values = new uint[count];
            for (int index = 0; index < values.Length; ++index)
            {
                values[index] = XxteaCore.ReadUInt32(block, 4 * index);
            }
            uint y;
            // z starts as the last word, so the first word's left neighbour wraps around the
            // array.
            uint z = values[count - 1];
            do
            {
                sum += delta;
                // Bits 2 and 3 of sum are XORed with the word position to choose the key word, so
                // the key index changes per word and per round.
                uint e = sum >> 2 & 3U;
                int p;
                for (p = 0; p < count - 1; ++p)
                {
                    y = values[p + 1];
                    values[p] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[p & 3 ^ e] ^ z);
                    z = values[p];
                }
                y = values[0];
                // After the loop, p equals count - 1, so the last word uses key[((count - 1) & 3)
                // ^ e]. Its right neighbour y is the first word, already updated this round.
                values[count - 1] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[p & 3 ^ e] ^ z);
                z = values[count - 1];
            }
            while (--rounds > 0);
            for (int index = 0; index < count; ++index)
            {
                XxteaCore.WriteUInt32(values[index], block, 4 * index);
            }
        }

        internal static void Decrypt(byte[] block, uint[] key)
        {
            int count = block.Length >> 2;
            int rounds = 52 / count + 6;
            uint delta = 2654435769U;
            // Starts at rounds * delta, the value Encrypt's sum reaches. Because delta is odd and
            // rounds is at most 58, sum hits 0 only after exactly rounds decrements, which ends
            // the loop.
            uint sum = delta * (uint)rounds;
            uint[] values = new uint[count];
            for (int index = 0; index < values.Length; ++index)
            {
                values[index] = XxteaCore.ReadUInt32(block, 4 * index);
            }
            uint z;
            // y starts as the first word, which is the last word's right neighbour.
            uint y = values[0];
            do
            {
                uint e = sum >> 2 & 3U;
                int p;
                // Walks from the last word down, undoing word p with the same neighbours Encrypt
                // used. z is word p - 1, not yet undone. y is word p + 1, already undone, except
                // for the last word, where it is word 0 as it stands.
                for (p = count - 1; p > 0; --p)
                {
                    z = values[p - 1];
                    values[p] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[p & 3 ^ e] ^ z);
                    y = values[p];
                }
                z = values[count - 1];
                // p is 0 here, so the first word uses key[e].
                values[0] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[p & 3 ^ e] ^ z);
                y = values[0];
                sum -= delta;
            }
            while (sum != 0U);
            for (int index = 0; index < count; ++index)
            {
                XxteaCore.WriteUInt32(values[index], block, 4 * index);
            }
        }
    }
}

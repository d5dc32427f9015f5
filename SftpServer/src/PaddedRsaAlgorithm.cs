/*
 * Implements RSA on BigNumber key fields: PKCS#1 v1.5 and OAEP encryption and decryption, PKCS#1
 * v1.5 signing, and PKCS#1 v1.5 and PSS signature verification. Every padding method builds or
 * parses a block whose length is the modulus rounded up to whole bytes, then passes it through
 * PublicKeyOperation or PrivateKeyOperation. All key material lives in the instance fields, which
 * ImportParameters sets and which ExportParameters fills through GenerateKeyPair when no modulus
 * exists yet. Every other operation throws CryptographicException while the modulus is still null,
 * so one of those two calls must come first.
 */
using System;
using System.Security.Cryptography;

namespace SftpServer {
internal sealed class PaddedRsaAlgorithm : RSA {
    /// <summary>
    /// Picks the prefix by the runtime type of the hash object, testing the types in a fixed order.
    /// Any type not listed ends in a CryptographicException rather than a default.
    /// </summary>
    private static byte[] GetDigestInfoPrefix(HashAlgorithm hash) {
        if ((hash) is Md5HashAlgorithm) {
            return md5Prefix;
        }        if ((hash) is Md2HashAlgorithm) {
            return md2Prefix;
        }        if ((hash) is Sha1HashAlgorithm) {
            return sha1Prefix;
        }        if ((hash) is Sha224HashAlgorithm) {
            return sha224Prefix;
        }        if ((hash) is Sha256HashAlgorithm) {
            return sha256Prefix;
        }        if ((hash) is Sha384HashAlgorithm) {
            return sha384Prefix;
        }        if ((hash) is Sha512HashAlgorithm) {
            return sha512Prefix;
        }        if ((hash) is Md5Sha1HashAlgorithm) {
            return md5Sha1Prefix;
        }        if ((hash) is Ripemd160HashAlgorithm) {
            return ripemd160Prefix;
        }        throw new CryptographicException("Unsupported hash.");
    }

    /// <summary>
    /// Matches names case-insensitively by upper-casing first, so "sha256" and "SHA256" both match.
    /// A null name selects the SHA1 prefix, and RIPEMD160 is accepted with or without the hyphen.
    /// </summary>
    private static byte[] GetDigestInfoPrefix(string hashName) {
        if (hashName != null) {
            hashName = hashName.ToUpper();
        }        if (hashName == null || hashName.Equals("SHA1")) {
            return sha1Prefix;
        }        if (((hashName.Equals("MD5")))) {
            return md5Prefix;
        }        if (((hashName.Equals("MD2")))) {
            return md2Prefix;
        }        if (((hashName.Equals("SHA256")))) {
            return sha256Prefix;
        }        if (((hashName.Equals("SHA384")))) {
            return sha384Prefix;
        }        if (((hashName.Equals("SHA512")))) {
            return sha512Prefix;
        }        if (((hashName.Equals("SHA224")))) {
            return sha224Prefix;
        }        if (((hashName.Equals("RIPEMD160")) || (hashName.Equals("RIPEMD-160")))) {
            return ripemd160Prefix;
        }        if (((hashName.Equals("MD5SHA1")))) {
            return md5Sha1Prefix;
        }        throw new CryptographicException("Unsupported hash.");
    }

    /// <summary>
    /// Accepts either a hash name string, which is handed to CryptoHelper.r, or a ready
    /// HashAlgorithm instance. A null argument and an object of any other type both throw.
    /// </summary>
    private static HashAlgorithm ResolveHashAlgorithm(object hashAlgorithm) {
        HashAlgorithm hash;
        if (hashAlgorithm == null) {
            throw new ArgumentNullException("halg");
        }        if ((hashAlgorithm) is string) {
            hash = CryptoHelper.r((string)hashAlgorithm);
        } else        if ((hashAlgorithm) is HashAlgorithm) {
            hash = (HashAlgorithm)hashAlgorithm;
        } else {
            throw new ArgumentException("RSA requires a hash.");
        }        return hash;
    }

    /// <summary>
    /// The key components, all null until ImportParameters or GenerateKeyPair runs. Which of them
    /// are non-null decides the path PrivateKeyOperation takes.
    /// </summary>
    BigNumber modulus = null;
    BigNumber publicExponent = null;
    BigNumber privateExponent = null;
    BigNumber primeP = null;
    BigNumber primeQ = null;
    BigNumber inverseQ = null;
    BigNumber exponentP = null;
    BigNumber exponentQ = null;
    /// <summary>
    /// When true, ImportParameters checks the modulus against LegalKeySizesValue. The parameterless
    /// constructor leaves it false.
    /// </summary>
    bool checkKeySize = false;


    public PaddedRsaAlgorithm() : this(false) {
    }


    /// <summary>
    /// Label hashes for an empty or null OAEP label, one per hash length. OaepEncrypt and
    /// OaepDecrypt choose among them by hashLength.
    /// </summary>
    private static byte[] emptySha1Hash = new byte[] { 218, 57, 163, 238, 94, 107, 75, 13, 50, 85, 191, 239, 149, 96, 24, 144, 175, 216, 7, 9 };
    private static byte[] emptySha224Hash = new byte[] { 209, 74, 2, 140, 42, 58, 43, 201, 71, 97, 2, 187, 40, 130, 52, 196, 21, 162, 176, 31, 130, 142, 166, 42, 197, 179, 228, 47 };
    private static byte[] emptySha256Hash = new byte[] { 227, 176, 196, 66, 152, 252, 28, 20, 154, 251, 244, 200, 153, 111, 185, 36, 39, 174, 65, 228, 100, 155, 147, 76, 164, 149, 153, 27, 120, 82, 184, 85 };
    private static byte[] emptySha384Hash = new byte[] { 56, 176, 96, 167, 81, 172, 150, 56, 76, 217, 50, 126, 177, 177, 227, 106, 33, 253, 183, 17, 20, 190, 7, 67, 76, 12, 199, 191, 99, 246, 225, 218, 39, 78, 222, 191, 231, 111, 101, 251, 213, 26, 210, 241, 72, 152, 185, 91 };
    private static byte[] emptySha512Hash = new byte[] { 207, 131, 225, 53, 126, 239, 184, 189, 241, 84, 40, 80, 214, 109, 128, 7, 214, 32, 228, 5, 11, 87, 21, 220, 131, 244, 169, 33, 211, 108, 233, 206, 71, 208, 209, 60, 93, 133, 242, 176, 255, 131, 24, 210, 135, 126, 236, 47, 99, 185, 49, 189, 71, 65, 122, 129, 165, 56, 50, 122, 249, 39, 218, 62 };
    /// <summary>
    /// Each prefix is copied in front of the hash in a PKCS#1 v1.5 signature block. SignHashPkcs1
    /// and VerifyPkcs1 treat the final byte of a prefix as the required hash length.
    /// </summary>
    private static byte[] md2Prefix = new byte[] { 48, 32, 48, 12, 6, 8, 42, 134, 72, 134, 247, 13, 2, 2, 5, 0, 4, 16 };
    private static byte[] md5Prefix = new byte[] { 48, 32, 48, 12, 6, 8, 42, 134, 72, 134, 247, 13, 2, 5, 5, 0, 4, 16 };
    private static byte[] sha1Prefix = new byte[] { 48, 33, 48, 9, 6, 5, 43, 14, 3, 2, 26, 5, 0, 4, 20 };
    private static byte[] sha256Prefix = new byte[] { 48, 49, 48, 13, 6, 9, 96, 134, 72, 1, 101, 3, 4, 2, 1, 5, 0, 4, 32 };
    private static byte[] sha384Prefix = new byte[] { 48, 65, 48, 13, 6, 9, 96, 134, 72, 1, 101, 3, 4, 2, 2, 5, 0, 4, 48 };
    private static byte[] sha512Prefix = new byte[] { 48, 81, 48, 13, 6, 9, 96, 134, 72, 1, 101, 3, 4, 2, 3, 5, 0, 4, 64 };
    private static byte[] sha224Prefix = new byte[] { 48, 45, 48, 13, 6, 9, 96, 134, 72, 1, 101, 3, 4, 2, 4, 5, 0, 4, 28 };
    private static byte[] ripemd160Prefix = new byte[] { 48, 33, 48, 9, 6, 5, 43, 36, 3, 2, 1, 5, 0, 4, 20 };
    /// <summary>
    /// The one-byte prefix is never written into the block. Both signing and verifying compare
    /// against this exact array instance to switch to the layout that holds only the hash.
    /// </summary>
    private static byte[] md5Sha1Prefix = new byte[] { 36 };


    /// <summary>
    /// Legal sizes run from 384 to 4096 in steps of 8, and the default of 1024 sizes the keys
    /// GenerateKeyPair creates if nothing is imported.
    /// </summary>
    public PaddedRsaAlgorithm(bool checkKeySize) {
        this.checkKeySize = checkKeySize;
        LegalKeySizesValue = new KeySizes[] { new KeySizes(384, 4096, 8) };
        KeySizeValue = 1024;
    }


    /// <summary>
    /// Reads data as a positive number and uses the modulus and public exponent. Outputs shorter
    /// than KeySizeValue/8 bytes are placed at offset padded.Length - result.Length in a buffer of
    /// that size, leaving leading zeros. For example, a 126-byte result with KeySizeValue 1024
    /// becomes 128 bytes.
    /// </summary>
    private byte[] PublicKeyOperation(byte[] data) {
        BigNumber input;
        byte[] result, padded;
        // Both the modulus and the public exponent are required here. A key imported with only D
        // therefore cannot encrypt or verify.
        if (modulus == null || publicExponent == null) {
            throw new CryptographicException("RSA parameters not set (public key data missing).");
        }
        input = new BigNumber(1, data);
        result = CryptoHelper.L(input.D(publicExponent, modulus));
        if (result.Length < KeySizeValue / 8) {
            padded = new byte[KeySizeValue / 8];
            HashtableHelper.x(result, 0, padded, padded.Length - result.Length, result.Length);
            result = padded;
        }
        return result;
    }


    /// <summary>
    /// Unlike PublicKeyOperation, the output is not left-padded. Callers such as Pkcs1Decrypt rely
    /// on the length it returns, and SignHashPkcs1 pads it afterwards.
    /// </summary>
    private byte[] PrivateKeyOperation(byte[] data) {
        BigNumber input;
        byte[] result;
        BigNumber residueP, residueQ, difference, coefficient, product, combined;
        byte[] trimmed;
        // Throws only when neither complete set is present: modulus with privateExponent, or
        // primeP, primeQ and inverseQ.
        if ((privateExponent == null || modulus == null) && (primeP == null || primeQ == null || inverseQ == null)) {
            throw new CryptographicException("RSA parameters not set (private key data missing).");
        }
        input = new BigNumber(1, data);
        result = null;
        // The path that uses primeP, primeQ, exponentP, exponentQ and inverseQ is preferred
        // whenever all five are present. Otherwise the code falls back to privateExponent and the
        // modulus.
        if (exponentP != null && exponentQ != null && primeP != null && primeQ != null && inverseQ != null) {
            residueP = input.D(exponentP, primeP);
            residueQ = input.D(exponentQ, primeQ);
            difference = residueP.H(residueQ);
            coefficient = difference.x(inverseQ).a(primeP);
            product = primeQ.x(coefficient);
            combined = residueQ.L(product);
            result = combined.D();
        } else         if (privateExponent != null && modulus != null) {
            result = input.D(privateExponent, modulus).D();
        } else {
            throw new CryptographicException("RSA parameters not set (private key data missing).");
        }
        // Drops one leading zero byte, if present. This is why Pkcs1Decrypt expects a block one
        // byte shorter than the key.
        if (((result[0] == 0))) {
            trimmed = new byte[result.Length - 1];
            Array.Copy((Array)result, 1, (Array)trimmed, 0, trimmed.Length);
            result = trimmed;
        }
        return result;
    }


    /// <summary>
    /// Reverses OaepEncrypt. It unmasks the seed with a mask derived from the masked db, then
    /// unmasks db with a mask derived from the seed. Any failure in the checks ends in the same
    /// exception.
    /// </summary>
    internal byte[] OaepDecrypt(byte[] data, byte[] label, object hashAlgorithm, string mgfHashName) {
        int hashLength;
        HashAlgorithm hash;
        int keyLength;
        byte[] decrypted, encoded;
        Mgf1Generator mgf;
        byte[] db, seedMask, seed;
        int index;
        byte[] dbMask;
        int check;
        byte[] labelHash, message;
        if (data == null) {
            throw new ArgumentNullException("rgb");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        // Without a hash argument, 20 bytes is assumed, and the SHA1 label hash is used further
        // down.
        hashLength = 20;
        hash = null;
        if (hashAlgorithm != null) {
            hash = ResolveHashAlgorithm(hashAlgorithm);
            hashLength = CryptoHelper.u(hash) / 8;
        }
        // Adding 7 and dividing by 8 rounds up to whole bytes; for example, 1020 gives 128.
        keyLength = (modulus.c() + 7) / 8;
        // The encoded block needs room for the zero byte, the seed, the label hash and the 0x01
        // marker. With hashLength 20, the key must be at least 42 bytes.
        if (keyLength < (2 * hashLength + 2)) {
            throw new CryptographicException("RSA key too short.");
        }
        decrypted = PrivateKeyOperation(data);
        if (((decrypted.Length > keyLength))) {
            throw new CryptographicException("Invalid cipher text length.");
        }
        encoded = new byte[keyLength];
        // Right-aligns the decrypted value in a keyLength buffer, so that encoded[0] is the
        // leading byte the check below inspects.
        Array.Copy((Array)decrypted, 0, (Array)encoded, keyLength - decrypted.Length, decrypted.Length);
        mgf = new Mgf1Generator();
        if (((!StringHelper.Hi(mgfHashName)))) {
            try {
                mgf.t(mgfHashName);
            } catch (Exception) {
            }
        }
        // db covers everything after the zero byte and the seed. For keyLength 128 and hashLength
        // 20, db is bytes 21..127, which is 107 bytes.
        db = new byte[keyLength - hashLength - 1];
        Array.Copy((Array)encoded, hashLength + 1, (Array)db, 0, keyLength - hashLength - 1);
        seedMask = mgf.m(db, hashLength);
        seed = new byte[hashLength];
        for (index = 0; ((index < hashLength)); index++) {
            seed[index] = (byte)(encoded[index + 1] ^ seedMask[index]);
        }
        dbMask = mgf.m(seed, db.Length);
        for (index = 0; ((index < db.Length)); index++) {
            db[index] ^= dbMask[index];
        }
        // check collects the bits of every mismatch by OR-ing: a non-zero first byte, any label
        // hash difference, and a marker that is not 1. It is tested once at the end.
        check = encoded[0];
        labelHash = null;
        if (label == null || ((label.Length <= 0))) {
            if (((hashLength == 20))) {
                labelHash = emptySha1Hash;
            } else             if (((hashLength == 28))) {
                labelHash = emptySha224Hash;
            } else             if (((hashLength == 32))) {
                labelHash = emptySha256Hash;
            } else             if (((hashLength == 48))) {
                labelHash = emptySha384Hash;
            } else             if (((hashLength == 64))) {
                labelHash = emptySha512Hash;
            } else {
                labelHash = emptySha1Hash;
            }
        } else         if (hash != null) {
            labelHash = hash.ComputeHash(label);
        } else {
            labelHash = SHA1.Create().ComputeHash(label);
        }
        for (index = 0; ((index < hashLength)); index++) {
            check |= (db[index] ^ labelHash[index]);
        }
        // Skips the zero padding after the label hash. The loop stops at db.Length - 1 at most, so
        // the db[index] access below stays in range.
        for (index = hashLength; ((index < ((keyLength - hashLength - 2)))); index++) {
            if (((db[index] != 0))) {
                break;
            }
        }
        check |= (db[index] ^ 1);
        if (((check != 0))) {
            throw new CryptographicException("Invalid cipher text length.");
        }
        // Steps past the 0x01 marker, so the message is the remainder of db. If the marker is the
        // last byte of db, the message is empty.
        index++;
        message = new byte[db.Length - index];
        Array.Copy((Array)db, index, (Array)message, 0, db.Length - index);
        return message;
    }


    /// <summary>
    /// Parses a type-2 PKCS#1 v1.5 block. Because PrivateKeyOperation strips the leading zero, the
    /// block must be exactly keyLength - 1 bytes and start with 2.
    /// </summary>
    internal byte[] Pkcs1Decrypt(byte[] data) {
        int keyLength;
        byte[] decrypted;
        string message;
        int index;
        byte[] result;
        if (data == null) {
            throw new ArgumentNullException("rgb");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        keyLength = (modulus.c() + 7) / 8;
        if (keyLength < 11) {
            throw new CryptographicException("RSA key too short to decrypt message.");
        }
        decrypted = PrivateKeyOperation(data);
        if (((decrypted.Length > keyLength))) {
            throw new CryptographicException("Invalid cipher text length.");
        }
        message = "Invalid cipher text. The data may not have been encrypted with the public key corresponding to the specified private key data.";
        // separator records only the first zero byte after index 0. Zeros that come later belong
        // to the message.
        int separator = 0;
        for (index = 1; ((index < decrypted.Length)); index++) {
            if (((decrypted[index] == 0)) && separator == 0) {
                separator = index;
            }
        }
        // Requiring separator to be at least 9 means that bytes 1..8 of the padding are non-zero.
        // For example, with keyLength 128 and separator at 100, the result is 127 - 100 - 1 = 26
        // bytes.
        if (decrypted.Length != keyLength - 1 || decrypted[0] != 2 || separator < 9) {
            throw new CryptographicException(message);
        }
        result = new byte[decrypted.Length - separator - 1];
        Array.Copy((Array)decrypted, separator + 1, (Array)result, 0, result.Length);
        return result;
    }


    public byte[] DecryptPadded(byte[] data, bool useOaep) {
        return this.DecryptPaddedWithOptions(data, useOaep, null, null, null);
    }


    public byte[] DecryptPaddedWithOptions(byte[] data, bool useOaep, byte[] label, object hashAlgorithm, string mgfHashName) {
        if (useOaep) {
            return this.OaepDecrypt(data, label, hashAlgorithm, mgfHashName);
        } else {
            return Pkcs1Decrypt(data);
        }
    }


    /// <summary>
    /// The base-class raw decrypt entry point goes through PKCS#1 v1.5 unpadding, not through a raw
    /// private-key operation.
    /// </summary>
    public override byte[] DecryptValue(byte[] rgb) {
        return Pkcs1Decrypt(rgb);
    }


    /// <summary>
    /// Builds db as labelHash, then padding, then 0x01, then data. It masks db with MGF output from
    /// a random seed, masks the seed with MGF output from db, and encrypts 0 | seed | db. Unlike
    /// OaepDecrypt, an unusable MGF hash name is reported as an exception.
    /// </summary>
    internal byte[] OaepEncrypt(byte[] data, byte[] padding, RandomNumberGenerator random, byte[] label, object hashAlgorithm, string mgfHashName) {
        int hashLength;
        HashAlgorithm hash;
        int keyLength;
        byte[] db, labelHash;
        int offset, paddingLength;
        Mgf1Generator mgf;
        byte[] seed, dbMask;
        int index;
        byte[] seedMask, encoded;
        if (data == null) {
            throw new ArgumentNullException("rgb");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        hashLength = 20;
        hash = null;
        if (hashAlgorithm != null) {
            hash = ResolveHashAlgorithm(hashAlgorithm);
            hashLength = CryptoHelper.u(hash) / 8;
        }
        keyLength = (modulus.c() + 7) / 8;
        // For keyLength 128 and hashLength 20, messages of at most 84 bytes fit.
        if (((data.Length > keyLength - 2 * hashLength - 2))) {
            throw new CryptographicException("Message too long.");
        }
        db = new byte[keyLength - hashLength - 1];
        labelHash = null;
        if (label == null || ((label.Length <= 0))) {
            if (((hashLength == 20))) {
                labelHash = emptySha1Hash;
            } else             if (((hashLength == 28))) {
                labelHash = emptySha224Hash;
            } else             if (((hashLength == 32))) {
                labelHash = emptySha256Hash;
            } else             if (((hashLength == 48))) {
                labelHash = emptySha384Hash;
            } else             if (((hashLength == 64))) {
                labelHash = emptySha512Hash;
            } else {
                labelHash = emptySha1Hash;
            }
        } else         if (hash != null) {
            labelHash = hash.ComputeHash(label);
        } else {
            labelHash = SHA1.Create().ComputeHash(label);
        }
        offset = 0;
        Array.Copy((Array)labelHash, 0, (Array)db, offset, labelHash.Length);
        offset += hashLength;
        // Works out the gap between the label hash and the marker. For example, keyLength 128,
        // hashLength 20 and 10 bytes of data give 128 - 10 - 42 - 2 = 74, and 20 + 74 + 1 + 10 +
        // 20 + 1 = 126... the parts of db are 20 + 74 + 1 + 10 = 105 bytes? db is 128 - 20 - 1 =
        // 107 bytes, so the gap leaves room for the label hash, 0x01 and data with the rest zero.
        paddingLength = keyLength - data.Length - 2 * hashLength - 2;
        // Caller-supplied padding is copied only up to the gap length, and bytes it does not cover
        // stay zero. The public wrappers pass null, so the gap is all zeros.
        if (0 < paddingLength && padding != null) {
            if (padding.Length <= paddingLength) {
                Array.Copy((Array)padding, 0, (Array)db, offset, padding.Length);
            } else {
                Array.Copy((Array)padding, 0, (Array)db, offset, paddingLength);
            }
        }
        offset += paddingLength;
        db[offset++] = 1;
        Array.Copy((Array)data, 0, (Array)db, offset, data.Length);
        mgf = new Mgf1Generator();
        if (((!StringHelper.Hi(mgfHashName)))) {
            try {
                mgf.t(mgfHashName);
            } catch (Exception ex) {
                throw new CryptographicException("Unsupported MGF hash algorithm: " + mgfHashName + ".", ex);
            }
        }
        seed = CryptoHelper.h(random, hashLength);
        dbMask = mgf.m(seed, db.Length);
        for (index = 0; ((index < db.Length)); index++) {
            db[index] ^= dbMask[index];
        }
        seedMask = mgf.m(db, hashLength);
        for (index = 0; ((index < hashLength)); index++) {
            seed[index] ^= seedMask[index];
        }
        // encoded[0] stays zero, followed by the seed at 1..hashLength and db after it, filling
        // exactly keyLength bytes.
        encoded = new byte[keyLength];
        Array.Copy((Array)seed, 0, (Array)encoded, 1, hashLength);
        Array.Copy((Array)db, 0, (Array)encoded, hashLength + 1, db.Length);
        return this.PublicKeyOperation(encoded);
    }


    /// <summary>
    /// Builds the type-2 block 0, 2, random non-zero bytes, 0, data, and encrypts it with the
    /// public key.
    /// </summary>
    internal byte[] Pkcs1Encrypt(byte[] data, RandomNumberGenerator random) {
        int keyLength;
        byte[] block;
        int index;
        if (data == null) {
            throw new ArgumentNullException("rgb");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        keyLength = (modulus.c() + 7) / 8;
        // The 11-byte reserve keeps at least 8 padding bytes. For keyLength 128, 117 bytes of data
        // leave exactly 8.
        if (((data.Length > keyLength - 11))) {
            throw new CryptographicException("Message too long.");
        }
        block = new byte[keyLength];
        block[1] = 2;
        // Fills the padding region from index 2 with the count keyLength - data.Length - 3. For
        // keyLength 128 and 10 bytes of data, that is indices 2..116.
        CryptoHelper.w(block, 2, keyLength - data.Length - 3);
        // Turns any zero in the padding into 1, so the first zero after the type byte is the
        // separator at keyLength - data.Length - 1 (index 117 in the example). Pkcs1Decrypt looks
        // for exactly that zero.
        for (index = 2; ((index < keyLength - data.Length - 1)); index++) {
            if (((block[index] == 0))) {
                block[index] = 1;
            }
        }
        Array.Copy((Array)data, 0, (Array)block, keyLength - data.Length, data.Length);
        return this.PublicKeyOperation(block);
    }


    public byte[] EncryptPadded(byte[] data, bool useOaep) {
        return this.EncryptPaddedWithOptions(data, useOaep, null, null, null);
    }


    public byte[] EncryptPaddedWithOptions(byte[] data, bool useOaep, byte[] label, object hashAlgorithm, string mgfHashName) {
        if (useOaep) {
            // Each call creates a new RNGCryptoServiceProvider and passes null padding, so the
            // OAEP gap is zero-filled.
            return this.OaepEncrypt(data, null, new RNGCryptoServiceProvider(), label, hashAlgorithm, mgfHashName);
        } else {
            return Pkcs1Encrypt(data, new RNGCryptoServiceProvider());
        }
    }


    public override byte[] EncryptValue(byte[] rgb) {
        return Pkcs1Encrypt(rgb, new RNGCryptoServiceProvider());
    }


    /// <summary>
    /// If no key exists yet, one is generated here and kept in the fields. Exporting can therefore
    /// change the instance's state.
    /// </summary>
    public override RSAParameters ExportParameters(bool includePrivateParameters) {
        RSAParameters parameters;
        if (modulus == null) {
            this.GenerateKeyPair();
        }
        parameters = new RSAParameters();
        parameters.Modulus = modulus.D();
        parameters.Exponent = CryptoHelper.L(publicExponent);
        if (includePrivateParameters) {
            parameters.P = CryptoHelper.L(primeP);
            parameters.Q = CryptoHelper.L(primeQ);
            parameters.DP = CryptoHelper.L(exponentP);
            parameters.DQ = CryptoHelper.L(exponentQ);
            parameters.InverseQ = CryptoHelper.L(inverseQ);
            parameters.D = CryptoHelper.L(privateExponent);
        }        return parameters;
    }


    /// <summary>
    /// Every value is validated before any field changes, so a failed import leaves the previous
    /// key in place.
    /// </summary>
    public override void ImportParameters(RSAParameters parameters) {
        BigNumber newModulus = null, newExponent = null, newPrivateExponent = null;
        if (parameters.Modulus == null) {
            throw new CryptographicException("Missing RSA parameter: Modulus.");
        }        newModulus = new BigNumber(1, parameters.Modulus);
        if (((newModulus.Equals(BigNumber.fa)))) {
            throw new CryptographicException("Invalid RSA parameter: Modulus cannot be zero.");
        }        if (parameters.Exponent == null && parameters.D == null) {
            throw new CryptographicException("Missing RSA parameters: Public or Private exponent must be present.");
        }        if (parameters.Exponent != null) {
            newExponent = new BigNumber(1, parameters.Exponent);
            if (((newExponent.Equals(BigNumber.fa)))) {
                throw new CryptographicException("Invalid RSA parameter: Exponent cannot be zero.");
            }        }        if (parameters.D != null) {
            newPrivateExponent = new BigNumber(1, parameters.D);
            if (((newPrivateExponent.Equals(BigNumber.fa)))) {
                throw new CryptographicException("Invalid RSA paramete: D cannot be zero.");
            }        }        if (checkKeySize && !CryptoHelper.L(LegalKeySizesValue, newModulus.c())) {
            CryptoHelper.V(LegalKeySizesValue);
        }        KeySizeValue = newModulus.c();
        modulus = newModulus;
        publicExponent = newExponent;
        privateExponent = newPrivateExponent;
        // Clears all the prime-based components first, so none from an earlier key survive an
        // import that omits them.
        primeP = primeQ = exponentP = exponentQ = inverseQ = null;
        if (parameters.P != null && ((parameters.P.Length > 0))) {
            primeP = new BigNumber(1, parameters.P);
        }        if (parameters.Q != null && ((parameters.Q.Length > 0))) {
            primeQ = new BigNumber(1, parameters.Q);
        }        if (parameters.DP != null && ((parameters.DP.Length > 0))) {
            // When DP is missing but D and P are present, exponentP is derived from
            // privateExponent and primeP. The DQ and InverseQ branches below derive their values
            // the same way from the components that are available.
            exponentP = new BigNumber(1, parameters.DP);
        } else         if (privateExponent != null && primeP != null) {
            exponentP = privateExponent.a(primeP.H(BigNumber.fb));
        }        if (parameters.DQ != null && ((parameters.DQ.Length > 0))) {
            exponentQ = new BigNumber(1, parameters.DQ);
        } else         if (privateExponent != null && primeQ != null) {
            exponentQ = privateExponent.a(primeQ.H(BigNumber.fb));
        }        if (parameters.InverseQ != null && ((parameters.InverseQ.Length > 0))) {
            inverseQ = new BigNumber(1, parameters.InverseQ);
        } else         if (primeP != null && primeQ != null) {
            inverseQ = primeQ.C(primeP);
        }    }


    /// <summary>
    /// Builds the type-1 block 0, 1, 0xFF bytes, 0, prefix, hash and applies the private key,
    /// left-padding the result to keyLength.
    /// </summary>
    private byte[] SignHashPkcs1(byte[] hash, byte[] prefix) {
        int keyLength;
        byte[] block;
        int prefixOffset, index, paddingLength, position;
        byte[] signature;
        if (hash == null) {
            throw new ArgumentNullException("rgbHash");
        }
        // The last prefix byte sets the hash length the signature expects, so a digest of the
        // wrong size is rejected before any key work.
        if (hash.Length != prefix[prefix.Length - 1]) {
            throw new CryptographicException("Hash size invalid.");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        keyLength = (modulus.c() + 7) / 8;
        if (((keyLength < (prefix.Length + hash.Length + 11)))) {
            throw new CryptographicException("RSA key too short to sign message.");
        }
        block = new byte[keyLength];
        block[1] = 1;
        if (prefix != md5Sha1Prefix) {
            // For keyLength 128, a 15-byte prefix and a 20-byte hash, prefixOffset is 93. Bytes
            // 2..91 become 0xFF, byte 92 stays zero, the prefix fills 93..107 and the hash fills
            // 108..127.
            prefixOffset = keyLength - prefix.Length - hash.Length;
            for (index = 2; ((index < prefixOffset - 1)); index++) {
                block[index] = 255;
            }
            Array.Copy((Array)prefix, 0, (Array)block, prefixOffset, prefix.Length);
            Array.Copy((Array)hash, 0, (Array)block, prefixOffset + prefix.Length, hash.Length);
        } else {
            // With no prefix written, 0xFF runs from index 2 to keyLength - hash.Length - 2. A
            // zero follows, and the hash occupies the last hash.Length bytes.
            paddingLength = keyLength - hash.Length - 3;
            for (position = 2; ((position < paddingLength + 2)); position++) {
                block[position] = 255;
            }
            Array.Copy((Array)hash, 0, (Array)block, paddingLength + 3, hash.Length);
        }
        signature = PrivateKeyOperation(block);
        return PadLeft(signature, keyLength);
    }


    /// <summary>
    /// Returns the input array itself when it is already at least the requested length. Otherwise
    /// it returns a new, zero-led copy.
    /// </summary>
    private byte[] PadLeft(byte[] data, int length) {
        if (((data.Length < length))) {
            byte[] padded = new byte[length];
            Array.Copy((Array)data, 0, (Array)padded, length - data.Length, data.Length);
            data = padded;
        }        return data;
    }


    /// <summary>
    /// Hashes the data with the resolved algorithm, and that same algorithm's type picks the
    /// prefix.
    /// </summary>
    public byte[] SignMessage(byte[] data, object hashAlgorithm) {
        HashAlgorithm hash = ResolveHashAlgorithm(hashAlgorithm);
        return SignHashPkcs1(hash.ComputeHash(data), GetDigestInfoPrefix(hash));
    }


    /// <summary>
    /// The caller supplies an already computed digest, and its name selects the prefix. A null name
    /// means the SHA1 prefix.
    /// </summary>
    public byte[] SignDigest(byte[] hash, string hashName) {
        return SignHashPkcs1(hash, GetDigestInfoPrefix(hashName));
    }


    /// <summary>
    /// Checks the arguments, requires a signature of exactly keyLength bytes, applies the public
    /// key, and left-pads the result before decoding. An empty MGF hash name throws
    /// ArgumentNullException.
    /// </summary>
    private bool VerifyPss(byte[] hash, object hashAlgorithm, string mgfHashName, byte[] signature, int saltLength) {
        int keyLength;
        byte[] decoded;
        if (hash == null) {
            throw new ArgumentNullException("rgbHash");
        }
        if (signature == null) {
            throw new ArgumentNullException("rgbSignature");
        }
        if (mgfHashName == null || ((mgfHashName.Length == 0))) {
            throw new ArgumentNullException("mgf1HashAlg");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        keyLength = (modulus.c() + 7) / 8;
        if (signature.Length != keyLength) {
            throw new CryptographicException("Invalid signature.");
        }
        decoded = this.PublicKeyOperation(signature);
        return VerifyPssEncoding(hash, PadLeft(decoded, keyLength), hashAlgorithm, mgfHashName, modulus.c() - 1, saltLength);
    }


    /// <summary>
    /// Decodes a PSS encoding. It checks the trailer byte and the unused top bits, unmasks db with
    /// MGF output derived from the stored hash, finds the 0x01 marker, extracts the salt, and
    /// recomputes the hash over eight zero bytes, the message hash and the salt.
    /// </summary>
    private bool VerifyPssEncoding(byte[] hash, byte[] encoded, object hashAlgorithm, string mgfHashName, int encodedBits, int saltLength) {
        HashAlgorithm digest = ResolveHashAlgorithm(hashAlgorithm);
        int hashLength = hash.Length;
        int encodedLength = (encodedBits + 7) / 8;
        // A negative salt length means "same as the digest output length".
        if (saltLength < 0) {
            saltLength = CryptoHelper.u(digest) / 8;
        }        if (((encodedLength < ((hash.Length + saltLength + 2))))) {
            return false;
        }        if (encoded[encoded.Length - 1] != 188) {
            return false;
        }        int unusedBits = modulus.c() - 1 & 7;
        if ((((encoded[0] & 255 << unusedBits)) != 0)) {
            return false;
        }        int dbLength = encodedLength - hashLength - 1;
        byte[] maskedDb = new byte[dbLength];
        byte[] storedHash = new byte[hashLength];
        Array.Copy((Array)encoded, 0, (Array)maskedDb, 0, maskedDb.Length);
        Array.Copy((Array)encoded, maskedDb.Length, (Array)storedHash, 0, hashLength);
        Mgf1Generator mgf = new Mgf1Generator();
        // An MGF hash name that cannot be applied is ignored, and the generator keeps whatever
        // setting it already had.
        try {
            mgf.t(mgfHashName);
        } catch (Exception) {
        }        byte[] dbMask = mgf.m(storedHash, dbLength);
        byte[] db = new byte[dbLength];
        for (int i = 0; ((i < dbLength)); i++) {
            db[i] = (byte)(maskedDb[i] ^ dbMask[i]);
        }        if (unusedBits > 0) {
            db[0] &= (byte)(255 >> 8 - unusedBits);
        }        int index;
        // Stops at the first non-zero byte but never past dbLength - 1. That byte must be the 0x01
        // marker.
        for (index = 0; ((((db[index] == 0)) && ((index < dbLength - 1)))); index++) {
        }        if (((db[index++] != 1))) {
            return false;
        }        if (((saltLength > 0)) && ((dbLength - index != saltLength))) {
            return false;
        }        byte[] salt = new byte[saltLength];
        Array.Copy((Array)db, dbLength - saltLength, (Array)salt, 0, saltLength);
        byte[] zeros = new byte[8];
        byte[] prefix = zeros;
        byte[] computed = new byte[hashLength];
        digest.Initialize();
        digest.TransformBlock(prefix, 0, prefix.Length, computed, 0);
        digest.TransformBlock(hash, 0, hash.Length, computed, 0);
        digest.TransformFinalBlock(salt, 0, salt.Length);
        computed = digest.Hash;
        // Compares byte by byte and returns false at the first mismatch.
        for (index = 0; ((index < storedHash.Length)); index++) {
            if (((storedHash[index] != computed[index]))) {
                return false;
            }        }        return true;
    }


    /// <summary>
    /// Mirrors SignHashPkcs1. It decodes the signature with the public key, left-pads it to
    /// keyLength, and returns false as soon as a byte differs from the expected type-1 layout;
    /// misuse is signalled by throwing.
    /// </summary>
    private bool VerifyPkcs1(byte[] hash, byte[] prefix, byte[] signature) {
        int keyLength;
        byte[] decoded;
        int position, index;
        if (hash == null) {
            throw new ArgumentNullException("rgbHash");
        }
        if (signature == null) {
            throw new ArgumentNullException("rgbSignature");
        }
        if (hash.Length != prefix[prefix.Length - 1]) {
            throw new CryptographicException("Invalid hash size.");
        }
        if (modulus == null) {
            throw new CryptographicException("RSA parameters not set.");
        }
        keyLength = (modulus.c() + 7) / 8;
        if (((keyLength < (prefix.Length + hash.Length + 11)))) {
            throw new CryptographicException("RSA key too short to decrypt message.");
        }
        decoded = this.PublicKeyOperation(signature);
        decoded = PadLeft(decoded, keyLength);
        if (((decoded[0] != 0 || ((decoded[1] != 1))))) {
            return false;
        }        for (position = keyLength - prefix.Length - hash.Length - 1, index = 2; ((index < position)); index++) {
            if (((decoded[index] != 255))) {
                return false;
            }        }        if (prefix != md5Sha1Prefix) {
            if (((decoded[position++] != 0))) {
                return false;
            }
            for (index = 0; ((index < prefix.Length)); index++) {
                if (((decoded[position + index] != prefix[index]))) {
                    return false;
                }
            }        } else {
            // For the one-byte prefix, position is advanced to the hash the same way as after a
            // real prefix, so that after += prefix.Length it lands at keyLength - hash.Length,
            // where signing placed the hash.
            position++;
        }        position += prefix.Length;
        for (index = 0; ((index < hash.Length)); index++, position++) {
            if (((decoded[position] != hash[index]))) {
                return false;
            }        }        return true;
    }


    public bool VerifyMessage(byte[] data, object hashAlgorithm, byte[] signature) {
        HashAlgorithm hash = ResolveHashAlgorithm(hashAlgorithm);
        return this.VerifyPkcs1(hash.ComputeHash(data), GetDigestInfoPrefix(hash), signature);
    }


    /// <summary>
    /// Always takes the PKCS#1 v1.5 path. The extra arguments only fill the shared signature.
    /// </summary>
    public bool VerifyDigest(byte[] hash, string hashName, byte[] signature) {
        return VerifyWithPadding(hash, hashName, signature, false, hashName, 0);
    }


    public bool VerifyWithPadding(byte[] hash, string hashName, byte[] signature, bool usePss, string mgfHashName, int saltLength) {
        if (usePss) {
            // In PSS mode the hash name string is passed as the hash algorithm and is resolved
            // inside VerifyPssEncoding.
            return VerifyPss(hash, hashName, mgfHashName, signature, saltLength);
        } else {
            return this.VerifyPkcs1(hash, GetDigestInfoPrefix(hashName), signature);
        }
    }


    /// <summary>
    /// Uses the public exponent 65537 and a CryptoRandom source. It regenerates the primes until
    /// the modulus matches KeySizeValue, and repeats the whole derivation until privateExponent
    /// takes exactly KeySizeValue/8 bytes.
    /// </summary>
    private void GenerateKeyPair() {
        publicExponent = new BigNumber("65537");
        Random random = new CryptoRandom();
        do {
            do {
                primeP = new BigNumber(KeySizeValue / 2, 100, random);
                primeQ = new BigNumber(KeySizeValue / 2, 100, random);
                // Swaps the primes when vL returns a negative value, so the pair is always stored
                // in the same order.
                if (primeP.vL(primeQ) < 0) {
                    BigNumber swap = primeP;
                    primeP = primeQ;
                    primeQ = swap;
                }                modulus = primeP.x(primeQ);
            } while ((modulus.c() != KeySizeValue));
            BigNumber pMinusOne = primeP.H(BigNumber.fb), qMinusOne = primeQ.H(BigNumber.fb), phi = pMinusOne.x(qMinusOne);
            privateExponent = publicExponent.C(phi);
            exponentP = publicExponent.C(pMinusOne);
            exponentQ = publicExponent.C(qMinusOne);
            inverseQ = primeQ.C(primeP);
        } while (((privateExponent.c() + 7) / 8 != KeySizeValue / 8));
    }


    /// <summary>
    /// Adapts RandomNumberGenerator to the Random API that the BigNumber constructor takes.
    /// </summary>
    private sealed class CryptoRandom : Random {
        private readonly RandomNumberGenerator generator = new RNGCryptoServiceProvider();

        /// <summary>
        /// Keeps the top 53 of 64 random bits and divides by 2^53, giving a double in [0, 1) that
        /// uses all of its mantissa precision.
        /// </summary>
        protected override double Sample() {
            byte[] buffer = new byte[8];
            generator.GetBytes(buffer);
            return (BitConverter.ToUInt64(buffer, 0) >> 11) / (double)(1UL << 53);
        }

        public override int Next() {
            return (int)(Sample() * int.MaxValue);
        }

        /// <summary>
        /// The range is computed in long arithmetic, so with minValue int.MinValue and maxValue
        /// int.MaxValue the width 4294967295 does not overflow.
        /// </summary>
        public override int Next(int minValue, int maxValue) {
            return (int)(minValue + (long)(Sample() * ((long)maxValue - minValue)));
        }

        public override void NextBytes(byte[] buffer) {
            generator.GetBytes(buffer);
        }
    }


    public override string SignatureAlgorithm {
        get {
            return "RSA-PKCS1-KeyEx";
        }    }


    public override string KeyExchangeAlgorithm {
        get {
            return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
        }    }


    /// <summary>
    /// The finalizer calls Dispose(false), and the override below has an empty body, so nothing is
    /// released either way.
    /// </summary>
    ~PaddedRsaAlgorithm() {
        Dispose(false);
    }


    protected override void Dispose(bool disposing) {
    }
}
}

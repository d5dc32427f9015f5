/*
 * Holds a key byte array, a value byte array, an optional string tag and a creation time taken
 * from ArrayCopier.t(). EntryCache keys its table with ComputeKey, drops entries that fail
 * IsValid, and uses IsOlderThan to pick the oldest entry when pruning.
 */
using System;
namespace SftpServer {
    class CacheEntry {
        /// <summary>
        /// Static and read on every IsValid call, so changing it moves the expiry of entries that
        /// already exist.
        /// </summary>
        public static long ExpirationMillis = 36000000;
        byte[] keyData;
        byte[] valueData;
        long createdAt;
        string tag;
        public CacheEntry(byte[] key, byte[] value) {
            keyData = key;
            valueData = value;
            createdAt = ArrayCopier.t();
        }
        public byte[] GetKeyData() {
            return keyData;
        }
        public byte[] GetValueData() {
            return valueData;
        }
        public void SetTag(string value) {
            tag = value;
        }
        public bool HasTag(string value) {
            if (value != null)
                return value.Equals(tag);
            return false;
        }
        public string ComputeKey() {
            return ComputeHash(keyData);
        }
        public bool IsValid() {
            // A null or empty key makes the entry invalid whatever its age; otherwise, with the
            // default 36000000, an entry created when the clock read 1000 stays valid while it
            // reads below 36001000.
            if (!(keyData == null ? false : !(keyData.Length == 0)))
                return false;
            return ArrayCopier.t() < createdAt + ExpirationMillis;
        }
        public bool IsOlderThan(CacheEntry other) {
            // A null argument counts as newer, which lets EntryCache.Prune take its first
            // enumerated entry as the initial oldest candidate.
            if (other == null)
                return true;
            return createdAt < other.createdAt;
        }
        public static string ComputeHash(byte[] data) {
            return BufferHelper.HF(DigestProvider.B(data, true));
        }
        public bool HasSameKeyData(byte[] data) {
            int index;
            // Both data and keyData must be non-null; a length mismatch returns false before any
            // byte is compared.
            bool same = data.Length == keyData.Length;
            if (!same)
                return false;
            for (index = 0; index < data.Length; index++) {
                same = data[index] == keyData[index];
                if (!same)
                    return false;
            }
            return true;
        }
    }
}

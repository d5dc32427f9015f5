/*
 * Keeps CacheEntry objects in a Hashtable keyed by their ComputeKey string, with every Add and Get
 * serialized on syncRoot. Get returns only entries that pass IsValid; for one that fails it passes
 * null to CollectionHelper.d under that key and returns null. When Add pushes CollectionHelper.j
 * past maxEntries, Prune runs inside the same lock.
 */
using System.Collections;

namespace SftpServer {





    class EntryCache {
        private Hashtable entries = new Hashtable();
        private object syncRoot = new object();
        /// <summary>
        /// Prune runs whenever CollectionHelper.j(entries) exceeds this value right after an Add.
        /// </summary>
        private int maxEntries = 200;
        public void Add(CacheEntry entry) {
            lock (syncRoot) {
                CollectionHelper.d(entries, entry.ComputeKey(), entry);
                if (CollectionHelper.j(entries) > maxEntries)
                    Prune();
            }
        }
        public CacheEntry Get(byte[] keyData) {
            lock (syncRoot) {
                string key = CacheEntry.ComputeHash(keyData);
                CacheEntry entry = (CacheEntry)CollectionHelper.k((IDictionary)entries, (object)key);
                bool found = entry != null;
                if (found) {
                    found = entry.IsValid();
                    if (!found) {
                        CollectionHelper.d(entries, key, null);
                        entry = null;
                    }
                }
                return entry;
            }
        }
        /// <summary>
        /// Called only from Add, so it relies on the caller already holding syncRoot. Keys of
        /// invalid entries are queued during the loop and passed to CollectionHelper.d with null
        /// only after the loop ends; the oldest entry, found with IsOlderThan, gets the same
        /// treatment, and on equal createdAt the one enumerated first is kept as oldest.
        /// </summary>
        void Prune() {
            CacheEntry oldest = null;
            System.Collections.IEnumerator keys = CollectionHelper.H(entries);
            ConnectionIdQueue expired = new ConnectionIdQueue();
            bool flag;
            while (keys.MoveNext()) {
                string key = (string)keys.Current;
                CacheEntry entry = (CacheEntry)CollectionHelper.k((IDictionary)entries, (object)key);
                flag = !entry.IsValid();
                if (flag)
                    expired.Add((object)key);
                flag = !entry.IsOlderThan(oldest);
                if (!flag) oldest = entry;
            }
            flag = oldest != null;
            if (flag)
                CollectionHelper.d(entries, oldest.ComputeKey(), null);
            for (int index = 0; index < expired.k(); index++)
                CollectionHelper.d(entries, (string)expired.C(index), null);
        }
    }
}

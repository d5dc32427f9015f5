// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): the catalog of one
// management database. It reads no database: each connection string has one catalog held in memory,
// which every explorer opened with that connection string shares. Changes made through an explorer
// to an artifact already in the catalog wait until SaveChanges (DiscardChanges drops them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.BizTalk.ExplorerOM
{
    public class BtsCatalogExplorer : IDisposable
    {
        private static readonly Dictionary<string, CatalogStore> Stores = new Dictionary<string, CatalogStore>();

        private CatalogStore store = StoreFor(string.Empty);

        public string ConnectionString
        {
            get { return store.ConnectionString; }
            set { store = StoreFor(value ?? string.Empty); }
        }

        public ApplicationCollection Applications => store.Applications;

        public ArtifactCollection<BtsAssembly> Assemblies => new ArtifactCollection<BtsAssembly>(Applications.SelectMany(a => a.Assemblies));

        public SendPortCollection SendPorts => new SendPortCollection(Applications.SelectMany(a => a.SendPorts));

        public SendPortGroupCollection SendPortGroups => new SendPortGroupCollection(Applications.SelectMany(a => a.SendPortGroups));

        public ReceivePortCollection ReceivePorts => new ReceivePortCollection(Applications.SelectMany(a => a.ReceivePorts));

        public SchemaCollection Schemas => new SchemaCollection(Applications.SelectMany(a => a.Schemas));

        public TransformCollection Transforms => new TransformCollection(Applications.SelectMany(a => a.Transforms));

        public ArtifactCollection<Pipeline> Pipelines => new ArtifactCollection<Pipeline>(Applications.SelectMany(a => a.Pipelines));

        public void SaveChanges()
        {
            store.Commit();
        }

        public void DiscardChanges()
        {
            store.Discard();
        }

        public void Dispose()
        {
        }

        private static CatalogStore StoreFor(string connectionString)
        {
            lock (Stores)
            {
                CatalogStore found;
                if (!Stores.TryGetValue(connectionString, out found))
                {
                    found = new CatalogStore(connectionString);
                    Stores.Add(connectionString, found);
                }
                return found;
            }
        }
    }

    /// <summary>The in-memory catalog of one management database and its unsaved changes.</summary>
    internal sealed class CatalogStore
    {
        private readonly List<IPendingChange> pending = new List<IPendingChange>();

        internal CatalogStore(string connectionString)
        {
            ConnectionString = connectionString;
            Applications = new ApplicationCollection(this);
        }

        internal string ConnectionString { get; }

        internal ApplicationCollection Applications { get; }

        internal void Track(IPendingChange change)
        {
            lock (pending) { pending.Add(change); }
        }

        internal void Commit()
        {
            lock (pending) { pending.ForEach(p => p.Commit()); pending.Clear(); }
        }

        internal void Discard()
        {
            lock (pending) { pending.ForEach(p => p.Discard()); pending.Clear(); }
        }
    }

    internal interface IPendingChange
    {
        void Commit();
        void Discard();
    }

    /// <summary>
    /// A setting that the code changes. Outside a catalog it is set at once; on an artifact in a
    /// catalog the new value is seen at once but kept only by SaveChanges.
    /// </summary>
    internal sealed class Setting<T> : IPendingChange
    {
        private T saved;
        private T pending;
        private bool dirty;

        internal T Value => dirty ? pending : saved;

        internal void Set(T value, CatalogStore store)
        {
            if (store == null) { saved = value; dirty = false; return; }
            pending = value;
            dirty = true;
            store.Track(this);
        }

        public void Commit()
        {
            if (dirty) { saved = pending; dirty = false; }
        }

        public void Discard()
        {
            dirty = false;
        }
    }
}

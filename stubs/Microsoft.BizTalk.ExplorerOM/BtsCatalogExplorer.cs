// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): the catalog of the
// management database that ConnectionString names. An explorer reads the catalog from that database's
// tables when it is first asked for it (CatalogReader); changes made through it wait until SaveChanges,
// which writes them to their rows in one transaction (DiscardChanges drops them).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Microsoft.BizTalk.ExplorerOM
{
    public class BtsCatalogExplorer : IDisposable
    {
        private CatalogStore store = new CatalogStore(string.Empty);

        public string ConnectionString
        {
            get { return store.ConnectionString; }
            set { store = new CatalogStore(value ?? string.Empty); }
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
    }

    /// <summary>The catalog an explorer read from its management database, and its unsaved changes.</summary>
    internal sealed class CatalogStore
    {
        private readonly List<IPendingChange> pending = new List<IPendingChange>();
        private ApplicationCollection applications;

        internal CatalogStore(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal string ConnectionString { get; }

        internal ApplicationCollection Applications => applications ?? (applications = CatalogReader.Read(this));

        internal void Track(IPendingChange change)
        {
            lock (pending) { pending.Add(change); }
        }

        internal void Commit()
        {
            lock (pending)
            {
                if (pending.Count == 0) return;
                using (var connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        pending.ForEach(p => p.Write(connection, transaction));
                        transaction.Commit();
                    }
                }
                pending.ForEach(p => p.Commit());
                pending.Clear();
            }
        }

        internal void Discard()
        {
            lock (pending) { pending.ForEach(p => p.Discard()); pending.Clear(); }
        }
    }

    internal interface IPendingChange
    {
        void Write(SqlConnection connection, SqlTransaction transaction);
        void Commit();
        void Discard();
    }

    /// <summary>
    /// A setting that the code changes. Outside a catalog it is set at once; on an artifact in a
    /// catalog the new value is seen at once but kept only by SaveChanges, which runs its update
    /// (@v the stored value, @id the artifact's row) when it has one.
    /// </summary>
    internal sealed class Setting<T> : IPendingChange
    {
        private T saved;
        private T pending;
        private bool dirty;
        private string update;
        private object id, stored;

        internal T Value => dirty ? pending : saved;

        internal void Set(T value, CatalogStore store, string update = null, object id = null, object stored = null)
        {
            if (store == null) { saved = value; dirty = false; return; }
            pending = value;
            dirty = true;
            this.update = update;
            this.id = id;
            this.stored = stored;
            store.Track(this);
        }

        public void Write(SqlConnection connection, SqlTransaction transaction)
        {
            if (!dirty || update == null || id == null) return;
            using (var command = new SqlCommand(update, connection, transaction))
            {
                command.Parameters.AddWithValue("@v", stored);
                command.Parameters.AddWithValue("@id", id);
                command.ExecuteNonQuery();
            }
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

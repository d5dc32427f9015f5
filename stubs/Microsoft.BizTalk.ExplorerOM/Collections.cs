// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): the catalog's collections.
// A collection that holds artifacts can be added to; one that the catalog gathers from its
// applications (as BtsCatalogExplorer.SendPorts) is a read-only view.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.BizTalk.ExplorerOM
{
    internal interface IArtifact
    {
        string Key { get; }
        BtsAssembly Assembly { get; }
    }

    public class ArtifactCollection<T> : Collection<T> where T : class
    {
        private readonly Action<T> added;

        internal ArtifactCollection(Action<T> added)
        {
            this.added = added;
        }

        internal ArtifactCollection(IEnumerable<T> view)
            : base(view.ToList().AsReadOnly())
        {
        }

        /// <summary>The item of that name, or null.</summary>
        public T this[string name] => this.FirstOrDefault(i => ((IArtifact)i).Key == name);

        /// <summary>The item of that name in the assembly of that display name, or null.</summary>
        public T this[string name, string assemblyName] =>
            this.FirstOrDefault(i => ((IArtifact)i).Key == name && ((IArtifact)i).Assembly?.DisplayName == assemblyName);

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added?.Invoke(item);
        }
    }

    public class ApplicationCollection : ArtifactCollection<Application>
    {
        internal ApplicationCollection(CatalogStore store) : base(a => { if (store != null) a.Store = store; }) { }
    }

    public class BtsOrchestrationCollection : ArtifactCollection<BtsOrchestration>
    {
        internal BtsOrchestrationCollection(Action<BtsOrchestration> added) : base(added) { }
        internal BtsOrchestrationCollection(IEnumerable<BtsOrchestration> view) : base(view) { }
    }

    public class SchemaCollection : ArtifactCollection<Schema>
    {
        internal SchemaCollection(Action<Schema> added) : base(added) { }
        internal SchemaCollection(IEnumerable<Schema> view) : base(view) { }
    }

    public class TransformCollection : ArtifactCollection<Transform>
    {
        internal TransformCollection(Action<Transform> added) : base(added) { }
        internal TransformCollection(IEnumerable<Transform> view) : base(view) { }
    }

    public class SendPortCollection : ArtifactCollection<SendPort>
    {
        internal SendPortCollection(Action<SendPort> added) : base(added) { }
        internal SendPortCollection(IEnumerable<SendPort> view) : base(view) { }
    }

    public class SendPortGroupCollection : ArtifactCollection<SendPortGroup>
    {
        internal SendPortGroupCollection(Action<SendPortGroup> added) : base(added) { }
        internal SendPortGroupCollection(IEnumerable<SendPortGroup> view) : base(view) { }
    }

    public class ReceivePortCollection : ArtifactCollection<ReceivePort>
    {
        internal ReceivePortCollection(Action<ReceivePort> added) : base(added) { }
        internal ReceivePortCollection(IEnumerable<ReceivePort> view) : base(view) { }
    }
}

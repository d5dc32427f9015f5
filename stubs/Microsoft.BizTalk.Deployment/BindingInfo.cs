// Stand-in for the integration server's SDK (Microsoft.BizTalk.Deployment): the binding export of a
// group. It reads no database: Select keeps the bindings it holds (none unless added to its
// collections), and every binding item serializes with XmlSerializer as the code needs.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Microsoft.BizTalk.Deployment.Binding
{
    public class BindingInfo : IDisposable
    {
        public string Version { get; set; } = "1.0.0.0";

        public BindingParameters BindingParameters { get; set; }

        public ReceivePortCollection ReceivePortCollection { get; } = new ReceivePortCollection();

        public SendPortCollection SendPortCollection { get; } = new SendPortCollection();

        public DistributionListCollection DistributionListCollection { get; } = new DistributionListCollection();

        public ModuleRefCollection ModuleRefCollection { get; } = new ModuleRefCollection();

        /// <summary>Exports the bindings the parameters ask for: here, those the object holds.</summary>
        public void Select(SqlConnection connection, BindingParameters bindingParameters)
        {
            BindingParameters = bindingParameters;
        }

        public void Dispose()
        {
        }
    }

    public class BindingParameters
    {
        public enum BindingScopeType { Application }

        public enum BindingItemTypes { All }

        public BindingParameters(Version version)
        {
        }

        public BindingScopeType BindingScope { get; set; }

        public BindingItemTypes BindingItems { get; set; }
    }

    public class ReceivePort
    {
        public string Name { get; set; }

        public List<ReceiveLocation> ReceiveLocations { get; set; } = new List<ReceiveLocation>();
    }

    public class ReceiveLocation
    {
        public string Name { get; set; }
    }

    public class SendPort
    {
        public string Name { get; set; }
    }

    public class DistributionList
    {
        public string Name { get; set; }
    }

    public class ModuleRef
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Culture { get; set; }

        public string PublicKeyToken { get; set; }

        public ServiceRefCollection Services { get; set; } = new ServiceRefCollection();
    }

    public class ServiceRef
    {
        public string Name { get; set; }
    }

    public class ReceivePortCollection : List<ReceivePort>
    {
        public ReceivePort Find(string name) => this.FirstOrDefault(p => p.Name == name);
    }

    public class SendPortCollection : List<SendPort>
    {
        public SendPort Find(string name) => this.FirstOrDefault(p => p.Name == name);
    }

    public class DistributionListCollection : List<DistributionList>
    {
        public DistributionList Find(string name) => this.FirstOrDefault(g => g.Name == name);
    }

    public class ModuleRefCollection : List<ModuleRef>
    {
        public ModuleRef Find(string name, string version, string culture, string publicKeyToken) =>
            this.FirstOrDefault(m => m.Name == name && m.Version == version && m.Culture == culture && m.PublicKeyToken == publicKeyToken);
    }

    public class ServiceRefCollection : List<ServiceRef>
    {
        public ServiceRef Find(string name, bool ignoreCase) =>
            this.FirstOrDefault(s => string.Equals(s.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }
}

// The code imports these namespaces and uses none of their types.
namespace Microsoft.BizTalk.Deployment.ConfigUtil
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.ApplicationDeployment.Engine
{
    internal static class NamespacePlaceholder
    {
    }
}

// Stand-in for the integration server's SDK (Microsoft.BizTalk.Deployment): the binding export of a
// group. Select reads the group's management database over the given connection: its receive ports
// with their locations, send ports, send port groups, and assemblies with their orchestrations, by
// name (the stand-in's bindings hold names only); every binding item serializes with XmlSerializer.
using System;
using System.Collections.Generic;
using System.Data;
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

        /// <summary>Exports the bindings of every application of the group whose management database the connection names.</summary>
        public void Select(SqlConnection connection, BindingParameters bindingParameters)
        {
            BindingParameters = bindingParameters;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            var ports = new Dictionary<int, ReceivePort>();
            var modules = new Dictionary<int, ModuleRef>();
            // Each query reads every row of its table whatever BindingScope and BindingItems hold,
            // so this stub exports the whole group's ports, port groups and assemblies, unlike the
            // SDK, whose export is limited to the scope and items the parameters name.
            Read(connection, "SELECT nID, nvcName FROM bts_receiveport", r => ReceivePortCollection.Add(ports[(int)r[0]] = new ReceivePort { Name = (string)r[1] }));
            Read(connection, "SELECT ReceivePortId, Name FROM adm_ReceiveLocation", r => ports[(int)r[0]].ReceiveLocations.Add(new ReceiveLocation { Name = (string)r[1] }));
            Read(connection, "SELECT nvcName FROM bts_sendport", r => SendPortCollection.Add(new SendPort { Name = (string)r[0] }));
            Read(connection, "SELECT nvcName FROM bts_sendportgroup", r => DistributionListCollection.Add(new DistributionList { Name = (string)r[0] }));
            Read(connection, "SELECT nID, nvcName, nvcVersion, nvcCulture, nvcPublicKeyToken FROM bts_assembly", r => ModuleRefCollection.Add(modules[(int)r[0]] =
                new ModuleRef { Name = r[1] as string, Version = r[2] as string, Culture = r[3] as string, PublicKeyToken = r[4] as string }));
            Read(connection, "SELECT nAssemblyID, nvcFullName FROM bts_orchestration", r => modules[(int)r[0]].Services.Add(new ServiceRef { Name = r[1] as string }));
        }

        private static void Read(SqlConnection connection, string sql, Action<SqlDataReader> row)
        {
            using (var command = new SqlCommand(sql, connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    row(reader);
                }
            }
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

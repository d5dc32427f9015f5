namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// The package's resource strings (VSPackage resources). The SQL texts over the management
    /// database that the metrics reports read ports with were not in the first commit; they are
    /// empty here, so those queries fail and the reports show no port information.
    /// </summary>
    internal static class Resources
    {
        internal static string CanNotCreateWindow { get { return "Can not create tool window."; } }

        internal static string ReceivePorts { get { return string.Empty; } }

        internal static string SendPorts { get { return string.Empty; } }

        internal static string ReceiveArtifatc { get { return string.Empty; } }

        internal static string SendArtifacts { get { return string.Empty; } }

        internal static string SchemaReceive { get { return string.Empty; } }

        internal static string SchemaSend { get { return string.Empty; } }
    }
}

namespace Zalvofen.BizTalkNoS.Addin.Properties
{
    /// <summary>
    /// The project's resource strings. The critical dependencies SQL texts were not in the first
    /// commit; they are empty here, so that report finds no ports.
    /// </summary>
    internal static class Resources
    {
        internal static string CanNotCreateWindow { get { return Addin.Resources.CanNotCreateWindow; } }

        internal static string CriticalDEPReceivePorts { get { return string.Empty; } }

        internal static string CriticalDEPSendPorts { get { return string.Empty; } }
    }
}

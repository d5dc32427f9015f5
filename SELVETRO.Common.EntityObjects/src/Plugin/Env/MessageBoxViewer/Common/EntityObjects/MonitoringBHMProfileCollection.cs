namespace SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects
{
    /// <summary>
    /// The health monitor plug-in's config: one entry per monitored profile. Stored with the
    /// collection's name as root and item element (the shape the business service's migration writes).
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MonitoringBHMProfileCollection", ItemName = "MonitoringBHMProfileCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringBHMProfileCollection : System.Collections.Generic.List<MonitoringMessageBoxViewerReport>
    {
    }
}

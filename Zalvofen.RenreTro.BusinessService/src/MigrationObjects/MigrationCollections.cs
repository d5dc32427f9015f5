// Collections of the migration objects that Utility/MigrationHelper reads and writes: the old
// web endpoint list is read after its root element has been renamed to "WebEndpoint", and the BHM
// profiles are gathered and serialized as a list of MonitoringMessageBoxViewerReport.
namespace Zalvofen.RenreTro.BusinessService.MigrationObjects
{
    [System.Xml.Serialization.XmlRoot("WebEndpoint")]
    public class WebEndpoints : System.Collections.Generic.List<WebEndpoint>
    {
    }

    public class MonitoringBHMProfileCollection : System.Collections.Generic.List<MonitoringMessageBoxViewerReport>
    {
    }
}

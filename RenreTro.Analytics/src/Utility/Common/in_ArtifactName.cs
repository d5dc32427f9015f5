/*
 * Pairs a port id with a port name, both kept as strings.
 */
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class in_ArtifactName
    {
        internal string PortId { get; set; }
        internal string PortName { get; set; }
    }
}

/*
 * Picks receive location or send port, with readable Descriptions and no data contract attributes.
 */
using System.ComponentModel;
namespace SELVETRO.Plugin.Folder.FTP.Common.EntityObjects
{
    public enum LocationArtifactTypes
    {
        [Description("Receive Location")]
        ReceiveLocation = 0,
        [Description("Send Port")]
        SendPort = 1
    }
}

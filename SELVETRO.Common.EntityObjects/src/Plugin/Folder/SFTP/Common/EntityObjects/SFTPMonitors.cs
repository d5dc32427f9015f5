/*
 * Serializes a list of SFTP monitors, and each item element takes the collection's own name,
 * SFTPMonitors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects
{
    [CollectionDataContract(Name = "SFTPMonitors", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/SFTP/1.0", ItemName = "SFTPMonitors")]
    public class SFTPMonitors : List<SFTPMonitor>
    {
    }
}

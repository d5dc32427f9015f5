/*
 * Serializes a list of FTP monitors, and each item element takes the collection's own name,
 * FTPMonitors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.FTP.Common.EntityObjects
{
    [CollectionDataContract(Name = "FTPMonitors", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "FTPMonitors")]
    public class FTPMonitors : List<FTPMonitor>
    {
    }
}

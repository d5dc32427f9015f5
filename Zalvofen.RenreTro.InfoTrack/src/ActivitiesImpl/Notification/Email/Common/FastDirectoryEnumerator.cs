using System.Collections.Generic;
using System.IO;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    /// <summary>
    /// Lists the files of a folder that match a pattern (for SendMailActivityImpl.Run).
    /// </summary>
    internal static class FastDirectoryEnumerator
    {
        internal static IEnumerable<FileData> EnumerateFiles(string path, string searchPattern)
        {
            foreach (string file in Directory.EnumerateFiles(path, searchPattern))
            {
                yield return new FileData { Path = file };
            }
        }
    }

    /// <summary>
    /// One file found by FastDirectoryEnumerator.
    /// </summary>
    internal class FileData
    {
        public string Path { get; set; }
    }
}

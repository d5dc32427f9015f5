using System.Collections.Generic;
using System.IO;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    /// <summary>
    /// Missing from the code base; written from its caller (SendMailActivityImpl.Run): lists the files of a
    /// folder that match a pattern.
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

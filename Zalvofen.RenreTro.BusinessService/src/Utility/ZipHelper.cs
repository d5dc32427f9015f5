using Ionic.Zip;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class ZipHelper
    {
        /// <summary>
        /// Writes the folder and everything under it into one zip file.
        /// </summary>
        internal static void ZipFolder(string zipFile, string folder)
        {
            using (var zip = new ZipFile())
            {
                zip.AddDirectory(folder);
                zip.Save(zipFile);
            }
        }
    }
}

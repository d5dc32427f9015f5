using System;
using System.IO;
using System.Reflection;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Loads assemblies of the installed integration server by reflection, so no build-time reference is needed.
    /// </summary>
    internal static class BizTalkAssemblyHelper
    {
        /// <summary>
        /// The installed Microsoft.BizTalk.Pipeline assembly (which holds CompressionStreams) of the given server
        /// version, from the install directory.
        /// </summary>
        internal static Assembly GetCompressionStreamAssembly(string installDirectory, string bizTalkVersion)
        {
            string path = Path.Combine(installDirectory ?? string.Empty, "Microsoft.BizTalk.Pipeline.dll");
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(string.Format("Microsoft.BizTalk.Pipeline.dll of BizTalk {0} was not found in '{1}'.", bizTalkVersion, installDirectory), path);
            }
            return Assembly.LoadFrom(path);
        }
    }
}

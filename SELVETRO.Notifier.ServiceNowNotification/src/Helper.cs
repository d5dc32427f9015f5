/*
 * Reads the text of a resource embedded in the running assembly, or throws when no resource
 * matches the given name.
 */
using System;
using System.IO;

namespace SELVETRO.Notifier.ServiceNowNotification
{
    class Helper
    {
        /// <summary>
        /// Get the content of an embedded resource file
        /// </summary>
        /// <param name="filename">template file</param>
        internal static string GetResourceFileContent(string filename)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var assemblyName = assembly.GetName().Name;
            // The lookup key is the assembly name, a dot and then filename.
            // GetManifestResourceStream returns null rather than throwing when no resource has
            // that key, which is why the null check follows.
            using (var input = assembly.GetManifestResourceStream(assemblyName + "." + filename))
            {
                if (input == null)
                {
                    throw new Exception(string.Format("Cannot read {0} make sure the file exists and it's an embeded resource", filename));
                }
                using (StreamReader sr = new StreamReader(input))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}

/*
 * Static utilities that read this assembly's file version, load embedded text resources, and
 * serialise an object to an XML string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace SELVETRO.Notifier.Common
{
    public class Helper
    {
        public static string GetVersionNumber()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }
        /// <summary>
        /// Looks the resource up in the caller's assembly, not this one, under
        /// AssemblyName.filename, so a resource in a subfolder is passed dot-separated, e.g.
        /// Templates.mail.html; a missing resource throws.
        /// </summary>
        public static string GetFileContent(string filename)
        {
            var assemBly = Assembly.GetCallingAssembly();
            var assemblyName = assemBly.GetName().Name;
            using (var fileStream = assemBly.GetManifestResourceStream(assemblyName + "." + filename))
            {
                if (fileStream == null)
                {
                    throw new Exception("Cannot read " + filename + " make sure the file exists and it's an embeded resource");
                }

                using (var streamReader = new StreamReader(fileStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// XmlSerializer writing to a StringWriter declares utf-16 encoding in the XML header.
        /// </summary>
        public static string ToXml<T>(T obj) where T : new()
        {
            var sw = new StringWriter();
            var xs = new XmlSerializer(typeof(T));
            xs.Serialize(sw, obj);
            return sw.ToString();
        }
    }
}

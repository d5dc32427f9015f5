using Ionic.Zip;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Provides Serializing and Deserializing for Biztalkrequestcontext to Json string and vice versa
    /// </summary>
    internal class SerializerHelper
    {
        /// <summary>
        /// Serializers the Biztalkrequestcontext to json.
        /// </summary>
        /// <returns></returns>
        internal static string SerializerToJson(ConfigurationInformation config)
        {
            // Uses default serializer settings, so the output format depends on the entity
            // attributes only.
            return JsonConvert.SerializeObject(config);
        }

        /// <summary>
        /// Deserializers the json string to Biztalkrequestcontext.
        /// </summary>
        /// <returns></returns>
        internal static ConfigurationInformation DeserializerFromJson(string jsonInput)
        {
            ConfigurationInformation configurationInformation = null;
            try
            {
                //Validating whether processing info is a valid json string.
                configurationInformation = JsonConvert.DeserializeObject<ConfigurationInformation>(jsonInput);
            }
            catch (Exception)
            {
                // Any malformed input yields null instead of an exception, so callers must check
                // for null.
                return null;
            }

            return configurationInformation;
        }

        /// <summary>
        /// Creates the zip file.
        /// </summary>
        /// <param name="zipFileName">Name of the zip file.</param>
        /// <param name="folderToZip">The folder to zip.</param>
        /// <param name="filesToZip">The files to zip.</param>
        /// <param name="configurationInfo">The configuration information.</param>
        internal static void CreateZipFile(string zipFileName, string folderToZip, string[] filesToZip, string configurationInfo)
        {
            // An existing file at this path is overwritten.
            using (var zipFile = File.Create(zipFileName))
            {
                using (ZipFile zip = new ZipFile())
                {
                    if (!string.IsNullOrEmpty(configurationInfo))
                    {
                        zip.AddEntry("Configuration.txt", GenerateStreamFromString(configurationInfo));
                    }
                    if (!string.IsNullOrEmpty(folderToZip))
                    {
                        // The whole folder goes under "Log" in the archive.
                        zip.AddDirectory(folderToZip, "Log");
                    }
                    // A null array would throw here; GetSvcFilesFromPath returns null when the
                    // directory cannot be read.
                    if (filesToZip.Length > 0)
                    {
                        zip.AddFiles(filesToZip, "svcLogs");
                    }
                    zip.Save(zipFile);
                }
            }
        }

        /// <summary>
        /// Gets the SVC files from path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        internal static string[] GetSvcFilesFromPath(string path)
        {
            string[] svcFiles = null;
            try
            {
                svcFiles = Directory.GetFiles(path, "*.svclog");
            }
            catch (Exception)
            {
                return null;
            }
            return svcFiles;
        }

        /// <summary>
        /// Generates the stream from string.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        private static Stream GenerateStreamFromString(string s)
        {
            // The stream is left open because the archive reads it only when it is saved.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinds so the archive reads from the start; without this the entry would be empty.
            stream.Position = 0;
            return stream;
        }
    }
}

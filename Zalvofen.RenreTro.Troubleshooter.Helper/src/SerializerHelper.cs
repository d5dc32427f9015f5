/*
 * Converts ConfigurationInformation to and from JSON with Json.NET and packs diagnostics into a
 * zip archive with DotNetZip. Deserialization and the svclog listing return null on any exception
 * instead of throwing. The archive can hold a Configuration.txt entry built from text, a Log
 * folder, and the files passed in under svcLogs, such as those GetSvcFilesFromPath returns.
 */
using Ionic.Zip;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class SerializerHelper
    {
        internal static string SerializerToJson(ConfigurationInformation config)
        {
            return JsonConvert.SerializeObject(config);
        }

        internal static ConfigurationInformation DeserializerFromJson(string jsonInput)
        {
            ConfigurationInformation inputObj = null;
            try
            {
                inputObj = JsonConvert.DeserializeObject<ConfigurationInformation>(jsonInput);
            }
            catch (Exception ex)
            {
                return null;
            }
            return inputObj;
        }

        /// <summary>
        /// File.Create replaces any existing file. The archive is assembled in memory and written
        /// to that stream only when Save runs. filesToZip must not be null, because its Length is
        /// read.
        /// </summary>
        internal static void CreateZipFile(string zipFileName, string folderToZip, string[] filesToZip, string configurationInfo)
        {
            using (FileStream createFileStream = File.Create(zipFileName))
            {
                using (ZipFile zip = new ZipFile())
                {
                    if (!string.IsNullOrEmpty(configurationInfo))
                    {
                        zip.AddEntry("Configuration.txt", GenerateStreamFromString(configurationInfo));
                    }

                    if (!string.IsNullOrEmpty(folderToZip))
                    {
                        zip.AddDirectory(folderToZip, "Log");
                    }

                    if (filesToZip.Length > 0)
                    {
                        zip.AddFiles(filesToZip, "svcLogs");
                    }

                    zip.Save(createFileStream);
                }
            }
        }

        /// <summary>
        /// Lists only *.svclog files directly in the folder, not in subfolders. A missing or
        /// unreadable folder yields null rather than an empty array.
        /// </summary>
        internal static string[] GetSvcFilesFromPath(string path)
        {
            string[] fileNames = null;

            try
            {
                fileNames = Directory.GetFiles(path, "*.svclog");
            }
            catch (Exception ex)
            {
                return null;
            }

            return fileNames;
        }

        /// <summary>
        /// Position is reset to 0 after Flush so the zip entry reads the text from its start rather
        /// than from the end of the stream.
        /// </summary>
        private static Stream GenerateStreamFromString(string s)
        {
            MemoryStream streamValue = new MemoryStream();
            StreamWriter writerValue = new StreamWriter(streamValue);
            writerValue.Write(s);
            writerValue.Flush();
            streamValue.Position = 0;
            return streamValue;
        }
    }
}

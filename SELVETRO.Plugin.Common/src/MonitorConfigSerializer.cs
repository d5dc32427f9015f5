/*
 * Converts plugin configuration objects to and from text, using DataContractSerializer for XML and
 * Json.NET for JSON. Deserialize without a format guesses the format from the first character of
 * the text.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace SELVETRO.Plugin.Common
{
    public class MonitorConfigSerializer
    {
        /// <summary>
        /// XML is the default format; an unknown enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public static string Serialize<T>(T data, PluginDataFormat format = PluginDataFormat.Xml)
        {
            switch (format)
            {
                case PluginDataFormat.Xml:

                    using (var outputStream = new MemoryStream())
                    {
                        new DataContractSerializer(typeof(T)).WriteObject(outputStream, data);
                        // The stream is rewound so the reader starts at the written XML rather
                        // than at its end.
                        outputStream.Seek(0, SeekOrigin.Begin);

                        var cookieAfterTest = (new StreamReader(outputStream)).ReadToEnd();
                        return cookieAfterTest;
                    }

                case PluginDataFormat.Json:

                    return JsonConvert.SerializeObject(data);

                default:

                    throw new ArgumentOutOfRangeException("format");
            }
        }

        /// <summary>
        /// Reads data in the format it is written in (see GetDataFormat).
        /// </summary>
        public static T Deserialize<T>(string data)
        {
            return Deserialize<T>(data, GetDataFormat(data));
        }

        public static T Deserialize<T>(string data, PluginDataFormat format)
        {
            switch (format)
            {
                case PluginDataFormat.Xml:

                    // The string is turned into UTF-8 bytes so that DataContractSerializer can
                    // read it from a stream.
                    using (var inputStream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
                    {
                        T result = (T)new DataContractSerializer(typeof(T)).ReadObject(inputStream);
                        return result;
                    }

                case PluginDataFormat.Json:

                    return JsonConvert.DeserializeObject<T>(data);

                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        /// <summary>
        /// Text starting with '&lt;' is treated as XML and anything else as JSON. Leading
        /// whitespace before '&lt;' therefore counts as JSON, and null data throws.
        /// </summary>
        public static PluginDataFormat GetDataFormat(string data)
        {
            if (!data.StartsWith("<"))
                return PluginDataFormat.Json;

            return PluginDataFormat.Xml;
        }
    }
}

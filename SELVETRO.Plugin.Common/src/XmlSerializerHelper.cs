/*
 * Converts objects to and from XmlDocument or XML strings with XmlSerializer. The public methods
 * take their serializers from a static dictionary, keyed by the type's assembly-qualified name
 * plus the root element name when the root is overridden. A lock guards the dictionary, so
 * concurrent callers share one instance. Default and root namespaces come from the type's XmlType
 * attribute. The internal Serialize and Deserialize pair builds a new serializer on every call
 * instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SELVETRO.Plugin.Common
{
    public class XmlSerializerHelper
    {
        /// <summary>
        /// Store serialized objects for efficiency to avoid compilation that is performed when using
        /// XmlSerializer(Type type).
        /// </summary>
        static Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Uses a fresh serializer for the runtime type, not the cache; a null value throws on
        /// GetType.
        /// </summary>
        internal static XmlDocument Serialize(Object value)
        {
            MemoryStream memStream = new MemoryStream();
            System.Type valueType = value.GetType();
            XmlSerializer xmlSerialiser = new XmlSerializer(valueType);
            xmlSerialiser.Serialize(memStream, value);
            memStream.Seek(0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument();
            // Loading from the rewound stream lets XmlDocument read the encoding that the
            // serializer wrote.
            document.Load(memStream);
            return document;
        }

        /// <summary>
        /// Returns null for a null document; otherwise it deserializes the OuterXml with a fresh
        /// serializer for the given type.
        /// </summary>
        internal static object Deserialize(XmlDocument document, System.Type type)
        {
            object value = null;
            if (document != null)
            {
                string xmlString = document.OuterXml;
                XmlSerializer xmlSerialiser = new XmlSerializer(type);

                // Encoded as UTF-8 so non-ASCII characters are kept.
                byte[] xmlData = Encoding.UTF8.GetBytes(xmlString);
                MemoryStream memStream = new MemoryStream(xmlData);
                value = xmlSerialiser.Deserialize(memStream);
            }

            return value;
        }

        /// <summary>
        /// Returns null for a null value. It uses the runtime type rather than T, so a derived
        /// object gets its own cached serializer.
        /// </summary>
        public static XmlDocument Serialize<T>(T type)
        {
            if (type == null)
                return null;

            XmlSerializer xmlSerialiser = GetXmlSerializerOverride(type.GetType());
            MemoryStream memStream = new MemoryStream();
            xmlSerialiser.Serialize(memStream, type);
            memStream.Seek(0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument();
            document.Load(memStream);
            memStream.Close();
            return document;
        }

        /// <summary>
        /// The root element is changed from <TypeName><Properties/></TypeName> to a user selected element name
        /// </summary>
        public static XmlDocument Serialize<T>(T type, string rootElementName)
        {
            if (type == null || string.IsNullOrEmpty(rootElementName))
                return null;

            XmlSerializer xmlSerialiser = GetXmlSerializerOverride(type.GetType(), rootElementName);
            MemoryStream memStream = new MemoryStream();
            xmlSerialiser.Serialize(memStream, type);
            memStream.Seek(0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument();
            document.Load(memStream);
            memStream.Close();
            return document;
        }

        public static T Deserialize<T>(XmlDocument document)
        {
            // A null document yields default(T).
            T value = default(T);
            if (document != null)
            {
                string xmlString = document.OuterXml;
                // The root name is taken from the document itself, so any root element name is
                // accepted. Each distinct name adds its own cached serializer.
                XmlSerializer xmlSerialiser = GetXmlSerializerOverride(typeof(T), document.DocumentElement.LocalName);

                byte[] xmlData = Encoding.UTF8.GetBytes(xmlString);
                MemoryStream memStream = new MemoryStream(xmlData);
                value = (T)xmlSerialiser.Deserialize(memStream);
            }

            return value;
        }

        /// <summary>
        /// Parses the string once, only to learn the root element name, then deserializes from its
        /// UTF-8 bytes. A null string gives default(T), and malformed XML throws from LoadXml.
        /// </summary>
        public static T Deserialize<T>(string xmlString)
        {
            T value = default(T);
            if (xmlString != null)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlString);
                XmlSerializer xmlSerialiser = GetXmlSerializerOverride(typeof(T), document.DocumentElement.LocalName);

                byte[] xmlData = Encoding.UTF8.GetBytes(xmlString);
                MemoryStream memStream = new MemoryStream(xmlData);
                value = (T)xmlSerialiser.Deserialize(memStream);
            }

            return value;
        }

        /// <summary>
        /// Same as the string overload, except that the bytes handed to the serializer are
        /// big-endian UTF-32.
        /// </summary>
        public static T DeserializeUTF32<T>(string xmlString)
        {
            T value = default(T);
            if (xmlString != null)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlString);
                XmlSerializer xmlSerialiser = GetXmlSerializerOverride(typeof(T), document.DocumentElement.LocalName);

                MemoryStream memStream = new MemoryStream(new UTF32Encoding(true, true).GetBytes(xmlString));
                value = (T)xmlSerialiser.Deserialize(memStream);
            }

            return value;
        }
        /// <summary>
        /// Returns null for a null type or for one without an assembly-qualified name. Otherwise it
        /// caches a serializer whose default namespace is the XmlType namespace.
        /// </summary>
        private static XmlSerializer GetXmlSerializerOverride(Type type)
        {
            if (type == null)
                return null;

            XmlSerializer xmlSerialiser;

            string key = type.AssemblyQualifiedName;
            if (string.IsNullOrEmpty(key))
                return null;

            lock (serializers)
            {
                if (serializers.ContainsKey(key))
                {
                    xmlSerialiser = serializers[key];
                }
                else
                {
                    xmlSerialiser = new XmlSerializer(type, GetXmlTypeAttribute(type));
                    serializers.Add(key, xmlSerialiser);
                }
            }

            return xmlSerialiser;
        }


        /// <summary>
        /// Builds overrides that rename the root and give it the XmlType namespace. The serializer
        /// is cached under the type name followed by the root name. The overrides are rebuilt on
        /// every call but are used only when the key is not yet cached.
        /// </summary>
        private static XmlSerializer GetXmlSerializerOverride(Type type, string rootElementName)
        {
            XmlSerializer xmlSerialiser;

            XmlRootAttribute rootAttribute = new XmlRootAttribute();
            rootAttribute.ElementName = rootElementName;
            rootAttribute.Namespace = GetXmlTypeAttribute(type);

            XmlAttributes xmlAttributes = new XmlAttributes();
            xmlAttributes.XmlRoot = rootAttribute;

            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            xOver.Add(type, xmlAttributes);

            string key = type.AssemblyQualifiedName + rootElementName; ;
            lock (serializers)
            {
                if (serializers.ContainsKey(key))
                {
                    xmlSerialiser = serializers[key];
                }
                else
                {
                    xmlSerialiser = new XmlSerializer(type, xOver);
                    serializers.Add(key, xmlSerialiser);
                }
            }

            return xmlSerialiser;
        }

        /// <summary>
        /// Returns the namespace of the first attribute whose exact type is XmlTypeAttribute, also
        /// searching inherited attributes; subclasses of that attribute are skipped. With no match
        /// it returns an empty string.
        /// </summary>
        private static string GetXmlTypeAttribute(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(XmlTypeAttribute), true);
            string xmlTypeAttribute = string.Empty;
            foreach (var attribute in attributes)
            {
                if (typeof(XmlTypeAttribute).Equals(attribute.GetType()))
                {
                    xmlTypeAttribute = ((XmlTypeAttribute)attribute).Namespace;
                    break;
                }
            }

            return xmlTypeAttribute;
        }
    }
}

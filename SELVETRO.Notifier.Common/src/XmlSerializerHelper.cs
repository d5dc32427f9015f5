/*
 * Converts objects to and from `XmlDocument` with `XmlSerializer`. Serializing writes into a
 * `MemoryStream` and loads that stream into a document. Deserializing encodes the XML text to
 * UTF-8 bytes and reads them back. The public methods obtain serializers from a shared static
 * dictionary guarded by a lock, keyed by assembly-qualified type name plus the root element name
 * when there is one. The internal pair builds a new serializer on every call. Root names come from
 * the caller or from the document's root element, and namespaces come from the type's `XmlType`
 * attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    public class XmlSerializerHelper
    {
        /// <summary>
        /// Shared across threads. Every lookup and add happens inside `lock(serializers)`.
        /// </summary>
        static Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Not cached, and applies no root or namespace override. A null value throws when
        /// `GetType` is called.
        /// </summary>
        internal static XmlDocument Serialize(object value)
        {
            MemoryStream ms = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            serializer.Serialize(ms, value);
            ms.Seek(0, SeekOrigin.Begin);
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(ms);
            return xDoc;
        }

        internal static object Deserialize(XmlDocument document, System.Type type)
        {
            object deserializedObject = null;
            // A null document yields null rather than throwing.
            if (document != null)
            {
                string xml = document.OuterXml;
                XmlSerializer xs = new XmlSerializer(type);
                // The buffer is sized to the exact UTF-8 byte count, so the stream holds exactly
                // the document text.
                byte[] byteArray = new byte[Encoding.UTF8.GetByteCount(xml)];
                Encoding.UTF8.GetBytes(xml, 0, xml.Length, byteArray, 0);
                MemoryStream memoryStream = new MemoryStream(byteArray);
                deserializedObject = xs.Deserialize(memoryStream);
            }
            return deserializedObject;
        }

        public static XmlDocument Serialize<T>(T type)
        {
            // A null reference, or a null `Nullable`, returns null instead of an empty document.
            if (type == null)
                return null;

            // We use a cache here to improve performance
            XmlSerializer serializer = GetXmlSerializerOverride(type.GetType());

            MemoryStream ms = new MemoryStream();
            serializer.Serialize(ms, type);
            // Rewinding is required: without it, `Load` would start reading at the end of the
            // stream.
            ms.Seek(0, SeekOrigin.Begin);

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(ms);

            ms.Close();
            return xDoc;
        }

        public static XmlDocument Serialize<T>(T type, string rootElementName)
        {
            // A null object or an empty root name returns null.
            if (type == null || string.IsNullOrEmpty(rootElementName))
                return null;

            // We use a cache here to improve performance
            XmlSerializer serializer = GetXmlSerializerOverride(type.GetType(), rootElementName);

            MemoryStream ms = new MemoryStream();
            serializer.Serialize(ms, type);
            ms.Seek(0, SeekOrigin.Begin);

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(ms);

            ms.Close();
            return xDoc;
        }

        public static T Deserialize<T>(XmlDocument document)
        {
            T deserializedObject = default(T);

            if (document != null)
            {
                string xml = document.OuterXml;
                // The root name comes from the document itself, so the serializer accepts whatever
                // root element is present, and each distinct root name gets its own cache entry.
                XmlSerializer xs = GetXmlSerializerOverride(typeof(T), document.DocumentElement.LocalName);

                byte[] byteArray = new byte[Encoding.UTF8.GetByteCount(xml)];
                Encoding.UTF8.GetBytes(xml, 0, xml.Length, byteArray, 0);
                MemoryStream memoryStream = new MemoryStream(byteArray);

                deserializedObject = (T)xs.Deserialize(memoryStream);
            }

            return deserializedObject;
        }

        public static T Deserialize<T>(string xmlString)
        {
            T deserializedObject = default(T);

            if (xmlString != null)
            {
                XmlDocument xDoc = new XmlDocument();
                // The string is parsed here only to learn the root name. Malformed or empty text
                // throws `XmlException` before any deserialization starts.
                xDoc.LoadXml(xmlString);

                XmlSerializer xs = GetXmlSerializerOverride(typeof(T), xDoc.DocumentElement.LocalName);

                // Deserialization reads the original string, not the parsed document.
                byte[] byteArray = new byte[Encoding.UTF8.GetByteCount(xmlString)];
                Encoding.UTF8.GetBytes(xmlString, 0, xmlString.Length, byteArray, 0);
                MemoryStream memoryStream = new MemoryStream(byteArray);

                deserializedObject = (T)xs.Deserialize(memoryStream);
            }
            return deserializedObject;
        }

        public static XmlDocument SerializeUTF8Encoding<T>(T type, XmlSerializerNamespaces serializeNamespace)
        {
            if (type == null)
                return null;

            XmlDocument doc = null;
            // Produces indented output with an XML declaration and UTF-8 encoding.
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = System.Text.Encoding.UTF8,
            };
            MemoryStream ms = new MemoryStream();
            using (var xmlWriter = XmlWriter.Create(ms, settings))
            {
                // The caller's namespaces decide which prefixes are written. The serializer comes
                // from the per-type cache without a root override.
                GetXmlSerializerOverride(type.GetType()).Serialize(xmlWriter, type, serializeNamespace);
                ms.Seek(0, SeekOrigin.Begin);

                doc = new XmlDocument();
                doc.Load(ms);
            }

            ms.Close();
            return doc;
        }

        static XmlSerializer GetXmlSerializerOverride(System.Type type)
        {
            // A null type, or a type without an assembly-qualified name, returns null and is not
            // cached.
            if (type == null)
                return null;

            string typeinfo = type.AssemblyQualifiedName;
            if (string.IsNullOrEmpty(typeinfo))
                return null;

            XmlSerializer xmlSerializer;

            lock (serializers)
            {
                // The check and the add share one lock, so two threads asking for the same new
                // type cannot both call `Add` and hit a duplicate-key exception.
                if (serializers.ContainsKey(typeinfo))
                {
                    xmlSerializer = serializers[typeinfo];
                }
                else
                {
                    // The second argument sets the default namespace from the type's `XmlType`
                    // attribute, or the empty string when the attribute is absent.
                    xmlSerializer = new XmlSerializer(type, GetXmlTypeAttribute(type));
                    serializers.Add(typeinfo, xmlSerializer);
                }
            }

            return xmlSerializer;
        }

        static XmlSerializer GetXmlSerializerOverride(System.Type type, string rootElementName)
        {
            XmlSerializer xmlSerializer;
            // These overrides are rebuilt on every call, even on a cache hit, but they take effect
            // only when a new serializer is created.
            XmlRootAttribute xmlRootAttribute = new XmlRootAttribute();
            xmlRootAttribute.ElementName = rootElementName;
            xmlRootAttribute.Namespace = GetXmlTypeAttribute(type);
            XmlAttributes attributes = new XmlAttributes();
            attributes.XmlRoot = xmlRootAttribute;
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            overrides.Add(type, attributes);

            // The root name is appended with no separator. For example, type name "T, Asm" with
            // root "Alarm" gives the key "T, AsmAlarm", which stays distinct from the plain
            // per-type key.
            string typeinfo = type.AssemblyQualifiedName + rootElementName;

            lock (serializers)
            {
                if (serializers.ContainsKey(typeinfo))
                {
                    xmlSerializer = serializers[typeinfo];
                }
                else
                {
                    xmlSerializer = new XmlSerializer(type, overrides);
                    serializers.Add(typeinfo, xmlSerializer);
                }
            }

            return xmlSerializer;
        }

        /// <summary>
        /// Searches the type and its ancestors because `inherit` is true, and returns the
        /// `Namespace` of the first `XmlTypeAttribute` found. That value is null if the attribute
        /// sets none, and the result is the empty string when no attribute exists.
        /// </summary>
        static string GetXmlTypeAttribute(System.Type type)
        {
            object[] attrs = type.GetCustomAttributes(typeof(XmlTypeAttribute), true);
            string namespaceStr = string.Empty;

            foreach (var attr in attrs)
            {
                // The exact-type comparison skips any subclass of `XmlTypeAttribute`.
                if (typeof(XmlTypeAttribute).Equals(attr.GetType()))
                {
                    namespaceStr = ((XmlTypeAttribute)attr).Namespace;
                    break;
                }
            }
            return namespaceStr;
        }
    }
}

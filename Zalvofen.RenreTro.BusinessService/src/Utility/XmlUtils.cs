using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class XmlUtils
    {
        /// <summary>
        /// Reads, one at a time, the elements of the given local name (and namespace, when one is
        /// given) from an XML file (isFile) or from XML text.
        /// </summary>
        internal static IEnumerable<XElement> StreamElements(bool isFile, string source, string namespaceUri, string elementName)
        {
            using (XmlReader reader = isFile ? XmlReader.Create(source) : XmlReader.Create(new StringReader(source)))
            {
                reader.MoveToContent();
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == elementName
                        && (namespaceUri == null || reader.NamespaceURI == namespaceUri))
                        yield return (XElement)XNode.ReadFrom(reader);
                    else
                        reader.Read();
                }
            }
        }
    }
}

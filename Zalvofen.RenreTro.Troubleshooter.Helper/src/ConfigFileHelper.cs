/*
 * Reads the connectionString attribute of the entry that Constants.ConnectionStringXPath selects
 * from an XML config file. A missing file or a missing entry gives an empty string.
 */
using System.IO;
using System.Xml;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    class ConfigFileHelper
    {
        internal static string GetConnectionString(string configFileName)
        {
            XmlNode node = null;
            if (File.Exists(configFileName))
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities that the file references are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFileName);
                node = xmlDoc.SelectSingleNode(Constants.ConnectionStringXPath);
            }
            if (node != null && node.Attributes != null) 
                return node.Attributes["connectionString"].InnerText;
            return string.Empty;
        }
    }
}

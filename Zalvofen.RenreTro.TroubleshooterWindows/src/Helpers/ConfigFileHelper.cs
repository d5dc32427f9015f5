/*
 * Reads the connection string named RenreTroConnectionString from an XML .config file and returns
 * its connectionString attribute, or an empty string when the file or the add element is missing.
 */
using System.IO;
using System.Xml;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class ConfigFileHelper
    {
        internal static string GetConnectionString(string configFileName)
        {
            XmlNode connectionStringNode = null;
            if(File.Exists(configFileName))
            {
                XmlDocument loadXmlDoc = new XmlDocument();
                // A null XmlResolver stops external DTDs and entities from being fetched while the
                // file loads.
                loadXmlDoc.XmlResolver = null;
                loadXmlDoc.Load(configFileName);
                connectionStringNode = loadXmlDoc.SelectSingleNode(Constants.ConnectionStringXPath);
            }
            if (connectionStringNode != null && connectionStringNode.Attributes != null)
            {
                return connectionStringNode.Attributes["connectionString"].InnerText;
            }
            return string.Empty;
        }
    }
}

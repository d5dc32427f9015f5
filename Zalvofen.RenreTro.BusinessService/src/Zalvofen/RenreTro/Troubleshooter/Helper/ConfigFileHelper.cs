using System.IO;
using System.Xml;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class ConfigFileHelper
    {
        #region GetConnectionString
        /// <summary>
        /// Returns string.Empty, never null, when the file is missing or has no
        /// RenreTroConnectionString entry. A malformed file makes Load throw.
        /// </summary>
        internal static string GetConnectionString(string configFileName)
        {
            XmlNode connectionString = null;
            if (File.Exists(configFileName))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(configFileName);
                connectionString = doc.SelectSingleNode(Constants.ConnectionStringXPath);
            }

            if (connectionString != null && connectionString.Attributes != null)
            {
                return connectionString.Attributes["connectionString"].InnerText;
            }

            return string.Empty;
        }
        #endregion
    }
}

using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Xml.Linq;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    internal partial class TrackingMessagesInstancesQueries
    {
        /// <summary>
        /// The context properties and part names of a tracked message, read from the context file that
        /// MSBTS_TrackedMessageInstance2.SaveToFile writes (&lt;message id&gt;_context.xml) into a temporary folder.
        /// Returns null when the message is not found.
        /// </summary>
        private MessageContextProperties ops_LoadTrackedMessageContext(Guid messageId, int spoolId, out MessagePartNames partNames)
        {
            partNames = null;
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                string filter = string.Format("MessageInstanceID='{0}'", messageId.ToString("B"));
                foreach (ManagementBaseObject message in new WmiProvider(environmentSettings.mgmtDbSqlInstanceName, environmentSettings.mgmtDbName).SelectRemote("MSBTS_TrackedMessageInstance2", filter))
                {
                    ((ManagementObject)message).InvokeMethod("SaveToFile", new object[] { string.Format("{0}\\", folder) });
                    break;
                }

                string contextFile = Directory.GetFiles(folder, "*_context.xml").FirstOrDefault();
                if (contextFile == null)
                {
                    return null;
                }

                XElement messageInfo = XElement.Load(contextFile);
                var contextProperties = new MessageContextProperties();
                contextProperties.AddRange(messageInfo.Descendants("Property").Select(p => new MessageContextProperty
                {
                    Name = (string)p.Attribute("Name"),
                    Namespace = (string)p.Attribute("Namespace"),
                    Value = (string)p.Attribute("Value")
                }));
                partNames = new MessagePartNames();
                partNames.AddRange(messageInfo.Descendants("MessagePart").Select(p => (string)p.Attribute("Name")));
                return contextProperties;
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

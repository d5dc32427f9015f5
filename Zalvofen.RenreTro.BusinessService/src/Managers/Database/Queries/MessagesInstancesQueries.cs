/*
 * Loads message instances from every message box database of the group, maps them to display
 * objects, and reads one message's context and parts. A query's filter descriptors become an
 * ops_LoadMessagesParameter, and GetSqlCommand turns it into the procedure call. GetMessages runs
 * that call on each message box and merges the rows, while MapMessageInstance fills names and
 * status texts from lookup tables loaded once per call. Context and part reads share one pattern:
 * SaveMessageToTemporaryFolder writes the message to a fresh folder, LoadMessageInfo reads its
 * context XML, and a finally block deletes the folder whatever happens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Xml.Linq;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;
using MessageStatus = Zalvofen.RenreTro.BusinessService.Query.MessageStatus;
using ServiceInstanceStatus = Zalvofen.RenreTro.BusinessService.Query.ServiceInstanceStatus;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    /// <summary>
    /// Message instances of every message box of the group, read with the message box procedure
    /// ops_LoadMessages, whose parameters are taken from the query's filter descriptors. A
    /// message's context and parts are read through the group's WMI provider, which saves the
    /// message (its context file and one file per part) into a temporary folder.
    /// </summary>
    public class MessagesInstancesQueries
    {
        /// <summary>
        /// Upper bound on the characters of part content returned by GetMessagePart; longer content
        /// is cut and flagged as not parsed.
        /// </summary>
        private const int MaxPartLength = 50000;

        /// <summary>
        /// Environment whose management database locates the message boxes and the WMI provider; it
        /// is kept for the life of the object.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        public MessagesInstancesQueries(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
        }

        public MessageInstances GetAllMessages(QueryRequest query, int maxMatches)
        {
            // The service name table is passed so that a ServiceName filter can be turned into a
            // service type id. maxMatches caps both each database's result and the merged list.
            return GetMessages(GetParametersForMessages(query.compositeFilter, ServiceInstancesQueries.LoadServiceNames(new CommonQueries(settings)), maxMatches), maxMatches);
        }

        /// <summary>
        /// The messages of one service instance on the given host.
        /// </summary>
        public MessageInstances GetAllMessages(Guid instanceId, string hostName)
        {
            // int.MaxValue leaves both counts effectively unbounded, so every message of the
            // instance comes back.
            var parameter = new ops_LoadMessagesParameter { instanceId = instanceId, maxMatches = int.MaxValue, messageCount = int.MaxValue };
            // With no host name, hostName stays null and is sent as DBNull, and the host operator
            // keeps its default.
            if (!string.IsNullOrEmpty(hostName))
            {
                parameter.hostName = hostName;
                parameter.hostOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(FilterOperator.IsEqualTo);
            }
            return GetMessages(parameter, int.MaxValue);
        }

        internal MessageContextProperties GetContextProperties(Guid messageId, out MessagePartNames partNames)
        {
            // LoadSavedContext gives null when no message was saved. The two lines after turn that
            // into empty collections, so callers never get null.
            MessageContextProperties contextProperties = LoadSavedContext(settings, "MSBTS_MessageInstance", messageId, out partNames);
            partNames = partNames ?? new MessagePartNames();
            return contextProperties ?? new MessageContextProperties();
        }

        /// <summary>
        /// The context properties and part names of a message saved through the WMI class (the message box's or
        /// the tracked one); null when nothing was saved.
        /// </summary>
        internal static MessageContextProperties LoadSavedContext(BizTalkEnvironmentSetting settings, string wmiClass, Guid messageId, out MessagePartNames partNames)
        {
            // Assigned first because an out parameter must be set before the early null return
            // below.
            partNames = null;
            string folder = SaveMessageToTemporaryFolder(settings, wmiClass, messageId);
            // The try starts right after the folder exists, so the finally removes it even when
            // reading or parsing the XML throws.
            try
            {
                XElement messageInfo = LoadMessageInfo(folder);
                if (messageInfo == null)
                {
                    return null;
                }
                var contextProperties = new MessageContextProperties();
                // Descendants finds Property elements at any depth. A missing attribute reads as
                // null through the explicit string cast instead of throwing.
                contextProperties.AddRange(messageInfo.Descendants("Property").Select(p => new MessageContextProperty
                {
                    Name = (string)p.Attribute("Name"),
                    Namespace = (string)p.Attribute("Namespace"),
                    Value = (string)p.Attribute("Value")
                }));
                partNames = new MessagePartNames();
                // Part names keep the order of the MessagePart elements in the context file.
                partNames.AddRange(messageInfo.Descendants("MessagePart").Select(p => (string)p.Attribute("Name")));
                return contextProperties;
            }
            finally
            {
                // The recursive delete removes the context file and every part file along with the
                // folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The named part of a message; text that starts with '&lt;' and ends with '&gt;' counts as
        /// XML, other text without runs of NUL characters as flat file, the rest as binary (no
        /// content). Content over 50000 characters is cut. Null when the message has no such part.
        /// </summary>
        internal MessagePart GetMessagePart(Guid messageId, string partName)
        {
            string folder = SaveMessageToTemporaryFolder(settings, "MSBTS_MessageInstance", messageId);
            try
            {
                XElement messageInfo = LoadMessageInfo(folder);
                // The match on the Name attribute is exact and case-sensitive, and the first
                // matching part wins.
                XElement partInfo = messageInfo == null ? null : messageInfo.Descendants("MessagePart").FirstOrDefault(p => (string)p.Attribute("Name") == partName);
                if (partInfo == null)
                {
                    return null;
                }

                // These defaults are what the caller sees if reading the file throws: empty
                // content, Unknown type and the exception message as the error.
                var part = new MessagePart { Name = partName, PartID = (string)partInfo.Attribute("ID"), Content = string.Empty, PartContentType = PartContentType.Unknown };
                try
                {
                    // The part file is named by the FileName attribute and lives in the same
                    // folder. ReadAllText decodes by byte order mark, otherwise as UTF-8.
                    string content = File.ReadAllText(Path.Combine(folder, (string)partInfo.Attribute("FileName")));
                    // No trimming is done: "<a/>" counts as XML, while the same text with a
                    // leading space or a trailing newline falls through to the flat file test.
                    if (content.StartsWith("<") && content.EndsWith(">"))
                    {
                        part.IsParsed = true;
                        part.PartContentType = PartContentType.Xml;
                    }
                    else if (!content.Contains("\0\0\0\0"))
                    {
                        part.IsParsed = true;
                        part.PartContentType = PartContentType.FlatFile;
                    }
                    else
                    {
                        part.ParseError = "Unable to parse the content, possibly binary data";
                        // Clearing binary content keeps it out of the length check and out of the
                        // result.
                        content = string.Empty;
                    }

                    // Truncation applies to XML and flat file alike. Its message replaces any
                    // earlier error, and IsParsed is reset to false.
                    if (content.Length > MaxPartLength)
                    {
                        part.IsParsed = false;
                        content = content.Substring(0, MaxPartLength - 1);
                        part.ParseError = "Content truncated, since it was more than 50000 chars";
                    }
                    part.Content = content;
                }
                catch (Exception exception)
                {
                    part.IsParsed = false;
                    part.ParseError = exception.Message;
                }
                return part;
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The ops_LoadMessages parameters for a message query; each descriptor sets its value and
        /// operator, a later one for the same member replacing an earlier one. Statuses and
        /// service class are bit sets compared with the bitwise-AND operator ("not equal" sends the
        /// complement set); the creation time gives the from/until bounds; the service name is sent
        /// as the id of the first service whose name contains it, or an id matching nothing.
        /// </summary>
        internal static ops_LoadMessagesParameter GetParametersForMessages(CompositeFilter filter, IDictionary<Guid, string> serviceNames, int maxMatches)
        {
            // The one maxMatches value is used for both the match limit and the message count.
            var parameter = new ops_LoadMessagesParameter { maxMatches = maxMatches, messageCount = maxMatches };
            // Without descriptors only the limits are set, so the procedure applies no filter.
            if (filter == null || filter.filterDescriptorCollection == null)
            {
                return parameter;
            }

            foreach (FilterDescriptor desc in filter.filterDescriptorCollection)
            {
                if (desc.member == PropertyAliases.ServiceInstanceID)
                {
                    // The value must be a GUID string, otherwise new Guid throws FormatException
                    // and the whole query fails. The same holds for MessageID and ServiceTypeID.
                    parameter.instanceId = new Guid(desc.value);
                }
                else if (desc.member == PropertyAliases.MessageID)
                {
                    parameter.messageId = new Guid(desc.value);
                }
                else if (desc.member == PropertyAliases.HostName)
                {
                    parameter.hostName = desc.value;
                    parameter.hostOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ServiceClass)
                {
                    // The descriptor's own operator only picks which conversion runs. The operator
                    // sent is always bitwise AND, which tests the row's value against the bit set.
                    parameter.serviceClass = (int)(desc.filterOperator == FilterOperator.IsNotEqualTo
                        ? CommonQueries.ConvertServiceClassNotEqualsConstantToEnum(desc.value)
                        : CommonQueries.ConvertServiceClassConstantToEnum(desc.value));
                    parameter.serviceClassOperator = (int)Operator.BitWiseAND;
                }
                else if (desc.member == PropertyAliases.ServiceName)
                {
                    // Contains is an ordinal, case-sensitive substring test, so "Order" matches
                    // "ProcessOrder" but not "processorder". Which match counts as first follows
                    // the dictionary's enumeration order.
                    var matchedNames = serviceNames.Where(c => c.Value.Contains(desc.value)).Select(c => c.Key).ToList();
                    parameter.serviceType = matchedNames.Any() ? matchedNames.First() : new Guid("11111111-1111-1111-1111-111111111111");
                    parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ServiceTypeID)
                {
                    // ServiceName and ServiceTypeID write the same two fields, so whichever
                    // descriptor comes later decides the service type filter.
                    parameter.serviceType = new Guid(desc.value);
                    parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.InstanceStatus)
                {
                    parameter.instanceStatus = (int)(desc.filterOperator == FilterOperator.IsNotEqualTo
                        ? CommonQueries.ConvertServiceInstanceStatusNotEqualsConstantToEnum(desc.value)
                        : CommonQueries.ConvertServiceInstanceStatusConstantToEnum(desc.value));
                    parameter.instanceStatusOperator = (int)Operator.BitWiseAND;
                }
                else if (desc.member == PropertyAliases.MessageStatus)
                {
                    // Unlike service class and instance status, the operator goes into the
                    // conversion itself rather than choosing between two conversions.
                    parameter.messageStatus = (int)CommonQueries.ConvertMessageStatusConstantToEnum(desc.value, desc.filterOperator);
                    parameter.messageStatusOperator = (int)Operator.BitWiseAND;
                }
                else if (desc.member == PropertyAliases.MessageType)
                {
                    parameter.messageType = desc.value;
                    parameter.messageTypeOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.CreationTime)
                {
                    // Only the ">=" operator sets the lower bound; every other operator sets the
                    // upper bound. Values are parsed with the invariant culture so the server's
                    // culture does not change their meaning, and text that does not parse throws
                    // FormatException.
                    if (CommonQueries.ConvertDateTimeOperator(desc.filterOperator) == ">=")
                        parameter.startFrom = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                    else
                        parameter.startUntil = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                }
                else if (desc.member == PropertyAliases.ErrorCode)
                {
                    parameter.errorCode = desc.value;
                    parameter.errorCodeOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ErrorDescription)
                {
                    parameter.errorDescription = desc.value;
                    parameter.errorDescriptionOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.URI)
                {
                    parameter.uri = desc.value;
                    parameter.uriOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ErrorAdapter)
                {
                    parameter.adapter = desc.value;
                    parameter.adapterOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
            }
            // Descriptors for members not handled above are ignored without error.
            return parameter;
        }

        private MessageInstances GetMessages(ops_LoadMessagesParameter parameter, int maxMatches)
        {
            // Every message box gets the same parameters, and the multi message box flag is 1 only
            // when the group has more than one.
            MessageBoxDatabases msgBoxDbs = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings);
            var commonQueries = new CommonQueries(settings);
            // The name tables are loaded once per call and shared by every mapped row.
            Dictionary<Guid, string> serviceNames = ServiceInstancesQueries.LoadServiceNames(commonQueries);
            Dictionary<Guid, string> serviceClassNames = commonQueries.LoadServiceClassNames();
            parameter.multiMessageBox = msgBoxDbs.Count > 1 ? 1 : 0;

            var messages = new List<MessageInstance>();
            foreach (MessageBoxDatabase msgBoxDb in msgBoxDbs)
            {
                // A new command is built for each database, so no SqlCommand is reused across
                // executions.
                DataTable dt = new DatabaseManager().ExecuteSQLQuery(msgBoxDb.sqlInstanceName, msgBoxDb.name, GetSqlCommand(parameter));
                foreach (DataRow row in dt.Rows)
                {
                    messages.Add(MapMessageInstance(row, msgBoxDb, serviceNames, serviceClassNames));
                }
            }

            var result = new MessageInstances();
            // Rows from all boxes are merged before the limit applies. With maxMatches 100 and two
            // boxes each returning 100 rows, 200 rows are sorted and the first 100 kept. The sort
            // compares the CreationTime strings, not DateTime values.
            result.AddRange(messages.OrderByDescending(m => m.CreationTime).Take(maxMatches));
            return result;
        }

        private static SqlCommand GetSqlCommand(ops_LoadMessagesParameter parameter)
        {
            SqlCommand cmd = new SqlCommand("ops_LoadMessages") { CommandType = CommandType.StoredProcedure };
            // Names must match the parameters of ops_LoadMessages exactly. SqlClient binds them by
            // name, so their order here does not matter.
            cmd.Parameters.AddWithValue("@uidAccessorID", parameter.accessorGuid);
            cmd.Parameters.AddWithValue("@fMultiMessagebox", parameter.multiMessageBox);
            cmd.Parameters.AddWithValue("@uidInstanceID", parameter.instanceId);
            cmd.Parameters.AddWithValue("@uidMessageID", parameter.messageId);
            cmd.Parameters.AddWithValue("@uidReferenceID", parameter.referenceId);
            // String filters left null are sent as DBNull, since SqlClient treats a null value as
            // a parameter not supplied.
            cmd.Parameters.AddWithValue("@nvcHost", (object)parameter.hostName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snHostOperator", parameter.hostOperator);
            cmd.Parameters.AddWithValue("@nServiceClass", parameter.serviceClass);
            cmd.Parameters.AddWithValue("@snServiceClassOperator", parameter.serviceClassOperator);
            cmd.Parameters.AddWithValue("@uidServiceType", parameter.serviceType);
            cmd.Parameters.AddWithValue("@snServiceTypeOperator", parameter.serviceTypeOpeartor);
            cmd.Parameters.AddWithValue("@nInstanceStatus", parameter.instanceStatus);
            cmd.Parameters.AddWithValue("@snInstanceStatusOperator", parameter.instanceStatusOperator);
            cmd.Parameters.AddWithValue("@dtStartFrom", ServiceInstancesQueries.DateOrNull(parameter.startFrom));
            cmd.Parameters.AddWithValue("@dtStartUntil", ServiceInstancesQueries.DateOrNull(parameter.startUntil));
            cmd.Parameters.AddWithValue("@nvcErrorCode", (object)parameter.errorCode ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snErrorCodeOperator", parameter.errorCodeOperator);
            cmd.Parameters.AddWithValue("@nvcErrorDescription", (object)parameter.errorDescription ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snErrorDescriptionOperator", parameter.errorDescriptionOperator);
            cmd.Parameters.AddWithValue("@nMessageStatus", parameter.messageStatus);
            cmd.Parameters.AddWithValue("@snMessageStatusOperator", parameter.messageStatusOperator);
            cmd.Parameters.AddWithValue("@nvcMessageType", (object)parameter.messageType ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snMessageTypeOperator", parameter.messageTypeOperator);
            cmd.Parameters.AddWithValue("@nvcURI", (object)parameter.uri ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snURIOperator", parameter.uriOpeartor);
            cmd.Parameters.AddWithValue("@nvcAdapter", (object)parameter.adapter ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snAdapterOperator", parameter.adapterOperator);
            cmd.Parameters.AddWithValue("@nMaxMatches", parameter.maxMatches);
            cmd.Parameters.AddWithValue("@nMessageCount", parameter.messageCount);
            return cmd;
        }

        private static MessageInstance MapMessageInstance(DataRow row, MessageBoxDatabase msgBoxDb, IDictionary<Guid, string> serviceNames, IDictionary<Guid, string> serviceClassNames)
        {
            // Every column read goes through ServiceInstancesQueries.Column. Convert.ToString
            // turns a null or DBNull into an empty string, so the string fields below are never
            // null.
            Func<string, object> column = name => ServiceInstancesQueries.Column(row, name);
            // MsgBoxServer and MsgBoxDB record which message box each row came from. HostName is
            // read from the nvcApplicationName column, and a missing creation time gets the
            // helper's base time string.
            var message = new MessageInstance
            {
                MsgBoxServer = msgBoxDb.sqlInstanceName,
                MsgBoxDB = msgBoxDb.name,
                MessageID = Convert.ToString(column("uidMessageID")),
                MessageType = Convert.ToString(column("nvcMessageType")),
                PartCount = Convert.ToString(column("nPartCount")),
                BodyPartName = Convert.ToString(column("nvcBodyPartName")),
                HostName = Convert.ToString(column("nvcApplicationName")),
                Adapter = Convert.ToString(column("nvcAdapter")),
                URI = Convert.ToString(column("nvcURI")),
                ErrorCode = Convert.ToString(column("nvcErrorID")),
                ErrorDescription = Convert.ToString(column("nvcErrorDescription")),
                RetryCount = Convert.ToString(column("nRetryCount")),
                Submitter = Convert.ToString(column("nvcSubmitter")),
                OriginatorSecurityID = Convert.ToString(column("nvcOriginatorSID")),
                OriginatorPartyID = Convert.ToString(column("nvcOriginatorPID")),
                ServiceTypeID = Convert.ToString(column("uidServiceID")),
                ServiceClassID = Convert.ToString(column("uidClassID")),
                ServiceInstanceID = Convert.ToString(column("uidInstanceID")),
                CreationTime = column("dtCreated") != null ? Helper.ConvertToUTCDateTimeString(column("dtCreated")) : Helper.GetBaseUTCDateTimeString()
            };

            Guid id;
            // An id that is empty, not a GUID, or absent from the lookup shows as "NA".
            message.ServiceName = Guid.TryParse(message.ServiceTypeID, out id) && serviceNames.ContainsKey(id) ? serviceNames[id] : "NA";
            message.ServiceClass = Guid.TryParse(message.ServiceClassID, out id) && serviceClassNames.ContainsKey(id) ? serviceClassNames[id] : "NA";

            // When nStatus or nState is null, the matching status fields keep their defaults.
            // Otherwise the raw number is cast to the query enum and then turned into a display
            // enum and a text.
            if (column("nStatus") != null)
            {
                var status = (MessageStatus)Convert.ToInt32(column("nStatus"));
                message.MessageStatus = CommonQueries.ConvertMessageStatusEnumToDisplayEnum(status);
                message.MessageStatusDisplayText = CommonQueries.ConvertMessageStatusEnumToString(status);
            }
            if (column("nState") != null)
            {
                var state = (ServiceInstanceStatus)Convert.ToInt32(column("nState"));
                message.ServiceStatus = CommonQueries.ConvertServiceInstanceStatusEnumToDisplayEnum(state);
                message.ServiceStatusDisplayText = CommonQueries.ConvertServiceInstanceStatusEnumToString(state);
            }
            return message;
        }

        /// <summary>
        /// Saves the message through the WMI class's SaveToFile into a new temporary folder, which the caller deletes.
        /// </summary>
        private static string SaveMessageToTemporaryFolder(BizTalkEnvironmentSetting settings, string wmiClass, Guid messageId)
        {
            // A new GUID names the folder, so concurrent calls never write into the same folder.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The B format encloses the hyphenated GUID in braces, and it sits quoted inside the
            // WQL filter.
            string filter = string.Format("MessageInstanceID='{0}'", messageId.ToString("B"));
            // Only the first returned instance is saved. When none matches, the folder stays empty
            // and LoadMessageInfo later returns null.
            foreach (ManagementBaseObject message in new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName).SelectRemote(wmiClass, filter))
            {
                ((ManagementObject)message).InvokeMethod("SaveToFile", new object[] { string.Format("{0}\\", folder) });
                break;
            }
            return folder;
        }

        // The context file written beside the parts (<message id>_context.xml); null when nothing was saved.
        private static XElement LoadMessageInfo(string folder)
        {
            // If several context files were written, the first one the directory listing returns
            // is used.
            string contextFile = Directory.GetFiles(folder, "*_context.xml").FirstOrDefault();
            return contextFile == null ? null : XElement.Load(contextFile);
        }
    }
}

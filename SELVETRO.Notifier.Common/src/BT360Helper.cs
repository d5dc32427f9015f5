/*
 * Builds alarm notification content from monitoring results held in a dictionary keyed by group
 * type. The constructor stores the results, environment, alarm, message type and output format,
 * and no method changes them, so the public methods can be called in any order and repeatedly.
 * Every path walks the dictionary in ascending key order. GetMessageList flattens each group into
 * Message, MonitorDetails and Description objects, which are serialized to JSON or XML or laid out
 * by GenerateReport as HTML tables inside an embedded template. The two text formats are written
 * straight from the monitor objects by ToText and ToHtmlText.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Net.Http;
using System.Xml;
using SELVETRO.Notifier.Common;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace SELVETRO.Notifier.Common
{
    public class BT360Helper
    {
        /// <summary>
        /// Never modified here and always read through OrderBy on the key, so output follows the
        /// enum's numeric order rather than insertion order.
        /// </summary>
        private Dictionary<MonitorGroupTypeName, MonitorGroupData> _Notifications;
        private BizTalkEnvironment _Environment;
        private Alarm _Alarm;
        private MessageType _MessageType;
        private MessageFormat _MessageFormat;
        /// <summary>
        /// Only the arguments are stored. With no type or format given, a call produces the
        /// consolidated plain-text message of every group. No argument is checked for null, so a
        /// null dictionary fails only when a method iterates it.
        /// </summary>
        public BT360Helper(Dictionary<MonitorGroupTypeName, MonitorGroupData> notifications, BizTalkEnvironment environment, Alarm alarm, MessageType messageType = MessageType.ConsolidatedMessage, MessageFormat messageFormat = MessageFormat.Text)
        {
            _Notifications = notifications;
            _Environment = environment;
            _Alarm = alarm;
            _MessageType = messageType;
            _MessageFormat = messageFormat;
        }

        /// <summary>
        /// The message type picks which groups are included and the format picks the layout. Each
        /// single-type case goes through FormatMessage, which keeps only the matching dictionary
        /// key. If that key is absent, the text formats give an empty string and JSON gives "[]".
        /// </summary>
        public string GetNotificationMessage()
        {
            string notificationMessage = string.Empty;

            switch (_MessageType)
            {
                case MessageType.Application:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.Application);
                        break;
                    }
                case MessageType.BizTalk:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.BizTalk);
                        break;
                    }
                case MessageType.SqlServer:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.SqlServer);
                        break;
                    }
                case MessageType.SqlServerInstance:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.SqlServerInstance);
                        break;
                    }
                case MessageType.BizTalkEnvironment:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.BizTalkEnvironment);
                        break;
                    }
                case MessageType.Queues:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.Queues);
                        break;
                    }
                case MessageType.AzureServices:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.AzureServices);
                        break;
                    }
                case MessageType.Servers:
                    {
                        notificationMessage = FormatMessage(MonitorGroupTypeName.Servers);
                        break;
                    }

                // Repeats FormatMessage's format dispatch but passes true, so the Unknown key is
                // ignored and every group is included. A format outside these five leaves the
                // message empty.
                case MessageType.ConsolidatedMessage:
                    {
                        if (_MessageFormat == MessageFormat.Text)
                            notificationMessage = GetTextMessage(MonitorGroupTypeName.Unknown, true);
                        else if (_MessageFormat == MessageFormat.Json)
                            notificationMessage = ToJson(GetClubbedMessage(MonitorGroupTypeName.Unknown, true));
                        else if (_MessageFormat == MessageFormat.Xml)
                            notificationMessage = ToXml(GetClubbedMessage(MonitorGroupTypeName.Unknown, true));
                        else if (_MessageFormat == MessageFormat.Html)
                            notificationMessage = ToHtml(GetClubbedMessage(MonitorGroupTypeName.Unknown, true));
                        else if (_MessageFormat == MessageFormat.HtmlText)
                            notificationMessage = GetHtmlTextMessage(MonitorGroupTypeName.Unknown, true);
                        break;
                    }
            }
            // A message type handled by no case above also returns the empty string.
            return notificationMessage;
        }

        /// <summary>
        /// Returns structured messages instead of a string. A group is taken when its name parses
        /// to the current message type, or always in consolidated mode. The parse runs before that
        /// check, so even in consolidated mode a group name that is null or matches no MessageType
        /// member throws from Enum.Parse. Matching uses the group's name, not its dictionary key.
        /// </summary>
        public List<Message> GetNotificationMessageList()
        {
            List<Message> messageArray = new List<Message>();
            foreach (KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification in _Notifications.OrderBy(n => n.Key))
            {
                if (BT360Helper.ParseEnum<MessageType>(notification.Value.name) == _MessageType)
                    messageArray.AddRange(GetMessageList(notification));
                else
                {
                    if (_MessageType == MessageType.ConsolidatedMessage)
                    {
                        messageArray.AddRange(GetMessageList(notification));
                    }
                }
            }
            return messageArray;
        }

        /// <summary>
        /// Shared by the single-type cases. It returns an empty string for a format it does not
        /// know.
        /// </summary>
        private string FormatMessage(MonitorGroupTypeName type)
        {
            if (_MessageFormat == MessageFormat.Text)
                return GetTextMessage(type, false);
            else if (_MessageFormat == MessageFormat.Json)
                return ToJson(GetClubbedMessage(type, false));
            else if (_MessageFormat == MessageFormat.Xml)
                return ToXml(GetClubbedMessage(type, false));
            else if (_MessageFormat == MessageFormat.Html)
                return ToHtml(GetClubbedMessage(type, false));
            else if (_MessageFormat == MessageFormat.HtmlText)
                return GetHtmlTextMessage(type, false);
            else
                return string.Empty;
        }

        /// <summary>
        /// Concatenates the ToText blocks of the chosen group, or of every group in key order when
        /// consolidated; type is not consulted in that case. Groups are kept apart only by the
        /// dashed line that ends each ToText block.
        /// </summary>
        private string GetTextMessage(MonitorGroupTypeName type, bool IsConsolidated)
        {
            string message = string.Empty;
            foreach (KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification in _Notifications.OrderBy(n => n.Key))
            {
                if (IsConsolidated)
                {
                    message += ToText(notification);
                }
                else
                {
                    if (notification.Key == type)
                        message += ToText(notification);
                }
            }

            return message;
        }

        /// <summary>
        /// Same selection as GetTextMessage, but built from ToHtmlText blocks.
        /// </summary>
        private string GetHtmlTextMessage(MonitorGroupTypeName type, bool IsConsolidated)
        {
            string message = string.Empty;
            foreach (KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification in _Notifications.OrderBy(n => n.Key))
            {
                if (IsConsolidated)
                {
                    message += ToHtmlText(notification);
                }
                else
                {
                    if (notification.Key == type)
                        message += ToHtmlText(notification);
                }
            }
            return message;
        }

        /// <summary>
        /// Same selection again, but it collects Message objects for the serializers and the HTML
        /// report. A dictionary holds at most one value per key, so a single-type call yields the
        /// groups of one entry only.
        /// </summary>
        private List<Message> GetClubbedMessage(MonitorGroupTypeName type, bool IsConsolidated)
        {
            List<Message> messageArray = new List<Message>();
            foreach (KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification in _Notifications.OrderBy(n => n.Key))
            {
                if (IsConsolidated)
                {
                    messageArray.AddRange(GetMessageList(notification));
                }
                else
                {
                    if (notification.Key == type)
                        messageArray.AddRange(GetMessageList(notification));
                }
            }
            return messageArray;
        }

        public List<Message> fetchErrorAndWarningOnly()
        {
            List<Message> messageArray = new List<Message>();
            foreach (KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification in _Notifications.OrderBy(n => n.Key))
            {
                messageArray.AddRange(GetMessageList(notification));                
            }
            return messageArray;
        }

        /// <summary>
        /// Turns one entry into one Message per monitor group, each holding one MonitorDetails per
        /// monitor. Statuses and issue types become strings through ToString. DataTableToHTML later
        /// compares those strings with words such as Healthy and Error.
        /// </summary>
        private List<Message> GetMessageList(KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification)
        {
            List<Message> messageArray = new List<Message>();
            foreach (MonitorGroup monitorGroup in notification.Value.monitorGroups)
            {
                Message message = new Message
                {
                    artifactName = notification.Value.name,
                    monitorGroupName = monitorGroup.name,
                    monitorGroupStatus = monitorGroup.monitorStatus.ToString(),
                    monitors = new List<MonitorDetails>()
                };

                foreach (Monitor monitor in monitorGroup.monitors)
                {
                    MonitorDetails monitorDetail = new MonitorDetails
                    {
                        monitorGroupName = monitorGroup.name,
                        monitorName = monitor.name,
                        monitorStatus = monitor.monitorStatus.ToString(),
                        messages = new List<Description>(),
                        monitorErrorDescriptions = new List<MonitorErrorDescription>()
                    };
                    // A monitor with null issues keeps empty lists rather than null, so
                    // GenerateReport can read messages.Count.
                    if (monitor.issues != null)
                    {
                        foreach (Issue issue in monitor.issues)
                        {
                            Description description = new Description
                            {
                                type = issue.type.ToString(),
                                description = issue.description,
                                optionalDetails = issue.optionalDetails,
                            };

                            monitorDetail.messages.Add(description);

                            // Error descriptions from all issues of a monitor are merged into one
                            // list on the MonitorDetails, so it is lost which issue each came
                            // from.
                            if (issue.monitoringErrorDescriptions != null)
                            {
                                monitorDetail.monitorErrorDescriptions.AddRange(issue.monitoringErrorDescriptions);
                            }
                        }
                    }

                    message.monitors.Add(monitorDetail);

                }
                messageArray.Add(message);
            }
            return messageArray;
        }

        /// <summary>
        /// Example: group G1 of entry Queues in status Warning, with monitor M1 in Warning, issue
        /// "depth high" and an error description with key K, count 3 and value V. This gives "G1 -
        /// Queues status - Warning", "\n - M1 status - Warning", "\n\t Issue(s):\n", "\t  - depth
        /// high\n" and " K (3) -&gt; V \n", then the dashed separator line.
        /// </summary>
        private string ToText(KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification)
        {
            string message = string.Empty;
            foreach (MonitorGroup monitorGroup in notification.Value.monitorGroups)
            {
                message += string.Format("{0} - {1} status - {2}", monitorGroup.name, notification.Value.name, monitorGroup.monitorStatus);
                if (monitorGroup.monitors != null)
                {
                    foreach (Monitor monitor in monitorGroup.monitors)
                    {
                        message += string.Format("\n - {0} status - {1}", monitor.name, monitor.monitorStatus);

                        if (monitor.issues != null)
                        {
                            // The heading appears only when there is at least one issue; an empty
                            // non-null list adds nothing.
                            if (monitor.issues.Count > 0)
                            {
                                message += "\n\t Issue(s):\n";
                            }
                            foreach (Issue issue in monitor.issues)
                            {
                                message += "\t  - " + issue.description + "\n";

                                if (issue.monitoringErrorDescriptions != null)
                                {
                                    foreach (MonitorErrorDescription description in issue.monitoringErrorDescriptions)
                                    {
                                        message += string.Format(" {0} ({1}) -> {2} \n", description.key, description.count, description.value);
                                    }
                                }

                            }
                        }
                    }
                }
                // Every monitor group ends with this line, so consecutive groups and entries stay
                // visually apart.
                message += "\n----------------------------------------------------------------------\n";
            }
            return message;
        }

        /// <summary>
        /// Follows the same walk as ToText, adding &lt;b&gt; and &lt;br/&gt; markup for bodies
        /// shown as HTML. The \n and \t characters are kept but collapse to spaces when HTML is
        /// rendered, so line breaks come only from the &lt;br/&gt; tags. Error description lines
        /// have no &lt;br/&gt;, so they run on after the issue text.
        /// </summary>
        private string ToHtmlText(KeyValuePair<MonitorGroupTypeName, MonitorGroupData> notification)
        {
            string message = string.Empty;
            foreach (MonitorGroup monitorGroup in notification.Value.monitorGroups)
            {
                message += "<b>" + string.Format("{0} - {1} status - {2}", monitorGroup.name, notification.Value.name, monitorGroup.monitorStatus) + "</b>";
                if (monitorGroup.monitors != null)
                {
                    foreach (Monitor monitor in monitorGroup.monitors)
                    {
                        message += "<br/><b>" + string.Format("\n {0} status - {1}", monitor.name, monitor.monitorStatus) + "</b>";

                        if (monitor.issues != null)
                        {
                            if (monitor.issues.Count > 0)
                            {
                                message += "<br/><b>\n\t Issue(s): \n</b>";
                            }

                            foreach (Issue issue in monitor.issues)
                            {
                                message += "<br/>\t  " + issue.description + "\n";
                                if (issue.monitoringErrorDescriptions != null)
                                {
                                    foreach (MonitorErrorDescription description in issue.monitoringErrorDescriptions)
                                    {
                                        message += string.Format(" {0} ({1}) -> {2} \n", description.key, description.count, description.value);
                                    }
                                }

                            }
                        }
                    }
                }
                message += "\n----------------------------------------------------------------------\n";
            }
            return message;
        }

        /// <summary>
        /// Loads the embedded template, formats the alarm and environment headers, renders one
        /// report section per artifact name and puts them all into the template's {name}
        /// placeholders through Format. A section whose artifact has no messages comes back empty,
        /// so only groups present in the list appear.
        /// </summary>
        private string ToHtml(List<Message> messages)
        {
            // html of the email body
            string emailBodyHtml = GetResourceFileContent("NotificationTemplate.html");

            string alertSubject = string.Format("RenreTro Monitoring Alert - {0}</p>", _Environment.Name + " - " + _Alarm.Name);
            string subjectHeader = "<p>" + alertSubject + "</p>";
            // Uses the local clock's date in long weekday, month, day and year form.
            string reportDateHeader = string.Format("{0:dddd, MMMM d, yyyy}", DateTime.Now.Date);
            string detailHeader = "<p class='bold h6'>Notification Details :</p> <p class='italic longp'>Alarm Name: <span>{0}</span></p><p class='italic longp'>Description: <span>{1}</span></p>";
            object[] alarmArgs = { _Alarm.Name, _Alarm.Description };
            // Name and description fill {0} and {1}. Braces inside either value are copied as they
            // are, because they are arguments, not part of the format string.
            detailHeader = string.Format(detailHeader, alarmArgs);

            string envHeader = "<p class='bold h6'>Environment Details : </p> <p class='italic longp'>Name: <span>{0}</span></p><p class='italic longp'>Management Database SQL Instance: <span>{1}</span></p><p class='italic longp'>Management Database Name: <span>{2}</span></p>";
            object[] environmentArgs = { _Environment.Name, _Environment.MgmtSqlInstanceName, _Environment.MgmtSqlDbName };
            envHeader = string.Format(envHeader, environmentArgs);

            // Each type string must equal Message.artifactName exactly, which GetMessageList
            // copies from the group's name. Otherwise FilterList finds nothing and the section is
            // dropped.
            string applicationReport = GenerateReport(messages, "Application", "<p class='bold h6'>Application Status (Summary)<p>");
            string environmentReport = GenerateReport(messages, "BizTalkEnvironment", "<p class='bold h6'>BizTalkEnvironment Status (Summary)<p>");
            string bizTalkReport = GenerateReport(messages, "BizTalk", "<p class='bold h6'>BizTalk Status (Summary)<p>");
            string sqlReport = GenerateReport(messages, "SqlServer", "<p class='bold h6'>Sql Server Status (Summary)<p>");
            string sqlServerInstanceReport = GenerateReport(messages, "SqlServerInstance", "<p class='bold h6'>Sql Server Instance Status (Summary)<p>");
            string queueReport = GenerateReport(messages, "Queues", "<p class='bold h6'>Queues Status (Summary)<p>");
            string azureReport = GenerateReport(messages, "AzureServices", "<p class='bold h6'>Azure Service Status (Summary)<p>");

            // The anonymous object's property names are the placeholder names. A template
            // placeholder with no matching property stays in the output as literal text.
            return Format(emailBodyHtml, new
            {
                header = alertSubject,
                sub_header = subjectHeader,
                report_date = reportDateHeader,
                detail_header = detailHeader,
                env_header = envHeader,
                application_report = applicationReport,
                bttenv_report = environmentReport,
                biztalk_report = bizTalkReport,
                sql_report = sqlReport,
                sql_instance_report = sqlServerInstanceReport,
                queue_report = queueReport,
                azure_report = azureReport
            });
        }

        /// <summary>
        /// Json.NET defaults apply, so null properties are written as null rather than left out.
        /// </summary>
        private static string ToJson(List<Message> messages)
        {
            return JsonConvert.SerializeObject(messages);
        }
        /// <summary>
        /// Wraps the JSON array under a Message key and names the root Messages. Json.NET then
        /// writes one &lt;Message&gt; element per list entry inside &lt;Messages&gt;, and InnerXml
        /// returns that markup as a string.
        /// </summary>
        private string ToXml(List<Message> messages)
        {
            return JsonConvert.DeserializeXmlNode("{\"Message\":" + ToJson(messages) + "}", "Messages").InnerXml;
        }

        /// <summary>
        /// Method to fetch the resource that is used to generate the notification email content
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetResourceFileContent(string filename)
        {
            // The manifest name is the assembly's simple name, a dot and the file name, so the
            // template must be embedded under exactly that name. Otherwise the stream is null and
            // an exception naming the file is thrown.
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var assemblyName = assembly.GetName().Name;
            using (var stream = assembly.GetManifestResourceStream(assemblyName + "." + filename))
            {
                if (stream == null)
                    throw new Exception(string.Format("Cannot read {0} make sure the file exists and it's an embedded resource", filename));
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Function to format the string with the values that is passed as arguments
        /// </summary>
        /// <param name="input"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private string Format(string input, object p)
        {
            // Replaces each {property} token with the property's value, or with "(null)" when the
            // value is null. Plain Replace is used instead of string.Format, so other braces in
            // the template, such as CSS rules, are left alone. Example: "<h1>{header}</h1>" with
            // header = "Alert" becomes "<h1>Alert</h1>". Replacement runs property by property, so
            // text from one value that looks like a later token is substituted too.
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(p))
            {
                input = input.Replace("{" + prop.Name + "}", (prop.GetValue(p) ?? "(null)").ToString());
            }
            return input;
        }

        /// <summary>
        /// Method to generate the email notification report using the values that is passed 
        /// </summary>
        /// <param name="messages">Message/Notification sent from the alarm</param>
        /// <param name="type">Type of the report to be generated</param>
        /// <param name="summary">Subject/Summary of the report to be generated</param>
        /// <returns>Returns the report that is generated using html format</returns>
        private string GenerateReport(List<Message> messages, string type, string summary)
        {
            DataTable dt = new DataTable();
            List<Message> list = new List<Message>();
            List<MonitorDetails> monitorDetails = new List<MonitorDetails>();
            string Name, SubItem = "<div class='border-top longp'>" + summary;

            // Keeps only messages whose artifactName equals type, compared case-sensitively. If
            // none is found, the whole section, summary heading included, becomes an empty string.
            list = FilterList(messages, type);

            if (list != null && list.Count > 0)
            {
                foreach (Message message in list)
                {
                    monitorDetails.AddRange(message.monitors);

                }

                // Columns come from the first message's monitors. Every group is therefore assumed
                // to have the same monitors in the same order; a group with more monitors than the
                // first one shows only as many values as there are cells.
                dt = ToDataTable(monitorDetails, list.FirstOrDefault().monitors);
                // The summary table has a header row of Name plus the monitor names, then one row
                // per monitor group.
                SubItem = SubItem + DataTableToHTML(dt, true, "word-wrap");

                // Then, in group-name order, each monitor with at least one issue gets a titled
                // table of its issues. The table lists the values of the Description properties
                // and has no header row.
                foreach (var group in monitorDetails.GroupBy(mon => mon.monitorGroupName)
                            .OrderBy(newGroup => newGroup.Key))
                {
                    foreach (var mon in group.ToList())
                    {
                        if (mon.messages.Count > 0)
                        {
                            Name = type + " Issues for " + mon.monitorGroupName + " - " + mon.monitorName;
                            SubItem = SubItem + "<p class='bold h6 italic longp subheader'>" + Name + "</p>";
                            dt = ToDataTable(mon.messages);
                            SubItem = SubItem + DataTableToHTML(dt, false, "word-wrap new-table-low");
                        }
                    }
                }

                // Closes the div opened with the summary heading; the empty case returns nothing
                // at all.
                SubItem += "</div>";
            }
            else
            {
                SubItem = "";
            }


            return SubItem;
        }

        /// <summary>
        /// Convert a List{T} to a DataTable.
        /// </summary>
        private DataTable ToDataTable<T>(List<T> items)
        {
            // Columns are the public instance property names of T, each using the DataTable's
            // default string type. Each item becomes one row, with values read in the same
            // property order as the columns. For Description this gives three columns, from type,
            // description and optionalDetails.
            var tb = new DataTable(typeof(T).Name);

            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var prop in props)
            {
                tb.Columns.Add(prop.Name);
            }

            foreach (var item in items)
            {
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }
            return tb;
        }

        /// <summary>
        /// Pivot for the summary: column 0 is Name, followed by one column per monitor name in the
        /// columns list. Rows are the monitor groups in name order, and each cell holds a monitor's
        /// status by position. Adding a column name that already exists throws, so monitor names in
        /// the first group must be distinct and must not be Name.
        /// </summary>
        private DataTable ToDataTable(List<MonitorDetails> rows, List<MonitorDetails> columns)
        {
            var tb = new DataTable();

            tb.Columns.Add("Name");

            foreach (var monitor in columns)
            {
                var properties = monitor.GetType().GetProperties();

                foreach (var prop in properties)
                {
                    // Only monitorName is used, so this loop amounts to reading
                    // monitor.monitorName; a null name throws on ToString.
                    if (prop.Name == "monitorName")
                        tb.Columns.Add(prop.GetValue(monitor, null).ToString());
                }
            }

            foreach (var newGroup in rows.GroupBy(mon => mon.monitorGroupName)
                            .OrderBy(newGroup => newGroup.Key))
            {
                DataRow dr = tb.NewRow();
                dr[0] = newGroup.Key;
                // Example: with three monitor columns, Columns.Count is 4. A group of two monitors
                // fills cells 1 and 2 and leaves cell 3 as DBNull, which renders as an empty cell.
                for (var i = 0; i <= newGroup.ToList().Count - 1 && i + 1 < tb.Columns.Count; i++)
                {
                    dr[i + 1] = newGroup.ToList()[i].monitorStatus;
                }
                tb.Rows.Add(dr);
            }
            return tb;
        }

        /// <summary>
        /// Convert a DataTable to a ultra table style html.
        /// </summary>
        private string DataTableToHTML(DataTable dt, bool header = true, string tableCss = "word-wrap")
        {
            // Built by string concatenation, and each cell's text is inserted as it is.
            string html = @"<table border='1' cellpadding='0' class='" + tableCss + "' cellspacing='0' width='100%'>";
            //add header row
            if (header)
            {
                html += "<tr class='header-row'>";
                for (int i = 0; i < dt.Columns.Count; i++)
                    html += "<td>" + dt.Columns[i].ColumnName + "</td>";
                html += "</tr>";
            }
            //add rows
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                html += "<tr>";
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Status words become icon spans keyed by CSS class. Error and Critical share
                    // the error icon, and NotConfigured shows N/A instead of its own text. Every
                    // other value, including group names and issue text, is printed plainly.
                    // Matching is exact and case-sensitive.
                    if (dt.Rows[i][j].ToString() == "Error" || dt.Rows[i][j].ToString() == "Critical")
                    {
                        html += "<td> <span class='error'></span>&nbsp;&nbsp;" + dt.Rows[i][j].ToString() + "</td>";
                    }
                    else if (dt.Rows[i][j].ToString() == "Warning")
                    {
                        html += "<td> <span class='warning'></span>&nbsp;&nbsp;" + dt.Rows[i][j].ToString() + "</td>";
                    }
                    else if (dt.Rows[i][j].ToString() == "Healthy")
                    {
                        html += "<td> <span class='success'></span>&nbsp;&nbsp;" + dt.Rows[i][j].ToString() + "</td>";
                    }
                    else if (dt.Rows[i][j].ToString() == "NotConfigured")
                    {
                        html += "<td> <span class='info'></span>&nbsp;&nbsp; N/A </td>";
                    }
                    else
                    {
                        html += "<td>" + dt.Rows[i][j].ToString() + "</td>";
                    }
                }
                html += "</tr>";
            }
            html += "</table>";
            return html;
        }

        /// <summary>
        /// With no target type given, Json.NET returns its token form, such as a JObject, a JArray
        /// or a primitive value.
        /// </summary>
        public static object DeserializeObject(string jsonString)
        {
            var obj = JsonConvert.DeserializeObject(jsonString);
            return obj;
        }

        /// <summary>
        /// Name matching is case-insensitive. Null or unknown names throw, so every group name must
        /// be a MessageType member when GetNotificationMessageList runs.
        /// </summary>
        private static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Returns the value stored under settingKey, or null when the key is absent, because
        /// TryGetValue sets the out value to its default.
        /// </summary>
        public object ConvertDictionaryToObject<T>(IDictionary<string, object> dictionary, string settingKey) where T : new()
        {
            object item = new object();
            dictionary.TryGetValue(settingKey, out item);
            return item;
        }

        /// <summary>
        /// GenerateReport calls this with the fixed type names listed in ToHtml.
        /// </summary>
        private List<Message> FilterList(List<Message> messages, string type)
        {
            return messages.Where(msg => msg.artifactName == type).ToList();
        }
    }

}

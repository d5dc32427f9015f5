/*
 * Records application and host instance operations in audit tables, then queues a matching
 * broadcast message. Each public audit method first inserts an audit row through its own
 * SqlCommand. It then serializes a message object to JSON and passes a list of CommandParameter
 * values to InsertBroadcastMessage, which opens a second connection for that insert. Both rows of
 * one call share a single UTC timestamp, and the user is always the fixed domain and user pair.
 * All connections use one connection string, read when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Web.Script.Serialization;

namespace SELVETRO.Plugin.Common
{
    public class GovernanceHelper
    {
        #region private fields

        private const string domainName = "Not Applicable";
        private const string userName = "SYSTEM";

        /// <summary>
        /// Read once by the static initializer. If the configuration has no such entry, the first
        /// use of the class throws a TypeInitializationException rather than each call failing on
        /// its own.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #endregion private fields

        #region public methods

        #region application

        /// <summary>
        /// Writes one application audit row and then one broadcast row. The two inserts run on
        /// separate connections with no shared transaction, so if the broadcast insert throws, the
        /// audit row is already stored.
        /// </summary>
        public static void AuditApplicationOperation(BizTalkEnvironmentSetting environment, string applicationName, string artifactName, ApplicationAuditArtifactType artifactType, ApplicationAuditOperation operation)
        {
            // An enlist operation on an application is recorded as 'Stop'
            string action = operation.ToString();
            if (artifactType == ApplicationAuditArtifactType.Application && operation == ApplicationAuditOperation.Enlist)
                action = "Stop";

            // Add publisher audit entry
            // Build insert query
            // User cannot be determined at the moment because the operations are performed by anonymous users
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append("INSERT INTO {0} ");
            query.Append("([ID],[EnvironmentId],[DomainName],[UserName],[ApplictionName],[ArtifactName],[ArtifactType],[Operation],[ActivityDateTime]) ");
            query.Append("VALUES (@id, @environmentId,@domainName,@userName,@applictionName,@artifactName,@artifactType,@operation,@activityDateTime) ");

            // Only the table name is placed with string.Format; every value goes through a
            // parameter.
            string sql = string.Format(query.ToString(), SqlTableNames.selvetro_governance_Application);

            // Captured once, so the audit row and the broadcast row carry the same UTC time.
            var now = DateTime.UtcNow;

            using (var conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var cmd = new SqlCommand(sql))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // A fresh Guid keys the audit row; it is unrelated to the id generated later
                    // for the broadcast message.
                    cmd.Parameters["@id"].Value = SqlGuid.Parse(Guid.NewGuid().ToString());
                    cmd.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    cmd.Parameters["@environmentId"].Value = environment.Id;
                    cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                    cmd.Parameters["@domainName"].Value = domainName;
                    cmd.Parameters.Add("@userName", SqlDbType.VarChar);
                    cmd.Parameters["@userName"].Value = userName;
                    cmd.Parameters.Add("@applictionName", SqlDbType.NVarChar);
                    cmd.Parameters["@applictionName"].Value = applicationName;

                    cmd.Parameters.Add("@artifactName", SqlDbType.NVarChar);
                    cmd.Parameters["@artifactName"].Value = artifactName;
                    cmd.Parameters.Add("@artifactType", SqlDbType.VarChar);
                    cmd.Parameters["@artifactType"].Value = artifactType;
                    cmd.Parameters.Add("@operation", SqlDbType.VarChar);
                    // Carries the possibly remapped action, not the raw operation.
                    cmd.Parameters["@operation"].Value = action;
                    cmd.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    cmd.Parameters["@activityDateTime"].Value = now;

                    cmd.ExecuteNonQuery();
                }
            }

            // Add broadcast message
            var id = Guid.NewGuid().ToString();

            // The builder is emptied and reused for the second statement.
            query.Clear();
            query.Append("INSERT INTO {0} ");
            query.Append("([User],[EnvironmentId],[ApplicationName],[Message],[TimeStamp]) ");
            query.Append("VALUES (@user, @environmentId, @applicationName, @message, @timeStamp)");

            // The template has only the {0} placeholder, so only the first argument, the broadcast
            // message table, is substituted; string.Format ignores the remaining arguments.
            sql = string.Format(query.ToString(), SqlTableNames.selvetro_broadcast_Message, SqlTableNames.selvetro_governance_Application, SqlTableNames.selvetro_admin_BizTalkEnvironment, BroadcastTypes.selvetro_broadcast_Application);

            // Operation here is the raw operation, so an application Enlist is audited as 'Stop'
            // but broadcast as 'Enlist'. Text is always empty.
            var broadcastMessage = new BroadcastMessageApplicationAction
            {
                Type = BroadcastTypes.selvetro_broadcast_Application,
                Environment = environment.Name,
                Operation = Convert.ToString(operation),
                Text = string.Empty,
                Artifact = Convert.ToString(artifactType),
                ArtifactName = artifactName
            };
            // JavaScriptSerializer writes the public properties of the derived object, including
            // the inherited ones, as one JSON string for the Message column.
            var text = new JavaScriptSerializer().Serialize(broadcastMessage);

            // Each entry declares its SqlDbType. InsertBroadcastMessage relies on that type to
            // decide whether the value must be parsed as a Guid, as it does for @id and
            // @environmentId.
            var parameters = new List<CommandParameter>
			{
				new CommandParameter
				{
					Name = "@id",
					Value = id,
					Type = SqlDbType.UniqueIdentifier
				},
				new CommandParameter
				{
					Name = "@user",
					Value = domainName + "\\" + userName,
					Type = SqlDbType.VarChar
				},
				new CommandParameter
				{
					Name = "@environmentId",
					Value = environment.Id,
					Type = SqlDbType.UniqueIdentifier
				},
				new CommandParameter
				{
					Name = "@applicationName",
					Value = applicationName,
					Type = SqlDbType.NVarChar
				},
				new CommandParameter
				{
					Name = "@message",
					Value = text,
					Type = SqlDbType.NVarChar
				},
				new CommandParameter
				{
					Name = "@timeStamp",
					Value = now,
					Type = SqlDbType.DateTime
				}
			};

            // Runs on a new connection, after the audit connection above has been disposed.
            InsertBroadcastMessage(id, sql, parameters);
        }

        #endregion application

        #region host

        /// <summary>
        /// Follows the same two-step flow as the application audit, for a host instance on a
        /// server. Here the operation is stored unchanged in both rows, with no remapping.
        /// </summary>
        public static void AuditHostInstanceOperation(BizTalkEnvironmentSetting environment, string hostName, string serverName, BizTalkHostInstanceOperation operation)
        {
            // Add publisher audit entry
            // Build insert query
            // User cannot be determined at the moment because the operations are performed by anonymous users
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append("INSERT INTO {0} ");
            query.Append("([Id],[EnvironmentId],[DomainName],[UserName],[HostName],[ServerName],[Operation],[ActivityDateTime]) ");
            query.Append("VALUES (@id, @environmentId, @domainName, @userName, @hostName, @serverName, @operation, @activityDateTime) ");

            string sql = string.Format(query.ToString(), SqlTableNames.selvetro_governance_HostInstance);

            var now = DateTime.UtcNow;

            using (var conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var cmd = new SqlCommand(sql))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@id"].Value = SqlGuid.Parse(Guid.NewGuid().ToString());
                    cmd.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    cmd.Parameters["@environmentId"].Value = environment.Id;
                    cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                    cmd.Parameters["@domainName"].Value = domainName;
                    cmd.Parameters.Add("@userName", SqlDbType.VarChar);
                    cmd.Parameters["@userName"].Value = userName;
                    cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
                    cmd.Parameters["@hostName"].Value = hostName;

                    cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
                    cmd.Parameters["@serverName"].Value = serverName;
                    cmd.Parameters.Add("@operation", SqlDbType.VarChar);
                    cmd.Parameters["@operation"].Value = operation;
                    cmd.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    cmd.Parameters["@activityDateTime"].Value = now;

                    cmd.ExecuteNonQuery();
                }
            }

            // Add broadcast message
            var id = Guid.NewGuid().ToString();

            query.Clear();
            query.Append("INSERT INTO {0} ");
            query.Append("([User],[EnvironmentId],[Message],[TimeStamp]) ");
            query.Append("VALUES (@user, @environmentId, @message, @timeStamp)");

            // The host broadcast row has no application name column, so host and server are
            // identified only inside the JSON message.
            sql = string.Format(query.ToString(), SqlTableNames.selvetro_broadcast_Message);

            var broadcastMessage = new BroadcastMessageHostInstanceAction
            {
                Type = BroadcastTypes.selvetro_broadcast_HostInstance,
                Environment = environment.Name,
                Operation = Convert.ToString(operation),
                Text = string.Empty,
                HostName = hostName,
                ServerName = serverName
            };
            var text = new JavaScriptSerializer().Serialize(broadcastMessage);

            var parameters = new List<CommandParameter>
			{
				new CommandParameter
				{
					Name = "@id",
					Value = id,
					Type = SqlDbType.UniqueIdentifier
				},
				new CommandParameter
				{
					Name = "@user",
					Value = domainName + "\\" + userName,
					Type = SqlDbType.VarChar
				},
				new CommandParameter
				{
					Name = "@environmentId",
					Value = environment.Id,
					Type = SqlDbType.UniqueIdentifier
				},
				new CommandParameter
				{
					Name = "@message",
					Value = text,
					Type = SqlDbType.NVarChar
				},
				new CommandParameter
				{
					Name = "@timeStamp",
					Value = now,
					Type = SqlDbType.DateTime
				}
			};

            InsertBroadcastMessage(id, sql, parameters);
        }

        #endregion host

        #endregion public methods

        #region apiInterface methods

        /// <summary>
        /// Executes any parameterized insert on its own connection. Parameters are added in list
        /// order with their declared type. Values typed UniqueIdentifier are converted through
        /// ToString and SqlGuid.Parse, so either a Guid or its string form works, while a null
        /// value or a non-GUID string throws before the command runs.
        /// </summary>
        public static void InsertBroadcastMessage(string auditId, string insertQuery, List<CommandParameter> parameters)
        {
            // Insert broadcast message
            using (var conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var cmd = new SqlCommand(insertQuery))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;

                    foreach (var parameter in parameters)
                    {
                        cmd.Parameters.Add(parameter.Name, parameter.Type);

                        if (parameter.Type == SqlDbType.UniqueIdentifier)
                        {
                            cmd.Parameters[parameter.Name].Value = SqlGuid.Parse(parameter.Value.ToString());

                            // Skips the plain assignment below, so the parsed SqlGuid is the value
                            // kept.
                            continue;
                        }

                        cmd.Parameters[parameter.Name].Value = parameter.Value;
                    }

                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion apiInterface methods
    }
}

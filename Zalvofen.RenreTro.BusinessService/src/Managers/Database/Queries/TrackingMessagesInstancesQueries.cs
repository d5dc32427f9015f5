/*
 * Reads tracked message data from a tracking database, which the constructor locates once through
 * the management database. The presence check asks a stored procedure for a body part id, trying
 * spool 1 before spool 2. Context and part lookups then use the spool found. Loading a part opens
 * its own Windows-authenticated connection and decompresses the stored bytes by reflection through
 * an assembly under the BizTalk install directory. It then classifies the text as XML, flat file
 * or unknown, and truncates long content.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    internal partial class TrackingMessagesInstancesQueries
    {
        private readonly string trackingDbSQLInstanceName;
        private readonly string trackingDbName;
        private readonly BizTalkEnvironmentSetting environmentSettings;

        /// <summary>
        /// Every query here targets the tracking instance and database resolved here. The settings
        /// are kept so part loading can read the BizTalk version.
        /// </summary>
        internal TrackingMessagesInstancesQueries(BizTalkEnvironmentSetting settings)
        {
            TrackingDb trackingDb = CommonQueries.GetTrackingDbDetails(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            trackingDbSQLInstanceName = trackingDb.SqlInstanceName;
            trackingDbName = trackingDb.DatabaseName;
            environmentSettings = settings;
        }

        /// <summary>
        /// Never returns null. When the loader yields null, the result and partNames are both
        /// replaced with empty objects, so callers need no null checks.
        /// </summary>
        internal MessageContextProperties GetContextProperties(Guid messageId, int spoolId, out MessagePartNames partNames)
        {
            MessageContextProperties messageContextProperties = this.ops_LoadTrackedMessageContext(messageId, spoolId, out partNames);
            if (messageContextProperties != null)
            {
                return messageContextProperties;
            }
            else
            {
                partNames = new MessagePartNames();
                return new MessageContextProperties();
            }
        }

        /// <summary>
        /// Passes on the loader's result unchanged, which is null when the stored procedure returns
        /// no rows.
        /// </summary>
        internal MessagePart GetMessagePart(Guid messageId, Guid partId, int spoolId)
        {
            MessagePart part = this.ops_LoadTrackedPartByID(messageId, partId, spoolId);
            if (part != null)
            {
                return part;
            }
            return null;
        }

        /// <summary>
        /// Spool 1 is tried first and spool 2 only if it yields nothing. For a message only in
        /// spool 2, the first call returns empty, the second returns the id, and the result is true
        /// with spoolId 2. If neither spool holds it, spoolId is still 2 while the result is false,
        /// so spoolId is meaningful only on true.
        /// </summary>
        internal bool IsMessagePresentInTrackingSpool(Guid messageId, out int spoolId, out string partId)
        {
            partId = this.ops_LoadTrackedMessages(messageId, 1);
            if (!string.IsNullOrEmpty(partId))
            {
                spoolId = 1;
            }
            else
            {
                partId = this.ops_LoadTrackedMessages(messageId, 2);
                spoolId = 2;
            }
            return (!string.IsNullOrEmpty(partId));
        }

        /// <summary>
        /// Returns the uidBodyPartID of the first row as a string. A null table or zero rows give
        /// an empty string, which callers treat as not found.
        /// </summary>
        private string ops_LoadTrackedMessages(Guid messageId, int spoolId)
        {
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand command = new SqlCommand("ops_LoadTrackedMessages")
            {
                CommandType = CommandType.StoredProcedure
            };
            command.Parameters.AddWithValue("@uidMessageID", messageId);
            command.Parameters.AddWithValue("@nSpoolID", spoolId);
            DataTable dtInstances = dbManager.ExecuteSQLQuery(trackingDbSQLInstanceName, trackingDbName, command);

            if (dtInstances == null || dtInstances.Rows == null || dtInstances.Rows.Count == 0)
            {
                return string.Empty;
            }
            return Convert.ToString(dtInstances.Rows[0]["uidBodyPartID"]);
        }

        /// <summary>
        /// Returns null when the procedure yields no rows; otherwise returns a part even when
        /// reading fails, with the failure described in ParseError.
        /// </summary>
        private MessagePart ops_LoadTrackedPartByID(Guid messageId, Guid bodyPartId, int spoolId)
        {

            SqlCommand command = new SqlCommand("ops_LoadTrackedPartByID")
            { CommandType = CommandType.StoredProcedure };
            command.Parameters.AddWithValue("@uidMessageID", messageId);
            command.Parameters.AddWithValue("@uidPartID", bodyPartId);
            command.Parameters.AddWithValue("@nSpoolID", spoolId);

            // The reader is consumed entirely inside the using block below, so this connection
            // stays open for all rows and is closed afterward.
            string connectionString = "Data Source=" + trackingDbSQLInstanceName + @";Initial Catalog=" + trackingDbName + @";Integrated Security=True";
            bool isParseed = false;

            string uidPartId = string.Empty;
            string content = string.Empty;
            string partName = string.Empty;
            string contentHash = string.Empty;
            string parseError = string.Empty;

            PartContentType originalDataType = PartContentType.Unknown;
            // Read once, outside the loop; it is needed to locate the assembly that provides
            // decompression.
            string binDir = B360Database.AdminDb.GetBizTalkInstallDirectory();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                command.Connection = connection;
                SqlDataReader reader = command.ExecuteReader();
                if (!reader.HasRows)
                {
                    return null;
                }

                // With several rows, each pass overwrites the same variables, so the last row's
                // values are returned.
                while (reader.Read())
                {
                    uidPartId = Convert.ToString(reader["uidPartId"]);
                    partName = Convert.ToString(reader["nvcPartName"]);
                    try
                    {
                        // A DBNull imgPart fails this cast; the catch below turns that into a
                        // parse error.
                        SqlBinary binaryValue = new SqlBinary((byte[])reader["imgPart"]);
                        MemoryStream memoryStream = new MemoryStream(binaryValue.Value);
                        BizTalkMgmtDb bizTalkDatabase = new BizTalkMgmtDb(environmentSettings);

                        // The assembly is picked by install directory and by the BizTalk version
                        // read from the management database. Its public static Decompress is
                        // invoked with the byte stream, and the result is cast to Stream.
                        Assembly instanceStream = BizTalkAssemblyHelper.GetCompressionStreamAssembly(binDir, bizTalkDatabase.GetBizTalkVersion());
                        Type compressionStreamType = instanceStream.GetType("Microsoft.BizTalk.Message.Interop.CompressionStreams", true);
                        object obj = compressionStreamType.InvokeMember("Decompress",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod,
                        null, null, new object[] { memoryStream });
                        Stream outputStream = (Stream)obj;

                        content = (new StreamReader(outputStream)).ReadToEnd();

                        // Text that starts with '<' and ends with '>' counts as XML, as "<a/>"
                        // does. A trailing newline fails this test and sends the text to the
                        // flat-file check.
                        if (content.StartsWith(@"<") && content.EndsWith(@">"))
                        {
                            isParseed = true;
                            originalDataType = PartContentType.Xml;
                        }
                        else
                        {
                            // Four consecutive NUL characters are taken as binary data, so the
                            // content is cleared rather than returned.
                            if (!content.Contains("\0\0\0\0"))
                            {
                                isParseed = true;
                                originalDataType = PartContentType.FlatFile;
                            }
                            else
                            {
                                isParseed = false;
                                parseError = "Unable to parse the content, possibly binary data";
                                originalDataType = PartContentType.Unknown;
                                content = string.Empty;
                            }
                        }

                        // Checked after classification, so the content type is kept but IsParsed
                        // becomes false. A 60000-character text keeps its first 49999 characters.
                        if (content.Length > 50000)
                        {
                            isParseed = false;
                            content = content.Substring(0, 49999);
                            parseError = "Content truncated, since it was more than 50000 chars";
                        }
                    }
                    catch (Exception exception)
                    {
                        isParseed = false;
                        originalDataType = PartContentType.Unknown;
                        parseError = exception.Message;
                    }
                }
            }
            // Name and PartID are filled from the row even when decoding failed.
            return new MessagePart { Name = partName, PartID = uidPartId, Content = content, IsParsed = isParseed, ParseError = parseError, PartContentType = originalDataType };
        }
    }
}

/*
 * Reads message content and database size figures from the BizTalk tracking database. The
 * constructor resolves the tracking server and database for an environment setting and builds one
 * connection string, which every method then hands to DatabaseManager.
 * GetTransactionSetContentDetails reads a content entry's metadata and then calls
 * GetTransactionSetMessagePart with the same key to fetch and classify the body text.
 * GetTrackingDatabaseSize reports the output of sp_spaceused.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    public class BizTalkDTADb
    {
        /// <summary>
        /// Windows-authenticated connection string set once in the constructor;
        /// MultipleActiveResultSets lets several readers stay open on one connection.
        /// </summary>
        private string BTSDTADbConnectionString;
        public BizTalkDTADb(BizTalkEnvironmentSetting setting)
        {
            var dtaDetails = BizTalkDTADbHelper.GetTrackingDatabaseDetails(setting);
            BTSDTADbConnectionString = String.Format(@"DATA SOURCE={0};Initial Catalog={1};Integrated Security=SSPI;MultipleActiveResultSets=True",
                dtaDetails.SqlInstanceName, dtaDetails.DatabaseName);
        }

        /// <summary>
        /// Fetches the content bytes for a key and returns them as text with a guessed content
        /// type. Any exception is caught and its message becomes ParseError, so this method does
        /// not throw. Name and PartID are always empty, and a key with no row gives empty content,
        /// IsParsed false and type Unknown.
        /// </summary>
        private MessagePart GetTransactionSetMessagePart(string messageContentKey)
        {
            string guiMessagePartId = string.Empty;
            string strContent = string.Empty;
            string strMessagePartName = string.Empty;
            string parsingErrorMessage = string.Empty;
            bool parsed = false;
            PartContentType partContentType = PartContentType.Unknown;
            string installDirectory = BusinessService.Managers.Database.B360Database.AdminDb.GetBizTalkInstallDirectory();
            try
            {
                DatabaseManager oDbManager = new DatabaseManager();
                SqlCommand sqlCmd = new SqlCommand("edi_ReadNrrMessageContentStream") { CommandType = CommandType.StoredProcedure };

                sqlCmd.Parameters.AddWithValue("@contentKey", messageContentKey);

                DataTable resultCollection = oDbManager.ExecuteSQLQuery(BTSDTADbConnectionString, sqlCmd);

                if (resultCollection != null && resultCollection.Rows.Count > 0)
                {
                    DataRow row = resultCollection.Rows[0];
                    // A DBNull cell makes this cast throw InvalidCastException, which lands in the
                    // catch below.
                    SqlBinary ssqlBinary = new SqlBinary((byte[])row["ContentBinary"]);

                    MemoryStream m = new MemoryStream(ssqlBinary.Value);
                    // StreamReader decodes as UTF-8 unless the bytes begin with a byte order mark
                    // naming another encoding.
                    StreamReader textReader = new StreamReader(m);
                    strContent = textReader.ReadToEnd();
                    // Classification is a text heuristic. Text wrapped in angle brackets counts as
                    // XML, and text without a run of four NUL characters counts as flat file.
                    // Anything else is treated as binary and its text is dropped.
                    if (strContent.StartsWith("<") && strContent.EndsWith(">"))
                    {
                        parsed = true;
                        partContentType = PartContentType.Xml;
                    }
                    else if (!strContent.Contains("\0\0\0\0"))
                    {
                        parsed = true;
                        partContentType = PartContentType.FlatFile;
                    }
                    else
                    {
                        parsed = false;
                        parsingErrorMessage = "Unable to parse the content, possibly binary data";
                        partContentType = PartContentType.Unknown;
                        strContent = string.Empty;
                    }
                    // Runs after classification, so over-long XML or flat-file text keeps its type
                    // but is marked unparsed; for 60,000 characters, the first 49,999 are kept.
                    if (strContent.Length > 50000)
                    {
                        parsed = false;
                        strContent = strContent.Substring(0, 49999);
                        parsingErrorMessage = "Content truncated, since it was more than 50000 chars";
                    }
                }
            }
            catch (Exception ex)
            {
                parsed = false;
                partContentType = PartContentType.Unknown;
                parsingErrorMessage = ex.Message;
            }
            MessagePart messagePart = new MessagePart
                                          {
                                              Name = strMessagePartName,
                                              PartID = guiMessagePartId,
                                              Content = strContent,
                                              IsParsed = parsed,
                                              ParseError = parsingErrorMessage,
                                              PartContentType = partContentType
                                          };
            return messagePart;
        }
        /// <summary>
        /// Runs sp_spaceused with no arguments, which reports on the whole database in two result
        /// sets. The first carries the name, total size and unallocated space; the second carries
        /// the reserved, data, index and unused sizes. Values stay as the strings SQL Server
        /// returns, with a unit suffix such as "KB", and if several rows came back, the last one
        /// would win.
        /// </summary>
        internal DtaDbInfo GetTrackingDatabaseSize(string envid)
        {
            var storedproceduer = "sp_spaceused";
            var dbManager = new DatabaseManager();
            var result = dbManager.ExecuteSQLQueryMultResultSet(BTSDTADbConnectionString, storedproceduer);
            DtaDbInfo tDbInfo = new DtaDbInfo();
            foreach (var row in result.Tables[0].AsEnumerable())
            {
                tDbInfo.dbName = Convert.ToString(row["database_name"]);
                tDbInfo.dbSize = Convert.ToString(row["database_size"]);
                tDbInfo.unallocatedSpace = Convert.ToString(row["unallocated space"]);
            }
            foreach (var row in result.Tables[1].AsEnumerable())
            {
                tDbInfo.reserved = Convert.ToString(row["reserved"]);
                tDbInfo.data = Convert.ToString(row["data"]);
                tDbInfo.indexSize = Convert.ToString(row["index_size"]);
                tDbInfo.unused = Convert.ToString(row["unused"]);
            }
            return tDbInfo;
        }
        /// <summary>
        /// Reads the first row the content-entry procedure returns for the key, copies its type,
        /// part name and part count into the result, then loads the body through
        /// GetTransactionSetMessagePart. With no row, the result comes back with only its defaults,
        /// and messagePartNames stays null.
        /// </summary>
        internal EDITransactionSetContentDetails GetTransactionSetContentDetails(bts_GetTransactionSetMessageContext_Params input)
        {
            int messageContentPartOffsetBits = 0;
            string messageContextPointerStr = string.Empty;
            int messageContextLength = 0;
            EDITransactionSetContentDetails transactionSetMessageContent = new EDITransactionSetContentDetails();
            DatabaseManager oDbManager = new DatabaseManager();
            SqlCommand sqlCmd = new SqlCommand("edi_GetNrrMessageContentEntry") { CommandType = CommandType.StoredProcedure };
            sqlCmd.Parameters.AddWithValue("@contentIDKey", input.messageContentKey);

            DataTable resultCollection = oDbManager.ExecuteSQLQuery(BTSDTADbConnectionString, sqlCmd);
            if (resultCollection != null)
            {
                if (resultCollection.Rows != null)
                {
                    if (resultCollection.Rows.Count > 0)
                    {
                        var row = resultCollection.Rows[0];
                        // Unlike the reads below, this cast has no DBNull fallback and no catch,
                        // so a DBNull pointer throws to the caller.
                        byte[] messageContentPartPointer = (byte[])row["ContextPointer"];
                        // A DBNull cell is not null, so the "!= null" checks below never pick the
                        // fallback. The length columns are compared with DBNull.Value instead, since
                        // a DBNull value would make ToString give "" and Convert.ToInt32 throw.
                        messageContentPartOffsetBits = row["ContextLength"] != DBNull.Value ? Convert.ToInt32(row["ContextLength"].ToString()) : 0;

                        transactionSetMessageContent.messagePartNames = new MessagePartNames();

                        transactionSetMessageContent.messageID = input.messageContentKey;
                        transactionSetMessageContent.messageType = row["ContentType"] != null ? row["ContentType"].ToString() : "";
                        // partCount holds the string "1" or "0", not a number.
                        transactionSetMessageContent.partCount = Convert.ToString(row["PartName"] != null ? 1 : 0);
                        transactionSetMessageContent.bodyPartName = row["PartName"] != null ? row["PartName"].ToString() : "";
                        messageContextPointerStr = row["MessageContextPointer"] != null ? row["MessageContextPointer"].ToString() : "";
                        messageContextLength = row["MessageContextLength"] != DBNull.Value ? Convert.ToInt32(row["MessageContextLength"].ToString()) : 0;
                        // Runs a second stored procedure against the same database and key; its
                        // errors are absorbed into the part rather than thrown.
                        transactionSetMessageContent.messagePart = GetTransactionSetMessagePart(input.messageContentKey);
                    }
                }
            }
            return transactionSetMessageContent;
        }
    }
}

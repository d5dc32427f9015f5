/*
 * Reads, inserts and deletes host partner rows for one environment. Each call builds a
 * parameterized SqlCommand and passes it, with the class-wide connection string, to a new
 * DatabaseManager. Reads return a HostPartnersList of name and description pairs. Inserts and
 * deletes run one statement per partner and reduce the affected-row counts to a single bool. Reads
 * bind the environment id as varchar text, while writes parse it with Guid.Parse, so only writes
 * reject a string that is not a GUID.
 */
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.B360Database
{
    /// <summary>
    /// Data access for the EDI host partners of one environment, stored in selvetro_edi_HostPartners.
    /// </summary>
    internal class EdiDB 
    {
        /// <summary>
        /// Read once when the type is first used; a missing "RenreTroConnectionString" entry
        /// makes that first use throw.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns an empty list, never null, when the query yields no table or no rows. Database
        /// NULLs in either column become empty strings through Convert.ToString.
        /// </summary>
        public HostPartnersList GetHostParntersLists(string environmentId)
        {
            string sqlQuery = @"SELECT [PartnerName],[Description]
                           FROM selvetro_edi_HostPartners 
                           WHERE [EnvironmentId] = @EnvironmentId";
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            cmd.Parameters["@EnvironmentId"].Value = environmentId;
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            HostPartnersList hostPartnersList = new HostPartnersList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    hostPartnersList.Add(new HostPartner()
                    {
                        partnerName = Convert.ToString(dr["PartnerName"]),
                        description = Convert.ToString(dr["Description"])
                    }
                    );
                }
            }
            return hostPartnersList;
        }

        /// <summary>
        /// Inserts each partner as its own statement, stamped with the given user and the current
        /// UTC time. Returns false as soon as one insert affects no rows, and this method does
        /// nothing to undo the inserts that ran before it. An empty list also returns false,
        /// because recordCount stays 0.
        /// </summary>
        public bool AddHostPartners(HostPartnersList hostpartnerList, string environmentid, string user)
        {
            string sqlQuery = @"INSERT INTO selvetro_edi_HostPartners([EnvironmentId],[PartnerName],[Description],[CreatedBy],[CreatedDate])
                          VALUES (@environmentId,@partnerName,@description,@createdBy,@createdDate)";
            int recordCount = 0;
            foreach (HostPartner hpartner in hostpartnerList)
            {
                SqlCommand cmd = new SqlCommand(sqlQuery);
                cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                // Guid.Parse throws FormatException for a malformed id and ArgumentNullException
                // for null, before the first partner's insert runs.
                cmd.Parameters["@environmentId"].Value = Guid.Parse(environmentid);
                cmd.Parameters.Add("@partnerName", SqlDbType.NVarChar);
                cmd.Parameters["@partnerName"].Value = hpartner.partnerName;
                cmd.Parameters.Add("@description", SqlDbType.NVarChar);
                cmd.Parameters["@description"].Value = hpartner.description;
                cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                cmd.Parameters["@createdBy"].Value = user;
                cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                cmd.Parameters["@createdDate"].Value = DateTime.UtcNow;
                DatabaseManager dbManager = new DatabaseManager();
                recordCount = dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                if (recordCount <= 0)
                {
                    return false;
                }
            }
            // This point is reached only when every insert affected rows or the list was empty, so
            // this test tells those two cases apart. For example, two partners that each insert
            // one row leave recordCount at 1 and return true.
            if (recordCount > 0)
            {
                return true;
            }
            else { return false; }
        }        

        /// <summary>
        /// Deletes by partner name within the environment. recordCount is overwritten on each pass,
        /// so the result reflects only the last partner: deleting A (1 row) and then B (0 rows)
        /// returns false. An empty list also returns false.
        /// </summary>
        public bool DeleteHostPartners(HostPartnersList hostpartnerList, string environmentid)
        {
            string sqlQuery = @"DELETE selvetro_edi_HostPartners  
                           WHERE PartnerName = @partnerName AND EnvironmentId = @environmentId";
            int recordCount = 0;
            foreach (HostPartner hpartner in hostpartnerList)
            {
                SqlCommand cmd = new SqlCommand(sqlQuery);
                cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                cmd.Parameters["@environmentId"].Value = Guid.Parse(environmentid);
                cmd.Parameters.Add("@partnerName", SqlDbType.NVarChar);
                cmd.Parameters["@partnerName"].Value = hpartner.partnerName;
                DatabaseManager dbManager = new DatabaseManager();
                recordCount = dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
            }
            if (recordCount > 0)
            {
                return true;
            }
            else { return false; }
        }
    }
}

/*
 * Loads, inserts and deletes host partner rows for an environment. Each statement goes out as a
 * parameterized SqlCommand through a fresh DatabaseManager, using the connection string read from
 * configuration. Reads return a HostPartnersList built from the result table. Writes take a
 * HostPartnersList and run one statement per entry, with no shared transaction in this code. The
 * read binds the environment id as text, while both writes parse it as a Guid first.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    /// <summary>
    /// Reads and writes the selvetro_edi_HostPartners table, one row per partner name within an
    /// environment; each call opens its own DatabaseManager.
    /// </summary>
    internal class EdiDB
    {
        /// <summary>
        /// Read once when the type is first used; a missing "RenreTroConnectionString" entry
        /// makes that first use throw.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        public HostPartnersList GetHostParntersLists(string environmentId)
        {
            string getHostPartnersLists = @"SELECT [PartnerName],[Description]
                           FROM selvetro_edi_HostPartners 
                           WHERE [EnvironmentId] = @EnvironmentId";
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand sqlCommand = new SqlCommand(getHostPartnersLists);
            // Bound as VarChar here, so the environment id is passed as given, without the
            // Guid.Parse the write methods apply.
            sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            sqlCommand.Parameters["@EnvironmentId"].Value = environmentId;
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            HostPartnersList lstHP = new HostPartnersList();
            // A null table or zero rows yields an empty list rather than null.
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow hp in dt.Rows)
                {
                    // Convert.ToString turns a DBNull column into an empty string, so a missing
                    // description never comes back as null.
                    lstHP.Add(new HostPartner() { partnerName = Convert.ToString(hp["PartnerName"]), description = Convert.ToString(hp["Description"]) });
                }
            }

            return lstHP;
        }
        public bool AddHostPartners(HostPartnersList hostpartnerList, string environmentid, string user)
        {
            string addHostPartners = @"INSERT INTO selvetro_edi_HostPartners([EnvironmentId],[PartnerName],[Description],[CreatedBy],[CreatedDate])
                          VALUES (@environmentId,@partnerName,@description,@createdBy,@createdDate)";

            int rowsAffected = 0;
            foreach (var hp in hostpartnerList)
            {
                SqlCommand sqlCommand = new SqlCommand(addHostPartners);
                sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                // Parsed on each pass, so an id that is not a valid Guid throws before the first
                // insert; with an empty list it is never parsed.
                sqlCommand.Parameters["@environmentId"].Value = Guid.Parse(environmentid);

                sqlCommand.Parameters.Add("@partnerName", SqlDbType.NVarChar);
                sqlCommand.Parameters["@partnerName"].Value = hp.partnerName;

                sqlCommand.Parameters.Add("@description", SqlDbType.NVarChar);
                sqlCommand.Parameters["@description"].Value = hp.description;

                sqlCommand.Parameters.Add("@createdBy", SqlDbType.VarChar);
                sqlCommand.Parameters["@createdBy"].Value = user;

                sqlCommand.Parameters.Add("@createdDate", SqlDbType.DateTime);
                // Each row gets its own UTC timestamp, taken just before its insert.
                sqlCommand.Parameters["@createdDate"].Value = DateTime.UtcNow;

                DatabaseManager dbManager = new DatabaseManager();
                rowsAffected = dbManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
                // Stops at the first insert that reports no rows; inserts already made stay in the
                // table.
                if (rowsAffected <= 0)
                    return false;
            }
           
            // Reached only when every insert succeeded or the list was empty, so an empty list
            // returns false.
            if (rowsAffected > 0)
                return true;
            else return false;            
        }
        public bool DeleteHostPartners(HostPartnersList hostpartnerList, string environmentid)
        {

            string removeHostPartners = @"DELETE selvetro_edi_HostPartners  
                           WHERE PartnerName = @partnerName AND EnvironmentId = @environmentId";
            
            int rowsAffected = 0;
            foreach (var hp in hostpartnerList)
            {
                SqlCommand sqlCommand = new SqlCommand(removeHostPartners);
                sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@environmentId"].Value = Guid.Parse(environmentid);

                sqlCommand.Parameters.Add("@partnerName", SqlDbType.NVarChar);
                sqlCommand.Parameters["@partnerName"].Value = hp.partnerName;

                DatabaseManager dbManager = new DatabaseManager();
                // Overwritten on each pass, so only the last delete's count survives, and a delete
                // that removes nothing does not stop the loop.
                rowsAffected = dbManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
            }

            // Example: with three partners where the first two are deleted but the third is not
            // found, this returns false; an empty list also returns false.
            if (rowsAffected > 0)
                return true;
            else return false;
        }
    }
}

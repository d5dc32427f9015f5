/*
 * Reads the artifacts that are excluded from monitoring in one environment from the tool's
 * database. It returns them as ApplicationUnMappedArtifact entries, each carrying the artifact
 * type, artifact name and application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects;

namespace Zalvofen.RenreTro.Common.Database
{
    public class BizTalkArtifactHelper
    {
        public static ApplicationUnMappedArtifacts GetArtifactsIgnoreMonitoring(string environmentId)
        {
            SqlCommand cmd = new SqlCommand("SELECT ArtifactType,ArtifactName,Application from selvetro_alert_IgnoreMonitor Where [EnvironmentId] = @environmentId "); 
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // SqlGuid.Parse throws FormatException for text that is not a GUID, and it does so
            // before any connection opens.
            cmd.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);


            DatabaseAccessManager dbManger = new DatabaseAccessManager();
            // The connection string is passed in whole, so this manager's timeout and credential
            // fields play no part.
            DataTable dbResult = dbManger.ExecuteSQLQuery(DatabaseAccessManager.RenreTroConnectionString, cmd);

            ApplicationUnMappedArtifacts ignoreMonitoringArtifacts = new ApplicationUnMappedArtifacts();

            // When no rows match, the method returns an empty collection rather than null; DBNull
            // cells become empty strings through Convert.ToString.
            if (dbResult.Rows != null && dbResult.Rows.Count > 0)
            {
                ignoreMonitoringArtifacts.AddRange(dbResult.Rows.Cast<DataRow>().Select(dr => new ApplicationUnMappedArtifact
                {
                    artifactType = Convert.ToString(dr["ArtifactType"]),
                    artifactName = Convert.ToString(dr["ArtifactName"]),
                    applicationName = Convert.ToString(dr["Application"])
                }));
            }

            return ignoreMonitoringArtifacts;
        }
    }
}

/*
 * Reads global settings from an SSO database whose instance and name are fixed at construction;
 * each query creates its own DatabaseManager.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    //SSO database functions access
    class SsoDb
    {
        readonly string _ssoDbSQLInstanceName = string.Empty;
        readonly string _ssoDbName = string.Empty;

        internal SsoDb(string ssoDbSQLInstanceName, string ssoDbName)
        {
            _ssoDbSQLInstanceName = ssoDbSQLInstanceName;
            _ssoDbName = ssoDbName;
        }

        internal string GetMasterSecretServerName()
        {
            DatabaseManager dbManager = new DatabaseManager();
            // TOP 1 without ORDER BY takes whichever row the server returns first. NOLOCK reads
            // without waiting on locks, and a null result becomes an empty string.
            const string query = "SELECT TOP 1 gi_SecretServer FROM SSOX_GlobalInfo WITH (nolock)";
            return Convert.ToString(dbManager.ExecuteScalar(_ssoDbSQLInstanceName, _ssoDbName, query));
        }
    }
}

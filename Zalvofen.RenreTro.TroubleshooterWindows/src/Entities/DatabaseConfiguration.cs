/*
 * Describes the database reached through the connection string given to ExecuteValidation. It
 * holds the instance, the name, the full version with its major and minor parts as text, the
 * authentication mode, a collection of top tables and any exceptions met while reading.
 * ValidateRenreTroHealth stores the result of SqlInstanceHelper.GetDatabaseInformation in
 * Dependencies as one of these. Each property reads and writes its public field directly.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class DatabaseConfiguration
    {
        #region Private Variables
        public string instanceName;
        public string databaseName;
        public string databaseVersion;
        public string databaseMajor;
        public string databaseMinor;
        public SqlAuthenticationMode dbSecurityMode;
        public TopTablesCollection dbTopTables;
        public ExceptionDetailCollection exceptionDetails;
        #endregion

        #region Public Properties
        public string InstanceName
        {
            get { return instanceName; }
            set { instanceName = value; }
        }
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }
        public string DatabaseVersion
        {
            get { return databaseVersion; }
            set { databaseVersion = value; }
        }
        public string DatabaseMajor
        {
            get { return databaseMajor; }
            set { databaseMajor = value; }
        }
        public string DatabaseMinor
        {
            get { return databaseMinor; }
            set { databaseMinor = value; }
        }
        public SqlAuthenticationMode DbSecurityMode
        {
            get { return dbSecurityMode; }
            set { dbSecurityMode = value; }
        }
        public TopTablesCollection DbTopTables
        {
            get { return dbTopTables; }
            set { dbTopTables = value; }
        }
        /// <summary>
        /// This property is public, unlike the matching properties on AnalyticsConfiguration and
        /// ConfiguredEnviroments, so code outside the assembly can read the recorded exceptions.
        /// </summary>
        public ExceptionDetailCollection ExceptionDetails
        {
            get { return exceptionDetails; }
            set { exceptionDetails = value; }
        }
        #endregion
    }
}

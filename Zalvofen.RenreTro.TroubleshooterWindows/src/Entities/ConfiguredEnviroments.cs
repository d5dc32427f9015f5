/*
 * Describes one configured environment by its name, the SQL instance and database it points at,
 * and its NT groups. It also holds the EnvironmentInfo that Validate produces for it, plus any
 * exceptions recorded.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class ConfiguredEnviroments
    {
        #region Private Variables
        public string enviromentName;
        /// <summary>
        /// Together with databaseName, this is passed to the management database permission check
        /// and to every identity check for this environment.
        /// </summary>
        public string sqlInstanceName;
        public string databaseName;
        public BizTalkNTGroups ntGroups;
        /// <summary>
        /// Replaced with a fresh EnvironmentInfo on each validation run.
        /// </summary>
        public EnvironmentInfo enviromentCheck;
        public ExceptionDetailCollection exceptionDetails;
        #endregion

        #region Public Properties
        public string EnviromentName
        {
            get { return enviromentName; }
            set { enviromentName = value; }
        }
        public string SqlInstanceName
        {
            get { return sqlInstanceName; }
            set { sqlInstanceName = value; }
        }
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }
        public BizTalkNTGroups NTGroups
        {
            get { return ntGroups; }
            set { ntGroups = value; }
        }
        public EnvironmentInfo EnviromentCheck
        {
            get { return enviromentCheck; }
            set { enviromentCheck = value; }
        }
        internal ExceptionDetailCollection ExceptionDetails
        {
            get { return exceptionDetails; }
            set { exceptionDetails = value; }
        }
        #endregion
    }
}

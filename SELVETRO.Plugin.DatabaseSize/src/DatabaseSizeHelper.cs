/*
 * Reads the data and log file sizes of a SQL Server database from sys.database_files, checks the
 * configured size thresholds against them and collects an Issue for each threshold that trips.
 * ThresholdChecks is the entry point: it queries the database, stores the monitored object in
 * databaseSize, and sends each threshold through SingleCheck or MultiCheck. Both convert page
 * counts with GetActualValue, compare them with ValidateSize, write status and text back onto the
 * condition objects and pass the result to FillIssues. The helper keeps state across calls:
 * databaseSize is replaced for each database, while issues grows for the helper's whole lifetime,
 * so one instance gathers the issues of every database it checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;

namespace SELVETRO.Plugin.DatabaseSize
{
    public class DatabaseSizeHelper
    {
        private const int INITIAL_VALUE = 0;
        private const int DEFAULT_SIZE = 1024;
        private const char SPLIT_CHAR = ' ';
        private const string CONCAT_CHAR = " ";
        private const char VALUE_SPLIT_CHAR = '-';
        /// <summary>
        /// The database being checked. Every check, description and details method reads its file
        /// sizes and name from here, so it must be set before ThresholdCheck runs, which
        /// ThresholdChecks does only after the file query returns rows.
        /// </summary>
        private DatabaseSizeMonitor databaseSize { get; set; }
        /// <summary>
        /// Null until FillIssues first runs. After that it gathers every non-Healthy result from
        /// every threshold this instance checks, across all databases.
        /// </summary>
        public List<Issue> issues { get; set; }
        /// <summary>
        /// Taken from the environment's management database settings in the constructor. The size
        /// query connects through the monitored database's own sqlInstanceName, not through this
        /// value.
        /// </summary>
        public string sqlInstanceName { get; set; }
        public string mgmtDbName { get; set; }
        public string environmentId { get; set; }

        public DatabaseSizeHelper(BizTalkEnvironmentSetting environment)
        {
            environmentId = environment.Id;
            sqlInstanceName = environment.MgmtDbSqlInstanceName;
            mgmtDbName = environment.MgmtDbName;
        }

        /// <summary>
        /// Sets monitorStatus on monitoringDatabase and, when the file query yields rows, on each
        /// of its thresholds. Example of the fold below: Warning, then Critical, then Warning ends
        /// Critical, while Warning then Unknown ends Unknown.
        /// </summary>
        public void ThresholdChecks(MonitoringDatabaseSize monitoringDatabase)
        {
            // An empty list means either that no rows came back or that the connection or query
            // failed, because GetDatabaseFileDetails swallows its exceptions and returns whatever
            // it collected. Both cases take the unreachable branch.
            var databaseSizes = GetDatabaseFileDetails(monitoringDatabase.sqlInstanceName, monitoringDatabase);
            if (databaseSizes?.Count > 0)
            {
                // Must be assigned before the loop, because every check reads sizes and the
                // database name from databaseSize.
                databaseSize = monitoringDatabase;
                if (monitoringDatabase.thresholdConditions?.Count > 0)
                {
                    var state = MonitorStatus.Healthy;
                    foreach (var threshold in monitoringDatabase.thresholdConditions)
                    {
                        // Writes threshold.monitorStatus and may add to issues; the fold below
                        // reads that status.
                        ThresholdCheck(threshold);
                        // Once a Critical is recorded it stays. Before that, any non-Healthy status
                        // overwrites the current state, so the last such status wins.
                        if (threshold.monitorStatus != MonitorStatus.Healthy
                            && state != MonitorStatus.Critical)
                            state = threshold.monitorStatus;
                    }
                    monitoringDatabase.monitorStatus = state;
                }
                else
                {
                    // A reachable database with no thresholds is not handled here: the exception
                    // propagates to the caller and ends its loop over databases.
                    throw new Exception($"There is no threshold condition configured for monitoring the {monitoringDatabase.databaseName}");
                }
            }
            else
            {
                LoggingHelper.Error(PluginName.DatabaseSize, $"Error:The database {monitoringDatabase.databaseName} is not reachable.");
                // GetMonitorStatus in DatabaseSizeMonitoring reads isOrphaned to add an Error
                // issue for this database. No threshold reaches FillIssues on this path, so that
                // is the only issue recorded for it.
                monitoringDatabase.isOrphaned = true;
                monitoringDatabase.monitorStatus = MonitorStatus.Critical;
                monitoringDatabase.monitorErrorDetails = $"The database {monitoringDatabase.databaseName} is not reachable.";
                // Thresholds get the Error type and the unreachable text, but their monitorStatus
                // keeps whatever value it had.
                foreach (var threshold in monitoringDatabase.thresholdConditions)
                {
                    threshold.IssueType = IssueType.Error;
                    threshold.IssueDescription = $"The database {monitoringDatabase.databaseName} is not reachable.";
                }
            }
        }

        /// <summary>
        /// Runs the file query against monitoringDatabase.databaseName on dbInstanceName and
        /// returns one DatabaseFile per row, copying the sizes onto monitoringDatabase along the
        /// way. An exception from opening, reading or converting is logged and swallowed, and the
        /// rows read before it are still returned.
        /// </summary>
        private static List<DatabaseFile> GetDatabaseFileDetails(string dbInstanceName, MonitoringDatabaseSize monitoringDatabase)
        {
            var connectionString = ConstructConnectionString(dbInstanceName, monitoringDatabase.databaseName);
            // In SQL Server, size and FILEPROPERTY(name, 'SpaceUsed') are counts of 8 KB pages,
            // and availableSpace is their difference. All three figures stay in pages here, and
            // GetActualValue turns them into bytes later.
            const string query = @"SELECT name, type, size, CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) as 'usedSpace',size-CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) as 'availableSpace' from sys.database_files";
            List<DatabaseFile> databaseFileDetails = new List<DatabaseFile>();
            using (var _dbConnection = new SqlConnection(connectionString))
            {
                try
                {
                    _dbConnection.Open();
                    using (var command = new SqlCommand(query, _dbConnection))
                    {
                        var scalarReader = command.ExecuteReader();
                        while (scalarReader.Read())
                        {
                            var fileName = scalarReader.GetValue(0);
                            var type = scalarReader.GetValue(1);
                            var size = scalarReader.GetValue(2);
                            var usedSpace = scalarReader.GetValue(3);
                            var availableSpace = scalarReader.GetValue(4);
                            // Values are kept as strings. A NULL column arrives as DBNull and
                            // becomes an empty string, which Convert.ToInt32 below rejects, so the
                            // read ends in the catch.
                            databaseFileDetails.Add(new DatabaseFile(fileName.ToString(), type.ToString(), size.ToString(), usedSpace.ToString(), availableSpace.ToString()));
                        }
                    }
                    // Sizes are copied only when at least two rows came back. A database with a
                    // single file still returns its row but leaves the size fields unchanged.
                    if (databaseFileDetails?.Count > 1)
                    {
                        foreach (var databaseFile in databaseFileDetails)
                        {
                            // In sys.database_files, type 0 is a data file and type 1 is a log
                            // file; other types are ignored. When there are several files of one
                            // type, each row overwrites the previous one, so the last row read of
                            // that type supplies the values.
                            if (databaseFile.Type == "0")
                            {
                                monitoringDatabase.dataFileSize = Convert.ToInt32(databaseFile.Size);
                                monitoringDatabase.dataFileUsedSpace = Convert.ToInt32(databaseFile.UsedSpace);
                                monitoringDatabase.dataFileAvailableSpace = Convert.ToInt32(databaseFile.AvailableSpace);
                            }
                            else
                            {
                                if (databaseFile.Type == "1")
                                {
                                    monitoringDatabase.logFileSize = Convert.ToInt32(databaseFile.Size);
                                    monitoringDatabase.logFileUsedSpace = Convert.ToInt32(databaseFile.UsedSpace);
                                    monitoringDatabase.logFileAvailableSpace = Convert.ToInt32(databaseFile.AvailableSpace);
                                }
                            }
                        }
                    }
                    // Reached only when nothing above threw.
                    monitoringDatabase.sizeSuffix = DatabaseSizeSuffix.KB;
                }
                catch (Exception e)
                {
                    LoggingHelper.Error(PluginName.DatabaseSize, $"Exception: {e.Message}");
                }
                finally
                {
                    _dbConnection.Close();
                }
            }
            return databaseFileDetails;
        }

        /// <summary>
        /// Builds a Windows-authenticated connection with a 10 second connect timeout. A null
        /// server or database becomes an empty string here instead of raising an error.
        /// </summary>
        private static string ConstructConnectionString(string DatabaseServer, string database)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = DatabaseServer ?? string.Empty,
                InitialCatalog = database ?? string.Empty,
                ConnectTimeout = 10,
                IntegratedSecurity = true
            };
            return builder.ConnectionString;
        }

        /// <summary>
        /// Any additional conditions send the threshold through the boolean expression path.
        /// Otherwise the threshold's own comparison alone decides.
        /// </summary>
        private void ThresholdCheck(DatabaseSizeThresholdCondition threshold)
        {
            if (threshold.additionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }

        private void SingleCheck(DatabaseSizeThresholdCondition threshold)
        {
            if (ConditionCheck(threshold))
            {
                // A tripped condition takes its status from the configured IssueType. A threshold
                // of type Normal therefore trips as Healthy, and FillIssues then skips it.
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                // ArtifactName must be set before GetThresholdDesc runs, because the description
                // text embeds it.
                threshold.ArtifactName = databaseSize.databaseName;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                // A condition that does not hold is Healthy with the text "Healthy", and
                // FillIssues records nothing for it.
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = databaseSize.databaseName;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }

        /// <summary>
        /// Builds an expression of True and False literals joined by lowercased operation names,
        /// evaluates it with the DataTable expression engine and applies the result to the parent
        /// threshold. Example: the main condition holds with operation And, the first additional
        /// condition fails with operation Or, and the second holds, giving "True and False or
        /// True". The last additional condition's operation is never appended, because nothing
        /// follows it.
        /// </summary>
        private void MultiCheck(DatabaseSizeThresholdCondition threshold)
        {
            var multiCheckExpression = string.Empty;
            multiCheckExpression = ConditionCheck(threshold).ToString();
            multiCheckExpression = multiCheckExpression + " " + threshold.operation.ToString().ToLower();
            for (int i = 0; i < threshold.additionalCondition.Count; i++)
            {
                // ConditionCheck also writes actualValue on the additional condition, and its
                // description uses that value.
                var status = ConditionCheck(threshold.additionalCondition[i]);
                multiCheckExpression = multiCheckExpression + " " + status.ToString();
                if (threshold.additionalCondition.Count != i + 1)
                {
                    multiCheckExpression = multiCheckExpression + " " + threshold.additionalCondition[i].operation.ToString().ToLower();
                }
                if (status)
                {
                    // Additional conditions inherit the parent's IssueType and get a description
                    // whether or not the parent trips. Their monitorStatus is never set.
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = databaseSize.databaseName;
                    threshold.additionalCondition[i].IssueDescription = GetThresholdDesc(threshold.additionalCondition[i]);
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
                else
                {
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = databaseSize.databaseName;
                    threshold.additionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
            }

            // The column's Expression is computed when the row is read. Adding one empty row and
            // reading column 0 therefore yields the boolean value of the whole expression.
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty, typeof(bool));
            dt.Columns[0].Expression = multiCheckExpression;
            var dr = dt.NewRow();
            dt.Rows.Add(dr);
            if ((bool)dr[0])
            {
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = databaseSize.databaseName;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = databaseSize.databaseName;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }

        /// <summary>
        /// Computes the metric in the threshold's unit and stores it as text, the number followed
        /// by the suffix name, in actualValue for the issue description. It then compares that
        /// number with expectedValue.
        /// </summary>
        private bool ConditionCheck(DatabaseSizeThresholdCondition threshold)
        {
            double filesize = GetActualValue(threshold.metric, threshold.sizeSuffix);
            threshold.actualValue = filesize.ToString() + " " + threshold.sizeSuffix.ToString();
            return this.ValidateSize(threshold.thresholdOperator, threshold.expectedValue, filesize);
        }

        private bool ConditionCheck(DatabaseSizeAdditionalThresholdCondition threshold)
        {
            double filesize = GetActualValue(threshold.metric, threshold.sizeSuffix);
            threshold.actualValue = filesize.ToString() + " " + threshold.sizeSuffix.ToString();
            return this.ValidateSize(threshold.thresholdOperator, threshold.expectedValue, filesize);
        }

        /// <summary>
        /// Page counts are multiplied by 1024 here and by 8 inside convertbytetoUnits, which gives
        /// bytes before dividing by 1024 raised to the suffix's underlying value. Example: 1,280
        /// pages gives 1,310,720, then 10,485,760, and dividing by 1024^2 for a suffix valued 2
        /// gives 10. A metric outside the six cases returns 0.
        /// </summary>
        private double GetActualValue(DatabaseSizeThresholdMetric value, DatabaseSizeSuffix suffix)
        {
            double filesize = 0.0;
            switch (value)
            {
                case DatabaseSizeThresholdMetric.DataFileSize:
                    filesize = Convert.ToDouble(databaseSize.dataFileSize) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
                case DatabaseSizeThresholdMetric.DataFileUsedSpace:
                    filesize = Convert.ToDouble(databaseSize.dataFileUsedSpace) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
                case DatabaseSizeThresholdMetric.DataFileAvailableSpace:
                    filesize = Convert.ToDouble(databaseSize.dataFileAvailableSpace) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
                case DatabaseSizeThresholdMetric.LogFileSize:
                    filesize = Convert.ToDouble(databaseSize.logFileSize) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
                case DatabaseSizeThresholdMetric.LogFileUsedSpace:
                    filesize = Convert.ToDouble(databaseSize.logFileUsedSpace) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
                case DatabaseSizeThresholdMetric.LogFileAvailableSpace:
                    filesize = Convert.ToDouble(databaseSize.logFileAvailableSpace) * 1024;
                    filesize = filesize.convertbytetoUnits(suffix);
                    break;
            }
            return filesize;
        }

        /// <summary>
        /// expectedValue is parsed with the current culture, and text that does not parse leaves
        /// expectedVal at 0, so the comparison runs against zero. For units other than bytes the
        /// actual value is rounded to two decimals, so IsEqual matches 10.25 but never 10.254. An
        /// operator outside the six cases returns false.
        /// </summary>
        private bool ValidateSize(DatabaseSizeThresholdOperator thresholdOperator, string expectedValue, double actualValue)
        {
            var status = false;
            double.TryParse(expectedValue, out var expectedVal);
            switch (thresholdOperator)
            {
                case DatabaseSizeThresholdOperator.IsEqual:
                    status = actualValue == expectedVal;
                    break;
                case DatabaseSizeThresholdOperator.IsNotEqual:
                    status = actualValue != expectedVal;
                    break;
                case DatabaseSizeThresholdOperator.IsGreaterThan:
                    status = actualValue > expectedVal;
                    break;
                case DatabaseSizeThresholdOperator.IsGreaterThanEqual:
                    status = actualValue >= expectedVal;
                    break;
                case DatabaseSizeThresholdOperator.IsLessThan:
                    status = actualValue < expectedVal;
                    break;
                case DatabaseSizeThresholdOperator.IsLessThanEqual:
                    status = actualValue <= expectedVal;
                    break;
            }

            return status;
        }

        /// <summary>
        /// Any IssueType other than Normal, Error or Warning maps to Unknown.
        /// </summary>
        private MonitorStatus GetMonitorStatus(IssueType type)
        {
            var status = MonitorStatus.Unknown;
            switch (type)
            {
                case IssueType.Normal:
                    status = MonitorStatus.Healthy;
                    break;
                case IssueType.Error:
                    status = MonitorStatus.Critical;
                    break;
                case IssueType.Warning:
                    status = MonitorStatus.Warning;
                    break;
            }

            return status;
        }

        private string GetThresholdDesc(DatabaseSizeThresholdCondition threshold)
        {
            var size = string.Empty;
            size = threshold.metric == DatabaseSizeThresholdMetric.DataFileSize ? threshold.sizeSuffix.Description() : string.Empty;
            // The suffix description is appended only for the DataFileSize metric; other metrics
            // end with an empty size. ArtifactName and actualValue must both be set before this
            // call.
            return string.Format($"{threshold.ArtifactName} - {threshold.metric.Description()}({threshold.actualValue}) is {threshold.thresholdOperator.Description()} to expected value {threshold.expectedValue} {size}");
        }

        private string GetThresholdDesc(DatabaseSizeAdditionalThresholdCondition threshold)
        {
            var size = string.Empty;
            size = threshold.metric == DatabaseSizeThresholdMetric.DataFileSize ? threshold.sizeSuffix.Description() : string.Empty;
            // This text has no leading artifact name, because FillIssues appends it after the
            // parent's description, which already begins with the name.
            return string.Format($"{threshold.metric.Description()}({threshold.actualValue}) is {threshold.thresholdOperator.Description()} to expected value {threshold.expectedValue} {size}");
        }

        private string GetOptionalDetails()
        {
            return string.Format($"Database Name:" + databaseSize.databaseName);
        }

        private void FillIssues(DatabaseSizeThresholdCondition threshold)
        {
            // Created lazily, so a helper that never reaches FillIssues leaves issues null, and
            // callers must allow for that.
            if (issues == null)
                issues = new List<Issue>();
            if (threshold.monitorStatus == MonitorStatus.Healthy)
                return;
            // A plain threshold is added to the list as itself. A compound one becomes a new Issue
            // whose description chains the parent text, its operation, each additional condition's
            // text and the operations between them.
            if (threshold.additionalCondition.Count > 0)
            {
                Issue issue = new Issue()
                {
                    ArtifactName = threshold.ArtifactName,
                    OptionalDetails = threshold.OptionalDetails,
                    IssueType = threshold.IssueType,
                    IssueDescription = threshold.IssueDescription
                };

                // Operation names keep their enum casing here, unlike the lowercased names
                // MultiCheck uses for evaluation.
                issue.IssueDescription = issue.IssueDescription + " " + threshold.operation.ToString();
                for (int i = 0; i < threshold.additionalCondition.Count; i++)
                {
                    issue.IssueDescription = issue.IssueDescription + " " + threshold.additionalCondition[i].IssueDescription.ToString();
                    if (threshold.additionalCondition.Count != i + 1)
                    {
                        issue.IssueDescription = issue.IssueDescription + " " + threshold.additionalCondition[i].operation.ToString();
                    }
                }
                issues.Add(issue);
            }
            else
            {
                issues.Add(threshold);
            }
        }
    }
}

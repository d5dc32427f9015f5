using System;
using System.Data.SqlClient;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;
using Xunit;

namespace RenreTro.Tests
{
    // The product database on the SQL Server stand-in, through 034's data code and the program's connection string.
    public class ProductDatabaseTests
    {
        [Fact]
        public void MonitorConfigWrittenIsReadBackAndUpdatedInPlace()
        {
            string environmentId = Guid.NewGuid().ToString(), alarmId = Guid.NewGuid().ToString();
            bool isNew;

            Assert.True(MonitoringDb.ManageAlertMonitorConfig(environmentId, alarmId, "BizTalkEnvironment", "PROD", "HostInstances", "<first/>", out isNew));
            Assert.True(isNew);
            Assert.True(MonitoringDb.ManageAlertMonitorConfig(environmentId, alarmId.ToUpperInvariant(), "BizTalkEnvironment", "PROD", "HostInstances", "<second/>", out isNew));
            Assert.False(isNew);

            Assert.Equal("<second/>", MonitoringDb.GetAlertMonitorSerializedConfig(environmentId, alarmId, "BizTalkEnvironment", "PROD", "HostInstances"));
        }

        [Fact]
        public void StatementTheServerCannotRunIsASqlException()
        {
            var manager = new DatabaseAccessManager();

            var error = Assert.Throws<SqlException>(() => manager.ExecuteScalar(DatabaseAccessManager.RenreTroConnectionString, "SELECT Name FROM selvetro_alert_NoSuchTable"));

            Assert.Equal(208, error.Number);
        }
    }
}

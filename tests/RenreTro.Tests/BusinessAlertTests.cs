using System;
using System.Configuration;
using System.Data.SqlClient;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    public class BusinessAlertTests
    {
        // Creating an alarm passes the API security and licence check before it writes anything; with no valid
        // licence key for the environment here it is refused and the alarm is not stored.
        [Fact]
        public void AlarmIsNotCreatedWithoutALicence()
        {
            var environment = new BizTalkEnvironmentSetting { id = Guid.NewGuid().ToString(), name = "Unlicensed", mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" };
            using (var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString))
            using (var command = new SqlCommand("INSERT INTO selvetro_admin_BizTalkEnvironment ([EnvironmentId],[Name],[BizTalkMgmtSqlInstance],[BizTalkMgmtDb],[Sequence],[IsActive]) VALUES (@id,@name,'localhost','BizTalkMgmtDb',1,1)", connection))
            {
                command.Parameters.AddWithValue("@id", environment.id);
                command.Parameters.AddWithValue("@name", "Env" + environment.id.Substring(0, 8));
                connection.Open();
                command.ExecuteNonQuery();
            }
            var alarm = new UserAlarm { name = "Refused" + Guid.NewGuid().ToString("N") };

            AlertServiceResponse response = null;
            Exception refused = Record.Exception(() => response = Zalvofen.RenreTro.BusinessService.Main.Rest.AlertBusinessService.CreateUserAlarm(environment, alarm));

            Assert.True(refused != null || !response.success, "the alarm was created");
            Assert.False(Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.IsAlarmExists(alarm.name, environment.id));
        }
    }
}

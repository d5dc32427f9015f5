using System;
using System.Linq;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;

namespace RenreTro.Tests
{
    // The application artifacts that 032's BizTalkApplicationBusinessService reads from the management database.
    public class BusinessApplicationTests
    {
        // The transport and pipeline named by the request's enums are the ones read: the secondary transport's adapter
        // properties of a send port, and the receive pipeline of a receive location. The operations check the licence
        // first, so the test starts behind that check at the readers they call.
        [Fact]
        public void SecondaryTransportAndReceiveLocationPipelineAreRead()
        {
            string id = Guid.NewGuid().ToString("N");
            SqlOn("BizTalkMgmtDb", @"INSERT INTO bts_sendport (nvcName) VALUES (@p0);
                INSERT INTO bts_sendport_transport (nSendPortID, bIsPrimary, nvcTransportTypeData)
                VALUES ((SELECT nID FROM bts_sendport WHERE nvcName = @p0), 1, '<CustomProps><Folder vt=""8"">primary</Folder></CustomProps>'),
                       ((SELECT nID FROM bts_sendport WHERE nvcName = @p0), 0, '<CustomProps><Folder vt=""8"">secondary</Folder></CustomProps>');
                INSERT INTO bts_receiveport (nvcName) VALUES (@p1);
                INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, ReceivePipelineData, SendPipelineData)
                VALUES (@p2, (SELECT nID FROM bts_receiveport WHERE nvcName = @p1),
                        '<Root><Stages><Stage CategoryId=""decode""><Components><Component Name=""MimeDecoder"" /></Components></Stage><Stage CategoryId=""disassemble""><Components><Component Name=""XmlDisassembler"" /><Component Name=""FlatFileDisassembler"" /></Components></Stage></Stages></Root>',
                        '<Root><Stages><Stage CategoryId=""encode""><Components><Component Name=""MimeEncoder"" /></Components></Stage></Stages></Root>')",
                "Out" + id, "In" + id, "InLocation" + id);
            var service = new BizTalkApplicationBusinessService(new BizTalkApplicationServiceRequest
            {
                applicationName = "Orders",
                context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" } }
            });

            var properties = (NameValueList)Call(service, "ReadSendAdapterProperties", "Out" + id, SendPortTransportType.Secondary);
            var stages = (PipelineComponentStages)Call(service, "ReadPipelineComponentStages", "InLocation" + id, PipelinePortType.ReceiveLocation, PipelineDataType.Receive);

            Assert.Equal(new[] { "Folder=secondary" }, properties.Select(p => p.PropKey + "=" + p.PropValue));
            Assert.Equal(new[] { "1 decode 1 MimeDecoder", "2 disassemble 1 XmlDisassembler", "2 disassemble 2 FlatFileDisassembler" },
                stages.Select(s => s.stageSequence + " " + s.stageName + " " + s.componentSequence + " " + s.componentName));
        }

        // A receive location written without its schedule (RecurrenceType, RecurFrom, RecurInterval) is listed with its
        // port among the application's receive ports, with the schedule of a location that has none set.
        [Fact]
        public void ReceivePortsListALocationWrittenWithoutItsSchedule()
        {
            string application = "App" + Guid.NewGuid().ToString("N");
            SqlOn("BizTalkMgmtDb", @"INSERT INTO bts_application (nvcName) VALUES (@p0);
                INSERT INTO bts_receiveport (nvcName, nApplicationID) VALUES (@p0 + 'In', SCOPE_IDENTITY());
                INSERT INTO adm_ReceiveLocation (Name, ReceivePortId) VALUES (@p0 + 'In.File', SCOPE_IDENTITY())", application);
            var service = new BizTalkApplicationBusinessService(new BizTalkApplicationServiceRequest
            {
                applicationName = application,
                context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" } }
            });

            var location = Assert.Single(Assert.Single((ReceivePortCollection)Call(service, "ReadReceivePorts")).receiveLocations);

            Assert.Equal(new object[] { application + "In.File", RecurrenceType.None, 1 },
                new object[] { location.name, location.recurrenceSchedule.recurrenceSchType, location.recurrenceSchedule.recurInterval });
        }

        // A standby whose log shipping jobs exist, but whose restore job has not run yet, reports its job history as
        // UNKNOWN with a warning naming that job.
        [Fact]
        public void StandbyHealthWithAJobNotRunYetReportsUnknownHistory()
        {
            string database = "Mgmt" + Guid.NewGuid().ToString("N");
            string backupJob = "BTS Log Shipping - Get Backup History (DBServer: \"localhost\", DBName: \"" + database + "\")";
            string restoreJob = "BTS Log Shipping - Restore Databases (DBServer: \"localhost\", DBName: \"" + database + "\")";
            Guid job = Guid.NewGuid();
            SqlOn("msdb", @"INSERT INTO sysjobs (job_id, name) VALUES (@p0, @p1), (NEWID(), @p2);
                INSERT INTO sysjobhistory (job_id, step_id, run_status, run_date, run_time) VALUES (@p0, 0, 1, 20240101, 10000)", job, backupJob, restoreJob);
            var args = new object[] { new BizTalkEnvironmentSetting { mgmtDbSqlInstanceName = "localhost", mgmtDbName = database }, "localhost", null };

            var health = (BackupStandbyHealthDetail)Call(typeof(BizTalkApplicationBusinessService).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Utility.BackupJobHelper", true),
                "GetStandByBackupHealthDetail", args);

            Assert.Equal(new object[] { ChoiceYesNoUnknown.YES, ChoiceYesNoUnknown.UNKNOWN }, new object[] { health.isRestoreJobsEnabled, health.isJobHistoryHealthy });
            Assert.Contains(((BaseWarnings)args[2]).Select(w => w.description), m => m.EndsWith(restoreJob));
        }
    }
}

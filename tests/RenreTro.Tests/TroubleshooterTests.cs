/*
 * Checks the troubleshooter's report round trip and its environment validation through
 * TroubleshooterHelp. A configuration is serialized to JSON, zipped by CreateZipFile as
 * Configuration.txt, read back from the zip with DotNetZip, and deserialized. ValidateEnviroments
 * is run against instances that do or do not answer. NewConfiguration builds the smallest
 * configuration these calls need: one environment on the given instance with a BizTalkMgmtDb
 * database.
 */
using System;
using System.IO;
using Ionic.Zip;
using Xunit;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;

namespace RenreTro.Tests
{
    public class TroubleshooterTests
    {
        private static ConfigurationInformation NewConfiguration(string sqlInstance)
        {
            return new ConfigurationInformation
            {
                bt360Components = new Components { bt360Dependencies = new Dependencies { troubleshooterVersion = "1.2.3", localServerInfo = new LocalServerInformation() } },
                bt360ConfigEnviroments = new ConfiguredEnviromentsCollection
                {
                    new ConfiguredEnviroments { enviromentName = "Production", sqlInstanceName = sqlInstance, databaseName = "BizTalkMgmtDb" }
                }
            };
        }

        [Fact]
        public void GeneratedReportLoadsBack()
        {
            var troubleshoot = new TroubleshooterHelp();
            ConfigurationInformation config = NewConfiguration("SQL01");
            config.bt360ConfigEnviroments[0].enviromentCheck = new EnvironmentInfo { iisCheck = new IISCheck { aspNETInstalled = PermissionStatus.Error } };

            // Generate Report, then the zip link: the JSON goes into the zip as Configuration.txt.
            string zipFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            // The null and empty-array arguments mean no other files go into the zip, only the
            // JSON text.
            troubleshoot.CreateZipFile(zipFile, null, new string[0], troubleshoot.SerializerToJson(config));

            // Load Report reads the first line of the .txt.
            string firstLine;
            using (ZipFile zip = ZipFile.Read(zipFile))
            using (var reader = new StreamReader(zip["Configuration.txt"].OpenReader()))
            {
                // Reading only the first line works because the whole JSON must be written on a
                // single line.
                firstLine = reader.ReadLine();
            }
            // The temporary zip is deleted before the assertions, so a failing assertion does not
            // leave it behind.
            File.Delete(zipFile);
            ConfigurationInformation loaded = troubleshoot.DeserializerFromJson(firstLine);

            Assert.Equal("1.2.3", loaded.bt360Components.bt360Dependencies.troubleshooterVersion);
            Assert.Equal("Production", loaded.bt360ConfigEnviroments[0].enviromentName);
            // A nested check result set before serializing comes back unchanged.
            Assert.Equal(PermissionStatus.Error, loaded.bt360ConfigEnviroments[0].enviromentCheck.iisCheck.aspNETInstalled);
        }

        [Fact]
        public void ReportIsZippedWithoutServiceLogFiles()
        {
            // No web app installed: its folder cannot be read, so there is no list of service log files.
            var troubleshoot = new TroubleshooterHelp();
            // A freshly made GUID folder under the temp path does not exist, so this is the
            // unreadable-folder case.
            string[] svcFiles = troubleshoot.GetSvcFilesFromPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            string zipFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            troubleshoot.CreateZipFile(zipFile, null, svcFiles, troubleshoot.SerializerToJson(NewConfiguration("SQL01")));

            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                // Configuration.txt is the only entry.
                Assert.Equal(new[] { "Configuration.txt" }, zip.EntryFileNames);
            }
            File.Delete(zipFile);
        }

        [Fact]
        public void UnreachableManagementDatabaseLeavesPermissionsUnknownWithTheReason()
        {
            // Port 1 on localhost is the instance that cannot be reached; the remaining arguments
            // are left empty, null or false.
            ConfigurationInformation result = new TroubleshooterHelp().ValidateEnviroments(NewConfiguration("localhost,1"), "", "", "", null, false, false, false);

            BizTalkMgmtDbPermissionCheck permissions = result.bt360ConfigEnviroments[0].enviromentCheck.sqlInstanceCheck.bizTalkMgmtDbPermissionCheck;
            Assert.Equal(PermissionStatus.Unknown, permissions.adm_OtherDatabases);
            Assert.Equal(PermissionStatus.Unknown, permissions.BizTalkDbVersion);
            // The connection failure is kept as the single exception detail, while each permission
            // stays Unknown.
            Assert.Single(permissions.ExceptionDetails);
        }

        [Fact]
        public void EachEnvironmentsManagementDatabaseIsCheckedOnItsOwnInstance()
        {
            ConfigurationInformation config = NewConfiguration("localhost,1");
            // The second environment uses the instance at localhost, which answers.
            config.bt360ConfigEnviroments.Add(new ConfiguredEnviroments { enviromentName = "Test", sqlInstanceName = "localhost", databaseName = "BizTalkMgmtDb" });
            ConfigurationInformation result = new TroubleshooterHelp().ValidateEnviroments(config, "", "", "", null, false, false, false);

            // The second environment's database answers (the stand-in keeps no grants), though the first one's cannot be reached.
            BizTalkMgmtDbPermissionCheck permissions = result.bt360ConfigEnviroments[1].enviromentCheck.sqlInstanceCheck.bizTalkMgmtDbPermissionCheck;
            Assert.Empty(permissions.ExceptionDetails);
            // The database answered, so no exception was recorded, yet the permission was not
            // found and is marked NotOk.
            Assert.Equal(PermissionStatus.NotOk, permissions.adm_OtherDatabases);
        }
    }
}

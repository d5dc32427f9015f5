/*
 * Reads BizTalk configuration over WMI through a WmiProvider bound to the management database
 * named in the settings, and turns the WMI objects into entity records. Message box settings
 * become MessageBoxDatabase entries, enriched with physical server and file-size data from
 * Database.Environment. Host instances become BizTalkHostInstance entries whose type, status and
 * cluster type come from the private mapping helpers below. Each public call creates its own
 * provider, so no state is shared between calls.
 */
using System;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Environment = Zalvofen.RenreTro.BusinessService.Managers.Database.Environment;

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    public class BizTalkGeneral
    {
        /// <summary>
        /// Returns one MessageBoxDatabase per MSBTS_MsgBoxSetting object, and an empty collection
        /// when there are none. Any failure, including one from the per-database lookups, is logged
        /// with the management database coordinates and then rethrown, so callers get either the
        /// full list or an exception.
        /// </summary>
        internal static MessageBoxDatabases GetAllMsgboxDatabasesInfo(BizTalkEnvironmentSetting settings)
        {
            MessageBoxDatabases messageBoxDbs = new MessageBoxDatabases();
            try
            {
                foreach (ManagementObject instance_loopVariable in new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName).SelectRemote("MSBTS_MsgBoxSetting"))
                {
                    var instance = instance_loopVariable;
                    string msgbox = (string)instance["MsgBoxDBName"];
                    string sqlInstance = (string)instance["MsgBoxDBServerName"];
                    MessageBoxDatabase messageBoxDb = new MessageBoxDatabase();
                    messageBoxDb.biztalkDatabaseType = BizTalkDatabaseType.BizTalkMsgboxDb;
                    messageBoxDb.name = msgbox;
                    messageBoxDb.sqlInstanceName = sqlInstance;
                    // The physical server name and the file sizes below each take their own lookup
                    // against this message box's SQL instance.
                    messageBoxDb.sqlPhysicalServerName = Database.Environment.GetPhysicalServerName(sqlInstance, msgbox);
                    // These are direct casts, so a null or non-boolean property value throws and
                    // fails the whole call.
                    messageBoxDb.isMaster = (bool)instance["IsMasterMsgBox"];
                    messageBoxDb.isPublicationDisabled = (bool)instance["DisableNewMessagePublication"];

                    ChoiceYesNoUnknown dataFileIsAutoGrowthEnabled;
                    ChoiceYesNoUnknown logFileIsAutoGrowthEnabled;
                    int dataFileSize;
                    int logFileSize;
                    Database.Environment.GetDatabaseFileSizes(sqlInstance, msgbox, out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize, out logFileSize);
                    messageBoxDb.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                    messageBoxDb.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                    messageBoxDb.dataFileSize = dataFileSize;
                    messageBoxDb.logFileSize = logFileSize;

                    messageBoxDbs.Add(messageBoxDb);
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Info(LoggingArea.General, string.Format("Mgmt DB SQL Instance: {0}, Mgmt Database: {1}", settings.mgmtDbSqlInstanceName, settings.mgmtDbName));
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                throw ex;
            }
            return messageBoxDbs;
        }
        /// <summary>
        /// Builds one BizTalkHostInstance for each WMI host instance that is kept, and stamps each
        /// with a creation time string from Helper. A HostType other than 1 or 2 throws from
        /// GetHostType, which ends the whole enumeration.
        /// </summary>
        public static BizTalkHostInstances GetBizTalkHostInstances(BizTalkEnvironmentSetting settings)
        {
            var wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            // The filter fetches ClusterInstanceType 0 to 3, but only 0, 1 and 2 are added below,
            // while GetHostInstanceClusterType maps 3 to Clustered.
            string query = string.Format("ClusterInstanceType='0' or ClusterInstanceType='1' or ClusterInstanceType='2' or ClusterInstanceType='3'");
            ManagementObjectCollection moc = wmiProvider.SelectRemote("MSBTS_HostInstance", query);
            BizTalkHostInstances hostInstances = new BizTalkHostInstances();
            foreach (ManagementObject mo in moc)
            {
                BizTalkHostType hostType = GetHostType(Convert.ToInt32(mo["HostType"]));
                // The instance name is the fourth space-separated word of the WMI Name; a Name
                // with fewer than four words throws at the index.
                string[] splitted = Convert.ToString(mo["Name"]).Split(' ');
                string name = splitted[3];
                int clusterType = Convert.ToInt32(mo["ClusterInstanceType"]);
                BizTalkHostInstance hostInstance = new BizTalkHostInstance
                {
                    hostName = Convert.ToString(mo["HostName"]),
                    hostType = hostType,
                    isDisabled = Convert.ToBoolean(mo["IsDisabled"]),
                    logOn = Convert.ToString(mo["Logon"]),
                    name = name,
                    serverName = Convert.ToString(mo["RunningServer"]),
                    status = GetHostInstanceStatus(Convert.ToInt32(mo["ServiceState"]), hostType),
                    clusterType = GetHostInstanceClusterType(clusterType, hostType),
                };
                hostInstance.creationTime = Helper.GetBaseUTCDateTimeString();

                if (clusterType == 0 || clusterType == 1 || clusterType == 2)
                {
                    hostInstances.Add(hostInstance);
                }

            }
            return hostInstances;
        }

        /// <summary>
        /// Code 1 maps to InProcess and 2 to Isolated; any other code throws.
        /// </summary>
        private static BizTalkHostType GetHostType(int hostType)
        {
            if (hostType == 1)
                return BizTalkHostType.InProcess;
            else if (hostType == 2)
                return BizTalkHostType.Isolated;
            else
                throw new Exception("Unknown host type");
        }
        /// <summary>
        /// Isolated hosts always give NotApplicable, whatever ServiceState holds. Otherwise 1 is
        /// Stopped, 4 is Started, 7 is Paused and any other value is Unknown; for example (4,
        /// InProcess) gives Started and (4, Isolated) gives NotApplicable.
        /// </summary>
        private static BizTalkHostInstanceStatus GetHostInstanceStatus(int serviceState, BizTalkHostType hostType)
        {
            if (hostType == BizTalkHostType.Isolated)
                return BizTalkHostInstanceStatus.NotApplicable;
            if (serviceState == 1)
                return BizTalkHostInstanceStatus.Stopped;
            else if (serviceState == 4)
                return BizTalkHostInstanceStatus.Started;
            else if (serviceState == 7)
                return BizTalkHostInstanceStatus.Paused;
            else return BizTalkHostInstanceStatus.Unknown;
        }
        /// <summary>
        /// Isolated hosts count as UnClustered whatever the code. Otherwise 0 is UnClustered, 1 to
        /// 3 are Clustered and any other value is Unknown.
        /// </summary>
        private static ClusterType GetHostInstanceClusterType(int clusterType, BizTalkHostType hostType)
        {
            if (hostType == BizTalkHostType.Isolated)
                return ClusterType.UnClustered;
            if (clusterType == 0)
                return ClusterType.UnClustered;
            else if (clusterType == 1 || clusterType == 2 || clusterType == 3)
                return ClusterType.Clustered;
            else
                return ClusterType.Unknown;
        }
    }
}

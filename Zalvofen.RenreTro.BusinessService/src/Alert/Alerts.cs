/*
 * Holds string constants in three internal classes: alert category names, file location kinds, and
 * queue kinds.
 */
using Zalvofen.RenreTro.BusinessService.Managers;
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal class AlertConstants
    {
        public const string Servers = "Servers";
        public const string Application = "Application";
        public const string BizTalkEnvironment = "BizTalkEnvironment";
        /// <summary>
        /// This value contains a space, so it never compares equal to BizTalkEnvironment even
        /// though both name the same word pair.
        /// </summary>
        public const string BizTalk_Environment = "BizTalk Environment";
        public const string TopicsGroupName = "Topics";
        public const string AzureServices = "AzureServices";
        /// <summary>
        /// Like Database Size, this value contains a space, so it must be matched exactly as
        /// written.
        /// </summary>
        public const string DatabaseQuery = "Database Query";
        public const string DatabaseSize = "Database Size";
        public const string SQLServer = "SQLServer";
        public const string SqlServerInstance = "SqlServerInstance";
        public const string BizTalk = "BizTalk";
        public const string FileLocation = "FileLocation";
        public const string Queues = "Queues";
    }

    internal class FileConstants
    {
        public const string File = "File";
        public const string FTP = "FTP";
        public const string SFTP = "SFTP";
    }

    internal class QueueConstants
    {
        public const string MSMQ = "MSMQ";
        public const string AzureServiceBusQueue = "AzureServiceBusQueue";
        public const string IBMMQ = "IBMMQ";
    }
}

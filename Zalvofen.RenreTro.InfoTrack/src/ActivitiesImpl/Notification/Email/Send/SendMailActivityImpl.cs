using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
using MailBee;
using MailBee.DnsMX;
using MailBee.Security;
using MailBee.SmtpMail;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Send
{
    internal class SendMailActivityImpl : IActivityImpl
    {
        #region Private members

        private QueueRunner _qr;
        private const string className = "SendMailActivityImpl";

        #endregion

        #region Public Methods

        public SendMailActivityImpl()
        {

        }

        public void Initialize()
        {
            Config config = null;
            // Any failure while building the config is logged and _qr stays null. Execute then
            // calls Initialize again on its next call, so a corrected setting is picked up without
            // a restart.
            try
            {
                config = CreateMailBeeConfig();

                if (config != null)
                {
                    // _qr is assigned before the event source step, so a failure there still
                    // leaves a usable runner.
                    _qr = new QueueRunner(config);
                    if (!EventLog.SourceExists(Constants.EVENTLOG_SOURCE))
                    {
                        EventLog.CreateEventSource(Constants.EVENTLOG_SOURCE, Constants.EVENTLOG_LOG);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(InfotrackServiceType.SendMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, "Initialize", "Could not initialize the queue runner. Exception : " + ex));
            }
        }

        public void Execute()
        {
            try
            {
                // Lazy initialization: if Initialize fails again, nothing is sent on this call.
                if (_qr == null)
                {
                    LogInfo("Execute", "Queue Runner is null, so initializing it");
                    Initialize();
                }

                if (_qr != null)
                {
                    LogInfo("Execute", "Starting Queuer Runner RUN Operation");
                    _qr.Run();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(InfotrackServiceType.SendMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, "Execute", "Queue runner failed. Exception : " + ex));
            }
        }

        public void Dispose()
        {
            if (_qr == null)
            {
                return;
            }

            // Only an in-progress send is aborted; an idle mailer is left as is.
            if (_qr.Mailer.IsBusy)
            {
                _qr.Mailer.Abort();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates mailbee config which is used when assingning values to mailbee
        /// </summary>
        /// <returns>mailbee config</returns>
        private static Config CreateMailBeeConfig()
        {
            Config config;

            // The file supplies server entries, logging and thread settings; the database values
            // below override the connection details of the first server.
            config = Config.Load(Utility.Common.InfoTrackHelper.GetMailBeeConfigFile());
            SMTPSetting smtpSetting = Utility.Common.SettingsHelper.SmtpSetting;
            if (smtpSetting == null)
                throw new Exception("SMTP Setting is not present in the database. Please use the UI to update the correct setting.");
            // Only empty strings are rejected here. A null server name or admin address passes
            // this check.
            if (smtpSetting.serverName == "" || smtpSetting.adminEmailAddress == "")
                throw new Exception("SMTP Setting is not configured (admin email or server name is blank). Please use the UI to update the correct setting.");
            // config.xml must define at least one SMTP server. Only the first one receives the
            // database settings; any others keep their values from the file.
            config.Queue.SmtpServers[0].Name = smtpSetting.serverName;
            // The port is stored as text. A blank or non-numeric value makes Parse throw, so
            // Initialize leaves _qr null.
            config.Queue.SmtpServers[0].Port = Int32.Parse(smtpSetting.port);
            config.Queue.SmtpServers[0].AccountName = smtpSetting.userName;
            config.Queue.SmtpServers[0].Password = smtpSetting.password;
            config.Queue.SmtpServers[0].SslProtocol = SecurityProtocol.Auto;
            LogInfo("CreateMailBeeConfig", string.Format("Servername :{0}, Port: {1}, Username: {2}", smtpSetting.serverName, smtpSetting.port, smtpSetting.userName));
            LogInfo("CreateMailBeeConfig", "SMTP Authentication :" + smtpSetting.authentication.ToString());
            switch (smtpSetting.authentication)
            {
                case SMTPAuthentication.Anonymous:
                    config.Queue.SmtpServers[0].AuthMethods = AuthenticationMethods.None;
                    break;
                case SMTPAuthentication.UsernamePassword:
                    config.Queue.SmtpServers[0].AuthMethods = AuthenticationMethods.SaslLogin;
                    break;
                case SMTPAuthentication.IntegratedWindowsAuthOverNtlm:
                    config.Queue.SmtpServers[0].AuthMethods = AuthenticationMethods.SaslNtlm;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("SMTPAuthentication", "SMTP Authentication is set to one of the unsupported values. None, UsernamePassword and IntegratedWindowsAuthOverNtlm are the only supported options.");
            }
            LogInfo("CreateMailBeeConfig", "SMTP SSL :" + smtpSetting.sslMode.ToString());
            switch (smtpSetting.sslMode)
            {
                case SMTPSSLMode.NoSSL:
                    // Manual means SSL is not started when the connection opens.
                    config.Queue.SmtpServers[0].SslMode = SslStartupMode.Manual;
                    break;
                case SMTPSSLMode.DedicatedSSLPort:
                    config.Queue.SmtpServers[0].SslMode = SslStartupMode.OnConnect;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("SMTPSSLMode", "SMTP SSL Mode is set to one of the unsupported values. NoSSL and DedicatedSSLPort are the only supported options.");
            }
            return config;
        }

        private static void LogInfo(string methodName, string message)
        {
            // The timestamp is UTC in 12-hour form with an AM/PM marker.
            Logger.Info(InfotrackServiceType.SendMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }
        #endregion
    }

    /// <summary>
    /// Represent properties for logging specific to email component
    /// </summary>
    [Serializable]
    public class LoggingConfig
    {
        #region Private members

        private bool _enabled;
        private string _filename;

        #endregion

        /// <summary>
        /// Default properties for the logging
        /// </summary>
        public LoggingConfig()
        {
            _enabled = false;
            _filename = @"{yyyy-MM-dd}.txt";
        }

        /// <summary>
        /// Enable or disable file for logging
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Path of the log file
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Create log file path
        /// </summary>
        /// <param name="filename">Name of the log file</param>
        /// <returns>absolute path of the log file</returns>
        public static string GetActualLogFilepath(string filename)
        {
            // Relative names are placed under the email log folder; rooted paths are used
            // unchanged.
            if (!Path.IsPathRooted(filename))
            {
                filename = Path.Combine(FolderStructure.GetEmailLogFolderPath(), filename);
            }

            int leftPos = filename.IndexOf('{');
            // With no '{', or '{' as the last character, there is nothing to format and the path
            // is returned as combined.
            if (leftPos < 0 || leftPos == filename.Length - 1)
            {
                return filename; // '{' was not found    OR    '{' was the last char in the string.
            }

            int rightPos = filename.IndexOf('}', leftPos + 1);
            if (rightPos < 0)
            {
                return filename; // '}' was not found
            }

            // Only the first {...} pair is replaced, using the current UTC time and the text
            // between the braces as the format. For example, mail_{HH}.txt at 14:05 UTC becomes
            // mail_14.txt. Any later braces stay literal, and an empty {} uses the default
            // DateTime format.
            return filename.Substring(0, leftPos)
                + DateTime.UtcNow.ToString(filename.Substring(leftPos + 1, rightPos - leftPos - 1))
                + filename.Substring(rightPos + 1);
        }
    }

    /// <summary>
    /// Represent SMTP and DNS server settings
    /// </summary>
    [Serializable]
    public class QueueConfig
    {
        private SmtpServerCollection _smtpServers;
        private DnsServerCollection _dnsServers;

        /// <summary>
        /// Creates collection of smtp and dns server
        /// </summary>
        public QueueConfig()
        {
            _smtpServers = new SmtpServerCollection();
            _dnsServers = new DnsServerCollection();
        }

        /// <summary>
        /// SMTP server collection
        /// </summary>
        public SmtpServerCollection SmtpServers
        {
            get { return _smtpServers; }
        }

        /// <summary>
        /// DNS server collection
        /// </summary>
        public DnsServerCollection DnsServers
        {
            get { return _dnsServers; }
        }
    }

    /// <summary>
    /// Represent config file properties
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Configuration")]
    public class Config
    {
        #region Private members

        private int _maxThreadCount;
        private QueueConfig _queue;
        private LoggingConfig _logging;

        #endregion

        /// <summary>
        /// Creates default object for the config
        /// </summary>
        public Config()
        {
            _queue = new QueueConfig();
            _logging = new LoggingConfig();
            // Stays -1 unless config.xml sets it; the value is passed unchanged to the mailer.
            _maxThreadCount = -1;
        }

        /// <summary>
        /// Loads the config file
        /// </summary>
        /// <param name="filename">name of the config file</param>
        /// <returns>Config File</returns>
        public static Config Load(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Config));
            // A missing file is an error rather than falling back to defaults. The message names
            // config.xml whatever path was passed.
            if (File.Exists(filename))
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    return (Config)serializer.Deserialize(fs);
                }
            }
            else
            {
                throw new Exception("Email Component Settings config file config.xml not found.");
            }
        }

        /// <summary>
        /// Saves the config file
        /// </summary>
        /// <param name="filename">Name of the config file</param>
        public void Save(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Config));

            // false truncates, so an existing file is fully replaced.
            using (TextWriter sw = new StreamWriter(filename, false))
            {
                serializer.Serialize(sw, this);
                sw.Close();
            }
        }

        /// <summary>
        /// Returns queue config mapped from the config file
        /// </summary>
        public QueueConfig Queue
        {
            get { return _queue; }
            set { _queue = value; }
        }

        public LoggingConfig Logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        public int MaxThreadCount
        {
            get { return _maxThreadCount; }
            set { _maxThreadCount = value; }
        }
    }

    /// <summary>
    /// Class for pick up the email message from the directory and send to the configured SMTP server
    /// </summary>
    public partial class QueueRunner
    {
        #region Private members

        private const string className = "QueueRunner";

        private Smtp _mailer;

        private readonly Config _config;

        #endregion

        /// <summary>
        /// Initialize the queue runner
        /// </summary>
        /// <param name="config">Email component config</param>
        public QueueRunner(Config config)
        {
            _config = config;
            InitMailer();
        }

        /// <summary>
        /// Smtp object
        /// </summary>
        public Smtp Mailer
        {
            get { return _mailer; }
        }

        /// <summary>
        /// Retrieve service config
        /// </summary>
        public Config ServiceConfig
        {
            get { return _config; }
        }

        /// <summary>
        /// When message sent to the recepient
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">relatd arguments</param>
        private void OnMessageSent(object sender, SmtpMessageSentEventArgs e)
        {
            try
            {
                LogInfo("OnMessageSent", "Successfully transmitted the email " + e.MailMessage.Filename);
                // History is recorded before the file is deleted. If the delete then fails, the
                // send is already logged but the file stays in the pickup folder and is queued
                // again on the next Run.
                DatabaseHelper.UpdateEmailHistory(Path.GetFileName(e.MailMessage.Filename), true);
                // Only IOException is caught below. A database error from the history update
                // propagates and leaves the file in place.
                File.Delete(e.MailMessage.Filename);

                // The same Smtp instance is reused on every Run. Clearing the finished job lists
                // keeps them from growing across runs.
                if (_mailer.JobsSuccessful != null)
                {
                    _mailer.JobsSuccessful.Clear();
                }

                if (_mailer.JobsFailed != null)
                {
                    _mailer.JobsFailed.Clear();
                }

            }
            catch (IOException ex)
            {
                LogError("OnMessageSent", "Could not delete the file, possibility of duplicate email. Exception : " + ex);
            }
        }

        /// <summary>
        /// When a message could not be sent: the failure is logged and recorded; the file stays in the
        /// pickup folder and is queued again on the next Run.
        /// </summary>
        private void OnMessageNotSent(object sender, SmtpMessageNotSentEventArgs e)
        {
            LogError("OnMessageNotSent", "Could not transmit the email " + e.MailMessage.Filename + ". Reason : " + e.Reason);
            DatabaseHelper.LogToDb(new RenreTroMailBeeException
            {
                Message = "Could not transmit the email " + Path.GetFileName(e.MailMessage.Filename),
                Reason = e.Reason,
                StackTrace = string.Empty,
                TimeStamp = DateTime.UtcNow
            });
        }

        /// <summary>
        /// Initialize the Mailer
        /// </summary>
        private void InitMailer()
        {
            LogInfo("InitMailer", "Initializing SMTP settings from config.xml file and some updates in code");
            Smtp.LicenseKey = Constants.MAILBEE_LICENSE_KEY;
            _mailer = new Smtp();
            _mailer.Log.Enabled = _config.Logging.Enabled;
            // The placeholder is resolved once, when the mailer is created. The log file name
            // therefore stays fixed for the life of this QueueRunner and does not roll over on its
            // own.
            _mailer.Log.Filename = LoggingConfig.GetActualLogFilepath(_config.Logging.Filename);
            _mailer.Log.Clear();
            _mailer.Log.Format = LogFormatOptions.Html;
            _mailer.MaxThreadCount = _config.MaxThreadCount;
            _mailer.MessageSent += OnMessageSent;
            _mailer.MessageNotSent += OnMessageNotSent;

            // These are the servers from config.xml, the first one already overwritten with the
            // database settings in CreateMailBeeConfig.
            foreach (SmtpServer server in _config.Queue.SmtpServers)
            {
                _mailer.SmtpServers.Add(server);
            }

            foreach (DnsServer server in _config.Queue.DnsServers)
            {
                _mailer.DnsServers.Add(server);
            }
        }

        /// <summary>
        /// Starts email send operation for emails in queue
        /// </summary>
        public void Run()
        {
            LogInfo("Run", "Starting to add EML messages to send queue");

            // Every .eml file in the pickup folder is queued. Files are removed only in
            // OnMessageSent, so a file still present is queued again on the next Run.
            foreach (FileData file in Common.FastDirectoryEnumerator.EnumerateFiles(Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure.GetEmailPickupFolderPath(), "*.eml"))
            {
                _mailer.AddJob(null, file.Path, true, null, null);
            }

            LogInfo("Run", "Items in the Send Jobs Queue: " + _mailer.JobsPending.Count.ToString());

            // SendJobs is skipped when the folder held no messages.
            if (_mailer.JobsPending.Count > 0)
                _mailer.SendJobs();
        }

        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.SendMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }

        private static void LogError(string methodName, string message)
        {
            Logger.Error(InfotrackServiceType.SendMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }
    }
}

/*
 * String constants grouped into structs so that other code can share one spelling for setting
 * keys, monitoring group types, notification kinds and monitor group names. Each struct holds only
 * `const` fields and is never instantiated for data.
 */
namespace SELVETRO.Notifier.Common
{
    public struct SMTPConfigurationInfo
    {
        public const string EmailMessageBody = "emailMessageBody";
        public const string EmailAttachments = "emailAttachments";
        public const string SMTPSetting = "sMTPSetting";
    }

    public struct MoniotoringGroupType
    {
        public const string Application = "Application";
        public const string SqlServer = "SqlServer";
        public const string BizTalk = "BizTalk";
    }

    public struct NotificationType
    {
        /// <summary>
        /// `UpAlert` holds the text "Correction", so any comparison against it matches that string
        /// and not the member name.
        /// </summary>
        public const string UpAlert = "Correction";
        public const string AutoCorrectAlert = "AutoCorrected";
    }

    public struct MoniotorGroupName
    {
        /// <summary>
        /// This is the only group name here that contains a space.
        /// </summary>
        public const string ServiceInstances = "Service Instances";
        public const string Orchestrations = "Orchestrations";
        public const string SendPorts = "SendPorts";
        public const string SendPortGroups = "SendPortGroups";
        public const string ReceiveLocations = "ReceiveLocations";
    }
}

/*
 * A serializable record of one BizTalk server's status, error level, name, orphaned flag and
 * whether monitoring is required, exposed under lower-camel data member names. The contract sets
 * no namespace, so the serializer derives one from the CLR namespace.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects
{
    [DataContract(Name = "bizTalkServerEntity")]
    public class BizTalkServerEntity
    {
        private bool statusField;
        private string errorLevelField;
        private string serverNameField;
        private bool isOrphanedField;
        private bool isMonitoringRequiredField;

        [DataMember(Name = "status")]
        public bool Status
        {
            get
            {
                return statusField;
            }
            set
            {
                // Stores the value only when it differs, but nothing else follows a change, so the
                // result matches a plain assignment. The same pattern is used for IsOrphaned and
                // IsMonitoringRequired.
                if (statusField.Equals(value) != true)
                {
                    statusField = value;
                }
            }
        }

        [DataMember(Name = "errorLevel")]
        public string ErrorLevel
        {
            get
            {
                return errorLevelField;
            }
            set
            {
                errorLevelField = value;
            }
        }

        [DataMember(Name = "serverName")]
        public string ServerName
        {
            get
            {
                return serverNameField;
            }
            set
            {
                // When the field is null, the ?. operator yields null, null != true holds, and any
                // value, including null, is stored. With field "A" and value "A", Equals returns
                // true and the store is skipped.
                if (serverNameField?.Equals(value) != true)
                {
                    serverNameField = value;
                }
            }
        }

        [DataMember(Name = "isOrphaned")]
        public bool IsOrphaned
        {
            get
            {
                return isOrphanedField;
            }
            set
            {
                if (isOrphanedField.Equals(value) != true)
                {
                    isOrphanedField = value;
                }
            }
        }

        [DataMember(Name = "isMonitoringRequired")]
        public bool IsMonitoringRequired
        {
            get
            {
                return isMonitoringRequiredField;
            }
            set
            {
                if (isMonitoringRequiredField.Equals(value) != true)
                {
                    isMonitoringRequiredField = value;
                }
            }
        }
    }
}

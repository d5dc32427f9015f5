/*
 * Groups the alert type and availability check protocol with the list of BizTalkServerEntity
 * records to check, as one serializable monitor configuration.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects
{
    [DataContract(Name = "bizTalkServersAvailabilityMonitor")]
    public class BizTalkServersAvailabilityMonitor
    {
        private AlertType AlertTypeField;
        private AvailabilityCheckProtocolType availabilityCheckProtocolTypeField;
        /// <summary>
        /// Starts null, and nothing here creates the list, so callers or deserialization must
        /// supply it before items are added.
        /// </summary>
        private List<BizTalkServerEntity> bizTalkServerAvailabilityEntityListField;

        [DataMember(Name = "availabilityCheckProtocolType")]
        public AvailabilityCheckProtocolType AvailabilityCheckProtocolType
        {
            get
            {
                return availabilityCheckProtocolTypeField;
            }
            set
            {
                availabilityCheckProtocolTypeField = value;
            }
        }

        [DataMember(Name = "alertType")]
        public AlertType AlertType
        {
            get
            {
                return AlertTypeField;
            }
            set
            {
                AlertTypeField = value;
            }
        }

        /// <summary>
        /// Serialized as bizTalkServers. The setter keeps the caller's list reference, so later
        /// changes to that list show through here.
        /// </summary>
        [DataMember(Name = "bizTalkServers")]
        public List<BizTalkServerEntity> BizTalkServers
        {
            get
            {
                return bizTalkServerAvailabilityEntityListField;
            }
            set
            {
                bizTalkServerAvailabilityEntityListField = value;
            }
        }
    }
}

/*
 * Settings of one alarm; the helper prints Name and Description, and the other string fields and
 * the property bag are just carried.
 */
using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    public class Alarm
    {
        public string Name { get; set; }

        public string Description { get; set; }
        
        public string AlarmProperties { get; set; }

        public string Emails { get; set; }

        public string EmailPriority { get; set; }
        public Dictionary<string, object> AdditionalProperties { get; set; }
    }
}

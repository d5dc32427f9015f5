/*
 * Output shapes built by the helper's GetMessageList: a Message per monitor group holds a
 * MonitorDetails per monitor, which holds a Description per issue. They are serialized as they
 * are, so the lowercase property names become the JSON keys and XML element names.
 */
using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    public class Message
    {
        public string artifactName { get; set; }
        public string monitorGroupName { get; set; }
        public string monitorGroupStatus { get; set; }
        public List<MonitorDetails> monitors { get; set; }
    }

    public class MonitorDetails
    {
        public string monitorGroupName { get; set; }

        public string monitorName { get; set; }
        public string monitorStatus { get; set; }

        public List<Description> messages { get; set; }

        public List<MonitorErrorDescription> monitorErrorDescriptions { get; set; }
    }

    public class Description
    {
        public string type { get; set; }

        public string description { get; set; }

        public string optionalDetails { get; set; }
    }
}

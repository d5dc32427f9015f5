/*
 * Data shapes for broadcast messages: a base carrying type, environment, operation and text, and
 * two internal variants that add either application artifact details or host instance details.
 */
using System;

namespace SELVETRO.Plugin.Common
{
    public class BroadcastMessage
    {
        public string Type { get; set; }

        public string Environment { get; set; }

        public string Operation { get; set; }

        public string Text { get; set; }
    }

    internal class BroadcastMessageApplicationAction : BroadcastMessage
    {
        public string Artifact { get; set; }

        public string ArtifactName { get; set; }
    }

    internal class BroadcastMessageHostInstanceAction : BroadcastMessage
    {
        public string HostName { get; set; }

        public string ServerName { get; set; }
    }
}

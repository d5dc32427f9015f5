/*
 * Describes one service bus registration: its integer id, namespace, owner and access key, who
 * created it and when, and whether it is enabled.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
   internal class ServiceBusRegistration
    {
        public int Id { get; set; }
        public string ServiceBusNamespace { get; set; }
        public string ServiceBusOwner { get; set; }
        public string ServiceBusAccessKey { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsEnabled { get; set; }
    }
}

/*
 * Carries one monitored queue through data-contract serialization: its identity, connection
 * settings including credentials, and the depths, usages and message age last read from it. Every
 * member is a plain auto-property, so setting one never raises PropertyChanged by itself;
 * listeners are notified only when a derived class calls RaisePropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    /// <summary>
    /// The queue identity, connection settings and last read values that MonitoringIBMMQueue extends
    /// (members as the IBMMQ plug-in and the business service use them).
    /// </summary>
    [DataContract(Name = "IBMMQueue", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0")]
    public class IBMMQueue : INotifyPropertyChanged
    {
        [DataMember] public Guid id { get; set; }
        [DataMember] public string applicationName { get; set; }
        [DataMember] public string portName { get; set; }
        [DataMember] public string queueName { get; set; }
        [DataMember] public string queueManagerName { get; set; }
        [DataMember] public string connectionName { get; set; }
        [DataMember] public string channelName { get; set; }
        [DataMember] public string userId { get; set; }
        [DataMember] public string password { get; set; }
        [DataMember] public string sslCipherSpec { get; set; }
        [DataMember] public string sslPeerName { get; set; }
        [DataMember] public bool canMonitor { get; set; }
        /// <summary>
        /// Depth, maximum depth and usage are stored side by side for the queue and for its backout
        /// queue; nothing here derives usage from depth, so whoever fills them must keep them
        /// consistent.
        /// </summary>
        [DataMember] public int currentDepth { get; set; }
        [DataMember] public int currentQueueMaxDepth { get; set; }
        [DataMember] public double currentQueueUsage { get; set; }
        [DataMember] public string backoutQueueName { get; set; }
        [DataMember] public int backoutQueueDepth { get; set; }
        [DataMember] public int backoutQueueMaxDepth { get; set; }
        [DataMember] public double backoutQueueUsage { get; set; }
        [DataMember] public TimeSpan messageCreatedAt { get; set; }
        [DataMember] public string messageAge { get; set; }
        [DataMember] public IBMQueueTimeSuffix timeSuffix { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler into a local first means a listener removed on another thread
            // between the null check and the call cannot make the invocation throw.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Describes one throttling-monitored host as a data contract: a Guid id, a name, a flag for
 * whether monitoring is needed, its host instances and a clustered-host flag, each written under
 * the camel-case element name set in its attribute. The explicit setters assign only when the new
 * value differs and raise no change events, so comparing first has no effect other than skipping
 * the write.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "HostThrottlingEntity", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/ThrottlingMonitor/1.0")]
    public class HostThrottlingEntity
    {
        private Guid idField;
        private string nameField;
        private bool isMonitoringRequiredField;
        private List<HostInstancesEntity> hostInstanceEntityField;

        /// <summary>
        /// Being required means deserialization fails when no "id" element is present; combined
        /// with EmitDefaultValue = false, serializing an entity whose Id is still Guid.Empty throws
        /// instead of silently leaving the element out.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Name = "id")]
        public Guid Id

        {

            get
            {
                return this.idField;
            }
            set
            {
                if (this.idField.Equals(value) != true)
                {
                    this.idField = value;
                }
            }
        }

        [DataMember(Name = "name")]
        public string Name
        {
            get { return this.nameField; }
            set
            {
                if (this.nameField != value)
                {
                    this.nameField = value;
                }
            }
        }

        [DataMember(Name = "isMonitoringRequired")]
        public bool IsMonitoringRequired
        {
            get { return this.isMonitoringRequiredField; }
            set
            {
                if (this.isMonitoringRequiredField != value)
                {
                    this.isMonitoringRequiredField = value;
                }
            }
        }

        /// <summary>
        /// The list is compared by reference, so the setter keeps the caller's list itself, and
        /// later changes the caller makes to that list show through this property.
        /// </summary>
        [DataMember(Name = "hostInstances")]
        public List<HostInstancesEntity> HostInstanceEntities
        {
            get { return this.hostInstanceEntityField; }
            set
            {
                if (this.hostInstanceEntityField != value)
                {
                    this.hostInstanceEntityField = value;
                }
            }
        }

      
        [DataMember(Name = "isClusteredHost")]
        public bool isClusteredHost
        {
            get;
            set;
        }

    }
}

/*
 * Holds one Azure Logic App's state for data-contract serialization and for data binding. Scalar
 * members (name, resourceGroup, accessEndpoint, changedTime, status, isOrphaned) raise
 * PropertyChanged through RaisePropertyChanged when their setter sees a different value. The
 * workflow, run, action, trigger, trigger-history and version lists and propertiesList are plain
 * stored references. Those lists carry the Logic management SDK's model types imported below. The
 * class keeps no other state and needs no particular order of calls.
 */
using Microsoft.Azure.Management.Logic.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    /// <summary>
    /// The contract name and namespace are part of the serialized form, so changing either stops
    /// existing payloads from matching this type on deserialization.
    /// </summary>
    [DataContractAttribute(Name = "LogicApps", Namespace = "http://www.vendor.example/renretro/schemas/plugin/AzureServices/LogicApps/1.0")]
    public class AzureLogicApps : INotifyPropertyChanged
    {
        #region fields

        private string nameField;
        private string resourceGroupField;
        private LogicAppStatus statusField;
        private string accessEndpointField;
        /// <summary>
        /// Backs the changedTime property, not a member named lastRun; the change event for it is
        /// raised as "changedTime".
        /// </summary>
        private string lastRunField;
        private bool isOrphanedField;
        /// <summary>
        /// None of the list fields is initialized here, so each stays null until assigned; readers
        /// must handle null.
        /// </summary>
        private List<WorkflowRunAction> workflowRunActionsField;
        private List<WorkflowRun> workflowRunField;
        private List<Workflow> workflowField;
        private List<WorkflowTriggerHistory> workflowTriggerHistoryField;
        private List<WorkflowTrigger> workflowTriggerField;
        private List<WorkflowVersion> workflowVersionField;
        private PropertiesList propertiesListField;
        #endregion

        /// <summary>
        /// IsRequired with EmitDefaultValue false makes DataContractSerializer throw when name is
        /// null on write, and a payload lacking name fails on read.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Strings are compared by reference, so assigning an equal string from another
                // instance still counts as a change and raises the event.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string resourceGroup
        {
            get
            {
                return this.resourceGroupField;
            }
            set
            {
                if ((object.ReferenceEquals(this.resourceGroupField, value) != true))
                {
                    this.resourceGroupField = value;
                    this.RaisePropertyChanged("resourceGroup");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string accessEndpoint
        {
            get
            {
                return this.accessEndpointField;
            }
            set
            {
                if ((object.ReferenceEquals(this.accessEndpointField, value) != true))
                {
                    this.accessEndpointField = value;
                    this.RaisePropertyChanged("accessEndpoint");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string changedTime
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                if ((object.ReferenceEquals(this.lastRunField, value) != true))
                {
                    this.lastRunField = value;
                    this.RaisePropertyChanged("changedTime");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue is left at its default here, so the default status value is still
        /// written, and the required check is met.
        /// </summary>
        [DataMember(IsRequired = true)]
        public LogicAppStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                if ((this.statusField.Equals(value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// Members without Order are written first in alphabetical order, then these ordered ones
        /// from 7 through 14.
        /// </summary>
        [DataMember(IsRequired = false, Order = 7)]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        [DataMember(IsRequired = false, Order = 8)]
        public List<WorkflowRunAction> workflowRunActions
        {
            get
            {
                return this.workflowRunActionsField;
            }
            // List setters store the reference and raise no PropertyChanged; adding or removing
            // items is not observed either.
            set
            {
                workflowRunActionsField = value;
            }
        }

        [DataMember(IsRequired = false, Order = 9)]
        public List<WorkflowRun> workflowRuns
        {
            get
            {
                return this.workflowRunField;
            }
            set
            {
                workflowRunField = value;
            }
        }

        [DataMember(IsRequired = false, Order = 10)]
        public List<Workflow> workflows
        {
            get
            {
                return this.workflowField;
            }
            set
            {
                workflowField = value;
            }
        }

        [DataMember(IsRequired = false, Order = 11)]
        public List<WorkflowTriggerHistory> workflowTriggerHistories
        {
            get
            {
                return this.workflowTriggerHistoryField;
            }
            set
            {
                workflowTriggerHistoryField = value;
            }
        }

        [DataMember(IsRequired = false, Order = 12)]
        public List<WorkflowTrigger> workflowTriggers
        {
            get
            {
                return this.workflowTriggerField;
            }
            set
            {
                workflowTriggerField = value;
            }
        }

        [DataMember(IsRequired = false, Order = 13)]
        public List<WorkflowVersion> workflowVersions
        {
            get
            {
                return this.workflowVersionField;
            }
            set
            {
                workflowVersionField = value;
            }
        }

        /// <summary>
        /// Also assigned without notification, so bound views see a new propertiesList only when
        /// they re-read it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 14)]
        public PropertiesList propertiesList
        {
            get
            {
                return this.propertiesListField;
            }
            set
            {
                propertiesListField = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local before the null check means a handler removed on another
        /// thread between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

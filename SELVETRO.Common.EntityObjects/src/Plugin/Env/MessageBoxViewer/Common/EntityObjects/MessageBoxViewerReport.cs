namespace SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;
    using SELVETRO.Common.EntityObjects.Plugin;
    
    
    /// <summary>MonitoringMessageBoxViewerReport</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MonitoringMessageBoxViewerReport", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringMessageBoxViewerReport : global::SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects.MessageBoxViewerReport
    {
        private int maxCriticalErrorsField;
        private int maxNonCriticalErrorsField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private bool isOrphanedField;
        private string monitorErrorDetailsField;
        private System.DateTime lastRunTimeField;

        /// <summary>Max number of critical errors to store</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 0)]
        public int maxCriticalErrors
        {
            get
            {
                return this.maxCriticalErrorsField;
            }
            set
            {
                if ((this.maxCriticalErrorsField.Equals(value) != true))
                {
                    this.maxCriticalErrorsField = value;
                    this.RaisePropertyChanged("maxCriticalErrors");
                }
            }
        }
        
        /// <summary>Max number of non-critical errors to store</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int maxNonCriticalErrors
        {
            get
            {
                return this.maxNonCriticalErrorsField;
            }
            set
            {
                if ((this.maxNonCriticalErrorsField.Equals(value) != true))
                {
                    this.maxNonCriticalErrorsField = value;
                    this.RaisePropertyChanged("maxNonCriticalErrors");
                }
            }
        }

        /// <summary>This state will indicate the monitor status for the monitored report</summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Equals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        /// <summary>Indicates whether the monitored report is orphaned</summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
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

        /// <summary>Error details which made monitor state as error</summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public string monitorErrorDetails
        {
            get
            {
                return this.monitorErrorDetailsField;
            }
            set
            {
                this.monitorErrorDetailsField = value;
            }
        }

        /// <summary>Last run timestamp</summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public System.DateTime lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                if ((this.lastRunTimeField.Equals(value) != true))
                {
                    this.lastRunTimeField = value;
                }
            }
        }
    }

    /// <summary>MessageBoxViewerReport: the profile and the counts read from its last report (members as the BHM plug-in and the business service's migration copy use them)</summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessageBoxViewerReport", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MessageBoxViewerReport : System.ComponentModel.INotifyPropertyChanged
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 0)]
        public int currentMaxCriticalErrors { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int currentMaxNonCriticalErrors { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public bool isAnyMBVReportsPresent { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string profileId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string profileName { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>MBV report item lists</summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MBVHeaders", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0", ItemName = "MBVHeader")]
    public class MBVHeaders : System.Collections.Generic.List<MBVHeader> { }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MBVErrors", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0", ItemName = "MBVError")]
    public class MBVErrors : System.Collections.Generic.List<MBVError> { }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MBVWarnings", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0", ItemName = "MBVWarning")]
    public class MBVWarnings : System.Collections.Generic.List<MBVWarning> { }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MBVSummaries", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0", ItemName = "MBVSummary")]
    public class MBVSummaries : System.Collections.Generic.List<MBVSummary> { }
    /// <summary>MBVHeader</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MBVHeader", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class MBVHeader
    {
        private string captionField;
        private string valueField;

        /// <summary>Caption</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }
        
        /// <summary>Header value</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>MBVError</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MBVError", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class MBVError
    {
        private string categoryField;
        private string captionField;
        private string valueField;

        /// <summary>Error category details</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }
        
        /// <summary>Error caption details</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }
        
        /// <summary>Error value</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>MBVWarning</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MBVWarning", Namespace="http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class MBVWarning
    {
        private string categoryField;
        private string captionField;
        private string valueField;
      
        /// <summary>warning category details</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }
        /// <summary>warning caption</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }
        /// <summary>warning value</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>MBVSummary</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MBVSummary", Namespace="http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class MBVSummary
    {
        private string categoryField;
        private string captionField;
        private string valueField;

        /// <summary>summary category</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }
        /// <summary>summary caption</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }
        /// <summary>summary value</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>MBVReport</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MBVReport", Namespace="http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class MBVReport
    {
        private System.DateTime createdDateTimeField;
        private MBVHeaders headerField;
        private MBVErrors errorsField;
        private MBVWarnings warningsField;
        private MBVSummaries summaryField;
        
        /// <summary>MBV CreatedDateTime</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime createdDateTime
        {
            get
            {
                return this.createdDateTimeField;
            }
            set
            {
                this.createdDateTimeField = value;
            }
        }
        
        /// <summary>MBV Header</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public MBVHeaders header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                this.headerField = value;
            }
        }
        
        /// <summary>MBV Errors</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public MBVErrors errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }
        
        /// <summary>MBV Warnings</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public MBVWarnings warnings
        {
            get
            {
                return this.warningsField;
            }
            set
            {
                this.warningsField = value;
            }
        }
        
        /// <summary>MBV Summary</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public MBVSummaries summary
        {
            get
            {
                return this.summaryField;
            }
            set
            {
                this.summaryField = value;
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace Zalvofen.RenreTro.BusinessService.MigrationObjects
{
    /// <summary>
    /// Represents MonitoringMessageBoxViewerReport.
    /// </summary>
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "MonitoringMessageBoxViewerReport", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringMessageBoxViewerReport : MessageBoxViewerReport
    {

        private int maxCriticalErrorsField;

        private int maxNonCriticalErrorsField;

        private MonitorStatus monitorStatusField;

        private bool isOrphanedField;

        private string monitorErrorDetailsField;

        private System.DateTime lastRunTimeField;

        [DataMemberAttribute(Order = 0)]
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
                }
            }
        }

        [DataMemberAttribute(Order = 1)]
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
                }
            }
        }

        [DataMemberAttribute(Order = 2)]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        [DataMemberAttribute(Order = 3)]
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
                }
            }
        }

        [DataMemberAttribute(Order = 4)]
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

        [DataMemberAttribute(Order = 5)]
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
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace Zalvofen.RenreTro.BusinessService.MigrationObjects
{
    /// <summary>
    /// Represents MessageBoxViewerReport.
    /// </summary>
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "MessageBoxViewerReport", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    [KnownTypeAttribute(typeof(MessageBoxViewerReport))]
    public class MessageBoxViewerReport
    {

        private int currentMaxCriticalErrorsField;

        private int currentMaxNonCriticalErrorsField;

        private bool isAnyMBVReportsPresentField;

        private string profileIdField;

        private string profileNameField;

        [DataMemberAttribute(Order = 0)]
        public int currentMaxCriticalErrors
        {
            get
            {
                return this.currentMaxCriticalErrorsField;
            }
            set
            {
                if ((this.currentMaxCriticalErrorsField.Equals(value) != true))
                {
                    this.currentMaxCriticalErrorsField = value;
                }
            }
        }

        [DataMemberAttribute(Order = 1)]
        public int currentMaxNonCriticalErrors
        {
            get
            {
                return this.currentMaxNonCriticalErrorsField;
            }
            set
            {
                if ((this.currentMaxNonCriticalErrorsField.Equals(value) != true))
                {
                    this.currentMaxNonCriticalErrorsField = value;
                }
            }
        }

        [DataMemberAttribute(Order = 1)]
        public bool isAnyMBVReportsPresent
        {
            get
            {
                return this.isAnyMBVReportsPresentField;
            }
            set
            {
                if ((this.isAnyMBVReportsPresentField.Equals(value) != true))
                {
                    this.isAnyMBVReportsPresentField = value;
                }
            }
        }

        [DataMemberAttribute(Order = 1)]
        public string profileId
        {
            get
            {
                return this.profileIdField;
            }
            set
            {
                if ((this.profileIdField != value))
                {
                    this.profileIdField = value;
                }
            }
        }

        [DataMemberAttribute(Order = 2)]
        public string profileName
        {
            get
            {
                return this.profileNameField;
            }
            set
            {
                if ((this.profileNameField != value))
                {
                    this.profileNameField = value;
                }
            }
        }
    }
}

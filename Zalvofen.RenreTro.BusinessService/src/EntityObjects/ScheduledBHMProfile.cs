namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "ScheduledBHMProfile", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class ScheduledBHMProfile : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private string profileIdField;

        private string environmentIdField;

        private string profileNameField;

        private string domainNameField;

        private int currentMaxCriticalErrorsField;

        private int currentMaxNonCriticalErrorsField;

        private bool isAnyMBVReportsPresentField;

        private string lastRunTimeField;

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string profileId
        {
            get
            {
                return this.profileIdField;
            }
            set
            {
                this.profileIdField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string environmentId
        {
            get
            {
                return this.environmentIdField;
            }
            set
            {
                this.environmentIdField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string profileName
        {
            get
            {
                return this.profileNameField;
            }
            set
            {
                this.profileNameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string domainName
        {
            get
            {
                return this.domainNameField;
            }
            set
            {
                this.domainNameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 4)]
        public int currentMaxCriticalErrors
        {
            get
            {
                return this.currentMaxCriticalErrorsField;
            }
            set
            {
                this.currentMaxCriticalErrorsField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 5)]
        public int currentMaxNonCriticalErrors
        {
            get
            {
                return this.currentMaxNonCriticalErrorsField;
            }
            set
            {
                this.currentMaxNonCriticalErrorsField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 6)]
        public bool isAnyMBVReportsPresent
        {
            get
            {
                return this.isAnyMBVReportsPresentField;
            }
            set
            {
                this.isAnyMBVReportsPresentField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 7)]
        public string lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                this.lastRunTimeField = value;
            }
        }
    }
}

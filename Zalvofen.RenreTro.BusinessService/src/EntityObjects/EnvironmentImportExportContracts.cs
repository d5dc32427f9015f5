namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportEnvironmentDataRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class ExportEnvironmentDataRequest : BaseRequest
    {
        private ExportData exportDataField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ExportData exportData
        {
            get
            {
                return this.exportDataField;
            }
            set
            {
                this.exportDataField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportEnvironmentDataRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class ImportEnvironmentDataRequest : BaseRequest
    {
        private ExportData exportDataField;

        private EnvironmentDataMapping environmentDataMappingField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ExportData exportData
        {
            get
            {
                return this.exportDataField;
            }
            set
            {
                this.exportDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EnvironmentDataMapping environmentDataMapping
        {
            get
            {
                return this.environmentDataMappingField;
            }
            set
            {
                this.environmentDataMappingField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportEnvironmentDataResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class ImportEnvironmentDataResponse : BaseResponse
    {
        private ImportDataResult resultField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ImportDataResult result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEnvironmentMetaDataForImportResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class GetEnvironmentMetaDataForImportResponse : BaseResponse
    {
        private EnvironmentMetaData environmentMetaDataField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EnvironmentMetaData environmentMetaData
        {
            get
            {
                return this.environmentMetaDataField;
            }
            set
            {
                this.environmentMetaDataField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateConfigurationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/troubleshooter/1.0")]
    public partial class ValidateConfigurationRequest : BaseRequest
    {
        private ConfigurationInformation configurationField;

        private string iisPasswordField;

        private string monitorPasswordField;

        private string analyticsPasswordField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ConfigurationInformation configuration
        {
            get
            {
                return this.configurationField;
            }
            set
            {
                this.configurationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string iisPassword
        {
            get
            {
                return this.iisPasswordField;
            }
            set
            {
                this.iisPasswordField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitorPassword
        {
            get
            {
                return this.monitorPasswordField;
            }
            set
            {
                this.monitorPasswordField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string analyticsPassword
        {
            get
            {
                return this.analyticsPasswordField;
            }
            set
            {
                this.analyticsPasswordField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateConfigurationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/troubleshooter/1.0")]
    public partial class ValidateConfigurationResponse : BaseResponse
    {
        private ConfigurationInformation configurationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ConfigurationInformation configuration
        {
            get
            {
                return this.configurationField;
            }
            set
            {
                this.configurationField = value;
            }
        }
    }
}

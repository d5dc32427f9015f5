namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateXSLTTemplateRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ValidateXSLTTemplateRequest : BaseRequest
    {
        private string inputXSLTField;

        private string inputXMLField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string inputXSLT
        {
            get
            {
                return this.inputXSLTField;
            }
            set
            {
                this.inputXSLTField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string inputXML
        {
            get
            {
                return this.inputXMLField;
            }
            set
            {
                this.inputXMLField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateXSLTTemplateResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ValidateXSLTTemplateResponse : BaseResponse
    {
        private string outputHTMLField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string outputHTML
        {
            get
            {
                return this.outputHTMLField;
            }
            set
            {
                this.outputHTMLField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateUserProfileResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateUserProfileResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SwitchUserRoleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class SwitchUserRoleRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreSystemXSLTTemplateRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class RestoreSystemXSLTTemplateRequest : BaseRequest
    {
        private string templateIdField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaintainSystemProfileRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainSystemProfileRequest : BaseRequest
    {
        private SystemProfileOperation operationField;

        private SystemProfile systemProfileField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SystemProfileOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SystemProfile systemProfile
        {
            get
            {
                return this.systemProfileField;
            }
            set
            {
                this.systemProfileField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaintainSystemProfileResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainSystemProfileResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaintainEmailTemplateRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainEmailTemplateRequest : BaseRequest
    {
        private EmailTemplate emailTemplateField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EmailTemplate emailTemplate
        {
            get
            {
                return this.emailTemplateField;
            }
            set
            {
                this.emailTemplateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaintainAdminUserRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainAdminUserRequest : BaseRequest
    {
        private AdminUserOperation operationField;

        private string domainNameField;

        private string userNameField;

        private bool isRoleField;

        private string serviceBusIdentityField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public AdminUserOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string userName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isRole
        {
            get
            {
                return this.isRoleField;
            }
            set
            {
                this.isRoleField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceBusIdentity
        {
            get
            {
                return this.serviceBusIdentityField;
            }
            set
            {
                this.serviceBusIdentityField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IsSuperUserResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class IsSuperUserResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserProfileResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetUserProfileResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserListResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetUserListResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemProfileResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetSystemProfileResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRenreTroToDoListResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetRenreTroToDoListResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRenreTroInfoResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetRenreTroInfoResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProfileResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetProfileResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetMonitoringPluginsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetMonitoringPluginsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEmailTemplatesResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetEmailTemplatesResponse : BaseResponse
    {
        private EmailTemplateList emailTemplateListField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EmailTemplateList emailTemplateList
        {
            get
            {
                return this.emailTemplateListField;
            }
            set
            {
                this.emailTemplateListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEmailTemplateResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetEmailTemplateResponse : BaseResponse
    {
        private EmailTemplate emailTemplateField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EmailTemplate emailTemplate
        {
            get
            {
                return this.emailTemplateField;
            }
            set
            {
                this.emailTemplateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDefaultEmailTemplateResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetDefaultEmailTemplateResponse : BaseResponse
    {
        private EmailTemplate defaultEmailTemplateField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EmailTemplate defaultEmailTemplate
        {
            get
            {
                return this.defaultEmailTemplateField;
            }
            set
            {
                this.defaultEmailTemplateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetConfiguredSystemRegionalSettingResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetConfiguredSystemRegionalSettingResponse : BaseResponse
    {
        private SystemRegionalSetting regionalSettingField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SystemRegionalSetting regionalSetting
        {
            get
            {
                return this.regionalSettingField;
            }
            set
            {
                this.regionalSettingField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteEmailTemplateRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteEmailTemplateRequest : BaseRequest
    {
        private string templateIdField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkLicenseCalculationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class BizTalkLicenseCalculationResponse : BaseResponse
    {
        private BizTalkLicenseCalculation licenseCalculationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkLicenseCalculation licenseCalculation
        {
            get
            {
                return this.licenseCalculationField;
            }
            set
            {
                this.licenseCalculationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManagePollingIntervalRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManagePollingIntervalRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRenreTroLatestVersionInfoResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetRenreTroLatestVersionInfoResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetPollingIntervalResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetPollingIntervalResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemRegionalSetting", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class SystemRegionalSetting : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string currentUTCTimeField;

        private string currentSystemTimeField;

        private string datetimeFormatField;

        private TimezoneInfo timezoneField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string currentUTCTime
        {
            get
            {
                return this.currentUTCTimeField;
            }
            set
            {
                this.currentUTCTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string currentSystemTime
        {
            get
            {
                return this.currentSystemTimeField;
            }
            set
            {
                this.currentSystemTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string datetimeFormat
        {
            get
            {
                return this.datetimeFormatField;
            }
            set
            {
                this.datetimeFormatField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TimezoneInfo timezone
        {
            get
            {
                return this.timezoneField;
            }
            set
            {
                this.timezoneField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimezoneInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class TimezoneInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string timezoneIdField;

        private string timezoneDescriptionField;

        private string utcOffsetField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string timezoneId
        {
            get
            {
                return this.timezoneIdField;
            }
            set
            {
                this.timezoneIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string timezoneDescription
        {
            get
            {
                return this.timezoneDescriptionField;
            }
            set
            {
                this.timezoneDescriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string utcOffset
        {
            get
            {
                return this.utcOffsetField;
            }
            set
            {
                this.utcOffsetField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="TimezoneInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="timezoneInfo")]
    public class TimezoneInfoList : System.Collections.Generic.List<TimezoneInfo>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DateTimeFormatList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="dateTimeFormat")]
    public class DateTimeFormatList : System.Collections.Generic.List<string>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemProfile", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class SystemProfile : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool canAccessAEVField;

        private bool canAccessBAMField;

        private bool canAccessMBVField;

        private bool canViewEDIDataField;

        private bool canAccessMonitoringDashboardField;

        private bool canAccessESBPortalField;

        private bool canAccessThrottlingAnalyserField;

        private bool canAccessBackupDRVisualizerField;

        private bool canAccessRuleEngineField;

        private string maxMatchesListField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessAEV
        {
            get
            {
                return this.canAccessAEVField;
            }
            set
            {
                this.canAccessAEVField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessBAM
        {
            get
            {
                return this.canAccessBAMField;
            }
            set
            {
                this.canAccessBAMField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessMBV
        {
            get
            {
                return this.canAccessMBVField;
            }
            set
            {
                this.canAccessMBVField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canViewEDIData
        {
            get
            {
                return this.canViewEDIDataField;
            }
            set
            {
                this.canViewEDIDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessMonitoringDashboard
        {
            get
            {
                return this.canAccessMonitoringDashboardField;
            }
            set
            {
                this.canAccessMonitoringDashboardField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessESBPortal
        {
            get
            {
                return this.canAccessESBPortalField;
            }
            set
            {
                this.canAccessESBPortalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessThrottlingAnalyser
        {
            get
            {
                return this.canAccessThrottlingAnalyserField;
            }
            set
            {
                this.canAccessThrottlingAnalyserField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessBackupDRVisualizer
        {
            get
            {
                return this.canAccessBackupDRVisualizerField;
            }
            set
            {
                this.canAccessBackupDRVisualizerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canAccessRuleEngine
        {
            get
            {
                return this.canAccessRuleEngineField;
            }
            set
            {
                this.canAccessRuleEngineField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string maxMatchesList
        {
            get
            {
                return this.maxMatchesListField;
            }
            set
            {
                this.maxMatchesListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RenreTroToDo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class RenreTroToDo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string friendlyNameField;

        private string helpLinkField;

        private ChoiceYesNoUnknown isConfiguredField;

        private ToDoType typeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string friendlyName
        {
            get
            {
                return this.friendlyNameField;
            }
            set
            {
                this.friendlyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string helpLink
        {
            get
            {
                return this.helpLinkField;
            }
            set
            {
                this.helpLinkField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ChoiceYesNoUnknown isConfigured
        {
            get
            {
                return this.isConfiguredField;
            }
            set
            {
                this.isConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ToDoType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RenreTroToDoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="renreTroToDo")]
    public class RenreTroToDoList : System.Collections.Generic.List<RenreTroToDo>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PollingInterval", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class PollingInterval : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private PollingMonitoringModule pollingMonitoringModuleField;

        private int timeLengthField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PollingMonitoringModule pollingMonitoringModule
        {
            get
            {
                return this.pollingMonitoringModuleField;
            }
            set
            {
                this.pollingMonitoringModuleField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timeLength
        {
            get
            {
                return this.timeLengthField;
            }
            set
            {
                this.timeLengthField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PollingIntervals", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="pollingInterval")]
    public class PollingIntervals : System.Collections.Generic.List<PollingInterval>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Users", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="user")]
    public class Users : System.Collections.Generic.List<User>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EmailTemplateList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="emailTemplate")]
    public class EmailTemplateList : System.Collections.Generic.List<EmailTemplate>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DependentFileList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="dependentFile")]
    public class DependentFileList : System.Collections.Generic.List<DependentFile>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WildCardAdditionalCondition", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class WildCardAdditionalCondition : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ApplicationWildCardOperator wildCardOperatorField;

        private string searchValueField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationWildCardOperator wildCardOperator
        {
            get
            {
                return this.wildCardOperatorField;
            }
            set
            {
                this.wildCardOperatorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string searchValue
        {
            get
            {
                return this.searchValueField;
            }
            set
            {
                this.searchValueField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationWildCardOperation", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ApplicationWildCardOperation : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ApplicationWildCardOperator wildCardOperatorField;

        private string searchValueField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationWildCardOperator wildCardOperator
        {
            get
            {
                return this.wildCardOperatorField;
            }
            set
            {
                this.wildCardOperatorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string searchValue
        {
            get
            {
                return this.searchValueField;
            }
            set
            {
                this.searchValueField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseInformation", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public partial class BaseInformation : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string descriptionField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BaseInformationCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="information")]
    public class BaseInformationCollection : System.Collections.Generic.List<BaseInformation>
    {
    }
}

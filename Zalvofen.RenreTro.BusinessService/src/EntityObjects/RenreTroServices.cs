namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRelatedActivityStatusRequest", Namespace="http://www.vendor.example/renretro/schemas/service/applicationMonitoring/1.0")]
    public class GetRelatedActivityStatusRequest : BaseRequest
    {
        
        private string viewNameField;
        
        private string activityNameField;
        
        private string activityIDField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string viewName
        {
            get
            {
                return this.viewNameField;
            }
            set
            {
                this.viewNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string activityName
        {
            get
            {
                return this.activityNameField;
            }
            set
            {
                this.activityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string activityID
        {
            get
            {
                return this.activityIDField;
            }
            set
            {
                this.activityIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEventLogDataRequest", Namespace="http://www.vendor.example/renretro/schemas/service/advancedEventViewer/1.0")]
    public class GetEventLogDataRequest : BaseRequest
    {
        
        private CompositeFilter compositeFilterField;
        
        private int maxMatchesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CompositeFilter compositeFilter
        {
            get
            {
                return this.compositeFilterField;
            }
            set
            {
                this.compositeFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int maxMatches
        {
            get
            {
                return this.maxMatchesField;
            }
            set
            {
                this.maxMatchesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetESBFaultsRequest", Namespace="http://www.vendor.example/renretro/schemas/service/esbManagementService/1.0")]
    public class GetESBFaultsRequest : BaseRequest
    {
        
        private CompositeFilter filterField;
        
        private QueryRequest queryField;
        
        private int maxMatchesField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public CompositeFilter filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public QueryRequest query
        {
            get
            {
                return this.queryField;
            }
            set
            {
                this.queryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int maxMatches
        {
            get
            {
                return this.maxMatchesField;
            }
            set
            {
                this.maxMatchesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetESBAuditDataRequest", Namespace="http://www.vendor.example/renretro/schemas/service/esbManagementService/1.0")]
    public class GetESBAuditDataRequest : BaseRequest
    {
        
        private CompositeFilter filterField;

        private int rowPerPageField;
        
        private int pageNumberField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public CompositeFilter filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int rowPerPage
        {
            get
            {
                return this.rowPerPageField;
            }
            set
            {
                this.rowPerPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int pageNumber
        {
            get
            {
                return this.pageNumberField;
            }
            set
            {
                this.pageNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetFaultCountByAppErrorRequest", Namespace="http://www.vendor.example/renretro/schemas/service/esbManagementService/1.0")]
    public class GetFaultCountByAppErrorRequest : BaseRequest
    {
        
        private string stimeField;
        
        private string applicationField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string stime
        {
            get
            {
                return this.stimeField;
            }
            set
            {
                this.stimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string application
        {
            get
            {
                return this.applicationField;
            }
            set
            {
                this.applicationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetFaultCountOverTimeByAppServiceRequest", Namespace="http://www.vendor.example/renretro/schemas/service/esbManagementService/1.0")]
    public class GetFaultCountOverTimeByAppServiceRequest : BaseRequest
    {
        
        private string stimeField;
        
        private string applicationField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string stime
        {
            get
            {
                return this.stimeField;
            }
            set
            {
                this.stimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string application
        {
            get
            {
                return this.applicationField;
            }
            set
            {
                this.applicationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteESBFaultRequest", Namespace="http://www.vendor.example/renretro/schemas/service/esbManagementService/1.0")]
    public class DeleteESBFaultRequest : BaseRequest
    {
        private StringList faultIdsField;

        private string actionTypeField;

        private string commentsField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public StringList faultIds
        {
            get
            {
                return this.faultIdsField;
            }
            set
            {
                this.faultIdsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string actionType
        {
            get
            {
                return this.actionTypeField;
            }
            set
            {
                this.actionTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string comments
        {
            get
            {
                return this.commentsField;
            }
            set
            {
                this.commentsField = value;
            }
        }
    }
}

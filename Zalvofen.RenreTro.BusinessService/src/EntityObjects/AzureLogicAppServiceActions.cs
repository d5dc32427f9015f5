using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAzureLogicAppsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetAzureLogicAppsRequest : BaseRequest
    {
        private string subscriptionNameField;

        private CompositeFilter filterField;

        private int maxMatchesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string subscriptionName
        {
            get
            {
                return this.subscriptionNameField;
            }
            set
            {
                this.subscriptionNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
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

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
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

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AzureLogicAppsResubmitRunsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class AzureLogicAppsResubmitRunsRequest : BaseRequest
    {

        private AzureSubscription subscriptionField;

        private string resourceGroupField;

        private string workflowNameField;

        private identifierList identifierField;

        private string triggerNameField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public AzureSubscription subscription
        {
            get
            {
                return this.subscriptionField;
            }
            set
            {
                this.subscriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string resourceGroup
        {
            get
            {
                return this.resourceGroupField;
            }
            set
            {
                this.resourceGroupField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string workflowName
        {
            get
            {
                return this.workflowNameField;
            }
            set
            {
                this.workflowNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public identifierList identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string triggerName
        {
            get
            {
                return this.triggerNameField;
            }
            set
            {
                this.triggerNameField = value;
            }
        }
    }
}

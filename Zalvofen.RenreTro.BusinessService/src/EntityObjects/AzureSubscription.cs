namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AzureSubscription", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class AzureSubscription : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string IdField;

        private string EnvironmentIdField;

        private string EnvironmentNameField;

        private string SubscriptionIdField;

        private string SubscriptionNameField;

        private string TentantIdField;

        private string ClientIdField;

        private string SecertKeyField;

        private bool IsEnabledForMonitoringField;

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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                this.IdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string EnvironmentId
        {
            get
            {
                return this.EnvironmentIdField;
            }
            set
            {
                this.EnvironmentIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string EnvironmentName
        {
            get
            {
                return this.EnvironmentNameField;
            }
            set
            {
                this.EnvironmentNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string SubscriptionId
        {
            get
            {
                return this.SubscriptionIdField;
            }
            set
            {
                this.SubscriptionIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string SubscriptionName
        {
            get
            {
                return this.SubscriptionNameField;
            }
            set
            {
                this.SubscriptionNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string TentantId
        {
            get
            {
                return this.TentantIdField;
            }
            set
            {
                this.TentantIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string ClientId
        {
            get
            {
                return this.ClientIdField;
            }
            set
            {
                this.ClientIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string SecertKey
        {
            get
            {
                return this.SecertKeyField;
            }
            set
            {
                this.SecertKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool IsEnabledForMonitoring
        {
            get
            {
                return this.IsEnabledForMonitoringField;
            }
            set
            {
                this.IsEnabledForMonitoringField = value;
            }
        }
    }
}

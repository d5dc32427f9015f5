namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/compositefilter/1.0", Name = "FilterDescriptor")]
    public class FilterDescriptor : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string memberField;

        private FilterMemberType memberTypeField;

        private FilterOperator filterOperatorField;

        private string valueField;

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
        [DataMember(EmitDefaultValue = false)]
        public string member
        {
            get
            {
                return this.memberField;
            }
            set
            {
                this.memberField = value;
            }
        }
        
        [DataMember]
        public FilterMemberType memberType
        {
            get
            {
                return this.memberTypeField;
            }
            set
            {
                this.memberTypeField = value;
            }
        }
        
        [DataMember(Order = 2)]
        public FilterOperator filterOperator
        {
            get
            {
                return this.filterOperatorField;
            }
            set
            {
                this.filterOperatorField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 3)]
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
}

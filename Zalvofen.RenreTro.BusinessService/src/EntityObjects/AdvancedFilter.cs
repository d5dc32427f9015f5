namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/advancedfilter/1.0", Name = "AdvancedFilter")]
    public class AdvancedFilter : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string idField;

        private string filterMetricField;

        private string filterValueField;

        private AdvancedFilterOperator filterOperatorField;

        private AdvancedFilterOperation filterOperationField;

        private AdvancedFilterType filterTypeField;

        private AdvancedFilters additionalFilterConditionsField;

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
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string filterMetric
        {
            get
            {
                return this.filterMetricField;
            }
            set
            {
                this.filterMetricField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string filterValue
        {
            get
            {
                return this.filterValueField;
            }
            set
            {
                this.filterValueField = value;
            }
        }
        
        [DataMember(Order = 3)]
        public AdvancedFilterOperator filterOperator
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
        
        [DataMember(Order = 4)]
        public AdvancedFilterOperation filterOperation
        {
            get
            {
                return this.filterOperationField;
            }
            set
            {
                this.filterOperationField = value;
            }
        }
        
        [DataMember(Order = 5)]
        public AdvancedFilterType filterType
        {
            get
            {
                return this.filterTypeField;
            }
            set
            {
                this.filterTypeField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public AdvancedFilters additionalFilterConditions
        {
            get
            {
                return this.additionalFilterConditionsField;
            }
            set
            {
                this.additionalFilterConditionsField = value;
            }
        }
    }
}

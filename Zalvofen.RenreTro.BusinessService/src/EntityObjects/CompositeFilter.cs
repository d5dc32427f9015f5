namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System;
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/compositefilter/1.0", Name = "CompositeFilter")]
    public class CompositeFilter : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private CompositeFilterCollection compositeFilterCollectionField;

        private FilterDescriptorCollection filterDescriptorCollectionField;

        private CompositeFilterLogicalOperator compositeFilterLogicalOperatorField;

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
        public CompositeFilterCollection compositeFilterCollection
        {
            get
            {
                return this.compositeFilterCollectionField;
            }
            set
            {
                this.compositeFilterCollectionField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false)]
        public FilterDescriptorCollection filterDescriptorCollection
        {
            get
            {
                return this.filterDescriptorCollectionField;
            }
            set
            {
                this.filterDescriptorCollectionField = value;
            }
        }
        
        [DataMember(Order = 2)]
        public CompositeFilterLogicalOperator compositeFilterLogicalOperator
        {
            get
            {
                return this.compositeFilterLogicalOperatorField;
            }
            set
            {
                this.compositeFilterLogicalOperatorField = value;
            }
        }

        public static string GetWhereClauseString(CompositeFilter filter)
        {
            var filterDescriptorCollection = filter.filterDescriptorCollection != null
                ? GenerateQuery(filter.filterDescriptorCollection, filter.compositeFilterLogicalOperator)
                : string.Empty;

            string filterDescriptorList = string.Empty;
            string whereClause = string.Empty;
            if (filter.compositeFilterCollection != null && filter.compositeFilterCollection.Count > 0)
            {
                filterDescriptorList = GenerateQuery(filter.compositeFilterCollection, filter.compositeFilterLogicalOperator);
                whereClause = string.IsNullOrEmpty(filterDescriptorCollection)
                    ? filterDescriptorList
                    : string.Format("{0} {1} {2}", filterDescriptorCollection, filter.compositeFilterLogicalOperator.ToString(),
                        filterDescriptorList);
            }
            else
            {
                whereClause = filterDescriptorCollection;
            }
            return whereClause;
        }

        private static string GenerateQuery(FilterDescriptorCollection filterDescriptorCollection, CompositeFilterLogicalOperator logicalOperato)
        {
            string generatedQuery = string.Empty;
            foreach (var filterDescriptor in filterDescriptorCollection)
            {
                generatedQuery += AddLogicalOperator(generatedQuery, FilterDescriptorHelper.GetQuery(filterDescriptor), logicalOperato);
            }
            return generatedQuery;
        }

        private static string GenerateQuery(CompositeFilterCollection compositeFilterCollection, CompositeFilterLogicalOperator logicalOperator)
        {
            string mainQueryFormat = "({0})";
            string generatedQuery = string.Empty;
            if (compositeFilterCollection != null && compositeFilterCollection.Count > 0)
            {
                foreach (var compositeFilter in compositeFilterCollection)
                {
                    if (compositeFilter.filterDescriptorCollection != null && compositeFilter.filterDescriptorCollection.Count > 0)
                    {
                        generatedQuery += AddLogicalOperator(generatedQuery, GenerateQuery(compositeFilter.filterDescriptorCollection, compositeFilter.compositeFilterLogicalOperator), logicalOperator);
                    }

                    if (compositeFilter.compositeFilterCollection != null && compositeFilter.compositeFilterCollection.Count > 0)
                    {
                        generatedQuery += AddLogicalOperator(generatedQuery, GenerateQuery(compositeFilter.compositeFilterCollection, compositeFilter.compositeFilterLogicalOperator), logicalOperator);
                    }
                }
                return string.Format(mainQueryFormat, generatedQuery);
            }
            return string.Empty;
        }

        private static string AddLogicalOperator(string generatedQuery, string currentQuery, CompositeFilterLogicalOperator logicalOperator)
        {
            string currentFilterQueryFormat = "({0})";
            string logicalOperatorConnector = " {0} ";
            if (string.IsNullOrEmpty(generatedQuery))
            {
                return string.Format(currentFilterQueryFormat, currentQuery);
            }
            else
            {

                return string.Format(logicalOperatorConnector, logicalOperator.ToString()) +
                       string.Format(currentFilterQueryFormat, currentQuery);

            }

        }
        private static int GetMaxMatchValue(FilterDescriptorCollection filterDescriptorCollection)
        {
            foreach (var filterDescriptor in filterDescriptorCollection)
            {
                if (filterDescriptor.member.Equals("MaximumMatches", StringComparison.InvariantCulture))
                {
                    return Convert.ToInt32(filterDescriptor.value);
                }
            }
            return 50;
        }
    }
}

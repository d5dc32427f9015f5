using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.example/renretro/schemas/service/biztalkGroup/1.0", Name="GetHostInstanceAuditDataRequest")]
    public class GetHostInstanceAuditDataRequest : BaseRequest
    {
        private CompositeFilter filterField;

        private int rowPerPageField;

        private int pageNumberField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.example/renretro/schemas/service/biztalkGroup/1.0", Name="GetApplicationAuditDataRequest")]
    public class GetApplicationAuditDataRequest : BaseRequest
    {
        private CompositeFilter filterField;

        private int rowPerPageField;

        private int pageNumberField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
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
}

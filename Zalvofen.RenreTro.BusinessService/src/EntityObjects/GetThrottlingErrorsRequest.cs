using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough()]
    [DataContractAttribute(Name = "GetThrottlingErrorsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analyticsService/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class GetThrottlingErrorsRequest : BaseRequest
    {
        private string hostNameField;

        private string serverNameField;

        private System.DateTime fromField;

        private System.DateTime toField;

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public string hostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public string serverName
        {
            get
            {
                return this.serverNameField;
            }
            set
            {
                this.serverNameField = value;
            }
        }

        [DataMemberAttribute(Order = 2, IsRequired = true)]
        public System.DateTime from
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }

        [DataMemberAttribute(Order = 3, IsRequired = true)]
        public System.DateTime to
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
    }
}

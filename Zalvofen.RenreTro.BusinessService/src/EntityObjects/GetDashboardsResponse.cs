namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDashboardsResponse", Namespace = "http://schemas.example/renretro/schemas/service/environmentMgmt/1.0")]
    public class GetDashboardsResponse : BaseResponse {
        private string environmentIdField;

        private Dashboards dashboardsField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public Dashboards dashboards {
            get {
                return this.dashboardsField;
            }
            set {
                this.dashboardsField = value;
            }
        }
    }
}

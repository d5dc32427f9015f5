namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAlertMaintenanceResponse", Namespace = "http://www.vendor.example/renretro/schemas/service/alert/1.0")]
    public class GetAlertMaintenanceResponse : BaseResponse
    {
        private AlertMaintenances alertMaintenancesField;

        private HistoricalAlertMaintenances historicMaintenancesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AlertMaintenances alertMaintenances
        {
            get
            {
                return this.alertMaintenancesField;
            }
            set
            {
                this.alertMaintenancesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public HistoricalAlertMaintenances historicMaintenances
        {
            get
            {
                return this.historicMaintenancesField;
            }
            set
            {
                this.historicMaintenancesField = value;
            }
        }
    }
}

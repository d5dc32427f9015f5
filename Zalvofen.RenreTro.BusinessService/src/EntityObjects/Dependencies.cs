namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Dependencies", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class Dependencies : object, System.Runtime.Serialization.IExtensibleDataObject {
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// bizTalkServer Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkInfo bizTalkServerField;

        /// <summary>
        /// localServerInfo Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.LocalServerInformation localServerInfoField;

        /// <summary>
        /// troubleshooterVersion Field
        /// </summary>
        private string troubleshooterVersionField;

        /// <summary>
        /// bt360WebConfiguration Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.WebConfiguration bt360WebConfigurationField;

        /// <summary>
        /// bt360MonitoringConfiguration Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.MonitoringConfiguration bt360MonitoringConfigurationField;

        /// <summary>
        /// bt360AnalyticsConfiguration Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.AnalyticsConfiguration bt360AnalyticsConfigurationField;

        /// <summary>
        /// bt360DatabaseConfiguration Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseConfiguration bt360DatabaseConfigurationField;

        /// <summary>
        /// ExtensionData Property
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// bizTalkServer Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkInfo bizTalkServer {
            get {
                return this.bizTalkServerField;
            }
            set {
                this.bizTalkServerField = value;
            }
        }

        /// <summary>
        /// localServerInfo Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.LocalServerInformation localServerInfo {
            get {
                return this.localServerInfoField;
            }
            set {
                this.localServerInfoField = value;
            }
        }

        /// <summary>
        /// troubleshooterVersion Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string troubleshooterVersion {
            get {
                return this.troubleshooterVersionField;
            }
            set {
                this.troubleshooterVersionField = value;
            }
        }

        /// <summary>
        /// bt360WebConfiguration Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.WebConfiguration bt360WebConfiguration {
            get {
                return this.bt360WebConfigurationField;
            }
            set {
                this.bt360WebConfigurationField = value;
            }
        }

        /// <summary>
        /// bt360MonitoringConfiguration Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.MonitoringConfiguration bt360MonitoringConfiguration {
            get {
                return this.bt360MonitoringConfigurationField;
            }
            set {
                this.bt360MonitoringConfigurationField = value;
            }
        }

        /// <summary>
        /// bt360AnalyticsConfiguration Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.AnalyticsConfiguration bt360AnalyticsConfiguration {
            get {
                return this.bt360AnalyticsConfigurationField;
            }
            set {
                this.bt360AnalyticsConfigurationField = value;
            }
        }

        /// <summary>
        /// bt360DatabaseConfiguration Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseConfiguration bt360DatabaseConfiguration {
            get {
                return this.bt360DatabaseConfigurationField;
            }
            set {
                this.bt360DatabaseConfigurationField = value;
            }
        }
    }
}

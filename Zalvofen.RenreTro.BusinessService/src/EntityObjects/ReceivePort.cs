namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", Name="ReceivePort")]
    public class ReceivePort : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string applicationNameField;
        
        private string descriptionField;
        
        private bool isTwoWayField;
        
        private bool isEnabledField;
        
        private bool routeFailedMessageField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.ReceiveLocationCollection receiveLocationsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.TrackingTypes trackingField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.TransformsCollection inboundTransformsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.TransformsCollection outboundTransformsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.ReceiveLocation primaryReceiveLocationField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.AuthenticationType authenticationField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.PulseMonSetting pulseMonSettingField;
        
        private bool isIgnoreMonitoringField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isTwoWay {
            get {
                return this.isTwoWayField;
            }
            set {
                this.isTwoWayField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool routeFailedMessage {
            get {
                return this.routeFailedMessageField;
            }
            set {
                this.routeFailedMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.ReceiveLocationCollection receiveLocations {
            get {
                return this.receiveLocationsField;
            }
            set {
                this.receiveLocationsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.TrackingTypes tracking {
            get {
                return this.trackingField;
            }
            set {
                this.trackingField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.TransformsCollection inboundTransforms {
            get {
                return this.inboundTransformsField;
            }
            set {
                this.inboundTransformsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.TransformsCollection outboundTransforms {
            get {
                return this.outboundTransformsField;
            }
            set {
                this.outboundTransformsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.ReceiveLocation primaryReceiveLocation {
            get {
                return this.primaryReceiveLocationField;
            }
            set {
                this.primaryReceiveLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.AuthenticationType authentication {
            get {
                return this.authenticationField;
            }
            set {
                this.authenticationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.PulseMonSetting pulseMonSetting {
            get {
                return this.pulseMonSettingField;
            }
            set {
                this.pulseMonSettingField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool isIgnoreMonitoring {
            get {
                return this.isIgnoreMonitoringField;
            }
            set {
                this.isIgnoreMonitoringField = value;
            }
        }
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}

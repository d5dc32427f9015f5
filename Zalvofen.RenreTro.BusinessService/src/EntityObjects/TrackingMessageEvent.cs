namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrackingMessageEvent", Namespace="http://schemas.example/renretro/schemas/entity/querybasetypes/1.0")]
    public class TrackingMessageEvent : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string EventTypeField;
        
        private string ServiceNameField;
        
        private string AdapterField;
        
        private string URIField;
        
        private string SchemaNameField;
        
        private string PortNameField;
        
        private string PartCountField;
        
        private string SizeField;
        
        private string DecryptionCertificateField;
        
        private string SignatureField;
        
        private string PartyNameField;
        
        private string ServiceClassField;
        
        private string ActivityIDField;
        
        private string MessageInstanceIDField;
        
        private string ServiceInstanceIDField;
        
        private string ServiceClassIDField;
        
        private string TimestampField;
        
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EventType
        {
            get
            {
                return this.EventTypeField;
            }
            set
            {
                this.EventTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ServiceName
        {
            get
            {
                return this.ServiceNameField;
            }
            set
            {
                this.ServiceNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Adapter
        {
            get
            {
                return this.AdapterField;
            }
            set
            {
                this.AdapterField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string URI
        {
            get
            {
                return this.URIField;
            }
            set
            {
                this.URIField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string SchemaName
        {
            get
            {
                return this.SchemaNameField;
            }
            set
            {
                this.SchemaNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string PortName
        {
            get
            {
                return this.PortNameField;
            }
            set
            {
                this.PortNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string PartCount
        {
            get
            {
                return this.PartCountField;
            }
            set
            {
                this.PartCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Size
        {
            get
            {
                return this.SizeField;
            }
            set
            {
                this.SizeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string DecryptionCertificate
        {
            get
            {
                return this.DecryptionCertificateField;
            }
            set
            {
                this.DecryptionCertificateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string Signature
        {
            get
            {
                return this.SignatureField;
            }
            set
            {
                this.SignatureField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string PartyName
        {
            get
            {
                return this.PartyNameField;
            }
            set
            {
                this.PartyNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ServiceClass
        {
            get
            {
                return this.ServiceClassField;
            }
            set
            {
                this.ServiceClassField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string ActivityID
        {
            get
            {
                return this.ActivityIDField;
            }
            set
            {
                this.ActivityIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string MessageInstanceID
        {
            get
            {
                return this.MessageInstanceIDField;
            }
            set
            {
                this.MessageInstanceIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ServiceInstanceID
        {
            get
            {
                return this.ServiceInstanceIDField;
            }
            set
            {
                this.ServiceInstanceIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string ServiceClassID
        {
            get
            {
                return this.ServiceClassIDField;
            }
            set
            {
                this.ServiceClassIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string Timestamp
        {
            get
            {
                return this.TimestampField;
            }
            set
            {
                this.TimestampField = value;
            }
        }
    }
}

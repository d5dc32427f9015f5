namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetWebEndPointCountResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetWebEndPointCountResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEmailFormatResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetEmailFormatResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimeOfDays", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class TimeOfDays : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool ZeroField;

        private bool OneField;

        private bool TwoField;

        private bool ThreeField;

        private bool FourField;

        private bool FiveField;

        private bool SixField;

        private bool SevenField;

        private bool EightField;

        private bool NineField;

        private bool TenField;

        private bool ElevenField;

        private bool TwelveField;

        private bool ThirteenField;

        private bool FourteenField;

        private bool FifteenField;

        private bool SixteenField;

        private bool SeventeenField;

        private bool EighteenField;

        private bool NineteenField;

        private bool TwentyField;

        private bool TwentyOneField;

        private bool TwentyTwoField;

        private bool TwentyThreeField;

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Zero
        {
            get
            {
                return this.ZeroField;
            }
            set
            {
                this.ZeroField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool One
        {
            get
            {
                return this.OneField;
            }
            set
            {
                this.OneField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Two
        {
            get
            {
                return this.TwoField;
            }
            set
            {
                this.TwoField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Three
        {
            get
            {
                return this.ThreeField;
            }
            set
            {
                this.ThreeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Four
        {
            get
            {
                return this.FourField;
            }
            set
            {
                this.FourField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Five
        {
            get
            {
                return this.FiveField;
            }
            set
            {
                this.FiveField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Six
        {
            get
            {
                return this.SixField;
            }
            set
            {
                this.SixField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Seven
        {
            get
            {
                return this.SevenField;
            }
            set
            {
                this.SevenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Eight
        {
            get
            {
                return this.EightField;
            }
            set
            {
                this.EightField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Nine
        {
            get
            {
                return this.NineField;
            }
            set
            {
                this.NineField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Ten
        {
            get
            {
                return this.TenField;
            }
            set
            {
                this.TenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Eleven
        {
            get
            {
                return this.ElevenField;
            }
            set
            {
                this.ElevenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Twelve
        {
            get
            {
                return this.TwelveField;
            }
            set
            {
                this.TwelveField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Thirteen
        {
            get
            {
                return this.ThirteenField;
            }
            set
            {
                this.ThirteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Fourteen
        {
            get
            {
                return this.FourteenField;
            }
            set
            {
                this.FourteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Fifteen
        {
            get
            {
                return this.FifteenField;
            }
            set
            {
                this.FifteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Sixteen
        {
            get
            {
                return this.SixteenField;
            }
            set
            {
                this.SixteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Seventeen
        {
            get
            {
                return this.SeventeenField;
            }
            set
            {
                this.SeventeenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Eighteen
        {
            get
            {
                return this.EighteenField;
            }
            set
            {
                this.EighteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Nineteen
        {
            get
            {
                return this.NineteenField;
            }
            set
            {
                this.NineteenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Twenty
        {
            get
            {
                return this.TwentyField;
            }
            set
            {
                this.TwentyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TwentyOne
        {
            get
            {
                return this.TwentyOneField;
            }
            set
            {
                this.TwentyOneField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TwentyTwo
        {
            get
            {
                return this.TwentyTwoField;
            }
            set
            {
                this.TwentyTwoField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TwentyThree
        {
            get
            {
                return this.TwentyThreeField;
            }
            set
            {
                this.TwentyThreeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetReceiveLocationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetReceiveLocationResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangeReceiveLocationStatusResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class ChangeReceiveLocationStatusResponse : BaseResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ReceiveLocationCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName="receiveLocation")]
    public class ReceiveLocationCollection : System.Collections.Generic.List<ReceiveLocation>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProtocolType", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class ProtocolType : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiveHandler", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class ReceiveHandler : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ProtocolType transportTypeField;

        private BizTalkHost hostField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProtocolType transportType
        {
            get
            {
                return this.transportTypeField;
            }
            set
            {
                this.transportTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkHost host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ReceiveHandlers", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName="receiveHandler")]
    public class ReceiveHandlers : System.Collections.Generic.List<ReceiveHandler>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendHandler", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class SendHandler : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ProtocolType transportTypeField;

        private BizTalkHost hostField;

        private bool IsDefaultField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProtocolType transportType
        {
            get
            {
                return this.transportTypeField;
            }
            set
            {
                this.transportTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkHost host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault
        {
            get
            {
                return this.IsDefaultField;
            }
            set
            {
                this.IsDefaultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SendHandlers", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName="sendHandler")]
    public class SendHandlers : System.Collections.Generic.List<SendHandler>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EncryptCertificate", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class EncryptCertificate : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string encryptCertNameField;

        private string encryptCertThumbprintField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string encryptCertName
        {
            get
            {
                return this.encryptCertNameField;
            }
            set
            {
                this.encryptCertNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string encryptCertThumbprint
        {
            get
            {
                return this.encryptCertThumbprintField;
            }
            set
            {
                this.encryptCertThumbprintField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthenticationType", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum AuthenticationType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRequired = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequiredDropMessage = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequiredKeepMessage = 2,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PulseMonSetting", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class PulseMonSetting : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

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
    }
}

using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "MBVReport", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class MBVReport : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string createdDateTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MBVErrors errors { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MBVWarnings warnings { get; set; }
    }
}

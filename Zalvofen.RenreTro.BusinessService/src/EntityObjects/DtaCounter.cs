using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DebuggerStepThrough]
  [DataContract(Name = "DtaCounter", Namespace = "http://www.acme.example/renretro/schemas/entity/analytics/1.0")]
  public class DtaCounter : object, IExtensibleDataObject
  {

    private ExtensionDataObject extensionDataField;

    private string categoryNameField;

    private string counterNameField;

    private string instanceTypeField;

    private string descriptionField;
        
    public ExtensionDataObject ExtensionData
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

    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string categoryName
    {
      get
      {
        return this.categoryNameField;
      }
      set
      {
        this.categoryNameField = value;
      }
    }

    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string counterName
    {
      get
      {
        return this.counterNameField;
      }
      set
      {
        this.counterNameField = value;
      }
    }

    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string instanceType
    {
      get
      {
        return this.instanceTypeField;
      }
      set
      {
        this.instanceTypeField = value;
      }
    }

    [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
    public string description
    {
      get
      {
        return this.descriptionField;
      }
      set
      {
        this.descriptionField = value;
      }
    }
  }
}

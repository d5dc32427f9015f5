using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DebuggerStepThrough]
  [DataContract(Name = "MonitoredDtaCounter", Namespace = "http://www.acme.example/renretro/schemas/entity/analytics/1.0")]
  public class MonitoredDtaCounter : object, IExtensibleDataObject
  {

    private ExtensionDataObject extensionDataField;

    private string environmentIdField;

    private string categoryNameField;

    private string counterNameField;

    private string instanceTypeField;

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

    [DataMember(EmitDefaultValue = false, IsRequired = true)]
    public string environmentId
    {
      get
      {
        return this.environmentIdField;
      }
      set
      {
        this.environmentIdField = value;
      }
    }

    [DataMember(IsRequired=true, EmitDefaultValue=false, Order = 1)]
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

    [DataMember(IsRequired=true, EmitDefaultValue=false, Order = 2)]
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

    [DataMember(IsRequired=true, EmitDefaultValue=false, Order = 3)]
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
  }
}

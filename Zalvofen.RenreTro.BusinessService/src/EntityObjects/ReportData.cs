using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DebuggerStepThrough]
  [DataContract(Name = "ReportData", Namespace = "http://www.acme.example/renretro/schemas/entity/analytics/1.0")]
  public class ReportData : object, IExtensibleDataObject
  {

    private ExtensionDataObject extensionDataField;

    private long idField;

    private string environmentIdField;

    private string nameField;

    private string scheduleNameField;

    private long scheduleIdField;

    private string widgetConfigsField;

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

    [DataMember]
    public long id
    {
      get
      {
        return this.idField;
      }
      set
      {
        this.idField = value;
      }
    }

    [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 1)]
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

    [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 2)]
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

    [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
    public string scheduleName
    {
      get
      {
        return this.scheduleNameField;
      }
      set
      {
        this.scheduleNameField = value;
      }
    }

    [DataMember(Order = 4)]
    public long scheduleId
    {
      get
      {
        return this.scheduleIdField;
      }
      set
      {
        this.scheduleIdField = value;
      }
    }

    [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 5)]
    public string widgetConfigs
    {
      get
      {
        return this.widgetConfigsField;
      }
      set
      {
        this.widgetConfigsField = value;
      }
    }
  }
}

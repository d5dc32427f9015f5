using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DebuggerStepThrough]
  [DataContract(Name = "Dataparams", Namespace = "http://www.acme.example/renretro/schemas/entity/analytics/1.0")]
  public class Dataparams : object, IExtensibleDataObject
  {

    private ExtensionDataObject extensionDataField;

    private Parameter parameterField;

    private DateTimeRange dataRangeField;

    private MetricList metricsField;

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
    public Parameter parameter
    {
      get
      {
        return this.parameterField;
      }
      set
      {
        this.parameterField = value;
      }
    }

    [DataMember(EmitDefaultValue = false, Order = 1)]
    public DateTimeRange dataRange
    {
      get
      {
        return this.dataRangeField;
      }
      set
      {
        this.dataRangeField = value;
      }
    }

    [DataMember(EmitDefaultValue = false, Order = 2)]
    public MetricList metrics
    {
      get
      {
        return this.metricsField;
      }
      set
      {
        this.metricsField = value;
      }
    }
  }
}

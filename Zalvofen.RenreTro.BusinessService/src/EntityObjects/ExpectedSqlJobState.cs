namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    ///       Expectation values supported by monitor for a SQL job state.
    ///     </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", Name="ExpectedSqlJobState" +
        "")]
    public enum ExpectedSqlJobState {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ignore,
    }
}

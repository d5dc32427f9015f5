/*
 * Top-level result of a troubleshooter run, holding the gathered dependencies, the configured
 * environments and the server checks. ExecuteValidation fills this object in place and returns it.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Under data contract serialization only the three marked properties are written, not their
    /// backing public fields. A null property is left out because EmitDefaultValue is false.
    /// </summary>
    [DataContract(Name = "ConfigurationInformation",
        Namespace = "http://www.vendor.example/renretro/schemas/service/schedulerService/1.0")]
    public class ConfigurationInformation
    {
        #region Private Members      
        public Components bt360Components;
        public ConfiguredEnviromentsCollection bt360ConfigEnviroments;
        public ServerChecks bt360ServerChecks;
        #endregion

        #region Public Members
        [DataMember(EmitDefaultValue = false)]
        public Components Bt360Components
        {
            get { return bt360Components; }
            set { bt360Components = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public ConfiguredEnviromentsCollection Bt360ConfigEnviroments
        {
            get { return bt360ConfigEnviroments; }
            set { bt360ConfigEnviroments = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public ServerChecks Bt360ServerChecks
        {
            get { return bt360ServerChecks; }
            set { bt360ServerChecks = value; }
        }

        #endregion
    }
}

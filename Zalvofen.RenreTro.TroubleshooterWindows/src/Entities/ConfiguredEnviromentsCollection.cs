/*
 * A list of environments; ExecuteValidation takes the shared checks from its first entry.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class ConfiguredEnviromentsCollection: List<ConfiguredEnviroments>
    {

    }
}

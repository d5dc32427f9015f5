/*
 * A plain string list with no data contract attribute, unlike the neighbouring collections.
 */
using System.Collections.Generic;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    public class PropertiesList : List<string>
    {
    }
}

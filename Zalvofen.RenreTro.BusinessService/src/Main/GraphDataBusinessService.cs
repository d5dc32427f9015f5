using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using PostSharp.Patterns.Diagnostics;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The LicenseProvider attribute names the provider that license checks on this type go
    /// through; its members are in GraphDataBusinessService.ThrottlingAndPulseMonitoring.cs.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public partial class GraphDataBusinessService
    {
    }
}

/*
 * Reads identity data from the executing assembly. GetVersion returns its four-part version
 * string. GetEdition turns the informational version text into a license edition: it falls back to
 * Free when that attribute is absent and throws when the text names no edition.
 */
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Linq;
using System.Reflection;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    class AssemblyHelper
    {
        internal static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }


        internal static RenreTroLicenseEdition GetEdition()
        {
            object[] informationVersionAttribs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
            RenreTroLicenseEdition edition;

            // An assembly without an informational version attribute counts as the Free edition,
            // not as an error.
            if (informationVersionAttribs.Length == 0)
            {
                edition = RenreTroLicenseEdition.Free;
                return edition;
            }

            AssemblyInformationalVersionAttribute assemblyInfo =
               (AssemblyInformationalVersionAttribute)informationVersionAttribs[0];

            try
            {
                // Enum.Parse is case-sensitive here and also accepts a numeric string, so "Free"
                // parses but "free" fails. Any failure becomes the generic exception below.
                edition = (RenreTroLicenseEdition)Enum.Parse(typeof(RenreTroLicenseEdition), assemblyInfo.InformationalVersion);
            }
            catch (Exception)
            {
                throw new Exception("Cannot determine the edition of BizTalk 360 from the store.");
            }

            return edition;
        }
    }
}

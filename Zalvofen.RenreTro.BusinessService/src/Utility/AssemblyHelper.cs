/*
 * Reads identity data from the running assembly: its version as text, and its edition by parsing
 * the informational version attribute into RenreTroLicenseEdition. Both methods are static and
 * keep no state.
 */
using System;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class AssemblyHelper
    {
        internal static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The edition comes from the executing assembly's informational version text, which must
        /// equal a RenreTroLicenseEdition member name, with case sensitive.
        /// </summary>
        internal static RenreTroLicenseEdition GetEdition()
        {
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);

            if (customAttributes.Length > 0)
            {
                var versionAttribute = (AssemblyInformationalVersionAttribute)customAttributes[0];
                try
                {
                    return (RenreTroLicenseEdition)Enum.Parse(typeof(RenreTroLicenseEdition), versionAttribute.InformationalVersion);
                }
                catch (Exception)
                {
                    // Any parse failure is replaced by this generic exception, so the original
                    // cause is not passed on.
                    throw new Exception("Cannot determine the edition of BizTalk 360 from the store.");
                }
            }

            // Without the attribute the edition is Unknown rather than an error.
            return RenreTroLicenseEdition.Unknown;
        }
    }
}

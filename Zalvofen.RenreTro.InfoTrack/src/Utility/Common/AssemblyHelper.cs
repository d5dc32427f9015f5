/*
 * Reads identity data from the running assembly. It returns its version number as text, and a
 * licence edition parsed from its informational version attribute, with Enterprise when that
 * attribute is absent.
 */
using System;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal class AssemblyHelper
    {

        internal static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The informational version attribute holds the edition of RenreTro.
        /// </summary>
        internal static RenreTroLicenseEdition GetEdition()
        {
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
            // Only attributes declared directly on this assembly are read, because inherit is
            // false.
            if (customAttributes.Length > 0)
            {
                var customAttribute = (AssemblyInformationalVersionAttribute)customAttributes[0];
                try
                {
                    // Enum.Parse is case-sensitive, so "Enterprise" parses but "enterprise" or
                    // "1.0.0" throws and reaches the catch.
                    var edition = (RenreTroLicenseEdition)Enum.Parse(typeof(RenreTroLicenseEdition), customAttribute.InformationalVersion);
                    return edition;
                }
                catch (Exception)
                {
                    throw new Exception("Cannot determine the edition of BizTalk 360 from the store.");
                }
            }
            else
            {
                return RenreTroLicenseEdition.Enterprise;
            }
        }
    }
}

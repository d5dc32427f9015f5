/*
 * Declares the shared license vocabulary: text labels for the environment types a license can
 * name, a numeric limit for non-production servers, and LicenseStructure, the record a parsed
 * license key is turned into, holding customer details, deployment limits, edition and
 * feature-access policy.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using LogicNP.CryptoLicensing;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Microsoft.BizTalk.ExplorerOM;

namespace Zalvofen.RenreTro.BusinessService.License
{
    internal struct LicenseEnvironmentType
    {
        internal static string Production = "Production";
        internal static string DisasterRecovery = "Disaster-Recovery";
        internal static string Staging = "Production-Replica(staging)";
        internal static string NonProduction = "Non-Production";
    }

    internal struct LicenseConstant
    {
        internal static int NonProductionServerLimit = 2;
    }

    /// <summary>
    /// Plain settable data with no validation of its own; the provider gets one back from
    /// LicenseChecks.ParseLicenseKey and attaches it to the license it returns.
    /// </summary>
    public class LicenseStructure
    {
        public string Company { get; set; }
        public string Domain { get; set; }
        public string SqlInstance { get; set; }
        public RenreTroLicenseEdition LicenseEdition { get; set; }
        public int MaxApplications { get; set; }
        public int MaxBizTalkServers { get; set; }
        public string BizTalkVersion { get; set; }
        public string RenreTroVersion { get; set; }
        public string MgmtDbName { get; set; }
        public string PartnerName { get; set; }
        public string PartnerCountry { get; set; }
        public string ProductSpecialistName { get; set; }
        public string ProductSpecialistCountry { get; set; }
        /// <summary>
        /// Free text rather than an enum; the LicenseEnvironmentType labels are the values declared
        /// for it.
        /// </summary>
        public string EnvironmentType { get; set; }
        public LicensePolicy FeaturesAccess { get; set; }
    }
}

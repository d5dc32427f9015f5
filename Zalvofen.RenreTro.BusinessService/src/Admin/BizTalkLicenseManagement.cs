/*
 * Estimates how many BizTalk licenses an environment needs and what they cost.
 * CalculateBizTalkLicense resolves the environment's server names and, for each one, looks up
 * product info from the registry. The first server that returns product info is queried over WMI
 * by GetCPUInformation, and the loop stops there. That one server's core counts are multiplied by
 * the total number of servers in the group. The count is then raised to a minimum of 4, and
 * CalculateLicenseFee prices it per edition.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Registry;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal static class BizTalkLicenseManagement
    {
        /// <summary>
        /// These per-license prices are multiplied by the license count in CalculateLicenseFee; the
        /// Branch price is used only there.
        /// </summary>
        private static short licenseEnterpriseEdition = 10835;
        private static short licenseStandardEdition = 2485;
        private static short licenseBranchEdition = 620;
        internal static BizTalkLicenseCalculation CalculateBizTalkLicense(string environmentId)
        {
            var enrichedBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            var bizTalkGroupSettings = new BizTalkGroupSettings(enrichedBizTalkEnvironmentSetting);
            var bizTalkServerList = bizTalkGroupSettings.GetBizTalkServerNames();
            BizTalkLicenseCalculation bizTalkLicenseCalculation = new BizTalkLicenseCalculation();
            int nrOfServers = bizTalkServerList.Count;
            foreach (string bizTalkServer in bizTalkServerList)
            {
                // A server with no product info is skipped, so unreachable or non-BizTalk servers
                // never reach the WMI query below.
                ProductInfo productInfo = Managers.Registry.Environment.GetBizTalkServerProductInfo(bizTalkServer);
                if (productInfo != null)
                {
                    string productEdition = productInfo.edition;
                    // The edition flag depends only on the minor version number: a version string
                    // "3.9" sets it, while "3.10" does not.
                    bool bizTalk2010OrOlderVersion = Version.Parse(productInfo.version).Minor < 10;
                    // The calculation object is filled from this one server's WMI data. Because
                    // every branch below ends in break, its CPU figures stand for all nrOfServers
                    // machines.
                    bizTalkLicenseCalculation = GetCPUInformation(bizTalkLicenseCalculation, bizTalkServer);
                    bizTalkLicenseCalculation.nrOfServers = nrOfServers;
                    bizTalkLicenseCalculation.productEdition = productEdition;
                    bizTalkLicenseCalculation.bizTalk2010OrOlderVersion = bizTalk2010OrOlderVersion;
                    // Any edition other than "Enterprise", including "Branch", is priced at the
                    // Standard rate in this field, whereas CalculateLicenseFee still matches
                    // "Branch" separately.
                    bizTalkLicenseCalculation.pricingLicenseEdition = (productEdition == "Enterprise") ? licenseEnterpriseEdition : licenseStandardEdition;
                    if (bizTalkLicenseCalculation.serverType.Contains("Virtual"))
                    {
                        // A virtual machine is counted by whichever is larger, logical processors
                        // or cores; for example, 3 servers with 2 cores and 4 logical processors
                        // need 3 * 4 = 12 licenses.
                        bool isLogicalCoreMoreThanActualCore = (bizTalkLicenseCalculation.nrOfLogicalProcessors > bizTalkLicenseCalculation.nrOfCPUCores);
                        bizTalkLicenseCalculation.totalLicensesNeeded = isLogicalCoreMoreThanActualCore ? (bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.nrOfLogicalProcessors)) : (bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.nrOfCPUCores));
                        bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.totalLicensesNeeded < 4 ? 4 : bizTalkLicenseCalculation.totalLicensesNeeded;
                        bizTalkLicenseCalculation.totalLicensesNeeded = IsOdd(bizTalkLicenseCalculation.totalLicensesNeeded) ? bizTalkLicenseCalculation.totalLicensesNeeded++ : bizTalkLicenseCalculation.totalLicensesNeeded;
                        bizTalkLicenseCalculation.totalLicensePricing = CalculateLicenseFee(bizTalkLicenseCalculation.totalLicensesNeeded, productEdition);
                        break;
                    }
                    else
                    {
                        // The core factor is computed from the logical processor count, while the
                        // multiplication below uses the physical core count.
                        bizTalkLicenseCalculation.coreFactor = CalculateCoreFactor(bizTalkLicenseCalculation.family, Convert.ToInt16(bizTalkLicenseCalculation.nrOfLogicalProcessors));
                        // For example, with 2 servers, 4 cores and 8 logical processors of a
                        // family outside the 0.75 range, the factor is 1.0 and the total is 2 * 1
                        // * 4 = 8.
                        bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.coreFactor) * Convert.ToInt16(bizTalkLicenseCalculation.nrOfCPUCores);
                        bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.totalLicensesNeeded < 4 ? 4 : bizTalkLicenseCalculation.totalLicensesNeeded;
                        // An odd count is rounded up to the next even number: 5 becomes 6, while 8
                        // stays 8.
                        bizTalkLicenseCalculation.totalLicensesNeeded = !IsOdd(bizTalkLicenseCalculation.totalLicensesNeeded) ? bizTalkLicenseCalculation.totalLicensesNeeded : bizTalkLicenseCalculation.totalLicensesNeeded + 1;
                        bizTalkLicenseCalculation.totalLicensePricing = CalculateLicenseFee(bizTalkLicenseCalculation.totalLicensesNeeded, productEdition);
                        break;
                    }
                }
            }
            // serverType stays empty when no server returned product info (or the server list was
            // empty), so the method fails here instead of returning a zeroed calculation.
            if (string.IsNullOrEmpty(bizTalkLicenseCalculation.serverType))
            {
                throw new Exception("Please make sure atleast one of BizTalk Server is running in the environment.");
            }
            return bizTalkLicenseCalculation;
        }
        /// <summary>
        /// Both WMI queries run before the try block, so a failure in either one propagates
        /// directly from those calls. When several rows are returned, each assignment overwrites
        /// the previous one, so the last Win32_ComputerSystem row and the last Win32_Processor row
        /// win.
        /// </summary>
        public static BizTalkLicenseCalculation GetCPUInformation(BizTalkLicenseCalculation bizTalkLicenseCalculation, string server)
        {
            SELVETRO.Plugin.Common.WmiManager wmiManager = new SELVETRO.Plugin.Common.WmiManager(B360Database.AdminDb.GetQueryTimeOut());
            System.Management.ManagementObjectCollection objRecords = wmiManager.ExecuteQuery("CIMV2", server, "SELECT * FROM Win32_ComputerSystem");
            System.Management.ManagementObjectCollection objectProcessor = wmiManager.ExecuteQuery("CIMV2", server, "SELECT * FROM Win32_Processor");
            try
            {
                foreach (System.Management.ManagementObject obj in objRecords)
                {
                    bizTalkLicenseCalculation.serverType = (string)obj["Model"];
                }
                foreach (System.Management.ManagementObject obj2 in objectProcessor)
                {
                    bizTalkLicenseCalculation.processorType = (string)obj2["Caption"];
                    bizTalkLicenseCalculation.manufacturer = (string)obj2["Manufacturer"];
                    bizTalkLicenseCalculation.family = (ushort)obj2["Family"];
                    bizTalkLicenseCalculation.nrOfCPUCores = (uint)obj2["NumberOfCores"];
                    bizTalkLicenseCalculation.nrOfLogicalProcessors = (uint)obj2["NumberOfLogicalProcessors"];
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return bizTalkLicenseCalculation;
        }
        /// <summary>
        /// Checks come in order: a family of 132 or 0x3B through 0x3E with at least 6 cores gives
        /// 0.75. Otherwise 1 core gives 4.0, 2 cores give 2.0, and any other count (including 0)
        /// gives 1.0.
        /// </summary>
        private static double CalculateCoreFactor(ushort processorFamily, int nrOfCores)
        {
            if ((processorFamily == 132 || (processorFamily >= 0x3B && processorFamily <= 0x3E))
                && nrOfCores >= 6)
            {
                return 0.75;
            }
            switch (nrOfCores)
            {
                case 2:
                    return 2.0;
                case 1:
                    return 4.0;
                default:
                    return 1.0;
            }
        }
        /// <summary>
        /// The edition string must match "Enterprise", "Standard" or "Branch" exactly, case
        /// included; any other value, including null, yields a fee of 0.
        /// </summary>
        private static double CalculateLicenseFee(double licensesNeeded, string productEdition)
        {
            switch (productEdition)
            {
                case "Enterprise":
                    return licenseEnterpriseEdition * licensesNeeded;
                case "Standard":
                    return licenseStandardEdition * licensesNeeded;
                case "Branch":
                    return licenseBranchEdition * licensesNeeded;
            }
            return 0;
        }
        /// <summary>
        /// Negative odd values count as odd too, because C# % keeps the sign and gives -1, which is
        /// not 0.
        /// </summary>
        private static bool IsOdd(int value)
        {
            return value % 2 != 0;
        }
    }
}

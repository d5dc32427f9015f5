using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.Registry;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal static class BizTalkLicenseManagement
    {
        //Whenever the pricing changes these values need to be changed accordingly
        static short licenseEnterpriseEdition = 10835;
        static short licenseStandardEdition = 2485;
        static short licenseBranchEdition = 620;

        /// <summary>
        /// Using the environmentId, the server name would be fetched and using that server name, WMI query would be performed.
        /// Based on the results of the WMI query (Model name, CPU info), the BizTalk Server License "needed" would be calculated according to the Microsoft Licensing rules
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns>Returns the calculated information in a clone object</returns>
        internal static BizTalkLicenseCalculation CalculateBizTalkLicense(string environmentId)
        {
            // Only the first server that returns product information is used for the calculation;
            // its edition, version and hardware are applied to every server in the environment.
            BizTalkEnvironmentSetting environmentSetting = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            var bizTalkGroupSetting = new BizTalkGroupSettings(environmentSetting);
            List<string> listOfServers = bizTalkGroupSetting.GetBizTalkServerNames();
            BizTalkLicenseCalculation bizTalkLicenseCalculation = new BizTalkLicenseCalculation();
            // Counted before the loop, so servers that return no product information still count
            // towards the total licences.
            var nrOfServers = listOfServers.Count;

            /*Here it has been designed that the first successful "ProductInfo" is taken for calculation,
             * the reason for doing so is that I don't believe there will be a situation where someone has
             * 10 BizTalk Servers & one has "Branch Edition", "One has Basic Edtion", "3 has Standard" 
             * and 5 has Enterprise, so this sort of combinations shouldn't be something that needs to get 
             * into consideration.*/
            foreach (var server in listOfServers)
            {
                var product = Zalvofen.RenreTro.BusinessService.Managers.Registry.Environment.GetBizTalkServerProductInfo(server);

                if (product == null)
                {
                    // A server without product information is skipped and the next one is tried;
                    // if none answers, serverType stays empty and the check after the loop throws.
                    continue;
                }

                var productEdition = product.edition; //Branch, Basic, Enterprise, Standard

                /*Update 5 & 6 are RTM, and during the "Service Update" a product is still treated as BizTalk 2010*/
                var biztalkMinorVersion = System.Version.Parse(product.version).Minor; 
                // Only the minor part of the version string is compared, so "3.9.x" gives true and
                // "3.10.x" or "3.11.x" gives false; the major part is ignored.
                var bizTalk2010OrOlderVersion = biztalkMinorVersion < 10; 

                /*CPU INFO*/
                bizTalkLicenseCalculation = GetCPUInformation(bizTalkLicenseCalculation, server);
                bizTalkLicenseCalculation.nrOfServers = nrOfServers;
                bizTalkLicenseCalculation.productEdition = productEdition;
                bizTalkLicenseCalculation.bizTalk2010OrOlderVersion = bizTalk2010OrOlderVersion;
                // Any edition other than "Enterprise", including Branch, stores the Standard price
                // here, while CalculateLicenseFee prices Branch separately.
                bizTalkLicenseCalculation.pricingLicenseEdition = productEdition == "Enterprise" ? licenseEnterpriseEdition : licenseStandardEdition;

                // Decided from the Win32_ComputerSystem Model text, so any model name containing
                // "Virtual" takes this path.
                bool IsVirtualHost = bizTalkLicenseCalculation.serverType.Contains("Virtual");

                if (IsVirtualHost)
                {
                    // On a virtual host the count uses logical processors whenever they outnumber
                    // cores. For example, 2 servers with 4 cores and 8 logical processors give 2 *
                    // 8 = 16.
                    bool hyperThreaded = bizTalkLicenseCalculation.nrOfLogicalProcessors > bizTalkLicenseCalculation.nrOfCPUCores;
                    bizTalkLicenseCalculation.totalLicensesNeeded = hyperThreaded ? bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.nrOfLogicalProcessors) : bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.nrOfCPUCores);
                    // The total is raised to a minimum of 4 before the even-number step.
                    bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.totalLicensesNeeded < 4 ? 4 : bizTalkLicenseCalculation.totalLicensesNeeded;
                    // A post-increment here leaves the value as it was, because the assigned value
                    // is read before the increment, so the total is never changed by this line.
                    bizTalkLicenseCalculation.totalLicensesNeeded = IsOdd(bizTalkLicenseCalculation.totalLicensesNeeded) ? bizTalkLicenseCalculation.totalLicensesNeeded : bizTalkLicenseCalculation.totalLicensesNeeded++;

                    bizTalkLicenseCalculation.totalLicensePricing = CalculateLicenseFee(bizTalkLicenseCalculation.totalLicensesNeeded, productEdition);
                }
                else
                {
                    // On physical hardware the core factor is looked up from the processor family
                    // and the logical processor count.
                    bizTalkLicenseCalculation.coreFactor = CalculateCoreFactor(bizTalkLicenseCalculation.family, Convert.ToInt16(bizTalkLicenseCalculation.nrOfLogicalProcessors));
                    // For example, 2 servers with 2 logical processors and 2 cores give a factor
                    // of 2, so the total is 2 * 2 * 2 = 8.
                    bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.nrOfServers * Convert.ToInt16(bizTalkLicenseCalculation.coreFactor) * Convert.ToInt16(bizTalkLicenseCalculation.nrOfCPUCores);
                    bizTalkLicenseCalculation.totalLicensesNeeded = bizTalkLicenseCalculation.totalLicensesNeeded < 4 ? 4 : bizTalkLicenseCalculation.totalLicensesNeeded;
                    // The same post-increment pattern applies here, so an odd total such as 5
                    // stays 5.
                    bizTalkLicenseCalculation.totalLicensesNeeded = IsOdd(bizTalkLicenseCalculation.totalLicensesNeeded) ? bizTalkLicenseCalculation.totalLicensesNeeded++ : bizTalkLicenseCalculation.totalLicensesNeeded;

                    bizTalkLicenseCalculation.totalLicensePricing = CalculateLicenseFee(bizTalkLicenseCalculation.totalLicensesNeeded, productEdition);
                }

                // Stops after the first server that produced a result, as the block comment above
                // explains.
                break;
            }

            //WMI query failed
            if (string.IsNullOrEmpty(bizTalkLicenseCalculation.serverType))
                throw new System.Exception("Please make sure atleast one of BizTalk Server is running in the environment.");

            return bizTalkLicenseCalculation;
        }

        /// <summary>
        /// Querying the BizTalk Server using WMI to get the server hardware name - and according to that the calculation would be done
        /// </summary>
        /// <param name="bizTalkLicenseCalculation">Object that holds the calculated value</param>
        /// <param name="server">Current Server Name that is being queried</param>
        /// <returns>Returns back the enriched clone object, with WMI query result</returns>
        public static BizTalkLicenseCalculation GetCPUInformation(BizTalkLicenseCalculation bizTalkLicenseCalculation, string server)
        {
            SELVETRO.Plugin.Common.WmiManager wmiManager = new SELVETRO.Plugin.Common.WmiManager();
            // Both WMI queries run before either result is read, so a failure of either query
            // surfaces here, outside the try blocks below.
            System.Management.ManagementObjectCollection managementObjectsModel = wmiManager.ExecuteQuery("CIMV2", server, "SELECT * FROM Win32_ComputerSystem");
            System.Management.ManagementObjectCollection managementObjectsCPU = wmiManager.ExecuteQuery("CIMV2", server, "SELECT * FROM Win32_Processor");

            try
            {
                //RefEx: https://msdn.microsoft.com/en-us/library/aa394102(v=vs.85).aspx
                foreach (System.Management.ManagementObject managementObjectModel in managementObjectsModel)
                {
                    // If several objects are returned, the last Model value wins.
                    bizTalkLicenseCalculation.serverType = (string)managementObjectModel["Model"];
                }
            }
            catch (Exception ex) { throw ex; }

            try
            {
                //Refex: https://msdn.microsoft.com/en-us/library/aa394373(v=vs.85).aspx
                foreach (System.Management.ManagementObject managementObjectCPU in managementObjectsCPU)
                {
                    // Only the last processor object is kept; values are overwritten, not added
                    // up, so on a multi-socket machine only one socket's cores are counted.
                    bizTalkLicenseCalculation.processorType = (string)managementObjectCPU["Caption"];
                    bizTalkLicenseCalculation.manufacturer = (string)managementObjectCPU["Manufacturer"];
                    bizTalkLicenseCalculation.family = (UInt16)managementObjectCPU["Family"];
                    bizTalkLicenseCalculation.nrOfCPUCores = (UInt32)managementObjectCPU["NumberOfCores"];
                    bizTalkLicenseCalculation.nrOfLogicalProcessors = (UInt32)managementObjectCPU["NumberOfLogicalProcessors"];
                }
            }
            catch (Exception ex) { throw ex; }

            return bizTalkLicenseCalculation;
        }

        /// <summary>
        /// Calculating Core Factor based on the Microsoft Licensing Rules
        /// </summary>
        /// <param name="processorFamily">Family Name of the Processor - Will be used to check for Itanium</param>
        /// <param name="nrOfCores">Nr of Cores the BizTalk Server runs with</param>
        /// <returns>Returns back the calculated value as a decimal</returns>
        static double CalculateCoreFactor(UInt16 processorFamily, int nrOfCores)
        {
            //https://msdn.microsoft.com/en-us/library/aa394373(v=vs.85).aspx
            bool isItanium = processorFamily == 132 || processorFamily >= 0x3B && processorFamily <= 0x3E;

            // Itanium machines with 6 or more cores get a factor of 0.75. This takes priority over
            // the switch below.
            if (isItanium && nrOfCores >= 6)
                return 0.75;

            // 1 core gives 4 and 2 cores give 2, so a single machine reaches 4 licences either
            // way; 3 or more cores give 1.
            switch (nrOfCores)
            {
                case 1:
                    return 4;
                case 2:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Using the "Normalized" license values on BizTalkLicenseCalculation, this will check what version of BizTalk Server and multiply it the license needed
        /// </summary>
        /// <param name="licensesNeeded"></param>
        /// <param name="productEdition"></param>
        /// <returns></returns>
        static double CalculateLicenseFee(double licensesNeeded, string productEdition)
        {
            switch (productEdition)
            {
                case "Branch":
                    return licenseBranchEdition * licensesNeeded;
                case "Standard":
                    return licenseStandardEdition * licensesNeeded;
                case "Enterprise":
                    return licenseEnterpriseEdition * licensesNeeded;
                default:
                    // An edition not listed, such as "Basic", is priced at 0.
                    return 0;
            }
        }

        static bool IsOdd(int value)
        {
            return value % 2 != 0;
        }
    }
}

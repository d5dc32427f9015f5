/*
 * Loads an XML access definition from an embedded resource once, when the class is first used. It
 * then answers authorization questions against that document and against policy objects. GetRoles
 * and IsRolesDefined find the roles element for a service and operation. GetSectionRoles lists the
 * roles under a named section. IsUserAuthorized and IsLicenseFeatureAuthorized turn the true bool
 * properties of a policy object into a list of names. Both then pass that list to
 * RolesConditionCheck, which compares it with the required roles using And or Or. The role list
 * and condition that GetRoles returns are the kind of arguments those two checks take.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Zalvofen.RenreTro.BusinessService.ApiSecurity
{
    /// <summary>
    /// Filters to be applied for api method for roles which can access
    /// </summary>
    internal enum ApiOperationCondition
    {
        /// <summary>Use AND operator.</summary>
        And,

        /// <summary>Use OR operator.</summary>
        Or
    }

    /// <summary>
    /// Name of the exposed service that can be accessible via API
    /// </summary>
    public enum ApiService
    {
        /// <summary>
        /// Members take default values from 0 upward in declaration order. Inserting a member in
        /// the middle shifts the number of every member after it.
        /// </summary>
        ActivityMonitoringService,

        AdminService,

        AdvancedEventViewerService,

        AlertService,

        AnalyticsDataService,

        BizTalkApplicationService,

        BizTalkGroupService,

        BizTalkQueryService,

        EDIManagementService,

        ESBManagementService,
        
        RulesEngineService,

        SchedulerService,

        EnvironmentMgmtService,

        AzureService
    }

    /// <summary>
    /// Application sections whose roles can be read from the configuration
    /// </summary>
    enum UAPSections
    {
        /// <summary>
        /// This enum has no access modifier at namespace level, so it is internal.
        /// </summary>
        canAccessOperationSection,

        canAccessAnalyticSection,

        canAccessMonitoringSection,
    }

    /// <summary>
    /// All members are static and read the one document that the static constructor loads.
    /// </summary>
    internal class ApiSecurityResourceHandler
    {
        /// <summary>
        /// Resource Document
        /// </summary>
        static readonly XmlDocument apiAccessDocument;

        /// <summary>
        /// Load the resource document for api access
        /// </summary>
        static ApiSecurityResourceHandler()
        {
            apiAccessDocument = null;

            if (apiAccessDocument == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // An assembly FullName has the form "Name, Version=..., Culture=...,
                // PublicKeyToken=...". Taking the part before the first comma gives the simple
                // name used as the resource prefix.
                string componentName = executingAssembly.FullName.Split(',')[0];

                string resourceName = componentName + ".ApiSecurity.APIAccess.xml";
                apiAccessDocument = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities that the
                // XML refers to while it loads.
                apiAccessDocument.XmlResolver = null;

                using (System.IO.Stream s = executingAssembly.GetManifestResourceStream(resourceName))
                {
                    // A missing resource gives a null stream. This throw happens inside the type
                    // initializer, so it surfaces as a TypeInitializationException, and every
                    // later use of this class in the same AppDomain fails the same way.
                    if (s == null)
                        throw new Exception("API Access xml file cannot be loaded.");

                    using (StreamReader r = new StreamReader(s))
                    {
                        string fileContents = r.ReadToEnd();
                        // Malformed XML also throws here, with the same lasting effect on the
                        // type.
                        apiAccessDocument.LoadXml(fileContents);
                    }
                }
            }
        }

        /// <summary>
        /// Check whether user is authorized to do this operation
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="requiredRoles">Roles list</param>
        /// <param name="condition">Condition</param>
        /// <returns>Boolean value</returns>
        internal static bool IsUserAuthorized(BizTalkEnvironmentSetting environment, List<string> requiredRoles, ApiOperationCondition condition)
        {
            // A super user with no environment is allowed without any role check. A non-super user
            // with no environment is refused with an exception. When an environment is given, even
            // a super user goes through the role comparison below.
            bool isSuperUser = IdentityHelper.IsSuperUser();
            if (isSuperUser && environment == null)
                return true;

            if (!isSuperUser && environment == null)
                throw new Exception("Authorization failed. If the environment details are not provided, then the user must have 'Super User' rights");

            UserAccessPolicy userAccess = IdentityHelper.GetUserAccessPolicy(environment);
            List<string> roles = new List<string>();

            // Reflection reads the public instance properties of the policy. Only properties typed
            // exactly as bool count; a bool? or any other type is skipped. For example, properties
            // A = true, B = false and an int C give the role list ["A"].
            PropertyInfo[] uapPropertyInfos = userAccess.GetType().GetProperties();
            foreach (var uapPropertyInfo in uapPropertyInfos)
            {
                if (uapPropertyInfo.PropertyType == typeof(Boolean))
                {
                    object flag = uapPropertyInfo.GetValue(userAccess, null);
                    bool isSetToTrue = Convert.ToBoolean(flag);
                    if (isSetToTrue)
                        roles.Add(uapPropertyInfo.Name);
                }
            }

            // The property names are compared with the required roles without regard to case, so
            // "CanRead" in the XML matches a property named canRead.
            return RolesConditionCheck(condition, requiredRoles, roles);
        }

        /// <summary>
        /// Validate user's packet features access
        /// </summary>
        /// <param name="licenseStructure"></param>
        /// <param name="requiredRoles"></param>
        /// <param name="condition"></param>
        internal static bool IsLicenseFeatureAuthorized(LicenseStructure licenseStructure, List<string> requiredRoles, ApiOperationCondition condition)
        {
            if (licenseStructure == null)
                throw new Exception("License Structure in the license is null");

            // Every edition other than Starter, Community and Premium passes without any feature
            // check. Only those three editions go on to the comparison below.
            if (licenseStructure.LicenseEdition != RenreTroLicenseEdition.Starter && licenseStructure.LicenseEdition != RenreTroLicenseEdition.Community && licenseStructure.LicenseEdition != RenreTroLicenseEdition.Premium)
                return true;

            LicensePolicy reqFeatures = licenseStructure.FeaturesAccess;
            if (reqFeatures == null)
                throw new Exception("License Policy is null");
            List<string> features = new List<string>();

            // Features are collected the same way as roles in IsUserAuthorized: the names of the
            // true bool properties on the license policy.
            PropertyInfo[] reqPropertyInfos = reqFeatures.GetType().GetProperties();
            foreach (var reqPropertyInfo in reqPropertyInfos)
            {
                if (reqPropertyInfo.PropertyType == typeof(Boolean))
                {
                    object flag = reqPropertyInfo.GetValue(reqFeatures, null);
                    bool isSetToTrue = Convert.ToBoolean(flag);
                    if (isSetToTrue)
                        features.Add(reqPropertyInfo.Name);
                }
            }

            return RolesConditionCheck(condition, requiredRoles, features);
        }

        private static bool RolesConditionCheck(ApiOperationCondition condition, List<string> requiredRoles, List<string> roles)
        {
            // Names are matched after ToLower, which applies the current culture's casing rules. A
            // condition value outside And and Or reaches the final else branch and throws. A null
            // requiredRoles list, or a null name in either list, throws when it is used.
            if (condition == ApiOperationCondition.And)
            {
                int matchCount = 0;
                foreach (string requiredRole in requiredRoles)
                {
                    bool isPresent = roles.Any(b1 => requiredRole.ToLower() == b1.ToLower());
                    if (isPresent)
                        matchCount++;
                }

                // With And, every required role must be found. An empty required list gives 0 == 0
                // and so returns true. Required ["a","b"] against held ["A"] counts 1 of 2 and
                // returns false.
                if (matchCount == requiredRoles.Count)
                    return true;
            }
            else if (condition == ApiOperationCondition.Or)
            {
                // With Or, the first match ends both loops. An empty required list never sets the
                // flag, so Or with no required roles returns false, the reverse of And.
                bool isRolePresent = false;
                foreach (string requiredRole in requiredRoles)
                {
                    foreach (string role in roles)
                    {
                        if (requiredRole.ToLower() == role.ToLower())
                        {
                            isRolePresent = true;
                            break;
                        }
                    }

                    if (isRolePresent)
                        break;
                }

                if (isRolePresent)
                    return true;
            }
            else
                throw new Exception("unknown conditional operator used");

            // Reached when And finds a required role missing, or when Or finds no match.
            return false;
        }

        /// <summary>
        /// Get required roles for the service operation
        /// </summary>
        /// <param name="serviceName">Service name</param>
        /// <param name="operationName">Operation Name</param>
        /// <param name="condition">Output parameter from Api Access Xml whether to use And / Or join of the specified roles</param>
        /// <param name="isIgnoreLicenseCheck">Output parameter from Api Access Xml whether to avoid license validaiton for this operation</param>
        /// <param name="isAnonmymous">Output parameter from Api Access Xml whether to avoid access validaiton for this operation</param>
        /// <returns>List of roles</returns>
        internal static List<string> GetRoles(string serviceName, string operationName, out ApiOperationCondition condition, out bool isIgnoreLicenseCheck, out bool isAnonmymous)
        {
            // These defaults are returned when the roles element has no such attributes: And,
            // license check not ignored, not anonymous.
            condition = ApiOperationCondition.And;
            List<string> roles = new List<string>();
            isIgnoreLicenseCheck = false;
            isAnonmymous = false;

            if (apiAccessDocument == null)
                throw new Exception("API Access Definition file is not loaded");

            // The names are inserted into the XPath as given. XPath comparison is case-sensitive,
            // so each name must match its name attribute exactly. If several elements match,
            // SelectSingleNode returns the first in document order.
            string path = string.Format("/api-access/services/service[@name='{0}']/operation[@name='{1}']/roles", serviceName, operationName);
            XmlNode rolesNode = apiAccessDocument.SelectSingleNode(path);
            // A missing roles element throws here. IsRolesDefined instead returns an empty list
            // for an operation it cannot find.
            if (rolesNode == null)
                throw new Exception(string.Format("Authorization is not set for the Service({0}) and Operation({1})", serviceName, operationName));

            if (rolesNode.Attributes != null)
            {
                XmlAttribute condiitonAttribute = rolesNode.Attributes["condition"];
                if (condiitonAttribute != null)
                {
                    // The attribute is lowercased before the comparison, so "OR" and "And" are
                    // accepted. Any other text, including an empty value, throws.
                    if (condiitonAttribute.InnerText.ToLower() == "or")
                        condition = ApiOperationCondition.Or;
                    else if (condiitonAttribute.InnerText.ToLower() == "and")
                        condition = ApiOperationCondition.And;
                    else
                        throw new Exception(string.Format("Unknown condition defined ({0}). Only 'and', 'or' allowed", condiitonAttribute.InnerText));
                }

                XmlAttribute isIgnoreLicenseCheckAttr = rolesNode.Attributes["ignoreLicenseCheck"];
                if (isIgnoreLicenseCheckAttr != null)
                {
                    bool isIgnoreLicenseCheckValue;
                    // Boolean.TryParse accepts only "true" or "false", in any case and with
                    // surrounding whitespace. Text such as "1" or "yes" fails and throws.
                    if (!Boolean.TryParse(isIgnoreLicenseCheckAttr.InnerText, out isIgnoreLicenseCheckValue))
                    {
                        throw new Exception("ignoreLicenseCheck attribute is not a valid boolean.");
                    }
                    isIgnoreLicenseCheck = isIgnoreLicenseCheckValue;
                }

                XmlAttribute isAnonymousAttr = rolesNode.Attributes["isAnonymous"];
                if (isAnonymousAttr != null)
                {
                    bool isAnonymousValue;
                    if (!Boolean.TryParse(isAnonymousAttr.InnerText, out isAnonymousValue))
                    {
                        throw new Exception("isAnonymous attribute is not a valid boolean.");
                    }
                    isAnonmymous = isAnonymousValue;
                }
            }

            XmlNodeList roleNodes = rolesNode.SelectNodes("role");
            if (roleNodes != null)
            {
                foreach (XmlNode role in roleNodes)
                {
                    string roleName = role.InnerText;
                    // Each configured role must name a public property of UserAccessPolicy,
                    // compared without regard to case, or the whole lookup throws. The XML text is
                    // stored with its own casing. This works because RolesConditionCheck also
                    // ignores case.
                    PropertyInfo[] uapPropertyInfos = typeof(UserAccessPolicy).GetProperties();
                    bool isPropertyFound = uapPropertyInfos.Any(propertyInfo => propertyInfo.Name.ToLower() == roleName.ToLower());
                    if (!isPropertyFound)
                        throw new Exception(string.Format("Configured role({0}) is not a valid property in UserAccessPolicy", roleName));

                    roles.Add(role.InnerText);
                }
            }

            // A roles element with no role children returns an empty list. Checked with And, that
            // list authorizes; checked with Or, it does not.
            return roles;
        }

        /// <summary>
        /// Check whether the specified role is configured in APIAccess.xml ot not
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="operationName"></param>
        /// <param name="isOperationDefined">True if the specified operation is found. Else false.</param>
        /// <param name="isLicenseCheckRelaxed">Attribute 'ignoreLicenseCheck' from xml.</param>
        /// <param name="isAnonmymous">Attribute 'isAnonymous' from xml</param>
        /// <returns>list of roles</returns>
        internal static List<string> IsRolesDefined(string serviceName, string operationName, out bool isOperationDefined, out bool isLicenseCheckRelaxed, out bool isAnonmymous)
        {
            // Unlike GetRoles, this method never reads the condition attribute and does not check
            // role names against UserAccessPolicy. It also reports a missing operation through
            // isOperationDefined instead of throwing.
            isLicenseCheckRelaxed = false;
            isAnonmymous = false;
            isOperationDefined = false;

            List<string> roles = new List<string>();

            if (apiAccessDocument == null)
                throw new Exception("API Access Definition file is not loaded");

            string path = string.Format("/api-access/services/service[@name='{0}']/operation[@name='{1}']", serviceName, operationName);
            XmlNode rolesNode = apiAccessDocument.SelectSingleNode(path);
            if (rolesNode == null)
                return roles;

            isOperationDefined = true;

            // If the operation exists but has no roles child, isOperationDefined is true, both
            // flags stay false and the list is empty.
            XmlNode securityRoles = rolesNode.SelectSingleNode("roles");
            if (securityRoles != null)
            {
                if (securityRoles.Attributes != null)
                {
                    XmlAttribute isIgnoreLicenseCheckAttr = securityRoles.Attributes["ignoreLicenseCheck"];
                    if (isIgnoreLicenseCheckAttr != null)
                    {
                        bool isIgnoreLicenseCheckValue;
                        if (!Boolean.TryParse(isIgnoreLicenseCheckAttr.InnerText, out isIgnoreLicenseCheckValue))
                        {
                            throw new Exception("ignoreLicenseCheck attribute is not a valid boolean.");
                        }
                        isLicenseCheckRelaxed = isIgnoreLicenseCheckValue;
                    }

                    XmlAttribute isAnonymousAttr = securityRoles.Attributes["isAnonymous"];
                    if (isAnonymousAttr != null)
                    {
                        bool isAnonymousValue;
                        if (!Boolean.TryParse(isAnonymousAttr.InnerText, out isAnonymousValue))
                        {
                            throw new Exception("isAnonymous attribute is not a valid boolean.");
                        }
                        isAnonmymous = isAnonymousValue;
                    }
                }

                XmlNodeList roleNodes = securityRoles.SelectNodes("role");
                // The role texts keep their document order and casing.
                if (roleNodes != null)
                    roles = roleNodes.Cast<XmlNode>().Select(role => role.InnerText).ToList();
            }

            return roles;
        }

        /// <summary>
        /// Get the required roles for the section
        /// </summary>
        /// <param name="sectionName">section name.</param>
        /// <returns>List of roles.</returns>
        internal static List<string> GetSectionRoles(string sectionName)
        {
            List<string> roles = new List<string>();

            if (apiAccessDocument == null)
                throw new Exception("API Access Definition file is not loaded");

            // SelectNodes gathers matches from every section with this name. If the name is
            // repeated, their roles are joined in document order, and an unknown name gives an
            // empty list.
            string path = string.Format("/api-access/available-roles/section[@name='{0}']/role", sectionName);
            XmlNodeList roleNodes = apiAccessDocument.SelectNodes(path);

            if (roleNodes != null)
            {
                foreach (XmlNode role in roleNodes)
                {
                    roles.Add(role.InnerText);
                }
            }

            return roles;
        }
    }
}

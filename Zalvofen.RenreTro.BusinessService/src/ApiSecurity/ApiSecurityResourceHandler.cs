/*
 * Loads an XML access definition embedded in the assembly once, in the static constructor, and
 * answers authorization questions from it. GetRoles and IsRolesDefined find an operation's roles
 * element by service and operation name and read its condition, ignoreLicenseCheck and isAnonymous
 * attributes and its role children. GetSectionRoles lists the roles under a named section.
 * IsUserAuthorized and IsLicenseFeatureAuthorized turn a policy object into role names and hand
 * them, with the required roles and condition, to RolesConditionCheck. The loaded document is the
 * only shared state, and every lookup method reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Utility;
using PropertyInfo = System.Reflection.PropertyInfo;


namespace Zalvofen.RenreTro.BusinessService.ApiSecurity
{
    internal class ApiSecurityResourceHandler
    {
        static ApiSecurityResourceHandler()
        {
            if (apiAccessDocument != null) return;

            var cAssembly = Assembly.GetExecutingAssembly();
            // The resource name is the assembly's simple name, the text of FullName before the
            // first comma, followed by the fixed suffix. For an assembly named "A.B" it is
            // "A.B.ApiSecurity.APIAccess.xml".
            var resourceName = cAssembly.FullName.Split(',')[0] + ".ApiSecurity.APIAccess.xml";

            apiAccessDocument = new XmlDocument();

            const string errMessage = "API Access xml file cannot be loaded.";
            //read the resource
            using (var stream = cAssembly.GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null when no resource has that name. An
                // exception thrown from a static constructor fails type initialization, so every
                // later use of this class throws TypeInitializationException.
                if (stream == null)
                {
                    throw new Exception(errMessage);
                }
                using (var sr = new StreamReader(stream))
                {
                    var xml = sr.ReadToEnd();
                    // Malformed XML makes LoadXml throw XmlException, which fails type
                    // initialization in the same way as a missing resource.
                    apiAccessDocument.LoadXml(xml);
                }
            }
        }


        /// <summary>
        /// Check if the user has the rights to access the method.
        /// Will always return true if the Environment is null and User is a Super User.
        /// 
        /// If the Environment setting is null and the the user does not have super user rights 
        /// then it will throw an exception
        /// </summary>
        internal static bool IsUserAuthorized(BizTalkEnvironmentSetting environment, List<string> requiredRoles, ApiOperationCondition condition)
        {
            // A super user with no environment is authorized before any policy lookup. A non-super
            // user with no environment gets an exception, not false.
            var isSuperUser = IdentityHelper.IsSuperUser();

            if (isSuperUser && environment == null)
            {
                return true;
            }
            if (!isSuperUser && environment == null)
            {
                throw new Exception("Authorization failed. If the environment details are not provided, then the user must have 'Super User' rights");
            }

            var accessPolicy = IdentityHelper.GetUserAccessPolicy(environment);

            var userRoles = new List<string>();
            // The user's roles are the names of the public properties of exactly type bool that
            // are currently true. For a policy with bool properties X = true and Y = false this
            // yields ["X"]. Non-bool properties are skipped, and so are bool? properties, whose
            // PropertyType is Nullable<bool>.
            foreach (PropertyInfo pInfo in accessPolicy.GetType().GetProperties())
            {
                if (pInfo.PropertyType == typeof(bool) && Convert.ToBoolean(pInfo.GetValue(accessPolicy, null)))
                {
                    userRoles.Add(pInfo.Name);
                }
            }

            return RolesConditionCheck(condition, requiredRoles, userRoles);
        }

        /// <summary>
        /// for Partner and ProductSpecialist and Trial users  - Check if the user has the rights to access the method.
        /// </summary>
        internal static bool IsLicenseFeatureAuthorized(LicenseStructure licenseStructure, List<string> requiredRoles, ApiOperationCondition condition)
        {
            if (licenseStructure == null)
            {
                throw new Exception("License Structure in the license is null");
            }

            // Only the Trial, ProductSpecialist and Partner editions go on to a feature check.
            // Every other edition is authorized here, whatever the required roles are.
            if (licenseStructure.LicenseEdition != RenreTroLicenseEdition.Trial && licenseStructure.LicenseEdition != RenreTroLicenseEdition.ProductSpecialist && licenseStructure.LicenseEdition != RenreTroLicenseEdition.Partner)
            {
                return true;
            }
            else
            {
                var licensePolicy = licenseStructure.FeaturesAccess;
                if (licensePolicy == null)
                {
                    throw new Exception("License Policy is null");
                }

                var userRoles = new List<string>();

                // Feature names are collected the same way as user roles: each public bool
                // property of FeaturesAccess whose value is true.
                foreach (PropertyInfo pInfo in licensePolicy.GetType().GetProperties())
                {
                    if (pInfo.PropertyType == typeof(bool) && Convert.ToBoolean(pInfo.GetValue(licensePolicy, null)))
                    {
                        userRoles.Add(pInfo.Name);
                    }
                }

                return RolesConditionCheck(condition, requiredRoles, userRoles);
            }
        }

        /// <summary>
        /// Compares the required roles with the held roles, ignoring case through ToLower. With And
        /// it returns true only when every required role is held. With Or it returns true when at
        /// least one required role is held. Any other condition throws.
        /// </summary>
        private static bool RolesConditionCheck(ApiOperationCondition condition, List<string> requiredRoles, List<string> roles)
        {
            if (condition == ApiOperationCondition.And)
            {
                // Each required role that is held adds one, so a duplicate required role is
                // counted twice and still matches Count. An empty required list gives 0 == 0 and
                // passes, so under And it authorizes anyone. For example, required ["A","B"]
                // against held ["a"] counts 1, not 2, so the result is false.
                int rolesPresent = 0;
                foreach (var requiredRole in requiredRoles)
                {
                    if (roles.Any(b1 => requiredRole.ToLower() == b1.ToLower()))
                    {
                        rolesPresent++;
                    }
                }

                if (rolesPresent == requiredRoles.Count)
                {
                    return true;
                }
            }
            else if (condition == ApiOperationCondition.Or)
            {
                // The inner break stops the scan of held roles, and the outer break stops the scan
                // of required roles after the first match. An empty required list leaves the flag
                // false, so under Or it denies everyone.
                bool succes = false;
                foreach (var requiredRole in requiredRoles)
                {
                    foreach (var role in roles)
                    {
                        if (requiredRole.ToLower() == role.ToLower())
                        {
                            succes = true;
                            break;
                        }
                    }
                    if (succes)
                    {
                        break;
                    }
                }
                if (succes)
                {
                    return true;
                }
            }
            else
            {
                throw new Exception("unknown conditional operator used");
            }

            return false;
        }


        /// <summary>
        /// Gets the list of roles for the provided service and operation name from the xml file that should be defined
        /// 
        /// the Conditional operator supported and how the xml file is defined as below
        /// 
        /// "and",
        /// "or",
        /// </summary>
        internal static List<string> GetRoles(string serviceName, string operationName, out ApiOperationCondition condition, out bool isIgnoreLicenseCheck, out bool isAnonmymous)
        {
            // These defaults, an And condition and both flags false, are the values returned when
            // the roles element has no such attributes.
            condition = ApiOperationCondition.And;
            var requiredRoles = new List<string>();
            isIgnoreLicenseCheck = false;
            isAnonmymous = false;
            if (apiAccessDocument == null)
            {
                throw new Exception("API Access Definition file is not loaded");
            }


            // Selects the roles element of the matching operation. If more than one element
            // matches, SelectSingleNode returns the first in document order. A missing element
            // throws here, whereas IsRolesDefined returns an empty list.
            var conditionKey = string.Format("/api-access/services/service[@name='{0}']/operation[@name='{1}']/roles", serviceName, operationName);
            var roles = apiAccessDocument.SelectSingleNode(conditionKey);

            if (roles == null)
            {
                throw new Exception(string.Format("Authorization is not set for the Service({0}) and Operation({1})", serviceName, operationName));
            }


            if (roles.Attributes != null)
            {
                var roleCondition = roles.Attributes["condition"];
                if (roleCondition != null)
                {
                    
                    // The attribute is matched ignoring case, so "OR" and "And" are accepted. Any
                    // other value throws instead of falling back to the default.
                    if (roleCondition.InnerText.ToLower() == "or")
                    {
                        condition = ApiOperationCondition.Or;
                    }
                    else if (roleCondition.InnerText.ToLower() == "and")
                    {
                        condition = ApiOperationCondition.And;
                    }
                    else
                    {
                        throw new Exception(string.Format("Unknown condition defined ({0}). Only 'and', 'or' allowed", roleCondition.InnerText));
                    }
                }

                var attrLicenseCheck = roles.Attributes["ignoreLicenseCheck"];
                if (attrLicenseCheck != null)
                {
                    bool tempVal;
                    // bool.TryParse accepts "true" or "false" in any case, with surrounding
                    // whitespace. Values such as "1" or "yes" throw.
                    if (!bool.TryParse(attrLicenseCheck.InnerText, out tempVal))
                    {
                        throw new Exception("ignoreLicenseCheck attribute is not a valid boolean.");
                    }

                    isIgnoreLicenseCheck = tempVal;
                }

                var attrAnonymous = roles.Attributes["isAnonymous"];
                if (attrAnonymous != null)
                {
                    bool tempVal;
                    if (!bool.TryParse(attrAnonymous.InnerText, out tempVal))
                    {
                        throw new Exception("isAnonymous attribute is not a valid boolean.");
                    }

                    isAnonmymous = tempVal;
                }
            }

            // A roles element with no role children gives an empty list. RolesConditionCheck then
            // allows every caller under And and denies every caller under Or.
            var roleNodeList = roles.SelectNodes("role");

            if (roleNodeList != null)
            {
                foreach (XmlNode roleNode in roleNodeList)
                {
                    var roleName = roleNode.InnerText;
                    // Each configured role must name a property of UserAccessPolicy, compared
                    // ignoring case, or the whole lookup throws at the first bad entry.
                    if (!typeof (UserAccessPolicy).GetProperties().Any(propertyInfo => propertyInfo.Name.ToLower() == roleName.ToLower()))
                    {
                        throw new Exception(string.Format("Configured role({0}) is not a valid property in UserAccessPolicy", roleName));
                    }

                    // The text is kept as written in the XML. The later comparison in
                    // RolesConditionCheck ignores case, so the casing here does not matter.
                    requiredRoles.Add(roleNode.InnerText);
                }
            }

            return requiredRoles;
        }

        /// <summary>
        /// This will be used by the method implementation to check if the roles are defined and get License policy etc
        /// </summary>
        internal static List<string> IsRolesDefined(string serviceName, string operationName, out bool isOperationDefined, out bool isLicenseCheckRelaxed, out bool isAnonmymous)
        {
            isLicenseCheckRelaxed = false;
            isAnonmymous = false;
            isOperationDefined = false;
            var requiredRoles = new List<string>();
            if (apiAccessDocument == null)
            {
                throw new Exception("API Access Definition file is not loaded");
            }

            var key = string.Format("/api-access/services/service[@name='{0}']/operation[@name='{1}']", serviceName, operationName);
            var operationSecurity = apiAccessDocument.SelectSingleNode(key);

            // An operation that is not configured returns an empty list with isOperationDefined
            // left false, instead of throwing as GetRoles does. An operation that exists but has
            // no roles element also returns an empty list, but with isOperationDefined true.
            if (operationSecurity == null)
            {
                return requiredRoles;
            }
            isOperationDefined = true;
            var roles = operationSecurity.SelectSingleNode("roles");

            if (roles != null)
            {
                if (roles.Attributes != null)
                {
                    // The attribute is parsed with the same rules as in GetRoles. The value goes
                    // to isLicenseCheckRelaxed, and no condition attribute is read here.
                    var attrLicenseCheck = roles.Attributes["ignoreLicenseCheck"];
                    if (attrLicenseCheck != null)
                    {
                        bool tempVal;
                        if (!bool.TryParse(attrLicenseCheck.InnerText, out tempVal))
                        {
                            throw new Exception("ignoreLicenseCheck attribute is not a valid boolean.");
                        }

                        isLicenseCheckRelaxed = tempVal;
                    }

                    var attrAnonymous = roles.Attributes["isAnonymous"];
                    if (attrAnonymous != null)
                    {
                        bool tempVal;
                        if (!bool.TryParse(attrAnonymous.InnerText, out tempVal))
                        {
                            throw new Exception("isAnonymous attribute is not a valid boolean.");
                        }

                        isAnonmymous = tempVal;
                    }
                }
                // Role texts are taken as they stand, without the UserAccessPolicy property check
                // that GetRoles applies.
                var roleNodeList = roles.SelectNodes("role");
                if (roleNodeList != null)
                    requiredRoles = roleNodeList.Cast<XmlNode>().Select(role => role.InnerText).ToList();
            }

            return requiredRoles;
        }

        internal static List<string> GetSectionRoles(string sectionName)
        {
            var requiredRoles = new List<string>();
            if (apiAccessDocument == null)
            {
                throw new Exception("API Access Definition file is not loaded");
            }

            // Reads the role entries listed under a named section of available-roles. An unknown
            // section name matches no nodes and returns an empty list, not an exception.
            var searchPath = string.Format("/api-access/available-roles/section[@name='{0}']/role", sectionName);
            var rolesNode = apiAccessDocument.SelectNodes(searchPath);

            if (rolesNode != null)
            {
                foreach (XmlNode roleNode in rolesNode)
                {
                    requiredRoles.Add(roleNode.InnerText);
                }
            }
            return requiredRoles;
        }

        /// <summary>
        /// Assigned only by the static constructor. Because it is readonly, no other code can
        /// replace it, and every lookup method reads this one document.
        /// </summary>
        private static readonly XmlDocument apiAccessDocument;
    }
}

/*
 * Builds license requests for a BizTalk environment, sends them to the licensing gateway or
 * packages them for manual exchange, and stores the resulting activation or deactivation locally.
 * Every request starts in the private GetLicenseRequest, which calls GetBizTalkInfo to read the
 * environment's management database, so the database must be reachable before any gateway call is
 * attempted. Online activation goes through GatewayApiHelper, and manual activation goes through
 * an encrypted XML round trip; both end in ProcessActivationResponse. That method maps gateway
 * enums to local ones, splits the key across three stores inside one transaction, and then audits.
 * Deactivation validates first, deactivates second, and finally clears those same stores in
 * LocalDeactivation. Several methods overwrite environment.licenseKey as a side effect, so the
 * caller's environment object holds whatever value was written last.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.Gateway.Interfaces;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Transactions;
using BaseErrors = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseErrors;
using BaseWarnings = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseWarnings;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;
using Environment = System.Environment;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Has only static members and one constant, so it keeps no state between calls; all
    /// persistence goes through the shared database managers and the environment object that the
    /// caller passes in.
    /// </summary>
    class LicenseRequestHelper
    {
        //e.g Company|AdminGroup|SqlInstance|BTSDb|2010|Production
        const string licenseFormat = "company:{0}|adminGroup:{1}|mgmtSqlInstance:{2}|mgmtDbName:{3}|BizTalkVersion:{4}|EnvironmentType:{5}";

        /// <summary>
        /// Generates the license request string to be sent to get the license key
        /// </summary>
        /// <returns></returns>
        internal static string GetLicenseRequest(string companyName, LicenseRequestEnvrionmentType environmentType, BizTalkEnvironmentSetting environment)
        {
            //Gathering BizTalk Specific information
            BizTalkInfo bizTalkInfo = GetBizTalkInfo(environment);

            //Gathering user input information 
            string environmentStr;
            // Turns the request enum into the label placed in the request string; any value
            // outside the four named members, such as an integer cast to the enum, throws before
            // BizTalk data is used.
            switch (environmentType)
            {
                case LicenseRequestEnvrionmentType.Production:
                    environmentStr = "Production";
                    break;
                case LicenseRequestEnvrionmentType.Staging:
                    environmentStr = "Production-Replica(staging)";
                    break;
                case LicenseRequestEnvrionmentType.DisasterRecovery:
                    environmentStr = "Disaster-Recovery";
                    break;
                case LicenseRequestEnvrionmentType.NonProduction:
                    environmentStr = "Non-Production";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("environmentType");
            }

            // The SQL instance and database name come straight from the environment setting, while
            // the admin group and version come from the management database. For example, company
            // "Demo", group "Admins", instance "SQL01", database "MgmtDb", version "3.13" and
            // Staging give
            // company:Demo|adminGroup:Admins|mgmtSqlInstance:SQL01|mgmtDbName:MgmtDb|BizTalkVersion:3.13|EnvironmentType:Production-Replica(staging).
            string licenseRequest = String.Format(licenseFormat, companyName, bizTalkInfo.AdminGroup, environment.mgmtDbSqlInstanceName, environment.mgmtDbName, bizTalkInfo.VersionNumber, environmentStr);
            return licenseRequest;
        }


        /// <summary>
        /// Activates the license through the gateway and stores the activation details
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="lr"></param>
        /// <param name="gatewaySetting"></param>
        /// <param name="errors"></param>
        /// <param name="warnings"></param>
        /// <returns>LicenseDetails</returns>
        internal static LicenseActivation ActivateLicense(BizTalkEnvironmentSetting environment, LicenseRequest lr, GatewaySetting gatewaySetting, out BaseErrors errors, out BaseWarnings warnings)
        {
            // Both out values start as null, so they stay null on success and also on a failed
            // response that carries no error or warning list.
            errors = null;
            warnings = null;
            // Building the request queries the management database and reads the executing user,
            // so a failure there throws before the gateway is contacted.
            var req = GetLicenseRequest(environment, lr);

            var res = GatewayApiHelper.ActivateLicense(gatewaySetting, req);

            // On success the gateway's license response is stored locally, and the stored
            // activation record is returned to the caller.
            if (res.success)
            {
                var license = res.licenseResponse;
                // Online activations are stored with auto renewal on and the manual flag off. The
                // requester name is taken from the built request, so it is the executing user
                // rather than the name held in lr.
                var licenseActivation = ProcessActivationResponse(environment, license, req.LicenseCode, req.OrderNumber, req.RequesterName, req.RequesterEmail, enableAutoRenewal: true, isManualActivation: false);
                return licenseActivation;
            }

            // From here on the activation failed. Gateway errors and warnings are copied into the
            // local entity types, and each list is created only if the response carried one.
            if (res.errors != null)
            {
                errors = new BaseErrors();
                errors.AddRange(res.errors.Select(error => new EntityObjects.BaseError
                {
                    description = error.description,
                    errorCode = error.errorCode,
                    stackTrace = error.stackTrace
                }));
            }

            if (res.warnings != null)
            {
                warnings = new BaseWarnings();
                warnings.AddRange(res.warnings.Select(warning => new EntityObjects.BaseWarning
                {
                    description = warning.description,
                    warningCode = warning.warningCode
                }));
            }

            // A null result is the caller's signal of failure, even when both out lists are also
            // null.
            return null;

        }



        /// <summary>
        /// Deactivates the license
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="lr"></param>
        /// <param name="gatewaySetting"></param>
        /// <param name="errors"></param>
        /// <param name="warnings"></param>
        /// <returns></returns>
        internal static string DectivateLicense(BizTalkEnvironmentSetting environment, LicenseRequest lr, GatewaySetting gatewaySetting, out BaseErrors errors, out BaseWarnings warnings)
        {
            // Same out-parameter contract as ActivateLicense: each list is non-null only when the
            // last gateway response supplied it.
            errors = null;
            warnings = null;
            var req = GetLicenseRequest(environment, lr);
            // The first call to the deactivate API only validates, so the license is not yet
            // released on the gateway side.
            req.OnlyValidate = true;

            //First run for validating the license using the same API
            var res = GatewayApiHelper.DeactivateLicense(gatewaySetting, req);

            if (res.success)
            {
                // The same request object is reused with the flag cleared, so the second call
                // performs the real deactivation with identical data.
                req.OnlyValidate = false;

                //if validation is successful, then we deactivate
                res = GatewayApiHelper.DeactivateLicense(gatewaySetting, req);

                // res now holds the second response. If validation failed, the errors below come
                // from the first call; if the real deactivation failed, they come from the second.
                if (res.success)
                {
                    // Local stores are cleared only after the gateway confirms, so a gateway
                    // failure leaves the local activation untouched.
                    LocalDeactivation(environment, lr);
                    return res.message;
                }
            }

            if (res.errors != null)
            {
                errors = new BaseErrors();
                errors.AddRange(res.errors.Select(error => new EntityObjects.BaseError
                {
                    description = error.description,
                    errorCode = error.errorCode,
                    stackTrace = error.stackTrace
                }));
            }

            if (res.warnings != null)
            {
                warnings = new BaseWarnings();
                warnings.AddRange(res.warnings.Select(warning => new EntityObjects.BaseWarning
                {
                    description = warning.description,
                    warningCode = warning.warningCode
                }));
            }

            // An empty string tells the caller that deactivation did not complete; a success
            // returns the gateway's message instead.
            return string.Empty;
        }

        /// <summary>
        /// Generates the encrypted request string we need to use in the Ops site.
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="lr"></param>
        /// <param name="action"></param>
        /// <param name="requestType"></param>
        /// <returns></returns>
        internal static string GetManualActivationOrDeactivationRequest(BizTalkEnvironmentSetting environment, LicenseRequest lr, Gateway.Interfaces.LicenseAction action, ManualLicenseRequestType requestType)
        {
            // The request carries the same environment and BizTalk data as an online call, with
            // OnlyValidate left false.
            var req = GetLicenseRequest(environment, lr);
            // Wraps the request with requestType so the same encrypted text can represent either
            // an activation or a deactivation.
            var request = new B360ManualLicenseRequest { requestType = requestType, LicenseRequest = req };
            string requestXml = XmlSerializerHelper.Serialize(request).OuterXml;
            RenreTroAES renreTroAes = new RenreTroAES();
            // The XML is encrypted with RenreTroAES; ManualActivation decrypts the response with
            // the same class, so both ends must agree on its settings.
            var encreq = renreTroAes.EncryptToString(requestXml);
            return encreq;
        }

        /// <summary>
        /// removes the local license activation details
        /// </summary>
        internal static void RemoveLicenseActivation(BizTalkEnvironmentSetting environment)
        {
            // The current license is read before anything is cleared, so the audit entry records
            // the details that are being removed.
            var license = Managers.Database.B360Database.EnvironmentDb.GetEnvironmentLicense(environment.id);
            // Clearing licenseKey on the object and then saving it empties the environment's part
            // of the key, and the activation row is deleted afterwards.
            environment.licenseKey = string.Empty;
            Managers.Database.B360Database.EnvironmentDb.UpdateLicense(environment);
            Managers.Database.B360Database.EnvironmentDb.DeleteLicenseActivation(environment);

            AuditHelper auditHelper = new AuditHelper(environment);
            auditHelper.AuditLicenseActivities(license, RenreTroAuditOperation.Remove);
        }


        /// <summary>
        /// Takes the encrypted response, decrypts and processes it, and stores it in the system
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="encryptedResponse"></param>
        /// <returns></returns>
        internal static LicenseActivation ManualActivation(BizTalkEnvironmentSetting environment, string encryptedResponse)
        {
            RenreTroAES renreTroAes = new RenreTroAES();
            // Reverses the manual request path: the response is decrypted and then deserialized. A
            // decryption or parse failure surfaces from these helpers rather than from the checks
            // below.
            var lr = XmlSerializerHelper.Deserialize<B360ManualLicenseResponse>(renreTroAes.DecryptString(encryptedResponse));
            // A missing EnvironmentId is treated as a response that could not be read, not as a
            // blank environment.
            if (lr.EnvironmentId == null)
            {
                throw new Exception("Unable to parse the request correctly, make sure you are using the manual activation/deactivation response correctly.");
            }
            var license = lr.LicenseResponse;

            //Pre validate the License stuff here.
            if (environment.id != lr.EnvironmentId)
            {
                var environmentSetting = Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironment(lr.EnvironmentId);
                if (environmentSetting == null)
                    throw new Exception("The response is not matching the chosen environment. Cannot find any environment matching.");
                else
                    throw new Exception("The response is not matching the chosen environment. The response is for the environment " + environmentSetting.name);
            }

            // A manual response is accepted for 120 minutes after issue. For example, if it was
            // issued at 10:00 and is applied at 12:01, 121 minutes have passed and it is rejected.
            // The subtraction ignores DateTime.Kind, so IssuedTime is only compared correctly if
            // it is UTC.
            if (DateTime.UtcNow.Subtract(license.IssuedTime).TotalMinutes > 120)
            {
                throw new Exception("License is not valid anymore, it exceeded the expiry time. Please contact " + Constants.LicenseContactEmail);
            }

            // Manual activations are stored with auto renewal off and the manual flag on. The
            // requester details come from the decrypted response, not from the current user.
            var licenseActivation = ProcessActivationResponse(environment, license, lr.LicenseCode, lr.OrderNumber, lr.RequesterName, lr.RequesterEmail, enableAutoRenewal: false, isManualActivation: true);
            return licenseActivation;
        }


        /// <summary>
        /// Eventhough we are not able to deactivate the license in gateway, we make sure it doesn't go wrong
        /// </summary>
        /// <param name="environment"></param>
        internal static void LocalDeactivation(BizTalkEnvironmentSetting environment, LicenseRequest licenseRequest)
        {
            // The deactivation record keeps the order, code, edition and environment type from the
            // request. It has an empty key, no expiry date and the current UTC time as the action
            // date.
            var licenseActivation = new LicenseActivation
            {
                IsAutoActivate = false,
                LastRequestedBy = licenseRequest.renewedUserName,
                RenewedUserEmail = licenseRequest.renewedUserEmail,
                OrderNumber = licenseRequest.orderNumber,
                LicenseCode = licenseRequest.licenseCode,
                LicenseEnvironmentType = licenseRequest.environmentType,
                LicenseKey = string.Empty,
                LicenseAction = EntityObjects.LicenseAction.Deactivated,
                ExpiryDate = null,
                LicenseEdition = licenseRequest.licenseEdition,
                ProductLicenseType = licenseRequest.productLicenseType,
                EnvironmentName = environment.name,
                ActivatedDeactivatedDate = Helper.ConvertToUTCDateTimeString(DateTime.UtcNow)
            };
            // The three updates below commit together only if Complete is reached; an exception
            // before that leaves all three stores unchanged.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // These are the same three stores that ProcessActivationResponse fills with the
                // parts of the key. Deleting the global property, emptying the environment key and
                // overwriting the activation row removes every part.
                Managers.Database.B360Database.AdminDb.DeleteGlobalPropertyLicense(environment);

                environment.licenseKey = string.Empty;
                Managers.Database.B360Database.EnvironmentDb.UpdateLicense(environment);

                Managers.Database.B360Database.EnvironmentDb.UpdateLicenseActivation(environment, licenseActivation);

                scope.Complete();
            }
            // The audit runs after the transaction closes, so a failed database update never
            // produces a deactivation audit entry.
            AuditHelper auditHelper = new AuditHelper(environment);
            auditHelper.AuditLicenseActivities(licenseActivation, RenreTroAuditOperation.Deactivate);
        }

        #region Private Methods


        /// <summary>
        /// Easier way to process the activation
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="licenseResponse"></param>
        /// <param name="licenseCode"></param>
        /// <param name="orderNumber"></param>
        /// <param name="renewedUserName"></param>
        /// <param name="renewedUserEmail"></param>
        /// <param name="enableAutoRenewal"></param>
        /// <param name="isManualActivation"></param>
        /// <returns></returns>
        private static LicenseActivation ProcessActivationResponse(BizTalkEnvironmentSetting environment, B360LicenseResponse licenseResponse, string licenseCode, string orderNumber, string renewedUserName, string renewedUserEmail, bool enableAutoRenewal, bool isManualActivation)
        {
            // The edition set here by a numeric cast is replaced by the switch below, so gateway
            // values outside the three named editions end up as Unknown rather than as an unnamed
            // number.
            LicenseActivation licenseActivation = new LicenseActivation
            {
                EnvironmentName = environment.name,
                LicenseCode = licenseCode,
                OrderNumber = orderNumber,
                IsAutoActivate = enableAutoRenewal,
                LastRequestedBy = renewedUserName,
                RenewedUserEmail = renewedUserEmail,
                ActivatedDeactivatedDate = Helper.ConvertToUTCDateTimeString(licenseResponse.IssuedTime),
                LicenseKey = licenseResponse.LicenseKey,
                MaxBizTalkApplications = licenseResponse.MaxBizTalkApplications,
                MaxBizTalkServers = licenseResponse.MaxBizTalkServers,
                LicenseAction = EntityObjects.LicenseAction.Activated,
                LicenseEdition = (EntityObjects.LicenseEdition)licenseResponse.LicenseEdition
            };

            switch (licenseResponse.LicenseEdition)
            {
                case Gateway.Interfaces.LicenseEdition.Unknown:
                    licenseActivation.LicenseEdition = EntityObjects.LicenseEdition.Unknown;
                    break;
                case Gateway.Interfaces.LicenseEdition.Standard:
                    licenseActivation.LicenseEdition = EntityObjects.LicenseEdition.Standard;
                    break;
                case Gateway.Interfaces.LicenseEdition.Enterprise:
                    licenseActivation.LicenseEdition = EntityObjects.LicenseEdition.Enterprise;
                    break;
                default:
                    licenseActivation.LicenseEdition = EntityObjects.LicenseEdition.Unknown;
                    break;
            }

            // Unrecognised environment, enterprise-edition and commercial-type values from the
            // gateway are stored as Unknown instead of failing the activation.
            switch (licenseResponse.EnvironmentType)
            {
                case EnvironmentType.Unknown:
                    licenseActivation.LicenseEnvironmentType = EntityObjects.LicenseEnvironmentType.Unknown;
                    break;
                case EnvironmentType.Production:
                    licenseActivation.LicenseEnvironmentType = EntityObjects.LicenseEnvironmentType.Production;
                    break;
                case EnvironmentType.NonProduction:
                    licenseActivation.LicenseEnvironmentType = EntityObjects.LicenseEnvironmentType.NonProduction;
                    break;
                case EnvironmentType.DRorStaging:
                    licenseActivation.LicenseEnvironmentType = EntityObjects.LicenseEnvironmentType.DRorStaging;
                    break;
                default:
                    licenseActivation.LicenseEnvironmentType = EntityObjects.LicenseEnvironmentType.Unknown;
                    break;
            }

            switch (licenseResponse.LicenseEnterpriseEdition)
            {
                case EnterpriseEdition.Unknown:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Unknown;
                    break;
                case EnterpriseEdition.Bronze:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Bronze;
                    break;
                case EnterpriseEdition.Silver:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Silver;
                    break;
                case EnterpriseEdition.Gold:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Gold;
                    break;
                case EnterpriseEdition.Platinum:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Platinum;
                    break;
                default:
                    licenseActivation.LicenseEnterpriseEdition = EntityObjects.LicenseEnterpriseEdition.Unknown;
                    break;
            }

            switch (licenseResponse.CommercialLicenseType)
            {
                case Gateway.Interfaces.CommercialLicenseType.Unknown:
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.Unknown;
                    break;
                case Gateway.Interfaces.CommercialLicenseType.Perpetual:
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.Perpetual;
                    break;
                case Gateway.Interfaces.CommercialLicenseType.Subscription:
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.Subscription;
                    break;
                default:
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.Unknown;
                    break;
            }

            // This switch must run after the commercial-type switch, because Trial, Partner and
            // ProductSpecialist overwrite that result with NotApplicable. Commercial keeps the
            // gateway value. An Unknown or unrecognised product type throws before anything is
            // written to the database.
            switch (licenseResponse.ProductLicenseType)
            {
                case Gateway.Interfaces.ProductLicenseType.Unknown:
                    throw new ArgumentOutOfRangeException("Product License Type, cannot be unknown");
                case Gateway.Interfaces.ProductLicenseType.Trial:
                    licenseActivation.ProductLicenseType = EntityObjects.ProductLicenseType.Trial;
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.NotApplicable;
                    break;
                case Gateway.Interfaces.ProductLicenseType.Partner:
                    licenseActivation.ProductLicenseType = EntityObjects.ProductLicenseType.Partner;
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.NotApplicable;
                    break;
                case Gateway.Interfaces.ProductLicenseType.ProductSpecialist:
                    licenseActivation.ProductLicenseType = EntityObjects.ProductLicenseType.ProductSpecialist;
                    licenseActivation.CommercialLicenseType = EntityObjects.CommercialLicenseType.NotApplicable;
                    break;
                case Gateway.Interfaces.ProductLicenseType.Commercial:
                    licenseActivation.ProductLicenseType = EntityObjects.ProductLicenseType.Commercial;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Without a renewal date, the expiry falls back to the value from
            // Helper.GetBaseUTCDateTimeString rather than being left empty.
            if (licenseResponse.NextRenewalDate.HasValue)
            {
                licenseActivation.ExpiryDate = Helper.ConvertToUTCDateTimeString(licenseResponse.NextRenewalDate.Value);
            }
            else
            {
                licenseActivation.ExpiryDate = Helper.GetBaseUTCDateTimeString();
            }

            // Splits the key into three parts, and the last part takes the remainder. For a
            // 10-character key, firstPartLength is 3, so the parts cover characters 0–2, 3–5 and
            // 6–9. A key shorter than 3 characters gives two empty parts and puts the whole key in
            // the third. A null key throws here, before any write.
            var totalLength = licenseResponse.LicenseKey.Length;
            var firstPartLength = totalLength / 3;
            var firstPart = licenseResponse.LicenseKey.Substring(0, firstPartLength);
            var secondPart = licenseResponse.LicenseKey.Substring(firstPartLength, firstPartLength);
            var thirdPart = licenseResponse.LicenseKey.Substring((firstPartLength * 2), totalLength - (firstPartLength * 2));
            // The three parts go to three different stores inside one transaction, so a partially
            // stored key is rolled back. Joining the first, second and third parts in that order
            // rebuilds the original key.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // environment.licenseKey is reassigned before each update call, so each call must
                // come straight after its assignment. After the block, the object holds the second
                // part.
                environment.licenseKey = firstPart;
                Managers.Database.B360Database.AdminDb.UpdateGlobalPropertyLicense(environment);

                environment.licenseKey = secondPart;
                Managers.Database.B360Database.EnvironmentDb.UpdateLicense(environment);

                // The activation record keeps only the third part; the returned object therefore
                // carries that part, not the full key.
                licenseActivation.LicenseKey = thirdPart;

                Managers.Database.B360Database.EnvironmentDb.InsertLicenseActivation(environment, licenseActivation, isManualActivation);
                scope.Complete();
            }

            // Auditing happens only after the database writes succeed, and it logs the stored
            // record with its partial key.
            AuditHelper auditHelper = new AuditHelper(environment);
            auditHelper.AuditLicenseActivities(licenseActivation, RenreTroAuditOperation.Activate);
            return licenseActivation;
        }


        /// <summary>
        /// Generates the License Request object from the inputs and the database
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="lr"></param>
        /// <returns></returns>
        private static B360LicenseRequest GetLicenseRequest(BizTalkEnvironmentSetting environment, LicenseRequest lr)
        {
            // The BizTalk data, product version and executing user are gathered fresh on every
            // call, so repeated requests reflect the current management database.
            var bizTalkInfo = GetBizTalkInfo(environment);
            var renreTroVersion = AssemblyHelper.GetVersion();
            var requestingUserName = IdentityHelper.GetExecutingUser();

            // RequesterName is the user running the process, while RequesterEmail comes from lr.
            // MachineName identifies the host sending the request. OnlyValidate starts false, and
            // DectivateLicense sets it explicitly.
            B360LicenseRequest req = new B360LicenseRequest
            {
                EnvironmentId = environment.id,
                AdminUserGroup = bizTalkInfo.AdminGroup,
                BizTalkServerVersion = bizTalkInfo.VersionNumber,
                MgmtSqlInstanceName = bizTalkInfo.BizTalkMgmtSqlInstance,
                MgmtDatabaseName = bizTalkInfo.BizTalkMgmtDb,
                RenreTroVersion = renreTroVersion,
                OrderNumber = lr.orderNumber,
                LicenseCode = lr.licenseCode,
                RequesterEmail = lr.renewedUserEmail,
                RequesterName = requestingUserName,
                NoOfBizTalkApplications = bizTalkInfo.NoOfBizTalkApplications,
                NoOfBizTalkServers = bizTalkInfo.NoOfBizTalkServers,
                MachineName = Environment.MachineName,
                OnlyValidate = false
            };

            // Maps the local environment type one to one onto the gateway enum; any other value
            // throws.
            switch (lr.environmentType)
            {
                case LicenseEnvironmentType.Unknown:
                    req.EnvironmentType = EnvironmentType.Unknown;
                    break;
                case LicenseEnvironmentType.Production:
                    req.EnvironmentType = EnvironmentType.Production;
                    break;
                case LicenseEnvironmentType.NonProduction:
                    req.EnvironmentType = EnvironmentType.NonProduction;
                    break;
                case LicenseEnvironmentType.DRorStaging:
                    req.EnvironmentType = EnvironmentType.DRorStaging;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Unlike the environment type, an Unknown BizTalk edition is passed through to the
            // gateway, and only unnamed values throw.
            switch (bizTalkInfo.BizTalkEdition)
            {
                case BizTalkEdition.Enterprise:
                    req.BizTalkServerEdition = BizTalkServerEdition.Enterprise;
                    break;
                case BizTalkEdition.Standard:
                    req.BizTalkServerEdition = BizTalkServerEdition.Standard;
                    break;
                case BizTalkEdition.Developer:
                    req.BizTalkServerEdition = BizTalkServerEdition.Developer;
                    break;
                case BizTalkEdition.Branch:
                    req.BizTalkServerEdition = BizTalkServerEdition.Branch;
                    break;
                case BizTalkEdition.Unknown:
                    req.BizTalkServerEdition = BizTalkServerEdition.Unknown;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Only the four product types listed are accepted, and any other value throws before
            // the request reaches the gateway.
            switch (lr.productLicenseType)
            {
                case EntityObjects.ProductLicenseType.Trial:
                    req.ProductLicenseType = Gateway.Interfaces.ProductLicenseType.Trial;
                    break;
                case EntityObjects.ProductLicenseType.Commercial:
                    req.ProductLicenseType = Gateway.Interfaces.ProductLicenseType.Commercial;
                    break;
                case EntityObjects.ProductLicenseType.Partner:
                    req.ProductLicenseType = Gateway.Interfaces.ProductLicenseType.Partner;
                    break;
                case EntityObjects.ProductLicenseType.ProductSpecialist:
                    req.ProductLicenseType = Gateway.Interfaces.ProductLicenseType.ProductSpecialist;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return req;
        }


        /// <summary>
        /// Gets the BizTalk Setting information
        /// </summary>
        /// <param name="environment"></param>
        /// <returns></returns>
        private static BizTalkInfo GetBizTalkInfo(BizTalkEnvironmentSetting environment)
        {
            // Each getter below queries the management database of the given environment. Server
            // and application counts are simply the sizes of the returned name collections.
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(environment);

            //Collect the BizTalk Environment Info
            var applicationNames = mgmtDb.GetApplicationNames();
            int appCount = applicationNames.Count;
            var serverNames = mgmtDb.GetBizTalkServerNames();
            int serverCount = serverNames.Count;
            var bizTalkEdition = mgmtDb.GetBizTalkEdition();
            var bizTalkVersion = mgmtDb.GetBizTalkVersion();
            var bizTalkAdminGroup = mgmtDb.GetBizTalkAdministratorsGroup();

            //Environment Info
            var bizTalkInfo = new BizTalkInfo()
            {
                BizTalkMgmtDb = environment.mgmtDbName,
                BizTalkMgmtSqlInstance = environment.mgmtDbSqlInstanceName,
                VersionNumber = bizTalkVersion,
                AdminGroup = bizTalkAdminGroup,
                BizTalkEdition = bizTalkEdition,
                NoOfBizTalkServers = serverCount,
                NoOfBizTalkApplications = appCount,
            };
            return bizTalkInfo;
        }
        #endregion
    }

    /// <summary>
    /// A plain container that carries the data GetBizTalkInfo gathers into the request builders. It
    /// is filled once per call and not cached between requests.
    /// </summary>
    class BizTalkInfo
    {
        public string VersionNumber { get; set; }
        public string BizTalkMgmtDb { get; set; }
        public string BizTalkMgmtSqlInstance { get; set; }
        public string AdminGroup { get; set; }
        public BizTalkEdition BizTalkEdition { get; set; }
        public int NoOfBizTalkApplications { get; set; }
        public int NoOfBizTalkServers { get; set; }
    }
}

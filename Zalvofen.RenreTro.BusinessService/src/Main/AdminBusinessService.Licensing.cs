/*
 * Implements the licensing, email-template, BizTalk database and Azure subscription operations of
 * AdminBusinessService as static request handlers. Each handler first calls
 * ApiSecurityHelper.ValidateApiOperationAuthorization with its own AdminServiceOperation value,
 * then delegates to B360Database, LicenseRequestHelper or other helpers, and wraps the result in a
 * response object. The license handlers share one pattern: they load the stored gateway setting,
 * decrypt it with RenreTroCryptoGraphyHandler, and pass it to LicenseRequestHelper with the
 * environment and license request. Handlers that change license state call CacheHelper.Clear
 * afterwards. Manual activation is a two-step flow: LicenseActivation returns a code, and
 * SubmitManualLicenseActivation later applies the encrypted response.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using B360RestHelper = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// Provides methods for admin activities.
    /// </summary>
    public partial class AdminBusinessService
    {
        #region Licensing & Registration

        /// <summary>
        /// Lists the stored license activations and checks whether the gateway can be reached using
        /// the stored gateway setting. The response is marked successful even when the gateway is
        /// unreachable; in that case only a warning is attached, pointing the user to the gateway
        /// proxy settings or to manual activation.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "License has been deactivated")]
        public static GetLicenseActivationsResponse GetLicenseActivations()
        {
            #region API Security

            // The authorization check runs before any database access. Only the operation
            // identifier is passed, with null as the first argument.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetLicenseActivations);

            #endregion

            LicenseActivationList licenseActivationList = B360Database.EnvironmentDb.GetLicenseActivations();
            // The gateway setting is stored encrypted, so it is decrypted before it is used for
            // the accessibility probe.
            GatewaySetting gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptServerObject(B360Database.AdminDb.GetGatewaySetting());
            bool isInternetAvailable = GatewayApiHelper.IsGatwayAccessible(gatewaySetting);
            var getLicenseActivationsResponse = new GetLicenseActivationsResponse
            {
                success = true,
                isInternetAvailable = isInternetAvailable,
                licenseActivations = licenseActivationList
            };
            // The isInternetAvailable flag is also copied into the response, so the caller can
            // choose between online and manual activation without parsing the warning text.
            if (!isInternetAvailable)
            {
                getLicenseActivationsResponse.warnings =
                    ErrorsWarningsHelper.CreateBaseWarnings(
                        "Gateway is not accessible from the server where RenreTro is installed. If in case a proxy setting is required, please use the Gateway settings option to configure it. If internet connectivity is not available from the server you can perform manual activation.");
            }
            return getLicenseActivationsResponse;
        }

        /// <summary>
        /// Activates a license for the request's environment in one of two ways. The manual path
        /// only builds an activation code and does not call ActivateLicense. The online path calls
        /// LicenseRequestHelper.ActivateLicense; if it reports errors, the response carries success
        /// false. After a successful online activation of a non-trial license, SMTP settings that
        /// hold the built-in key are reset.
        /// </summary>
        public static LicenseActivationResponse LicenseActivation(LicenseActivationRequest request)
        {
            #region  API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.LicenseActivation);

            #endregion
            // The cache is cleared here and again after a successful online activation.
            CacheHelper.Clear();

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptServerObject(gatewaySetting);

            var environment = request.context.environmentSettings;

            var licenseRequest = request.licenseRequest;
            // The executing user is written to renewedUserName before the branch, so both the
            // manual code and the online request carry it.
            licenseRequest.renewedUserName = IdentityHelper.GetExecutingUser();

            // The manual path returns straight after building the code. It does not clear the
            // cache a second time or touch SMTP settings, and the decrypted gateway setting is not
            // used on this path.
            if (request.isManualActivation)
            {
                var manualActivationCode = LicenseRequestHelper.GetManualActivationOrDeactivationRequest(environment, licenseRequest, Gateway.Interfaces.LicenseAction.Activate, Gateway.Interfaces.ManualLicenseRequestType.Activation);

                return new LicenseActivationResponse
                {
                    success = true,
                    manualActivationCode = manualActivationCode
                };
            }

            BaseErrors errors;
            BaseWarnings warnings;

            // ActivateLicense reports failure through its out parameters rather than a return
            // value. A non-null errors object means the activation did not succeed.
            LicenseRequestHelper.ActivateLicense(
                environment,
                licenseRequest,
                gatewaySetting,
                out errors,
                out warnings);
            if (errors != null)
            {
                // Any warnings gathered during the failed attempt are returned alongside the
                // errors.
                return new LicenseActivationResponse
                {
                    success = false,
                    errors = errors,
                    warnings = warnings
                };
            }

            // This second clear happens only after a successful online activation, so later reads
            // see the new license state.
            CacheHelper.Clear();

            //If a smtp settings already saved as sendgrid settings, it has to be cleared
            try
            {
                // Trial licenses skip the SMTP check entirely.
                if (licenseRequest.productLicenseType != ProductLicenseType.Trial)
                {
                    var smtpSettings = B360Database.AdminDb.GetSMTPSetting();
                    smtpSettings = (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(smtpSettings);
                    // Only a configured setting is examined, meaning both the admin address and
                    // the server name are non-empty. For example, an empty serverName leaves the
                    // stored settings untouched.
                    if (!(string.IsNullOrEmpty(smtpSettings.adminEmailAddress) || string.IsNullOrEmpty(smtpSettings.serverName)))
                    {
                        // A stored password equal to Constants.SendGridAPIKey marks the built-in
                        // settings. They are overwritten with blank address and credentials,
                        // username/password authentication, dedicated SSL port mode and port
                        // "587".
                        if (smtpSettings.password == Constants.SendGridAPIKey)
                        {
                            B360Database.AdminDb.UpdateSMTPSetting(new SMTPSetting
                            {
                                adminEmailAddress = "",
                                authentication = SMTPAuthentication.UsernamePassword,
                                serverName = "smtp.gmail.com",
                                port = "587",
                                sslMode = SMTPSSLMode.DedicatedSSLPort,
                                userName = "",
                                password = ""
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while reading, decrypting or updating SMTP settings is only logged at
                // info level, so the activation still reports success.
                LoggingHelper.Info(LoggingArea.General, ex.Message);
            }

            var response = new LicenseActivationResponse
            {
                success = true
            };
            // Warnings from a successful activation are attached only when the helper produced
            // some.
            if (warnings != null)
            {
                response.warnings = warnings;
            }

            return response;
        }

        /// <summary>
        /// Deactivates the license of the request's environment. The environment is first reloaded
        /// from the database by id, and the call fails with an exception if no match is found. The
        /// manual path builds a deactivation code and removes the license locally at once. The
        /// online path calls the gateway and returns its response text as an information entry.
        /// </summary>
        public static LicenseDeactivationResponse LicenseDeactivation(LicenseDeactivationRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.LicenseDeactivation);

            #endregion

            var environment = request.context.environmentSettings;

            //Fetch up-to date information about the environment
            var environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(IdentityHelper.IsSuperUser()).Where(c => c.id == environment.id).ToList();

            if (!environments.Any())
            {
                throw new Exception("Cannot get up to date information about the environment. Cannot deactivate");
            }

            // The stored environment replaces the one sent by the client, so deactivation works
            // from database values. If several entries share the id, the first is used.
            environment = environments.First();

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptServerObject(gatewaySetting);

            var licenseRequest = request.licenseRequest;
            licenseRequest.renewedUserName = IdentityHelper.GetExecutingUser();

            string manualDeactivationCode;
            BaseErrors errors;
            BaseWarnings warnings;
            if (request.isManualDeactivation)
            {
                // Unlike manual activation, manual deactivation builds the code and then
                // immediately performs LocalDeactivation. The license is removed locally before
                // the code is handed back.
                manualDeactivationCode = LicenseRequestHelper.GetManualActivationOrDeactivationRequest(environment, licenseRequest, Gateway.Interfaces.LicenseAction.Deactivate, Gateway.Interfaces.ManualLicenseRequestType.Deactivation);
                LicenseRequestHelper.LocalDeactivation(
                    environment,
                    licenseRequest);
                CacheHelper.Clear();
                return new LicenseDeactivationResponse
                {
                    success = true,
                    manualDeactivationCode = manualDeactivationCode
                };
            }

            // On success, the returned gatewayResponse is turned into an information entry through
            // ErrorsWarningsHelper.CreateInformation.
            var gatewayResponse = LicenseRequestHelper.DectivateLicense(
                environment,
                licenseRequest,
                gatewaySetting, out errors, out warnings);

            if (errors != null)
            {
                return new LicenseDeactivationResponse
                {
                    success = false,
                    errors = errors,
                    warnings = warnings
                };
            }

            
            // The cache is cleared only when no errors were reported.
            CacheHelper.Clear();
            var deactivationResponse = new LicenseDeactivationResponse
            {
                success = true,
                information = new BaseInformationCollection{ErrorsWarningsHelper.CreateInformation(gatewayResponse)}
            };
            if (warnings != null)
            {
                deactivationResponse.warnings = warnings;
            }

            return deactivationResponse;
        }

        /// <summary>
        /// Removes the license activation for the request's environment through
        /// LicenseRequestHelper and clears the cache. The response always has success true once the
        /// helper returns.
        /// </summary>
        public static RemoveLicenseActivationResponse RemoveLicenseActivation(RemoveLicenseActivationRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.RemoveLicenseActivation);

            #endregion

            LicenseRequestHelper.RemoveLicenseActivation(request.context.environmentSettings);
            CacheHelper.Clear();
            return new RemoveLicenseActivationResponse
            {
                success = true
            };
        }

        /// <summary>
        /// Completes the manual activation started by LicenseActivation. The encrypted response
        /// entered by the user is applied to the environment, then the cache is cleared so the new
        /// license state is read afresh.
        /// </summary>
        public static SubmitManualLicenseActivationResponse SubmitManualLicenseActivation(SubmitManualLicenseActivationRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.SubmitManualLicenseActivation);

            #endregion

            LicenseRequestHelper.ManualActivation(
                request.context.environmentSettings,
                request.encryptedResponse);

            CacheHelper.Clear();
            return new SubmitManualLicenseActivationResponse
            {
                success = true
            };
        }

        #endregion

        #region Email Templates

        /// <summary>
        /// Saves the template from the request, recording the domain and the bare user name of the
        /// executing user.
        /// </summary>
        public static AdminServiceResponse MaintainEmailTemplate(MaintainEmailTemplateRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainEmailTemplate);

            #endregion

            string userName = IdentityHelper.GetExecutingUser();
            // The domain must be taken from the full executing name before userName is overwritten
            // with its user part. Reversing these two steps would pass an already-stripped name to
            // GetDomainName.
            string domain = IdentityHelper.GetDomainName(userName);
            userName = IdentityHelper.GetUserName(userName);
            B360Database.AdminDb.MaintainEmailTemplate(request.emailTemplate, domain, userName);
            return new AdminServiceResponse
            {
                success = true
            };
        }

        /// <summary>
        /// Returns every email template from the admin database in a successful response.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "All email templates has been loaded")]
        public static GetEmailTemplatesResponse GetEmailTemplates()
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetEmailTemplates);

            #endregion

            EmailTemplateList emailTemplateList = B360Database.AdminDb.GetEmailTemplates();
            return new GetEmailTemplatesResponse
            {
                success = true,
                emailTemplateList = emailTemplateList
            };
        }

        /// <summary>
        /// Returns the default email template from the admin database.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "Default email templates has been loaded")]
        public static GetDefaultEmailTemplateResponse GetDefaultEmailTemplate()
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetDefaultEmailTemplate);

            #endregion

            EmailTemplate defaultEmailTemplate = B360Database.AdminDb.GetDefaultEmailTemplate();
            return new GetDefaultEmailTemplateResponse
            {
                success = true,
                defaultEmailTemplate = defaultEmailTemplate
            };
        }

        /// <summary>
        /// Looks up a single template by templateId and returns whatever the database call yields.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "Email templates has been loaded")]
        public static GetEmailTemplateResponse GetEmailTemplate(string templateId)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetEmailTemplate);

            #endregion

            EmailTemplate emailTemplate = B360Database.AdminDb.GetEmailTemplate(templateId);
            return new GetEmailTemplateResponse
            {
                success = true,
                emailTemplate = emailTemplate
            };
        }

        /// <summary>
        /// Deletes the template with the request's templateId. Success is reported once the
        /// database call returns.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "Email Tempate has been deleted successfully")]
        public static AdminServiceResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteEmailTemplate);

            #endregion

            B360Database.AdminDb.DeleteEmailTemplate(request.templateId);
            return new AdminServiceResponse
            {
                success = true
            };
        }
        /// <summary>
        /// Validate the XSLT template given as input, and provides the preview the output HTML
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "XSLT template validated and preview the output HTML has been executed Successfully")]
        public static ValidateXSLTTemplateResponse ValidateXSLTTemplate(ValidateXSLTTemplateRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ValidateXSLTTemplate);

            #endregion

            string outputHTML = string.Empty;

            //Test for a well formed XML and if its get converted to an HTML we are considering the template as an valid template
            outputHTML = TransformToHTML(request.inputXSLT, request.inputXML);

            return new ValidateXSLTTemplateResponse
            {
                success = true,
                outputHTML = outputHTML
            };
        }

        /// <summary>
        /// Restores the system XSLT for the template identified by request.templateId.
        /// </summary>
        [RenreTro.BusinessService.Administration.AuditMethod(AuditDescription = "Restored system XSLT template successfully")]
        public static AdminServiceResponse RestoreSystemXSLTTemplate(RestoreSystemXSLTTemplateRequest request)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.RestoreSystemXSLTTemplate);

            #endregion

            B360Database.AdminDb.RestoreSystemXSLTTemplate(request.templateId);
            return new AdminServiceResponse
            {
                success = true
            };
        }

        /// <summary>
        /// Resolves the full BizTalk environment setting from its id through B360RestHelper, then
        /// asks the admin database for the related databases.
        /// </summary>
        public static GetBizTalkRelatedDatabasesResponse GetBizTalkRelatedDatabases(string environmentId)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetBizTalkRelatedDatabases);

            #endregion

            BizTalkEnvironmentSetting environment = B360RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            GetBizTalkRelatedDatabasesResponse response = new GetBizTalkRelatedDatabasesResponse();
            var databases = B360Database.AdminDb.GetBizTalkRelatedDatabases(environment);
            // A response with success true and the database list is built only when otherDatabases
            // has at least one entry. Otherwise the response created before the query is returned
            // with its default values and no database list.
            if (databases.otherDatabases.Count > 0)
            {
                response = new GetBizTalkRelatedDatabasesResponse
                {
                    success = true,
                    bizTalkRelatedDatabases = databases
                };
            }
            return response;

        }

        #region AzurePublisher

        /// <summary>
        /// Validates the Azure subscription using its plain values, then stores a copy with its
        /// credential fields encrypted. If validation fails, or if the store call returns false,
        /// the response carries success false.
        /// </summary>
        public static AzureSubscriptionResponse CreateAzureSubscription(AzureSubscription subscription)
        {
            #region API Security

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.CreateAzureSubscription);

            #endregion
            AzureSubscriptionResponse response = new AzureSubscriptionResponse();
            AzureSubscription orgSubscription = new AzureSubscription();
            AzureSubscription encSubscription = new AzureSubscription();
            // orgSubscription is assigned the incoming object, and validation runs on those
            // unencrypted values. The object built in encSubscription is the one passed to
            // storage.
            orgSubscription = subscription;
            // Four fields are encrypted with EncryptToServer: TentantId, ClientId, SubscriptionId
            // and SecertKey. EnvironmentId, SubscriptionName and IsEnabledForMonitoring are copied
            // unchanged.
            encSubscription.TentantId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.TentantId);
            encSubscription.ClientId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.ClientId);
            encSubscription.SubscriptionId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.SubscriptionId);
            encSubscription.SecertKey = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.SecertKey);
            encSubscription.EnvironmentId = subscription.EnvironmentId;
            encSubscription.SubscriptionName = subscription.SubscriptionName;
            encSubscription.IsEnabledForMonitoring = subscription.IsEnabledForMonitoring;
            var validateResponse = ValidateAzureSubscription(orgSubscription);
            // When validation fails, the response has success false and no warning attached.
            if (validateResponse.Status)
            {
                var success = AzureSubscriptionManagement.CreateAzureSubscription(encSubscription);
                response = new AzureSubscriptionResponse
                {
                    success = success
                };
                // A false result from storage is reported to the caller as a duplicate friendly
                // name or subscription warning.
                if (!success)
                {
                    response.warnings = ErrorsWarningsHelper.CreateBaseWarnings("Azure Subscription already exists..! Avoid duplicating Friendly Name / Subscription.");
                }
            }
            else
            {
                response = new AzureSubscriptionResponse
                {
                    success = false
                };
            }

            return response;
        }

        #endregion
        #endregion
    }
}

/*
 * Serves REST operations for EDI reporting, partners, agreements and host partners, each scoped to
 * one BizTalk environment. Every public method first turns an environment id, or the settings in
 * the request, into a BizTalkEnvironmentSetting through RestHelper. It then passes that setting,
 * with the method's own EDIManagementServiceOperation value, to ApiSecurityHelper before it builds
 * any query object. Status and detail lookups go through EDIQueryExecution, partner and agreement
 * data through EDIPartnerInformation, chart counts through BAMPrimaryImportDb and host partners
 * through EdiDB. Callers who are neither super users nor allowed to manage EDI parties and
 * agreements go through private helpers, which fetch an uncapped result, keep only rows tied to
 * their agreements or parties, and stop at maxMatches.
 */
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The attribute registers RenreTroLicenseProvider as the System.ComponentModel license
    /// provider for the class. Apart from two constant strings the class has only static members,
    /// so each call builds its own setting and query objects and no state is shared between
    /// requests.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class EDIManagementBusinessService
    {
        #region private const variable 
        /// <summary>
        /// Warning text that the reporting methods return in place of data whenever
        /// EDIQueryExecution.EDIConfigureCheck returns true. Those responses still have success set
        /// to true, so callers must look at warnings to tell them apart from an empty result.
        /// </summary>
        private const string BAM_NOT_CONFIGRUED_WARNING = "To execute EDI Status Reports status you have to configure EDI";
        /// <summary>
        /// Warning text that AddHostPartners returns, with success false, when the request has no
        /// partners or its first partner is not found by EDIPartnerInformation.IsPartnerExists.
        /// </summary>
        private const string HOSTPARTY_NOT_CONFIGRUED_WARNING = "To add Host Partners you have to configure them in Parties at Biztalk Admin Console";
        #endregion private const variable 
        /// <summary>
        /// The response is marked successful whatever EDIPartnerInformation reports, so a caller
        /// must read isEDIConfigured rather than success to learn whether EDI is set up.
        /// </summary>
        public static GetEdiConfiguredCheckResponse IsEDIConfiguredByEnvironment(string environmentId)
        {
            // The environment id is resolved into a full setting first because the authorization
            // call on the next line needs it. Every public method keeps this order: enrich,
            // authorize, and only then build a query object.
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.IsEDIConfiguredByEnvironment);
            EDIPartnerInformation partnerInformation = new EDIPartnerInformation(setting);
            return new GetEdiConfiguredCheckResponse() { success = true, isEDIConfigured = partnerInformation.IsEDIConfiguredByEnvironment() };
        }
        /// <summary>
        /// Returns the query definition collection from EDIQueryBuilder unchanged. The two methods
        /// that follow take one of its query types to list that type's properties and then the
        /// values of one property.
        /// </summary>
        public static GetEdiQueryDefinitionListResponse sys_edi_GetEdiQueryDefinitionList(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.sys_edi_GetEdiQueryDefinitionList);
            EDIQueryBuilder queryBuilder = new EDIQueryBuilder(setting);
            GetEdiQueryDefinitionListResponse response = new GetEdiQueryDefinitionListResponse();
            response.success = true;
            response.ediQueryDefinitionList = queryBuilder.GetEDIQueryDefinitionCollection();
            return response;
        }
        /// <summary>
        /// Lists the properties available for a query type and copies them into a PropertyInfoList
        /// sorted ascending by alias, so the order in the response does not depend on the order the
        /// builder produces.
        /// </summary>
        public static GetPropertyListForQueryResponse sys_edi_GetPropertyListForQuery(string environmentId, EDIQueryType queryType)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.sys_edi_GetPropertyListForQuery);
            EDIQueryBuilder queryBuilder = new EDIQueryBuilder(setting);

            // OrderBy is a stable sort, so properties that share an alias keep the builder's
            // relative order. ToList materializes the sorted sequence before AddRange copies it.
            List<PropertyInfo> propertyCollection = queryBuilder.GetPropertyListForQuery(queryType).OrderBy(o => o.alias).ToList();
            PropertyInfoList propertyInfoCollection = new PropertyInfoList();
            propertyInfoCollection.AddRange(propertyCollection);

            GetPropertyListForQueryResponse response = new GetPropertyListForQueryResponse();

            response.success = true;
            response.propertyInfoList = propertyInfoCollection;
            return response;
        }
        /// <summary>
        /// Returns the allowed values for one property of a query type. propertyName is echoed back
        /// in the response so a caller with several requests in flight can match each value list to
        /// its property.
        /// </summary>
        public static GetValueListForPropertyResponse sys_edi_GetValueListForProperty(string environmentId, EDIQueryType queryType, string propertyName)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.sys_edi_GetValueListForProperty);
            EDIQueryBuilder queryBuilder = new EDIQueryBuilder(setting);
            ValueList valueCollces = queryBuilder.GetValueListForProperty(queryType, propertyName);
            GetValueListForPropertyResponse response = new GetValueListForPropertyResponse();
            response.success = true;
            response.propertyName = propertyName;
            response.valueList = valueCollces;


            return response;
        }
        /// <summary>
        /// Returns interchange status rows that match the composite filter, capped at maxMatches.
        /// Super users, and users whose access policy sets canManageEDIPartiesAgreements, get the
        /// query result directly. All other users get only rows whose agreement is visible to them
        /// through GetUserAgreementList.
        /// </summary>
        public static GetInterchangeStatusResponse GetInterchangeStatus(GetInterchangeStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetInterchangeStatus);

            EDIQueryExecution query = new EDIQueryExecution(setting);

            // When EDIConfigureCheck returns true, no record query runs. A successful response
            // carrying only the configuration warning comes back, and interchangeStatusList is
            // left unset.
            if (query.EDIConfigureCheck())
            {
                return new GetInterchangeStatusResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }

            // This empty list is replaced in both branches below. It only gives the variable a
            // starting value.
            EDIInterchangeStatusList interchangeStatusCollection = new EDIInterchangeStatusList();

            // IsSuperUser is tested first, so the access policy is loaded only for callers who are
            // not super users.
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                interchangeStatusCollection = query.GetInterchangeStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // The restricted path passes only the environment id, because the helper loads the
                // visible agreement list itself. The query object built above is reused, so both
                // branches read from the same environment.
                interchangeStatusCollection = GetUserInterchangeStatusRecords(request.context.environmentSettings.id, query, request.compositeFilter, request.maxMatches);
            }
            return new GetInterchangeStatusResponse() { success = true, interchangeStatusList = interchangeStatusCollection };
        }
        /// <summary>
        /// Batch status follows the same authorization, configuration check and access branch as
        /// GetInterchangeStatus. For restricted users, the batch helper also keeps rows that have
        /// an empty agreement name and drops duplicate batches.
        /// </summary>
        public static GetBatchStatusResponse GetBatchStatus(GetBatchStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetBatchStatus);
            EDIQueryExecution query = new EDIQueryExecution(setting);

            if (query.EDIConfigureCheck())
            {
                return new GetBatchStatusResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }

            EDIBatchStatusList batchStatusCollection = new EDIBatchStatusList();

            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                batchStatusCollection = query.GetBatchStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                batchStatusCollection = GetUserBatchStatusRecords(request.context.environmentSettings.id, query, request.compositeFilter, request.maxMatches);
            }
            return new GetBatchStatusResponse() { success = true, batchStatusList = batchStatusCollection };
        }
        /// <summary>
        /// AS2 status uses the same pattern. Its restricted helper, however, matches rows on sender
        /// or receiver party name instead of on agreement name.
        /// </summary>
        public static GetAS2StatusResponse GetAS2Status(GetAS2StatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAS2Status);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetAS2StatusResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            EDIAS2StatusList as2StatusCollection = new EDIAS2StatusList();
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                as2StatusCollection = query.GetAS2StatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // The request's own environmentSettings object is handed to the helper, not the
                // enriched setting built above. The helper reads the user's parties list from the
                // access policy it gets through that object.
                as2StatusCollection = GetUserAS2Status(request.context.environmentSettings, query, request.compositeFilter, request.maxMatches);
            }
            return new GetAS2StatusResponse() { success = true, as2StatusList = as2StatusCollection };
        }
        /// <summary>
        /// Transaction set details use the same pattern: the full query result for privileged
        /// users, and for the others only rows whose AgreementName belongs to one of their
        /// agreements.
        /// </summary>
        public static GetTransactionSetDetailResponse GetTransactionSetDetail(GetTransactionSetDetailRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetTransactionSetDetail);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetTransactionSetDetailResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            EDITransactionSetDetailList transactionDetailCollection = new EDITransactionSetDetailList();

            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                transactionDetailCollection = query.GetTransactionSetStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                transactionDetailCollection = GetUserTransactionSetDetailList(request.context.environmentSettings.id, query, request.compositeFilter, request.maxMatches);
            }
            return new GetTransactionSetDetailResponse() { success = true, transactionSetDetailList = transactionDetailCollection };


        }
        /// <summary>
        /// Interchange aggregate details use the same pattern. For restricted users, rows are
        /// filtered by agreement name and capped by GetUserInterchangeAggregateDetailList.
        /// </summary>
        public static GetInterchangeAggregateDetailsResponse GetInterchangeAggregateDetails(GetInterchangeAggregateDetailsRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetInterchangeAggregateDetails);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetInterchangeAggregateDetailsResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            EDIInterchangeAggregateDetailList interchangeAggregateDetailCollection = new EDIInterchangeAggregateDetailList();

            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                interchangeAggregateDetailCollection = query.GetInterchangeAggregateDetails(request.compositeFilter, request.maxMatches);
            }
            else
            {
                interchangeAggregateDetailCollection = GetUserInterchangeAggregateDetailList(request.context.environmentSettings.id, query, request.compositeFilter, request.maxMatches);
            }
            return new GetInterchangeAggregateDetailsResponse() { success = true, interchangeAggregateDetailList = interchangeAggregateDetailCollection };
        }
        /// <summary>
        /// Transaction set aggregate details use the same pattern. For restricted users, rows are
        /// filtered by agreement name and capped by GetUserTransactionSetAggregateDetailList.
        /// </summary>
        public static GetTransactionSetAggregateDetailsResponse GetTransactionSetAggregateDetails(GetTransactionSetAggregateDetailsRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetTransactionSetAggregateDetails);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetTransactionSetAggregateDetailsResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            EDITransactionSetAggregateDetailList transactionDetailCollection = new EDITransactionSetAggregateDetailList();

            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements)
            {
                transactionDetailCollection = query.GetTransactionSetAggregateDetails(request.compositeFilter, request.maxMatches);
            }
            else
            {
                transactionDetailCollection = GetUserTransactionSetAggregateDetailList(request.context.environmentSettings.id, query, request.compositeFilter, request.maxMatches);
            }
            return new GetTransactionSetAggregateDetailsResponse() { success = true, transactionSetAggregateDetailList = transactionDetailCollection };
        }

        /// <summary>
        /// Looks up acknowledgement details for a single interchange, identified by receiver and
        /// sender id with their qualifiers, control number, date-time and direction. All seven
        /// strings go to EDIQueryExecution exactly as received, after the same configuration check
        /// as the status methods.
        /// </summary>
        public static GetInterchangeAckResponse GetInterchangeAckDetails(string environmentId, string receiverID, string receiverQ, string senderID, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetInterchangeAckDetails);

            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetInterchangeAckResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            return new GetInterchangeAckResponse() { success = true, interchangeAckStatusDetail = query.GetInterchangeAckDetails(receiverID, receiverQ, senderID, senderQ, interchangeControlNo, interchangeDateTime, direction) };
        }
        /// <summary>
        /// Returns functional acknowledgements for one interchange status activity in the given
        /// direction. When EDIConfigureCheck returns true, the method returns a warning instead.
        /// </summary>
        public static GetInterchangeFunctionalAckResponse GetInterchangeFunctionalAckDetails(string environmentId, string interchangeStatusActivityID, string direction)
        {

            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetInterchangeFunctionalAckDetails);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetInterchangeFunctionalAckResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            return new GetInterchangeFunctionalAckResponse() { success = true, interchangeFunctionalAckList = query.GetInterchangeFunctionalAckDetails(interchangeStatusActivityID, direction) };
        }
        /// <summary>
        /// Returns content details for a message content key. This method has no configuration
        /// check, so the query runs right after authorization.
        /// </summary>
        public static GetTransactionSetMessageContextResponse GetTransactionSetContentDetails(string environmentId, string messageContentKey)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetTransactionSetContentDetails);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            return new GetTransactionSetMessageContextResponse() { success = true, transactionSetContentDetails = query.GetTransactionSetContentDetails(messageContentKey) };
        }
        /// <summary>
        /// Returns AS2 MDN message details for a message content key. Like
        /// GetTransactionSetContentDetails, it runs the query directly after authorization, without
        /// the configuration check.
        /// </summary>
        public static GetAS2MDNMessageDetailsResponse GetAS2MDNMessageDetails(string environmentId, string messageContentKey)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAS2MDNMessageDetails);
            EDIQueryExecution query = new EDIQueryExecution(setting);
            return new GetAS2MDNMessageDetailsResponse() { success = true, as2MdnMessageDetails = query.GetAS2MDNMessageDetails(messageContentKey) };
        }
        /// <summary>
        /// Returns the X12 protocol fallback settings. The local named query is an
        /// EDIPartnerInformation instance, not an EDIQueryExecution.
        /// </summary>
        public static GetX12FallbackSettingsInfo GetX12FallbackSettings(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetX12FallbackSettings);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetX12FallbackSettingsInfo() { success = true, x12FallbackSettingsInfo = query.GetX12ProtocolFallBack() };
        }
        /// <summary>
        /// Returns the EDIFACT protocol fallback settings, read the same way as the X12 ones.
        /// </summary>
        public static GetEDIFACTFallbackSettingsInfo GetEDIFACTFallbackSettings(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetEDIFACTFallbackSettings);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetEDIFACTFallbackSettingsInfo() { success = true, edifactFallbackSettingsInfo = query.GetEDIFACTProtocolFallBack() };
        }
        /// <summary>
        /// Lists the parties visible to the caller. The full list is fetched with the super-user
        /// flag. If HasAllPartiesAccess is false, only parties whose name appears in the policy's
        /// parties list are kept. For example, with parties A, B and C and a policy list of {B},
        /// the response holds only B.
        /// </summary>
        public static GetPartyInformationListResponse GetPartyInformationList(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetPartyInformationList);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            PartyInformationList returnList = new PartyInformationList();

            // canBypass chooses which list is returned at the end. When it is true, returnList
            // stays empty and the policy is never read in this method.
            bool canBypass = IdentityHelper.HasAllPartiesAccess(setting);
            PartyInformationList partyInformationList = query.GetPartyInformationList(IdentityHelper.IsSuperUser());
            if (!canBypass)
            {
                uapPartiesList partysList = IdentityHelper.GetUserAccessPolicy(setting).partiesList;
                returnList.AddRange
                    (
                      partyInformationList.Where(partiesList => partysList.Contains(partiesList.name))
                    );
            }
            // Returns the unfiltered list for callers with access to all parties, and the
            // policy-filtered copy for everyone else.
            PartyInformationList partyList = canBypass ? partyInformationList : returnList;

            GetPartyInformationListResponse response = new GetPartyInformationListResponse();
            response.success = true;
            response.partyInformationList = partyList;

            return response;
        }
        /// <summary>
        /// Returns one profile of a partner. The partner and profile names are passed through
        /// without decoding.
        /// </summary>
        public static GetProfileInformationResponse GetProfileInformation(string environmentId, string partnerName, string profileName)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetProfileInformation);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetProfileInformationResponse() { success = true, profileInformation = query.GetProfileInformation(partnerName, profileName) };
        }
        /// <summary>
        /// Returns a single party by name. The authorization check is made with the
        /// GetProfileInformation operation value, so the rights granted for that operation govern
        /// this call.
        /// </summary>
        public static GetPartyInformationResponse GetPartyInformation(string environmentId, string partyName)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetProfileInformation);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetPartyInformationResponse() { success = true, partyInformation = query.GetPartyInformation(partyName) };
        }
        /// <summary>
        /// Lists the agreements of a party and profile. Super users get the fetched list as it is.
        /// Everyone else gets GetUserAgreementList, which fetches the list again and keeps it whole
        /// if the policy allows managing parties and agreements. Otherwise it keeps only agreements
        /// whose host or guest partner is in the policy's parties list.
        /// </summary>
        public static GetAgreementInformationListResponse GetAgreementInformationList(string environmentId, string partyName, string profileName)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAgreementInformationList);

            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            uapApplicationList uapAppList = IdentityHelper.GetUserAccessPolicy(setting).applicationList;

            AgreementInformationList agreementInformationCollection = query.GetAgreementInformationList(partyName, profileName, IdentityHelper.IsSuperUser());
            AgreementInformationList returnList = new AgreementInformationList();

            // IsSuperUser is called again here rather than reusing a stored result, so this branch
            // and the fetch above each ask IdentityHelper separately.
            if (IdentityHelper.IsSuperUser())
            {
                returnList = agreementInformationCollection;
            }
            else
            {
                // In this branch IsSuperUser returned false, so the helper decides visibility from
                // the access policy alone.
                returnList = GetUserAgreementList(environmentId, partyName, profileName, IdentityHelper.IsSuperUser());
            }

            return new GetAgreementInformationListResponse() { success = true, agreementInformationList = returnList };

        }
        /// <summary>
        /// Each of the four identifying strings is URL-decoded before the lookup. A name sent as
        /// Host%20Party therefore reaches EDIPartnerInformation as "Host Party", and a plus sign
        /// becomes a space.
        /// </summary>
        public static GetAgreementInformationResponse GetAgreementInformation(string environmentId, string agreementName, string hostPartner, string guestPartner, string protocolName)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAgreementInformation);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);


            return new GetAgreementInformationResponse() { success = true, agreementInformation = query.GetAgreementInformation(HttpUtility.UrlDecode(agreementName), HttpUtility.UrlDecode(hostPartner), HttpUtility.UrlDecode(guestPartner), HttpUtility.UrlDecode(protocolName)) };
        }
        /// <summary>
        /// Returns the summary counts from EDIPartnerInformation.GetEDIDetailsCount, with no
        /// per-user filtering in this method.
        /// </summary>
        public static GetEDIDetailsCountResponse GetEDIDetailsCount(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetEDIDetailsCount);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetEDIDetailsCountResponse() { success = true, ediDetailsCount = query.GetEDIDetailsCount() };
        }
        /// <summary>
        /// Reads the EDI reporting configuration list for the environment through
        /// EDIPartnerInformation.
        /// </summary>
        public static GetEDIReportingConfigurationResponse GetEDIReportingConfiguration(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetEDIReportingConfiguration);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetEDIReportingConfigurationResponse() { success = true, ediReportingConfigurationList = query.GetEDIReportingConfiguration() };
        }
        /// <summary>
        /// Saves the reporting configuration by handing the whole request to EDIPartnerInformation.
        /// success is true whenever that call returns without throwing.
        /// </summary>
        public static SetEDIReportingConfigurationResponse SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request)
        {
            // The setting is enriched from the id in the request context, unlike the status
            // methods, which pass the settings object itself.
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.SetEDIReportingConfiguration);
            EDIPartnerInformation partnerInformation = new EDIPartnerInformation(setting);

            partnerInformation.SetEDIReportingConfiguration(request);
            return new SetEDIReportingConfigurationResponse() { success = true };
        }
        /// <summary>
        /// Reads the NRR configuration list for the environment through EDIPartnerInformation.
        /// </summary>
        public static GetNRRConfigurationResponse GetNRRConfiguration(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNRRConfiguration);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            return new GetNRRConfigurationResponse() { success = true, nRRConfigurationList = query.GetNRRConfiguration() };

        }
        /// <summary>
        /// Saves only the nRRConfigurationList part of the request. success is true whenever
        /// SetNRRConfiguration returns without throwing.
        /// </summary>
        public static SetNRRConfigurationResponse SetNRRConfiguration(SetNRRConfigurationRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.SetNRRConfiguration);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);

            query.SetNRRConfiguration(request.nRRConfigurationList);

            return new SetNRRConfigurationResponse() { success = true };
        }
        /// <summary>
        /// Returns functional acknowledgement status records that match the filter, with maxMatches
        /// passed straight to the query. The configuration check runs first, as in the other
        /// reporting methods.
        /// </summary>
        public static GetFunctionalAckStatusResponse GetFunctionalAckStatusDetails(GetFunctionalAckStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetFunctionalAckStatusDetails);

            EDIQueryExecution query = new EDIQueryExecution(setting);
            if (query.EDIConfigureCheck())
            {
                return new GetFunctionalAckStatusResponse() { success = true, warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING) };
            }
            // The empty list only initializes the variable. The next line replaces it with the
            // query result.
            EDIFunctionalAckStatusDetailsList batchStatusCollection = new EDIFunctionalAckStatusDetailsList();
            batchStatusCollection = query.GetFunctionalAckStatusDetials(request.compositeFilter, request.maxMatches);
            return new GetFunctionalAckStatusResponse() { success = true, interChangeFunctionalAckStatusList = batchStatusCollection };
        }
        /// <summary>
        /// Returns the partner identifier detail list from EDIPartnerInformation exactly as the
        /// query gives it.
        /// </summary>
        public static GetAllPartnerIdentifiersResponse GetAllPartnerIdentifiers(string environmentId)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAllPartnerIdentifiers);

            EDIPartnerInformation query = new EDIPartnerInformation(setting);
            uapApplicationList uapAppList = IdentityHelper.GetUserAccessPolicy(setting).applicationList;
            PartnerIdentifierDetailsList resultPartnerIndetifierDetailsCollection = query.GetAllParnterIdentifierDetailsList();

            return new GetAllPartnerIdentifiersResponse() { success = true, partnerIdentificationDetailsList = resultPartnerIndetifierDetailsCollection };

        }
        /// <summary>
        /// Host partners are read from EdiDB by the raw environment id. The enriched setting is
        /// built inline and used only for the authorization check.
        /// </summary>
        public static GetHostPartnersResponse GetHostPartners(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), EDIManagementServiceOperation.GetHostPartners);
            EdiDB ediDb = new EdiDB();
            var hostPartners = ediDb.GetHostParntersLists(environmentId);
            return new GetHostPartnersResponse() { success = true, hostPartners = hostPartners };
        }

        /// <summary>
        /// Stores host partners for the environment and records them against the executing user. A
        /// null or empty partner list leaves exists false, so nothing is stored and the response
        /// has success false with the host-party warning.
        /// </summary>
        public static AddHostPartnersResponse AddHostPartners(AddHostPartnersRequest request)
        {
            string environmentId = request.context.environmentSettings.id;
            bool exists = false;
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.AddHostPartners);
            EdiDB ediDb = new EdiDB();
            string executingUser = IdentityHelper.GetExecutingUser();
            EDIPartnerInformation query = new EDIPartnerInformation(setting);
            // Only the first partner's name is looked up with IsPartnerExists. Its answer decides
            // whether the whole list goes to EdiDB.
            if (request.hostPartners != null && request.hostPartners.Any())
            {
                exists = query.IsPartnerExists(request.hostPartners[0].partnerName);
            }
            if (!exists)
            {
                return new AddHostPartnersResponse() { success = false, warnings = ErrorsWarningsHelper.CreateBaseWarnings(HOSTPARTY_NOT_CONFIGRUED_WARNING) };

            }
            // The response carries EdiDB's own boolean. A false here means the store reported
            // failure, not that the party check failed, because that case returned earlier.
            bool result = ediDb.AddHostPartners(request.hostPartners, environmentId, executingUser);

            return new AddHostPartnersResponse() { success = result };
        }

        /// <summary>
        /// Removes the listed host partners for the environment through EdiDB and returns EdiDB's
        /// boolean as success.
        /// </summary>
        public static DeleteHostPartnersResponse DeleteHostPartners(DeleteHostPartnersRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id), EDIManagementServiceOperation.DeleteHostPartners);
            EdiDB ediDb = new EdiDB();
            string executingUser = IdentityHelper.GetExecutingUser();
            bool result = ediDb.DeleteHostPartners(request.hostPartners, request.context.environmentSettings.id);
            return new DeleteHostPartnersResponse() { success = result };
        }

        /// <summary>
        /// Returns interchange counts per partner for the request's date-time range. After
        /// authorization, the work is done in GetNumberOfInterchangesByPartnerNameList.
        /// </summary>
        public static GetNumberOfInterchangesByPartnerNameResponse GetNumberOfInterchangesByPartnerName(GetNumberOfInterchangesByPartnerNameRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id), EDIManagementServiceOperation.GetNumberOfInterchangesByPartnerName);
            NumberOfInterchangesByPartnerNameList numberOfInterchangesByPartner = GetNumberOfInterchangesByPartnerNameList(request);
            return new GetNumberOfInterchangesByPartnerNameResponse() { success = true, numberOfInterchangesByPartnerName = numberOfInterchangesByPartner };
        }
        /// <summary>
        /// Returns BAM interchange counts per agreement for the date-time range, exactly as
        /// BAMPrimaryImportDb gives them. The partner-name variant builds on the same call.
        /// </summary>
        public static GetNumberOfInterchangesByAgreementResponse GetNumberOfInterchangesByAgreement(GetNumberOfInterchangesByAgreementRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByAgreement);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByAgreementList numberOfInterchangesByAgreement = bamDb.GetNumberOfInterchangesByAgreementName(request.dateTimeRange);
            return new GetNumberOfInterchangesByAgreementResponse() { success = true, numberOfInterchangesByAgreement = numberOfInterchangesByAgreement };
        }
        /// <summary>
        /// Returns interchange counts grouped by EDI encoding for the date-time range, taken
        /// directly from BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfInterchangesByEdiEncodingResponse GetNumberOfInterchangesByEdiEncoding(GetNumberOfInterchangesByEdiEncodingRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByEdiEncoding);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByEdiEncodingList numberOfInterchangesByEdiEncoding = bamDb.GetNumberOfInterchangesByEdiEncoding(request.dateTimeRange);
            return new GetNumberOfInterchangesByEdiEncodingResponse() { success = true, numberOfInterchangesByEdiEncoding = numberOfInterchangesByEdiEncoding };
        }
        /// <summary>
        /// Returns interchange counts per partner id for the date-time range, taken directly from
        /// BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfInterchangesByPartnerIdResponse GetNumberOfInterchangesByPartnerId(GetNumberOfInterchangesByPartnerIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByPartnerId);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByPartnerIdList numberOfInterchangesByPartnerId = bamDb.GetNumberofInterchangesByPartnerId(request.dateTimeRange);
            return new GetNumberOfInterchangesByPartnerIdResponse() { success = true, numberOfInterchangesByPartnerId = numberOfInterchangesByPartnerId };
        }
        /// <summary>
        /// Returns transaction counts per partner id for the date-time range, taken directly from
        /// BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfTransactionsByPartnerIdResponse GetNumberOfTransactionsByPartnerId(GetNumberOfTransactionsByPartnerIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByPartnerId);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByPartnerIdList numberOfTransactionsByPartnerId = bamDb.GetNumberOfTransactionsByPartnerId(request.dateTimeRange);
            return new GetNumberOfTransactionsByPartnerIdResponse() { success = true, numberOfTransactionsByPartnerId = numberOfTransactionsByPartnerId };
        }
        /// <summary>
        /// Returns transaction counts per transaction type id for the date-time range, taken
        /// directly from BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfTransactionsByTransactionTypeIdResponse GetNumberOfTransactionsByTransactionTypeId(GetNumberOfTransactionsByTransactionTypeIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByTransactionTypeId);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByTransactionTypeIdList numberOfTransactionsByTransactionTypeId = bamDb.GetNumberOfTransactionsByTransactionTypeId(request.dateTimeRange);
            return new GetNumberOfTransactionsByTransactionTypeIdResponse() { success = true, numberOfTransactionsByTransactionTypeId = numberOfTransactionsByTransactionTypeId };
        }
        /// <summary>
        /// Returns transaction counts per acknowledgement status for the date-time range, taken
        /// directly from BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfTransactionsByAckStatusResponse GetNumberOfTransactionsByAckStatus(GetNumberOfTransactionsByAckStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByAckStatus);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByAckStatusList numberOfTransactionsByAckStatus = bamDb.GetNumberOfTransactionsByAckStatus(request.dateTimeRange);
            return new GetNumberOfTransactionsByAckStatusResponse() { success = true, numberOfTransactionsByAckStatus = numberOfTransactionsByAckStatus };
        }

        /// <summary>
        /// Returns AS2 message counts per partner for the date-time range, taken directly from
        /// BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfAS2MessagesByPartnerResponse GetNumberOfAs2MessagesByPartner(GetNumberOfAS2MessagesByPartnerRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfAs2MessagesByPartner);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfAS2MessagesByPartnerList numberOfAS2MessagesByPartner = bamDb.GetNumberOfAS2MessagesByPartnerList(request.dateTimeRange);

            return new GetNumberOfAS2MessagesByPartnerResponse() { success = true, numberOfAS2MessagesByPartner = numberOfAS2MessagesByPartner };
        }
        /// <summary>
        /// Returns AS2 message counts broken down by partner and MDN status for the date-time
        /// range, taken directly from BAMPrimaryImportDb.
        /// </summary>
        public static GetAS2messagesByPartnerAndMDNStatusResponse GetAs2messagesByPartnerAndMDNStatus(GetAS2messagesByPartnerAndMDNStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAs2messagesByPartnerAndMDNStatus);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            AS2messagesByPartnerAndMDNStatusList AS2MessagesByPartnerAndMDNStatus = bamDb.GetAs2MessagesByPartnerAndMSNStatusList(request.dateTimeRange);

            return new GetAS2messagesByPartnerAndMDNStatusResponse() { success = true, as2MessagesByPartnerAndMDNStatus = AS2MessagesByPartnerAndMDNStatus };
        }
        /// <summary>
        /// Returns message counts per MDN status for the date-time range, taken directly from
        /// BAMPrimaryImportDb.
        /// </summary>
        public static GetNumberOfMessagesByMDNStatusResponse GetNumberOfMessagesByMDNStatus(GetNumberOfMessagesByMDNStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfMessagesByMDNStatus);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfMessagesByMDNStatusList numberofMessagesByMDNStatus = bamDb.GetNumberOfMessagesByMDNStatusList(request.dateTimeRange);

            return new GetNumberOfMessagesByMDNStatusResponse() { success = true, numberOfMessagesByMDNStatus = numberofMessagesByMDNStatus };
        }

        /// <summary>
        /// Turns per-agreement interchange counts into per-partner counts. Each agreement count is
        /// matched to an agreement detail by name, and counts with no matching detail are dropped.
        /// The partner is taken to be the non-host side of the agreement. Counts that map to the
        /// same partner name are then summed.
        /// </summary>
        private static NumberOfInterchangesByPartnerNameList GetNumberOfInterchangesByPartnerNameList(GetNumberOfInterchangesByPartnerNameRequest request)
        {
            // The setting is enriched again here because the helper receives only the request, not
            // the setting the caller already built.
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            BAMPrimaryImportDb bamDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByAgreementList numberOfInterchangesByAgreement = bamDb.GetNumberOfInterchangesByAgreementName(request.dateTimeRange);

            EDIPartnerInformation query = new EDIPartnerInformation(setting);
            AgreementDetailList agreementDetailList = query.GetAgreementDetailList();
            EdiDB ediDb = new EdiDB();
            var hostPartners = ediDb.GetHostParntersLists(request.context.environmentSettings.id);
            NumberOfInterchangesByPartnerNameList numberOfInterchangesByPartnerName = new NumberOfInterchangesByPartnerNameList();
            foreach (var numberOfInterchnagesByAgreement in numberOfInterchangesByAgreement)
            {
                NumberOfInterchangeByPartnerName number = new NumberOfInterchangeByPartnerName();
                number.receivedInterchanges = numberOfInterchnagesByAgreement.receivedInterchanges;
                number.sentInterchanges = numberOfInterchnagesByAgreement.sentInterchanges;
                // If several details share an agreement name, FirstOrDefault uses the first one
                // and ignores the rest.
                var agreementDetail = agreementDetailList.Where(e => e.agreementName == numberOfInterchnagesByAgreement.agreementName).FirstOrDefault();
                if (agreementDetail != null)
                {
                    string partnerName = string.Empty;
                    // For example, an agreement with receiverParty Host and senderParty Acme,
                    // where Host is in the host partner list, yields Acme. If the receiver is not
                    // a host partner, the receiver's name is used. Names are compared with
                    // ordinal, case-sensitive string equality.
                    partnerName = hostPartners.Where(e => e.partnerName == agreementDetail.receiverParty).Count() > 0 ? agreementDetail.senderParty : agreementDetail.receiverParty;
                    number.partnerName = partnerName;
                    numberOfInterchangesByPartnerName.Add(number);
                }
            }
            // Two agreements that both map to Acme, with received and sent counts of 3 and 5 and
            // of 2 and 1, become one Acme entry with 5 received and 6 sent. Groups come out in the
            // order each partner first appears.
            List<NumberOfInterchangeByPartnerName> PartnerNameList = numberOfInterchangesByPartnerName.GroupBy(e => new { e.partnerName }).Select(g => new NumberOfInterchangeByPartnerName
            {
                partnerName = g.Key.partnerName,
                receivedInterchanges = g.Sum(y => y.receivedInterchanges),
                sentInterchanges = g.Sum(y => y.sentInterchanges)
            }).ToList();

            // The grouped results are copied into the list type that the response requires.
            NumberOfInterchangesByPartnerNameList returnList = new NumberOfInterchangesByPartnerNameList();
            returnList.AddRange(PartnerNameList);
            return returnList;
        }
        /// <summary>
        /// Returns the agreements of a party and profile that the user may see. If the policy
        /// allows managing parties and agreements, or isSuperUser is true, the fetched list is
        /// returned as is. Otherwise an agreement is kept when its host or guest partner is in the
        /// policy's parties list, and only the first agreement of each name is added.
        /// </summary>
        private static AgreementInformationList GetUserAgreementList(string environmentId, string partyName, string profileName, bool isSuperUser)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);
            AgreementInformationList agreementInformationCollection = query.GetAgreementInformationList(partyName, profileName, isSuperUser);
            AgreementInformationList returnList = new AgreementInformationList();

            if (IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements || isSuperUser)
            {
                returnList = agreementInformationCollection;
            }
            else
            {
                uapPartiesList partysList = IdentityHelper.GetUserAccessPolicy(setting).partiesList;

                foreach (AgreementInformation agreementInformation in agreementInformationCollection)
                {
                    if (partysList.Contains(agreementInformation.hostPartner) || partysList.Contains(agreementInformation.guestPartner))
                    {
                        // The duplicate test is a linear scan over the agreements already kept.
                        // For example, two visible agreements both named X leave only the first X
                        // in the result.
                        if (returnList.FirstOrDefault(objAgreementInformation => objAgreementInformation.name.Equals(agreementInformation.name)) == null)
                        {
                            returnList.Add(agreementInformation);
                        }
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// Returns the agreements of one protocol type visible to the user, using the same
        /// visibility and name-deduplication rules as the party and profile overload. This overload
        /// checks IsSuperUser itself, and the record helpers below call it with the EDI protocol
        /// type.
        /// </summary>
        private static AgreementInformationList GetUserAgreementList(string environmentId, string protocolType)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            EDIPartnerInformation query = new EDIPartnerInformation(setting);
            AgreementInformationList agreementInformationCollection = query.GetAgreementInformationList(protocolType);
            AgreementInformationList returnList = new AgreementInformationList();

            if (IdentityHelper.GetUserAccessPolicy(setting).canManageEDIPartiesAgreements || IdentityHelper.IsSuperUser())
            {
                returnList = agreementInformationCollection;
            }
            else
            {
                uapPartiesList partysList = IdentityHelper.GetUserAccessPolicy(setting).partiesList;

                foreach (AgreementInformation agreementInformation in agreementInformationCollection)
                {
                    if (partysList.Contains(agreementInformation.hostPartner) || partysList.Contains(agreementInformation.guestPartner))
                    {
                        if (returnList.FirstOrDefault(objAgreementInformation => objAgreementInformation.name.Equals(agreementInformation.name)) == null)
                        {
                            returnList.Add(agreementInformation);
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Builds the interchange status list for a restricted user. All matching rows are fetched
        /// with null instead of maxMatches, so the cap is applied here after filtering. Because
        /// agreement names are unique in the visible list, each row is added at most once. Rows
        /// come out grouped in agreement order rather than query order.
        /// </summary>
        private static EDIInterchangeStatusList GetUserInterchangeStatusRecords(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;
            EDIInterchangeStatusList returnList = new EDIInterchangeStatusList();
            EDIInterchangeStatusList queryResult = query.GetInterchangeStatusRecords(compositeFilter, null);

            foreach (AgreementInformation agreementInformation in GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString()))
            {
                // For example, with maxMatches 3, where agreement A has 2 rows and agreement B has
                // 4, the result is both rows of A and the first row of B.
                foreach (EDIInterchangeStatusType objInterchange in queryResult.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name))
                {
                    returnList.Add(objInterchange);

                    // The count is checked after each add. A maxMatches of zero or less therefore
                    // still returns one row if any row matches.
                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }

                // The inner break leaves only the row loop. This flag stops the agreement loop as
                // well, so no more agreements are scanned once the cap is reached.
                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
        /// <summary>
        /// Builds the batch status list for a restricted user, fetching uncapped and applying
        /// maxMatches here. Rows with an empty agreement name are kept as well. A user with no
        /// visible agreements gets no rows at all, because the outer loop never runs.
        /// </summary>
        private static EDIBatchStatusList GetUserBatchStatusRecords(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;
            EDIBatchStatusList returnList = new EDIBatchStatusList();
            EDIBatchStatusList queryResult = query.GetBatchStatusRecords(compositeFilter, null);

            foreach (AgreementInformation agreementInformation in GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString()))
            {
                // A row whose AgreementName is the empty string passes this test for every visible
                // agreement. Without the duplicate check below, it would be added once per
                // agreement.
                foreach (EDIBatchStatusType batchStatusType in queryResult.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name || objInterchange.AgreementName == ""))
                {
                    // A batch counts as already present when BatchName, ActivationTime,
                    // DestinationPartyName and EdiEncodingType all match. ToList takes a snapshot
                    // of the current list before Any scans it.
                    if (returnList.ToList().Any(bStatusType => bStatusType.BatchName == batchStatusType.BatchName
                    && bStatusType.ActivationTime == batchStatusType.ActivationTime
                    && bStatusType.DestinationPartyName == batchStatusType.DestinationPartyName
                     && bStatusType.EdiEncodingType == batchStatusType.EdiEncodingType))
                    {
                        // A duplicate is skipped without counting toward maxMatches, so only
                        // distinct batches use up the cap.
                        continue;
                    }
                    returnList.Add(batchStatusType);

                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }

                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
        /// <summary>
        /// Builds the AS2 status list for a restricted user by party name rather than by agreement.
        /// A row is kept when its trimmed sender or receiver name is in the policy's parties list,
        /// so a stored name with padding, such as " Acme ", still matches Acme. Rows keep query
        /// order and stop at maxMatches.
        /// </summary>
        private static EDIAS2StatusList GetUserAS2Status(BizTalkEnvironmentSetting setting, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;
            EDIAS2StatusList returnList = new EDIAS2StatusList();
            EDIAS2StatusList queryResult = query.GetAS2StatusRecords(compositeFilter, null);
            uapPartiesList partysList = IdentityHelper.GetUserAccessPolicy(setting).partiesList;
            foreach (var objInterchange in queryResult)
            {
                if (partysList.Contains(objInterchange.SenderPartyName.Trim()) || partysList.Contains(objInterchange.ReceiverPartyName.Trim()))
                {
                    returnList.Add(objInterchange);

                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }
                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
        /// <summary>
        /// Builds the transaction set detail list for a restricted user. It fetches uncapped, keeps
        /// the rows of each visible EDI agreement in agreement order, and stops once the list
        /// reaches maxMatches, with at least one row kept when any row matches.
        /// </summary>
        private static EDITransactionSetDetailList GetUserTransactionSetDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;

            EDITransactionSetDetailList returnList = new EDITransactionSetDetailList();
            EDITransactionSetDetailList queryResult = query.GetTransactionSetStatusRecords(compositeFilter, null);

            foreach (AgreementInformation agreementInformation in GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString()))
            {
                foreach (EDITransactionSetDetail objTransaction in queryResult.Where(objTransaction => objTransaction.AgreementName == agreementInformation.name))
                {
                    returnList.Add(objTransaction);

                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }

                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
        /// <summary>
        /// Builds the interchange aggregate detail list for a restricted user with the same
        /// agreement walk and the same cap handling as GetUserInterchangeStatusRecords.
        /// </summary>
        private static EDIInterchangeAggregateDetailList GetUserInterchangeAggregateDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;

            EDIInterchangeAggregateDetailList returnList = new EDIInterchangeAggregateDetailList();
            EDIInterchangeAggregateDetailList queryResult = query.GetInterchangeAggregateDetails(compositeFilter, null);

            foreach (AgreementInformation agreementInformation in GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString()))
            {
                foreach (EDIInterchangeAggregateDetail objInterchange in queryResult.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name))
                {
                    returnList.Add(objInterchange);

                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }

                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
        /// <summary>
        /// Builds the transaction set aggregate detail list for a restricted user with the same
        /// agreement walk and the same cap handling as GetUserInterchangeStatusRecords.
        /// </summary>
        private static EDITransactionSetAggregateDetailList GetUserTransactionSetAggregateDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool filterExceedMaxMatches = false;

            EDITransactionSetAggregateDetailList returnList = new EDITransactionSetAggregateDetailList();
            EDITransactionSetAggregateDetailList queryResult = query.GetTransactionSetAggregateDetails(compositeFilter, null);

            foreach (AgreementInformation agreementInformation in GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString()))
            {
                foreach (EDITransactionSetAggregateDetail objTransaction in queryResult.Where(objTransaction => objTransaction.AgreementName == agreementInformation.name))
                {
                    returnList.Add(objTransaction);

                    if (returnList.Count() >= maxMatches)
                    {
                        filterExceedMaxMatches = true;
                        break;
                    }
                }

                if (filterExceedMaxMatches)
                    break;
            }
            return returnList;
        }
    }
}

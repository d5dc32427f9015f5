/*
 * Serves EDI management requests for one environment. Each public method resolves the environment
 * setting, from an id or from the request's settings object, and checks the caller's authorization
 * for that operation. It then delegates to EDIPartnerInformation, EDIQueryBuilder,
 * EDIQueryExecution, EdiDB or BAMPrimaryImportDb and wraps the result in a response. The status
 * queries first run EDIConfigureCheck and, when it returns true, reply with a warning and no data.
 * After that, super users and users who can manage parties and agreements get the query limited by
 * maxMatches, while everyone else goes through private helpers. These helpers read every matching
 * row and keep only those tied to the user's visible EDI agreements or, for AS2, parties. Host
 * partners live in the product's own database, and the per-partner dashboard counter uses them to
 * fold per-agreement totals onto the counterpart party.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers;
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// Instances of this service are subject to the product's license provider.
    /// </summary>
    [LicenseProvider(typeof(Zalvofen.RenreTro.BusinessService.License.RenreTroLicenseProvider))]
    public class EDIManagementBusinessService
    {

        #region constants      

        /// <summary>
        /// Returned as a warning by every status query when the EDI configuration check returns
        /// true.
        /// </summary>
        private const string BAM_NOT_CONFIGRUED_WARNING = "To execute EDI Status Reports status you have to configure EDI";
        /// <summary>
        /// Returned when the first host partner in an add request is not a configured party.
        /// </summary>
        private const string HOSTPARTY_NOT_CONFIGRUED_WARNING = "To add Host Partners you have to configure them in Parties at Biztalk Admin Console";

        #endregion

        #region Public methods

        /// <summary>
        /// Asks EDIPartnerInformation whether EDI is configured for the environment. This goes
        /// through the partner layer and not through EDIConfigureCheck, which the status queries
        /// below use to decide whether to return the configuration warning.
        /// </summary>
        public static GetEdiConfiguredCheckResponse IsEDIConfiguredByEnvironment(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.IsEDIConfigured);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetEdiConfiguredCheckResponse getEdiQueryDefinitionListResponse = new GetEdiConfiguredCheckResponse
            {
                success = true,
                isEDIConfigured = ediPartnerInformation.IsEDIConfiguredByEnvironment()
            };
            return getEdiQueryDefinitionListResponse;
        }

        /// <summary>
        /// Returns the query definitions that EDIQueryBuilder holds for the environment. Nothing
        /// here depends on the caller's parties or agreements, so every authorized caller gets the
        /// same list.
        /// </summary>
        public static GetEdiQueryDefinitionListResponse sys_edi_GetEdiQueryDefinitionList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetEdiQueryDefinition);
            EDIQueryBuilder ediQueryBuilder = new EDIQueryBuilder(bizTalkEnvironmentSetting);
            GetEdiQueryDefinitionListResponse getEdiQueryDefinitionListResponse = new GetEdiQueryDefinitionListResponse
            {
                success = true,
                ediQueryDefinitionList = ediQueryBuilder.GetEDIQueryDefinitionCollection()
            };
            return getEdiQueryDefinitionListResponse;
        }

        public static GetPropertyListForQueryResponse sys_edi_GetPropertyListForQuery(string environmentId, EDIQueryType queryType)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetEdiPropertiesByQuery);
            EDIQueryBuilder ediQueryBuilder = new EDIQueryBuilder(bizTalkEnvironmentSetting);
            // The builder's list is read for the one query type requested. Only its order is
            // changed below, and nothing is removed.
            PropertyInfoList propertyInfoListWithoutFilter = ediQueryBuilder.GetPropertyListForQuery(queryType);
            // Properties are sorted by alias so that the caller sees a stable, alphabetical list.
            // The result is copied into a new PropertyInfoList because the response expects that
            // type.
            List<PropertyInfo> propertyInfoList = propertyInfoListWithoutFilter.OrderBy(o => o.alias).ToList();
            // OrderBy is a stable sort, so properties that share an alias keep the order the
            // builder returned them in.
            PropertyInfoList propertyInfoListSorted = new PropertyInfoList();
            propertyInfoListSorted.AddRange(propertyInfoList);
            GetPropertyListForQueryResponse getPropertyListForQueryResponse = new GetPropertyListForQueryResponse
            {
                success = true,
                propertyInfoList = propertyInfoListSorted
            };
            return getPropertyListForQueryResponse;
        }

        /// <summary>
        /// Returns the values EDIQueryBuilder knows for one property of a query type. Like the
        /// property list, the result is not narrowed by the caller's parties or agreements.
        /// </summary>
        public static GetValueListForPropertyResponse sys_edi_GetValueListForProperty(string environmentId, EDIQueryType queryType, string propertyName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetValueListForProperty);
            EDIQueryBuilder ediQueryBuilder = new EDIQueryBuilder(bizTalkEnvironmentSetting);
            // The property name is echoed back in the response so the caller can match the values
            // to the property it asked for.
            ValueList valueList = ediQueryBuilder.GetValueListForProperty(queryType, propertyName);
            GetValueListForPropertyResponse getValueListForPropertyResponse = new GetValueListForPropertyResponse
            {
                success = true,
                propertyName = propertyName,
                valueList = valueList
            };
            return getValueListForPropertyResponse;
        }

        /// <summary>
        /// Reads interchange status records. The steps here are shared by the status calls that
        /// follow: authorization, then the configuration check, then either the query limited by
        /// maxMatches or the user-filtered helper.
        /// </summary>
        public static GetInterchangeStatusResponse GetInterchangeStatus(GetInterchangeStatusRequest request)
        {
            // The setting is resolved from the whole settings object in the request. The user
            // filter below receives only its id and resolves the setting again from that.
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetInterchangeStatus);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            // When EDIConfigureCheck returns true, the call returns success with the configuration
            // warning and no records, and the user filter is never reached.
            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetInterchangeStatusResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            // Both branches below replace this empty list, so it only gives the variable a
            // starting value.
            EDIInterchangeStatusList ediInterchangeStatusList = new EDIInterchangeStatusList();
            // Super users and users who can manage parties and agreements get the unfiltered
            // query, limited by maxMatches there. All other users go through the agreement-based
            // filter.
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                // In this branch maxMatches goes to the query, so the limit is applied where the
                // records are read.
                ediInterchangeStatusList = ediQueryBuilder.GetInterchangeStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // The helper calls the query without maxMatches and applies the limit itself while
                // it keeps only records tied to the user's visible EDI agreements.
                ediInterchangeStatusList = GetUserInterchangeStatusRecords(request.context.environmentSettings.id, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetInterchangeStatusResponse getInterchangeStatusResponse = new GetInterchangeStatusResponse
            {
                success = true,
                interchangeStatusList = ediInterchangeStatusList
            };
            return getInterchangeStatusResponse;
        }

        /// <summary>
        /// Reads batch status records with the same configuration check and the same access split
        /// as the interchange call.
        /// </summary>
        public static GetBatchStatusResponse GetBatchStatus(GetBatchStatusRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetBatchStatus);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            // When the check returns true, the caller gets success true with the shared warning
            // and no batch list set.
            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetBatchStatusResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            EDIBatchStatusList ediBatchStatusList = new EDIBatchStatusList();
            // The access policy is read only when the caller is not a super user, because || stops
            // at the first true operand.
            if (IdentityHelper.IsSuperUser()||IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                ediBatchStatusList = ediQueryBuilder.GetBatchStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // Unlike the interchange filter, the batch helper also keeps batches that have an
                // empty agreement name, and it adds each such batch once.
                ediBatchStatusList = GetUserBatchStatusRecords(request.context.environmentSettings.id, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetBatchStatusResponse getBatchStatusResponse = new GetBatchStatusResponse
            {
                success = true,
                batchStatusList = ediBatchStatusList
            };
            return getBatchStatusResponse;
        }

        /// <summary>
        /// Reads AS2 status records. For callers without full access, records are narrowed by party
        /// name, not by agreement.
        /// </summary>
        public static GetAS2StatusResponse GetAS2Status(GetAS2StatusRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetAS2Status);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetAS2StatusResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            EDIAS2StatusList ediAS2StatusList = new EDIAS2StatusList();
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                ediAS2StatusList = ediQueryBuilder.GetAS2StatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // This helper receives the settings object from the request, not its id, and looks
                // up the user's party list with it.
                ediAS2StatusList = GetUserAS2Status(request.context.environmentSettings, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetAS2StatusResponse getAS2StatusResponse = new GetAS2StatusResponse
            {
                success = true,
                as2StatusList = ediAS2StatusList
            };
            return getAS2StatusResponse;
        }

        /// <summary>
        /// Reads transaction set detail records, split by access in the same way as the interchange
        /// call.
        /// </summary>
        public static GetTransactionSetDetailResponse GetTransactionSetDetail(GetTransactionSetDetailRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetTransactionSetDetail);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetTransactionSetDetailResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            EDITransactionSetDetailList ediTransactionSetDetailList = new EDITransactionSetDetailList();

            if (IdentityHelper.IsSuperUser()||IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                // The privileged branch calls GetTransactionSetStatusRecords with the limit. The
                // user helper calls the same query without it.
                ediTransactionSetDetailList = ediQueryBuilder.GetTransactionSetStatusRecords(request.compositeFilter, request.maxMatches);
            }
            else
            {
                ediTransactionSetDetailList = GetUserTransactionSetDetailList(request.context.environmentSettings.id, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetTransactionSetDetailResponse getTransactionSetDetailResponse = new GetTransactionSetDetailResponse
            {
                success = true,
                transactionSetDetailList = ediTransactionSetDetailList
            };
            return getTransactionSetDetailResponse;
        }

        /// <summary>
        /// Reads interchange aggregate rows after the configuration check, split by access like the
        /// other status calls.
        /// </summary>
        public static GetInterchangeAggregateDetailsResponse GetInterchangeAggregateDetails(GetInterchangeAggregateDetailsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetInterchangeAggregateDetails);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetInterchangeAggregateDetailsResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            EDIInterchangeAggregateDetailList ediInterchangeAggregateDetailList = new EDIInterchangeAggregateDetailList();
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                ediInterchangeAggregateDetailList = ediQueryBuilder.GetInterchangeAggregateDetails(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // Aggregate rows survive only when their AgreementName matches one of the user's
                // visible EDI agreements.
                ediInterchangeAggregateDetailList = GetUserInterchangeAggregateDetailList(request.context.environmentSettings.id, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetInterchangeAggregateDetailsResponse EDIInterchangeAggregateDetailsResponse = new GetInterchangeAggregateDetailsResponse
            {
                success = true,
                interchangeAggregateDetailList = ediInterchangeAggregateDetailList
            };
            return EDIInterchangeAggregateDetailsResponse;
        }

        /// <summary>
        /// Reads transaction set aggregate rows, with the same configuration check and access
        /// split.
        /// </summary>
        public static GetTransactionSetAggregateDetailsResponse GetTransactionSetAggregateDetails(GetTransactionSetAggregateDetailsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetTransactionSetAggregateDetails);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetTransactionSetAggregateDetailsResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };

            EDITransactionSetAggregateDetailList ediTransactionSetAggregateDetailList = new EDITransactionSetAggregateDetailList();
            if (IdentityHelper.IsSuperUser() || IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements)
            {
                ediTransactionSetAggregateDetailList = ediQueryBuilder.GetTransactionSetAggregateDetails(request.compositeFilter, request.maxMatches);
            }
            else
            {
                // The helper keeps only rows whose agreement name is among the user's EDI
                // agreements, up to maxMatches.
                ediTransactionSetAggregateDetailList = GetUserTransactionSetAggregateDetailList(request.context.environmentSettings.id, ediQueryBuilder, request.compositeFilter, request.maxMatches);
            }
            GetTransactionSetAggregateDetailsResponse getTransactionSetAggregateDetailsResponse = new GetTransactionSetAggregateDetailsResponse
            {
                success = true,
                transactionSetAggregateDetailList = ediTransactionSetAggregateDetailList
            };
            return getTransactionSetAggregateDetailsResponse;
        }
        /// <summary>
        /// Reads acknowledgement detail for one interchange, identified by receiverID, receiverQ,
        /// senderID, senderQ, interchangeControlNo, interchangeDateTime and direction. All seven
        /// values go to the query unchanged.
        /// </summary>
        public static GetInterchangeAckResponse GetInterchangeAckDetails(string environmentId, string receiverID, string receiverQ, string senderID, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetInterchangeAckDetail);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetInterchangeAckResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            // Unlike the status lists, this detail is not narrowed by the caller's agreements or
            // parties.
            GetInterchangeAckResponse getInterchangeAckResponse = new GetInterchangeAckResponse
            {
                success = true,
                interchangeAckStatusDetail = ediQueryBuilder.GetInterchangeAckDetails(receiverID, receiverQ, senderID, senderQ, interchangeControlNo, interchangeDateTime, direction)
            };
            return getInterchangeAckResponse;
        }

        /// <summary>
        /// Reads functional acknowledgement details for one interchange status activity id and one
        /// direction, after the configuration check.
        /// </summary>
        public static GetInterchangeFunctionalAckResponse GetInterchangeFunctionalAckDetails(string environmentId, string interchangeStatusActivityID, string direction)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetInterchangeFunctionalAckDetail);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetInterchangeFunctionalAckResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };
            // The list is returned exactly as the query produced it, without the per-user
            // agreement filter.
            GetInterchangeFunctionalAckResponse getInterchangeFunctionalAckResponse = new GetInterchangeFunctionalAckResponse
            {
                success = true,
                interchangeFunctionalAckList = ediQueryBuilder.GetInterchangeFunctionalAckDetails(interchangeStatusActivityID, direction)
            };
            return getInterchangeFunctionalAckResponse;
        }

        /// <summary>
        /// Unlike the status queries, this call does not run the EDI configuration check before
        /// reading content.
        /// </summary>
        public static GetTransactionSetMessageContextResponse GetTransactionSetContentDetails(string environmentId, string messageContentKey)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetPayloadDetails);
            // The content is found by messageContentKey alone, with no party or agreement check.
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);
            GetTransactionSetMessageContextResponse getTransactionSetMessageContextResponse = new GetTransactionSetMessageContextResponse
            {
                success = true,
                transactionSetContentDetails = ediQueryBuilder.GetTransactionSetContentDetails(messageContentKey)
            };
            return getTransactionSetMessageContextResponse;
        }

        /// <summary>
        /// Returns the X12 fallback settings from the partner layer. No configuration check and no
        /// user filter apply.
        /// </summary>
        public static GetX12FallbackSettingsInfo GetX12FallbackSettings(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetX12FallbackSettings);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetX12FallbackSettingsInfo getPartyInformationListResponse = new GetX12FallbackSettingsInfo
            {
                success = true,
                x12FallbackSettingsInfo = ediPartnerInformation.GetX12ProtocolFallBack()
            };
            return getPartyInformationListResponse;
        }

        /// <summary>
        /// Returns the EDIFACT fallback settings. It is built the same way as the X12 call but
        /// reads the EDIFACT protocol instead.
        /// </summary>
        public static GetEDIFACTFallbackSettingsInfo GetEDIFACTFallbackSettings(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetEDIFACTFallbackSettings);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetEDIFACTFallbackSettingsInfo getPartyInformationListResponse = new GetEDIFACTFallbackSettingsInfo
            {
                success = true,
                edifactFallbackSettingsInfo = ediPartnerInformation.GetEDIFACTProtocolFallBack()
            };
            return getPartyInformationListResponse;
        }


        /// <summary>
        /// Returns the list of parties. The only caller-specific input the list call receives is
        /// the super-user flag.
        /// </summary>
        public static GetPartyInformationListResponse GetPartyInformationList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetPartyInformtionList);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            uapApplicationList userApplications = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).applicationList;
            // The super-user flag is passed through so the partner layer can decide how much to
            // return.
            PartyInformationList partyInformationList = ediPartnerInformation.GetPartyInformationList(IdentityHelper.IsSuperUser());
            GetPartyInformationListResponse getPartyInformationListResponse = new GetPartyInformationListResponse
            {
                success = true,
                partyInformationList = partyInformationList
            };
            return getPartyInformationListResponse;
        }

        /// <summary>
        /// Returns one profile of a partner. It is authorized under the GetPartyInformation
        /// operation, the same one that GetPartyInformation checks, so one permission covers both
        /// calls.
        /// </summary>
        public static GetProfileInformationResponse GetProfileInformation(string environmentId, string partnerName, string profileName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetPartyInformation);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetProfileInformationResponse getPartyInformationListResponse = new GetProfileInformationResponse
            {
                success = true,
                profileInformation = ediPartnerInformation.GetProfileInformation(partnerName, profileName)
            };
            return getPartyInformationListResponse;
        }

        /// <summary>
        /// Returns information for one party by name. The result is not narrowed by the caller's
        /// party list.
        /// </summary>
        public static GetPartyInformationResponse GetPartyInformation(string environmentId, string partyName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetPartyInformation);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetPartyInformationResponse getPartyInformationResponse = new GetPartyInformationResponse
            {
                success = true,
                partyInformation = ediPartnerInformation.GetPartyInformation(partyName)
            };
            return getPartyInformationResponse;
        }

        /// <summary>
        /// Returns the agreements for a party and profile. Super users get the partner layer's
        /// list, and other users get a list narrowed by their access policy.
        /// </summary>
        public static GetAgreementInformationListResponse GetAgreementInformationList(string environmentId, string partyName, string profileName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetAgreementInformationList);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            uapApplicationList userApplications = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).applicationList;
            // This full list is used as is only for super users. Other users get the list that the
            // helper rebuilds with their policy applied.
            AgreementInformationList agreementInformationList = ediPartnerInformation.GetAgreementInformationList(partyName, profileName, IdentityHelper.IsSuperUser());
            // Both branches below replace this empty list.
            AgreementInformationList userAgreements = new AgreementInformationList();
            if (IdentityHelper.IsSuperUser())
            {
                userAgreements = agreementInformationList;
            }
            else
            {
                // This branch runs only for non-super users, so false is passed here. The helper
                // still returns every agreement when the user can manage parties and agreements.
                userAgreements = GetUserAgreementList(environmentId, partyName, profileName, IdentityHelper.IsSuperUser());
            }
            GetAgreementInformationListResponse getAgreementInformationListResponse = new GetAgreementInformationListResponse
            {
                success = true,
                agreementInformationList = userAgreements
            };
            return getAgreementInformationListResponse;
        }

        /// <summary>
        /// Returns one agreement identified by agreementName, hostPartner, guestPartner and
        /// protocolName. The caller's party list is not consulted.
        /// </summary>
        public static GetAgreementInformationResponse GetAgreementInformation(string environmentId, string agreementName, string hostPartner, string guestPartner, string protocolName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetAgreementInformation);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetAgreementInformationResponse getAgreementInformationResponse = new GetAgreementInformationResponse
            {
                success = true,
                agreementInformation = ediPartnerInformation.GetAgreementInformation(agreementName, hostPartner, guestPartner, protocolName)
            };
            return getAgreementInformationResponse;
        }

        /// <summary>
        /// Returns the EDI detail counts from the partner layer. The result does not depend on the
        /// caller.
        /// </summary>
        public static GetEDIDetailsCountResponse GetEDIDetailsCount(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetEDIDetailsCount);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetEDIDetailsCountResponse getEDIDetailsCountResponse = new GetEDIDetailsCountResponse
            {
                success = true,
                ediDetailsCount = ediPartnerInformation.GetEDIDetailsCount()

            };
            return getEDIDetailsCountResponse;
        }

        /// <summary>
        /// Returns the EDI reporting configuration list as the partner layer reads it.
        /// </summary>
        public static GetEDIReportingConfigurationResponse GetEDIReportingConfiguration(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetEDIReportingConfiguration);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetEDIReportingConfigurationResponse getEDIReportingConfigurationResponse = new GetEDIReportingConfigurationResponse
            {
                success = true,
                ediReportingConfigurationList = ediPartnerInformation.GetEDIReportingConfiguration()
            };
            return getEDIReportingConfigurationResponse;
        }
        /// <summary>
        /// Writes the reporting configuration. The whole request goes to the partner layer, and
        /// success is true whenever that call returns without throwing.
        /// </summary>
        public static SetEDIReportingConfigurationResponse SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.SetEDIReportingConfiguration);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            ediPartnerInformation.SetEDIReportingConfiguration(request);
            SetEDIReportingConfigurationResponse setEDIReportingConfigurationResponse = new SetEDIReportingConfigurationResponse
            {
                success = true
            };
            return setEDIReportingConfigurationResponse;
        }
        /// <summary>
        /// Returns the NRR configuration list from the partner layer.
        /// </summary>
        public static GetNRRConfigurationResponse GetNRRConfiguration(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetNRRConfiguration);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            GetNRRConfigurationResponse getNrrConfigurationResponse = new GetNRRConfigurationResponse
            {
                success = true,
                nRRConfigurationList = ediPartnerInformation.GetNRRConfiguration()
            };
            return getNrrConfigurationResponse;
        }

        /// <summary>
        /// Writes the NRR configuration. Only request.nRRConfigurationList is passed on, and any
        /// exception from the partner layer reaches the caller instead of a false success.
        /// </summary>
        public static SetNRRConfigurationResponse SetNRRConfiguration(SetNRRConfigurationRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.SetNRRConfiguration);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            ediPartnerInformation.SetNRRConfiguration(request.nRRConfigurationList);
            SetNRRConfigurationResponse setNrrConfigurationResponse = new SetNRRConfigurationResponse
            {
                success = true
            };
            return setNrrConfigurationResponse;
        }

        /// <summary>
        /// Reads functional acknowledgement status records after the configuration check.
        /// </summary>
        public static GetFunctionalAckStatusResponse GetFunctionalAckStatusDetails(GetFunctionalAckStatusRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetFunctionalAckStatus);
            EDIQueryExecution ediQueryBuilder = new EDIQueryExecution(bizTalkEnvironmentSetting);

            if (ediQueryBuilder.EDIConfigureCheck())
                return new GetFunctionalAckStatusResponse
                {
                    success = true,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(BAM_NOT_CONFIGRUED_WARNING)

                };


            // These records are returned as queried. They are not narrowed by the user's parties
            // or agreements, unlike the other status calls.
            EDIFunctionalAckStatusDetailsList interChangeFuncationalAckDetailList = new EDIFunctionalAckStatusDetailsList();
            // maxMatches goes to GetFunctionalAckStatusDetials, so the query applies the limit for
            // every caller alike.
            interChangeFuncationalAckDetailList = ediQueryBuilder.GetFunctionalAckStatusDetials(request.compositeFilter, request.maxMatches);
            GetFunctionalAckStatusResponse getInterchangeAtatusResponse = new GetFunctionalAckStatusResponse
            {
                success = true,
                interChangeFunctionalAckStatusList = interChangeFuncationalAckDetailList
            };
            return getInterchangeAtatusResponse;
        }

        /// <summary>
        /// Returns identifier details for all partners of the environment.
        /// </summary>
        public static GetAllPartnerIdentifiersResponse GetAllPartnerIdentifiers(string environmentId)
        {

            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetAllPartnerIdentifiers);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            uapApplicationList uapApplicationList = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).applicationList;
            // The list comes straight from the partner layer and is not narrowed by the caller's
            // parties.
            PartnerIdentifierDetailsList partnerIdentifierDetailsList = ediPartnerInformation.GetAllParnterIdentifierDetailsList();
            GetAllPartnerIdentifiersResponse getAllPartnerIdentifiersResponse = new GetAllPartnerIdentifiersResponse
            {
                success = true,
                partnerIdentificationDetailsList = partnerIdentifierDetailsList
            };
            return getAllPartnerIdentifiersResponse;

        }

        /// <summary>
        /// Host partners come from the product's own database, keyed by environment id, and not
        /// from the integration server.
        /// </summary>
        public static GetHostPartnersResponse GetHostPartners(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetHostPartnersDetails);
            EdiDB ediDb = new EdiDB();
            // The raw environment id string is the key here, not the enriched setting.
            var hostpartnerList = ediDb.GetHostParntersLists(environmentId);
            GetHostPartnersResponse response = new GetHostPartnersResponse
            {
                success = true,
                hostPartners = hostpartnerList
            };
            return response;
        }

        /// <summary>
        /// Adds host partners for the environment, but only after the first partner in the request
        /// is confirmed as a configured party.
        /// </summary>
        public static AddHostPartnersResponse AddHostPartners(AddHostPartnersRequest request)
        {
            string environmentId = request.context.environmentSettings.id;
            bool isPartnerExists = false;
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.AddHostPartnersDetails);
            EdiDB ediDb = new EdiDB();
            // The executing user's name goes to the database layer together with the partners and
            // the environment id.
            string executingUser = IdentityHelper.GetExecutingUser();
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);

            // Only the first host partner in the request is checked against the configured
            // parties. A null or empty list leaves the flag false, so the request returns the
            // warning with success false.
            if (request.hostPartners != null && request.hostPartners.Any())
                isPartnerExists = ediPartnerInformation.IsPartnerExists(request.hostPartners[0].partnerName);
            if (!isPartnerExists)
                return new AddHostPartnersResponse
                {
                    success = false,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(HOSTPARTY_NOT_CONFIGRUED_WARNING)
                };
            // The response reports success only when the database layer reports the partners were
            // added.
            var hasHostPartnersAdded = ediDb.AddHostPartners(request.hostPartners, environmentId, executingUser);
            // A false result from the database layer becomes success false, with no warning
            // attached.
            AddHostPartnersResponse response = new AddHostPartnersResponse
            {
                success = hasHostPartnersAdded
            };
            return response;
        }

        /// <summary>
        /// Deletes host partners for the environment. The request's list goes to the database layer
        /// as a whole, keyed by the environment id.
        /// </summary>
        public static DeleteHostPartnersResponse DeleteHostPartners(DeleteHostPartnersRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.DeleteHostPartnerDetails);
            EdiDB ediDb = new EdiDB();
            string executingUser = IdentityHelper.GetExecutingUser();
            // Success reflects only what the database layer returns for the delete.
            bool hasHostPartnersDeleted = ediDb.DeleteHostPartners(request.hostPartners, request.context.environmentSettings.id);
            DeleteHostPartnersResponse response = new DeleteHostPartnersResponse
            {
                success = hasHostPartnersDeleted
            };
            return response;
        }

        /// <summary>
        /// Authorization is checked here. The helper does the work and enriches the environment
        /// setting again from the same id.
        /// </summary>
        public static GetNumberOfInterchangesByPartnerNameResponse GetNumberOfInterchangesByPartnerName(GetNumberOfInterchangesByPartnerNameRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, EDIManagementServiceOperation.GetNumberOfInterchangesByPartnerName);

            // The helper reads per-agreement counts for request.dateTimeRange and folds them onto
            // partner names.
            NumberOfInterchangesByPartnerNameList numberOfInterchangesByPartnerName = GetNumberOfInterchangesByPartnerNameList(request);

            return new GetNumberOfInterchangesByPartnerNameResponse { success = true, numberOfInterchangesByPartnerName = numberOfInterchangesByPartnerName };
        }

        public static GetNumberOfInterchangesByAgreementResponse GetNumberOfInterchangesByAgreement(
            GetNumberOfInterchangesByAgreementRequest request)
        {
            // Authorization is checked before the statistics database is opened. This holds for
            // each of the dashboard counters that follow.
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByAgreement);
            // Each dashboard counter reads from the BAM primary import database of this
            // environment.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            // Counts are grouped by agreement name for request.dateTimeRange. The partner-name
            // counter starts from this same query.
            NumberOfInterchangesByAgreementList numberOfInterchangesByAgreement = bamPrimaryImportDb.GetNumberOfInterchangesByAgreementName(request.dateTimeRange);
            return new GetNumberOfInterchangesByAgreementResponse
            {
                success = true,
                numberOfInterchangesByAgreement = numberOfInterchangesByAgreement
            };
        }
        /// <summary>
        /// Reads interchange counts grouped by EDI encoding for the requested date range.
        /// </summary>
        public static GetNumberOfInterchangesByEdiEncodingResponse GetNumberOfInterchangesByEdiEncoding(
            GetNumberOfInterchangesByEdiEncodingRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByEdiEncoding);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByEdiEncodingList numberOfInterchangesByEdiEncoding = bamPrimaryImportDb.GetNumberOfInterchangesByEdiEncoding(request.dateTimeRange);
            return new GetNumberOfInterchangesByEdiEncodingResponse
            {
                success = true,
                numberOfInterchangesByEdiEncoding = numberOfInterchangesByEdiEncoding
            };
        }
        /// <summary>
        /// Reads interchange counts grouped by partner id for the requested date range.
        /// </summary>
        public static GetNumberOfInterchangesByPartnerIdResponse GetNumberOfInterchangesByPartnerId(
            GetNumberOfInterchangesByPartnerIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfInterchangesByPartnerId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfInterchangesByPartnerIdList numberOfInterchangesByPartnerId = bamPrimaryImportDb.GetNumberofInterchangesByPartnerId(request.dateTimeRange);
            return new GetNumberOfInterchangesByPartnerIdResponse
            {
                success = true,
                numberOfInterchangesByPartnerId = numberOfInterchangesByPartnerId
            };
        }

        /// <summary>
        /// Reads transaction counts grouped by partner id for the requested date range.
        /// </summary>
        public static GetNumberOfTransactionsByPartnerIdResponse GetNumberOfTransactionsByPartnerId(
            GetNumberOfTransactionsByPartnerIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByPartnerId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByPartnerIdList numberOfTransactionsByPartnerId = bamPrimaryImportDb.GetNumberOfTransactionsByPartnerId(request.dateTimeRange);
            return new GetNumberOfTransactionsByPartnerIdResponse
            {
                success = true,
                numberOfTransactionsByPartnerId = numberOfTransactionsByPartnerId
            };
        }

        /// <summary>
        /// Reads transaction counts grouped by transaction type id for the requested date range.
        /// </summary>
        public static GetNumberOfTransactionsByTransactionTypeIdResponse GetNumberOfTransactionsByTransactionTypeId(
            GetNumberOfTransactionsByTransactionTypeIdRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByTransactionTypeId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByTransactionTypeIdList numberOfTransactionsByTransactionTypeId = bamPrimaryImportDb.GetNumberOfTransactionsByTransactionTypeId(request.dateTimeRange);
            return new GetNumberOfTransactionsByTransactionTypeIdResponse
            {
                success = true,
                numberOfTransactionsByTransactionTypeId = numberOfTransactionsByTransactionTypeId
            };
        }

        /// <summary>
        /// Reads transaction counts grouped by ack status for the requested date range.
        /// </summary>
        public static GetNumberOfTransactionsByAckStatusResponse GetNumberOfTransactionsByAckStatus(
            GetNumberOfTransactionsByAckStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfTransactionsByAckStatus);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfTransactionsByAckStatusList numberOfTransactionsByAckStatus = bamPrimaryImportDb.GetNumberOfTransactionsByAckStatus(request.dateTimeRange);
            return new GetNumberOfTransactionsByAckStatusResponse
            {
                success = true,
                numberOfTransactionsByAckStatus = numberOfTransactionsByAckStatus
            };
        }

        /// <summary>
        /// Reads AS2 message counts per partner for the requested date range.
        /// </summary>
        public static GetNumberOfAS2MessagesByPartnerResponse GetNumberOfAs2MessagesByPartner(
            GetNumberOfAS2MessagesByPartnerRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfAs2MessagesByPartner);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfAS2MessagesByPartnerList numberOfMessagesByPartner = bamPrimaryImportDb.GetNumberOfAS2MessagesByPartnerList(request.dateTimeRange);
            return new GetNumberOfAS2MessagesByPartnerResponse
            {
                success = true,
                numberOfAS2MessagesByPartner = numberOfMessagesByPartner
            };
        }

        /// <summary>
        /// Reads AS2 messages per partner and MDN status for the requested date range, using the
        /// database method GetAs2MessagesByPartnerAndMSNStatusList.
        /// </summary>
        public static GetAS2messagesByPartnerAndMDNStatusResponse GetAs2messagesByPartnerAndMDNStatus(
            GetAS2messagesByPartnerAndMDNStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetAs2MessagesByPartnerAndMDNStatus);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            AS2messagesByPartnerAndMDNStatusList as2MessagesByPartnerAndMDNStatusList = bamPrimaryImportDb.GetAs2MessagesByPartnerAndMSNStatusList(request.dateTimeRange);
            return new GetAS2messagesByPartnerAndMDNStatusResponse
            {
                success = true,
                as2MessagesByPartnerAndMDNStatus = as2MessagesByPartnerAndMDNStatusList
            };
        }

        /// <summary>
        /// Reads message counts per MDN status for the requested date range. Like the other
        /// counters, it applies no user filtering.
        /// </summary>
        public static GetNumberOfMessagesByMDNStatusResponse GetNumberOfMessagesByMDNStatus(
            GetNumberOfMessagesByMDNStatusRequest request)
        {
            BizTalkEnvironmentSetting setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id); ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EDIManagementServiceOperation.GetNumberOfMessagesByMDNStatus);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            NumberOfMessagesByMDNStatusList numberOfMessagesByMDNStatusList = bamPrimaryImportDb.GetNumberOfMessagesByMDNStatusList(request.dateTimeRange);
            return new GetNumberOfMessagesByMDNStatusResponse
            {
                success = true,
                numberOfMessagesByMDNStatus = numberOfMessagesByMDNStatusList
            };
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds per-partner interchange totals from the per-agreement totals for the requested
        /// date range. It maps each agreement to its non-host party and then merges the rows that
        /// land on the same party.
        /// </summary>
        private static NumberOfInterchangesByPartnerNameList GetNumberOfInterchangesByPartnerNameList(GetNumberOfInterchangesByPartnerNameRequest request)
        {
            // The setting is resolved again from the id. The public caller has already checked
            // authorization against its own copy.
            var environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            // The input rows are the per-agreement sent and received totals for the date range.
            NumberOfInterchangesByAgreementList numberOfInterchangesByAgreement = bamPrimaryImportDb.GetNumberOfInterchangesByAgreementName(request.dateTimeRange);
            EDIPartnerInformation partnerInformation = new EDIPartnerInformation(environmentSetting);
            // The agreement details supply the sender and receiver party for each agreement name.
            AgreementDetailList agreementDetailList = partnerInformation.GetAgreementDetailList();
            EdiDB db = new EdiDB();
            // Host partners are read for this environment id only. They decide which side of each
            // agreement counts as the partner.
            HostPartnersList hostPartners = db.GetHostParntersLists(request.context.environmentSettings.id);
            NumberOfInterchangesByPartnerNameList numberOfInterchangesByPartnerNames = new NumberOfInterchangesByPartnerNameList();
            foreach (var numberOfInterchnagesByAgreement in numberOfInterchangesByAgreement)
            {
                // A row is built for every agreement count, but it is added to the result only
                // when the agreement name is found below.
                var numberOfInterchangeByPartnerName = new NumberOfInterchangeByPartnerName();
                numberOfInterchangeByPartnerName.receivedInterchanges = numberOfInterchnagesByAgreement.receivedInterchanges;
                numberOfInterchangeByPartnerName.sentInterchanges = numberOfInterchnagesByAgreement.sentInterchanges;
                // Only the first agreement with the same name is used. Counts for agreement names
                // with no match in the agreement details are left out of the result entirely.
                var agreementDetail = agreementDetailList.Where(e => e.agreementName == numberOfInterchnagesByAgreement.agreementName).FirstOrDefault();
                if (agreementDetail != null)
                {
                    string partnerName = string.Empty;
                    // The counterpart is the party on the other side of a host partner. If the
                    // agreement's receiver is a registered host partner, the sender is reported;
                    // otherwise the receiver is reported. With no host partners stored, every row
                    // is credited to the receiver.
                    var partnerExists = hostPartners.Where(e => e.partnerName == agreementDetail.receiverParty).Count() > 0;
                    // Example: for an agreement with receiver H and sender P, where H is a stored
                    // host partner, the row is credited to P. If no host partner is named H, the
                    // row is credited to H.
                    partnerName = partnerExists ? agreementDetail.senderParty : agreementDetail.receiverParty;
                    numberOfInterchangeByPartnerName.partnerName = partnerName;
                    numberOfInterchangesByPartnerNames.Add(numberOfInterchangeByPartnerName);
                }
            }

            // Rows are merged by partner name, and the sent and received counts are summed. For
            // example, agreements A1 (5 received, 2 sent) and A2 (3 received, 0 sent) that both
            // resolve to partner "P" become one row: P, 8 received, 2 sent.
            var numberOfInterchangesByPartnerName = numberOfInterchangesByPartnerNames.GroupBy(e => new { e.partnerName })
                .Select(g => new NumberOfInterchangeByPartnerName
                {
                    partnerName = g.Key.partnerName,
                    receivedInterchanges = g.Sum(y => y.receivedInterchanges),
                    sentInterchanges = g.Sum(y => y.sentInterchanges)
                }).ToList();
            // The grouped rows are copied into the list type that the response expects.
            NumberOfInterchangesByPartnerNameList filteredList = new NumberOfInterchangesByPartnerNameList();
            filteredList.AddRange(numberOfInterchangesByPartnerName);
            return filteredList;
        }


        /// <summary>
        /// Returns the agreements for the given party and profile that the caller may see. Users
        /// who can manage parties and agreements, and super users, get them all. Everyone else gets
        /// the agreements where their allowed parties include the host or the guest partner.
        /// </summary>
        private static AgreementInformationList GetUserAgreementList(string environmentId, string partyName, string profileName, bool isSuperUser)
        {
            // The setting is resolved again from the id passed in.
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            // The isSuperUser flag is passed on to the partner layer's list call as it stands.
            var allAgreements = ediPartnerInformation.GetAgreementInformationList(partyName, profileName, isSuperUser);
            AgreementInformationList agreementInformations = new AgreementInformationList();
            // A privileged caller gets the partner layer's list as it stands, without the name
            // de-duplication below.
            if (IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements || isSuperUser)
            {
                agreementInformations = allAgreements;
            }
            else
            {
                // The access policy is read a second time here, to get the user's party list.
                uapPartiesList policy = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).partiesList;
                // Example: with a party list of P1, an agreement with host H and guest P1 is kept,
                // and one with host H and guest G is dropped.
                foreach (var agree in allAgreements)
                {
                    // An agreement qualifies when either side is in the user's party list, so one
                    // allowed party is enough.
                    if (policy.Contains(agree.hostPartner) || policy.Contains(agree.guestPartner))
                    {
                        // Agreements are unique by name in the result. Only the first one with a
                        // given name is kept.
                        if (agreementInformations.FirstOrDefault(objAgreementInformation => objAgreementInformation.name.Equals(agree.name)) == null)
                        {
                            agreementInformations.Add(agree);
                        }
                    }
                }
            }
            // With an empty party list, no agreement qualifies and the returned list is empty.
            return agreementInformations;
        }

        /// <summary>
        /// Same visibility rules as the overload above, but over all agreements of one protocol
        /// type. The status filters call it with the EDI type.
        /// </summary>
        private static AgreementInformationList GetUserAgreementList(string environmentId, string protocolType)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(bizTalkEnvironmentSetting);
            // Reads every agreement of the given protocol type. The status filters in this class
            // pass EDIProtocolType.EDI.ToString().
            var allAgreements = ediPartnerInformation.GetAgreementInformationList(protocolType);
            AgreementInformationList agreementInformations = new AgreementInformationList();
            // This check reads the access policy on its own, so it applies even when the caller
            // has already tested the same flag.
            if (IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canManageEDIPartiesAgreements || IdentityHelper.IsSuperUser())
            {
                agreementInformations = allAgreements;
            }
            else
            {
                // Only the party list from the policy is used for the visibility check.
                uapPartiesList policy = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).partiesList;
                foreach (var agree in allAgreements)
                {
                    if (policy.Contains(agree.hostPartner) || policy.Contains(agree.guestPartner))
                    {
                        // As in the other overload, a later agreement whose name is already in the
                        // result is skipped.
                        if (agreementInformations.FirstOrDefault(objAgreementInformation => objAgreementInformation.name.Equals(agree.name)) == null)
                        {
                            agreementInformations.Add(agree);
                        }
                    }
                }
            }
            return agreementInformations;
        }

        /// <summary>
        /// Narrows interchange records to the EDI agreements the caller may see. Records are
        /// grouped in the order the agreements are listed, not in query order. The query runs
        /// without maxMatches, so all matching rows are fetched before they are cut down here.
        /// </summary>
        private static EDIInterchangeStatusList GetUserInterchangeStatusRecords(string environmentId,EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool hasMaxMatches = false;
            EDIInterchangeStatusList FilteredInterchangeList = new EDIInterchangeStatusList();
            // The query is called without maxMatches, so every record matching compositeFilter is
            // read.
            EDIInterchangeStatusList allInterchanges = query.GetInterchangeStatusRecords(compositeFilter);
            // A caller with no visible agreements gets an empty list, even when the query returned
            // rows.
            var userAgreementList = GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString());
            // Example with maxMatches 3, where agreement A has 2 matching records and B has 5:
            // both A records are added, then the first B record makes the count 3 and both loops
            // stop, giving A, A, B.
            foreach (var agreementInformation in userAgreementList)
            {
                // Because the user's agreement list is unique by name, each record is added at
                // most once. Records whose AgreementName matches no visible agreement are never
                // added.
                foreach (var interchangeStatusType in allInterchanges.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name))
                {
                    FilteredInterchangeList.Add(interchangeStatusType);
                    // The limit is checked after each add, so the list never holds more than
                    // maxMatches records. If maxMatches is zero or negative, the loop stops after
                    // the first match, so one record can still be returned.
                    if (FilteredInterchangeList.Count() >= maxMatches)
                    {
                        hasMaxMatches = true;
                        break;
                    }
                }
                // Ends the outer loop over agreements once the limit has been hit in the inner
                // loop. The break above leaves only the inner loop.
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }

        /// <summary>
        /// Same limit and ordering rules as the interchange filter. It also admits batches that are
        /// not tied to any agreement, as long as the user can see at least one EDI agreement.
        /// </summary>
        private static EDIBatchStatusList GetUserBatchStatusRecords(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool hasMaxMatches = false;
            EDIBatchStatusList FilteredInterchangeList = new EDIBatchStatusList();
            // Every batch for compositeFilter is read, with no limit.
            EDIBatchStatusList allInterchanges = query.GetBatchStatusRecords(compositeFilter);
            // Only EDI agreements that the user can see drive the loop.
            var userAgreementList = GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString());
            foreach (var agreementInformation in userAgreementList)
            {
                // Batches with an empty agreement name match every agreement. Without the
                // duplicate check below, the same batch would be added once for each agreement the
                // user can see.
                foreach (var batchStatusType in allInterchanges.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name || objInterchange.AgreementName == ""))
                {
                    // A batch counts as the same when name, activation time, destination party and
                    // encoding type all match. Only the first such record is kept.
                    if (!FilteredInterchangeList.ToList().Any(bStatusType => bStatusType.BatchName == batchStatusType.BatchName
                        && bStatusType.ActivationTime == batchStatusType.ActivationTime
                        && bStatusType.DestinationPartyName == batchStatusType.DestinationPartyName
                        && bStatusType.EdiEncodingType == batchStatusType.EdiEncodingType))
                    {
                        FilteredInterchangeList.Add(batchStatusType);
                        // Skipped duplicates do not count toward maxMatches, only added batches
                        // do. Example: with agreements A and B, batch X with no agreement and
                        // batch Y of A, both X and Y are kept under A, and X is skipped under B,
                        // leaving two records.
                        if (FilteredInterchangeList.Count() >= maxMatches)
                        {
                            hasMaxMatches = true;
                            break;
                        }
                    }
                }
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }

        /// <summary>
        /// AS2 records are filtered by party rather than by agreement. A record is kept when its
        /// trimmed sender or receiver name is in the user's party list.
        /// </summary>
        private static EDIAS2StatusList GetUserAS2Status(BizTalkEnvironmentSetting setting, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool hasMaxMatches = false;
            EDIAS2StatusList FilteredInterchangeList = new EDIAS2StatusList();
            // All AS2 records for compositeFilter are read, and the limit is applied below.
            EDIAS2StatusList allInterchanges = query.GetAS2StatusRecords(compositeFilter);
            // The party list comes from the access policy for the settings object passed in.
            uapPartiesList uapPartiesList = IdentityHelper.GetUserAccessPolicy(setting).partiesList;
            // Records are walked in query order, because there is no agreement list to order them
            // by.
            foreach (EDIAS2StatusType objInterchange in allInterchanges)
            {
                // Names are trimmed before lookup so that padded party names from the query still
                // match the policy entries.
                if (uapPartiesList.Contains(objInterchange.SenderPartyName.Trim()) || uapPartiesList.Contains(objInterchange.ReceiverPartyName.Trim()))
                {
                    FilteredInterchangeList.Add(objInterchange);
                    // The break leaves the loop over records as soon as maxMatches records have
                    // been kept.
                    if (FilteredInterchangeList.Count() >= maxMatches)
                    {
                        hasMaxMatches = true;
                        break;
                    }
                }
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }

        /// <summary>
        /// Transaction sets are kept only when their agreement name matches one of the user's EDI
        /// agreements. The first maxMatches matches are kept, in agreement order.
        /// </summary>
        private static EDITransactionSetDetailList GetUserTransactionSetDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool hasMaxMatches = false;
            EDITransactionSetDetailList FilteredInterchangeList = new EDITransactionSetDetailList();
            // All transaction set records for compositeFilter are read, with no limit.
            EDITransactionSetDetailList allInterchanges = query.GetTransactionSetStatusRecords(compositeFilter);
            // The visible agreements are worked out again on each call, from the current access
            // policy.
            var userAgreementList = GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString());
            foreach (var agreementInformation in userAgreementList)
            {
                // Unlike the batch filter, this filter has no clause that admits records with an
                // empty agreement name.
                foreach (var transactionSet in allInterchanges.Where(objTransaction => objTransaction.AgreementName == agreementInformation.name))
                {
                    FilteredInterchangeList.Add(transactionSet);
                    // Because the count is taken after each add, the result holds at most
                    // maxMatches records when maxMatches is positive.
                    if (FilteredInterchangeList.Count() >= maxMatches)
                    {
                        hasMaxMatches = true;
                        break;
                    }
                }
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }

        /// <summary>
        /// Aggregate interchange rows are filtered by agreement name with the same maxMatches
        /// cut-off.
        /// </summary>
        private static EDIInterchangeAggregateDetailList GetUserInterchangeAggregateDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {

            bool hasMaxMatches = false;
            EDIInterchangeAggregateDetailList FilteredInterchangeList = new EDIInterchangeAggregateDetailList();
            // All interchange aggregate rows for compositeFilter are read, with no limit.
            EDIInterchangeAggregateDetailList allInterchanges = query.GetInterchangeAggregateDetails(compositeFilter);
            // The visible EDI agreements decide both which rows are kept and the order they appear
            // in.
            var userAgreementList = GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString());
            foreach (var agreementInformation in userAgreementList)
            {
                // Rows are kept in agreement order, and within one agreement they keep the query
                // order.
                foreach (var interchangeList in allInterchanges.Where(objInterchange => objInterchange.AgreementName == agreementInformation.name))
                {
                    FilteredInterchangeList.Add(interchangeList);
                    // When the count reaches maxMatches, the inner loop ends and the flag below
                    // ends the outer loop.
                    if (FilteredInterchangeList.Count() >= maxMatches)
                    {
                        hasMaxMatches = true;
                        break;
                    }
                }
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }
        /// <summary>
        /// Aggregate transaction-set rows are filtered by agreement name with the same maxMatches
        /// cut-off.
        /// </summary>
        private static EDITransactionSetAggregateDetailList GetUserTransactionSetAggregateDetailList(string environmentId, EDIQueryExecution query, CompositeFilter compositeFilter, int maxMatches)
        {
            bool hasMaxMatches = false;
            EDITransactionSetAggregateDetailList FilteredInterchangeList = new EDITransactionSetAggregateDetailList();
            // All transaction set aggregate rows for compositeFilter are read, with no limit.
            EDITransactionSetAggregateDetailList allInterchanges = query.GetTransactionSetAggregateDetails(compositeFilter);
            var userAgreementList = GetUserAgreementList(environmentId, EDIProtocolType.EDI.ToString());
            foreach (var agreementInformation in userAgreementList)
            {
                // Only rows whose AgreementName equals a visible agreement's name are considered.
                foreach (var transactionSet in allInterchanges.Where(objTransaction => objTransaction.AgreementName == agreementInformation.name))
                {
                    FilteredInterchangeList.Add(transactionSet);
                    // Same cut-off as the other agreement filters: the limit is checked after each
                    // add.
                    if (FilteredInterchangeList.Count() >= maxMatches)
                    {
                        hasMaxMatches = true;
                        break;
                    }
                }
                if (hasMaxMatches)
                {
                    break;
                }
            }
            return FilteredInterchangeList;
        }

        #endregion Private methods
    }

}

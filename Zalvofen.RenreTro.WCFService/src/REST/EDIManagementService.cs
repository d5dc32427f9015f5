/*
 * Exposes EDI management operations as a WCF service. Almost every public operation follows the
 * same pattern: it impersonates the identity returned by IdentityHelper, passes its arguments to a
 * static EDIManagementBusinessService method for the same operation, and returns that response
 * unchanged. If anything in that path throws, the caller gets a new response of the operation's
 * own type with success set to false and errors built by ExceptionHelper.CreateBaseErrors, instead
 * of a service fault. The party, profile and agreement lookups URL-decode their name arguments
 * before forwarding them. A private helper and one sample operation build a ready-made
 * GetInterchangeStatusRequest. No instance state is kept, so the operations are independent and
 * can be called in any order.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using IEDIManagementService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IEDIManagementService;

namespace Zalvofen.RenreTro.WCFService.REST
{
    #region EDI Management Operations REST WCF Service

    /// <summary>
    /// The namespace here sets the XML namespace WCF uses for this service's metadata. Allowed
    /// compatibility means the service can be hosted with or without ASP.NET compatibility mode.
    /// None of the operations read HttpContext; HttpUtility.UrlDecode is a static helper and works
    /// in either mode.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EDIManagementService : IEDIManagementService
    {
        /// <summary>
        /// Returns the EDI query definitions for one environment. environmentId is forwarded
        /// unchecked, so a null or empty id is left for the business layer to accept or reject.
        /// </summary>
        public GetEdiQueryDefinitionListResponse sys_edi_GetEdiQueryDefinitionList(string environmentId)
        {
            try
            {
                // The using block sits inside the try, so the impersonation context is disposed
                // and the thread reverts to its own identity before the catch block runs. If
                // GetIdentity or Impersonate itself throws, the same catch turns that into an
                // error response.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business response is returned as-is, including any success flag or
                    // errors it sets itself; this layer adds nothing when the call completes
                    // without throwing.
                    return EDIManagementBusinessService.sys_edi_GetEdiQueryDefinitionList(environmentId);
                }
            }
            catch (Exception ex)
            {
                // Only success and errors are set on the failure response, so every data member
                // keeps its default. Clients must check success before reading results, because a
                // null list here means failure, not an empty result.
                return new GetEdiQueryDefinitionListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// queryType arrives as an EDIQueryType enum and is forwarded with environmentId. Any check
        /// that the value is a defined member is left to the business layer.
        /// </summary>
        public GetPropertyListForQueryResponse sys_edi_GetPropertyListForQuery(string environmentId, EDIQueryType queryType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Delegates the property-list lookup for the chosen query type. The
                    // impersonation established above covers the whole call.
                    return EDIManagementBusinessService.sys_edi_GetPropertyListForQuery(environmentId, queryType);
                }
            }
            catch (Exception ex)
            {
                return new GetPropertyListForQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// propertyName is passed through as received. Unlike the names in the party, profile and
        /// agreement operations, it is not URL-decoded here.
        /// </summary>
        public GetValueListForPropertyResponse sys_edi_GetValueListForProperty(string environmentId, EDIQueryType queryType, string propertyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.sys_edi_GetValueListForProperty(environmentId, queryType, propertyName);
                }
            }
            catch (Exception ex)
            {
                return new GetValueListForPropertyResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Takes a whole request object instead of separate arguments, so context, filters and
        /// paging travel together to the business layer. A null request is forwarded as null.
        /// </summary>
        public GetInterchangeStatusResponse GetInterchangeStatus(GetInterchangeStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // All filtering and result limits in the request are applied downstream; this
                    // method neither reads nor changes the request.
                    return EDIManagementBusinessService.GetInterchangeStatus(request);
                }
            }
            catch (Exception ex)
            {
                return new GetInterchangeStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Batch status query. It follows the same request-in, response-out pattern as
        /// GetInterchangeStatus, with its own request and response types.
        /// </summary>
        public GetBatchStatusResponse GetBatchStatus(GetBatchStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetBatchStatus(request);
                }
            }
            catch (Exception ex)
            {
                // Failure path for the batch query, shaped like the others: success false and
                // errors from the caught exception.
                return new GetBatchStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Aggregate details for interchanges. The request is forwarded unchanged under the
        /// impersonated identity.
        /// </summary>
        public GetInterchangeAggregateDetailsResponse GetInterchangeAggregateDetails(GetInterchangeAggregateDetailsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetInterchangeAggregateDetails(request);
                }
            }
            catch (Exception ex)
            {
                return new GetInterchangeAggregateDetailsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Aggregate details at transaction-set level. Apart from its types, it is structured like
        /// the interchange aggregate operation above.
        /// </summary>
        public GetTransactionSetAggregateDetailsResponse GetTransactionSetAggregateDetails(GetTransactionSetAggregateDetailsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetTransactionSetAggregateDetails(request);
                }
            }
            catch (Exception ex)
            {
                return new GetTransactionSetAggregateDetailsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// AS2 status query. The request object is handed to the business layer untouched.
        /// </summary>
        public GetAS2StatusResponse GetAS2Status(GetAS2StatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetAS2Status(request);
                }
            }
            catch (Exception ex)
            {
                return new GetAS2StatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Detail for a single transaction set, selected by whatever the request carries.
        /// </summary>
        public GetTransactionSetDetailResponse GetTransactionSetDetail(GetTransactionSetDetailRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetTransactionSetDetail(request);
                }
            }
            catch (Exception ex)
            {
                return new GetTransactionSetDetailResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// All eight arguments are strings and are forwarded positionally. Swapping two of them,
        /// such as sender and receiver, would still compile but would query the wrong interchange.
        /// interchangeDateTime stays a string here; any parsing happens downstream.
        /// </summary>
        public GetInterchangeAckResponse GetInterchangeAckDetails(string environmentId, string receiverID, string receiverQ, string senderID, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The argument order in this call must match the business method's parameter
                    // order exactly.
                    return EDIManagementBusinessService.GetInterchangeAckDetails(environmentId, receiverID, receiverQ, senderID, senderQ, interchangeControlNo, interchangeDateTime, direction);
                }
            }
            catch (Exception ex)
            {
                return new GetInterchangeAckResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// Functional acknowledgement details, looked up by an activity id and a direction, both
        /// kept as strings.
        /// </summary>
        public GetInterchangeFunctionalAckResponse GetInterchangeFunctionalAckDetails(string environmentId, string interchangeStatusActivityID, string direction)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetInterchangeFunctionalAckDetails(environmentId, interchangeStatusActivityID, direction);
                }
            }
            catch (Exception ex)
            {
                return new GetInterchangeFunctionalAckResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Retrieves the content of a transaction set by messageContentKey. Unlike the name-based
        /// lookups, the key is not URL-decoded.
        /// </summary>
        public GetTransactionSetMessageContextResponse GetTransactionSetContentDetails(string environmentId, string messageContentKey)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetTransactionSetContentDetails(environmentId, messageContentKey);
                }
            }
            catch (Exception ex)
            {
                return new GetTransactionSetMessageContextResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// AS2 MDN message details use the same environmentId plus messageContentKey shape as the
        /// content lookup above.
        /// </summary>
        public GetAS2MDNMessageDetailsResponse GetAS2MDNMessageDetails(string environmentId, string messageContentKey)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetAS2MDNMessageDetails(environmentId, messageContentKey);
                }
            }
            catch (Exception ex)
            {
                return new GetAS2MDNMessageDetailsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// Lists party information for an environment. It takes no name argument, so no decoding is
        /// needed.
        /// </summary>
        public GetPartyInformationListResponse GetPartyInformationList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetPartyInformationList(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetPartyInformationListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// Looks up a single party by name within an environment.
        /// </summary>
        public GetPartyInformationResponse GetPartyInformation(string environmentId, string partyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // HttpUtility.UrlDecode turns percent escapes back into characters and also
                    // turns '+' into a space. For example, "Party+A" and "Party%20A" both become
                    // "Party A", so a literal plus sign in a name must arrive as "%2B".
                    return EDIManagementBusinessService.GetPartyInformation(environmentId, HttpUtility.UrlDecode(partyName));
                }
            }
            catch (Exception ex)
            {
                return new GetPartyInformationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// partnerName and profileName are decoded separately. A reserved character such as '/' or
        /// '&amp;' can therefore appear in either name if the client escapes it.
        /// </summary>
        public GetProfileInformationResponse GetProfileInformation(string environmentId, string partnerName, string profileName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // environmentId is not decoded; only the two names pass through UrlDecode
                    // before the call.
                    return EDIManagementBusinessService.GetProfileInformation(environmentId, HttpUtility.UrlDecode(partnerName), HttpUtility.UrlDecode(profileName));
                }
            }
            catch (Exception ex)
            {
                return new GetProfileInformationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Agreement list for a party and profile pair. Both names are decoded exactly as in
        /// GetProfileInformation.
        /// </summary>
        public GetAgreementInformationListResponse GetAgreementInformationList(string environmentId, string partyName, string profileName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetAgreementInformationList(environmentId, HttpUtility.UrlDecode(partyName), HttpUtility.UrlDecode(profileName));
                }
            }
            catch (Exception ex)
            {
                return new GetAgreementInformationListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Takes four names (agreement, host partner, guest partner and protocol). Each is decoded
        /// on its own before forwarding.
        /// </summary>
        public GetAgreementInformationResponse GetAgreementInformation(string environmentId, string agreementName, string hostPartner, string guestPartner, string protocolName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The four decoded values are passed in the same order as the parameters. Like
                    // the eight-string operation, a positional swap here would compile silently.
                    return EDIManagementBusinessService.GetAgreementInformation(environmentId, HttpUtility.UrlDecode(agreementName), HttpUtility.UrlDecode(hostPartner), HttpUtility.UrlDecode(guestPartner), HttpUtility.UrlDecode(protocolName));
                }
            }
            catch (Exception ex)
            {
                return new GetAgreementInformationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Reports whether EDI is configured for the environment. On failure the caller sees
        /// success false, not a negative answer, so the two cases must be told apart by the success
        /// flag.
        /// </summary>
        public GetEdiConfiguredCheckResponse IsEDIConfiguredByEnvironment(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.IsEDIConfiguredByEnvironment(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetEdiConfiguredCheckResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// The return type is named Info rather than Response, but it carries the same success and
        /// errors members used by the failure path.
        /// </summary>
        public GetX12FallbackSettingsInfo GetX12FallbackSettings(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetX12FallbackSettings(environmentId);
                }
            }
            catch (Exception ex)
            {
                // Failure result for X12 fallback settings. It is built the same way as every
                // other error response in this class.
                return new GetX12FallbackSettingsInfo()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }


        /// <summary>
        /// EDIFACT counterpart of GetX12FallbackSettings, with the same shape and error handling.
        /// </summary>
        public GetEDIFACTFallbackSettingsInfo GetEDIFACTFallbackSettings(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetEDIFACTFallbackSettings(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetEDIFACTFallbackSettingsInfo()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Count of EDI details for an environment. When the call fails, any count member on this
        /// response is left at its default.
        /// </summary>
        public GetEDIDetailsCountResponse GetEDIDetailsCount(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetEDIDetailsCount(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetEDIDetailsCountResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Reads the reporting configuration. Its write counterpart follows.
        /// </summary>
        public GetEDIReportingConfigurationResponse GetEDIReportingConfiguration(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetEDIReportingConfiguration(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetEDIReportingConfigurationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Writes the reporting configuration through the business layer. This layer does no
        /// rollback of its own, so a success-false response does not by itself show whether part of
        /// the change was applied.
        /// </summary>
        public SetEDIReportingConfigurationResponse SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.SetEDIReportingConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new SetEDIReportingConfigurationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Functional acknowledgement status query, driven by a request object.
        /// </summary>
        public GetFunctionalAckStatusResponse GetFunctionalAckStatusDetails(GetFunctionalAckStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetFunctionalAckStatusDetails(request);
                }
            }
            catch (Exception ex)
            {
                return new GetFunctionalAckStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Lists every partner identifier known in the environment.
        /// </summary>
        public GetAllPartnerIdentifiersResponse GetAllPartnerIdentifiers(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetAllPartnerIdentifiers(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetAllPartnerIdentifiersResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Reads the NRR configuration for an environment.
        /// </summary>
        public GetNRRConfigurationResponse GetNRRConfiguration(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNRRConfiguration(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetNRRConfigurationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Writes the NRR configuration. Like the other setters, it forwards the request unchanged
        /// and reports failures only through success and errors.
        /// </summary>
        public SetNRRConfigurationResponse SetNRRConfiguration(SetNRRConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.SetNRRConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new SetNRRConfigurationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Lists host partners. AddHostPartners and DeleteHostPartners below change this same set
        /// through the business layer.
        /// </summary>
        public GetHostPartnersResponse GetHostPartners(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetHostPartners(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetHostPartnersResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Adds host partners. How duplicates or names that already exist are handled is left to
        /// the business layer.
        /// </summary>
        public AddHostPartnersResponse AddHostPartners(AddHostPartnersRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.AddHostPartners(request);
                }
            }
            catch (Exception ex)
            {
                return new AddHostPartnersResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Deletes host partners. A request naming partners that do not exist is forwarded as is.
        /// </summary>
        public DeleteHostPartnersResponse DeleteHostPartners(DeleteHostPartnersRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.DeleteHostPartners(request);
                }
            }
            catch (Exception ex)
            {
                return new DeleteHostPartnersResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Interchange count grouped by partner id. The statistics operations that follow share
        /// this request/response shape.
        /// </summary>
        public GetNumberOfInterchangesByPartnerIdResponse GetNumberOfInterchangesByPartnerId(GetNumberOfInterchangesByPartnerIdRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfInterchangesByPartnerId(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfInterchangesByPartnerIdResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Interchange count grouped by partner name. The name travels inside the request body, so
        /// it is not URL-decoded here.
        /// </summary>
        public GetNumberOfInterchangesByPartnerNameResponse GetNumberOfInterchangesByPartnerName(GetNumberOfInterchangesByPartnerNameRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfInterchangesByPartnerName(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfInterchangesByPartnerNameResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Interchange count grouped by EDI encoding.
        /// </summary>
        public GetNumberOfInterchangesByEdiEncodingResponse GetNumberOfInterchangesByEdiEncoding(GetNumberOfInterchangesByEdiEncodingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfInterchangesByEdiEncoding(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfInterchangesByEdiEncodingResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// The public operation name differs slightly from the business method it calls, so a
        /// search by name must allow for both spellings.
        /// </summary>
        public GetNumberOfInterchangesByAgreementResponse GetNumberOfInterchnagesByAgreement(GetNumberOfInterchangesByAgreementRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfInterchangesByAgreement(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfInterchangesByAgreementResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Transaction count grouped by partner id.
        /// </summary>
        public GetNumberOfTransactionsByPartnerIdResponse GetNumberOfTransactionsByPartnerId(GetNumberOfTransactionsByPartnerIdRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfTransactionsByPartnerId(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfTransactionsByPartnerIdResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Transaction count grouped by acknowledgement status.
        /// </summary>
        public GetNumberOfTransactionsByAckStatusResponse GetNumberOfTransactionsByAckStatus(GetNumberOfTransactionsByAckStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfTransactionsByAckStatus(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfTransactionsByAckStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Transaction count grouped by transaction type id.
        /// </summary>
        public GetNumberOfTransactionsByTransactionTypeIdResponse GetNumberOfTransactionsByTransactionTypeId(GetNumberOfTransactionsByTransactionTypeIdRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfTransactionsByTransactionTypeId(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfTransactionsByTransactionTypeIdResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// The parameter list continues on the next line, but it is still a single request argument
        /// forwarded unchanged.
        /// </summary>
        public GetNumberOfAS2MessagesByPartnerResponse GetNumberOfAs2MessagesByPartner
            (GetNumberOfAS2MessagesByPartnerRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfAs2MessagesByPartner(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfAS2MessagesByPartnerResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// AS2 messages grouped by partner and MDN status.
        /// </summary>
        public GetAS2messagesByPartnerAndMDNStatusResponse GetAs2messagesByPartnerAndMDNStatus(GetAS2messagesByPartnerAndMDNStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetAs2messagesByPartnerAndMDNStatus(request);
                }
            }
            catch (Exception ex)
            {
                return new GetAS2messagesByPartnerAndMDNStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// Message count grouped by MDN status, the last of the statistics operations.
        /// </summary>
        public GetNumberOfMessagesByMDNStatusResponse GetNumberOfMessagesByMDNStatus(GetNumberOfMessagesByMDNStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return EDIManagementBusinessService.GetNumberOfMessagesByMDNStatus(request);
                }
            }
            catch (Exception ex)
            {
                return new GetNumberOfMessagesByMDNStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Builds a request context with the fixed caller reference "SAMPLE_REFERENCE" and
        /// environment settings copied from the four strings. No value is validated. The method is
        /// static and is used only by the sample operation below.
        /// </summary>
        private static BaseRequestContext GetSampleBaseRequestContext(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            return new BaseRequestContext()
            {
                callerReference = "SAMPLE_REFERENCE",
                environmentSettings = new BizTalkEnvironmentSetting()
                {
                    id = environmentId,
                    mgmtDbName = mgmtDbName,
                    mgmtDbSqlInstanceName = mgmtDbSqlInstanceName,
                    name = name
                }

            };
        }

        /// <summary>
        /// Returns an example GetInterchangeStatusRequest rather than querying anything. The four
        /// arguments fill the context's environment settings, and no business method is called.
        /// </summary>
        public GetInterchangeStatusRequest GetInterchangeStatusRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The context comes from the helper above, so the caller reference is always
                    // the fixed sample value whatever the inputs are.
                    var context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);

                    // Matches records whose Direction member equals the string "0". Because
                    // memberType is String, the comparison is made against text, not a number.
                    var filterDescription = new FilterDescriptor()
                    {
                        member = "Direction",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "0"
                    };

                    // Collection initializer holding the single descriptor built above.
                    var filterDescriptionCollection = new FilterDescriptorCollection
                    {
                        (filterDescription)
                    };

                    // With only one descriptor, And and Or would select the same records. The
                    // operator matters only once more filters are added to the collection.
                    var compoFilter = new CompositeFilter()
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = filterDescriptionCollection
                    };

                    // maxMatches 10 limits the sample query to ten results when the request is
                    // later sent to GetInterchangeStatus.
                    return new GetInterchangeStatusRequest()
                    {
                        context = context,
                        maxMatches = 10,
                        compositeFilter = compoFilter
                    };
                }

            }
            catch (Exception)
            {
                // Unlike the other operations, failure here returns null with no error details, so
                // callers must null-check the result.
                return null;
            }
        }
    }

    #endregion
}

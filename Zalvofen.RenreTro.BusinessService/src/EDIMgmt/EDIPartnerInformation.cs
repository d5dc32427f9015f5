/*
 * Reads trading-partner setup from a BizTalk management database and turns it into the portal's
 * display objects: parties, profiles, agreements, X12, EDIFACT and AS2 protocol settings, batches
 * and send ports, plus a few counts and a configured flag. Public entry methods open a TpmContext
 * from the connection string built in the constructor, select partners or agreements, and pass
 * each protocol settings object to internal converters such as GetX12ProtocolSettings,
 * GetEDIFACTProtocolSettings and GetAS2ProtocolSettings, which fill nested info objects one part
 * at a time. Enum values reach the output as text through GetEnumDescription. Send-port addresses
 * and certificates are looked up through one BtsCatalogExplorer per port.
 * SetEDIReportingConfiguration and SetNRRConfiguration are the only methods that save changes,
 * each with a single SaveChanges per call, and GetAgreementInformation sets the shared DbUtils
 * connection string before it reads anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.B2B.PartnerManagement;
using Microsoft.BizTalk.Edi.BatchHelper;
using Microsoft.BizTalk.Edi.Shared;
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;
using FilterOperator = Microsoft.BizTalk.B2B.PartnerManagement.FilterOperator;
using SendPort = Microsoft.BizTalk.ExplorerOM.SendPort;

namespace Zalvofen.RenreTro.BusinessService.EDIMgmt
{
    internal class EDIPartnerInformation
    {
        #region Private Variables
        /// <summary>
        /// Built once in the constructor and reused by every TpmContext, SQL command and catalog
        /// explorer this class creates, so all reads and writes in one instance go to the same
        /// management database.
        /// </summary>
        private readonly string BTSManagementConnectionString;
        /// <summary>
        /// This is the acknowledgement version shown when no specific version is read from the
        /// settings.
        /// </summary>
        private const string defaultReceiverAcknowledgementVersion = "997 (Version 4010)";
        /// <summary>
        /// This prefix marks reserved custom setting keys, which are kept out of the agreement
        /// resolver list.
        /// </summary>
        private const string biztalkKeyConstant = "biztalk.";
        /// <summary>
        /// Key of the first free-text agreement setting. GetAgreementInformation finds it by
        /// substring match, and because it contains the "biztalk." prefix it is never copied into
        /// the resolver list.
        /// </summary>
        private const string biztalkKeyText1Constant = "biztalk.Text1";
        /// <summary>
        /// Key of the second free-text agreement setting, read the same way as the first and
        /// likewise kept out of the resolver list by its prefix.
        /// </summary>
        private const string biztalkKeyText2Constant = "biztalk.Text2";
        /// <summary>
        /// Supplies the environment to the access-policy lookups in GetPartyInformationList and the
        /// environment id used to fetch host partners from the portal database in the reporting and
        /// NRR readers.
        /// </summary>
        private BizTalkEnvironmentSetting environmentSetting;
        #endregion Private Variables

        #region Constructor
        /// <summary>
        /// The setting's SQL instance and database name become the connection string. No connection
        /// is opened here, because each method opens its own context, command or catalog explorer.
        /// </summary>
        public EDIPartnerInformation(BizTalkEnvironmentSetting setting)
        {
            environmentSetting = setting;
            // Uses integrated security, so the process account must have access to the management
            // database. MARS lets several readers stay open on one connection.
            BTSManagementConnectionString = string.Format("DATA SOURCE={0};Initial Catalog={1};Integrated Security=SSPI;MultipleActiveResultSets=True",
                                                                                setting.mgmtDbSqlInstanceName,
                                                                                setting.mgmtDbName);
        }
        #endregion

        #region PartyInformation Block

        /// <summary>
        /// Gets a list of all partners defined in BizTalk. 
        /// The data is retured as type 'PartyInformationList'
        /// </summary>
        /// <returns></returns>
        public PartyInformationList GetPartyInformationList(bool isSuperUSer)
        {
            // Returns an empty list when no partner passes the access check.
            PartyInformationList partyInformationList = new PartyInformationList();

            // A new context for this call. It is released at the end of the method by disposing it
            // as an ObjectContext.
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));

            // The policy's party list is read once. The policy is fetched again for each of the
            // other two checks.
            var PartiesList = IdentityHelper.GetUserAccessPolicy(environmentSetting).partiesList;
            // ToList loads every partner, sorted by name, before any access check runs. The filter
            // below then works in memory, and the result keeps alphabetical order by partner name.
            var partnerInfoList = context.Partners.OrderBy(objPartner => objPartner.Name).ToList();
            // A partner that fails all four checks is skipped entirely, so nothing about it, not
            // even its name, reaches the result.
            foreach (Partner partInfo in partnerInfoList)
            {
                // Access is granted when the user is a super user, may manage parties, may access
                // all parties, or has the party in the policy's list.
                if (isSuperUSer
                    || IdentityHelper.GetUserAccessPolicy(environmentSetting).canManageEDIPartiesAgreements
                    || IdentityHelper.GetUserAccessPolicy(environmentSetting).canAccessAllParties
                    || PartiesList.Contains(partInfo.Name))
                {

                    // One entry per visible partner, holding its name, description and the list of
                    // its business profiles.
                    PartyInformation partyInfo = new PartyInformation();

                    // Profiles are sorted by name so the nested list is alphabetical, like the
                    // outer partner list.
                    var profilePartnerList = partInfo.GetBusinessProfiles().OrderBy(objProfile => objProfile.Name).ToList();
                    ProfileInformationList profileInformationList = new ProfileInformationList();
                    foreach (var profileInfo in profilePartnerList)
                    {
                        // Each profile entry repeats the party name, so a caller can use it
                        // without its parent entry. A null or empty description becomes an empty
                        // string.
                        ProfileInformation profileInformation = new ProfileInformation()
                        {
                            partyName = partInfo.Name,
                            profileName = profileInfo.Name,
                            description = string.IsNullOrEmpty(profileInfo.Description) ? string.Empty : profileInfo.Description
                        };
                        profileInformationList.Add(profileInformation);
                    }
                    // The profile list is attached even when the partner has no profiles, in which
                    // case it is empty rather than null.
                    partyInfo.partyProfileList = profileInformationList;
                    // A null description is turned into "" so the serialized output carries a
                    // string.
                    partyInfo.description = (string.IsNullOrEmpty(partInfo.Description)) ? "" : partInfo.Description;
                    partyInfo.name = partInfo.Name;
                    partyInformationList.Add(partyInfo);
                }

            }
            ((System.Data.Objects.ObjectContext)(context)).Dispose();
            // The list keeps the partner order from the query, so it is sorted by partner name,
            // and it is empty when the user may see no partner.
            return partyInformationList;
        }

        /// <summary>
        /// Returns the details of a single partner: send ports, additional settings and certificate.
        /// </summary>
        public PartyInformation GetPartyInformation(string partyName)
        {
            // A separate context for this lookup, disposed at the end whether or not a partner was
            // found.
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            // Returned with default field values when no partner name matches, so a missing party
            // gives an empty object rather than null.
            PartyInformation partyInformation = new PartyInformation();
            // The name match ignores case and trims only the argument.
            Partner partner = context.Partners.FirstOrDefault(objPartner => objPartner.Name.ToUpper().Equals(partyName.Trim().ToUpper()));
            if (partner != null)
            {
                // Each associated send port is resolved to its address and application through
                // GetSendPortInfo, which opens one catalog explorer per port.
                SendPortInfoList sendPortInfoList = GetSendPortInfo(partner.GetSendPortAssociations());
                // Holds the partner's custom settings, other than the host-party key, as name and
                // value pairs sorted by key.
                AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                // The host-party key is excluded from the list and read separately below.
                foreach (var customSetting in partner.GetCustomSettings().Where(objProperty => objProperty.Key.ToLower().Trim() != "biztalk.hostparty").OrderBy(objSettings => objSettings.Key))
                {
                    // Key and value are copied as stored, so a setting with a null value keeps a
                    // null value here.
                    AdditionalInfo additionalInfo = new AdditionalInfo()
                    {
                        name = customSetting.Key,
                        value = customSetting.Value
                    };
                    additionalInfoList.Add(additionalInfo);
                }
                // A partner counts as local by default. Only a host-party setting with a value can
                // change that.
                partyInformation.isLocalBizTalkProcesses = true;
                // The host-party lookup runs only when the partner has at least one custom
                // setting. With none, the partner stays local.
                if (partner.GetCustomSettings().Count() > 0)
                {
                    // The stored key is trimmed and lowercased before the comparison, so a key
                    // written as "BizTalk.HostParty" with surrounding spaces also matches.
                    var hostPartySetting = partner.GetCustomSettings().FirstOrDefault(objProperty => objProperty.Key.ToLower().Trim().Equals("biztalk.hostparty"));
                    // A missing key gives a default pair with a null Value, so the default stays.
                    // A present value must be a boolean string such as "True".
                    if (hostPartySetting.Value != null)
                    {
                        // For example "False" marks the partner as not local. Convert.ToBoolean
                        // accepts "true" or "false" in any casing, and throws FormatException for
                        // text such as "1" or "yes".
                        partyInformation.isLocalBizTalkProcesses = Convert.ToBoolean(hostPartySetting.Value);
                    }
                }
                // Certificate name and thumbprint come from the partner itself, and each becomes
                // "" when not set.
                partyInformation.certificateName = string.IsNullOrEmpty(partner.CertificateName) ? "" : partner.CertificateName;
                partyInformation.certificateThumbPrint = string.IsNullOrEmpty(partner.CertificateThumbprint) ? "" : partner.CertificateThumbprint;
                // Send ports and additional settings are attached even when their lists are empty.
                partyInformation.sendPortInfoData = sendPortInfoList;
                partyInformation.additionalInfoData = additionalInfoList;
                partyInformation.description = string.IsNullOrEmpty(partner.Description) ? "" : partner.Description;
                // The stored name is returned, not the argument, so the casing follows the
                // database even when the caller used another casing.
                partyInformation.name = partner.Name;
            }
            ((System.Data.Objects.ObjectContext)(context)).Dispose();
            return partyInformation;
        }

        /// <summary>
        /// Returns the identities, certificates, additional settings and protocol settings of a partner profile.
        /// </summary>
        public ProfileInformation GetProfileInformation(string partyName, string profileName)
        {
            // Returned with default field values when the profile is not found.
            ProfileInformation profileInformation = new ProfileInformation();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            // Unlike GetPartyInformation, the party name must match exactly, including case and
            // any surrounding spaces.
            Partner partner = context.Partners.FirstOrDefault(objPartner => objPartner.Name == partyName);
            // Picks the first profile whose name equals profileName exactly, with case counted.
            BusinessProfile profile = partner.GetBusinessProfiles().OrderBy(objProfile => objProfile.Name).ToList().FirstOrDefault(objProfile => objProfile.Name == profileName);
            if (profile != null)
            {
                // Party and profile names are copied from the stored objects.
                profileInformation.partyName = partner.Name;
                profileInformation.profileName = profile.Name;
                profileInformation.description = string.IsNullOrEmpty(profile.Description) ? string.Empty : profile.Description;
                // Each business identity of the profile becomes an entry with trimmed name,
                // qualifier and value.
                IdentitiesInfoList identitiesInfoList = GetIdentitiesInfo(profile.GetBusinessIdentities());
                CertificatesInfoList certificatesInfoList = new CertificatesInfoList();
                // The certificate list holds at most one entry, built from the partner-level
                // certificate rather than from the profile. Subject, private-key flag and validity
                // are left empty, and the name fills both friendlyName and certificate.
                if (!string.IsNullOrEmpty(partner.CertificateName))
                {
                    CertificatesInfo certificatesInfo = new CertificatesInfo()
                    {
                        subject = string.Empty,
                        hasPrivateKey = string.Empty,
                        validUpto = string.Empty,
                        friendlyName = partner.CertificateName,
                        certificate = partner.CertificateName,
                        thumbPrint = string.IsNullOrEmpty(partner.CertificateThumbprint) ? "" : partner.CertificateThumbprint
                    };
                    certificatesInfoList.Add(certificatesInfo);
                }
                AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                // Profile settings are copied unfiltered and in the order returned, unlike the
                // partner view, which drops the host-party key and sorts by key.
                foreach (var customSetting in profile.GetCustomSettings())
                {
                    AdditionalInfo additionalInfo = new AdditionalInfo()
                    {
                        name = customSetting.Key,
                        value = customSetting.Value
                    };
                    additionalInfoList.Add(additionalInfo);
                }
                profileInformation.additionalInfoData = additionalInfoList;
                profileInformation.identitiesInfoList = identitiesInfoList;
                profileInformation.certificatesInfoList = certificatesInfoList;
                // Protocol settings are converted last, one entry per named settings set on the
                // profile.
                profileInformation.profileProtocolSettingsList = GetProfileProtocolSettings(profile);
            }
            ((System.Data.Objects.ObjectContext)(context)).Dispose();
            return profileInformation;
        }

        /// <summary>
        /// Settings for protocols other than EDIFACT, X12 and AS2 are listed with only their name
        /// and type.
        /// </summary>
        internal ProfileProtocolSettingsList GetProfileProtocolSettings(BusinessProfile profile)
        {
            // One entry per protocol settings set on the profile, in the order the profile returns
            // them.
            ProfileProtocolSettingsList profileProtocolSettingsList = new ProfileProtocolSettingsList();
            foreach (ProtocolSettings protocolSetting in profile.GetProtocolSettings())
            {
                // The protocol name is stored upper-cased, so "as2" is shown as "AS2".
                ProfileProtocolSettings profileProtocolSettings = new ProfileProtocolSettings()
                {
                    commonName = protocolSetting.SettingsName,
                    protocolType = protocolSetting.ProtocolName.ToUpper()
                };
                // Protocol names are compared in upper case. The same converted settings object
                // fills both the receive and the send slot.
                if (protocolSetting.ProtocolName.ToUpper() == EDIEncodingType.EDIFACT.ToString().ToUpper())
                {
                    // The settings are fetched again by name as the concrete EDIFACT type, which
                    // the converter needs.
                    EDIFACTProtocolSettings ediFACTProtocolSettings = profile.GetProtocolSettings<EDIFACTProtocolSettings>(protocolSetting.SettingsName);
                    profileProtocolSettings.ediFACTReceiveProtocolSettings = GetEDIFACTProtocolSettings(ediFACTProtocolSettings);
                    profileProtocolSettings.ediFACTSenderProtocolSettings = GetEDIFACTProtocolSettings(ediFACTProtocolSettings);
                }
                else if (protocolSetting.ProtocolName.ToUpper() == EDIEncodingType.X12.ToString().ToUpper())
                {
                    // Same pattern for X12. GetX12ProtocolSettings parses the security qualifiers
                    // and control version as integers, so a non-numeric stored value throws out of
                    // this loop.
                    X12ProtocolSettings x12ProtocolSettings = profile.GetProtocolSettings<X12ProtocolSettings>(protocolSetting.SettingsName);
                    profileProtocolSettings.receiveProtocolSettings = GetX12ProtocolSettings(x12ProtocolSettings);
                    profileProtocolSettings.senderProtocolSettings = GetX12ProtocolSettings(x12ProtocolSettings);
                }
                else if (protocolSetting.ProtocolName.ToUpper() == EDIProtocolType.AS2.ToString().ToUpper())
                {
                    // Fetched by name as the concrete AS2 type before conversion.
                    AS2ProtocolSettings as2ProtocolSettings = profile.GetProtocolSettings<AS2ProtocolSettings>(protocolSetting.SettingsName);
                    // The isSend flag is passed through, but the values shown come from the same
                    // AS2 settings object.
                    profileProtocolSettings.as2ReceiveProtocolSettings = GetAS2ProtocolSettings(as2ProtocolSettings, false);
                    profileProtocolSettings.as2SendProtocolSettings = GetAS2ProtocolSettings(as2ProtocolSettings, true);
                }
                // Added even for a protocol not matched above, with only the common name and
                // protocol type filled.
                profileProtocolSettingsList.Add(profileProtocolSettings);
            }
            // Empty when the profile has no protocol settings.
            return profileProtocolSettingsList;
        }

        /// <summary>
        /// Reads identifiers straight from the tpm.BusinessIdentity table with plain SQL, not
        /// through the TPM object model.
        /// </summary>
        internal PartnerIdentifierDetailsList GetAllParnterIdentifierDetailsList()
        {
            // Each identifier is formatted as "(qualifier)value", for example "(ZZ)ACME". Only X12
            // and EDIFACT identities are included. DISTINCT removes repeats.
            SqlCommand cmd = new SqlCommand(@"
                                SELECT DISTINCT '(' +Qualifier + ')' + [Value]  AS PartnerIdentifier
                                FROM [tpm].[BusinessIdentity]
                                WHERE AdditionalData in ('x12','edifact')
                            ")
            { CommandType = CommandType.Text };
            // The query runs through DatabaseManager against the management database, and its
            // result table is null-checked below.
            DatabaseManager databasemanager = new DatabaseManager();
            DataTable dt = databasemanager.ExecuteSQLQuery(BTSManagementConnectionString, cmd);
            if (dt != null && dt.Rows != null)
            {
                PartnerIdentifierDetailsList partnerIdentifierDetailsList = new PartnerIdentifierDetailsList();
                // Convert.ToString turns DBNull into an empty string. Under default SQL Server
                // settings a NULL qualifier or value makes the whole concatenation NULL, so such a
                // row comes back as "".
                foreach (DataRow row in dt.Rows)
                {
                    partnerIdentifierDetailsList.Add(new PartnerIdentificationDetails()
                    {
                        partnerIdentifier = Convert.ToString(row["PartnerIdentifier"])
                    });
                }
                // One entry per distinct identifier, in whatever order SQL Server returns, because
                // the query has no ORDER BY.
                return partnerIdentifierDetailsList;
            }
            // Returns null when the query gives no table, and an empty list when there are no
            // rows.
            return null;
        }

        /// <summary>
        /// Reads the X12 fallback settings. Identity qualifiers are shown by their enum
        /// descriptions.
        /// </summary>
        internal X12FallbackSettingsInfo GetX12ProtocolFallBack()
        {
            // Filled from the single X12 fallback settings object, not from any agreement.
            X12FallbackSettingsInfo x12FallbackSettingsInfo = new X12FallbackSettingsInfo();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            // The converted protocol settings, the host flags and both identities below all come
            // from this one object.
            FallbackSettings fallbackSettings = context.GetFallbackSettings<X12ProtocolSettings>();
            X12ProtocolSettings x12ProtocolSettings = fallbackSettings.GetProtocolSettings<X12ProtocolSettings>();
            x12FallbackSettingsInfo.enableFallbackSettings = fallbackSettings.Enabled;
            // Each host flag is read through BizTalkExtensions.GetHostSettings, which is called
            // once per flag.
            x12FallbackSettingsInfo.enableLogErrors = BizTalkExtensions.GetHostSettings(fallbackSettings).LogErrorsToEventLog;
            x12FallbackSettingsInfo.enableEDIReporting = BizTalkExtensions.GetHostSettings(fallbackSettings).EnableStatusReporting;
            x12FallbackSettingsInfo.enableStoreTransaction = BizTalkExtensions.GetHostSettings(fallbackSettings).StoreMessagePayload;
            // Converted with the same routine used for agreements and profiles, so the qualifier
            // fields start as "" and are filled below.
            x12FallbackSettingsInfo.x12ProtocolSettings = GetX12ProtocolSettings(x12ProtocolSettings);

            // Both fallback identities are cast to QualifierIdentity. An identity of another type
            // throws InvalidCastException here.
            QualifierIdentity senderIdentity = (QualifierIdentity)fallbackSettings.SenderIdentity;
            QualifierIdentity receiverIdentity = (QualifierIdentity)fallbackSettings.ReceiverIdentity;
            int senderQualifierCode;
            int receiverQualifierCode;
            // A numeric qualifier such as "01" parses to 1 and is cast straight to the enum, and
            // its text then comes from GetEnumDescription.
            if (int.TryParse(senderIdentity.Qualifier, out senderQualifierCode))
            {
                EDIIdentityQualifier senderQualifier = (EDIIdentityQualifier)senderQualifierCode;
                x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            else
            {
                // A non-numeric qualifier is resolved through the dictionary by exact key. A
                // numeric one is cast directly to the enum.
                EDIIdentityQualifier senderQualifier = (EDIIdentityQualifier)(new EDIEnumDictionaries().identityQualifier).Where(objDictionary => objDictionary.Key == senderIdentity.Qualifier).FirstOrDefault().Value;
                x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            // The receiver qualifier follows the same numeric-or-dictionary rule as the sender
            // qualifier.
            if (int.TryParse(receiverIdentity.Qualifier, out receiverQualifierCode))
            {
                EDIIdentityQualifier recipientQualifier = (EDIIdentityQualifier)receiverQualifierCode;
                x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(recipientQualifier);
            }
            else
            {
                EDIIdentityQualifier recipientQualifier = (EDIIdentityQualifier)(new EDIEnumDictionaries().identityQualifier).Where(objDictionary => objDictionary.Key == receiverIdentity.Qualifier).FirstOrDefault().Value;
                x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(recipientQualifier);
            }
            // Identity values are copied as stored, without trimming.
            x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifierValue = senderIdentity.Value;
            x12FallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifierValue = receiverIdentity.Value;
            return x12FallbackSettingsInfo;
        }

        /// <summary>
        /// Reads the EDIFACT fallback settings in the same way as the X12 version, using the
        /// EDIFACT qualifier enum and dictionary.
        /// </summary>
        internal EDIFACTFallbackSettingsInfo GetEDIFACTProtocolFallBack()
        {
            // The EDIFACT counterpart of the X12 fallback reader. The result has the same shape:
            // host flags, converted settings and the two qualifiers with their values.
            EDIFACTFallbackSettingsInfo ediFACTFallbackSettingsInfo = new EDIFACTFallbackSettingsInfo();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            // Fallback settings for EDIFACT, from which the protocol settings, host flags and
            // identities are all read.
            FallbackSettings fallbackSettings = context.GetFallbackSettings<EDIFACTProtocolSettings>();
            EDIFACTProtocolSettings ediFACTProtocolSettings = fallbackSettings.GetProtocolSettings<EDIFACTProtocolSettings>();
            ediFACTFallbackSettingsInfo.enableFallbackSettings = fallbackSettings.Enabled;
            ediFACTFallbackSettingsInfo.enableLogErrors = BizTalkExtensions.GetHostSettings(fallbackSettings).LogErrorsToEventLog;
            ediFACTFallbackSettingsInfo.enableEDIReporting = BizTalkExtensions.GetHostSettings(fallbackSettings).EnableStatusReporting;
            ediFACTFallbackSettingsInfo.enableStoreTransaction = BizTalkExtensions.GetHostSettings(fallbackSettings).StoreMessagePayload;
            // The converted settings are filled first, and their qualifier fields are then cleared
            // and overwritten below.
            ediFACTFallbackSettingsInfo.edifactProtocolSettings = GetEDIFACTProtocolSettings(ediFACTProtocolSettings);
            // The qualifier texts are cleared first, so they are empty unless set from the
            // identities below.
            ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = string.Empty;
            ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = string.Empty;

            QualifierIdentity senderIdentity = (QualifierIdentity)fallbackSettings.SenderIdentity;
            QualifierIdentity receiverIdentity = (QualifierIdentity)fallbackSettings.ReceiverIdentity;
            // Holds the qualifier text for the dictionary lookups. The lambda reads it when
            // FirstOrDefault enumerates the query, which happens in the same statement.
            string sQualifier = string.Empty;
            int senderQualifierCode;
            int receiverQualifierCode;
            if (int.TryParse(senderIdentity.Qualifier, out senderQualifierCode))
            {
                EDIEdifactIdentityQualifier senderQualifier = (EDIEdifactIdentityQualifier)senderQualifierCode;
                ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            else
            {
                // sQualifier is reused for both the sender and the receiver lookup. Each lookup
                // runs before it is reassigned.
                sQualifier = senderIdentity.Qualifier;
                // Looks up the sender qualifier in the EDIFACT dictionary by exact, case-sensitive
                // key.
                EDIEdifactIdentityQualifier senderQualifier = (EDIEdifactIdentityQualifier)(new EDIEnumDictionaries().ediFactIdentityQualifier).Where(objDictionary => objDictionary.Key == sQualifier).FirstOrDefault().Value;
                ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            if (int.TryParse(receiverIdentity.Qualifier, out receiverQualifierCode))
            {
                EDIEdifactIdentityQualifier recipientQualifier = (EDIEdifactIdentityQualifier)receiverQualifierCode;
                ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(recipientQualifier);
            }
            else
            {
                sQualifier = receiverIdentity.Qualifier;
                // Same exact-key lookup for the receiver qualifier.
                EDIEdifactIdentityQualifier recipientQualifier = (EDIEdifactIdentityQualifier)(new EDIEnumDictionaries().ediFactIdentityQualifier).Where(objDictionary => objDictionary.Key == sQualifier).FirstOrDefault().Value;
                ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(recipientQualifier);
            }
            // Raw identity values, copied without trimming.
            ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifierValue = senderIdentity.Value;
            ediFACTFallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifierValue = receiverIdentity.Value;
            return ediFACTFallbackSettingsInfo;
        }

        /// <summary>
        /// Lists agreements in which the given party, and optionally the given profile, is sender
        /// or receiver, sorted by agreement name.
        /// </summary>
        public AgreementInformationList GetAgreementInformationList(string partyName, string profileName, bool isSuperUser)
        {
            AgreementInformationList agreementInformationList = new AgreementInformationList();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            List<Agreement> agreementList = new List<Agreement>();
            // Without a profile, an agreement matches when the party is its sender or receiver.
            // With a profile, the profile must be on the same side as the party. Both comparisons
            // ignore case.
            if (string.IsNullOrEmpty(profileName))
            {
                // ToList loads every agreement, so the case-insensitive ToUpper comparisons run in
                // memory over the full set.
                agreementList = context.Agreements.ToList()
                    .Where(objAgreement => objAgreement.ReceiverDetails.Partner.ToUpper().Equals(partyName.ToUpper())
                                        || objAgreement.SenderDetails.Partner.ToUpper().Equals(partyName.ToUpper()))
                    .OrderBy(objAgreement => objAgreement.Name).ToList();
            }
            else
            {
                // For example, with party "PartyA" and profile "Main", an agreement whose receiver
                // is PartyA with profile Main matches. One whose receiver is PartyA and whose
                // sender profile is Main does not.
                agreementList = context.Agreements.ToList()
                    .Where(objAgreement => (objAgreement.ReceiverDetails.Partner.ToUpper().Equals(partyName.ToUpper()) && objAgreement.ReceiverDetails.Profile.ToUpper().Equals(profileName.ToUpper()))
                                        || (objAgreement.SenderDetails.Partner.ToUpper().Equals(partyName.ToUpper()) && objAgreement.SenderDetails.Profile.ToUpper().Equals(profileName.ToUpper())))
                    .OrderBy(objAgreement => objAgreement.Name).ToList();
            }
            foreach (Agreement agreement in agreementList)
            {
                // Name, description, host and guest partner and profile, and protocol come from
                // AssignAgreementInfo.
                AgreementInformation agreementInformation = AssignAgreementInfo(agreement);
                // List entries get empty X12 settings objects, not settings read from the
                // agreement.
                agreementInformation.receiveProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformation.senderProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformationList.Add(agreementInformation);
            }
            // Empty when the party takes part in no agreement.
            return agreementInformationList;
        }

        /// <summary>
        /// Lists every agreement of one protocol family, sorted by name, with the send ports of
        /// both one-way legs.
        /// </summary>
        public AgreementInformationList GetAgreementInformationList(string protocolType)
        {
            AgreementInformationList agreementInformationList = new AgreementInformationList();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            List<Agreement> agreementList = new List<Agreement>();
            // "EDI" selects both X12 and EDIFACT agreements, and any other value selects AS2.
            if (protocolType.Trim().Equals(EDIProtocolType.EDI.ToString()))
            {
                // The stored protocol is upper-cased before it is compared with the enum names, so
                // "x12" and "X12" both match.
                agreementList = context.Agreements.ToList()
                    .Where(objAgreement => objAgreement.Protocol.ToUpper() == EDIEncodingType.EDIFACT.ToString() || objAgreement.Protocol.ToUpper() == EDIEncodingType.X12.ToString())
                    .OrderBy(objAgreement => objAgreement.Name).ToList();
            }
            else
            {
                // Every other value, including an unknown or misspelled protocolType, selects AS2
                // agreements.
                agreementList = context.Agreements.ToList()
                    .Where(objAgreement => objAgreement.Protocol.ToUpper() == EDIProtocolType.AS2.ToString())
                    .OrderBy(objAgreement => objAgreement.Name).ToList();
            }
            foreach (Agreement agreement in agreementList)
            {
                // Summary fields are the same as in the party-filtered list.
                AgreementInformation agreementInformation = AssignAgreementInfo(agreement);
                // Fresh settings objects that hold only the send-port lists set below. Every other
                // settings field keeps its default.
                agreementInformation.receiveProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformation.senderProtocolSettings = new EDIX12ProtocolSettings();
                // Send ports are read for both legs: receiver-to-sender first, then
                // sender-to-receiver.
                agreementInformation.receiveProtocolSettings.sendPortInfoData = GetSendPortInfo(agreement.GetOnewayAgreement(agreement.ReceiverDetails.Partner, agreement.SenderDetails.Partner).GetSendPortAssociations());
                agreementInformation.senderProtocolSettings.sendPortInfoData = GetSendPortInfo(agreement.GetOnewayAgreement(agreement.SenderDetails.Partner, agreement.ReceiverDetails.Partner).GetSendPortAssociations());
                agreementInformationList.Add(agreementInformation);
            }
            // Sorted by agreement name, and empty when no agreement has the selected protocol.
            return agreementInformationList;
        }

        /// <summary>
        /// Fills only the summary fields. The description is copied as is and may be null here,
        /// unlike GetAgreementInformation, which turns null into "".
        /// </summary>
        internal AgreementInformation AssignAgreementInfo(Agreement agreement)
        {
            // The sender is always reported as host and the receiver as guest, whichever side is
            // the local party.
            return new AgreementInformation()
            {
                name = agreement.Name,
                description = agreement.Description,
                hostPartner = agreement.SenderDetails.Partner,
                hostProfile = agreement.SenderDetails.Profile,
                guestPartner = agreement.ReceiverDetails.Partner,
                guestProfile = agreement.ReceiverDetails.Profile,
                protocol = agreement.Protocol.ToString().ToUpper()
            };
        }

        /// <summary>
        /// Builds the full view of one agreement: header fields, host flags, resolvers, free text,
        /// and the protocol blocks filled from both one-way legs. When no agreement matches, the
        /// returned object has default field values.
        /// </summary>
        public AgreementInformation GetAgreementInformation(string agreementName, string hostPartner, string guestPartner, string protocolName)
        {
            AgreementInformation agreementInformation = new AgreementInformation();
            // The builder is made from the class connection string and used for the context below.
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            // Sets the shared connection string on DbUtils before any settings are read. Later
            // reads in this call that go through DbUtils depend on it.
            DbUtils.BizTalkMgmtDbConnectionString = BTSManagementConnectionString;
            // Created after DbUtils is set, and closed and disposed in the finally block.
            TpmContext context = TpmContext.Create(connectionStringBuilder);
            // The finally block closes and disposes the context even when reading settings throws
            // part way.
            try
            {
                // The agreement name must match exactly, while the protocol match ignores case.
                var agreements = context.Agreements
                    .Where(objAgreement => objAgreement.Name == agreementName && objAgreement.Protocol.ToUpper().Equals(protocolName.ToUpper()))
                    .OrderBy(objAgreement => objAgreement.Name);
                // When several agreements pass the checks, each one overwrites the same
                // agreementInformation, so the values of the last one processed are returned.
                foreach (Agreement agreement in agreements)
                {
                    if (agreement == null)
                    {
                        continue;
                    }
                    // Matches the agreement in either direction. The host/guest arguments may be
                    // given in the opposite order from the agreement's sender/receiver.
                    if ((agreement.SenderDetails.Partner.ToUpper().Equals(hostPartner.ToUpper()) && agreement.ReceiverDetails.Partner.ToUpper().Equals(guestPartner.ToUpper())) ||
                        (agreement.SenderDetails.Partner.ToUpper().Equals(guestPartner.ToUpper()) && agreement.ReceiverDetails.Partner.ToUpper().Equals(hostPartner.ToUpper())))
                    {
                        // senderAgreement is the one-way leg from the sender to the receiver, and
                        // receiverAgreement is the reverse leg. The receive-side settings below
                        // are read from the reverse leg.
                        OnewayAgreement senderAgreement = agreement.GetOnewayAgreement(agreement.SenderDetails.Partner, agreement.ReceiverDetails.Partner);
                        // The reverse leg, from receiver to sender.
                        OnewayAgreement receiverAgreement = agreement.GetOnewayAgreement(agreement.ReceiverDetails.Partner, agreement.SenderDetails.Partner);

                        // The host is always the sender and the guest the receiver, whichever
                        // order the caller gave the partners in.
                        agreementInformation.name = agreement.Name;
                        agreementInformation.description = string.IsNullOrEmpty(agreement.Description) ? "" : agreement.Description;
                        agreementInformation.hostPartner = agreement.SenderDetails.Partner;
                        agreementInformation.hostProfile = agreement.SenderDetails.Profile;
                        agreementInformation.guestPartner = agreement.ReceiverDetails.Partner;
                        agreementInformation.guestProfile = agreement.ReceiverDetails.Profile;
                        // The protocol set names are the settings names of each side, and null
                        // becomes "".
                        agreementInformation.hostProtocolSet = string.IsNullOrEmpty(agreement.SenderDetails.SettingsName) ? "" : agreement.SenderDetails.SettingsName;
                        agreementInformation.guestProtocolSet = string.IsNullOrEmpty(agreement.ReceiverDetails.SettingsName) ? "" : agreement.ReceiverDetails.SettingsName;
                        // The start date is formatted as a UTC string by Helper.
                        agreementInformation.agreementStartDate = Helper.ConvertToUTCDateTimeString(agreement.StartDate);
                        // Cleared first, so it stays "" when the agreement has no end date.
                        agreementInformation.agreementEndDate = string.Empty;
                        // An end date in the year 9999 is treated as "no end date". Any other year
                        // is reported as an explicit end date.
                        if (agreement.EndDate.Year != 9999)
                        {
                            // EndBy is stored here as the enum name, while batch termination
                            // options are stored as the enum's number.
                            agreementInformation.agreementEndOption = EDIBatchTerminateOptions.EndBy.ToString();
                            agreementInformation.agreementEndDate = Helper.ConvertToUTCDateTimeString(agreement.EndDate);
                        }
                        else
                        {
                            agreementInformation.agreementEndOption = EDIBatchTerminateOptions.NoendDate.ToString();
                        }
                        agreementInformation.enableAgreement = agreement.Enabled;
                        // Each host flag is read through BizTalkExtensions.GetHostSettings, called
                        // once per flag.
                        agreementInformation.enableLogErrors = BizTalkExtensions.GetHostSettings(agreement).LogErrorsToEventLog;
                        agreementInformation.enableLogWarnings = BizTalkExtensions.GetHostSettings(agreement).LogWarningsToEventLog;
                        agreementInformation.enableReporting = BizTalkExtensions.GetHostSettings(agreement).EnableStatusReporting;
                        agreementInformation.enableStoreMessage = BizTalkExtensions.GetHostSettings(agreement).StoreMessagePayload;

                        AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                        // Keys containing "biztalk." are kept out of the resolver list. The two
                        // text settings read below are among them.
                        foreach (var customSetting in agreement.GetCustomSettings().Where(objSettings => !objSettings.Key.Contains(biztalkKeyConstant)).OrderBy(objSettings => objSettings.Key))
                        {
                            AdditionalInfo additionalInfo = new AdditionalInfo()
                            {
                                name = customSetting.Key,
                                value = customSetting.Value
                            };
                            additionalInfoList.Add(additionalInfo);
                        }
                        // Empty when there are no custom settings or every key contains the
                        // "biztalk." prefix.
                        agreementInformation.agreementResolvers = additionalInfoList;

                        // The text settings are found by substring match on the key, and only the
                        // first match is used. A missing key gives a default pair whose Value is
                        // null, which is shown as "".
                        var agreementText1 = agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText1Constant)).FirstOrDefault();
                        agreementInformation.agreementText1 = agreementText1.Value != null ? agreementText1.Value : "";
                        var agreementText2 = agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText2Constant)).FirstOrDefault();
                        agreementInformation.agreementText2 = agreementText2.Value != null ? agreementText2.Value : "";
                        // Protocol stored upper-cased, for example "AS2".
                        agreementInformation.protocol = agreement.Protocol.ToString().ToUpper();

                        // For AS2, NRR is reported as on when any of the three outbound NRR
                        // switches on the reverse leg is set.
                        if (agreement.Protocol.ToString().ToUpper().Equals(EDIProtocolType.AS2.ToString().ToUpper()))
                        {
                            // The reverse leg's AS2 settings are fetched again for each switch, up
                            // to three times, stopping at the first switch that is set.
                            if (receiverAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundDecodedMessages
                                || receiverAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundEncodedMessages
                                || receiverAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundMDN)
                            {
                                agreementInformation.enableNRR = true;
                            }
                            else
                            {
                                agreementInformation.enableNRR = false;
                            }
                        }

                        // The protocol of the sender leg decides which block is filled. Anything
                        // other than X12 or EDIFACT is treated as AS2.
                        string senderProtocolName = senderAgreement.GetProtocolName().ToString().ToUpper().Trim();
                        // X12: each leg fills its own settings block.
                        if (senderProtocolName == EDIEncodingType.X12.ToString().ToUpper())
                        {
                            // Identity casts for both legs. All four identities must be
                            // QualifierIdentity, or the cast throws.
                            QualifierIdentity receiverSideSender = (QualifierIdentity)receiverAgreement.SenderIdentity;
                            QualifierIdentity receiverSideReceiver = (QualifierIdentity)receiverAgreement.ReceiverIdentity;
                            QualifierIdentity senderSideSender = (QualifierIdentity)senderAgreement.SenderIdentity;
                            QualifierIdentity senderSideReceiver = (QualifierIdentity)senderAgreement.ReceiverIdentity;

                            // The receive block is built from the reverse leg's X12 settings, and
                            // its send ports, batches and qualifier fields are then added.
                            X12ProtocolSettings receiverX12Settings = receiverAgreement.GetProtocolSettings<X12ProtocolSettings>();
                            agreementInformation.receiveProtocolSettings = GetX12ProtocolSettings(receiverX12Settings);
                            agreementInformation.receiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiverAgreement.GetSendPortAssociations());
                            // Batches for the receive block are read from the reverse leg.
                            agreementInformation.receiveProtocolSettings.batchConfigurationData = GetBatchConfigurations(receiverAgreement);
                            // A qualifier is shown as "<qualifier>-<description>", for example
                            // "ZZ-Mutually Defined".
                            agreementInformation.receiveProtocolSettings.advancedSettingsData.senderQualifier = receiverSideSender.Qualifier + "-" + receiverSideSender.Description;
                            agreementInformation.receiveProtocolSettings.advancedSettingsData.senderQualifierValue = receiverSideSender.Value;
                            agreementInformation.receiveProtocolSettings.advancedSettingsData.recipientQualifier = receiverSideReceiver.Qualifier + "-" + receiverSideReceiver.Description;
                            agreementInformation.receiveProtocolSettings.advancedSettingsData.recipientQualifierValue = receiverSideReceiver.Value;

                            // The send block is built from the sender leg in the same way.
                            X12ProtocolSettings senderX12Settings = senderAgreement.GetProtocolSettings<X12ProtocolSettings>();
                            agreementInformation.senderProtocolSettings = GetX12ProtocolSettings(senderX12Settings);
                            agreementInformation.senderProtocolSettings.batchConfigurationData = GetBatchConfigurations(senderAgreement);
                            agreementInformation.senderProtocolSettings.sendPortInfoData = GetSendPortInfo(senderAgreement.GetSendPortAssociations());
                            agreementInformation.senderProtocolSettings.advancedSettingsData.senderQualifier = senderSideSender.Qualifier + "-" + senderSideSender.Description;
                            agreementInformation.senderProtocolSettings.advancedSettingsData.senderQualifierValue = senderSideSender.Value;
                            agreementInformation.senderProtocolSettings.advancedSettingsData.recipientQualifier = senderSideReceiver.Qualifier + "-" + senderSideReceiver.Description;
                            agreementInformation.senderProtocolSettings.advancedSettingsData.recipientQualifierValue = senderSideReceiver.Value;
                        }
                        else if (senderProtocolName == EDIEncodingType.EDIFACT.ToString().ToUpper())
                        {
                            // EDIFACT: the same pattern as X12, filling the EDIFACT receive and
                            // send blocks instead.
                            QualifierIdentity receiverSideSender = (QualifierIdentity)receiverAgreement.SenderIdentity;
                            QualifierIdentity receiverSideReceiver = (QualifierIdentity)receiverAgreement.ReceiverIdentity;
                            QualifierIdentity senderSideSender = (QualifierIdentity)senderAgreement.SenderIdentity;
                            QualifierIdentity senderSideReceiver = (QualifierIdentity)senderAgreement.ReceiverIdentity;

                            // The EDIFACT receive block comes from the reverse leg's settings,
                            // with batches, send ports and qualifiers added.
                            EDIFACTProtocolSettings receiverEdifactSettings = receiverAgreement.GetProtocolSettings<EDIFACTProtocolSettings>();
                            agreementInformation.ediFACTReceiveProtocolSettings = GetEDIFACTProtocolSettings(receiverEdifactSettings);
                            agreementInformation.ediFACTReceiveProtocolSettings.batchConfigurationData = GetBatchConfigurations(receiverAgreement);
                            agreementInformation.ediFACTReceiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiverAgreement.GetSendPortAssociations());
                            agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.senderQualifier = receiverSideSender.Qualifier + "-" + receiverSideSender.Description;
                            agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.senderQualifierValue = receiverSideSender.Value;
                            agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.recipientQualifier = receiverSideReceiver.Qualifier + "-" + receiverSideReceiver.Description;
                            agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.recipientQualifierValue = receiverSideReceiver.Value;

                            // The EDIFACT send block comes from the sender leg.
                            EDIFACTProtocolSettings senderEdifactSettings = senderAgreement.GetProtocolSettings<EDIFACTProtocolSettings>();
                            agreementInformation.ediFACTSenderProtocolSettings = GetEDIFACTProtocolSettings(senderEdifactSettings);
                            agreementInformation.ediFACTSenderProtocolSettings.batchConfigurationData = GetBatchConfigurations(senderAgreement);
                            agreementInformation.ediFACTSenderProtocolSettings.sendPortInfoData = GetSendPortInfo(senderAgreement.GetSendPortAssociations());
                            agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.senderQualifier = senderSideSender.Qualifier + "-" + senderSideSender.Description;
                            agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.senderQualifierValue = senderSideSender.Value;
                            agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.recipientQualifier = senderSideReceiver.Qualifier + "-" + senderSideReceiver.Description;
                            agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.recipientQualifierValue = senderSideReceiver.Value;
                        }
                        else
                        {
                            // AS2: the receive block comes from the reverse leg and the send block
                            // from the sender leg.
                            AS2ProtocolSettings receiverAS2Settings = receiverAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                            agreementInformation.as2ReceiveProtocolSettings = GetAS2ProtocolSettings(receiverAS2Settings, false);
                            agreementInformation.as2ReceiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiverAgreement.GetSendPortAssociations());
                            // The encryption certificate comes from the first send port associated
                            // with the leg's receiver, and only when that receiver has at least
                            // one port.
                            if (receiverAgreement.GetReceiver() != null && receiverAgreement.GetReceiver().GetSendPortAssociations() != null && receiverAgreement.GetReceiver().GetSendPortAssociations().Count > 0)
                            {
                                // The thumbprint of the first port in the receiver's association
                                // list replaces the "" set by GetAS2ProtocolSettings.
                                agreementInformation.as2ReceiveProtocolSettings.encryptedCertificate = GetSendPortEncryptionCertificate(receiverAgreement.GetReceiver().GetSendPortAssociations()[0].Name);
                            }

                            // The AS2 send block from the sender leg, with its send ports.
                            AS2ProtocolSettings senderAS2Settings = senderAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                            agreementInformation.as2SendProtocolSettings = GetAS2ProtocolSettings(senderAS2Settings, true);
                            agreementInformation.as2SendProtocolSettings.sendPortInfoData = GetSendPortInfo(senderAgreement.GetSendPortAssociations());
                            if (senderAgreement.GetReceiver() != null && senderAgreement.GetReceiver().GetSendPortAssociations() != null && senderAgreement.GetReceiver().GetSendPortAssociations().Count > 0)
                            {
                                // Same certificate lookup, for the receiver of the sender leg.
                                agreementInformation.as2SendProtocolSettings.encryptedCertificate = GetSendPortEncryptionCertificate(senderAgreement.GetReceiver().GetSendPortAssociations()[0].Name);
                            }

                            // For AS2, the host and guest qualifier fields hold identity values
                            // from the reverse leg, and the *QualifierValue fields hold the values
                            // from the sender leg.
                            agreementInformation.hostQualifier = ((QualifierIdentity)receiverAgreement.SenderIdentity).Value;
                            agreementInformation.guestQualifier = ((QualifierIdentity)receiverAgreement.ReceiverIdentity).Value;
                            agreementInformation.hostQualifierValue = ((QualifierIdentity)senderAgreement.SenderIdentity).Value;
                            agreementInformation.guestQualifierValue = ((QualifierIdentity)senderAgreement.ReceiverIdentity).Value;
                        }
                    }
                }
            }
            finally
            {
                ((System.Data.Objects.ObjectContext)(context)).Connection.Close();
                ((System.Data.Objects.ObjectContext)(context)).Dispose();
            }
            // Holds default values when nothing matched.
            return agreementInformation;
        }

        /// <summary>
        /// Converts one X12 settings object for display. The identity qualifier fields start empty
        /// and are filled by callers.
        /// </summary>
        internal EDIX12ProtocolSettings GetX12ProtocolSettings(X12ProtocolSettings receiverProtocolSettings)
        {
            // Every nested block is created first, so the fields set below, and the qualifier
            // fields callers fill later, have an object to land in.
            EDIX12ProtocolSettings advancedSettings = new EDIX12ProtocolSettings
            {
                acknowledgeSettingsData = new AcknowledgeSettingsInfo(),
                basicSettingsData = new BasicSettingsInfo(),
                schemaSettingsData = new SchemaSettingsInfoList(),
                advancedSettingsData = new AdvancedSettingsInfo
                {
                    validationSettingsData = new ValidationSettingsInfoList()
                },
                interchangeLocalHostSettingData = new InterchangeLocalHostSettings(),
                transactionSetListSettingData = new TransactionSetListSettings()
            };
            // An alias of the nested object, so assignments through it change the returned
            // settings.
            AdvancedSettingsInfo advancedSettingsData = advancedSettings.advancedSettingsData;
            advancedSettingsData.agreementResolvers = new EnvelopeSettingsInfoList();
            advancedSettingsData.senderQualifier = string.Empty;
            advancedSettingsData.senderQualifierValue = string.Empty;
            advancedSettingsData.recipientQualifier = string.Empty;
            advancedSettingsData.recipientQualifierValue = string.Empty;

            // Both qualifiers must be numeric strings, or int.Parse throws. For example, "00"
            // parses to 0 and is shown through the enum's description.
            EDISecurityQualifiers securityQualifier = (EDISecurityQualifiers)int.Parse(receiverProtocolSettings.SecuritySettings.SecurityQualifier);
            // The authorization qualifier follows the same rule, and a null or non-numeric value
            // throws.
            EDIAuthorizationQualifiers authorizationQualifier = (EDIAuthorizationQualifiers)int.Parse(receiverProtocolSettings.SecuritySettings.AuthorizationQualifier);
            // Both qualifiers are shown by their enum descriptions, and the password and
            // authorization values are copied with null as "".
            advancedSettings.basicSettingsData.securityQualifier = GetEnumDescription(securityQualifier);
            advancedSettings.basicSettingsData.securityValue = string.IsNullOrEmpty(receiverProtocolSettings.SecuritySettings.PasswordValue) ? "" : receiverProtocolSettings.SecuritySettings.PasswordValue;
            advancedSettings.basicSettingsData.authorizationQualifier = GetEnumDescription(authorizationQualifier);
            advancedSettings.basicSettingsData.authorizationValue = string.IsNullOrEmpty(receiverProtocolSettings.SecuritySettings.AuthorizationValue) ? "" : receiverProtocolSettings.SecuritySettings.AuthorizationValue;

            // The schema list is built here and built again at line 643. The later value is the
            // one returned.
            advancedSettings.acknowledgeSettingsData = GetX12AcknowledgeSettings(receiverProtocolSettings);
            advancedSettings.schemaSettingsData = GetX12SchemaSettingsInfo(receiverProtocolSettings);

            // Envelope and framing values used below are read once into locals.
            X12EnvelopeSettings envelopeSettings = receiverProtocolSettings.EnvelopeSettings;
            var UsageIndicator = envelopeSettings.UsageIndicator;
            var characterSet = receiverProtocolSettings.FramingSettings.CharacterSet;

            // When the control standards id is used as the repetition character, the ISA11 usage
            // is shown as Repetition.
            if (!envelopeSettings.UseControlStandardsIdAsRepetitionCharacter) { advancedSettingsData.enableISAllUsage = EDIISAllUsage.Standard.ToString(); }
            else { advancedSettingsData.enableISAllUsage = EDIISAllUsage.Repetition.ToString(); }

            // Envelope overrides become the resolver list, replacing the empty list set above.
            EnvelopeSettingsInfoList envelopeSettingsInfoData = GetX12EnvelopeSettings(receiverProtocolSettings);
            advancedSettingsData.agreementResolvers = envelopeSettingsInfoData;


            // ControlVersionNumber must be a numeric string, for example "00401" parses to 401.
            EDIX12SchemaVersion schemaVersion = (EDIX12SchemaVersion)int.Parse(envelopeSettings.ControlVersionNumber);
            // The parsed version is shown through its enum description.
            advancedSettingsData.controlVersionNumber = GetEnumDescription(schemaVersion);

            // Usage indicators other than Production and Test are shown by their raw name.
            if (EDIUsageIndicator.Production.ToString().Equals(UsageIndicator.ToString()))
            {
                advancedSettingsData.usageIndicator = GetEnumDescription(EDIUsageIndicator.Production);
            }
            else if (EDIUsageIndicator.Test.ToString().Equals(UsageIndicator.ToString()))
            {
                advancedSettingsData.usageIndicator = GetEnumDescription(EDIUsageIndicator.Test);
            }
            else
            {
                // Shown as the raw enum name.
                advancedSettingsData.usageIndicator = UsageIndicator.ToString();
            }

            // edit to enum label
            if (characterSet.ToString().Equals("UTF8"))
            {
                // Only UTF8 gets a description, and any other character set shows its raw name.
                advancedSettingsData.characterSetUsed = GetEnumDescription(EDICharacterSetUsed.UTF8);
            }
            else
            {
                advancedSettingsData.characterSetUsed = characterSet.ToString();
            }

            // Separators converted from the framing settings.
            CharacterSetSeparatorsInfo characterSetSeparatorsData = GetX12CharacterSetSeparatorsInfo(receiverProtocolSettings);
            advancedSettingsData.characterSetSeparatorsData = characterSetSeparatorsData;

            // Validation overrides, one entry per message type.
            ValidationSettingsInfoList validationSettingsInfoData = GetX12ValidationSettingsInfo(receiverProtocolSettings);
            advancedSettingsData.validationSettingsData = validationSettingsInfoData;

            // Acknowledgement control range, inbound batch mode as a description, and the masking
            // and routing flags.
            InterchangeLocalHostSettings getX12InterchangeLocalHostSettings = GetX12InterchangeLocalHostSettings(receiverProtocolSettings);
            advancedSettings.interchangeLocalHostSettingData = getX12InterchangeLocalHostSettings;

            // Control number ranges are shown as "<lower> to <upper>", for example "1 to
            // 999999999".
            AssignControlNumbers(advancedSettingsData, receiverProtocolSettings);

            // Replaces the list built earlier in this method with a fresh one from the same
            // settings.
            SchemaSettingsInfoList schemaSettingsInfo = GetX12SchemaSettingsInfo(receiverProtocolSettings);
            advancedSettings.schemaSettingsData = schemaSettingsInfo;

            // Message filter type and the filtered transaction sets.
            TransactionSetListSettings transactionSetListSettings = GetX12TransactionSetDetails(receiverProtocolSettings);
            advancedSettings.transactionSetListSettingData = transactionSetListSettings;

            return advancedSettings;
        }

        /// <summary>
        /// Fills FAExpected, the version text and the AK901 flag, starting from the default version
        /// set by GetX12AcknowledgeSettings.
        /// </summary>
        internal void AssignX12AcknowledgementImplementation(AcknowledgeSettingsInfo acknowledgeSettingsInfo, X12ProtocolSettings x12ProtocolSettings)
        {
            // An FA is reported as expected when either a functional (997) or an implementation
            // (999) acknowledgement is needed.
            if (x12ProtocolSettings.AcknowledgementSettings.NeedFunctionalAcknowledgement || x12ProtocolSettings.AcknowledgementSettings.NeedImplementationAcknowledgement)
            {
                acknowledgeSettingsInfo.FAExpected = true;
            }
            else
            {
                acknowledgeSettingsInfo.FAExpected = false;
            }
            // When an implementation acknowledgement is needed, the shown version is the 999 one.
            // Otherwise it is the 997 one. If the chosen version string is null, the default "997
            // (Version 4010)" set by the caller is kept.
            if (x12ProtocolSettings.AcknowledgementSettings.NeedImplementationAcknowledgement)
            {
                if (x12ProtocolSettings.AcknowledgementSettings.ImplementationAcknowledgementVersion != null)
                {
                    // The version string must parse as an integer, or int.Parse throws.
                    EDIAcknowledgementVersion implementationVersion = (EDIAcknowledgementVersion)int.Parse(x12ProtocolSettings.AcknowledgementSettings.ImplementationAcknowledgementVersion);
                    // For example, a version whose description is D gives "999 (Version D)".
                    acknowledgeSettingsInfo.version = "999 (Version " + GetEnumDescription(implementationVersion) + ")";
                }
            }
            else
            {
                if (x12ProtocolSettings.AcknowledgementSettings.FunctionalAcknowledgementVersion != null)
                {
                    EDIAcknowledgementVersion functionalVersion = (EDIAcknowledgementVersion)int.Parse(x12ProtocolSettings.AcknowledgementSettings.FunctionalAcknowledgementVersion);
                    // The functional text is built with a leading space, for example " 997
                    // (Version D)", so text compares must include it.
                    acknowledgeSettingsInfo.version = " 997 (Version " + GetEnumDescription(functionalVersion) + ")";
                }
            }
            // AK901 generation is copied only on this path. Otherwise the false set in
            // GetX12AcknowledgeSettings stays.
            acknowledgeSettingsInfo.enableAcknowledgmentAK901 = x12ProtocolSettings.AcknowledgementSettings.GeneratePatAK901;

        }
        /// <summary>
        /// Builds the X12 acknowledgement view. TA1 and loop flags are copied, and the two batching
        /// flags are inverted.
        /// </summary>
        internal AcknowledgeSettingsInfo GetX12AcknowledgeSettings(X12ProtocolSettings x12ProtocolSettings)
        {
            // The "do not batch" fields negate the batch flags, so BatchTechnicalAcknowledgements
            // set to true gives isDonotBatchTA1 false.
            AcknowledgeSettingsInfo acknowledgeSettingsInfo = new AcknowledgeSettingsInfo
            {
                TA1Expected = x12ProtocolSettings.AcknowledgementSettings.NeedTechnicalAcknowledgement,
                Ak2IK2 = x12ProtocolSettings.AcknowledgementSettings.NeedLoopForValidMessages,
                version = defaultReceiverAcknowledgementVersion,
                isDonotBatchTA1 = !x12ProtocolSettings.AcknowledgementSettings.BatchTechnicalAcknowledgements,
                isDonotBatchFA = !x12ProtocolSettings.AcknowledgementSettings.BatchFunctionalAcknowledgements,
                enableAcknowledgmentAK901 = false
            };
            // Set only when the reflection check finds the property.
            bool GetNeedImplementationAcknowledgement = false;

            // Any exception from the check is swallowed, leaving the flag false.
            try
            {
                // The property is looked up by reflection, so this code also runs against an
                // X12AcknowledgementSettings type that lacks it. Without the property, only the
                // functional acknowledgement flag decides FAExpected.
                if (typeof(X12AcknowledgementSettings).GetProperty("NeedImplementationAcknowledgement", typeof(bool)) != null)
                {
                    GetNeedImplementationAcknowledgement = true;
                }
            }
            catch (Exception)
            {

            }
            if (GetNeedImplementationAcknowledgement)
            {
                AssignX12AcknowledgementImplementation(acknowledgeSettingsInfo, x12ProtocolSettings);
            }
            else
            {
                // Without the property, only NeedFunctionalAcknowledgement sets FAExpected, and
                // the version keeps its default.
                if (x12ProtocolSettings.AcknowledgementSettings.NeedFunctionalAcknowledgement)
                {
                    acknowledgeSettingsInfo.FAExpected = true;
                }
                else
                {
                    acknowledgeSettingsInfo.FAExpected = false;
                }
            }
            return acknowledgeSettingsInfo;
        }
        /// <summary>
        /// Lists the X12 message filter: the filter type name and one entry per filtered
        /// transaction set.
        /// </summary>
        internal TransactionSetListSettings GetX12TransactionSetDetails(X12ProtocolSettings x12ProtocolSettings)
        {
            TransactionSetListSettings transactionSetListSettings = new TransactionSetListSettings
            {
                supportExcludeTransactionSets = x12ProtocolSettings.MessageFilter.MessageFilterType.ToString(),
                TransactionSetList = new TransactionSetList()
            };

            foreach (X12MessageIdentifier messageIdentifier in x12ProtocolSettings.MessageFilter.GetFilterMessages())
            {
                TransactionSet transactionSet = new TransactionSet();

                int messageIdNumber = 0;
                // A numeric id such as "850" parses to 850 and is cast to the enum. A non-numeric
                // id goes through the transaction-type dictionary by exact key.
                if (int.TryParse(messageIdentifier.MessageId, out messageIdNumber))
                {
                    EDIX12TransactionType transactionType = (EDIX12TransactionType)messageIdNumber;
                    transactionSet.name = GetEnumDescription(transactionType);
                }
                else
                {
                    EDIX12TransactionType transactionType = (EDIX12TransactionType)(new EDIEnumDictionaries().transactionType).Where(objDictionary => objDictionary.Key == messageIdentifier.MessageId).FirstOrDefault().Value;
                    transactionSet.name = GetEnumDescription(transactionType);
                }


                // Entries keep the order that GetFilterMessages returns.
                transactionSetListSettings.TransactionSetList.Add(transactionSet);
            }
            return transactionSetListSettings;
        }

        /// <summary>
        /// One resolver entry per X12 envelope override, with the GS fields shown as text.
        /// </summary>
        internal EnvelopeSettingsInfoList GetX12EnvelopeSettings(X12ProtocolSettings protocolSettings)
        {
            EnvelopeSettingsInfoList envelopeSettingsInfoList = new EnvelopeSettingsInfoList();

            // Envelope defaults used to flag the default override.
            X12EnvelopeSettings defaultEnvelopeSettings = protocolSettings.EnvelopeSettings;
            foreach (X12EnvelopeOverrides envelope in protocolSettings.EnvelopeSettings.GetOverrides())
            {
                EnvelopeSettingsInfo envelopeSettings = new EnvelopeSettingsInfo();
                // An override is flagged as default when its header version and functional group
                // id both equal the envelope defaults.
                if (envelope.HeaderVersion.Equals(defaultEnvelopeSettings.GroupHeaderVersion) && envelope.FunctionalIdentifierCode.Equals(defaultEnvelopeSettings.FunctionalGroupId))
                {
                    envelopeSettings.isDefault = true;
                }

                // Both codes must name an enum member, ignoring case, or Enum.Parse throws.
                EDIX12EnvelopeAgency enumAgency = (EDIX12EnvelopeAgency)System.Enum.Parse(typeof(EDIX12EnvelopeAgency), envelope.ResponsibleAgencyCode, true);

                EDIX12EnvelopeGS1 enumFunctionalGroup = (EDIX12EnvelopeGS1)System.Enum.Parse(typeof(EDIX12EnvelopeGS1), envelope.FunctionalIdentifierCode, true);

                int messageIdNumber = 0;
                // A numeric message id that is not a defined transaction type leaves
                // transactionType unset. A non-numeric id is looked up by key in the dictionary.
                if (int.TryParse(envelope.MessageId, out messageIdNumber))
                {
                    // A number with no matching member is skipped rather than cast, so
                    // transactionType stays at its default.
                    if (Enum.IsDefined(typeof(EDIX12TransactionType), messageIdNumber))
                    {
                        EDIX12TransactionType transactionType = (EDIX12TransactionType)messageIdNumber;
                        envelopeSettings.transactionType = GetEnumDescription(transactionType);
                    }
                }
                else
                {
                    EDIX12TransactionType transactionType = (EDIX12TransactionType)(new EDIEnumDictionaries().transactionType).Where(objDictionary => objDictionary.Key == envelope.MessageId).FirstOrDefault().Value;
                    envelopeSettings.transactionType = GetEnumDescription(transactionType);
                }
                // Namespace and protocol version copied as stored.
                envelopeSettings.schema = envelope.TargetNamespace;
                envelopeSettings.releaseVersion = envelope.ProtocolVersion;
                // GS1 and GS7 show descriptions of the parsed codes, GS2, GS3 and GS8 turn null
                // into "", and GS4 and GS5 are the format enum names.
                envelopeSettings.GS1 = GetEnumDescription(enumFunctionalGroup);
                envelopeSettings.GS2 = string.IsNullOrEmpty(envelope.SenderApplicationId) ? "" : envelope.SenderApplicationId;
                envelopeSettings.GS3 = string.IsNullOrEmpty(envelope.ReceiverApplicationId) ? "" : envelope.ReceiverApplicationId;
                envelopeSettings.GS4 = envelope.DateFormat.ToString();
                envelopeSettings.GS5 = envelope.TimeFormat.ToString();
                envelopeSettings.GS7 = GetEnumDescription(enumAgency);
                envelopeSettings.GS8 = string.IsNullOrEmpty(envelope.HeaderVersion) ? "" : envelope.HeaderVersion;

                envelopeSettingsInfoList.Add(envelopeSettings);
            }
            return envelopeSettingsInfoList;
        }

        /// <summary>
        /// Each separator is a code point turned into a string with Char.ConvertFromUtf32, so 42
        /// gives "*". A value outside the Unicode range or in the surrogate range throws.
        /// </summary>
        internal CharacterSetSeparatorsInfo GetX12CharacterSetSeparatorsInfo(X12ProtocolSettings protocolSettings)
        {
            CharacterSetSeparatorsInfo characterSetSeparatorsInfo = new CharacterSetSeparatorsInfo
            {
                schema = "Default",
                inputType = "Char",
                componentElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ComponentSeparator),
                dataElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.DataElementSeparator),
                replacementChar = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ReplaceChar),
                segmentTerminator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.SegmentTerminator),
                segmentTerminatorSuffix = protocolSettings.FramingSettings.SegmentTerminatorSuffix.ToString(),
                replaceSeparatorsInPayload = protocolSettings.FramingSettings.ReplaceSeparatorsInPayload
            };
            return characterSetSeparatorsInfo;
        }

        /// <summary>
        /// One entry per X12 validation override, and isDefault is false for every entry.
        /// </summary>
        internal ValidationSettingsInfoList GetX12ValidationSettingsInfo(X12ProtocolSettings protocolSettings)
        {
            ValidationSettingsInfoList validationSettingsInfoList = new ValidationSettingsInfoList();

            foreach (X12ValidationOverrides validation in protocolSettings.ValidationSettings.GetOverrides())
            {
                // The EDI and XSD validation flags are copied directly.
                ValidationSettingsInfo validationSettingsInfo = new ValidationSettingsInfo
                {
                    isDefault = false,
                    ediValidation = validation.ValidateEDITypes,
                    extendedValidation = validation.ValidateXSDTypes,
                };

                int messageIdNumber = 0;
                // A numeric message id is cast to the transaction enum, and any other id is looked
                // up in the dictionary.
                if (int.TryParse(validation.MessageId, out messageIdNumber))
                {
                    EDIX12TransactionType transactionType = (EDIX12TransactionType)messageIdNumber;
                    validationSettingsInfo.messageType = GetEnumDescription(transactionType);
                }
                else
                {
                    EDIX12TransactionType transactionType = (EDIX12TransactionType)(new EDIEnumDictionaries().transactionType).Where(objDictionary => objDictionary.Key == validation.MessageId).FirstOrDefault().Value;
                    validationSettingsInfo.messageType = GetEnumDescription(transactionType);
                }

                #region Validation Override Property Check
                // Reset for each override, and the reflection check runs again each time.
                bool GetTrimLeadingAndTrailingSpacesAndZerosEnabled = false;
                try
                {
                    // The property is looked up by reflection so the trim policy is used only when
                    // the overrides type has it. Otherwise only allow or not-allowed is reported.
                    if (typeof(X12ValidationOverrides).GetProperty("TrimLeadingAndTrailingSpacesAndZeroes", typeof(bool)) != null)
                    {
                        GetTrimLeadingAndTrailingSpacesAndZerosEnabled = true;
                    }
                }
                catch (Exception)
                {

                }
                if (GetTrimLeadingAndTrailingSpacesAndZerosEnabled)
                {
                    AssignValidationTrimLeadingAndTrailingSpacesAndZeroes(validationSettingsInfo, validation);
                }
                else
                {
                    EDILeadingSpacesZerosPolicy LeadingTrailingZerosPolicy = EDILeadingSpacesZerosPolicy.NotAllowed;
                    // Allowed is shown by its name and NotAllowed by its description.
                    validationSettingsInfo.allowLeadingTrailingZeros = validation.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(LeadingTrailingZerosPolicy);
                }
                #endregion
                // The trailing separator policy is shown by its enum name.
                validationSettingsInfo.trailingSeparator = validation.TrailingSeparatorPolicy.ToString();

                validationSettingsInfoList.Add(validationSettingsInfo);
            }

            return validationSettingsInfoList;
        }
        /// <summary>
        /// Decides the leading and trailing text for one X12 override when the trim property
        /// exists.
        /// </summary>
        internal void AssignValidationTrimLeadingAndTrailingSpacesAndZeroes(ValidationSettingsInfo validationSettingsInfo, X12ValidationOverrides x12ValidationOverrides)
        {
            // Trim takes precedence over the allow flag when both are set.
            if (x12ValidationOverrides.TrimLeadingAndTrailingSpacesAndZeroes)
            {
                // Trim is shown by its enum name.
                validationSettingsInfo.allowLeadingTrailingZeros = EDILeadingSpacesZerosPolicy.Trim.ToString();
            }
            else
            {
                EDILeadingSpacesZerosPolicy LeadingTrailingZerosPolicy = EDILeadingSpacesZerosPolicy.NotAllowed;
                validationSettingsInfo.allowLeadingTrailingZeros = x12ValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(LeadingTrailingZerosPolicy);
            }
        }
        /// <summary>
        /// One entry per X12 schema override.
        /// </summary>
        internal SchemaSettingsInfoList GetX12SchemaSettingsInfo(X12ProtocolSettings protocolSettings)
        {
            SchemaSettingsInfoList schemSettingsInfoList = new SchemaSettingsInfoList();

            foreach (X12SchemaOverrides schemaSetting in protocolSettings.SchemaSettings.GetOverrides())
            {
                SchemaSettingsInfo schemaSettingsInfo = new SchemaSettingsInfo();

                // An override is the default schema when its namespace equals the settings'
                // namespace.
                if (protocolSettings.SchemaSettings.TargetNamespace.Equals(schemaSetting.TargetNamespace))
                {
                    schemaSettingsInfo.isDefaultSchema = true;
                }
                else
                {
                    schemaSettingsInfo.isDefaultSchema = false;
                }
                // Sender application copied as stored, null included.
                schemaSettingsInfo.schema = schemaSetting.TargetNamespace;
                schemaSettingsInfo.senderApplication = schemaSetting.SenderApplicationId;
                // Both start empty and stay so when there is no message id or control version.
                schemaSettingsInfo.version = string.Empty;
                schemaSettingsInfo.transactionType = string.Empty;
                // An empty message id leaves transactionType as "".
                if (!string.IsNullOrEmpty(schemaSetting.MessageId))
                {
                    int messageIdNumber = 0;
                    if (int.TryParse(schemaSetting.MessageId, out messageIdNumber))
                    {
                        EDIX12TransactionType transactionType = (EDIX12TransactionType)messageIdNumber;
                        schemaSettingsInfo.transactionType = GetEnumDescription(transactionType);
                    }
                    else
                    {
                        EDIX12TransactionType transactionType = (EDIX12TransactionType)(new EDIEnumDictionaries().transactionType).Where(objDictionary => objDictionary.Key == schemaSetting.MessageId).FirstOrDefault().Value;
                        schemaSettingsInfo.transactionType = GetEnumDescription(transactionType);
                    }

                }
                // The version comes from the envelope control version, so every override row shows
                // the same version.
                if (!string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ControlVersionNumber))
                {
                    // Must be numeric when present, or int.Parse throws.
                    EDIX12SchemaVersion schemaVersion = (EDIX12SchemaVersion)int.Parse(protocolSettings.EnvelopeSettings.ControlVersionNumber);
                    schemaSettingsInfo.version = GetEnumDescription(schemaVersion);
                }
                schemSettingsInfoList.Add(schemaSettingsInfo);
            }
            return schemSettingsInfoList;
        }
        /// <summary>
        /// Acknowledgement control range and inbound batch mode for X12, plus three acknowledgement
        /// and processing flags.
        /// </summary>
        internal InterchangeLocalHostSettings GetX12InterchangeLocalHostSettings(X12ProtocolSettings protocolSettings)
        {
            // Both text fields start as "" and are overwritten below.
            InterchangeLocalHostSettings interchangeLocalHostSettings = new InterchangeLocalHostSettings
            {
                ackControlNumber = string.Empty,
                internalInboundBatch = string.Empty
            };

            // Shown as "<lower> to <upper>".
            interchangeLocalHostSettings.ackControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound.ToString() + " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound.ToString();

            // The four combinations of PreserveInterchange and SuspendInterchangeOnError map
            // one-to-one onto the four inbound batch options. This copy stores descriptions, while
            // AssignControlNumbers stores enum names.
            if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError);
            }
            else if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                // For example, PreserveInterchange set with SuspendInterchangeOnError clear gives
                // the PreserveInterchange_SuspendTransactionSetonError description.
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError);
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError);
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError);
            }
            // Masking, rollover and synchronous-acknowledgement flags are copied directly.
            interchangeLocalHostSettings.isMaskSecurityAuthorization = protocolSettings.ProcessingSettings.MaskSecurityInfo;
            interchangeLocalHostSettings.isResetLowerLimit = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberRollover;
            interchangeLocalHostSettings.isRouteAcktoSendPipeline = protocolSettings.AcknowledgementSettings.SendSynchronousAcknowledgement;

            return interchangeLocalHostSettings;
        }

        /// <summary>
        /// Copies X12 envelope control-number settings, processing flags, inbound batch mode and
        /// duplicate checks into the advanced settings.
        /// </summary>
        internal void AssignControlNumbers(AdvancedSettingsInfo advancedSettingsInfo, X12ProtocolSettings protocolSettings)
        {
            advancedSettingsInfo.interchangeControlNumber = protocolSettings.EnvelopeSettings.InterchangeControlNumberLowerBound.ToString() + " to " + protocolSettings.EnvelopeSettings.InterchangeControlNumberUpperBound.ToString();
            advancedSettingsInfo.transactionSetControlNumber = protocolSettings.EnvelopeSettings.TransactionSetControlNumberLowerBound.ToString() + " to " + protocolSettings.EnvelopeSettings.TransactionSetControlNumberUpperBound.ToString();
            advancedSettingsInfo.groupControlNumber = protocolSettings.EnvelopeSettings.GroupControlNumberLowerBound.ToString() + " to " + protocolSettings.EnvelopeSettings.GroupControlNumberUpperBound.ToString();
            // Prefix and suffix become "" when not set.
            advancedSettingsInfo.transactionSetPrefix = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.TransactionSetControlNumberPrefix) ? "" : protocolSettings.EnvelopeSettings.TransactionSetControlNumberPrefix.ToString();
            advancedSettingsInfo.transactionSetSuffix = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.TransactionSetControlNumberSuffix) ? "" : protocolSettings.EnvelopeSettings.TransactionSetControlNumberSuffix.ToString();
            // The repetition character is the ControlStandardsId code point turned into a string.
            advancedSettingsInfo.reptitionCharacter = Char.ConvertFromUtf32(protocolSettings.EnvelopeSettings.ControlStandardsId);
            // Rollover flags for the interchange, group and transaction-set control numbers.
            advancedSettingsInfo.interchangeResetLimit = protocolSettings.EnvelopeSettings.InterchangeControlNumberRollover;
            advancedSettingsInfo.groupControlResetLimit = protocolSettings.EnvelopeSettings.GroupControlNumberRollover;
            advancedSettingsInfo.transactionsetResetLimit = protocolSettings.EnvelopeSettings.TransactionSetControlNumberRollover;
            advancedSettingsInfo.applyNewId = protocolSettings.EnvelopeSettings.OverwriteExistingTransactionSetControlNumber;
            // For X12, internalSettingsDecimalFormat holds the implied-decimal flag.
            advancedSettingsInfo.internalSettingsDecimalFormat = protocolSettings.ProcessingSettings.ConvertImpliedDecimal;
            advancedSettingsInfo.internalSettingsXMLTrailingSeparators = protocolSettings.ProcessingSettings.CreateEmptyXmlTagsForTrailingSeparators;

            // Stores the enum name, unlike GetX12InterchangeLocalHostSettings, which stores the
            // description.
            if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError.ToString();
            }
            else if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError.ToString();
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError.ToString();
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError.ToString();
            }
            // Read into a local so the null check and the four reads use the same object.
            var x12ValidationSettings = protocolSettings.ValidationSettings;
            // Duplicate-check fields are left unset when there are no validation settings.
            if (x12ValidationSettings != null)
            {
                // The validity period is shown in its string form.
                advancedSettingsInfo.controlCheckDuplicateDays = x12ValidationSettings.InterchangeControlNumberValidityPeriod.ToString();
                advancedSettingsInfo.controlNoInterchangeDuplicates = x12ValidationSettings.CheckDuplicateInterchangeControlNumber;
                advancedSettingsInfo.disallowGroupControlNumberDuplicates = x12ValidationSettings.CheckDuplicateGroupControlNumber;
                advancedSettingsInfo.disallowTransactionsetNumberDuplicates = x12ValidationSettings.CheckDuplicateTransactionSetControlNumber;
            }
        }
        #endregion Eof PartyInformation Block

        #region ServicePortInformation

        /// <summary>
        /// Lists reporting and logging flags for every agreement, with host and guest chosen from
        /// the portal's host-partner list.
        /// </summary>
        public EDIReportingConfigurationList GetEDIReportingConfiguration()
        {
            EdiDB ediDb = new EdiDB();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            EDIReportingConfigurationList ediReportingConfigurationList = new EDIReportingConfigurationList();
            List<string> hostPartners = new List<string>();
            // Host partners come from the portal's own database for this environment, not from the
            // management database.
            var HostPartnerslisting = ediDb.GetHostParntersLists(environmentSetting.id);
            // Only partner names are kept, for the Contains checks below.
            hostPartners.AddRange(HostPartnerslisting.Select(Query => Query.partnerName));
            // Every agreement is loaded, whatever its protocol.
            var agreementList = context.Agreements.ToList();
            foreach (var agreement in agreementList)
            {
                string partnerName = agreement.SenderDetails.Partner;
                // Read once per agreement and reused for the four flags.
                var hostPartnerSettings = BizTalkExtensions.GetHostSettings(agreement);

                // The host is the sender when the sender is a listed host. Otherwise the receiver
                // is host and the sender guest, even when neither is listed.
                ediReportingConfigurationList.Add(new EDIReportingConfiguration
                {
                    agreementName = agreement.Name,
                    protocolType = agreement.Protocol.ToUpper(),
                    hostParty = hostPartners.Contains(partnerName) ? agreement.SenderDetails.Partner : agreement.ReceiverDetails.Partner,
                    guestParty = hostPartners.Contains(partnerName) ? agreement.ReceiverDetails.Partner : agreement.SenderDetails.Partner,
                    enableEDIReporting = hostPartnerSettings.EnableStatusReporting,
                    storeMessagePayload = hostPartnerSettings.StoreMessagePayload,
                    logErrorsToEventLog = hostPartnerSettings.LogErrorsToEventLog,
                    logWarningsToEventLog = hostPartnerSettings.LogWarningsToEventLog,
                });
            }
            return ediReportingConfigurationList;
        }

        /// <summary>
        /// Writes the four host flags from each request entry back to the matching agreement.
        /// </summary>
        public void SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request)
        {
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            foreach (EDIReportingConfiguration ediReportingConfiguration in request.ediReportingConfigurationList)
            {
                // Every agreement with this name is loaded, and the partner check below picks one
                // of them.
                var agreements = context.Agreements.Where(e => e.Name == ediReportingConfiguration.agreementName).ToList();

                foreach (var agreement in agreements)
                {
                    // The configuration may name host and guest in either direction relative to
                    // sender and receiver. Only the first matching agreement with this name is
                    // updated.
                    if ((agreement.ReceiverDetails.Partner == ediReportingConfiguration.guestParty && agreement.SenderDetails.Partner == ediReportingConfiguration.hostParty) ||
                        (agreement.SenderDetails.Partner == ediReportingConfiguration.guestParty && agreement.ReceiverDetails.Partner == ediReportingConfiguration.hostParty))
                    {
                        // A fresh BizTalkHostSettings is built, so only the four flags copied here
                        // are written.
                        var hostPartnerSettings = new BizTalkHostSettings();
                        hostPartnerSettings.EnableStatusReporting = ediReportingConfiguration.enableEDIReporting;
                        hostPartnerSettings.StoreMessagePayload = ediReportingConfiguration.storeMessagePayload;
                        hostPartnerSettings.LogErrorsToEventLog = ediReportingConfiguration.logErrorsToEventLog;
                        hostPartnerSettings.LogWarningsToEventLog = ediReportingConfiguration.logWarningsToEventLog;
                        // Written through BizTalkExtensions onto the tracked agreement, and
                        // persisted by SaveChanges below.
                        BizTalkExtensions.SetHostSettings(agreement, hostPartnerSettings);
                        // Stops at the first match, so later agreements with the same name and
                        // partners are left unchanged.
                        break;
                    }
                }
            }
            // All updates are saved in one SaveChanges call after the loop. Nothing is written
            // when no agreement matched.
            context.SaveChanges();
        }

        /// <summary>
        /// Lists the NRR switches of every AS2 agreement, split across the two one-way legs.
        /// </summary>
        public NRRConfigurationList GetNRRConfiguration()
        {
            EdiDB ediDb = new EdiDB();
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            NRRConfigurationList nrrConfigurationList = new NRRConfigurationList();
            List<string> hostPartners = new List<string>();
            // The host list comes from the portal database for this environment.
            var HostPartnerslisting = ediDb.GetHostParntersLists(environmentSetting.id);
            foreach (var hostpartner in HostPartnerslisting)
            {
                hostPartners.Add(hostpartner.partnerName);
            }
            // The protocol is compared with the lowercase literal "as2".
            List<Agreement> agreementList = context.Agreements.Where(Query => Query.Protocol == "as2").ToList();
            // An empty list is returned when there are no such agreements.
            if (agreementList.Any())
            {
                foreach (var agreement in agreementList)
                {
                    string ReceiverName = agreement.ReceiverDetails.Partner;
                    string senderName = agreement.SenderDetails.Partner;

                    string hostPartner = string.Empty;
                    string guestPartner = string.Empty;
                    // The receiver is checked first. When both parties are listed hosts, the
                    // receiver becomes the host. When neither is, the sender becomes the host.
                    if (hostPartners.Contains(ReceiverName))
                    {
                        hostPartner = ReceiverName;
                        guestPartner = senderName;
                    }
                    else
                    {
                        hostPartner = senderName;
                        guestPartner = ReceiverName;
                    }

                    // Outbound flags and inbound MDN are read from the host-to-guest leg. The
                    // inbound message flags and outbound MDN are read from the guest-to-host leg,
                    // as at line 1104.
                    var protocolsettings = agreement.GetOnewayAgreement(hostPartner, guestPartner).GetProtocolSettings<AS2ProtocolSettings>();
                    // isAllowedHostSettings starts false and is set only below.
                    NRRConfigurationDetails nrrconfiguraton = new NRRConfigurationDetails
                    {
                        agreementName = agreement.Name,
                        guestPartner = guestPartner,
                        hostPartner = hostPartner,
                    };
                    // This is true only when the chosen host is really in the host list. It stays
                    // false when the sender was picked only as the fallback.
                    if (hostPartners.Contains(hostPartner))
                    {
                        nrrconfiguraton.isAllowedHostSettings = true;
                    }
                    // The outbound switches come from the host-to-guest leg.
                    nrrconfiguraton.NRRForOutboundDecodedMessage = protocolsettings.SecuritySettings.EnableNRRForOutboundDecodedMessages;
                    nrrconfiguraton.NRRForOutboundEncodedMessage = protocolsettings.SecuritySettings.EnableNRRForOutboundEncodedMessages;

                    nrrconfiguraton.NRRForInboundMDN = protocolsettings.SecuritySettings.EnableNRRForInboundMDN;

                    // The same variable is reused for the guest-to-host leg.
                    protocolsettings = agreement.GetOnewayAgreement(guestPartner, hostPartner).GetProtocolSettings<AS2ProtocolSettings>();

                    nrrconfiguraton.NRRForInboundEncodedMessage = protocolsettings.SecuritySettings.EnableNRRForInboundEncodedMessages;
                    nrrconfiguraton.NRRForInboundDecodedMessage = protocolsettings.SecuritySettings.EnableNRRForInboundDecodedMessages;

                    nrrconfiguraton.NRRForOutboundMDN = protocolsettings.SecuritySettings.EnableNRRForOutboundMDN;

                    nrrConfigurationList.Add(nrrconfiguraton);
                }
            }
            return nrrConfigurationList;
        }
        /// <summary>
        /// Applies the NRR switches of each entry to both legs of its agreement and saves once at
        /// the end.
        /// </summary>
        public void SetNRRConfiguration(NRRConfigurationList configurationList)
        {
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            foreach (NRRConfigurationDetails configurationDetail in configurationList)
            {

                // The name plus the host and guest pair in either order must identify at most one
                // agreement. SingleOrDefault throws if more than one matches.
                var agreement = context.Agreements.ToList().Where(e => e.Name == configurationDetail.agreementName &&
                                  (e.ReceiverDetails.Partner.Equals(configurationDetail.guestPartner) || e.ReceiverDetails.Partner.Equals(configurationDetail.hostPartner))
                                  && (e.SenderDetails.Partner.Equals(configurationDetail.guestPartner) || e.SenderDetails.Partner.Equals(configurationDetail.hostPartner))).SingleOrDefault();
                // An entry with no matching agreement is skipped without an error.
                if (agreement != null)
                {
                    // Writes the same leg split that GetNRRConfiguration reads. Host-to-guest gets
                    // outbound and inbound MDN, and guest-to-host gets inbound messages and
                    // outbound MDN.
                    var as2ProtocolSettings = agreement.GetOnewayAgreement(configurationDetail.hostPartner, configurationDetail.guestPartner).GetProtocolSettings<AS2ProtocolSettings>();
                    as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundDecodedMessages = configurationDetail.NRRForOutboundDecodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundEncodedMessages = configurationDetail.NRRForOutboundEncodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForInboundMDN = configurationDetail.NRRForInboundMDN;
                    // The guest-to-host leg.
                    var as2ProtocolSettingsGuest = agreement.GetOnewayAgreement(configurationDetail.guestPartner, configurationDetail.hostPartner).GetProtocolSettings<AS2ProtocolSettings>();
                    as2ProtocolSettingsGuest.SecuritySettings.EnableNRRForInboundEncodedMessages = configurationDetail.NRRForInboundEncodedMessage;
                    as2ProtocolSettingsGuest.SecuritySettings.EnableNRRForInboundDecodedMessages = configurationDetail.NRRForInboundDecodedMessage;
                    as2ProtocolSettingsGuest.SecuritySettings.EnableNRRForOutboundMDN = configurationDetail.NRRForOutboundMDN;
                }
            }
            // Changes to the protocol settings objects are persisted only by this SaveChanges,
            // after every entry has been applied.
            context.SaveChanges();
        }
        #endregion Eof ServicePortInformation

        #region EDIFACTPartnerInformation
        /// <summary>
        /// Each section is built by its own helper. The envelope list is attached to the envelope
        /// settings before they are stored.
        /// </summary>
        internal EDIFACTEDIProtocolSettings GetEDIFACTProtocolSettings(EDIFACTProtocolSettings protocolSettings)
        {
            // Builds the EDIFACT view with empty nested objects, then each helper below fills or
            // replaces one part.
            EDIFACTEDIProtocolSettings ediFACTEDIProtocolSettings = new EDIFACTEDIProtocolSettings
            {
                acknowledgeSettingsData = new EDIFACTAcknowledgeSettingsInfo(),
                basicSettingsData = new EDIFACTBasicSettingsInfo(),
                schemaSettingsData = new EDIFACTSchemaSettingsInfoList(),
                advancedSettingsData = new AdvancedSettingsInfo(),
                interchangeLocalHostSettingData = new InterchangeLocalHostSettings()
            };
            ediFACTEDIProtocolSettings.advancedSettingsData.validationSettingsData = new ValidationSettingsInfoList();

            ediFACTEDIProtocolSettings.transactionSetListSettingData = new TransactionSetListSettings();
            // A placeholder envelope object, replaced below by the one built from the settings.
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData = new EDIFACTEnvelopeSettingsInfo
            {
                ediFACTEnvelopeListData = new EDIFACTEnvelopeInfoList()
            };

            // Envelope identifiers, passwords, routing addresses and syntax version.
            EDIFACTBasicSettingsInfo getEDIFACTBasicSettingsInfo = GetEDIFACTBasicSettingsInfo(protocolSettings);
            ediFACTEDIProtocolSettings.basicSettingsData = getEDIFACTBasicSettingsInfo;

            // EDIFACT acknowledgement flags.
            EDIFACTAcknowledgeSettingsInfo ediFactAcknowledgeSetttingsInfo = GetEDIFACTAcknowledgementSettings(protocolSettings);
            ediFACTEDIProtocolSettings.acknowledgeSettingsData = ediFactAcknowledgeSetttingsInfo;

            // Acknowledgement control range and inbound batch mode as descriptions.
            InterchangeLocalHostSettings interchangeHostSettings = GetEDIFACTInterchangeLocalHostSettings(protocolSettings);
            ediFACTEDIProtocolSettings.interchangeLocalHostSettingData = interchangeHostSettings;

            // Schema overrides, one entry each.
            EDIFACTSchemaSettingsInfoList schemaSettingsInfoList = GetEDIFACTSchemaSettingsInfo(protocolSettings);
            ediFACTEDIProtocolSettings.schemaSettingsData = schemaSettingsInfoList;

            // Control-number ranges, prefixes, suffixes and duplicate checks.
            AssignEDIFACTControlNumbers(ediFACTEDIProtocolSettings.advancedSettingsData, protocolSettings);

            // Validation overrides, one entry each.
            ValidationSettingsInfoList validationSettings = GetEDIFACTValidationSettings(protocolSettings);
            ediFACTEDIProtocolSettings.advancedSettingsData.validationSettingsData = validationSettings;

            // Decimal and trailing-separator flags, and the inbound batch mode as an enum name.
            AssignEDIFACTProcessingSettings(ediFACTEDIProtocolSettings.advancedSettingsData, protocolSettings);
            // Envelope flags first, then the override list attached before the result is stored.
            EDIFACTEnvelopeSettingsInfo ediFACTEnvelopeSettingsInfoData = GetEDIFACTEnvelopeSettings(protocolSettings);
            ediFACTEnvelopeSettingsInfoData.ediFACTEnvelopeListData = GetEDITFACTEnvelopeListInfo(protocolSettings);
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData = ediFACTEnvelopeSettingsInfoData;
            // The EDIFACT character set is shown by its raw enum name, without a description
            // lookup.
            ediFACTEDIProtocolSettings.advancedSettingsData.characterSetUsed = protocolSettings.FramingSettings.CharacterSet.ToString();

            // Separators converted from code points.
            CharacterSetSeparatorsInfo ediFactchactersetSeperators = GetEDIFACTCharacterSetSeparators(protocolSettings);
            ediFACTEDIProtocolSettings.advancedSettingsData.characterSetSeparatorsData = ediFactchactersetSeperators;

            // Filter type and raw message ids.
            TransactionSetListSettings transactionSetListSettings = GetEDIFACTTransactionSet(protocolSettings);
            ediFACTEDIProtocolSettings.transactionSetListSettingData = transactionSetListSettings;

            return ediFACTEDIProtocolSettings;
        }

        /// <summary>
        /// The EDIFACT version of the interchange local host mapping, with the same four-way
        /// inbound batch choice as X12.
        /// </summary>
        internal InterchangeLocalHostSettings GetEDIFACTInterchangeLocalHostSettings(EDIFACTProtocolSettings protocolSettings)
        {
            InterchangeLocalHostSettings interchangeLocalHostSettings = new InterchangeLocalHostSettings
            {
                ackControlNumber = string.Empty,
                internalInboundBatch = string.Empty
            };
            // For example, bounds 1 and 99999 give "1 to 99999".
            interchangeLocalHostSettings.ackControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound.ToString() + " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound.ToString();

            if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError);
            }
            else if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError);
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError);
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) && (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError);
            }

            // Masking, rollover and synchronous-acknowledgement flags are copied directly.
            interchangeLocalHostSettings.isMaskSecurityAuthorization = protocolSettings.ProcessingSettings.MaskSecurityInfo;
            interchangeLocalHostSettings.isResetLowerLimit = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberRollover;
            interchangeLocalHostSettings.isRouteAcktoSendPipeline = protocolSettings.AcknowledgementSettings.SendSynchronousAcknowledgement;
            return interchangeLocalHostSettings;
        }

        /// <summary>
        /// Unlike X12, message ids are listed as stored, without an enum description.
        /// </summary>
        internal TransactionSetListSettings GetEDIFACTTransactionSet(EDIFACTProtocolSettings protocolSettings)
        {
            TransactionSetListSettings transactionSetListSettings = new TransactionSetListSettings
            {
                supportExcludeTransactionSets = protocolSettings.MessageFilter.MessageFilterType.ToString(),
                TransactionSetList = new TransactionSetList()
            };

            foreach (EDIFACTMessageIdentifier messageIdentifier in protocolSettings.MessageFilter.GetFilterMessages())
            {
                TransactionSet transactionSet = new TransactionSet
                {
                    name = messageIdentifier.MessageId,
                };

                transactionSetListSettings.TransactionSetList.Add(transactionSet);
            }
            return transactionSetListSettings;
        }
        /// <summary>
        /// The EDIFACT counterpart of the X12 trim helper, with the same precedence.
        /// </summary>
        internal void AssignEDIFACTTrimLeadingAndTrailingSpacesAndZeroes(ValidationSettingsInfo validationSettingsInfo, EDIFACTValidationOverrides ediFACTValidationOverrides)
        {
            // Trim takes precedence over the allow flag.
            if (ediFACTValidationOverrides.TrimLeadingAndTrailingSpacesAndZeroes)
            {
                validationSettingsInfo.allowLeadingTrailingZeros = EDILeadingSpacesZerosPolicy.Trim.ToString();
            }
            else
            {
                EDILeadingSpacesZerosPolicy LeadingTrailingZerosPolicy = EDILeadingSpacesZerosPolicy.NotAllowed;
                validationSettingsInfo.allowLeadingTrailingZeros = ediFACTValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(LeadingTrailingZerosPolicy);
            }

        }
        /// <summary>
        /// One entry per EDIFACT validation override. Message ids are copied raw, and isDefault is
        /// false for every entry.
        /// </summary>
        internal ValidationSettingsInfoList GetEDIFACTValidationSettings(EDIFACTProtocolSettings protocolSettings)
        {
            ValidationSettingsInfoList validationSettingsInfoList = new ValidationSettingsInfoList();

            foreach (EDIFACTValidationOverrides ediFACTValidationOverrides in protocolSettings.ValidationSettings.GetOverrides())
            {
                ValidationSettingsInfo validationSettingsInfo = new ValidationSettingsInfo
                {
                    isDefault = false,
                    ediValidation = ediFACTValidationOverrides.ValidateEDITypes,
                    extendedValidation = ediFACTValidationOverrides.ValidateXSDTypes,
                    messageType = ediFACTValidationOverrides.MessageId,
                };

                #region Validation Override Property Check
                // Reset for each override.
                bool GetTrimLeadingAndTrailingSpacesAndZerosEnabled = false;
                try
                {
                    // The same reflection check as the X12 path, for the EDIFACT overrides type.
                    if (typeof(EDIFACTValidationOverrides).GetProperty("TrimLeadingAndTrailingSpacesAndZeroes", typeof(bool)) != null)
                    {
                        GetTrimLeadingAndTrailingSpacesAndZerosEnabled = true;
                    }
                }
                catch (Exception)
                {

                }
                if (GetTrimLeadingAndTrailingSpacesAndZerosEnabled)
                {
                    AssignEDIFACTTrimLeadingAndTrailingSpacesAndZeroes(validationSettingsInfo, ediFACTValidationOverrides);
                }
                else
                {
                    EDILeadingSpacesZerosPolicy LeadingTrailingZerosPolicy = EDILeadingSpacesZerosPolicy.NotAllowed;
                    // Allowed is shown by its name and NotAllowed by its description.
                    validationSettingsInfo.allowLeadingTrailingZeros = ediFACTValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(LeadingTrailingZerosPolicy);
                }
                #endregion
                // The trailing separator policy is shown by its enum name.
                validationSettingsInfo.trailingSeparator = ediFACTValidationOverrides.TrailingSeparatorPolicy.ToString();

                validationSettingsInfoList.Add(validationSettingsInfo);
            }
            return validationSettingsInfoList;
        }
        internal CharacterSetSeparatorsInfo GetEDIFACTCharacterSetSeparators(EDIFACTProtocolSettings protocolSettings)
        {
            // replacementChar is filled from the repetition separator, and the decimal notation is
            // the indicator's enum name.
            CharacterSetSeparatorsInfo characterSetSeparatorsInfo = new CharacterSetSeparatorsInfo
            {
                schema = "Default",
                inputType = "Char",
                componentElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ComponentSeparator),
                dataElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.DataElementSeparator),
                decimalNotation = protocolSettings.FramingSettings.DecimalPointIndicator.ToString(),
                releaseIndicator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ReleaseIndicator),
                replacementChar = Char.ConvertFromUtf32(protocolSettings.FramingSettings.RepetitionSeparator),
                segmentTerminator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.SegmentTerminator),
                segmentTerminatorSuffix = protocolSettings.FramingSettings.SegmentTerminatorSuffix.ToString(),
            };
            return characterSetSeparatorsInfo;
        }
        /// <summary>
        /// One entry per EDIFACT envelope override, with each UNG and UNH field copied and null
        /// shown as "".
        /// </summary>
        internal EDIFACTEnvelopeInfoList GetEDITFACTEnvelopeListInfo(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTEnvelopeInfoList ediFactEnvelopeInfoItem = new EDIFACTEnvelopeInfoList();
            foreach (EDIFACTEnvelopeOverrides ediFactEnvelope in protocolSettings.EnvelopeSettings.GetOverrides())
            {
                EDIFACTEnvelopeInfo ediFactEnvelopeInfo = new EDIFACTEnvelopeInfo();
                // An override counts as default only when all four group fields equal the envelope
                // defaults.
                if (protocolSettings.EnvelopeSettings.GroupMessageVersion.Equals(ediFactEnvelope.GroupHeaderMessageVersion) &&
                    protocolSettings.EnvelopeSettings.GroupMessageRelease.Equals(ediFactEnvelope.GroupHeaderMessageRelease) &&
                    protocolSettings.EnvelopeSettings.GroupApplicationSenderId.Equals(ediFactEnvelope.SenderApplicationId) &&
                    protocolSettings.EnvelopeSettings.GroupAssociationAssignedCode.Equals(ediFactEnvelope.AssociationAssignedCode))
                {
                    ediFactEnvelopeInfo.isDefault = true;
                }
                ediFactEnvelopeInfo.schema = string.IsNullOrEmpty(ediFactEnvelope.TargetNamespace) ? "" : ediFactEnvelope.TargetNamespace;
                ediFactEnvelopeInfo.UNG1 = string.IsNullOrEmpty(ediFactEnvelope.FunctionalGroupId) ? "" : ediFactEnvelope.FunctionalGroupId;
                ediFactEnvelopeInfo.UNG21 = string.IsNullOrEmpty(ediFactEnvelope.SenderApplicationId) ? "" : ediFactEnvelope.SenderApplicationId;
                ediFactEnvelopeInfo.UNG22 = string.IsNullOrEmpty(ediFactEnvelope.SenderApplicationQualifier) ? "" : ediFactEnvelope.SenderApplicationQualifier;
                ediFactEnvelopeInfo.UNG31 = string.IsNullOrEmpty(ediFactEnvelope.ReceiverApplicationId) ? "" : ediFactEnvelope.ReceiverApplicationId;
                ediFactEnvelopeInfo.UNG32 = string.IsNullOrEmpty(ediFactEnvelope.ReceiverApplicationQualifier) ? "" : ediFactEnvelope.ReceiverApplicationQualifier;
                ediFactEnvelopeInfo.UNG6 = string.IsNullOrEmpty(ediFactEnvelope.ControllingAgencyCode) ? "" : ediFactEnvelope.ControllingAgencyCode;
                // UNG71 and UNG72 take the group header version and release, but are set to ""
                // when the override's message version or release is empty.
                ediFactEnvelopeInfo.UNG71 = string.IsNullOrEmpty(ediFactEnvelope.MessageVersion) ? "" : ediFactEnvelope.GroupHeaderMessageVersion;
                ediFactEnvelopeInfo.UNG72 = string.IsNullOrEmpty(ediFactEnvelope.MessageRelease) ? "" : ediFactEnvelope.GroupHeaderMessageRelease;
                ediFactEnvelopeInfo.UNG73 = string.IsNullOrEmpty(ediFactEnvelope.AssociationAssignedCode) ? "" : ediFactEnvelope.AssociationAssignedCode;
                ediFactEnvelopeInfo.UNG8 = string.IsNullOrEmpty(ediFactEnvelope.ApplicationPassword) ? "" : ediFactEnvelope.ApplicationPassword;
                // The UNH fields come from the message-level values.
                ediFactEnvelopeInfo.UNH21 = string.IsNullOrEmpty(ediFactEnvelope.MessageId) ? "" : ediFactEnvelope.MessageId;
                ediFactEnvelopeInfo.UNH22 = string.IsNullOrEmpty(ediFactEnvelope.MessageVersion) ? "" : ediFactEnvelope.MessageVersion;
                ediFactEnvelopeInfo.UNH23 = string.IsNullOrEmpty(ediFactEnvelope.MessageRelease) ? "" : ediFactEnvelope.MessageRelease;
                ediFactEnvelopeInfo.UNH24 = string.IsNullOrEmpty(ediFactEnvelope.MessageAssociationAssignedCode) ? "" : ediFactEnvelope.MessageAssociationAssignedCode;

                ediFactEnvelopeInfoItem.Add(ediFactEnvelopeInfo);
            }
            return ediFactEnvelopeInfoItem;
        }
        /// <summary>
        /// One entry per EDIFACT schema override.
        /// </summary>
        internal EDIFACTSchemaSettingsInfoList GetEDIFACTSchemaSettingsInfo(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTSchemaSettingsInfoList ediFactSchemSettingsInfoItem = new EDIFACTSchemaSettingsInfoList();
            // Default schema settings used for the namespace comparison.
            EDIFACTSchemaSettings defaultSchemaSetttings = protocolSettings.SchemaSettings;

            foreach (var schemaSetting in protocolSettings.SchemaSettings.GetOverrides())
            {
                EDIFACTSchemaSettingsInfo ediFacrSchemaSettingsInfo = new EDIFACTSchemaSettingsInfo();
                // Flags the override whose namespace equals the default schema namespace. Several
                // overrides may be flagged.
                if (defaultSchemaSetttings.TargetNamespace.Equals(schemaSetting.TargetNamespace))
                {
                    ediFacrSchemaSettingsInfo.isDefault = true;
                }
                // Every text field becomes "" when null or empty.
                ediFacrSchemaSettingsInfo.schema = string.IsNullOrEmpty(schemaSetting.TargetNamespace) ? "" : schemaSetting.TargetNamespace;
                ediFacrSchemaSettingsInfo.transactionType = string.IsNullOrEmpty(schemaSetting.MessageId) ? "" : schemaSetting.MessageId;
                ediFacrSchemaSettingsInfo.release = string.IsNullOrEmpty(schemaSetting.MessageRelease) ? "" : schemaSetting.MessageRelease;
                ediFacrSchemaSettingsInfo.version = string.IsNullOrEmpty(schemaSetting.MessageVersion) ? "" : schemaSetting.MessageVersion;
                ediFacrSchemaSettingsInfo.appSenderID = string.IsNullOrEmpty(schemaSetting.ApplicationSenderID) ? "" : schemaSetting.ApplicationSenderID;
                ediFacrSchemaSettingsInfo.appSenderCodeQualifier = string.IsNullOrEmpty(schemaSetting.ApplicationSenderQualifier) ? "" : schemaSetting.ApplicationSenderQualifier;
                ediFacrSchemaSettingsInfo.associationAssignedCode = string.IsNullOrEmpty(schemaSetting.AssociationAssignedCode) ? "" : schemaSetting.AssociationAssignedCode;
                ediFactSchemSettingsInfoItem.Add(ediFacrSchemaSettingsInfo);
            }
            return ediFactSchemSettingsInfoItem;
        }
        /// <summary>
        /// Basic EDIFACT settings. The internal identification fields start as "" and are filled
        /// only when the property exists.
        /// </summary>
        internal EDIFACTBasicSettingsInfo GetEDIFACTBasicSettingsInfo(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTBasicSettingsInfo ediFACTBasicSettingInfo = new EDIFACTBasicSettingsInfo
            {
                senderInternalIdentification = string.Empty,
                senderInternalSubIdentification = string.Empty,
                recipientInternalIdentification = string.Empty,
                recipientInternalSubIdentification = string.Empty,
                recipientReferencePasswordValue = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.RecipientReferencePasswordValue) ? "" : protocolSettings.EnvelopeSettings.RecipientReferencePasswordValue,
                recipientReferencePasswordQualifier = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.RecipientReferencePasswordQualifier) ? "" : protocolSettings.EnvelopeSettings.RecipientReferencePasswordQualifier,
                syntaxVersion = protocolSettings.FramingSettings.ProtocolVersion.ToString(),
                senderReverseRoutingAddress = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderReverseRoutingAddress) ? "" : protocolSettings.EnvelopeSettings.SenderReverseRoutingAddress,
                receiverReverseRoutingAddress = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverReverseRoutingAddress) ? "" : protocolSettings.EnvelopeSettings.ReceiverReverseRoutingAddress,
                applicationReferenceId = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ApplicationReferenceId) ? "" : protocolSettings.EnvelopeSettings.ApplicationReferenceId
            };

            // Exceptions from the check or from the copy are swallowed, so fields not yet copied
            // stay "".
            try
            {
                // The internal identification fields are copied only when the envelope settings
                // type has SenderInternalIdentification. Otherwise they stay as the empty strings
                // set above.
                if (typeof(EDIFACTEnvelopeSettings).GetProperty("SenderInternalIdentification", typeof(string)) != null)
                {
                    AssignEDIFACTEnvelopeSettings(ediFACTBasicSettingInfo, protocolSettings);

                }
            }
            catch (Exception)
            {

            }

            return ediFACTBasicSettingInfo;
        }

        /// <summary>
        /// Copies the four internal identification fields, null as "".
        /// </summary>
        internal void AssignEDIFACTEnvelopeSettings(EDIFACTBasicSettingsInfo edifactBasicSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            edifactBasicSettingsInfo.senderInternalIdentification = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderInternalIdentification) ? "" : protocolSettings.EnvelopeSettings.SenderInternalIdentification;
            edifactBasicSettingsInfo.senderInternalSubIdentification = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderInternalSubIdentification) ? "" : protocolSettings.EnvelopeSettings.SenderInternalSubIdentification;
            edifactBasicSettingsInfo.recipientInternalIdentification = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverInternalIdentification) ? "" : protocolSettings.EnvelopeSettings.ReceiverInternalIdentification;
            edifactBasicSettingsInfo.recipientInternalSubIdentification = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverInternalSubIdentification) ? "" : protocolSettings.EnvelopeSettings.ReceiverInternalSubIdentification;

        }
        /// <summary>
        /// EDIFACT acknowledgement flags. Receipt maps to the technical flag and acknowledgement to
        /// the functional flag, and both batching fields are inverted.
        /// </summary>
        internal EDIFACTAcknowledgeSettingsInfo GetEDIFACTAcknowledgementSettings(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTAcknowledgeSettingsInfo ediFACTAcknowledgeSettingsInfo = new EDIFACTAcknowledgeSettingsInfo
            {
                receiptofMessage = protocolSettings.AcknowledgementSettings.NeedTechnicalAcknowledgement,
                ediFACTAcknowledgement = protocolSettings.AcknowledgementSettings.NeedFunctionalAcknowledgement,
                isDonotBatchAcknowledgement = !protocolSettings.AcknowledgementSettings.BatchFunctionalAcknowledgements,
                isDonotBatchRecieptofMessage = !protocolSettings.AcknowledgementSettings.BatchTechnicalAcknowledgements,
                generateSGLoop = protocolSettings.AcknowledgementSettings.NeedLoopForValidMessages
            };
            return ediFACTAcknowledgeSettingsInfo;
        }

        /// <summary>
        /// Five envelope values, with null strings as "".
        /// </summary>
        internal EDIFACTEnvelopeSettingsInfo GetEDIFACTEnvelopeSettings(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTEnvelopeSettingsInfo ediFactEnvelopeSettingsData = new EDIFACTEnvelopeSettingsInfo();
            EDIFACTEnvelopeSettings envelopeSettings = protocolSettings.EnvelopeSettings;
            ediFactEnvelopeSettingsData.processingPriorityCode = (string.IsNullOrEmpty(envelopeSettings.ProcessingPriorityCode)) ? "" : envelopeSettings.ProcessingPriorityCode;
            ediFactEnvelopeSettingsData.communcationAgreement = (string.IsNullOrEmpty(envelopeSettings.CommunicationAgreementId)) ? "" : envelopeSettings.CommunicationAgreementId;
            ediFactEnvelopeSettingsData.testIndicator = envelopeSettings.IsTestInterchange;
            ediFactEnvelopeSettingsData.serviceStringAdvice = envelopeSettings.ApplyDelimiterStringAdvice;
            ediFactEnvelopeSettingsData.functionGroupHeader = envelopeSettings.CreateGroupingSegments;

            return ediFactEnvelopeSettingsData;

        }

        /// <summary>
        /// Duplicate checks and control-number ranges for EDIFACT.
        /// </summary>
        internal void AssignEDIFACTControlNumbers(AdvancedSettingsInfo advancedSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            // Skipped when there are no validation settings.
            EDIFACTValidationSettings ediFACTValidationSettings = protocolSettings.ValidationSettings;
            if (ediFACTValidationSettings != null)
            {
                advancedSettingsInfo.controlCheckDuplicateDays = ediFACTValidationSettings.InterchangeControlNumberValidityPeriod.ToString();
                advancedSettingsInfo.controlNoInterchangeDuplicates = ediFACTValidationSettings.CheckDuplicateInterchangeControlNumber;
                advancedSettingsInfo.disallowGroupControlNumberDuplicates = ediFACTValidationSettings.CheckDuplicateGroupControlNumber;
                advancedSettingsInfo.disallowTransactionsetNumberDuplicates = ediFACTValidationSettings.CheckDuplicateTransactionSetControlNumber;

                // transactionSetControlNumber and its prefix and suffix are first set from the
                // acknowledgement range. When envelope settings exist they are set again from the
                // transaction set range at line 1472.
                advancedSettingsInfo.transactionSetControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound.ToString() +
            " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound.ToString();
                advancedSettingsInfo.transactionSetPrefix = string.IsNullOrEmpty(protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberPrefix) ? "" :
                    protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberPrefix;
                advancedSettingsInfo.transactionSetSuffix = string.IsNullOrEmpty(protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberSuffix) ? "" :
                    protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberSuffix;
            }
            // When the envelope settings are null, the envelope ranges stay unset, and the
            // transaction-set fields keep the acknowledgement-based values.
            EDIFACTEnvelopeSettings ediFACTEnvelopeSettings = protocolSettings.EnvelopeSettings;
            if (ediFACTEnvelopeSettings != null)
            {
                // The interchange range is lower and upper bound joined by " to ".
                advancedSettingsInfo.interchangeControlNumber = ediFACTEnvelopeSettings.InterchangeControlNumberLowerBound.ToString() + " to " + ediFACTEnvelopeSettings.InterchangeControlNumberUpperBound.ToString();

                advancedSettingsInfo.interchangePrefix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.InterchangeControlNumberPrefix) ? "" : ediFACTEnvelopeSettings.InterchangeControlNumberPrefix;

                advancedSettingsInfo.interchangeSuffix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.InterchangeControlNumberSuffix) ? "" : ediFACTEnvelopeSettings.InterchangeControlNumberSuffix;

                advancedSettingsInfo.groupControlNumber = ediFACTEnvelopeSettings.GroupControlNumberLowerBound.ToString() + " to " + ediFACTEnvelopeSettings.GroupControlNumberUpperBound.ToString();

                advancedSettingsInfo.groupControlNumberPrefix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.GroupControlNumberPrefix) ? "" : ediFACTEnvelopeSettings.GroupControlNumberPrefix;

                advancedSettingsInfo.groupControlNumberSuffix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.GroupControlNumberSuffix) ? "" : ediFACTEnvelopeSettings.GroupControlNumberSuffix;



                advancedSettingsInfo.transactionSetControlNumber = ediFACTEnvelopeSettings.TransactionSetControlNumberLowerBound.ToString() + " to " + ediFACTEnvelopeSettings.TransactionSetControlNumberUpperBound.ToString();

                advancedSettingsInfo.transactionSetPrefix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.TransactionSetControlNumberPrefix) ? "" : ediFACTEnvelopeSettings.TransactionSetControlNumberPrefix.ToString();

                advancedSettingsInfo.transactionSetSuffix = string.IsNullOrEmpty(ediFACTEnvelopeSettings.TransactionSetControlNumberSuffix) ? "" : ediFACTEnvelopeSettings.TransactionSetControlNumberSuffix.ToString();

                // Rollover and overwrite flags from the envelope settings.
                advancedSettingsInfo.interchangeResetLimit = protocolSettings.EnvelopeSettings.InterchangeControlNumberRollover;
                advancedSettingsInfo.groupControlResetLimit = protocolSettings.EnvelopeSettings.GroupControlNumberRollover;
                advancedSettingsInfo.transactionsetResetLimit = protocolSettings.EnvelopeSettings.TransactionSetControlNumberRollover;
                advancedSettingsInfo.applyNewId = protocolSettings.EnvelopeSettings.OverwriteExistingTransactionSetControlNumber;
            }
        }
        /// <summary>
        /// EDIFACT processing flags and the inbound batch mode as an enum name.
        /// </summary>
        internal void AssignEDIFACTProcessingSettings(AdvancedSettingsInfo advancedSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            advancedSettingsInfo.internalSettingsXMLTrailingSeparators = protocolSettings.ProcessingSettings.CreateEmptyXmlTagsForTrailingSeparators;
            // For EDIFACT, internalSettingsDecimalFormat holds the dot-as-decimal-separator flag.
            // For X12 it holds the implied-decimal flag.
            advancedSettingsInfo.internalSettingsDecimalFormat = protocolSettings.ProcessingSettings.UseDotAsDecimalSeparator;

            // Each of the four flag combinations picks one inbound batch option.
            if ((protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError.ToString();
            }
            else if ((protocolSettings.ProcessingSettings.PreserveInterchange) &&
                 (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError.ToString();
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) &&
                (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError.ToString();
            }
            else if ((!protocolSettings.ProcessingSettings.PreserveInterchange) &&
                (!protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError.ToString();
            }
        }
        #endregion

        #region AS2 Partner Information
        /// <summary>
        /// Converts one AS2 settings object for display. Null strings become "", and time spans are
        /// shown in hours or minutes.
        /// </summary>
        internal EDIAS2ProtocolSettings GetAS2ProtocolSettings(AS2ProtocolSettings as2ProtocolSettings, bool isSend)
        {
            // Builds the AS2 view. String fields are pre-set to "", and several are replaced
            // below.
            EDIAS2ProtocolSettings ediAS2ProtocolSettings = new EDIAS2ProtocolSettings
            {
                enableMessageSigned = as2ProtocolSettings.ValidationSettings.MessageSigned,
                enableMessageEncrypted = as2ProtocolSettings.ValidationSettings.MessageEncrypted,
                enableMessageCompressed = as2ProtocolSettings.ValidationSettings.MessageCompressed,
                signedCertificate = string.IsNullOrEmpty(as2ProtocolSettings.SecuritySettings.SigningCertificateName) ? "" : as2ProtocolSettings.SecuritySettings.SigningCertificateName,
                certificateThumbPrint = string.IsNullOrEmpty(as2ProtocolSettings.SecuritySettings.SigningCertificateThumbprint) ? "" : as2ProtocolSettings.SecuritySettings.SigningCertificateThumbprint,
                encryptedCertificate = string.Empty,
                textMDN = string.Empty,
                urlMDN = string.Empty,
                resendInterval = string.Empty,
                transmitFileName = string.Empty,
                dispostionNotificationTo = string.Empty,
                defaultContentType = string.Empty,
                enableProcessInBoundMDN = as2ProtocolSettings.MDNSettings.SendInboundMDNToMessageBox,
                enableRequestMDN = as2ProtocolSettings.MDNSettings.NeedMDN,
                algorithmMIC = as2ProtocolSettings.MDNSettings.MicHashingAlgorithm.ToString(),
                encryptionAlgorithm = as2ProtocolSettings.ValidationSettings.EncryptionAlgorithm.ToString(),
                enableRequestSignedMDN = as2ProtocolSettings.MDNSettings.SignMDN,
                enableRequestAsynchronousMDN = as2ProtocolSettings.MDNSettings.SendMDNAsynchronously,
                checkDuplicateMessages = as2ProtocolSettings.ValidationSettings.CheckDuplicateMessage,
                checkCertificationRevocation = as2ProtocolSettings.ValidationSettings.CheckCertificateRevocationListOnSend,
                enableValidationSuspendedDuplicates = as2ProtocolSettings.ErrorSettings.SuspendDuplicateMessage,
                duplicateMessageDays = as2ProtocolSettings.ValidationSettings.InterchangeDuplicatesValidity.ToString(),
                useAgreementSettings = as2ProtocolSettings.ValidationSettings.OverrideMessageProperties
            };
            // MDN text, the sign-if-optional flag and the receipt URL.
            ediAS2ProtocolSettings.textMDN = string.IsNullOrEmpty(as2ProtocolSettings.MDNSettings.MDNText) ? "" : as2ProtocolSettings.MDNSettings.MDNText;
            ediAS2ProtocolSettings.receiverSignReuest = as2ProtocolSettings.MDNSettings.SignOutboundMDNIfOptional;
            // The Uri's AbsoluteUri is shown, and null gives "".
            ediAS2ProtocolSettings.urlMDN = (as2ProtocolSettings.MDNSettings.ReceiptDeliveryUrl != null) ? as2ProtocolSettings.MDNSettings.ReceiptDeliveryUrl.AbsoluteUri : "";

            // Acknowledgement connection flags.
            ediAS2ProtocolSettings.enableIgnoreSSL = as2ProtocolSettings.AcknowledgementConnectionSettings.IgnoreCertificateNameMismatch;
            ediAS2ProtocolSettings.enableUnfoldHTTPHeaders = as2ProtocolSettings.AcknowledgementConnectionSettings.UnfoldHttpHeaders;
            ediAS2ProtocolSettings.enableHTTPExcept100 = as2ProtocolSettings.AcknowledgementConnectionSettings.HttpExpect100ContinueSupported;
            ediAS2ProtocolSettings.enableHTTPConnectionAlive = as2ProtocolSettings.AcknowledgementConnectionSettings.KeepHttpConnectionAlive;
            // NRR inbound switches. The field enableOutboundMDN takes the inbound-MDN switch.
            ediAS2ProtocolSettings.enableInboundEncodedAS2Messages = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundEncodedMessages;
            ediAS2ProtocolSettings.enableInboundDecodedAS2Messages = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundDecodedMessages;
            ediAS2ProtocolSettings.enableOutboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundMDN;

            // Message connection flags.
            ediAS2ProtocolSettings.enableMessageIgnoreSSL = as2ProtocolSettings.MessageConnectionSettings.IgnoreCertificateNameMismatch;
            ediAS2ProtocolSettings.enableMessageUnfoldHTTP = as2ProtocolSettings.MessageConnectionSettings.UnfoldHttpHeaders;
            ediAS2ProtocolSettings.enableMessageHttpExcept100 = as2ProtocolSettings.MessageConnectionSettings.HttpExpect100ContinueSupported;
            ediAS2ProtocolSettings.enableMessageKeepHTTP = as2ProtocolSettings.MessageConnectionSettings.KeepHttpConnectionAlive;
            // The enableAS2ReceiverInbound fields take the outbound switches, and
            // enableAS2ReceiverOutboundMDN takes the outbound MDN switch.
            ediAS2ProtocolSettings.enableAS2ReceiverInboundDecoded = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundDecodedMessages;
            ediAS2ProtocolSettings.enableAS2ReceiverInboundEncoded = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundEncodedMessages;
            ediAS2ProtocolSettings.enableAS2ReceiverOutboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundMDN;

            // The resend-if-no-MDN flag is copied directly.
            ediAS2ProtocolSettings.enableReSendMDN = as2ProtocolSettings.ErrorSettings.ResendIfMDNNotReceived;
            // A TimeSpan with no minutes component is shown in whole hours, otherwise in total
            // minutes. For example, 2:00:00 gives "2" Hours, 1:30:00 gives "90" Minutes, and
            // 36:00:00 gives "36" Hours. A span under one hour, such as 0:00:30, also has Minutes
            // == 0 and is shown as a fraction of an hour.
            if (as2ProtocolSettings.ErrorSettings.MinimumResendInterval.Minutes == 0)
            {
                // For example, 2:00:00 gives TotalHours 2, shown as "2" with the Hours
                // description.
                ediAS2ProtocolSettings.resendInterval = as2ProtocolSettings.ErrorSettings.MinimumResendInterval.TotalHours.ToString();
                ediAS2ProtocolSettings.resendIntervalIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                ediAS2ProtocolSettings.resendInterval = as2ProtocolSettings.ErrorSettings.MinimumResendInterval.TotalMinutes.ToString();
                ediAS2ProtocolSettings.resendIntervalIn = GetEnumDescription(EDITimeOptions.Minutes);
            }

            // Resend attempts as a number string.
            ediAS2ProtocolSettings.maxResendAttempts = as2ProtocolSettings.ErrorSettings.MaximumResendAttempts.ToString();
            // Same hours-or-minutes rule as the resend interval: a whole number of hours is shown
            // in hours, anything else in total minutes.
            if (as2ProtocolSettings.ErrorSettings.ResendTimeout.Minutes == 0)
            {
                ediAS2ProtocolSettings.stopAttemptingResend = as2ProtocolSettings.ErrorSettings.ResendTimeout.TotalHours.ToString();
                ediAS2ProtocolSettings.stopAttemptingResendIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                ediAS2ProtocolSettings.stopAttemptingResend = as2ProtocolSettings.ErrorSettings.ResendTimeout.TotalMinutes.ToString();
                ediAS2ProtocolSettings.stopAttemptingResendIn = GetEnumDescription(EDITimeOptions.Minutes);
            }

            // Same hours-or-minutes rule, applied to the HTTP retry timeout.
            if (as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.Minutes == 0)
            {
                ediAS2ProtocolSettings.stopAttemptingHTTP = as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.TotalHours.ToString();
                ediAS2ProtocolSettings.stopAttemptingHTTPIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                ediAS2ProtocolSettings.stopAttemptingHTTP = as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.TotalMinutes.ToString();
                ediAS2ProtocolSettings.stopAttemptingHTTPIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            // The send-port override flag is copied directly.
            ediAS2ProtocolSettings.overrideSendPortSettings = as2ProtocolSettings.ErrorSettings.OverrideSendPort;

            // Same hours-or-minutes rule, applied to the minimum HTTP retry interval.
            if (as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.Minutes == 0)
            {
                ediAS2ProtocolSettings.httpRetryInterval = as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.TotalHours.ToString();
                ediAS2ProtocolSettings.httpRetryIntervalIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                ediAS2ProtocolSettings.httpRetryInterval = as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.TotalMinutes.ToString();
                ediAS2ProtocolSettings.httpRetryIntervalIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            // HTTP retry attempts as a number string.
            ediAS2ProtocolSettings.maxHTTPRetryAttempts = as2ProtocolSettings.ErrorSettings.MaximumHttpRetryAttempts.ToString();
            ediAS2ProtocolSettings.dispostionNotificationTo = string.IsNullOrEmpty(as2ProtocolSettings.MDNSettings.DispositionNotificationTo) ? "" : as2ProtocolSettings.MDNSettings.DispositionNotificationTo;
            ediAS2ProtocolSettings.enableCheckCertification = as2ProtocolSettings.ValidationSettings.CheckCertificateRevocationListOnReceive;
            // Copied as stored, including null.
            ediAS2ProtocolSettings.defaultContentType = as2ProtocolSettings.EnvelopeSettings.MessageContentType;

            ediAS2ProtocolSettings.enableTransmitFile = as2ProtocolSettings.EnvelopeSettings.TransmitFileNameInMimeHeader;
            // The file name option is shown by its description.
            if (as2ProtocolSettings.EnvelopeSettings.AutogenerateFileName) { ediAS2ProtocolSettings.transmitFileOption = GetEnumDescription(EDITransmitFileOptions.AutogenerateFileName); }
            else { ediAS2ProtocolSettings.transmitFileOption = GetEnumDescription(EDITransmitFileOptions.SpecifyFileName); }

            ediAS2ProtocolSettings.transmitFileName = string.IsNullOrEmpty(as2ProtocolSettings.EnvelopeSettings.FileNameTemplate) ? "" : as2ProtocolSettings.EnvelopeSettings.FileNameTemplate;

            // The suspend-on-name-error flag is copied directly.
            ediAS2ProtocolSettings.enableTransmitSuspendedMessage = as2ProtocolSettings.EnvelopeSettings.SuspendMessageOnFileNameGenerationError;

            ediAS2ProtocolSettings.overrideGroupSigningCertificate = as2ProtocolSettings.SecuritySettings.OverrideGroupSigningCertificate;

            return ediAS2ProtocolSettings;
        }

        #endregion

        /// <summary>
        /// Returns the GuestPartner name for a given agreement
        /// </summary>
        /// <returns> Guest Partner Name</returns>
        internal string GetGuestPartnerName(string AgreementName)
        {
            // Builds the host partner list from the management database, unlike the reporting
            // readers, which use the portal database.
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            List<string> hostPartners = new List<string>();
            // IsHostPartner is called once per partner.
            foreach (Partner partner in context.Partners)
            {
                if (partner.IsHostPartner())
                {
                    hostPartners.Add(partner.Name);
                }
            }
            // Only the first agreement with this name is used.
            var agreement = context.Agreements.Where(e => e.Name == AgreementName).FirstOrDefault();
            // Sender name of the first agreement with this name.
            var senderName = agreement.SenderDetails.Partner;

            // Returns the sender unless the sender is a host partner, in which case it returns the
            // receiver.
            return (!hostPartners.Contains(senderName)) ? agreement.SenderDetails.Partner : agreement.ReceiverDetails.Partner;
        }

        /// <summary>
        /// Every agreement with its sender and receiver, in no set order.
        /// </summary>
        internal AgreementDetailList GetAgreementDetailList()
        {
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            AgreementDetailList agreementDetailList = new AgreementDetailList();
            foreach (Agreement agreementInfo in context.Agreements)
            {
                AgreementDetail agreementDetail = new AgreementDetail
                {
                    agreementName = agreementInfo.Name,
                    receiverParty = agreementInfo.ReceiverDetails.Partner,
                    senderParty = agreementInfo.SenderDetails.Partner
                };
                agreementDetailList.Add(agreementDetail);
            }
            return agreementDetailList;
        }

        /// <summary>
        /// Returns true when EDI, AS2 or reporting is configured in the management database.
        /// </summary>
        public bool IsEDIConfiguredByEnvironment()
        {
            // False unless the query returns at least one row.
            bool IsEdiConfigured = false;
            // The configuration table is queried only if it exists. Otherwise no rows return and
            // the result is false.
            SqlCommand cmd = new SqlCommand("IF  EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='edi_DbConfig') select * from [dbo].[edi_DbConfig] where EdiConfigured = 1 or AS2Configured = 1 or ReportingConfigured = 1")
            { CommandType = CommandType.Text };
            DatabaseManager databasemanager = new DatabaseManager();
            DataTable dt = databasemanager.ExecuteSQLQuery(BTSManagementConnectionString, cmd);

            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                IsEdiConfigured = true;
            }
            return IsEdiConfigured;
        }
        /// <summary>
        /// Returns the number of agreements for the given protocol, or of all agreements when no protocol is given.
        /// </summary>
        public int GetAgreementCountByProtocol(string protocolName)
        {
            // Stays 0 unless the scalar result parses.
            int AgreemntCount = 0;
            // Without a protocol every agreement is counted. The protocol value goes in as a
            // parameter, not as query text.
            string queryFilter = "SELECT Count(*) from [tpm].[Agreement]";
            if (!string.IsNullOrEmpty(protocolName))
            {
                queryFilter = queryFilter + " Where Protocol=@protocolName";
            }
            SqlCommand cmd = new SqlCommand(queryFilter)
            { CommandType = CommandType.Text };
            if (!string.IsNullOrEmpty(protocolName))
            {
                cmd.Parameters.AddWithValue("@protocolName", protocolName);
            }
            DatabaseManager databasemanager = new DatabaseManager();
            // ExecuteScalar gives the first column of the first row, here the count.
            object queryResult = databasemanager.ExecuteScalar(BTSManagementConnectionString, cmd);
            if (queryResult != null)
            {
                // The count stays 0 when there is no result or it does not parse.
                int.TryParse(queryResult.ToString(), out AgreemntCount);
            }
            return AgreemntCount;
        }

        public EDIDetailsCount GetEDIDetailsCount()
        {
            // This context is used only for the partner count.
            TpmContext context = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));

            // The partner count comes from the context. The agreement counts come from direct
            // queries by protocol name.
            EDIDetailsCount DetailsCount = new EDIDetailsCount
            {
                partiesCount = context.Partners.Count().ToString(),
                x12AgreementCount = GetAgreementCountByProtocol(EDIEncodingType.X12.ToString()).ToString(),
                edifactAgreementCount = GetAgreementCountByProtocol(EDIEncodingType.EDIFACT.ToString()).ToString(),
                as2AgreementCount = GetAgreementCountByProtocol(Constants.AS2).ToString(),
                totalAgreementCount = GetAgreementCountByProtocol(string.Empty).ToString()
            };
            return DetailsCount;
        }
        /// <summary>
        /// Converts each batch of a one-way leg into display fields: release criteria, status,
        /// termination and a readable filter.
        /// </summary>
        internal BatchConfigurationInfoList GetBatchConfigurations(OnewayAgreement senderAgreement)
        {
            BatchConfigurationInfoList batchConfigurationList = new BatchConfigurationInfoList();
            foreach (BatchDescription batchDescription in senderAgreement.GetBatches())
            {
                // Accumulates the filter text across every group of this batch. It is reset for
                // each batch.
                string while1Variable = string.Empty;
                // Text fields start as "", so unused criteria fields serialise as empty text.
                BatchConfigurationInfo BatchConfiguration = new BatchConfigurationInfo()
                {
                    name = batchDescription.Name,
                    description = batchDescription.Description,
                    orchestrationInstanceID = string.Empty,
                    maxInterchangeChars = string.Empty,
                    maxTransactionSetOption = string.Empty,
                    maxTransactionSetIn = string.Empty,
                    terminationEndBy = string.Empty,
                    terminationOption = string.Empty
                };
                // Loaded by batch id to read the start and end dates and the trigger flags.
                Microsoft.BizTalk.Edi.BatchHelper.BatchConfiguration batchConfiguration = new Microsoft.BizTalk.Edi.BatchHelper.BatchConfiguration(batchDescription.Id);
                // An empty orchestration instance id is stored as "".
                var OdxInstanceId = ControlMessageUtils.GetOdxInstanceId(batchDescription.Id);
                BatchConfiguration.orchestrationInstanceID = !string.IsNullOrEmpty(OdxInstanceId) ? OdxInstanceId : "";
                // The activation time comes from the batch configuration loaded by the batch id.
                BatchConfiguration.activationDateTime = Helper.ConvertToUTCDateTimeString(batchConfiguration.GetBatchingStartDate());
                // Batch id taken from the loaded configuration.
                BatchConfiguration.batchID = batchConfiguration.BatchId.ToString();
                // The criteria object's exact type is compared below, so a subclass of either type
                // goes to the last branch.
                BatchReleaseCriteria batchReleaseCriteria = batchDescription.GetReleaseCriteria();
                // The release criteria type decides which batch fields are filled. Message count
                // and interchange size each set their own fields. Any other type falls through to
                // the schedule and external-trigger flags.
                if (batchReleaseCriteria.GetType() == typeof(MessageCountReleaseCriteria))
                {
                    // A count of zero or less is shown as an empty string rather than "0".
                    BatchConfiguration.maxTransactionSetIn = ((MessageCountReleaseCriteria)batchReleaseCriteria).MessageCount > 0 ? ((MessageCountReleaseCriteria)batchReleaseCriteria).MessageCount.ToString() : "";
                    // The scope is shown by its enum name.
                    BatchConfiguration.maxTransactionSetOption = ((MessageCountReleaseCriteria)batchReleaseCriteria).Scope.ToString();
                    BatchConfiguration.enableTransactionSet = true;

                }
                else if (batchReleaseCriteria.GetType() == typeof(InterchangeSizeReleaseCriteria))
                {
                    // The character count as text.
                    BatchConfiguration.maxInterchangeChars = ((InterchangeSizeReleaseCriteria)batchReleaseCriteria).CharacterCount.ToString();
                    BatchConfiguration.enableInterchangeMaxChars = true;
                }
                else
                {
                    // Schedule and external-trigger flags come from the loaded configuration.
                    BatchConfiguration.releaseSchedule = batchConfiguration.isScheduleBased;
                    BatchConfiguration.enableExternalReleaseTrigger = batchConfiguration.IsExternalBatchTrigger;
                }
                // A batch counts as activated exactly when an orchestration instance id was found
                // for it.
                if (!string.IsNullOrEmpty(BatchConfiguration.orchestrationInstanceID))
                {
                    BatchConfiguration.status = GetEnumDescription(EDIBatchingStatus.BatchingActivated);
                }
                else
                {
                    BatchConfiguration.status = GetEnumDescription(EDIBatchingStatus.BatchingNotActivated);
                }
                // A count of zero or less shows "".
                BatchConfiguration.terminationEndOccurrences = batchDescription.TerminationCount > 0 ? batchDescription.TerminationCount.ToString() : "";
                // A positive termination count takes precedence over an end date. Otherwise an end
                // date before the year 9000 means "end by that date", and a later one means no
                // end.
                if (batchDescription.TerminationCount > 0)
                {
                    // Stored as the enum's numeric value converted to text, not its name.
                    BatchConfiguration.terminationOption = ((int)EDIBatchTerminateOptions.EndAfter).ToString();
                }
                else
                {
                    // For example, an end date in the year 9999 is not below 9000, so NoendDate is
                    // chosen.
                    if (batchConfiguration.GetBatchingEndDate().Year < 9000)
                    {
                        BatchConfiguration.terminationOption = ((int)EDIBatchTerminateOptions.EndBy).ToString();
                        BatchConfiguration.terminationEndBy = Helper.ConvertToUTCDateTimeString(batchConfiguration.GetBatchingEndDate());
                    }
                    else
                    {
                        BatchConfiguration.terminationOption = ((int)EDIBatchTerminateOptions.NoendDate).ToString();
                    }
                }                
                // Builds a readable filter text from the predicate groups. A new group's first
                // statement is joined to the previous text with "And". Later statements in the
                // same group are joined with the group's own ToString(). Every joiner is followed
                // by a newline. For example, groups [A=1, B>2] and [C!=3] give "A == 1 <group1>
                // \nB > 2 And\nC != 3".
                foreach (FilterGroup filterGroup in batchDescription.GetFilterPredicate().Groups)
                {
                    // Every group starts with "And" as its joiner. After the group's first
                    // statement, the joiner becomes the group's own text.
                    string secondWhileVariable = "And";
                    // Statements are added in the order the group holds them.
                    foreach (FilterStatement filterStatement in filterGroup.Statements)
                    {
                        if (!string.IsNullOrEmpty(while1Variable))
                        {
                            // A joiner is added before every statement except the very first of
                            // the batch.
                            while1Variable = while1Variable + " " + secondWhileVariable + "\n";
                        }
                        while1Variable = while1Variable + filterStatement.Property + " " + GetOperatorSymbols(filterStatement.Operator) + " " + filterStatement.Value;
                        // After each statement, later statements in this group use the group's
                        // text as joiner.
                        secondWhileVariable = filterGroup.ToString();
                    }
                }
                // Empty when the batch has no filter statements.
                BatchConfiguration.batchFilter = while1Variable;
                batchConfigurationList.Add(BatchConfiguration);
            }
            return batchConfigurationList;
        }
        /// <summary>
        /// Converts business identities into trimmed name, qualifier and value entries.
        /// </summary>
        internal IdentitiesInfoList GetIdentitiesInfo(ReadOnlyCollection<BusinessIdentity> businessIdentities)
        {
            // Description, qualifier and value are mapped to name, qualifier and value.
            IdentitiesInfoList identitiesInfoList = new IdentitiesInfoList();
            // Every identity in the collection is cast to QualifierIdentity. Fields are trimmed,
            // and null becomes "".
            foreach (QualifierIdentity businessIdentity in businessIdentities)
            {
                IdentitiesInfo identitiesInfoItem = new IdentitiesInfo()
                {
                    name = string.IsNullOrEmpty(businessIdentity.Description) ? "" : businessIdentity.Description.Trim(),
                    qualifier = string.IsNullOrEmpty(businessIdentity.Qualifier) ? "" : businessIdentity.Qualifier.Trim(),
                    value = string.IsNullOrEmpty(businessIdentity.Value) ? "" : businessIdentity.Value.Trim()
                };
                // Entries keep the order of the collection.
                identitiesInfoList.Add(identitiesInfoItem);
            }

            return identitiesInfoList;
        }

        /// <summary>
        /// Lists send ports by name, with address and application, and is empty when there are
        /// none.
        /// </summary>
        internal SendPortInfoList GetSendPortInfo(ReadOnlyCollection<SendPortReference> sendPortReferences)
        {
            SendPortInfoList sendPortInfoList = new SendPortInfoList();
            // Ports are listed by name, and each one's address and application are looked up
            // separately.
            if (sendPortReferences.Count > 0)
            {
                // Sorted by port name.
                foreach (SendPortReference sendPort in sendPortReferences.OrderBy(sendPort => sendPort.Name))
                {
                    SendPortInfo sendPortInfo = new SendPortInfo();
                    string url = string.Empty;
                    string applicationName = string.Empty;
                    // One catalog lookup per port.
                    GetSendPortURI(sendPort.Name, out url, out applicationName);

                    sendPortInfo.name = sendPort.Name;
                    sendPortInfo.uri = url;
                    sendPortInfo.applicationName = applicationName;
                    sendPortInfoList.Add(sendPortInfo);
                }
            }
            return sendPortInfoList;
        }

        /// <summary>
        /// Maps filter operators to the symbols used in the batch filter text.
        /// </summary>
        internal string GetOperatorSymbols(FilterOperator filterOperator)
        {
            string operatorSymbol = string.Empty;
            switch (filterOperator)
            {

                case FilterOperator.Equals:
                    operatorSymbol = "==";
                    break;
                case FilterOperator.GreaterThan:
                    operatorSymbol = ">";
                    break;
                case FilterOperator.LessThan:
                    operatorSymbol = "<";
                    break;
                case FilterOperator.GreaterThanOrEqual:
                    operatorSymbol = ">=";
                    break;
                case FilterOperator.LessThanOrEqual:
                    operatorSymbol = "<=";
                    break;
                case FilterOperator.NotEqual:
                    operatorSymbol = "!=";
                    break;
                // Exists is shown by its name, and any operator not listed gives an empty string.
                case FilterOperator.Exists:
                    operatorSymbol = FilterOperator.Exists.ToString();
                    break;
            }
            return operatorSymbol;
        }
        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member
        /// name when it has none. The value must be a named member of its enum, because the lookup
        /// is by the field whose name equals value.ToString(). An integer cast to an enum with no
        /// such member has no matching field.
        /// </summary>
        internal string GetEnumDescription(object value)
        {
            // For a member named Test, this finds the public static field "Test" on the enum type.
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());

            // Only attributes declared on the field are read, because inherit is false.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
        /// <summary>
        /// Returns the thumbprint of a send port's encryption certificate, or "" when the port or
        /// certificate is missing.
        /// </summary>
        internal string GetSendPortEncryptionCertificate(string sendPortName)
        {
            var encryptionCertificateValue = string.Empty;
            // A new explorer per call, disposed in finally.
            var btsCatExp = new BtsCatalogExplorer();
            try
            {
                btsCatExp.ConnectionString = BTSManagementConnectionString;
                // When the port has no encryption certificate, the result stays empty.
                SendPort port = btsCatExp.SendPorts[sendPortName];
                if (port != null)
                {
                    if (port.EncryptionCert != null)
                    {
                        // A null thumbprint gives "".
                        encryptionCertificateValue = port.EncryptionCert.ThumbPrint != null ? port.EncryptionCert.ThumbPrint : "";
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                btsCatExp.Dispose();
            }
            return encryptionCertificateValue;
        }
        /// <summary>
        /// Returns the port's primary transport address and application name through out
        /// parameters, both "" when no port is found.
        /// </summary>
        internal void GetSendPortURI(string sendPortName, out string sendPortURI, out string applicationName)
        {
            sendPortURI = string.Empty;
            applicationName = string.Empty;
            // The catalog explorer is disposed in finally, whether the lookup succeeds or throws.
            var btsCatExp = new BtsCatalogExplorer();
            try
            {
                btsCatExp.ConnectionString = BTSManagementConnectionString;
                SendPort port = btsCatExp.SendPorts[sendPortName];
                // The address and application stay empty when no port with this name is found.
                if (port != null)
                {
                    applicationName = port.Application.Name;
                    sendPortURI = port.PrimaryTransport.Address;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                btsCatExp.Dispose();
            }
        }
        /// <summary>
        /// Reports whether a partner with the trimmed name exists.
        /// </summary>
        internal bool IsPartnerExists(string partnerName)
        {
            TpmContext tpmContext = TpmContext.Create(new SqlConnectionStringBuilder(BTSManagementConnectionString));
            // The name is trimmed, and the comparison is case-sensitive.
            return tpmContext.Partners.Any(partner => partner.Name.Equals(partnerName.Trim()));
        }
    }
}

/*
 * Turns one environment's partner management store into flat display objects for parties,
 * profiles, agreements, fallback settings, batches and counts, and writes reporting and NRR flags
 * back to agreements. A public reader opens a TpmContext from the stored connection string and
 * finds partners or agreements by name. It then passes each X12, EDIFACT or AS2 settings object to
 * a per-protocol mapper, whose smaller helpers fill one section each and turn enum codes into text
 * through GetEnumDescription. Send port addresses, applications and certificates come from
 * BtsCatalogExplorer, and a few counts and lists run SQL through DatabaseManager instead of the
 * context. Where the loaded library may lack a property, a reflection probe decides whether a
 * separate helper that reads it is called. The class holds only the environment setting and the
 * connection string built from it, so calls share no other instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.B2B.PartnerManagement;
using FilterOperator = Microsoft.BizTalk.B2B.PartnerManagement.FilterOperator;
using Microsoft.BizTalk.Edi.Shared;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Transactions;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using Microsoft.BizTalk.Edi.BatchHelper;
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Data;
using System.Reflection;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Maps B2B partner management data from one BizTalk environment's management database into
    /// display objects, and writes reporting and non-repudiation options back to agreements. Every
    /// method builds its own TpmContext or SQL command from the connection string made in the
    /// constructor.
    /// </summary>
    internal class EDIPartnerInformation
    {
        /// <summary>
        /// Built once in the constructor and read everywhere else: as the source for each
        /// TpmContext, as the connection for the raw SQL run through DatabaseManager, and as the
        /// catalog explorer's connection string when send ports are resolved. Changing its format
        /// affects all three paths at once.
        /// </summary>
        private string BTSManagementConnectionString;
        /// <summary>
        /// Acknowledgement label kept when an X12 setting gives no 997 or 999 version, so the field
        /// is never left empty.
        /// </summary>
        const string defaultReceiverAcknowledgementVersion = "997 (Version 4010)";
        /// <summary>
        /// Custom settings whose keys contain this text are held back from the agreement's
        /// additional-info list. The two keys below are read out separately.
        /// </summary>
        const string biztalkKeyConstant = "biztalk.";
        /// <summary>
        /// Searched with Contains rather than an exact key match, so any custom setting whose key
        /// includes this text is read as the first free-text field. It also contains the "biztalk."
        /// text, so the same key never reaches the resolver list.
        /// </summary>
        const string biztalkKeyText1Constant = "biztalk.Text1";
        /// <summary>
        /// Same rule as the first text key: the first setting whose key contains this text supplies
        /// the second free-text field, and it is likewise held back from the resolver list.
        /// </summary>
        const string biztalkKeyText2Constant = "biztalk.Text2";
        /// <summary>
        /// Kept for two later uses: the user access policy lookup when listing parties, and the
        /// environment id that selects the host partner list in the reporting and NRR readers.
        /// </summary>
        BizTalkEnvironmentSetting environmentSetting;
        /// <summary>
        /// Only stores the setting and formats the connection string. Nothing is opened here, so a
        /// wrong instance or database name surfaces only when a method first connects.
        /// </summary>
        public EDIPartnerInformation(BizTalkEnvironmentSetting setting)
        {
            // Held so that later calls can pass the same setting to the access policy helper and
            // read its id, without the caller supplying it again.
            environmentSetting = setting;
            // Uses Windows authentication, so queries run as the process identity. MARS lets more
            // than one result set stay open on the one connection. The nested lookups below depend
            // on that while an agreement query is still being enumerated.
            BTSManagementConnectionString = string.Format("DATA SOURCE={0};Initial Catalog={1};Integrated Security=SSPI;MultipleActiveResultSets=True", setting.mgmtDbSqlInstanceName ,setting.mgmtDbName);
        }

        /// <summary>
        /// Lists partners and their business profiles, both ordered by name. A partner is listed
        /// for a super user, for a user whose policy may manage EDI parties and agreements, or when
        /// the user's policy names that partner.
        /// </summary>
        public PartyInformationList GetPartyInformationList(bool isSuperUSer)
        {
            // Filled in partner name order. A partner that passes none of the access checks is
            // skipped, so the result may be empty but is never null.
            PartyInformationList partyInformationList = new PartyInformationList();
            
            // The builder parses the stored connection string so TpmContext.Create can take it.
            // Each public reader repeats these two steps and works with its own context.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // The parties list is read once before the loop. The canManage flag below is fetched
            // again for each partner, and only when isSuperUSer is false.
            uapPartiesList uapObject = IdentityHelper.GetUserAccessPolicy(environmentSetting).partiesList;
            // ToList runs the ordered partner query to completion before the loop starts. The
            // per-partner profile reads below therefore do not interleave with an open partner
            // enumeration.
            foreach (Partner partner in context.Partners.OrderBy(objPartner => objPartner.Name).ToList())
            {
                // The checks run left to right and stop at the first true one. The name match
                // against the policy list depends on how that list compares names, so case may
                // matter.
                if (isSuperUSer || IdentityHelper.GetUserAccessPolicy(environmentSetting).canManageEDIPartiesAgreements || uapObject.Contains(partner.Name))
                {
                    // One entry per permitted partner. Its profile list is built first and
                    // attached afterwards.
                    PartyInformation partyInformation = new PartyInformation();
                    // Profiles are sorted by name so the nested list comes back in a stable order
                    // between calls.
                    List<BusinessProfile> businessprofiles = partner.GetBusinessProfiles()
                                                                        .OrderBy(objProfile => objProfile.Name)
                                                                                .ToList();
                    // Each profile entry repeats its partner's name, so a profile row can be used
                    // on its own without its parent.
                    ProfileInformationList profileInfoObject = new ProfileInformationList();
                    foreach (BusinessProfile profile in businessprofiles)
                    {
                        ProfileInformation profileInformation = new ProfileInformation();
                        profileInformation.partyName = partner.Name;
                        profileInformation.profileName = profile.Name;
                        // Null descriptions become empty strings, so callers never see null here.
                        profileInformation.description = (string.IsNullOrEmpty(profile.Description)) ? string.Empty : profile.Description;
                        profileInfoObject.Add(profileInformation);
                    }
                    partyInformation.partyProfileList = profileInfoObject;
                    // A null or empty partner description becomes an empty string, the same rule
                    // used for the profile descriptions above.
                    partyInformation.description = (string.IsNullOrEmpty(partner.Description)) ? "" : partner.Description;
                    // The stored name is returned, not anything the caller passed, so casing
                    // matches the partner store.
                    partyInformation.name = partner.Name;
                    partyInformationList.Add(partyInformation);
                }
            }
            // Released once the list is built. The returned objects hold only copied strings, so
            // they stay usable after disposal.
            context.Dispose();
            return partyInformationList;
        }
        /// <summary>
        /// Returns party details with send ports and custom settings. If no partner matches, an
        /// empty PartyInformation with unset fields comes back, not null.
        /// </summary>
        public PartyInformation GetPartyInformation(string partyName)
        {
            // Parses the stored connection string for this lookup's own context.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Created before the lookup so the caller always gets an object back; its fields stay
            // unset when no partner matches.
            PartyInformation partyInformation = new PartyInformation();
            // Matching ignores case and trims the argument only, so " acme " finds "Acme". A null
            // partyName throws before any lookup.
            Partner partner = context.Partners.FirstOrDefault(objPartner => objPartner.Name.ToUpper().Equals(partyName.Trim().ToUpper()));
            // Everything below runs only for a found partner, so a miss returns the untouched
            // object created above.
            if (partner != null)
            {
                // This first list is replaced on the next line by the one GetSendPortInfo builds
                // from the partner's port associations.
                SendPortInfoList sendPortList = new SendPortInfoList();
                // GetSendPortInfo resolves each associated port's address and application through
                // the catalog, one explorer per port, and sorts them by name.
                sendPortList = this.GetSendPortInfo(partner.GetSendPortAssociations());
                // Receives every partner custom setting except the host-party flag, ordered by
                // key.
                AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                // The host-party flag is left out of the displayed list; it is shown as
                // isLocalBizTalkProcesses instead. The key match ignores case and surrounding
                // spaces.
                foreach (KeyValuePair<string, string> property in partner.GetCustomSettings()
                                                                                .Where(objProperty => objProperty.Key.ToLower().Trim() != "biztalk.hostparty")
                                                                                    .OrderBy(objSettings => objSettings.Key))
                {
                    AdditionalInfo additionalInfo = new AdditionalInfo();
                    additionalInfo.name = property.Key;
                    additionalInfo.value = property.Value;
                    additionalInfoList.Add(additionalInfo);
                }
                // A partner with no host-party setting counts as local.
                partyInformation.isLocalBizTalkProcesses = true;
                // The settings are read again here and once more below. The count test only skips
                // the lookup when the partner has no custom settings at all.
                if (partner.GetCustomSettings().Count() > 0)
                {
                    // When the key is absent, FirstOrDefault returns a default pair whose Value is
                    // null. The null check then keeps the default of true.
                    KeyValuePair<string, string> kvp = partner.GetCustomSettings()
                                                              .FirstOrDefault(objProperty => objProperty.Key.ToLower().Trim().Equals("biztalk.hostparty"));
                    // Convert.ToBoolean accepts "True" or "False" in any case. Other stored text
                    // throws FormatException, which ends the whole call.
                    if (kvp.Value != null)
                        partyInformation.isLocalBizTalkProcesses = Convert.ToBoolean(kvp.Value);
                }
                // Certificate name and thumbprint come from the partner record itself; no
                // certificate store is read. Null or empty values both become empty strings.
                partyInformation.certificateName = (string.IsNullOrEmpty(partner.CertificateName)) ? "" : partner.CertificateName;
                partyInformation.certificateThumbPrint = (string.IsNullOrEmpty(partner.CertificateThumbprint)) ? "" : partner.CertificateThumbprint;
                partyInformation.sendPortInfoData = sendPortList;
                partyInformation.additionalInfoData = additionalInfoList;
                partyInformation.description = (string.IsNullOrEmpty(partner.Description)) ? "" : partner.Description;
                // The stored name is returned, so a case-insensitive match on " acme " still
                // reports the partner's own spelling "Acme".
                partyInformation.name = partner.Name;
            }
            // The context is disposed after all reads, including the custom-setting and send-port
            // lookups above.
            context.Dispose();
            return partyInformation;
        }
        /// <summary>
        /// Returns one profile of a named partner with its identities, certificate, custom settings
        /// and protocol settings. The partner name must match exactly, including case. An unknown
        /// partner throws on the next lines, because partner is dereferenced without a check. An
        /// unknown profile returns an empty object.
        /// </summary>
        public ProfileInformation GetProfileInformation(string partyName, string profileName)
        {
            // Returned unchanged when the profile is not found, so every field of the result is
            // then unset.
            ProfileInformation profileInformation = new ProfileInformation();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // FirstOrDefault takes the first partner the context yields whose name equals the
            // argument exactly.
            Partner partner = context.Partners.FirstOrDefault(objPartner => objPartner.Name == partyName);
            PartyInformation info = new PartyInformation();
            // Sorted by name before the lookup. If several profiles share the name, the one that
            // sorts first, and so comes first in the stable order, is taken.
            List<BusinessProfile> businessprofiles = partner.GetBusinessProfiles().OrderBy(objProfile => objProfile.Name).ToList();
            BusinessProfile profile = businessprofiles.FirstOrDefault(objProfile => objProfile.Name == profileName);
            // All mapping below runs only for a found profile. A missing profile still reaches the
            // dispose call and returns the empty object.
            if (profile != null)
            {
                // The partner's stored name is copied, the same value the caller matched on.
                profileInformation.partyName = partner.Name;
                profileInformation.profileName = profile.Name;
                profileInformation.description = string.IsNullOrEmpty(profile.Description) ? string.Empty : profile.Description;
                IdentitiesInfoList IdentityObject = new IdentitiesInfoList();
                // The empty list from the line above is replaced by GetIdentitiesInfo, which trims
                // each description, qualifier and value and turns nulls into empty strings.
                IdentityObject = GetIdentitiesInfo(profile.GetBusinessIdentities());
                CertificatesInfoList CertificateObject = new CertificatesInfoList();
                // The certificate belongs to the partner, not the profile, so every profile of a
                // partner shows the same entry. Subject, private-key flag and expiry are left
                // empty because no certificate store is read.
                if (!(string.IsNullOrEmpty(partner.CertificateName)))
                {
                    // One entry is built only when the partner has a certificate name, so a
                    // partner without one gives an empty certificate list.
                    CertificatesInfo certificatesInfo = new CertificatesInfo();
                    certificatesInfo.subject = string.Empty;
                    certificatesInfo.hasPrivateKey = string.Empty;
                    certificatesInfo.validUpto = string.Empty;
                    certificatesInfo.friendlyName = partner.CertificateName;
                    certificatesInfo.certificate = partner.CertificateName;
                    certificatesInfo.thumbPrint = string.IsNullOrEmpty(partner.CertificateThumbprint) ? "" : partner.CertificateThumbprint;
                    CertificateObject.Add(certificatesInfo);
                }
                AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                // Unlike the partner view, profile custom settings are copied with no key filter
                // and in the order the library returns them.
                var businessprofileSetting = profile.GetCustomSettings();
                foreach (var keyPair in businessprofileSetting)
                {
                    AdditionalInfo additionalInfo = new AdditionalInfo();
                    additionalInfo.name = keyPair.Key;
                    additionalInfo.value = keyPair.Value;
                    additionalInfoList.Add(additionalInfo);
                }
                profileInformation.additionalInfoData = additionalInfoList;
                profileInformation.identitiesInfoList = IdentityObject;
                profileInformation.certificatesInfoList = CertificateObject;
                // Protocol settings are mapped last. GetProfileProtocolSettings returns one entry
                // per named settings set on this profile.
                profileInformation.profileProtocolSettingsList = this.GetProfileProtocolSettings(profile);
            }
            context.Dispose();
            return profileInformation;
        }

        /// <summary>
        /// Builds one entry per protocol settings set on the profile. A profile's set has no
        /// direction, so for EDIFACT and X12 the receive and send fields are filled from the same
        /// settings object.
        /// </summary>
        internal ProfileProtocolSettingsList GetProfileProtocolSettings(BusinessProfile profile)
        {
            // One entry per settings set. The list is empty for a profile that has none.
            ProfileProtocolSettingsList profileProtocolSettingsList = new ProfileProtocolSettingsList();
            // Each item gives a settings name and a protocol name. The typed settings are fetched
            // again by name inside the loop.
            IReadOnlyList<ProtocolSettings> protocolSettinsList = profile.GetProtocolSettings();
            foreach (var protocolSettings in protocolSettinsList)
            {
                ProfileProtocolSettings profileProtocolSettings = new ProfileProtocolSettings();
                profileProtocolSettings.commonName = protocolSettings.SettingsName;
                // Stored upper-cased, so callers see "X12", "EDIFACT" or "AS2" whatever case the
                // library reports.
                profileProtocolSettings.protocolType = protocolSettings.ProtocolName.ToUpper();
                // Protocol names are compared in upper case against the enum names. A protocol
                // outside EDIFACT, X12 and AS2 still gets an entry with only its name and type.
                if (protocolSettings.ProtocolName.ToUpper() == EDIEncodingType.EDIFACT.ToString().ToUpper())
                {
                    // The generic lookup returns the typed EDIFACT settings for the set with this
                    // name.
                    EDIFACTProtocolSettings x12ReceiverProtocolsettings = profile.GetProtocolSettings<EDIFACTProtocolSettings>(protocolSettings.SettingsName);
                    profileProtocolSettings.ediFACTReceiveProtocolSettings = GetEDIFACTProtocolSettings(x12ReceiverProtocolsettings);
                    // Mapping the same settings twice yields two separate display objects with
                    // equal content. Changing one later does not affect the other.
                    profileProtocolSettings.ediFACTSenderProtocolSettings = GetEDIFACTProtocolSettings(x12ReceiverProtocolsettings);
                }
                else if (protocolSettings.ProtocolName.ToUpper() == EDIEncodingType.X12.ToString().ToUpper())
                {
                    // Typed X12 lookup by settings name, mapped twice below in the same way as
                    // EDIFACT.
                    X12ProtocolSettings x12ReceiverProtocolsettings = profile.GetProtocolSettings<X12ProtocolSettings>(protocolSettings.SettingsName);
                    profileProtocolSettings.receiveProtocolSettings = GetX12ProtocolSettings(x12ReceiverProtocolsettings);
                    // GetX12ProtocolSettings builds a fresh object on each call, so receive and
                    // send are independent copies.
                    profileProtocolSettings.senderProtocolSettings = GetX12ProtocolSettings(x12ReceiverProtocolsettings);
                }
                else if (protocolSettings.ProtocolName.ToUpper() == EDIProtocolType.AS2.ToString().ToUpper())
                {
                    // Typed AS2 lookup by settings name.
                    AS2ProtocolSettings x12ReceiverProtocolsettings = profile.GetProtocolSettings<AS2ProtocolSettings>(protocolSettings.SettingsName);
                    // The isSend flag is the only difference between the two AS2 mappings.
                    profileProtocolSettings.as2ReceiveProtocolSettings = GetAS2ProtocolSettings(x12ReceiverProtocolsettings, false);
                    profileProtocolSettings.as2SendProtocolSettings = GetAS2ProtocolSettings(x12ReceiverProtocolsettings, true);
                }
                // Added whatever the protocol, so the list length equals the number of settings
                // sets on the profile.
                profileProtocolSettingsList.Add(profileProtocolSettings);
            }
            return profileProtocolSettingsList;
        }

        /// <summary>
        /// Returns each distinct X12 or EDIFACT identity as "(qualifier)value". For example,
        /// Qualifier "01" and Value "123456789" give "(01)123456789". It returns null rather than
        /// an empty list when the query yields no table.
        /// </summary>
        internal PartnerIdentifierDetailsList GetAllParnterIdentifierDetailsList()
        {

            // DISTINCT folds identities that repeat across profiles or partners into one line.
            string sqlText = @"
                                SELECT DISTINCT '(' +Qualifier + ')' + [Value]  AS PartnerIdentifier
                                FROM [tpm].[BusinessIdentity]
                                WHERE AdditionalData in ('x12','edifact')
                            ";
            // Plain text with no parameters, since the query takes no input.
            SqlCommand sqlCmd = new SqlCommand(sqlText);
            sqlCmd.CommandType = CommandType.Text;
            // The command runs through DatabaseManager against the same connection string the TPM
            // context uses.
            DatabaseManager databaseObject = new DatabaseManager();
            DataTable resultDataTable = databaseObject.ExecuteSQLQuery(BTSManagementConnectionString, sqlCmd);
            // A returned table with no rows gives an empty list, not null. Only a missing table
            // leads to the null return below.
            if(resultDataTable!=null && resultDataTable.Rows!=null)
            {
                var partnerIdentifierDetails = new PartnerIdentifierDetailsList();
                foreach (DataRow dr in resultDataTable.Rows)
                {
                    // Convert.ToString turns DBNull into an empty string. When Qualifier or Value
                    // is NULL, the SQL concatenation is NULL under the default setting, so that
                    // identity shows as an empty entry.
                    partnerIdentifierDetails.Add(new PartnerIdentificationDetails
                    {
                        partnerIdentifier = Convert.ToString(dr["PartnerIdentifier"])
                    });
                }
                return partnerIdentifierDetails;
            }
            return null;
        }

        /// <summary>
        /// Reads the X12 fallback settings, which the server uses when no agreement resolves for a
        /// message. Their qualifiers are mapped to display descriptions.
        /// </summary>
        internal X12FallbackSettingsInfo GetX12ProtocolFallBack()
        {
            // Returned with the fallback flags, the mapped X12 settings and the qualifier text
            // filled below.
            X12FallbackSettingsInfo fallbackSettingsInfo = new X12FallbackSettingsInfo();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // The type argument selects which protocol's fallback settings are read, here X12.
            FallbackSettings fallbackSettings = context.GetFallbackSettings<X12ProtocolSettings>();
            // The typed settings inside the fallback are mapped by the same helper used for
            // profiles and agreements, so every section of the result is populated.
            X12ProtocolSettings receiverProtocolSettings = fallbackSettings.GetProtocolSettings<X12ProtocolSettings>();
            // The next three flags come from the fallback host settings, read once per flag.
            fallbackSettingsInfo.enableFallbackSettings = fallbackSettings.Enabled;
            fallbackSettingsInfo.enableLogErrors = fallbackSettings.GetHostSettings().LogErrorsToEventLog;
            fallbackSettingsInfo.enableEDIReporting = fallbackSettings.GetHostSettings().EnableStatusReporting;
            fallbackSettingsInfo.enableStoreTransaction = fallbackSettings.GetHostSettings().StoreMessagePayload;
            // After this mapping the four qualifier fields are empty strings. The branches below
            // overwrite the two qualifier labels and then the two values.
            fallbackSettingsInfo.x12ProtocolSettings = GetX12ProtocolSettings(receiverProtocolSettings);
            // Receive the parsed qualifiers when the stored text is numeric.
            int f;
            int s;
            // A numeric qualifier is cast straight to the enum. Anything else is looked up by code
            // in the dictionary. An unknown code yields the default pair, so the result is
            // whatever enum member that default value maps to.
            if (int.TryParse(((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Qualifier, out f))
            {
                // For example, a stored qualifier "01" parses to 1 and is cast, and the label is
                // that member's description. The cast through object compiles for any identity
                // type and fails at run time if the identity is not a QualifierIdentity.
                var senderQualifier = (EDIIdentityQualifier)f;
                fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            else
            {
                // A new dictionary instance is made for this lookup only.
                EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                // The key comparison is exact and case-sensitive. The found value is cast to the
                // enum, so it must name a defined member for GetEnumDescription to succeed.
                var senderQualifier = (EDIIdentityQualifier)dictionaries.identityQualifier.FirstOrDefault(objDictionary => objDictionary.Key == ((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Qualifier).Value;
                fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderQualifier);
            }
            // The receiver qualifier follows the same two-step rule as the sender: numeric text is
            // cast directly, and other text is looked up by code.
            if (int.TryParse(((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Qualifier, out s))
            {
                 // For example, "14" parses to 14 and is cast before its description is read.
                 var receiverQualifier = (EDIIdentityQualifier)s;
                fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(receiverQualifier);
            }
            else
            {
                // Same dictionary lookup as for the sender, keyed on the receiver's qualifier
                // text.
                EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                var receiverQualifier = (EDIIdentityQualifier)dictionaries.identityQualifier.FirstOrDefault(objDictionary => objDictionary.Key == ((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Qualifier).Value;
                fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(receiverQualifier);
            }
            // Identity values are copied as stored, with no lookup.
            fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Value;
            // The receiver value is copied as stored, matching the sender value above.
            fallbackSettingsInfo.x12ProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Value;
            return fallbackSettingsInfo;
        }
        /// <summary>
        /// EDIFACT counterpart of GetX12ProtocolFallBack. Qualifiers use the EDIFACT enum and
        /// dictionary, with the same numeric-first, then code-lookup rule.
        /// </summary>
        internal EDIFACTFallbackSettingsInfo GetEDIFACTProtocolFallBack()
        {
            // Returned with the fallback flags, the mapped EDIFACT settings and the qualifier text
            // filled below.
            EDIFACTFallbackSettingsInfo fallbackSettingsInfo = new EDIFACTFallbackSettingsInfo();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);

            // The type argument selects the EDIFACT fallback settings.
            FallbackSettings fallbackSettings = context.GetFallbackSettings<EDIFACTProtocolSettings>();
            // The typed EDIFACT settings inside the fallback are mapped with the shared EDIFACT
            // helper.
            EDIFACTProtocolSettings receiverProtocolSettings = fallbackSettings.GetProtocolSettings<EDIFACTProtocolSettings>();
            fallbackSettingsInfo.enableFallbackSettings = fallbackSettings.Enabled;
            fallbackSettingsInfo.enableLogErrors = fallbackSettings.GetHostSettings().LogErrorsToEventLog;
            fallbackSettingsInfo.enableEDIReporting = fallbackSettings.GetHostSettings().EnableStatusReporting;
            fallbackSettingsInfo.enableStoreTransaction = fallbackSettings.GetHostSettings().StoreMessagePayload;
            // The shared mapper does not fill the identity qualifiers, so the lines below set them
            // for the fallback case.
            fallbackSettingsInfo.edifactProtocolSettings = GetEDIFACTProtocolSettings(receiverProtocolSettings);
            // Qualifiers are cleared first. The branches below always overwrite them, so each one
            // starts from a known value.
            fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = string.Empty;
            fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = string.Empty;
            // Receive the parsed qualifiers when the stored text is numeric. The zero start values
            // are overwritten by TryParse either way.
            int senderIntQualifier = 0;
            int receiverIntQualifier = 0;
            // One local serves both lookups. It is assigned just before each lambda, so each
            // lookup compares against the qualifier read for that side.
            string sQualifier = string.Empty;
            if (int.TryParse(((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Qualifier, out senderIntQualifier))
            {
                // The EDIFACT qualifier enum is used here, not the X12 one.
                var senderEdifactQualifier = (EDIEdifactIdentityQualifier)senderIntQualifier;
                fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderEdifactQualifier);
            }
            else
            {
                sQualifier = ((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Qualifier;
                EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                // Exact, case-sensitive key match in the EDIFACT table. The value is cast to the
                // EDIFACT enum before its description is read.
                var senderEdiFactQualifier = (EDIEdifactIdentityQualifier)dictionaries.ediFactIdentityQualifier.FirstOrDefault(objDictionary => objDictionary.Key == sQualifier).Value;
                fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifier = GetEnumDescription(senderEdiFactQualifier);
            }
            // Receiver side, same rule: a numeric qualifier is cast directly, and other text is
            // looked up by code.
            if (int.TryParse(((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Qualifier, out receiverIntQualifier))
            {
                var receiverEdifactQualifier = (EDIEdifactIdentityQualifier)receiverIntQualifier;
                fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(receiverEdifactQualifier);
            }
            else
            {
                // sQualifier now holds the receiver's qualifier, so the lambda on the next line
                // compares against that.
                sQualifier = ((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Qualifier;
                EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                var receiverEdiFactQualifier = (EDIEdifactIdentityQualifier)dictionaries.ediFactIdentityQualifier.FirstOrDefault(objDictionary => objDictionary.Key == sQualifier).Value;
                fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifier = GetEnumDescription(receiverEdiFactQualifier);
            }
            // The two identity values are copied as stored, with no lookup.
            fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)(object)fallbackSettings.SenderIdentity).Value;
            fallbackSettingsInfo.edifactProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)(object)fallbackSettings.ReceiverIdentity).Value;

            return fallbackSettingsInfo;
        }

        /// <summary>
        /// Lists agreements in which the party is on either side. When profileName is given, the
        /// profile must also match on that same side. Names compare without regard to case, and
        /// results are ordered by agreement name.
        /// </summary>
        public AgreementInformationList GetAgreementInformationList(string partyName, string profileName, bool isSuperUser)
        {
            // Filled in agreement name order. It stays empty when the party is on neither side of
            // any agreement.
            AgreementInformationList agreementInformationList = new AgreementInformationList();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Replaced by whichever filtered list the branch below builds.
            List<Agreement> agreementlist = new List<Agreement>();
            // A null or empty profile name widens the match to any profile of the party.
            if (string.IsNullOrEmpty(profileName))
            {
                // ToList loads every agreement before filtering. The ToUpper comparisons therefore
                // run in .NET, not in SQL, and the cost grows with the total number of agreements.
                agreementlist = context.Agreements
                                    .ToList()
                                     .Where(objAgreement => objAgreement.ReceiverDetails.Partner.ToUpper().Equals(partyName.ToUpper()) ||
                                            objAgreement.SenderDetails.Partner.ToUpper().Equals(partyName.ToUpper()))
                                      .OrderBy(objAgreement => objAgreement.Name)
                                       .ToList();
            }
            else
            {
                // Partner and profile must match on the same side. A party that is the sender,
                // with the given profile only on the receiver side, does not match.
                agreementlist = context.Agreements
                                        .ToList()
                                        .Where(objAgreement => (objAgreement.ReceiverDetails.Partner.ToUpper().Equals(partyName.ToUpper())
                                             && objAgreement.ReceiverDetails.Profile.ToUpper().Equals(profileName.ToUpper())) ||
                                        (objAgreement.SenderDetails.Partner.ToUpper().Equals(partyName.ToUpper()) &&
                                        objAgreement.SenderDetails.Profile.ToUpper().Equals(profileName.ToUpper()))).OrderBy(objAgreement => objAgreement.Name).ToList();
            }
            // Each matched agreement becomes one summary entry, in the sorted order.
            foreach (Agreement agreement in agreementlist)
            {
                // AssignAgreementInfo copies only the name, description, parties, profiles and
                // protocol. Dates, host flags and settings are not read for this list.
                AgreementInformation agreementInformation = AssignAgreementInfo(agreement);
                // Empty settings objects are attached so callers get non-null sections even though
                // this list reads no protocol details.
                agreementInformation.receiveProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformation.senderProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformationList.Add(agreementInformation);
            }
            // The context created above is not used after the filtering.
            return agreementInformationList;
        }

        /// <summary>
        /// Lists agreements by family. "EDI" (exact, after trimming) selects X12 and EDIFACT. Any
        /// other value selects AS2. Each entry carries the send ports of both directions.
        /// </summary>
        public AgreementInformationList GetAgreementInformationList(string protocolType)
        {
           
            // Filled in agreement name order for the selected family.
            AgreementInformationList agreementInformationList = new AgreementInformationList();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            List<Agreement> agreementlist = new List<Agreement>();
            // The comparison is case-sensitive against the enum member name "EDI", so "edi" or
            // "Edi" falls through to the AS2 branch. A null protocolType throws on Trim.
            if (protocolType.Trim().Equals(EDIProtocolType.EDI.ToString()))
            {
                // Stored protocol names are upper-cased and compared with the member names X12 and
                // EDIFACT as written.
                agreementlist = context.Agreements
                                     .ToList()
                                      .Where(objAgreement => objAgreement.Protocol.ToUpper() == EDIEncodingType.EDIFACT.ToString() ||
                                             objAgreement.Protocol.ToUpper() == EDIEncodingType.X12.ToString())
                                       .OrderBy(objAgreement => objAgreement.Name)
                                        .ToList();
            }
            else
            {
                // Only AS2 agreements remain in this branch, so a protocol outside the three known
                // ones is never listed.
                agreementlist = context.Agreements
                                        .ToList()
                                        .Where(objAgreement => objAgreement.Protocol.ToUpper() == EDIProtocolType.AS2.ToString())
                                         .OrderBy(objAgreement => objAgreement.Name)
                                        .ToList();
            }
            foreach (Agreement agreement in agreementlist)
            {
                // Replaced on the next line by the object AssignAgreementInfo returns.
                AgreementInformation agreementInformation = new AgreementInformation();
                agreementInformation = AssignAgreementInfo(agreement);
                // Both directions get an empty settings object and an empty port list first, so no
                // section is null even before the ports are assigned.
                agreementInformation.receiveProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformation.senderProtocolSettings = new EDIX12ProtocolSettings();
                agreementInformation.receiveProtocolSettings.sendPortInfoData = new SendPortInfoList();
                agreementInformation.senderProtocolSettings.sendPortInfoData = new SendPortInfoList();
                // "Receive" is the receiver-to-sender one-way agreement, and "sender" is the
                // sender-to-receiver one. This matches the direction naming in
                // GetAgreementInformation.
                agreementInformation.receiveProtocolSettings.sendPortInfoData = GetSendPortInfo(agreement.GetOnewayAgreement(agreement.ReceiverDetails.Partner, agreement.SenderDetails.Partner).GetSendPortAssociations());
                // Sender-to-receiver direction. Its port associations are resolved through the
                // catalog the same way as the receive direction's.
                agreementInformation.senderProtocolSettings.sendPortInfoData = GetSendPortInfo(agreement.GetOnewayAgreement(agreement.SenderDetails.Partner, agreement.ReceiverDetails.Partner).GetSendPortAssociations());
                // Added after both port lists are set. Protocol details beyond the ports are not
                // read for this list.
                agreementInformationList.Add(agreementInformation);
            }
            return agreementInformationList;
        }
      
        /// <summary>
        /// Copies the summary fields. The agreement's sender is always reported as host and its
        /// receiver as guest, whatever side the local party is on.
        /// </summary>
        internal AgreementInformation AssignAgreementInfo(Agreement agreement)
        {
            // Built fresh, so callers can set further fields on it without affecting other
            // entries.
            AgreementInformation agreementInformation = new AgreementInformation();
            agreementInformation.name = agreement.Name;
            // Copied as is and may be null, unlike the detailed reader, which turns a null
            // description into an empty string.
            agreementInformation.description = agreement.Description;
            agreementInformation.hostPartner = agreement.SenderDetails.Partner;
            agreementInformation.hostProfile = agreement.SenderDetails.Profile;
            agreementInformation.guestPartner = agreement.ReceiverDetails.Partner;
            agreementInformation.guestProfile = agreement.ReceiverDetails.Profile;
            // Upper-cased, so an agreement stored as "as2" is reported as "AS2".
            agreementInformation.protocol = agreement.Protocol.ToString().ToUpper();
            return agreementInformation;
        }

        /// <summary>
        /// Returns full details of one agreement, found by name and protocol, with either party on
        /// either side. The host and guest in the result come from the agreement's sender and
        /// receiver, not from the arguments. If none matches, an empty object is returned. If
        /// several match, the last one processed wins.
        /// </summary>
        public AgreementInformation GetAgreementInformation(string agreementName, string hostPartner, string guestPartner, string protocolName)
        {
           
            // Stays empty when no agreement passes both the name and party checks.
            AgreementInformation agreementInformation = new AgreementInformation();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            // This is a static assignment, so it affects every later use of DbUtils in the
            // process. It has to be made before the batch lookups below, which run through the EDI
            // batch helper.
            DbUtils.BizTalkMgmtDbConnectionString = BTSManagementConnectionString;
            // Opened after the static assignment above. Everything inside the try block uses this
            // context.
            TpmContext context = TpmContext.Create(sqlBuilder);
            
            try
            {
                // The protocol test ignores case, but the name must match exactly. The query is
                // enumerated lazily while further reads run on the same connection.
                foreach (Agreement agreement in context.Agreements.Where(objAgreement => objAgreement.Name == agreementName && 
                objAgreement.Protocol.ToUpper().Equals(protocolName.ToUpper())).OrderBy(objAgreement => objAgreement.Name))
                {
                    // Skips any null item the query yields before party names are read.
                    if (agreement != null)
                    {
                        // Either orientation of the two partner names is accepted.
                        if ((agreement.SenderDetails.Partner.ToUpper().Equals(hostPartner.ToUpper()) && agreement.ReceiverDetails.Partner.ToUpper().Equals(guestPartner.ToUpper())) ||
                            (agreement.SenderDetails.Partner.ToUpper().Equals(guestPartner.ToUpper()) && agreement.ReceiverDetails.Partner.ToUpper().Equals(hostPartner.ToUpper())))
                        {
                            // Sender-to-receiver direction. Its protocol name decides below which
                            // mapping branch runs, and its settings fill the sender fields.
                            OnewayAgreement sendOnewayAgreement = agreement.GetOnewayAgreement(agreement.SenderDetails.Partner, agreement.ReceiverDetails.Partner);
                            // Receiver-to-sender direction. Its settings fill the receive fields
                            // in each branch.
                            OnewayAgreement receiveOnewayAgreement = agreement.GetOnewayAgreement(agreement.ReceiverDetails.Partner, agreement.SenderDetails.Partner);
                            agreementInformation.name = agreement.Name;
                            // A null description becomes an empty string here.
                            agreementInformation.description = (string.IsNullOrEmpty(agreement.Description) ? "" : agreement.Description);
                            agreementInformation.hostPartner = agreement.SenderDetails.Partner;
                            agreementInformation.hostProfile = agreement.SenderDetails.Profile;
                            agreementInformation.guestPartner = agreement.ReceiverDetails.Partner;
                            agreementInformation.guestProfile = agreement.ReceiverDetails.Profile;
                            // The settings set names chosen on each side of the agreement. Empty
                            // or null values become empty strings.
                            agreementInformation.hostProtocolSet = string.IsNullOrEmpty(agreement.SenderDetails.SettingsName) ? "" : agreement.SenderDetails.SettingsName;
                            agreementInformation.guestProtocolSet = string.IsNullOrEmpty(agreement.ReceiverDetails.SettingsName) ? "" : agreement.ReceiverDetails.SettingsName;
                            // The start date is converted to UTC text by Helper.
                            agreementInformation.agreementStartDate = Helper.ConvertToUTCDateTimeString(agreement.StartDate);
                            // Starts empty, so an agreement with no end date reports an empty end
                            // date alongside the NoendDate option.
                            agreementInformation.agreementEndDate = string.Empty;
                            // An end date in year 9999 marks an agreement with no end date. Any
                            // other year is shown as an "end by" date.
                            if (!(agreement.EndDate.Year == 9999))
                            {
                                agreementInformation.agreementEndOption = EDIBatchTerminateOptions.EndBy.ToString();
                                agreementInformation.agreementEndDate = Helper.ConvertToUTCDateTimeString(agreement.EndDate);
                            }
                            else
                            {
                                agreementInformation.agreementEndOption = EDIBatchTerminateOptions.NoendDate.ToString();
                            }
                            // The four host flags below come from the agreement's host settings,
                            // read once per flag.
                            agreementInformation.enableAgreement = agreement.Enabled;
                            agreementInformation.enableLogErrors = agreement.GetHostSettings().LogErrorsToEventLog;
                            agreementInformation.enableLogWarnings = agreement.GetHostSettings().LogWarningsToEventLog;
                            agreementInformation.enableReporting = agreement.GetHostSettings().EnableStatusReporting;
                            agreementInformation.enableStoreMessage = agreement.GetHostSettings().StoreMessagePayload;
                            // Collects the agreement's resolver entries, meaning the custom
                            // settings left after the "biztalk." filter, sorted by key.
                            AdditionalInfoList additionalInfoList = new AdditionalInfoList();
                            // The "biztalk." test is a substring match anywhere in the key, not
                            // only a prefix.
                            foreach (var keyPair in agreement.GetCustomSettings().Where(objSettings => !objSettings.Key.Contains(biztalkKeyConstant)).OrderBy(objSettings => objSettings.Key))
                            {
                                AdditionalInfo additionalInfo = new AdditionalInfo();
                                additionalInfo.name = keyPair.Key;
                                additionalInfo.value = keyPair.Value;
                                additionalInfoList.Add(additionalInfo);
                            }
                            agreementInformation.agreementResolvers = additionalInfoList;
                            // A missing Text1 or Text2 key gives a default pair with a null Value,
                            // which becomes an empty string.
                            agreementInformation.agreementText1 = (agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText1Constant)).FirstOrDefault().Value != null) ? agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText1Constant)).FirstOrDefault().Value : "";
                            // The second text field follows the same rule as the first. The lookup
                            // runs twice, once for the null test and once for the value.
                            agreementInformation.agreementText2 = (agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText2Constant)).FirstOrDefault().Value != null) ? agreement.GetCustomSettings().Where(objSettings => objSettings.Key.Contains(biztalkKeyText2Constant)).FirstOrDefault().Value : "";
                            // Upper-cased the same way as in AssignAgreementInfo.
                            agreementInformation.protocol = agreement.Protocol.ToString().ToUpper();
                            // NRR is computed only for AS2 agreements. For X12 and EDIFACT,
                            // enableNRR keeps its default value.
                            if (agreement.Protocol.ToString().ToUpper().Equals(EDIProtocolType.AS2.ToString().ToUpper()))
                            {
                                // NRR is reported as on when any of the three outbound NRR flags
                                // is set on the receive direction. The send direction is not
                                // consulted.
                                if (receiveOnewayAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundDecodedMessages ||
                                    receiveOnewayAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundEncodedMessages ||
                                    receiveOnewayAgreement.GetProtocolSettings<AS2ProtocolSettings>().SecuritySettings.EnableNRRForOutboundMDN)
                                {
                                    agreementInformation.enableNRR = true;
                                }
                                else
                                {
                                    agreementInformation.enableNRR = false;
                                }
                            }
                            // The protocol is taken from the send direction. Anything that is
                            // neither X12 nor EDIFACT falls into the AS2 branch.
                            if (sendOnewayAgreement.GetProtocolName().ToString().ToUpper().Trim() == EDIEncodingType.X12.ToString().ToUpper())
                            {
                                // Receive-direction X12 settings. The batches and send ports set
                                // below come from this same direction.
                                X12ProtocolSettings x12ReceiverProtocolsettings = receiveOnewayAgreement.GetProtocolSettings<X12ProtocolSettings>();
                                agreementInformation.receiveProtocolSettings = GetX12ProtocolSettings(x12ReceiverProtocolsettings);
                                // Send ports of the receive direction, with address and
                                // application read from the catalog.
                                agreementInformation.receiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiveOnewayAgreement.GetSendPortAssociations());
                                // GetBatchConfigurations lists this direction's batches with their
                                // release criteria, termination option and filter text.
                                agreementInformation.receiveProtocolSettings.batchConfigurationData = GetBatchConfigurations(receiveOnewayAgreement);
                                // Shown as "qualifier-description". For example, Qualifier "01"
                                // with Description "Duns" gives "01-Duns".
                                agreementInformation.receiveProtocolSettings.advancedSettingsData.senderQualifier = ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Qualifier + "-" +
                                                                                            ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Description;

                                // The identity value is copied on its own, without the
                                // description.
                                agreementInformation.receiveProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Value;
                                agreementInformation.receiveProtocolSettings.advancedSettingsData.recipientQualifier = ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Qualifier + "-" +
                                    ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Description;

                                agreementInformation.receiveProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Value;
                                // The send direction repeats the same steps into
                                // senderProtocolSettings.
                                X12ProtocolSettings x12SenderProtocolsettings = sendOnewayAgreement.GetProtocolSettings<X12ProtocolSettings>();
                                
                                // The mapper returns a whole new object, so batches, ports and
                                // qualifiers must be set after this assignment or they would be
                                // lost.
                                agreementInformation.senderProtocolSettings = GetX12ProtocolSettings(x12SenderProtocolsettings);
                                agreementInformation.senderProtocolSettings.batchConfigurationData = GetBatchConfigurations(sendOnewayAgreement);
                                agreementInformation.senderProtocolSettings.sendPortInfoData = GetSendPortInfo(sendOnewayAgreement.GetSendPortAssociations());
                                agreementInformation.senderProtocolSettings.advancedSettingsData.senderQualifier = ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Qualifier + "-" +
                                    ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Description;

                                agreementInformation.senderProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Value;
                                agreementInformation.senderProtocolSettings.advancedSettingsData.recipientQualifier = ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Qualifier + "-" +
                                    ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Description;

                                agreementInformation.senderProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Value;
                            }
                            else if (sendOnewayAgreement.GetProtocolName().ToString().ToUpper().Trim() == EDIEncodingType.EDIFACT.ToString().ToUpper())
                            {
                                // EDIFACT mirror of the X12 branch. It writes only the ediFACT
                                // fields, so the X12 receive and sender fields stay unset.
                                var ediFACTReceiverProtocolSettingss = receiveOnewayAgreement.GetProtocolSettings<EDIFACTProtocolSettings>();
                                agreementInformation.ediFACTReceiveProtocolSettings = GetEDIFACTProtocolSettings(ediFACTReceiverProtocolSettingss);
                                // Batches are attached after the mapper returns, for the same
                                // reason as in the X12 branch.
                                agreementInformation.ediFACTReceiveProtocolSettings.batchConfigurationData = GetBatchConfigurations(receiveOnewayAgreement);
                                agreementInformation.ediFACTReceiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiveOnewayAgreement.GetSendPortAssociations());
                                agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.senderQualifier = ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Qualifier + "-" +
                                    ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Description;

                                agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Value;

                                agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.recipientQualifier = ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Qualifier
                                    + "-" + ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Description;

                                agreementInformation.ediFACTReceiveProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Value;
                                // Send-direction EDIFACT settings, mapped into
                                // ediFACTSenderProtocolSettings below.
                                var ediFACTSenderProtocolSettings = sendOnewayAgreement.GetProtocolSettings<EDIFACTProtocolSettings>();

                                // Replaces any earlier value. Batches, ports and qualifiers follow
                                // on the lines below.
                                agreementInformation.ediFACTSenderProtocolSettings = GetEDIFACTProtocolSettings(ediFACTSenderProtocolSettings);
                                agreementInformation.ediFACTSenderProtocolSettings.batchConfigurationData = GetBatchConfigurations(sendOnewayAgreement);
                                agreementInformation.ediFACTSenderProtocolSettings.sendPortInfoData = GetSendPortInfo(sendOnewayAgreement.GetSendPortAssociations());
                                agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.senderQualifier = ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Qualifier + "-" +
                                    ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Description;

                                agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.senderQualifierValue = ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Value;

                                agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.recipientQualifier = ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Qualifier
                                    + "-" + ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Description;

                                agreementInformation.ediFACTSenderProtocolSettings.advancedSettingsData.recipientQualifierValue = ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Value;
                            }
                            else
                            {
                                // Reached for AS2 and for any protocol name other than X12 and
                                // EDIFACT. The receive direction is mapped with isSend false.
                                AS2ProtocolSettings x12ReceiverProtocolsettings = receiveOnewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                                agreementInformation.as2ReceiveProtocolSettings = GetAS2ProtocolSettings(x12ReceiverProtocolsettings, false);
                                // The ports of the one-way agreement itself. The certificate below
                                // comes from the receiving party's own port associations instead.
                                agreementInformation.as2ReceiveProtocolSettings.sendPortInfoData = GetSendPortInfo(receiveOnewayAgreement.GetSendPortAssociations());
                                // The encryption certificate comes from the first send port
                                // associated with the receiving party only. Other ports on that
                                // party are ignored.
                                if (receiveOnewayAgreement.GetReceiver() != null)
                                {
                                    if (receiveOnewayAgreement.GetReceiver().GetSendPortAssociations() != null)
                                    {
                                        if (receiveOnewayAgreement.GetReceiver().GetSendPortAssociations().Count > 0)
                                        {
                                            // Index 0 is the first association in the order the
                                            // library returns it, with no sorting first.
                                            agreementInformation.as2ReceiveProtocolSettings.encryptedCertificate = GetSendPortEncryptionCertificate(receiveOnewayAgreement.GetReceiver().GetSendPortAssociations()[0].Name);
                                        }
                                    }
                                }
                                // Send direction, mapped with isSend true. Its ports and
                                // certificate follow the same pattern as the receive side.
                                AS2ProtocolSettings x12SenderProtocolsettings = sendOnewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                                agreementInformation.as2SendProtocolSettings = GetAS2ProtocolSettings(x12SenderProtocolsettings, true);
                                agreementInformation.as2SendProtocolSettings.sendPortInfoData = GetSendPortInfo(sendOnewayAgreement.GetSendPortAssociations());
                                if (sendOnewayAgreement.GetReceiver() != null)
                                {
                                    if (sendOnewayAgreement.GetReceiver().GetSendPortAssociations() != null)
                                    {
                                        if (sendOnewayAgreement.GetReceiver().GetSendPortAssociations().Count > 0)
                                        {
                                            // The first send port of the send direction's
                                            // receiving party supplies this certificate
                                            // thumbprint.
                                            agreementInformation.as2SendProtocolSettings.encryptedCertificate = GetSendPortEncryptionCertificate(sendOnewayAgreement.GetReceiver().GetSendPortAssociations()[0].Name);
                                        }
                                    }
                                }
                                // For AS2 the host and guest qualifiers hold identity values read
                                // from the receive direction. The ...QualifierValue fields hold
                                // the values read from the send direction.
                                agreementInformation.hostQualifier = ((QualifierIdentity)receiveOnewayAgreement.SenderIdentity).Value;
                                // Identity values only; the AS2 path does not store qualifier
                                // codes or descriptions.
                                agreementInformation.guestQualifier = ((QualifierIdentity)receiveOnewayAgreement.ReceiverIdentity).Value;
                                // Taken from the send direction, unlike hostQualifier, which comes
                                // from the receive direction.
                                agreementInformation.hostQualifierValue = ((QualifierIdentity)sendOnewayAgreement.SenderIdentity).Value;
                                agreementInformation.guestQualifierValue = ((QualifierIdentity)sendOnewayAgreement.ReceiverIdentity).Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed and the context disposed on every path, including when
                // the lookup throws.
                context.Connection.Close();
                // Runs after the explicit close above, on success and on failure alike.
                context.Dispose();
            }
            // The result holds the fields of the last matching agreement, or the empty object when
            // nothing matched.
            return agreementInformation;
        }

        /// <summary>
        /// Maps an X12 settings set into the display model. Sections are pre-created so that a
        /// section left unassigned below is still empty and never null.
        /// </summary>
        internal EDIX12ProtocolSettings GetX12ProtocolSettings(X12ProtocolSettings receiverProtocolSettings)
        {
            // Each call builds an independent object, so mapping the same settings twice gives two
            // unrelated results.
            EDIX12ProtocolSettings x12ProtocolSettings = new EDIX12ProtocolSettings();
            // Sections are created first so that a section a helper leaves out is empty instead of
            // null.
            x12ProtocolSettings.acknowledgeSettingsData = new AcknowledgeSettingsInfo();
            x12ProtocolSettings.basicSettingsData = new BasicSettingsInfo();
            x12ProtocolSettings.schemaSettingsData = new SchemaSettingsInfoList();
            x12ProtocolSettings.advancedSettingsData = new AdvancedSettingsInfo();
            x12ProtocolSettings.advancedSettingsData.validationSettingsData = new ValidationSettingsInfoList();
            x12ProtocolSettings.interchangeLocalHostSettingData = new InterchangeLocalHostSettings();
            x12ProtocolSettings.transactionSetListSettingData = new TransactionSetListSettings();
            x12ProtocolSettings.advancedSettingsData.agreementResolvers = new EnvelopeSettingsInfoList();
            // The four qualifier fields start empty. Callers that have identities, such as the
            // agreement and fallback readers, overwrite them after this method returns.
            x12ProtocolSettings.advancedSettingsData.senderQualifier = string.Empty;
            x12ProtocolSettings.advancedSettingsData.senderQualifierValue = string.Empty;
            x12ProtocolSettings.advancedSettingsData.recipientQualifier = string.Empty;
            x12ProtocolSettings.advancedSettingsData.recipientQualifierValue = string.Empty;
            // The security and authorization qualifiers must be numeric strings. int.Parse throws
            // FormatException otherwise, and the whole mapping fails.
            EDISecurityQualifiers securityQualifer = (EDISecurityQualifiers)int.Parse(receiverProtocolSettings.SecuritySettings.SecurityQualifier);
            EDIAuthorizationQualifiers autorizationQualifier = (EDIAuthorizationQualifiers)int.Parse(receiverProtocolSettings.SecuritySettings.AuthorizationQualifier);
            // For example, a stored SecurityQualifier "00" parses to 0, is cast, and is shown as
            // the description of member 0.
            x12ProtocolSettings.basicSettingsData.securityQualifier = GetEnumDescription(securityQualifer);
            // A null or empty password value becomes an empty string.
            x12ProtocolSettings.basicSettingsData.securityValue = (string.IsNullOrEmpty(receiverProtocolSettings.SecuritySettings.PasswordValue)) ? "" : receiverProtocolSettings.SecuritySettings.PasswordValue;
            x12ProtocolSettings.basicSettingsData.authorizationQualifier = GetEnumDescription(autorizationQualifier);
            // A null or empty authorization value becomes an empty string.
            x12ProtocolSettings.basicSettingsData.authorizationValue = (string.IsNullOrEmpty(receiverProtocolSettings.SecuritySettings.AuthorizationValue)) ? "" : receiverProtocolSettings.SecuritySettings.AuthorizationValue;
            // GetX12AcknowledgeSettings probes the library for 999 support before it reads the
            // related flags.
            x12ProtocolSettings.acknowledgeSettingsData = GetX12AcknowledgeSettings(receiverProtocolSettings);
            x12ProtocolSettings.schemaSettingsData = GetX12SchemaSettingsInfo(receiverProtocolSettings);
            // The envelope settings feed the ISA11 usage, the control version, the usage indicator
            // and the override list below.
            X12EnvelopeSettings x12EnvelopeSettings = receiverProtocolSettings.EnvelopeSettings;
            // ISA11 is shown as the repetition separator when the control standards id is used for
            // repetition, and as the standard identifier otherwise.
            if (x12EnvelopeSettings.UseControlStandardsIdAsRepetitionCharacter)
            {
                x12ProtocolSettings.advancedSettingsData.enableISAllUsage = EDIISAllUsage.Repetition.ToString();
            }
            else
            {
                x12ProtocolSettings.advancedSettingsData.enableISAllUsage = EDIISAllUsage.Standard.ToString();
            }
            // Replaces the empty resolver list created above with one entry per envelope override.
            x12ProtocolSettings.advancedSettingsData.agreementResolvers = GetX12EnvelopeSettings(receiverProtocolSettings);
            // ControlVersionNumber must be numeric. For example, "00401" parses to 401 before the
            // cast.
            EDIX12SchemaVersion x12SchemaVersion = (EDIX12SchemaVersion)int.Parse(x12EnvelopeSettings.ControlVersionNumber);
            // The description of the cast member becomes the control version text.
            x12ProtocolSettings.advancedSettingsData.controlVersionNumber = GetEnumDescription(x12SchemaVersion);
            // Production and Test get their display descriptions. Any other indicator is shown by
            // its raw name.
            if (EDIUsageIndicator.Production.ToString().Equals(x12EnvelopeSettings.UsageIndicator.ToString()))
            {
                // Production and Test are compared by enum name text, so both enums need matching
                // member names for these branches to hit.
                x12ProtocolSettings.advancedSettingsData.usageIndicator = GetEnumDescription(EDIUsageIndicator.Production);
            }
            else if (EDIUsageIndicator.Test.ToString().Equals(x12EnvelopeSettings.UsageIndicator.ToString()))
            {
                x12ProtocolSettings.advancedSettingsData.usageIndicator = GetEnumDescription(EDIUsageIndicator.Test);
            }
            else
            {
                x12ProtocolSettings.advancedSettingsData.usageIndicator = x12EnvelopeSettings.UsageIndicator.ToString();
            }
            // Only UTF8 gets a description. Other character sets show their enum name as is.
            if (receiverProtocolSettings.FramingSettings.CharacterSet.ToString().Equals("UTF8"))
            {
                x12ProtocolSettings.advancedSettingsData.characterSetUsed = GetEnumDescription(EDICharacterSetUsed.UTF8);
            }
            else
            {
                x12ProtocolSettings.advancedSettingsData.characterSetUsed = receiverProtocolSettings.FramingSettings.CharacterSet.ToString();
            }
            // Separators are converted from stored code points in the helper.
            x12ProtocolSettings.advancedSettingsData.characterSetSeparatorsData = GetX12CharacterSetSeparatorsInfo(receiverProtocolSettings);
            x12ProtocolSettings.advancedSettingsData.validationSettingsData = GetX12ValidationSettingsInfo(receiverProtocolSettings);
            // The local-host section holds the acknowledgement range, the inbound batch
            // description and three flags.
            x12ProtocolSettings.interchangeLocalHostSettingData = GetX12InterchangeLocalHostSettings(receiverProtocolSettings);
            // AssignControlNumbers writes internalInboundBatch as the enum name. The local-host
            // section above holds the same setting as its display description.
            this.AssignControlNumbers(x12ProtocolSettings.advancedSettingsData, receiverProtocolSettings);
            x12ProtocolSettings.schemaSettingsData = GetX12SchemaSettingsInfo(receiverProtocolSettings);
            // The transaction-set filter list, with each message id turned into a transaction
            // description.
            x12ProtocolSettings.transactionSetListSettingData = GetX12TransactionSetDetails(receiverProtocolSettings);
            return x12ProtocolSettings;
        }

        /// <summary>
        /// Only called once the probe in GetX12AcknowledgeSettings has found
        /// NeedImplementationAcknowledgement. Keeping the access in its own method means it is
        /// compiled only when that property exists on the loaded library.
        /// </summary>
        internal void AssignX12AcknowledgementImplementation(AcknowledgeSettingsInfo acknowledgeSettingsInfo, X12ProtocolSettings x12ProtocolSettings)
        {
            
            // FAExpected is true when either a 997 or a 999 is required.
            if (x12ProtocolSettings.AcknowledgementSettings.NeedFunctionalAcknowledgement || 
                    x12ProtocolSettings.AcknowledgementSettings.NeedImplementationAcknowledgement)
            {
                // Set when either acknowledgement type is required.
                acknowledgeSettingsInfo.FAExpected = true;
            }
            else
            {
                acknowledgeSettingsInfo.FAExpected = false;
            }
            // If a 999 is required, its version label takes precedence over the 997 one. If the
            // chosen version string is null, the default label set by the caller stays.
            if (x12ProtocolSettings.AcknowledgementSettings.NeedImplementationAcknowledgement)
            {
                // A null 999 version keeps the default label the caller set.
                if (x12ProtocolSettings.AcknowledgementSettings.ImplementationAcknowledgementVersion != null)
                {
                    // Version strings must be numeric, or int.Parse throws.
                    EDIAcknowledgementVersion version = (EDIAcknowledgementVersion)int.Parse(x12ProtocolSettings.AcknowledgementSettings.ImplementationAcknowledgementVersion);
                    // For example, a stored version "5010" parses to 5010, and the label becomes
                    // "999 (Version " followed by that member's description and ")".
                    acknowledgeSettingsInfo.version = "999" + " (Version " + GetEnumDescription(version) + ")";
                }
            }
            else
            {
                // Reached only when no 999 is required. A 997 label replaces the default only when
                // a 997 version is stored.
                if (x12ProtocolSettings.AcknowledgementSettings.FunctionalAcknowledgementVersion != null)
                {
                    EDIAcknowledgementVersion version = (EDIAcknowledgementVersion)int.Parse(x12ProtocolSettings.AcknowledgementSettings.FunctionalAcknowledgementVersion);
                    acknowledgeSettingsInfo.version = " 997" + " (Version " + GetEnumDescription(version) + ")";
                }
            }
            // AK901 generation is copied only on this path. Without the probe, it stays false as
            // the caller set it.
            acknowledgeSettingsInfo.enableAcknowledgmentAK901 = x12ProtocolSettings.AcknowledgementSettings.GeneratePatAK901;
        }

        /// <summary>
        /// Maps X12 acknowledgement settings. Batching flags are inverted to fit the "do not batch"
        /// display fields.
        /// </summary>
        internal AcknowledgeSettingsInfo GetX12AcknowledgeSettings(X12ProtocolSettings x12ProtocolSettings)
        {
            // Built fresh for each settings object.
            AcknowledgeSettingsInfo acknowledgeSettingsInfo = new AcknowledgeSettingsInfo();
            // TA1 expected mirrors the technical acknowledgement flag.
            acknowledgeSettingsInfo.TA1Expected = x12ProtocolSettings.AcknowledgementSettings.NeedTechnicalAcknowledgement;
            acknowledgeSettingsInfo.Ak2IK2 = x12ProtocolSettings.AcknowledgementSettings.NeedLoopForValidMessages;
            // Starts with the fixed default label. Only the probed path below can replace it.
            acknowledgeSettingsInfo.version = defaultReceiverAcknowledgementVersion;
            // The batching flags are inverted, so a stored true for batching shows as false in the
            // "do not batch" field.
            acknowledgeSettingsInfo.isDonotBatchTA1 = !(x12ProtocolSettings.AcknowledgementSettings.BatchTechnicalAcknowledgements);
            acknowledgeSettingsInfo.isDonotBatchFA = !(x12ProtocolSettings.AcknowledgementSettings.BatchFunctionalAcknowledgements);
            // False unless the probed path copies the stored value.
            acknowledgeSettingsInfo.enableAcknowledgmentAK901 = false;
            bool IsNeedImplementationAcknowledgementAvailable = false;
            try
            {
                // Probes by reflection whether the loaded library has
                // NeedImplementationAcknowledgement. Reading the property directly would fail to
                // bind on a library without it. Any failure of the probe counts as "absent".
                Type x12AcknowledgementSettings = typeof(X12AcknowledgementSettings);
                // GetProperty with a return type matches only a bool property with this name. A
                // property of another type counts as absent.
                PropertyInfo greetingMessage = x12AcknowledgementSettings.GetProperty("NeedImplementationAcknowledgement", typeof(bool));
                if (greetingMessage != null)
                {
                    IsNeedImplementationAcknowledgementAvailable = true;
                }
            }
            catch (Exception)
            {
                IsNeedImplementationAcknowledgementAvailable = false;
            }
            if (IsNeedImplementationAcknowledgementAvailable)
            {
                this.AssignX12AcknowledgementImplementation(acknowledgeSettingsInfo, x12ProtocolSettings);
            }
            else
            {
                // Without 999 support, only the 997 flag decides FAExpected, and the version label
                // stays the default.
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
        /// Lists the filtered transaction sets. A numeric message id is cast to the transaction
        /// enum. Any other id is looked up by code, and an unknown code gives the dictionary's
        /// default pair.
        /// </summary>
        internal TransactionSetListSettings GetX12TransactionSetDetails(X12ProtocolSettings x12ProtocolSettings)
        {
            // One entry per filtered message. The list is empty when the filter names none.
            TransactionSetListSettings transactionSetListObject = new TransactionSetListSettings();
            // The filter type is shown by its enum name.
            transactionSetListObject.supportExcludeTransactionSets = x12ProtocolSettings.MessageFilter.MessageFilterType.ToString();
            transactionSetListObject.TransactionSetList = new TransactionSetList();
            foreach (var x12MessageIdentifier in x12ProtocolSettings.MessageFilter.GetFilterMessages())
            {
                TransactionSet transactionSet = new TransactionSet();
                int messageId = 0;
                // For example, MessageId "850" parses to 850 and is cast to the transaction enum
                // before its description is read.
                if (int.TryParse(x12MessageIdentifier.MessageId, out messageId))
                {
                    var eDIX12TransactionType = (EDIX12TransactionType)messageId;
                    transactionSet.name = GetEnumDescription(eDIX12TransactionType);
                }
                else
                {
                    EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                    // The key match is exact and case-sensitive. The found value is cast to the
                    // transaction enum and must name a defined member.
                    var eDIX12TransactionType = (EDIX12TransactionType)dictionaries.transactionType.FirstOrDefault(objDictionary => objDictionary.Key == x12MessageIdentifier.MessageId).Value;
                    transactionSet.name = GetEnumDescription(eDIX12TransactionType);
                }
                // Added in the order the filter returns its messages.
                transactionSetListObject.TransactionSetList.Add(transactionSet);
            }
            return transactionSetListObject;
        }

        /// <summary>
        /// Lists X12 envelope overrides. The one whose GS8 version and GS1 code equal the envelope
        /// defaults is flagged as default.
        /// </summary>
        internal EnvelopeSettingsInfoList GetX12EnvelopeSettings(X12ProtocolSettings protocolSettings)
        {
            // One entry per envelope override, in library order.
            EnvelopeSettingsInfoList envelopeSettingsInfoList = new EnvelopeSettingsInfoList();
            X12EnvelopeSettings x12EnvelopeSettings = protocolSettings.EnvelopeSettings;
            // Overrides are read from the envelope settings held in the local above.
            foreach (X12EnvelopeOverrides x12EnvelopeOverrides in protocolSettings.EnvelopeSettings.GetOverrides())
            {
                EnvelopeSettingsInfo envelopeSettingsInfo = new EnvelopeSettingsInfo();
                // Equals is called on the override's values, so a null HeaderVersion or
                // FunctionalIdentifierCode throws NullReferenceException.
                if (x12EnvelopeOverrides.HeaderVersion.Equals(x12EnvelopeSettings.GroupHeaderVersion) && x12EnvelopeOverrides.FunctionalIdentifierCode.Equals(x12EnvelopeSettings.FunctionalGroupId))
                {
                    // Only set when both match; otherwise isDefault keeps its default value.
                    envelopeSettingsInfo.isDefault = true;
                }
                // Both Enum.Parse calls ignore case but throw ArgumentException when the stored
                // code names no enum member.
                var eDIX12EnvelopeAgency = (EDIX12EnvelopeAgency)Enum.Parse(typeof(EDIX12EnvelopeAgency), x12EnvelopeOverrides.ResponsibleAgencyCode, true);
                var eDIX12EnvelopeGS1 = (EDIX12EnvelopeGS1)Enum.Parse(typeof(EDIX12EnvelopeGS1), x12EnvelopeOverrides.FunctionalIdentifierCode, true);
                int messageId = 0;
                // Same numeric-or-lookup rule as the transaction filter. For example, "810" parses
                // to 810 and is cast.
                if (int.TryParse(x12EnvelopeOverrides.MessageId, out messageId))
                {
                    var eDIX12TransactionType = (EDIX12TransactionType)messageId;
                    envelopeSettingsInfo.transactionType = GetEnumDescription(eDIX12TransactionType);
                }
                else
                {
                    EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                    var eDIX12TransactionType = (EDIX12TransactionType)dictionaries.transactionType.FirstOrDefault(objDictionary => objDictionary.Key == x12EnvelopeOverrides.MessageId).Value;
                    envelopeSettingsInfo.transactionType = GetEnumDescription(eDIX12TransactionType);
                }
                // Schema and release version are copied as stored, and may be null.
                envelopeSettingsInfo.schema = x12EnvelopeOverrides.TargetNamespace;
                envelopeSettingsInfo.releaseVersion = x12EnvelopeOverrides.ProtocolVersion;
                envelopeSettingsInfo.GS1 = GetEnumDescription(eDIX12EnvelopeGS1);
                envelopeSettingsInfo.GS2 = (string.IsNullOrEmpty(x12EnvelopeOverrides.SenderApplicationId)) ? "" : x12EnvelopeOverrides.SenderApplicationId;
                envelopeSettingsInfo.GS3 = (string.IsNullOrEmpty(x12EnvelopeOverrides.ReceiverApplicationId)) ? "" : x12EnvelopeOverrides.ReceiverApplicationId;
                // Date and time formats are shown by their enum names.
                envelopeSettingsInfo.GS4 = x12EnvelopeOverrides.DateFormat.ToString();
                envelopeSettingsInfo.GS5 = x12EnvelopeOverrides.TimeFormat.ToString();
                // GS7 shows the description of the agency parsed from the stored code above.
                envelopeSettingsInfo.GS7 = GetEnumDescription(eDIX12EnvelopeAgency);
                // A null or empty GS8 version becomes an empty string.
                envelopeSettingsInfo.GS8 = (string.IsNullOrEmpty(x12EnvelopeOverrides.HeaderVersion)) ? "" : x12EnvelopeOverrides.HeaderVersion;
                envelopeSettingsInfoList.Add(envelopeSettingsInfo);
            }
            return envelopeSettingsInfoList;
        }

        /// <summary>
        /// The separators are stored as integer code points. For example, 42 becomes "*".
        /// ConvertFromUtf32 throws for surrogate values or values above 0x10FFFF.
        /// </summary>
        internal CharacterSetSeparatorsInfo GetX12CharacterSetSeparatorsInfo(X12ProtocolSettings protocolSettings)
        {
            // Returned with the fixed labels and converted separators below.
            CharacterSetSeparatorsInfo characterSetSeparatorsInfo = new CharacterSetSeparatorsInfo();
            // Fixed labels: separators are always reported under "Default" and as characters.
            characterSetSeparatorsInfo.schema = "Default";
            characterSetSeparatorsInfo.inputType = "Char";
            characterSetSeparatorsInfo.componentElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ComponentSeparator);
            characterSetSeparatorsInfo.dataElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.DataElementSeparator);
            characterSetSeparatorsInfo.replacementChar = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ReplaceChar);
            characterSetSeparatorsInfo.segmentTerminator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.SegmentTerminator);
            // The suffix is an enum, shown by name rather than converted like the separators.
            characterSetSeparatorsInfo.segmentTerminatorSuffix = protocolSettings.FramingSettings.SegmentTerminatorSuffix.ToString();
            // Copied as the stored flag.
            characterSetSeparatorsInfo.replaceSeparatorsInPayload = protocolSettings.FramingSettings.ReplaceSeparatorsInPayload;
            return characterSetSeparatorsInfo;
        }

        /// <summary>
        /// Lists X12 validation overrides. None is flagged as default, and the trim option is read
        /// only when the library exposes it.
        /// </summary>
        internal ValidationSettingsInfoList GetX12ValidationSettingsInfo(X12ProtocolSettings protocolSettings)
        {
            // One entry per validation override, in library order.
            ValidationSettingsInfoList validationSettingInfoList = new ValidationSettingsInfoList();
            foreach (X12ValidationOverrides x12ValidationOverrides in protocolSettings.ValidationSettings.GetOverrides())
            {
                ValidationSettingsInfo validationSettingInfo = new ValidationSettingsInfo();
                int messageId = 0;
                validationSettingInfo.isDefault = false;
                // EDI and XSD validation flags are copied as stored.
                validationSettingInfo.ediValidation = x12ValidationOverrides.ValidateEDITypes;
                validationSettingInfo.extendedValidation = x12ValidationOverrides.ValidateXSDTypes;
                // For example, MessageId "856" parses to 856 and is cast.
                if (int.TryParse(x12ValidationOverrides.MessageId, out messageId))
                {
                    var eDIX12TransactionType = (EDIX12TransactionType)messageId;
                    validationSettingInfo.messageType = GetEnumDescription(eDIX12TransactionType);
                }
                else
                {
                    EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                    // An exact, case-sensitive key lookup. Its value is cast to the transaction
                    // enum.
                    var eDIX12TransactionType = (EDIX12TransactionType)dictionaries.transactionType.FirstOrDefault(objDictionary => objDictionary.Key == x12ValidationOverrides.MessageId).Value;
                    validationSettingInfo.messageType = GetEnumDescription(eDIX12TransactionType);
                }
                // Same reflection probe as for acknowledgements. The trim property is touched only
                // inside AssignValidationTrimLeadingAndTrailingSpacesAndZeroes, so this method
                // still binds when the property is missing.
                bool IsAllowLeadingAndTrailingSpacesAndZeroes = false;
                try
                {
                    Type x12ValidationOverridesType = typeof(X12ValidationOverrides);
                    PropertyInfo greetingMessage = x12ValidationOverridesType.GetProperty("TrimLeadingAndTrailingSpacesAndZeroes", typeof(bool));
                    if (greetingMessage != null)
                    {
                        IsAllowLeadingAndTrailingSpacesAndZeroes = true;
                    }
                }
                catch (Exception)
                {
                }
                // The probe result decides whether the helper that reads the trim property is
                // called at all.
                if (IsAllowLeadingAndTrailingSpacesAndZeroes)
                {
                    this.AssignValidationTrimLeadingAndTrailingSpacesAndZeroes(validationSettingInfo, x12ValidationOverrides);
                }
                else
                {
                    // Fallback when the trim property is missing. Allowed shows the enum name, and
                    // otherwise the NotAllowed description is shown.
                    EDILeadingSpacesZerosPolicy eDILeadingSpacesZerosPolicys = EDILeadingSpacesZerosPolicy.NotAllowed;
                    validationSettingInfo.allowLeadingTrailingZeros = x12ValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(eDILeadingSpacesZerosPolicys);
                }
                // The trailing separator policy is shown by its enum name.
                validationSettingInfo.trailingSeparator = x12ValidationOverrides.TrailingSeparatorPolicy.ToString();
                validationSettingInfoList.Add(validationSettingInfo);
            }
            return validationSettingInfoList;
        }

        /// <summary>
        /// Trim takes precedence over Allowed. With neither set, the NotAllowed description is
        /// used. The Allowed and Trim values are enum names, not descriptions.
        /// </summary>
        internal void AssignValidationTrimLeadingAndTrailingSpacesAndZeroes(ValidationSettingsInfo validationSettingsInfo, X12ValidationOverrides x12ValidationOverrides)
        {
            // Checked first, so an override with both trim and allow set shows Trim.
            if (x12ValidationOverrides.TrimLeadingAndTrailingSpacesAndZeroes)
            {
                validationSettingsInfo.allowLeadingTrailingZeros = EDILeadingSpacesZerosPolicy.Trim.ToString();
            }
            else
            {
                // Reached when trim is off. The allow flag then chooses between the Allowed name
                // and the NotAllowed description.
                EDILeadingSpacesZerosPolicy eDILeadingSpacesZerosPolicys = EDILeadingSpacesZerosPolicy.NotAllowed;
                validationSettingsInfo.allowLeadingTrailingZeros = x12ValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(eDILeadingSpacesZerosPolicys);
            }
        }

        /// <summary>
        /// Lists X12 schema overrides. An override whose namespace equals the settings' default
        /// namespace is marked as the default. The version comes from the envelope's control
        /// version, not from the override.
        /// </summary>
        internal SchemaSettingsInfoList GetX12SchemaSettingsInfo(X12ProtocolSettings protocolSettings)
        {
            // One entry per schema override, in library order.
            SchemaSettingsInfoList schemaSettingsInfoList = new SchemaSettingsInfoList();
            foreach (X12SchemaOverrides x12SchemaOverrides in protocolSettings.SchemaSettings.GetOverrides())
            {
                SchemaSettingsInfo schemaSettingsInfo = new SchemaSettingsInfo();
                // The default namespace is on the left of Equals, so a null default throws, while
                // a null override namespace only gives false.
                if (protocolSettings.SchemaSettings.TargetNamespace.Equals(x12SchemaOverrides.TargetNamespace))
                {
                    schemaSettingsInfo.isDefaultSchema = true;
                }
                else
                {
                    schemaSettingsInfo.isDefaultSchema = false;
                }
                schemaSettingsInfo.schema = x12SchemaOverrides.TargetNamespace;
                // Copied as stored and may be null.
                schemaSettingsInfo.senderApplication = x12SchemaOverrides.SenderApplicationId;
                // Both start empty and are filled only when the related source values exist.
                schemaSettingsInfo.version = string.Empty;
                schemaSettingsInfo.transactionType = string.Empty;
                // An empty message id leaves transactionType empty rather than looking anything
                // up.
                if (!string.IsNullOrEmpty(x12SchemaOverrides.MessageId))
                {
                    int messageId = 0;
                    // For example, "850" parses to 850 and is cast to the transaction enum.
                    if (int.TryParse(x12SchemaOverrides.MessageId, out messageId))
                    {
                        var eDIX12TransactionType = (EDIX12TransactionType)messageId;
                        schemaSettingsInfo.transactionType = GetEnumDescription(eDIX12TransactionType);
                    }
                    else
                    {
                        EDIEnumDictionaries dictionaries = new EDIEnumDictionaries();
                        var eDIX12TransactionType = (EDIX12TransactionType)dictionaries.transactionType.FirstOrDefault(objDictionary => objDictionary.Key == x12SchemaOverrides.MessageId).Value;
                        schemaSettingsInfo.transactionType = GetEnumDescription(eDIX12TransactionType);
                    }
                }
                // The envelope version must be numeric when present, or int.Parse throws.
                if (!string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ControlVersionNumber))
                {
                    // Evaluated for each override, so every entry gets the same version text. For
                    // example, "00401" parses to 401.
                    var eDIX12SchemaVersion = (EDIX12SchemaVersion)int.Parse(protocolSettings.EnvelopeSettings.ControlVersionNumber);
                    schemaSettingsInfo.version = GetEnumDescription(eDIX12SchemaVersion);
                }
                schemaSettingsInfoList.Add(schemaSettingsInfo);
            }
            return schemaSettingsInfoList;
        }

        /// <summary>
        /// Builds the local-host section. Control numbers are shown as a range: lower bound 1 and
        /// upper bound 999999999 give "1 to 999999999".
        /// </summary>
        internal InterchangeLocalHostSettings GetX12InterchangeLocalHostSettings(X12ProtocolSettings protocolSettings)
        {
            // Returned with the acknowledgement range, the inbound batch description and three
            // flags.
            InterchangeLocalHostSettings interchangeLocalHostSettings = new InterchangeLocalHostSettings();
            // Both text fields start empty. Each is overwritten below.
            interchangeLocalHostSettings.ackControlNumber = string.Empty;
            interchangeLocalHostSettings.internalInboundBatch = string.Empty;
            interchangeLocalHostSettings.ackControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound + " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound;
            // The four combinations of PreserveInterchange and SuspendInterchangeOnError map
            // one-to-one to the four enum members. Exactly one branch always applies.
            if (protocolSettings.ProcessingSettings.PreserveInterchange && protocolSettings.ProcessingSettings.SuspendInterchangeOnError)
            {
                // For example, with both flags true the description of the
                // preserve-and-suspend-interchange member is shown.
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError);
            }
            else if (protocolSettings.ProcessingSettings.PreserveInterchange && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError);
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError);
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError);
            }
            // Masking, rollover and synchronous acknowledgement flags are copied as stored.
            interchangeLocalHostSettings.isMaskSecurityAuthorization = protocolSettings.ProcessingSettings.MaskSecurityInfo;
            interchangeLocalHostSettings.isResetLowerLimit = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberRollover;
            interchangeLocalHostSettings.isRouteAcktoSendPipeline = protocolSettings.AcknowledgementSettings.SendSynchronousAcknowledgement;
            return interchangeLocalHostSettings;
        }

        /// <summary>
        /// Fills X12 control-number ranges, prefixes, suffixes, rollover flags, processing options
        /// and duplicate checks. The duplicate checks are filled only when validation settings
        /// exist.
        /// </summary>
        internal void AssignControlNumbers(AdvancedSettingsInfo advancedSettingsInfo, X12ProtocolSettings protocolSettings)
        {
            // For example, bounds 1 and 99999 give "1 to 99999". Group and transaction-set ranges
            // below use the same text form.
            advancedSettingsInfo.interchangeControlNumber = protocolSettings.EnvelopeSettings.InterchangeControlNumberLowerBound + " to " + protocolSettings.EnvelopeSettings.InterchangeControlNumberUpperBound;
            advancedSettingsInfo.transactionSetControlNumber = protocolSettings.EnvelopeSettings.TransactionSetControlNumberLowerBound + " to " + protocolSettings.EnvelopeSettings.TransactionSetControlNumberUpperBound;
            advancedSettingsInfo.groupControlNumber = protocolSettings.EnvelopeSettings.GroupControlNumberLowerBound + " to " + protocolSettings.EnvelopeSettings.GroupControlNumberUpperBound;
            // ToString on a string returns the same text, so the prefix and suffix are copied
            // unchanged when present.
            advancedSettingsInfo.transactionSetPrefix = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.TransactionSetControlNumberPrefix)) ? "" : protocolSettings.EnvelopeSettings.TransactionSetControlNumberPrefix.ToString();
            advancedSettingsInfo.transactionSetSuffix = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.TransactionSetControlNumberSuffix)) ? "" : protocolSettings.EnvelopeSettings.TransactionSetControlNumberSuffix.ToString();
            // ControlStandardsId is a code point, converted with the same limits as the
            // separators.
            advancedSettingsInfo.reptitionCharacter = Char.ConvertFromUtf32(protocolSettings.EnvelopeSettings.ControlStandardsId);
            // The rollover flags and applyNewId are copied as stored.
            advancedSettingsInfo.interchangeResetLimit = protocolSettings.EnvelopeSettings.InterchangeControlNumberRollover;
            advancedSettingsInfo.groupControlResetLimit = protocolSettings.EnvelopeSettings.GroupControlNumberRollover;
            advancedSettingsInfo.transactionsetResetLimit = protocolSettings.EnvelopeSettings.TransactionSetControlNumberRollover;
            advancedSettingsInfo.applyNewId = protocolSettings.EnvelopeSettings.OverwriteExistingTransactionSetControlNumber;
            // The X12 implied-decimal conversion flag feeds the decimal format field.
            advancedSettingsInfo.internalSettingsDecimalFormat = protocolSettings.ProcessingSettings.ConvertImpliedDecimal;
            advancedSettingsInfo.internalSettingsXMLTrailingSeparators = protocolSettings.ProcessingSettings.CreateEmptyXmlTagsForTrailingSeparators;
            // Exactly one branch runs for any pair of flags, so internalInboundBatch is always
            // assigned here.
            if (protocolSettings.ProcessingSettings.PreserveInterchange && protocolSettings.ProcessingSettings.SuspendInterchangeOnError)
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError.ToString();
            }
            else if (protocolSettings.ProcessingSettings.PreserveInterchange && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError.ToString();
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError.ToString();
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError.ToString();
            }
            X12ValidationSettings x12ValidationSettings = protocolSettings.ValidationSettings;
            // When validation settings are null, the four duplicate-check fields keep their
            // defaults.
            if (x12ValidationSettings != null)
            {
                // The validity period is shown as text. For example, 30 becomes "30".
                advancedSettingsInfo.controlCheckDuplicateDays = x12ValidationSettings.InterchangeControlNumberValidityPeriod.ToString();
                advancedSettingsInfo.controlNoInterchangeDuplicates = x12ValidationSettings.CheckDuplicateInterchangeControlNumber;
                advancedSettingsInfo.disallowGroupControlNumberDuplicates = x12ValidationSettings.CheckDuplicateGroupControlNumber;
                advancedSettingsInfo.disallowTransactionsetNumberDuplicates = x12ValidationSettings.CheckDuplicateTransactionSetControlNumber;
            }
        }

        /// <summary>
        /// Lists reporting options for every agreement. A sender found in this environment's
        /// host-partner list is shown as host. Otherwise the receiver is shown as host.
        /// </summary>
        public EDIReportingConfigurationList GetEDIReportingConfiguration()
        {
            // Supplies the host partners recorded for this environment's id.
            EdiDB _EdiDbObject = new EdiDB();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // One entry per agreement, in the order the context returns them.
            EDIReportingConfigurationList EDIReportingConfigurationListObject = new EDIReportingConfigurationList();
            List<string> hostpartnerNames = new List<string>();
            HostPartnersList hostPartners = _EdiDbObject.GetHostParntersLists(environmentSetting.id);
            // Only names are kept. Contains below compares them case-sensitively with each
            // agreement's sender.
            hostpartnerNames.AddRange(hostPartners.Select(Query => Query.partnerName));
            // Every agreement is loaded, whatever its protocol.
            List<Agreement> agreements = context.Agreements.ToList();
            foreach (Agreement agreement in agreements)
            {
                string senderParty = agreement.SenderDetails.Partner;
                string errorLog = string.Empty;
                // One host settings read supplies all four flags of this entry.
                BizTalkHostSettings settings = agreement.GetHostSettings();
                // For example, with host list {A}, an agreement from B to A reports host A and
                // guest B, and one from A to B also reports host A and guest B.
                EDIReportingConfigurationListObject.Add(new EDIReportingConfiguration()
                {
                    agreementName = agreement.Name,
                    protocolType = agreement.Protocol.ToUpper(),
                    hostParty = hostpartnerNames.Contains(senderParty) ? agreement.SenderDetails.Partner : agreement.ReceiverDetails.Partner,
                    guestParty = hostpartnerNames.Contains(senderParty) ? agreement.ReceiverDetails.Partner : agreement.SenderDetails.Partner,
                    enableEDIReporting = settings.EnableStatusReporting,
                    storeMessagePayload = settings.StoreMessagePayload,
                    logErrorsToEventLog = settings.LogErrorsToEventLog,
                    logWarningsToEventLog = settings.LogWarningsToEventLog
                });
            }
            // The context is not disposed in this method.
            return EDIReportingConfigurationListObject;
        }

        /// <summary>
        /// Applies reporting options by agreement name and party pair, with either orientation.
        /// Only the first matching agreement per entry is changed. All changes are saved in one
        /// SaveChanges call after the loop, so a failure part-way leaves nothing written.
        /// </summary>
        public void SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request)
        {
            // One context holds every change until the single save below.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Entries are applied in request order. A null list throws before anything is saved.
            foreach (EDIReportingConfiguration ediReportingConfiguration in request.ediReportingConfigurationList)
            {
                // Agreements with this exact name are loaded for each entry.
                var agreementList = context.Agreements.Where(e => e.Name == ediReportingConfiguration.agreementName).ToList();
                foreach (Agreement agreement in agreementList)
                {
                    // Party names compare case-sensitively here, unlike the case-insensitive
                    // lookups in the readers.
                    if ((agreement.ReceiverDetails.Partner == ediReportingConfiguration.guestParty && agreement.SenderDetails.Partner == ediReportingConfiguration.hostParty) ||
                        (agreement.SenderDetails.Partner == ediReportingConfiguration.guestParty && agreement.ReceiverDetails.Partner == ediReportingConfiguration.hostParty))
                    {
                        // A new host settings object replaces all four flags together. Any flag
                        // the request leaves unset becomes false.
                        agreement.SetHostSettings(new BizTalkHostSettings
                        {
                            EnableStatusReporting = ediReportingConfiguration.enableEDIReporting,
                            StoreMessagePayload = ediReportingConfiguration.storeMessagePayload,
                            LogErrorsToEventLog = ediReportingConfiguration.logErrorsToEventLog,
                            LogWarningsToEventLog = ediReportingConfiguration.logWarningsToEventLog
                        });
                        break;
                    }
                }
            }
            // Called even when no entry matched, in which case there is nothing to write.
            context.SaveChanges();
        }

        /// <summary>
        /// Lists NRR options for AS2 agreements. Outbound and inbound-MDN flags come from the
        /// host-to-guest direction. Inbound message flags and the outbound MDN flag come from the
        /// guest-to-host direction.
        /// </summary>
        public NRRConfigurationList GetNRRConfiguration()
        {
            // Supplies the host partners recorded for this environment's id.
            EdiDB _EdiDbObject = new EdiDB();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            NRRConfigurationList NRRConfigurationListObjec = new NRRConfigurationList();
            List<string> hostpartnerNames = new List<string>();
            HostPartnersList hostPartners = _EdiDbObject.GetHostParntersLists(environmentSetting.id);
            // Builds the same name list as the reporting reader, with a loop instead of Select.
            foreach (HostPartner hostpartner in hostPartners)
            {
                hostpartnerNames.Add(hostpartner.partnerName);
            }
            // The literal "as2" is matched by the database query, so case handling depends on the
            // database collation.
            List<Agreement> agreements = context.Agreements.Where(Query => Query.Protocol == "as2").ToList();
            // With no AS2 agreements, the list comes back empty, not null.
            if (agreements.Any())
            {
                foreach (Agreement agreement in agreements)
                {
                    string ReceiverParty = agreement.ReceiverDetails.Partner;
                    string SenderParty = agreement.SenderDetails.Partner;
                    string hostPartnerName = string.Empty;
                    string guestPartnerName = string.Empty;
                    // The receiver is tested first. When both parties are hosts, the receiver is
                    // taken as host. When neither is a host, the sender is taken as host.
                    if (hostpartnerNames.Contains(ReceiverParty))
                    {
                        hostPartnerName = ReceiverParty;
                        guestPartnerName = SenderParty;
                    }
                    else
                    {
                        hostPartnerName = SenderParty;
                        guestPartnerName = ReceiverParty;
                    }
                    // The host-to-guest one-way agreement. For receiver H in the host list and
                    // sender G, this is H to G.
                    OnewayAgreement onewayAgreement = agreement.GetOnewayAgreement(hostPartnerName, guestPartnerName);
                    // The three host-to-guest flags below come from this settings object.
                    AS2ProtocolSettings as2ProtocolSettings = onewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                    var NRRConfigurationsObject = new NRRConfigurationDetails();
                    NRRConfigurationsObject.agreementName = agreement.Name;
                    NRRConfigurationsObject.guestPartner = guestPartnerName;
                    NRRConfigurationsObject.hostPartner = hostPartnerName;
                    // isAllowedHostSettings is true only when the chosen host really is in the
                    // host-partner list. It stays false when the sender was picked only as the
                    // fallback.
                    if(hostpartnerNames.Contains(hostPartnerName))
                    {
                        // Otherwise the field keeps its default value.
                        NRRConfigurationsObject.isAllowedHostSettings = true;
                    }
                    NRRConfigurationsObject.NRRForOutboundDecodedMessage = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundDecodedMessages;
                    NRRConfigurationsObject.NRRForOutboundEncodedMessage = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundEncodedMessages;
                    NRRConfigurationsObject.NRRForInboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundMDN;
                    // Switches to the guest-to-host direction for the remaining three flags.
                    onewayAgreement = agreement.GetOnewayAgreement(guestPartnerName, hostPartnerName);
                    as2ProtocolSettings = onewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                    NRRConfigurationsObject.NRRForInboundEncodedMessage = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundEncodedMessages;
                    NRRConfigurationsObject.NRRForInboundDecodedMessage = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundDecodedMessages;
                    NRRConfigurationsObject.NRRForOutboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundMDN;
                    // Added per AS2 agreement, in the order the query returned them.
                    NRRConfigurationListObjec.Add(NRRConfigurationsObject);
                }
            }
            return NRRConfigurationListObjec;
        }

        /// <summary>
        /// Writes NRR flags back, splitting them between the two directions in the same way
        /// GetNRRConfiguration reads them. Nothing is written until the single SaveChanges at the
        /// end.
        /// </summary>
        public void SetNRRConfiguration(NRRConfigurationList configurationList)
        {
            // One context holds every change until the single save at the end.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Entries are applied in list order. A later entry for the same agreement overwrites
            // the flags an earlier one set.
            foreach (NRRConfigurationDetails nRRConfigurationDetails in configurationList)
            {
                // All agreements are reloaded for every entry. SingleOrDefault throws if more than
                // one agreement matches the name and party pair.
                Agreement agreement = context.Agreements.ToList()
                                    .Where(e => e.Name == nRRConfigurationDetails.agreementName &&
                                            ((e.ReceiverDetails.Partner.Equals(nRRConfigurationDetails.guestPartner) || e.ReceiverDetails.Partner.Equals(nRRConfigurationDetails.hostPartner)) &&
                                                (e.SenderDetails.Partner.Equals(nRRConfigurationDetails.guestPartner) || e.SenderDetails.Partner.Equals(nRRConfigurationDetails.hostPartner)))).SingleOrDefault();
                // The filter above accepts any agreement whose two parties are each one of the two
                // names. Host A and guest B therefore match both A-B and B-A, and also A-A. An
                // entry with no match is skipped without error.
                if (agreement != null)
                {
                    // hostPartner and guestPartner set the direction. Swapping them in the request
                    // moves the flags to the other one-way agreement.
                    OnewayAgreement onewayAgreement = agreement.GetOnewayAgreement(nRRConfigurationDetails.hostPartner, nRRConfigurationDetails.guestPartner);
                    // Takes the three flags that GetNRRConfiguration reads from the host-to-guest
                    // direction.
                    AS2ProtocolSettings as2ProtocolSettings = onewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                    as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundDecodedMessages = nRRConfigurationDetails.NRRForOutboundDecodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundEncodedMessages = nRRConfigurationDetails.NRRForOutboundEncodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForInboundMDN = nRRConfigurationDetails.NRRForInboundMDN;
                    // Guest-to-host direction for the other three flags.
                    onewayAgreement = agreement.GetOnewayAgreement(nRRConfigurationDetails.guestPartner, nRRConfigurationDetails.hostPartner);
                    as2ProtocolSettings = onewayAgreement.GetProtocolSettings<AS2ProtocolSettings>();
                    as2ProtocolSettings.SecuritySettings.EnableNRRForInboundEncodedMessages = nRRConfigurationDetails.NRRForInboundEncodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForInboundDecodedMessages = nRRConfigurationDetails.NRRForInboundDecodedMessage;
                    as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundMDN = nRRConfigurationDetails.NRRForOutboundMDN;
                }
            }
            // Saves every entry's changes together, after the loop has finished.
            context.SaveChanges();
        }

        /// <summary>
        /// Maps an EDIFACT settings set into the display model. Sections created empty here are
        /// then replaced by the mapped ones below.
        /// </summary>
        internal EDIFACTEDIProtocolSettings GetEDIFACTProtocolSettings(EDIFACTProtocolSettings protocolSettings)
        {
            // Each call builds an independent object.
            EDIFACTEDIProtocolSettings ediFACTEDIProtocolSettings = new EDIFACTEDIProtocolSettings();
            ediFACTEDIProtocolSettings.acknowledgeSettingsData = new EDIFACTAcknowledgeSettingsInfo();
            ediFACTEDIProtocolSettings.basicSettingsData = new EDIFACTBasicSettingsInfo();
            ediFACTEDIProtocolSettings.schemaSettingsData = new EDIFACTSchemaSettingsInfoList();
            ediFACTEDIProtocolSettings.advancedSettingsData = new AdvancedSettingsInfo();
            ediFACTEDIProtocolSettings.interchangeLocalHostSettingData = new InterchangeLocalHostSettings();
            ediFACTEDIProtocolSettings.advancedSettingsData.validationSettingsData = new ValidationSettingsInfoList();
            ediFACTEDIProtocolSettings.transactionSetListSettingData = new TransactionSetListSettings();
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData = new EDIFACTEnvelopeSettingsInfo();
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData.ediFACTEnvelopeListData = new EDIFACTEnvelopeInfoList();
            // Basic settings include the internal identification fields only when the library
            // exposes them.
            ediFACTEDIProtocolSettings.basicSettingsData = GetEDIFACTBasicSettingsInfo(protocolSettings);
            ediFACTEDIProtocolSettings.acknowledgeSettingsData = GetEDIFACTAcknowledgementSettings(protocolSettings);
            ediFACTEDIProtocolSettings.interchangeLocalHostSettingData = GetEDIFACTInterchangeLocalHostSettings(protocolSettings);
            // Schema overrides are mapped with their own default flag.
            ediFACTEDIProtocolSettings.schemaSettingsData = GetEDIFACTSchemaSettingsInfo(protocolSettings);
            // Must run before anything else reads transactionSetControlNumber, prefix or suffix.
            // Inside that method the acknowledgement range is written first and then overwritten
            // by the envelope range whenever envelope settings exist.
            this.AssignEDIFACTControlNumbers(ediFACTEDIProtocolSettings.advancedSettingsData, protocolSettings);
            ediFACTEDIProtocolSettings.advancedSettingsData.validationSettingsData = GetEDIFACTValidationSettings(protocolSettings);
            // Processing settings touch other fields than the control-number step, so these two
            // may run in either order.
            this.AssignEDIFACTProcessingSettings(ediFACTEDIProtocolSettings.advancedSettingsData, protocolSettings);
            // The returned envelope info has no list set, so the list assignment on the next line
            // must come after this one.
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData = GetEDIFACTEnvelopeSettings(protocolSettings);
            ediFACTEDIProtocolSettings.advancedSettingsData.ediFACTEnvelopeSettingsData.ediFACTEnvelopeListData = GetEDITFACTEnvelopeListInfo(protocolSettings);
            // The character set is shown by enum name, with no description lookup.
            ediFACTEDIProtocolSettings.advancedSettingsData.characterSetUsed = protocolSettings.FramingSettings.CharacterSet.ToString();
            ediFACTEDIProtocolSettings.advancedSettingsData.characterSetSeparatorsData = GetEDIFACTCharacterSetSeparators(protocolSettings);
            // EDIFACT message ids are listed as stored.
            ediFACTEDIProtocolSettings.transactionSetListSettingData = GetEDIFACTTransactionSet(protocolSettings);
            return ediFACTEDIProtocolSettings;
        }

        /// <summary>
        /// EDIFACT counterpart of GetX12InterchangeLocalHostSettings, with the same four-way
        /// mapping of preserve and suspend flags.
        /// </summary>
        internal InterchangeLocalHostSettings GetEDIFACTInterchangeLocalHostSettings(EDIFACTProtocolSettings protocolSettings)
        {
            // Returned with the acknowledgement range, the inbound batch description and three
            // flags.
            InterchangeLocalHostSettings interchangeLocalHostSettings = new InterchangeLocalHostSettings();
            interchangeLocalHostSettings.ackControlNumber = string.Empty;
            interchangeLocalHostSettings.internalInboundBatch = string.Empty;
            // For example, bounds 1 and 999 give "1 to 999".
            interchangeLocalHostSettings.ackControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound + " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound;
            if (protocolSettings.ProcessingSettings.PreserveInterchange && protocolSettings.ProcessingSettings.SuspendInterchangeOnError)
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError);
            }
            else if (protocolSettings.ProcessingSettings.PreserveInterchange && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError);
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError);
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                interchangeLocalHostSettings.internalInboundBatch = GetEnumDescription(EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError);
            }
            // Masking, rollover and synchronous acknowledgement flags are copied as stored.
            interchangeLocalHostSettings.isMaskSecurityAuthorization = protocolSettings.ProcessingSettings.MaskSecurityInfo;
            interchangeLocalHostSettings.isResetLowerLimit = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberRollover;
            interchangeLocalHostSettings.isRouteAcktoSendPipeline = protocolSettings.AcknowledgementSettings.SendSynchronousAcknowledgement;
            return interchangeLocalHostSettings;
        }

        /// <summary>
        /// EDIFACT message ids are shown as stored, with no enum lookup.
        /// </summary>
        internal TransactionSetListSettings GetEDIFACTTransactionSet(EDIFACTProtocolSettings protocolSettings)
        {
            // One entry per filtered message. The list is empty when the filter names none.
            TransactionSetListSettings transactionSetListObject = new TransactionSetListSettings();
            // The filter type is shown by its enum name.
            transactionSetListObject.supportExcludeTransactionSets = protocolSettings.MessageFilter.MessageFilterType.ToString();
            transactionSetListObject.TransactionSetList = new TransactionSetList();
            foreach (EDIFACTMessageIdentifier item in protocolSettings.MessageFilter.GetFilterMessages())
            {
                TransactionSet transactionSet = new TransactionSet();
                transactionSet.name = item.MessageId;
                transactionSetListObject.TransactionSetList.Add(transactionSet);
            }
            return transactionSetListObject;
        }

        /// <summary>
        /// Same precedence as the X12 version: Trim, then Allowed, then the NotAllowed description.
        /// </summary>
        internal void AssignEDIFACTTrimLeadingAndTrailingSpacesAndZeroes(ValidationSettingsInfo validationSettingsInfo, EDIFACTValidationOverrides ediFACTValidationOverrides)
        {
            // Checked first, so an override with both trim and allow set shows Trim.
            if (ediFACTValidationOverrides.TrimLeadingAndTrailingSpacesAndZeroes)
            {
                validationSettingsInfo.allowLeadingTrailingZeros = EDILeadingSpacesZerosPolicy.Trim.ToString();
            }
            else
            {
                // Reached when trim is off. The allow flag then chooses between the Allowed name
                // and the NotAllowed description.
                EDILeadingSpacesZerosPolicy eDILeadingSpacesZerosPolicys = EDILeadingSpacesZerosPolicy.NotAllowed;
                validationSettingsInfo.allowLeadingTrailingZeros = ediFACTValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(eDILeadingSpacesZerosPolicys);
            }
        }

        /// <summary>
        /// Lists EDIFACT validation overrides. The trim option is read only when the reflection
        /// probe finds the property.
        /// </summary>
        internal ValidationSettingsInfoList GetEDIFACTValidationSettings(EDIFACTProtocolSettings protocolSettings)
        {
            // One entry per validation override, in library order.
            ValidationSettingsInfoList validationSettingInfoList = new ValidationSettingsInfoList();
            foreach (EDIFACTValidationOverrides ediFACTValidationOverrides in protocolSettings.ValidationSettings.GetOverrides())
            {
                ValidationSettingsInfo validationSettingInfo = new ValidationSettingsInfo();
                validationSettingInfo.isDefault = false;
                validationSettingInfo.ediValidation = ediFACTValidationOverrides.ValidateEDITypes;
                validationSettingInfo.extendedValidation = ediFACTValidationOverrides.ValidateXSDTypes;
                // The message id is copied as stored, with no enum lookup as on the X12 side.
                validationSettingInfo.messageType = ediFACTValidationOverrides.MessageId;
                bool IsAllowLeadingAndTrailingSpacesAndZeroes = false;
                try
                {
                    Type edifactValidationOverridesType = typeof(EDIFACTValidationOverrides);
                    // Only a bool property with this exact name counts as present.
                    PropertyInfo greetingMessage = edifactValidationOverridesType.GetProperty("TrimLeadingAndTrailingSpacesAndZeroes", typeof(bool));
                    if (greetingMessage != null)
                    {
                        IsAllowLeadingAndTrailingSpacesAndZeroes = true;
                    }
                }
                catch (Exception)
                {
                    IsAllowLeadingAndTrailingSpacesAndZeroes = false;
                }
                // The probe result decides whether the helper that reads the trim property is
                // called.
                if (IsAllowLeadingAndTrailingSpacesAndZeroes)
                {
                    this.AssignEDIFACTTrimLeadingAndTrailingSpacesAndZeroes(validationSettingInfo, ediFACTValidationOverrides);
                }
                else
                {
                    EDILeadingSpacesZerosPolicy eDILeadingSpacesZerosPolicys = EDILeadingSpacesZerosPolicy.NotAllowed;
                    validationSettingInfo.allowLeadingTrailingZeros = ediFACTValidationOverrides.AllowLeadingAndTrailingSpacesAndZeroes ? EDILeadingSpacesZerosPolicy.Allowed.ToString() : GetEnumDescription(eDILeadingSpacesZerosPolicys);
                }
                // The trailing separator policy is shown by its enum name.
                validationSettingInfo.trailingSeparator = ediFACTValidationOverrides.TrailingSeparatorPolicy.ToString();
                validationSettingInfoList.Add(validationSettingInfo);
            }
            return validationSettingInfoList;
        }

        /// <summary>
        /// EDIFACT separators use the same code-point conversion as X12. The replacement-character
        /// field here shows the repetition separator.
        /// </summary>
        internal CharacterSetSeparatorsInfo GetEDIFACTCharacterSetSeparators(EDIFACTProtocolSettings protocolSettings)
        {
            // Unlike the X12 version, no replace-in-payload flag is set here.
            CharacterSetSeparatorsInfo characterSetSeparatorsInfo = new CharacterSetSeparatorsInfo();
            characterSetSeparatorsInfo.schema = "Default";
            characterSetSeparatorsInfo.inputType = "Char";
            characterSetSeparatorsInfo.componentElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ComponentSeparator);
            characterSetSeparatorsInfo.dataElementSeparator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.DataElementSeparator);
            // Decimal notation is shown by its enum name.
            characterSetSeparatorsInfo.decimalNotation = protocolSettings.FramingSettings.DecimalPointIndicator.ToString();
            // The release indicator uses the same code-point conversion as the separators.
            characterSetSeparatorsInfo.releaseIndicator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.ReleaseIndicator);
            characterSetSeparatorsInfo.replacementChar = Char.ConvertFromUtf32(protocolSettings.FramingSettings.RepetitionSeparator);
            characterSetSeparatorsInfo.segmentTerminator = Char.ConvertFromUtf32(protocolSettings.FramingSettings.SegmentTerminator);
            // The suffix is an enum, shown by name.
            characterSetSeparatorsInfo.segmentTerminatorSuffix = protocolSettings.FramingSettings.SegmentTerminatorSuffix.ToString();
            return characterSetSeparatorsInfo;
        }

        /// <summary>
        /// Lists EDIFACT envelope overrides. An override is flagged as default only when its group
        /// version, release, sender application id and association code all equal the envelope
        /// defaults.
        /// </summary>
        internal EDIFACTEnvelopeInfoList GetEDITFACTEnvelopeListInfo(EDIFACTProtocolSettings protocolSettings)
        {
            // One entry per envelope override, in library order.
            EDIFACTEnvelopeInfoList ediFACTEnvelopeInfoList = new EDIFACTEnvelopeInfoList();
            foreach (EDIFACTEnvelopeOverrides ediFACTEnvelopeOverrides in protocolSettings.EnvelopeSettings.GetOverrides())
            {
                EDIFACTEnvelopeInfo ediFACTEnvelopeInfo = new EDIFACTEnvelopeInfo();
                // All four Equals calls are made on the default values, so a null default throws
                // while a null override value only fails the match.
                if (protocolSettings.EnvelopeSettings.GroupMessageVersion.Equals(ediFACTEnvelopeOverrides.GroupHeaderMessageVersion)
                    && protocolSettings.EnvelopeSettings.GroupMessageRelease.Equals(ediFACTEnvelopeOverrides.GroupHeaderMessageRelease)
                    && protocolSettings.EnvelopeSettings.GroupApplicationSenderId.Equals(ediFACTEnvelopeOverrides.SenderApplicationId)
                    && protocolSettings.EnvelopeSettings.GroupAssociationAssignedCode.Equals(ediFACTEnvelopeOverrides.AssociationAssignedCode)
                    )
                {
                    ediFACTEnvelopeInfo.isDefault = true;
                }
                // Null or empty override fields become empty strings throughout.
                ediFACTEnvelopeInfo.schema = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.TargetNamespace)) ? "" : ediFACTEnvelopeOverrides.TargetNamespace;
                ediFACTEnvelopeInfo.UNG1 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.FunctionalGroupId)) ? "" : ediFACTEnvelopeOverrides.FunctionalGroupId;
                ediFACTEnvelopeInfo.UNG21 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.SenderApplicationId)) ? "" : ediFACTEnvelopeOverrides.SenderApplicationId;
                ediFACTEnvelopeInfo.UNG22 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.SenderApplicationQualifier)) ? "" : ediFACTEnvelopeOverrides.SenderApplicationQualifier;
                ediFACTEnvelopeInfo.UNG31 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.ReceiverApplicationId)) ? "" : ediFACTEnvelopeOverrides.ReceiverApplicationId;
                ediFACTEnvelopeInfo.UNG32 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.ReceiverApplicationQualifier)) ? "" : ediFACTEnvelopeOverrides.ReceiverApplicationQualifier;
                ediFACTEnvelopeInfo.UNG6 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.ControllingAgencyCode)) ? "" : ediFACTEnvelopeOverrides.ControllingAgencyCode;
                ediFACTEnvelopeInfo.UNG71 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageVersion)) ? "" : ediFACTEnvelopeOverrides.GroupHeaderMessageVersion;
                ediFACTEnvelopeInfo.UNG72 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageRelease)) ? "" : ediFACTEnvelopeOverrides.GroupHeaderMessageRelease;
                ediFACTEnvelopeInfo.UNG73 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.AssociationAssignedCode)) ? "" : ediFACTEnvelopeOverrides.AssociationAssignedCode;
                ediFACTEnvelopeInfo.UNG8 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.ApplicationPassword)) ? "" : ediFACTEnvelopeOverrides.ApplicationPassword;
                // The UNH fields come from the override's message id, version, release and
                // association code.
                ediFACTEnvelopeInfo.UNH21 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageId)) ? "" : ediFACTEnvelopeOverrides.MessageId;
                ediFACTEnvelopeInfo.UNH22 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageVersion)) ? "" : ediFACTEnvelopeOverrides.MessageVersion;
                ediFACTEnvelopeInfo.UNH23 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageRelease)) ? "" : ediFACTEnvelopeOverrides.MessageRelease;
                ediFACTEnvelopeInfo.UNH24 = (string.IsNullOrEmpty(ediFACTEnvelopeOverrides.MessageAssociationAssignedCode)) ? "" : ediFACTEnvelopeOverrides.MessageAssociationAssignedCode;
                ediFACTEnvelopeInfoList.Add(ediFACTEnvelopeInfo);
            }
            return ediFACTEnvelopeInfoList;
        }

        /// <summary>
        /// Lists EDIFACT schema overrides and flags the one whose namespace equals the settings'
        /// default namespace. Null fields become empty strings.
        /// </summary>
        internal EDIFACTSchemaSettingsInfoList GetEDIFACTSchemaSettingsInfo(EDIFACTProtocolSettings protocolSettings)
        {
            // One entry per schema override, in library order.
            EDIFACTSchemaSettingsInfoList ediFACTSchemaSettingsInfoList = new EDIFACTSchemaSettingsInfoList();
            EDIFACTSchemaSettings eDIFACTSchemaSettings = protocolSettings.SchemaSettings;
            foreach (EDIFACTSchemaOverrides eDIFACTSchemaOverrides in protocolSettings.SchemaSettings.GetOverrides())
            {
                EDIFACTSchemaSettingsInfo ediFACTSchemaSettingsInfo = new EDIFACTSchemaSettingsInfo();
                // The default namespace is on the left of Equals. isDefault is set only on a match
                // and keeps its default otherwise.
                if (eDIFACTSchemaSettings.TargetNamespace.Equals(eDIFACTSchemaOverrides.TargetNamespace))
                {
                    ediFACTSchemaSettingsInfo.isDefault = true;
                }
                ediFACTSchemaSettingsInfo.schema = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.TargetNamespace)) ? "" : eDIFACTSchemaOverrides.TargetNamespace;
                ediFACTSchemaSettingsInfo.transactionType = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.MessageId)) ? "" : eDIFACTSchemaOverrides.MessageId;
                ediFACTSchemaSettingsInfo.release = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.MessageRelease)) ? "" : eDIFACTSchemaOverrides.MessageRelease;
                ediFACTSchemaSettingsInfo.version = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.MessageVersion)) ? "" : eDIFACTSchemaOverrides.MessageVersion;
                ediFACTSchemaSettingsInfo.appSenderID = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.ApplicationSenderID)) ? "" : eDIFACTSchemaOverrides.ApplicationSenderID;
                ediFACTSchemaSettingsInfo.appSenderCodeQualifier = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.ApplicationSenderQualifier)) ? "" : eDIFACTSchemaOverrides.ApplicationSenderQualifier;
                ediFACTSchemaSettingsInfo.associationAssignedCode = (string.IsNullOrEmpty(eDIFACTSchemaOverrides.AssociationAssignedCode)) ? "" : eDIFACTSchemaOverrides.AssociationAssignedCode;
                ediFACTSchemaSettingsInfoList.Add(ediFACTSchemaSettingsInfo);
            }
            return ediFACTSchemaSettingsInfoList;
        }

        /// <summary>
        /// Maps the UNB-level basic settings. The four internal-identification fields start empty
        /// and are filled only when the loaded library exposes them.
        /// </summary>
        internal EDIFACTBasicSettingsInfo GetEDIFACTBasicSettingsInfo(EDIFACTProtocolSettings protocolSettings)
        {
            // Returned with the envelope-level basic settings and, when available, the internal
            // identification fields.
            EDIFACTBasicSettingsInfo ediFACTBasicSettingsInfo = new EDIFACTBasicSettingsInfo();
            ediFACTBasicSettingsInfo.senderInternalIdentification = string.Empty;
            ediFACTBasicSettingsInfo.senderInternalSubIdentification = string.Empty;
            ediFACTBasicSettingsInfo.recipientInternalIdentification = string.Empty;
            ediFACTBasicSettingsInfo.recipientInternalSubIdentification = string.Empty;
            // Null or empty password value and qualifier become empty strings.
            ediFACTBasicSettingsInfo.recipientReferencePasswordValue = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.RecipientReferencePasswordValue) ? "" : protocolSettings.EnvelopeSettings.RecipientReferencePasswordValue;
            ediFACTBasicSettingsInfo.recipientReferencePasswordQualifier = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.RecipientReferencePasswordQualifier) ? "" : protocolSettings.EnvelopeSettings.RecipientReferencePasswordQualifier;
            // The syntax version is shown by its enum name.
            ediFACTBasicSettingsInfo.syntaxVersion = protocolSettings.FramingSettings.ProtocolVersion.ToString();
            ediFACTBasicSettingsInfo.senderReverseRoutingAddress = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderReverseRoutingAddress) ? "" : protocolSettings.EnvelopeSettings.SenderReverseRoutingAddress;
            ediFACTBasicSettingsInfo.receiverReverseRoutingAddress = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverReverseRoutingAddress) ? "" : protocolSettings.EnvelopeSettings.ReceiverReverseRoutingAddress;
            ediFACTBasicSettingsInfo.applicationReferenceId = string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ApplicationReferenceId) ? "" : protocolSettings.EnvelopeSettings.ApplicationReferenceId;
            try
            {
                // The probe checks only SenderInternalIdentification and takes the other three
                // internal fields to be present alongside it.
                Type x12AcknowledgementSettings = typeof(EDIFACTEnvelopeSettings);
                // Asks for a string property. If the library has none, or one of another type, the
                // four fields stay empty.
                PropertyInfo greetingMessage = x12AcknowledgementSettings.GetProperty("SenderInternalIdentification", typeof(string));
                if (greetingMessage != null)
                {
                    // Called only after the probe, so a library without the property leaves the
                    // fields empty without failing.
                    this.AssignEDIFACTEnvelopeSettings(ediFACTBasicSettingsInfo, protocolSettings);
                }
            }
            catch (Exception)
            {
            }
            return ediFACTBasicSettingsInfo;
        }

        /// <summary>
        /// Only called after the probe succeeds, so these properties are compiled only when they
        /// exist.
        /// </summary>
        internal void AssignEDIFACTEnvelopeSettings(EDIFACTBasicSettingsInfo edifactBasicSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            // Null or empty values become empty strings. Receiver values go to the recipient
            // fields.
            edifactBasicSettingsInfo.senderInternalIdentification = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderInternalIdentification)) ? "" : protocolSettings.EnvelopeSettings.SenderInternalIdentification;
            edifactBasicSettingsInfo.senderInternalSubIdentification = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.SenderInternalSubIdentification)) ? "" : protocolSettings.EnvelopeSettings.SenderInternalSubIdentification;
            edifactBasicSettingsInfo.recipientInternalIdentification = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverInternalIdentification)) ? "" : protocolSettings.EnvelopeSettings.ReceiverInternalIdentification;
            edifactBasicSettingsInfo.recipientInternalSubIdentification = (string.IsNullOrEmpty(protocolSettings.EnvelopeSettings.ReceiverInternalSubIdentification)) ? "" : protocolSettings.EnvelopeSettings.ReceiverInternalSubIdentification;
        }

        /// <summary>
        /// As with X12, batching flags are inverted to fit the "do not batch" display fields.
        /// </summary>
        internal EDIFACTAcknowledgeSettingsInfo GetEDIFACTAcknowledgementSettings(EDIFACTProtocolSettings protocolSettings)
        {
            // Built fresh for each settings object.
            EDIFACTAcknowledgeSettingsInfo ediFACTAcknowledgeSettingsInfoObject = new EDIFACTAcknowledgeSettingsInfo();
            // The technical acknowledgement flag is shown as receipt of message, and the
            // functional one as the EDIFACT acknowledgement.
            ediFACTAcknowledgeSettingsInfoObject.receiptofMessage = protocolSettings.AcknowledgementSettings.NeedTechnicalAcknowledgement;
            ediFACTAcknowledgeSettingsInfoObject.ediFACTAcknowledgement = protocolSettings.AcknowledgementSettings.NeedFunctionalAcknowledgement;
            ediFACTAcknowledgeSettingsInfoObject.isDonotBatchAcknowledgement = !(protocolSettings.AcknowledgementSettings.BatchFunctionalAcknowledgements);
            ediFACTAcknowledgeSettingsInfoObject.isDonotBatchRecieptofMessage = !(protocolSettings.AcknowledgementSettings.BatchTechnicalAcknowledgements);
            // The loop-for-valid-messages flag is shown as the SG loop option.
            ediFACTAcknowledgeSettingsInfoObject.generateSGLoop = protocolSettings.AcknowledgementSettings.NeedLoopForValidMessages;
            return ediFACTAcknowledgeSettingsInfoObject;
        }

        /// <summary>
        /// Copies five UNB-level envelope options: null or empty text becomes an empty string, and
        /// the three flags are copied as stored. The returned object has no envelope list, so the
        /// caller assigns one afterwards.
        /// </summary>
        internal EDIFACTEnvelopeSettingsInfo GetEDIFACTEnvelopeSettings(EDIFACTProtocolSettings protocolSettings)
        {
            EDIFACTEnvelopeSettingsInfo edifActEnvelopeSettingsInfo = new EDIFACTEnvelopeSettingsInfo();
            EDIFACTEnvelopeSettings edifActEnvelopeSettings = protocolSettings.EnvelopeSettings;
            edifActEnvelopeSettingsInfo.processingPriorityCode = (string.IsNullOrEmpty(edifActEnvelopeSettings.ProcessingPriorityCode)) ? "" : edifActEnvelopeSettings.ProcessingPriorityCode;
            edifActEnvelopeSettingsInfo.communcationAgreement = (string.IsNullOrEmpty(edifActEnvelopeSettings.CommunicationAgreementId)) ? "" : edifActEnvelopeSettings.CommunicationAgreementId;
            edifActEnvelopeSettingsInfo.testIndicator = edifActEnvelopeSettings.IsTestInterchange;
            edifActEnvelopeSettingsInfo.serviceStringAdvice = edifActEnvelopeSettings.ApplyDelimiterStringAdvice;
            edifActEnvelopeSettingsInfo.functionGroupHeader = edifActEnvelopeSettings.CreateGroupingSegments;
            return edifActEnvelopeSettingsInfo;
        }

        /// <summary>
        /// Duplicate checks and the acknowledgement range are filled when validation settings
        /// exist. Envelope values then overwrite the transaction-set range, prefix and suffix when
        /// envelope settings exist.
        /// </summary>
        internal void AssignEDIFACTControlNumbers(AdvancedSettingsInfo advancedSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            // When validation settings are null, the duplicate checks and the acknowledgement
            // range are all skipped.
            EDIFACTValidationSettings eDIFACTValidationSettings = protocolSettings.ValidationSettings;
            if (eDIFACTValidationSettings != null)
            {
                advancedSettingsInfo.controlCheckDuplicateDays = eDIFACTValidationSettings.InterchangeControlNumberValidityPeriod.ToString();
                advancedSettingsInfo.controlNoInterchangeDuplicates = eDIFACTValidationSettings.CheckDuplicateInterchangeControlNumber;
                advancedSettingsInfo.disallowGroupControlNumberDuplicates = eDIFACTValidationSettings.CheckDuplicateGroupControlNumber;
                advancedSettingsInfo.disallowTransactionsetNumberDuplicates = eDIFACTValidationSettings.CheckDuplicateTransactionSetControlNumber;
                // This is the acknowledgement range, written to the transaction-set field. For
                // example, bounds 1 and 999 give "1 to 999", which remains only when envelope
                // settings are null.
                advancedSettingsInfo.transactionSetControlNumber = protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberLowerBound + " to " + protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberUpperBound;
                advancedSettingsInfo.transactionSetPrefix = (string.IsNullOrEmpty(protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberPrefix)) ? "" : protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberPrefix;
                advancedSettingsInfo.transactionSetSuffix = (string.IsNullOrEmpty(protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberSuffix)) ? "" : protocolSettings.AcknowledgementSettings.AcknowledgementControlNumberSuffix;
            }
            EDIFACTEnvelopeSettings eDIFACTEnvelopeSettings = protocolSettings.EnvelopeSettings;
            if (eDIFACTEnvelopeSettings != null)
            {
                // Interchange and group ranges, with their prefixes and suffixes, are set only
                // here, so they stay unset when envelope settings are null.
                advancedSettingsInfo.interchangeControlNumber = eDIFACTEnvelopeSettings.InterchangeControlNumberLowerBound + " to " + eDIFACTEnvelopeSettings.InterchangeControlNumberUpperBound;
                advancedSettingsInfo.interchangePrefix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.InterchangeControlNumberPrefix)) ? "" : eDIFACTEnvelopeSettings.InterchangeControlNumberPrefix;
                advancedSettingsInfo.interchangeSuffix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.InterchangeControlNumberSuffix)) ? "" : eDIFACTEnvelopeSettings.InterchangeControlNumberSuffix;
                advancedSettingsInfo.groupControlNumber = eDIFACTEnvelopeSettings.GroupControlNumberLowerBound + " to " + eDIFACTEnvelopeSettings.GroupControlNumberUpperBound;
                advancedSettingsInfo.groupControlNumberPrefix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.GroupControlNumberPrefix)) ? "" : eDIFACTEnvelopeSettings.GroupControlNumberPrefix;
                advancedSettingsInfo.groupControlNumberSuffix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.GroupControlNumberSuffix)) ? "" : eDIFACTEnvelopeSettings.GroupControlNumberSuffix;
                advancedSettingsInfo.transactionSetControlNumber = eDIFACTEnvelopeSettings.TransactionSetControlNumberLowerBound + " to " + eDIFACTEnvelopeSettings.TransactionSetControlNumberUpperBound;
                advancedSettingsInfo.transactionSetPrefix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.TransactionSetControlNumberPrefix)) ? "" : eDIFACTEnvelopeSettings.TransactionSetControlNumberPrefix.ToString();
                advancedSettingsInfo.transactionSetSuffix = (string.IsNullOrEmpty(eDIFACTEnvelopeSettings.TransactionSetControlNumberSuffix)) ? "" : eDIFACTEnvelopeSettings.TransactionSetControlNumberSuffix.ToString();
                // Rollover flags and applyNewId are read only when envelope settings exist;
                // otherwise they keep their defaults.
                advancedSettingsInfo.interchangeResetLimit = protocolSettings.EnvelopeSettings.InterchangeControlNumberRollover;
                advancedSettingsInfo.groupControlResetLimit = protocolSettings.EnvelopeSettings.GroupControlNumberRollover;
                advancedSettingsInfo.transactionsetResetLimit = protocolSettings.EnvelopeSettings.TransactionSetControlNumberRollover;
                advancedSettingsInfo.applyNewId = protocolSettings.EnvelopeSettings.OverwriteExistingTransactionSetControlNumber;
            }
        }

        /// <summary>
        /// Decimal format here reflects the dot-as-decimal option, where the X12 mapping uses
        /// implied-decimal conversion.
        /// </summary>
        internal void AssignEDIFACTProcessingSettings(AdvancedSettingsInfo advancedSettingsInfo, EDIFACTProtocolSettings protocolSettings)
        {
            // The trailing-separator XML option is copied as stored.
            advancedSettingsInfo.internalSettingsXMLTrailingSeparators = protocolSettings.ProcessingSettings.CreateEmptyXmlTagsForTrailingSeparators;
            advancedSettingsInfo.internalSettingsDecimalFormat = protocolSettings.ProcessingSettings.UseDotAsDecimalSeparator;
            // Exactly one branch runs for any pair of flags, and each branch stores a member name
            // rather than a description.
            if (protocolSettings.ProcessingSettings.PreserveInterchange && protocolSettings.ProcessingSettings.SuspendInterchangeOnError)
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendInterchangeonError.ToString();
            }
            else if (protocolSettings.ProcessingSettings.PreserveInterchange && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.PreserveInterchange_SuspendTransactionSetonError.ToString();
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && (protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendInterchangeonError.ToString();
            }
            else if (!(protocolSettings.ProcessingSettings.PreserveInterchange) && !(protocolSettings.ProcessingSettings.SuspendInterchangeOnError))
            {
                advancedSettingsInfo.internalInboundBatch = EDIInnerBoundBatch.SplitInterchange_SuspendTransactionSetonError.ToString();
            }
        }

        /// <summary>
        /// Maps AS2 validation, security, MDN, connection, error and envelope settings. Text fields
        /// start empty so that unmapped ones are never null.
        /// </summary>
        internal EDIAS2ProtocolSettings GetAS2ProtocolSettings(AS2ProtocolSettings as2ProtocolSettings, bool isSend)
        {
            // Built fresh for each call. The isSend argument is not read in this method, so both
            // directions map the same way.
            var as2Object = new EDIAS2ProtocolSettings();
            // The signed, encrypted and compressed validation flags are copied as stored.
            as2Object.enableMessageSigned = as2ProtocolSettings.ValidationSettings.MessageSigned;
            as2Object.enableMessageEncrypted = as2ProtocolSettings.ValidationSettings.MessageEncrypted;
            as2Object.enableMessageCompressed = as2ProtocolSettings.ValidationSettings.MessageCompressed;
            // A null or empty signing certificate name or thumbprint becomes an empty string.
            as2Object.signedCertificate = (string.IsNullOrEmpty(as2ProtocolSettings.SecuritySettings.SigningCertificateName)) ? "" : as2ProtocolSettings.SecuritySettings.SigningCertificateName;
            as2Object.certificateThumbPrint = (string.IsNullOrEmpty(as2ProtocolSettings.SecuritySettings.SigningCertificateThumbprint)) ? "" : as2ProtocolSettings.SecuritySettings.SigningCertificateThumbprint; ;
            // Left empty here. The agreement reader fills it from the receiving party's first send
            // port.
            as2Object.encryptedCertificate = string.Empty;
            as2Object.textMDN = string.Empty;
            as2Object.urlMDN = string.Empty;
            as2Object.resendInterval = string.Empty;
            as2Object.transmitFileName = string.Empty;
            as2Object.dispostionNotificationTo = string.Empty;
            as2Object.defaultContentType = string.Empty;
            as2Object.enableProcessInBoundMDN = as2ProtocolSettings.MDNSettings.SendInboundMDNToMessageBox;
            as2Object.enableRequestMDN = as2ProtocolSettings.MDNSettings.NeedMDN;
            // Hashing and encryption algorithms are shown by their enum names.
            as2Object.algorithmMIC = as2ProtocolSettings.MDNSettings.MicHashingAlgorithm.ToString();
            as2Object.encryptionAlgorithm = as2ProtocolSettings.ValidationSettings.EncryptionAlgorithm.ToString();
            as2Object.enableRequestSignedMDN = as2ProtocolSettings.MDNSettings.SignMDN;
            as2Object.enableRequestAsynchronousMDN = as2ProtocolSettings.MDNSettings.SendMDNAsynchronously;
            as2Object.checkDuplicateMessages = as2ProtocolSettings.ValidationSettings.CheckDuplicateMessage;
            as2Object.checkCertificationRevocation = as2ProtocolSettings.ValidationSettings.CheckCertificateRevocationListOnSend;
            as2Object.enableValidationSuspendedDuplicates = as2ProtocolSettings.ErrorSettings.SuspendDuplicateMessage;
            // The duplicate window is shown as text, for example 5 becomes "5".
            as2Object.duplicateMessageDays = as2ProtocolSettings.ValidationSettings.InterchangeDuplicatesValidity.ToString();
            as2Object.useAgreementSettings = as2ProtocolSettings.ValidationSettings.OverrideMessageProperties;
            as2Object.textMDN = (string.IsNullOrEmpty(as2ProtocolSettings.MDNSettings.MDNText)) ? "" : as2ProtocolSettings.MDNSettings.MDNText;
            // Copied as stored, into the field of that name.
            as2Object.receiverSignReuest = as2ProtocolSettings.MDNSettings.SignOutboundMDNIfOptional;
            // A missing receipt URL is shown as an empty string.
            as2Object.urlMDN = (as2ProtocolSettings.MDNSettings.ReceiptDeliveryUrl != null) ? as2ProtocolSettings.MDNSettings.ReceiptDeliveryUrl.AbsoluteUri : "";
            as2Object.enableIgnoreSSL = as2ProtocolSettings.AcknowledgementConnectionSettings.IgnoreCertificateNameMismatch;
            as2Object.enableUnfoldHTTPHeaders = as2ProtocolSettings.AcknowledgementConnectionSettings.UnfoldHttpHeaders;
            as2Object.enableHTTPExcept100 = as2ProtocolSettings.AcknowledgementConnectionSettings.HttpExpect100ContinueSupported;
            as2Object.enableHTTPConnectionAlive = as2ProtocolSettings.AcknowledgementConnectionSettings.KeepHttpConnectionAlive;
            // The two inbound NRR flags map to fields of the same direction, while
            // enableOutboundMDN reads EnableNRRForInboundMDN.
            as2Object.enableInboundEncodedAS2Messages = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundEncodedMessages;
            as2Object.enableInboundDecodedAS2Messages = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundDecodedMessages;
            as2Object.enableOutboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForInboundMDN;
            as2Object.enableMessageIgnoreSSL = as2ProtocolSettings.MessageConnectionSettings.IgnoreCertificateNameMismatch;
            as2Object.enableMessageUnfoldHTTP = as2ProtocolSettings.MessageConnectionSettings.UnfoldHttpHeaders;
            as2Object.enableMessageHttpExcept100 = as2ProtocolSettings.MessageConnectionSettings.HttpExpect100ContinueSupported;
            as2Object.enableMessageKeepHTTP = as2ProtocolSettings.MessageConnectionSettings.KeepHttpConnectionAlive;
            // These three receiver fields read the outbound NRR flags.
            as2Object.enableAS2ReceiverInboundDecoded = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundDecodedMessages;
            as2Object.enableAS2ReceiverInboundEncoded = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundEncodedMessages;
            as2Object.enableAS2ReceiverOutboundMDN = as2ProtocolSettings.SecuritySettings.EnableNRRForOutboundMDN;
            as2Object.enableReSendMDN = as2ProtocolSettings.ErrorSettings.ResendIfMDNNotReceived;
            // TimeSpan.Minutes is only the minutes part, not the total. So 120 minutes shows as
            // "2" hours, 90 minutes shows as "90" minutes, and 30 seconds shows as "0.00833..."
            // hours.
            if (as2ProtocolSettings.ErrorSettings.MinimumResendInterval.Minutes == 0)
            {
                as2Object.resendInterval = as2ProtocolSettings.ErrorSettings.MinimumResendInterval.TotalHours.ToString();
                as2Object.resendIntervalIn = GetEnumDescription(EDITimeOptions.Hours) ;
            }
            else
            {
                as2Object.resendInterval = as2ProtocolSettings.ErrorSettings.MinimumResendInterval.TotalMinutes.ToString();

                as2Object.resendIntervalIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            // The attempt count is shown as text.
            as2Object.maxResendAttempts = as2ProtocolSettings.ErrorSettings.MaximumResendAttempts.ToString();
            // Same hours-or-minutes rule for the resend timeout. For example, 180 minutes gives
            // "3" hours and 45 minutes gives "45" minutes.
            if (as2ProtocolSettings.ErrorSettings.ResendTimeout.Minutes == 0)
            {
                as2Object.stopAttemptingResend = as2ProtocolSettings.ErrorSettings.ResendTimeout.TotalHours.ToString();
                as2Object.stopAttemptingResendIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                as2Object.stopAttemptingResend = as2ProtocolSettings.ErrorSettings.ResendTimeout.TotalMinutes.ToString();
                as2Object.stopAttemptingResendIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            // Same rule again. For example, 2 hours gives "2" hours and 1 hour 15 minutes gives
            // "75" minutes.
            if (as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.Minutes == 0)
            {
                as2Object.stopAttemptingHTTP = as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.TotalHours.ToString();
                as2Object.stopAttemptingHTTPIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                as2Object.stopAttemptingHTTP = as2ProtocolSettings.ErrorSettings.HttpRetryTimeout.TotalMinutes.ToString();
                as2Object.stopAttemptingHTTPIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            as2Object.overrideSendPortSettings = as2ProtocolSettings.ErrorSettings.OverrideSendPort;
            // For example, 1 hour 30 minutes has a minutes part of 30, so it shows as "90"
            // minutes.
            if (as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.Minutes == 0)
            {
                as2Object.httpRetryInterval = as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.TotalHours.ToString();
                as2Object.httpRetryIntervalIn = GetEnumDescription(EDITimeOptions.Hours);
            }
            else
            {
                as2Object.httpRetryInterval = as2ProtocolSettings.ErrorSettings.MinimumHttpRetryInterval.TotalMinutes.ToString();
                as2Object.httpRetryIntervalIn = GetEnumDescription(EDITimeOptions.Minutes);
            }
            as2Object.maxHTTPRetryAttempts = as2ProtocolSettings.ErrorSettings.MaximumHttpRetryAttempts.ToString();
            as2Object.dispostionNotificationTo = (string.IsNullOrEmpty(as2ProtocolSettings.MDNSettings.DispositionNotificationTo)) ? "" : as2ProtocolSettings.MDNSettings.DispositionNotificationTo; ;
            as2Object.enableCheckCertification = as2ProtocolSettings.ValidationSettings.CheckCertificateRevocationListOnReceive;
            // Copied as is and may be null, unlike most text fields here.
            as2Object.defaultContentType = as2ProtocolSettings.EnvelopeSettings.MessageContentType;
            as2Object.enableTransmitFile = as2ProtocolSettings.EnvelopeSettings.TransmitFileNameInMimeHeader;
            // The flag selects one of two option descriptions.
            if (as2ProtocolSettings.EnvelopeSettings.AutogenerateFileName)
            {
                as2Object.transmitFileOption = GetEnumDescription(EDITransmitFileOptions.AutogenerateFileName);
            }
            else
            {
                as2Object.transmitFileOption = GetEnumDescription(EDITransmitFileOptions.SpecifyFileName);
            }
            // A null or empty file name template becomes an empty string.
            as2Object.transmitFileName = (string.IsNullOrEmpty(as2ProtocolSettings.EnvelopeSettings.FileNameTemplate)) ? "" : as2ProtocolSettings.EnvelopeSettings.FileNameTemplate;
            as2Object.enableTransmitSuspendedMessage = as2ProtocolSettings.EnvelopeSettings.SuspendMessageOnFileNameGenerationError;
            as2Object.overrideGroupSigningCertificate = as2ProtocolSettings.SecuritySettings.OverrideGroupSigningCertificate;
            return as2Object;
        }

        /// <summary>
        /// Returns the party on the non-host side of the first agreement with this name. The
        /// agreement must exist, because a missing one throws on the next dereference. If the
        /// sender is not a host, the sender is returned.
        /// </summary>
        internal string GetGuestPartnerName(string AgreementName)
        {
            // Builds a context for this lookup.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            var partners = new List<string>();
            // Host partners come from the partner store's own host flag here, not from the
            // environment host list the reporting readers use.
            foreach (Partner partner in context.Partners)
            {
                if (partner.IsHostPartner())
                    partners.Add(partner.Name);
            }
            // When several agreements share the name, the first one the context returns is used.
            var agreement = context.Agreements.Where(e => e.Name == AgreementName).FirstOrDefault();
            string senderParty = agreement.SenderDetails.Partner;
            // For example, with host A, agreement A to B returns B, and agreement B to A also
            // returns B.
            string guestParty = (partners.Contains(senderParty)) ? agreement.ReceiverDetails.Partner : agreement.SenderDetails.Partner;
            return guestParty;
        }

        /// <summary>
        /// Lists the name and both parties of every agreement, with no ordering or filtering.
        /// </summary>
        internal AgreementDetailList GetAgreementDetailList()
        {
            // Builds a context for this listing.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            AgreementDetailList agreementDetailList = new AgreementDetailList();
            // Each agreement gives one entry, whatever its protocol.
            foreach (Agreement agreement in context.Agreements)
            {
                AgreementDetail agreementDetail = new AgreementDetail();
                agreementDetail.agreementName = agreement.Name;
                agreementDetail.receiverParty = agreement.ReceiverDetails.Partner;
                agreementDetail.senderParty = agreement.SenderDetails.Partner;
                agreementDetailList.Add(agreementDetail);
            }
            return agreementDetailList;
        }

        /// <summary>
        /// True when any row in edi_DbConfig has EDI, AS2 or reporting marked as configured. A
        /// failed query that returns no table gives false.
        /// </summary>
        public bool IsEDIConfiguredByEnvironment()
        {
             bool ediConfigured = false;
             // Any returned row sets the flag; no column values are read.
             SqlCommand sqlCmd = new SqlCommand("select * from [dbo].[edi_DbConfig] where EdiConfigured = 1 or AS2Configured = 1 or ReportingConfigured = 1");
                        sqlCmd.CommandType = CommandType.Text;
                        DatabaseManager dbm = new DatabaseManager();
                        // Runs against the same database as the TPM context.
                        DataTable resultDataTable = dbm.ExecuteSQLQuery(BTSManagementConnectionString, sqlCmd);
                        if (resultDataTable != null && resultDataTable.Rows != null)
                        {
                            // An empty table leaves the result false.
                            if(resultDataTable.Rows.Count > 0)
                            {
                                ediConfigured = true;
                            }
                        }
            return ediConfigured;
        }

        /// <summary>
        /// Counts agreements with the given protocol, or all agreements when it is null or empty.
        /// The value is passed as a parameter, and case matching follows the database collation. An
        /// unparsable result leaves 0.
        /// </summary>
        public int GetAgreementCountByProtocol(string protocolName)
        {
            int AgreementCount = 0;
            // Counts directly in the agreement table rather than through the context.
            string sqlCommandString = @"SELECT Count(*) from [tpm].[Agreement]";
                // The clause and the parameter are added under the same test, so @protocol always
                // has a value whenever it appears in the text.
                if(!string.IsNullOrEmpty(protocolName))
                sqlCommandString += " Where Protocol=@protocol";
                        SqlCommand sqlCmd = new SqlCommand(sqlCommandString);
                        sqlCmd.CommandType = CommandType.Text;
                        if(!string.IsNullOrEmpty(protocolName))
                        sqlCmd.Parameters.AddWithValue("@protocol", protocolName);
                        DatabaseManager dbm = new DatabaseManager();
                        // ExecuteScalar returns the single count cell.
                        object ret = dbm.ExecuteScalar(BTSManagementConnectionString, sqlCmd);
                        // For example, a count of 12 converts to "12" and parses back to 12.
                        if(ret != null)
                         int.TryParse(ret.ToString(), out AgreementCount);

            return AgreementCount;
        }

        /// <summary>
        /// Runs five separate queries, so the counts can disagree if agreements change between
        /// them. The total counts every protocol, not only the three listed.
        /// </summary>
        public EDIDetailsCount GetEDIDetailsCount()
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            // Used only for the partner count. The agreement counts run as separate SQL queries.
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Each count is returned as text. The AS2 count uses a constant from the utility
            // namespace instead of an enum name.
            EDIDetailsCount ediInfo = new EDIDetailsCount()
            {
                partiesCount = context.Partners.Count().ToString(),
                x12AgreementCount = this.GetAgreementCountByProtocol(EDIEncodingType.X12.ToString()).ToString(),
                edifactAgreementCount = this.GetAgreementCountByProtocol(EDIEncodingType.EDIFACT.ToString()).ToString(),
                as2AgreementCount = this.GetAgreementCountByProtocol(V2.Utility.Constants.AS2).ToString(),
                totalAgreementCount = this.GetAgreementCountByProtocol(string.Empty).ToString()
            };
            return ediInfo;
        }

        /// <summary>
        /// Maps the batches of one direction. An orchestration instance id marks the batch as
        /// activated. The termination option is 1 for a message count, 2 for an end date before
        /// year 9000, and 0 for no end.
        /// </summary>
        internal BatchConfigurationInfoList GetBatchConfigurations(OnewayAgreement senderAgreement)
        {
            // One entry per batch of the one-way agreement, in library order.
            BatchConfigurationInfoList batchConfigurationList = new BatchConfigurationInfoList();
            foreach (BatchDescription idx in senderAgreement.GetBatches())
            {
                // Created per batch, so each batch's filter text starts empty.
                string batchFilterstr = string.Empty;
                BatchConfigurationInfo batchConfigurationObject = new BatchConfigurationInfo();
                // Name and description are copied as stored. The text fields below all start empty
                // so unset ones are never null.
                batchConfigurationObject.name = idx.Name;
                batchConfigurationObject.description = idx.Description;
                batchConfigurationObject.orchestrationInstanceID = string.Empty;
                batchConfigurationObject.maxInterchangeChars = string.Empty;
                batchConfigurationObject.maxTransactionSetOption = string.Empty;
                batchConfigurationObject.maxTransactionSetIn = string.Empty;
                batchConfigurationObject.terminationEndBy = string.Empty;
                batchConfigurationObject.terminationOption = string.Empty;
                // Built from the batch id to read start date, end date and trigger flags.
                BatchConfiguration batchConfig = new BatchConfiguration(idx.Id);
                // A null result becomes an empty string, and that empty value marks the batch as
                // not activated below.
                string guidValue = Microsoft.BizTalk.Edi.Shared.ControlMessageUtils.GetOdxInstanceId(idx.Id);
                batchConfigurationObject.orchestrationInstanceID = (!string.IsNullOrEmpty(guidValue)) ? guidValue : "";
                // The batching start date is shown as UTC text.
                batchConfigurationObject.activationDateTime = Helper.ConvertToUTCDateTimeString(batchConfig.GetBatchingStartDate());
                batchConfigurationObject.batchID = batchConfig.BatchId.ToString();
                BatchReleaseCriteria releaseCriteria = idx.GetReleaseCriteria();
                // Exact type tests, so a subclass of either criteria type falls into the schedule
                // or external-trigger branch.
                if (releaseCriteria.GetType() == typeof(MessageCountReleaseCriteria))
                {
                    // A count of zero or less is shown as empty.
                    batchConfigurationObject.maxTransactionSetIn = ((MessageCountReleaseCriteria)releaseCriteria).MessageCount > 0 ? ((MessageCountReleaseCriteria)releaseCriteria).MessageCount.ToString() : "";
                    // The scope is shown by its enum name.
                    batchConfigurationObject.maxTransactionSetOption = ((MessageCountReleaseCriteria)releaseCriteria).Scope.ToString();
                    batchConfigurationObject.enableTransactionSet = true;
                }
                else if (releaseCriteria.GetType() == typeof(InterchangeSizeReleaseCriteria))
                {
                    // The size limit is shown as text.
                    batchConfigurationObject.maxInterchangeChars = ((InterchangeSizeReleaseCriteria)releaseCriteria).CharacterCount.ToString();
                    batchConfigurationObject.enableInterchangeMaxChars = true;

                }
                else
                {
                    // Neither count nor size is used, so the schedule and external-trigger flags
                    // are read from the batch configuration instead.
                    batchConfigurationObject.releaseSchedule = batchConfig.isScheduleBased;
                    batchConfigurationObject.enableExternalReleaseTrigger = batchConfig.IsExternalBatchTrigger;
                }
                if (!string.IsNullOrEmpty(batchConfigurationObject.orchestrationInstanceID))
                {
                    batchConfigurationObject.status = GetEnumDescription(EDIBatchingStatus.BatchingActivated);
                }
                else
                {
                    batchConfigurationObject.status = GetEnumDescription(EDIBatchingStatus.BatchingNotActivated);
                }
                // For example, TerminationCount 5 gives "5" and option "1", while 0 gives "" and
                // leaves the end-date test to decide.
                batchConfigurationObject.terminationEndOccurrences = (idx.TerminationCount > 0) ? idx.TerminationCount.ToString() : "";
                if (idx.TerminationCount > 0)
                {
                    batchConfigurationObject.terminationOption = 1.ToString();
                }
                else if (batchConfig.GetBatchingEndDate().Year < 9000)
                {
                    // For example, an end date in 2030 gives option "2" with that date, and one in
                    // year 9999 gives option "0".
                    batchConfigurationObject.terminationOption = 2.ToString();
                    batchConfigurationObject.terminationEndBy = Helper.ConvertToUTCDateTimeString(batchConfig.GetBatchingEndDate());
                }
                else
                {
                    batchConfigurationObject.terminationOption = 0.ToString();
                }

                // Groups and statements are read in library order.
                FilterPredicate filterPredicates = idx.GetFilterPredicate();
                // Statements are joined with a line break. Inside a group, the joiner is the
                // group's ToString. The first statement of a later group is joined with "And". For
                // example, groups {a, b} and {c} give "a == 1 <group> \nb > 2 And\nc < 3".
                foreach (FilterGroup filterGroup in filterPredicates.Groups)
                {
                    // Reset for each group, so the first statement of a later group is joined to
                    // the text so far with "And".
                    string groupOperator = "And";
                    foreach (FilterStatement statement in filterGroup.Statements)
                    {
                        if (!string.IsNullOrEmpty(batchFilterstr))
                        {
                            batchFilterstr = batchFilterstr + " " + groupOperator + "\n";
                        }
                        batchFilterstr = batchFilterstr + statement.Property + " " + GetOperatorSymbols(statement.Operator) + " " + statement.Value;
                        groupOperator = filterGroup.ToString();
                    }
                }
                // Empty when the predicate has no statements.
                batchConfigurationObject.batchFilter = batchFilterstr;
                batchConfigurationList.Add(batchConfigurationObject);
            }
            return batchConfigurationList;
        }

        /// <summary>
        /// Every identity is cast to QualifierIdentity, and any other identity type throws
        /// InvalidCastException. Values are trimmed, and nulls become empty strings.
        /// </summary>
        internal IdentitiesInfoList GetIdentitiesInfo(ReadOnlyCollection<BusinessIdentity> businessIdentities)
        {
            // One entry per identity, in library order.
            IdentitiesInfoList identitiesInfoList = new IdentitiesInfoList();
            foreach (BusinessIdentity identity in businessIdentities)
            {
                IdentitiesInfo identitiesInfo = new IdentitiesInfo();
                // Description, qualifier and value are each trimmed when present.
                identitiesInfo.name = (string.IsNullOrEmpty(((QualifierIdentity)identity).Description)) ? "" : ((QualifierIdentity)identity).Description.Trim();
                identitiesInfo.qualifier = (string.IsNullOrEmpty(((QualifierIdentity)identity).Qualifier)) ? "" : ((QualifierIdentity)identity).Qualifier.Trim();
                identitiesInfo.value = (string.IsNullOrEmpty(((QualifierIdentity)identity).Value)) ? "" : ((QualifierIdentity)identity).Value.Trim(); ;
                identitiesInfoList.Add(identitiesInfo);
            }
            return identitiesInfoList;
        }

        /// <summary>
        /// Returns send ports ordered by name, each with its URI and application. An empty
        /// collection gives an empty list. Every port costs one catalog lookup with a new explorer.
        /// </summary>
        internal SendPortInfoList GetSendPortInfo(ReadOnlyCollection<SendPortReference> sendPortReferences)
        {
            // Stays empty when there are no references.
            SendPortInfoList sendPortInfoList = new SendPortInfoList();
            // A null collection throws here, in Count.
            if (sendPortReferences.Count() > 0)
            {
                // Ports are sorted by name, so "B" and "A" come back as A then B.
                foreach (SendPortReference sendPort in sendPortReferences.OrderBy(sendPort => sendPort.Name))
                {
                    SendPortInfo sendPortObject = new SendPortInfo();
                    string uri = string.Empty;
                    string applicationName = string.Empty;
                    GetSendPortURI(sendPort.Name, out uri, out applicationName);
                    // The name comes from the reference, and the address and application from the
                    // catalog lookup.
                    sendPortObject.name = sendPort.Name;
                    sendPortObject.uri = uri;
                    sendPortObject.applicationName = applicationName;
                    sendPortInfoList.Add(sendPortObject);
                }
            }
            return sendPortInfoList;
        }

        /// <summary>
        /// Turns a filter operator into the symbol used in batch filter text. BeginsWith is shown
        /// by its name. Any other operator gives an empty string.
        /// </summary>
        internal string GetOperatorSymbols(FilterOperator filterOperator)
        {
            // Stays empty when no case matches.
            string strEqual = string.Empty;
            switch (filterOperator)
            {
                case FilterOperator.Equals:
                    strEqual = "==";
                    break;
                case FilterOperator.GreaterThan:
                    strEqual = ">";
                    break;
                case FilterOperator.LessThan:
                    strEqual = "<";
                    break;
                case FilterOperator.GreaterThanOrEqual:
                    strEqual = ">=";
                    break;
                case FilterOperator.LessThanOrEqual:
                    strEqual = "<=";
                    break;
                case FilterOperator.NotEqual:
                    strEqual = "!=";
                    break;
                case FilterOperator.BeginsWith:
                    // The operator's name, "BeginsWith", is used in the filter text.
                    strEqual = FilterOperator.BeginsWith.ToString();
                    break;
                default:
                    break;
            }
            return strEqual;
        }

        /// <summary>
        /// Returns the enum member's Description attribute, or its name when it has none. The value
        /// must be a defined member: a cast number with no member has no field, so fi is null and
        /// the next line throws.
        /// </summary>
        internal string GetEnumDescription(object value)
        {
            // For example, a member named Hours is found as the field "Hours". A combined flags
            // value such as "A, B" names no single field.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            // With inherit false, only attributes declared on the field itself are read.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                // Only the first Description attribute is used.
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Returns the encryption certificate thumbprint of a send port by name. A missing port or
        /// certificate gives an empty string. The explorer is disposed on every path.
        /// </summary>
        internal string GetSendPortEncryptionCertificate(string sendPortName)
        {
            // Stays empty when no port or certificate is found.
            string thumbPrint = string.Empty;
            BtsCatalogExplorer explorer = new BtsCatalogExplorer();
            try
            {
                // The explorer is pointed at the same management database before any lookup.
                explorer.ConnectionString = BTSManagementConnectionString;
                // The indexer looks the port up by name, and a null result is handled below.
                SendPort sendPort = explorer.SendPorts[sendPortName];
                if (sendPort != null)
                {
                    if (sendPort.EncryptionCert != null)
                    {
                        // A null thumbprint becomes an empty string.
                        thumbPrint = (sendPort.EncryptionCert.ThumbPrint != null) ? sendPort.EncryptionCert.ThumbPrint : "";
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                explorer.Dispose();
            }
            return thumbPrint;
        }

        /// <summary>
        /// Returns the primary transport address and application of a send port. Both stay empty
        /// when the port is not found. The explorer is disposed on every path.
        /// </summary>
        internal void GetSendPortURI(string sendPortName, out string sendPortURI, out string applicationName)
        {
            // Both outputs are set first so they hold empty strings on the not-found path.
            sendPortURI = string.Empty;
            applicationName = string.Empty;
            BtsCatalogExplorer explorer = new BtsCatalogExplorer();
            try
            {
                // Uses the same management database as the other lookups.
                explorer.ConnectionString = BTSManagementConnectionString;
                SendPort sendPort = explorer.SendPorts[sendPortName];
                if (sendPort != null)
                {
                    // The application name comes from the port's owning application.
                    applicationName = sendPort.Application.Name;
                    // The port must have a primary transport, or this line throws.
                    sendPortURI = sendPort.PrimaryTransport.Address;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                explorer.Dispose();
            }
        }

        /// <summary>
        /// Unlike GetPartyInformation, this match is case-sensitive and trims only the argument.
        /// </summary>
        internal bool IsPartnerExists(string partnerName)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(BTSManagementConnectionString);
            TpmContext context = TpmContext.Create(sqlBuilder);
            // Any stops at the first match. An empty partner set gives false, and a null name
            // throws on Trim.
            return context.Partners.Any(partner => partner.Name.Equals(partnerName.Trim()));
        }
    }
}

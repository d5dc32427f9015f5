// Stand-in for the integration server's SDK (Microsoft.BizTalk.B2B.PartnerManagement): partners,
// their business profiles and identities, agreements and batches, as the code reads them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.BizTalk.B2B.PartnerManagement
{
    public class Partner
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string CertificateName { get; set; }
        public string CertificateThumbprint { get; set; }
        public bool HostPartner { get; set; }
        public List<BusinessProfile> BusinessProfiles { get; } = new List<BusinessProfile>();
        public Dictionary<string, string> CustomSettings { get; } = new Dictionary<string, string>();
        public List<SendPortReference> SendPortAssociations { get; } = new List<SendPortReference>();

        public bool IsHostPartner() => HostPartner;
        public IList<BusinessProfile> GetBusinessProfiles() => BusinessProfiles;
        public IDictionary<string, string> GetCustomSettings() => CustomSettings;
        public ReadOnlyCollection<SendPortReference> GetSendPortAssociations() => SendPortAssociations.AsReadOnly();
    }

    public class BusinessProfile
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<BusinessIdentity> BusinessIdentities { get; } = new List<BusinessIdentity>();
        public Dictionary<string, string> CustomSettings { get; } = new Dictionary<string, string>();
        public List<ProtocolSettings> ProtocolSettings { get; } = new List<ProtocolSettings>();

        public ReadOnlyCollection<BusinessIdentity> GetBusinessIdentities() => BusinessIdentities.AsReadOnly();
        public IDictionary<string, string> GetCustomSettings() => CustomSettings;
        public IReadOnlyList<ProtocolSettings> GetProtocolSettings() => ProtocolSettings.AsReadOnly();

        public TProtocolSettings GetProtocolSettings<TProtocolSettings>(string settingsName) where TProtocolSettings : ProtocolSettings =>
            ProtocolSettings.OfType<TProtocolSettings>().FirstOrDefault(p => p.SettingsName == settingsName);
    }

    public abstract class BusinessIdentity
    {
        public string Description { get; set; }
    }

    public class QualifierIdentity : BusinessIdentity
    {
        public string Qualifier { get; set; }
        public string Value { get; set; }
    }

    public class SendPortReference
    {
        public string Name { get; set; }
    }

    public class AgreementPartnerDetails
    {
        public string Partner { get; set; }
        public string Profile { get; set; }
        public string SettingsName { get; set; }
    }

    public class BizTalkHostSettings
    {
        public bool LogErrorsToEventLog { get; set; }
        public bool LogWarningsToEventLog { get; set; }
        public bool EnableStatusReporting { get; set; }
        public bool StoreMessagePayload { get; set; }
    }

    /// <summary>The integration server's host settings kept on agreements and fallback settings.</summary>
    public static class BizTalkExtensions
    {
        public static BizTalkHostSettings GetHostSettings(this Agreement agreement) => agreement.HostSettings;
        public static void SetHostSettings(this Agreement agreement, BizTalkHostSettings settings) => agreement.HostSettings = settings;
        public static BizTalkHostSettings GetHostSettings(this FallbackSettings settings) => settings.HostSettings;
    }

    public class Agreement
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Protocol { get; set; }
        public bool Enabled { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public AgreementPartnerDetails SenderDetails { get; set; } = new AgreementPartnerDetails();
        public AgreementPartnerDetails ReceiverDetails { get; set; } = new AgreementPartnerDetails();
        public Dictionary<string, string> CustomSettings { get; } = new Dictionary<string, string>();
        public List<OnewayAgreement> OnewayAgreements { get; } = new List<OnewayAgreement>();
        internal BizTalkHostSettings HostSettings { get; set; } = new BizTalkHostSettings();

        public IDictionary<string, string> GetCustomSettings() => CustomSettings;

        /// <summary>The leg of the agreement from one partner to the other, or null.</summary>
        public OnewayAgreement GetOnewayAgreement(string senderPartnerName, string receiverPartnerName) =>
            OnewayAgreements.FirstOrDefault(o => o.SenderPartnerName == senderPartnerName && o.ReceiverPartnerName == receiverPartnerName);
    }

    public class OnewayAgreement
    {
        public string SenderPartnerName { get; set; }
        public string ReceiverPartnerName { get; set; }
        public string ProtocolName { get; set; }
        public BusinessIdentity SenderIdentity { get; set; }
        public BusinessIdentity ReceiverIdentity { get; set; }
        public Partner Receiver { get; set; }
        public ProtocolSettings ProtocolSettings { get; set; }
        public List<SendPortReference> SendPortAssociations { get; } = new List<SendPortReference>();
        public List<BatchDescription> Batches { get; } = new List<BatchDescription>();

        public string GetProtocolName() => ProtocolName;
        public Partner GetReceiver() => Receiver;
        public ReadOnlyCollection<SendPortReference> GetSendPortAssociations() => SendPortAssociations.AsReadOnly();
        public IList<BatchDescription> GetBatches() => Batches;
        public TProtocolSettings GetProtocolSettings<TProtocolSettings>() where TProtocolSettings : ProtocolSettings => ProtocolSettings as TProtocolSettings;
    }

    public class FallbackSettings
    {
        private ProtocolSettings protocolSettings;

        public bool Enabled { get; set; }
        public BusinessIdentity SenderIdentity { get; set; }
        public BusinessIdentity ReceiverIdentity { get; set; }
        internal BizTalkHostSettings HostSettings { get; set; } = new BizTalkHostSettings();

        public TProtocolSettings GetProtocolSettings<TProtocolSettings>() where TProtocolSettings : ProtocolSettings => protocolSettings as TProtocolSettings;
        internal void SetProtocolSettings(ProtocolSettings settings) => protocolSettings = settings;
    }

    public class BatchDescription
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int TerminationCount { get; set; }
        public BatchReleaseCriteria ReleaseCriteria { get; set; }
        public FilterPredicate FilterPredicate { get; set; } = new FilterPredicate();

        public BatchReleaseCriteria GetReleaseCriteria() => ReleaseCriteria;
        public FilterPredicate GetFilterPredicate() => FilterPredicate;
    }

    public abstract class BatchReleaseCriteria
    {
    }

    public enum MessageScope { Interchange, Group, TransactionSet }

    public class MessageCountReleaseCriteria : BatchReleaseCriteria
    {
        public int MessageCount { get; set; }
        public MessageScope Scope { get; set; }
    }

    public class InterchangeSizeReleaseCriteria : BatchReleaseCriteria
    {
        public long CharacterCount { get; set; }
    }

    public class FilterPredicate
    {
        public List<FilterGroup> Groups { get; } = new List<FilterGroup>();
    }

    public class FilterGroup
    {
        public List<FilterStatement> Statements { get; } = new List<FilterStatement>();
    }

    public enum FilterOperator { Equals, GreaterThan, LessThan, GreaterThanOrEqual, LessThanOrEqual, NotEqual, BeginsWith, Exists }

    public class FilterStatement
    {
        public string Property { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }
    }
}

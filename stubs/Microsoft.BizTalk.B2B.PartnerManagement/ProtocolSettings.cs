// Stand-in for the integration server's SDK (Microsoft.BizTalk.B2B.PartnerManagement): the X12,
// EDIFACT and AS2 protocol settings of profiles, agreements and fallback settings, with the members
// the code reads and sets; new X12 settings carry the values a partner's always have.
using System;
using System.Collections.Generic;

namespace Microsoft.BizTalk.B2B.PartnerManagement
{
    public abstract class ProtocolSettings
    {
        public string ProtocolName { get; set; }
        public string SettingsName { get; set; }
    }

    public class X12ProtocolSettings : ProtocolSettings
    {
        public X12AcknowledgementSettings AcknowledgementSettings { get; set; } = new X12AcknowledgementSettings();
        public X12EnvelopeSettings EnvelopeSettings { get; set; } = new X12EnvelopeSettings();
        public X12FramingSettings FramingSettings { get; set; } = new X12FramingSettings();
        public X12MessageFilter MessageFilter { get; set; } = new X12MessageFilter();
        public X12ProcessingSettings ProcessingSettings { get; set; } = new X12ProcessingSettings();
        public X12SchemaSettings SchemaSettings { get; set; } = new X12SchemaSettings();
        public X12SecuritySettings SecuritySettings { get; set; } = new X12SecuritySettings();
        public X12ValidationSettings ValidationSettings { get; set; } = new X12ValidationSettings();
    }

    public class X12AcknowledgementSettings
    {
        public bool NeedTechnicalAcknowledgement { get; set; }
        public bool NeedFunctionalAcknowledgement { get; set; }
        public bool NeedImplementationAcknowledgement { get; set; }
        public bool NeedLoopForValidMessages { get; set; }
        public bool BatchTechnicalAcknowledgements { get; set; }
        public bool BatchFunctionalAcknowledgements { get; set; }
        public bool GeneratePatAK901 { get; set; }
        public string FunctionalAcknowledgementVersion { get; set; }
        public string ImplementationAcknowledgementVersion { get; set; }
        public bool SendSynchronousAcknowledgement { get; set; }
        public long AcknowledgementControlNumberLowerBound { get; set; }
        public long AcknowledgementControlNumberUpperBound { get; set; }
        public bool AcknowledgementControlNumberRollover { get; set; }
    }

    public class X12EnvelopeSettings
    {
        public List<X12EnvelopeOverrides> Overrides { get; } = new List<X12EnvelopeOverrides>();
        public string ControlVersionNumber { get; set; } = "00401";
        public string UsageIndicator { get; set; } = "Production";
        public int ControlStandardsId { get; set; }
        public bool UseControlStandardsIdAsRepetitionCharacter { get; set; }
        public string GroupHeaderVersion { get; set; }
        public string FunctionalGroupId { get; set; }
        public long InterchangeControlNumberLowerBound { get; set; }
        public long InterchangeControlNumberUpperBound { get; set; }
        public bool InterchangeControlNumberRollover { get; set; }
        public long GroupControlNumberLowerBound { get; set; }
        public long GroupControlNumberUpperBound { get; set; }
        public bool GroupControlNumberRollover { get; set; }
        public long TransactionSetControlNumberLowerBound { get; set; }
        public long TransactionSetControlNumberUpperBound { get; set; }
        public bool TransactionSetControlNumberRollover { get; set; }
        public string TransactionSetControlNumberPrefix { get; set; }
        public string TransactionSetControlNumberSuffix { get; set; }
        public bool OverwriteExistingTransactionSetControlNumber { get; set; }

        public IList<X12EnvelopeOverrides> GetOverrides() => Overrides;
    }

    public class X12EnvelopeOverrides
    {
        public string MessageId { get; set; }
        public string ProtocolVersion { get; set; }
        public string TargetNamespace { get; set; }
        public string HeaderVersion { get; set; }
        public string FunctionalIdentifierCode { get; set; }
        public string ResponsibleAgencyCode { get; set; }
        public string SenderApplicationId { get; set; }
        public string ReceiverApplicationId { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    public class X12FramingSettings
    {
        public string CharacterSet { get; set; } = "Basic";
        public int DataElementSeparator { get; set; }
        public int ComponentSeparator { get; set; }
        public int SegmentTerminator { get; set; }
        public string SegmentTerminatorSuffix { get; set; } = "None";
        public int ReplaceChar { get; set; }
        public bool ReplaceSeparatorsInPayload { get; set; }
    }

    public class X12MessageFilter
    {
        public List<X12MessageIdentifier> FilterMessages { get; } = new List<X12MessageIdentifier>();
        public string MessageFilterType { get; set; } = "Exclude";

        public IList<X12MessageIdentifier> GetFilterMessages() => FilterMessages;
    }

    public class X12MessageIdentifier
    {
        public string MessageId { get; set; }
    }

    public class X12ProcessingSettings
    {
        public bool PreserveInterchange { get; set; }
        public bool SuspendInterchangeOnError { get; set; }
        public bool MaskSecurityInfo { get; set; }
        public bool ConvertImpliedDecimal { get; set; }
        public bool CreateEmptyXmlTagsForTrailingSeparators { get; set; }
    }

    public class X12SchemaSettings
    {
        public List<X12SchemaOverrides> Overrides { get; } = new List<X12SchemaOverrides>();
        public string TargetNamespace { get; set; }

        public IList<X12SchemaOverrides> GetOverrides() => Overrides;
    }

    public class X12SchemaOverrides
    {
        public string MessageId { get; set; }
        public string SenderApplicationId { get; set; }
        public string TargetNamespace { get; set; }
    }

    public class X12SecuritySettings
    {
        public string AuthorizationQualifier { get; set; } = "00";
        public string AuthorizationValue { get; set; }
        public string SecurityQualifier { get; set; } = "00";
        public string PasswordValue { get; set; }
    }

    public class X12ValidationSettings
    {
        public List<X12ValidationOverrides> Overrides { get; } = new List<X12ValidationOverrides>();
        public bool CheckDuplicateInterchangeControlNumber { get; set; }
        public bool CheckDuplicateGroupControlNumber { get; set; }
        public bool CheckDuplicateTransactionSetControlNumber { get; set; }
        public int InterchangeControlNumberValidityPeriod { get; set; }

        public IList<X12ValidationOverrides> GetOverrides() => Overrides;
    }

    public class X12ValidationOverrides
    {
        public string MessageId { get; set; }
        public bool ValidateEDITypes { get; set; }
        public bool ValidateXSDTypes { get; set; }
        public bool AllowLeadingAndTrailingSpacesAndZeroes { get; set; }
        public bool TrimLeadingAndTrailingSpacesAndZeroes { get; set; }
        public string TrailingSeparatorPolicy { get; set; }
    }

    public class EDIFACTProtocolSettings : ProtocolSettings
    {
        public EDIFACTAcknowledgementSettings AcknowledgementSettings { get; set; } = new EDIFACTAcknowledgementSettings();
        public EDIFACTEnvelopeSettings EnvelopeSettings { get; set; } = new EDIFACTEnvelopeSettings();
        public EDIFACTFramingSettings FramingSettings { get; set; } = new EDIFACTFramingSettings();
        public EDIFACTMessageFilter MessageFilter { get; set; } = new EDIFACTMessageFilter();
        public EDIFACTProcessingSettings ProcessingSettings { get; set; } = new EDIFACTProcessingSettings();
        public EDIFACTSchemaSettings SchemaSettings { get; set; } = new EDIFACTSchemaSettings();
        public EDIFACTValidationSettings ValidationSettings { get; set; } = new EDIFACTValidationSettings();
    }

    public class EDIFACTAcknowledgementSettings
    {
        public bool NeedTechnicalAcknowledgement { get; set; }
        public bool NeedFunctionalAcknowledgement { get; set; }
        public bool NeedLoopForValidMessages { get; set; }
        public bool BatchTechnicalAcknowledgements { get; set; }
        public bool BatchFunctionalAcknowledgements { get; set; }
        public bool SendSynchronousAcknowledgement { get; set; }
        public long AcknowledgementControlNumberLowerBound { get; set; }
        public long AcknowledgementControlNumberUpperBound { get; set; }
        public bool AcknowledgementControlNumberRollover { get; set; }
        public string AcknowledgementControlNumberPrefix { get; set; }
        public string AcknowledgementControlNumberSuffix { get; set; }
    }

    public class EDIFACTEnvelopeSettings
    {
        public List<EDIFACTEnvelopeOverrides> Overrides { get; } = new List<EDIFACTEnvelopeOverrides>();
        public string ApplicationReferenceId { get; set; }
        public bool ApplyDelimiterStringAdvice { get; set; }
        public string CommunicationAgreementId { get; set; }
        public bool CreateGroupingSegments { get; set; }
        public bool IsTestInterchange { get; set; }
        public string ProcessingPriorityCode { get; set; }
        public string RecipientReferencePasswordValue { get; set; }
        public string RecipientReferencePasswordQualifier { get; set; }
        public string SenderReverseRoutingAddress { get; set; }
        public string ReceiverReverseRoutingAddress { get; set; }
        public string SenderInternalIdentification { get; set; }
        public string SenderInternalSubIdentification { get; set; }
        public string ReceiverInternalIdentification { get; set; }
        public string ReceiverInternalSubIdentification { get; set; }
        public string GroupMessageVersion { get; set; }
        public string GroupMessageRelease { get; set; }
        public string GroupApplicationSenderId { get; set; }
        public string GroupAssociationAssignedCode { get; set; }
        public long InterchangeControlNumberLowerBound { get; set; }
        public long InterchangeControlNumberUpperBound { get; set; }
        public bool InterchangeControlNumberRollover { get; set; }
        public string InterchangeControlNumberPrefix { get; set; }
        public string InterchangeControlNumberSuffix { get; set; }
        public long GroupControlNumberLowerBound { get; set; }
        public long GroupControlNumberUpperBound { get; set; }
        public bool GroupControlNumberRollover { get; set; }
        public string GroupControlNumberPrefix { get; set; }
        public string GroupControlNumberSuffix { get; set; }
        public long TransactionSetControlNumberLowerBound { get; set; }
        public long TransactionSetControlNumberUpperBound { get; set; }
        public bool TransactionSetControlNumberRollover { get; set; }
        public string TransactionSetControlNumberPrefix { get; set; }
        public string TransactionSetControlNumberSuffix { get; set; }
        public bool OverwriteExistingTransactionSetControlNumber { get; set; }

        public IList<EDIFACTEnvelopeOverrides> GetOverrides() => Overrides;
    }

    public class EDIFACTEnvelopeOverrides
    {
        public string MessageId { get; set; }
        public string MessageVersion { get; set; }
        public string MessageRelease { get; set; }
        public string MessageAssociationAssignedCode { get; set; }
        public string TargetNamespace { get; set; }
        public string FunctionalGroupId { get; set; }
        public string SenderApplicationQualifier { get; set; }
        public string SenderApplicationId { get; set; }
        public string ReceiverApplicationQualifier { get; set; }
        public string ReceiverApplicationId { get; set; }
        public string ControllingAgencyCode { get; set; }
        public string GroupHeaderMessageVersion { get; set; }
        public string GroupHeaderMessageRelease { get; set; }
        public string AssociationAssignedCode { get; set; }
        public string ApplicationPassword { get; set; }
    }

    public class EDIFACTFramingSettings
    {
        public string CharacterSet { get; set; }
        public string ProtocolVersion { get; set; }
        public int DataElementSeparator { get; set; }
        public int ComponentSeparator { get; set; }
        public int SegmentTerminator { get; set; }
        public string SegmentTerminatorSuffix { get; set; }
        public int ReleaseIndicator { get; set; }
        public int RepetitionSeparator { get; set; }
        public string DecimalPointIndicator { get; set; }
    }

    public class EDIFACTMessageFilter
    {
        public List<EDIFACTMessageIdentifier> FilterMessages { get; } = new List<EDIFACTMessageIdentifier>();
        public string MessageFilterType { get; set; }

        public IList<EDIFACTMessageIdentifier> GetFilterMessages() => FilterMessages;
    }

    public class EDIFACTMessageIdentifier
    {
        public string MessageId { get; set; }
    }

    public class EDIFACTProcessingSettings
    {
        public bool PreserveInterchange { get; set; }
        public bool SuspendInterchangeOnError { get; set; }
        public bool MaskSecurityInfo { get; set; }
        public bool UseDotAsDecimalSeparator { get; set; }
        public bool CreateEmptyXmlTagsForTrailingSeparators { get; set; }
    }

    public class EDIFACTSchemaSettings
    {
        public List<EDIFACTSchemaOverrides> Overrides { get; } = new List<EDIFACTSchemaOverrides>();
        public string TargetNamespace { get; set; }

        public IList<EDIFACTSchemaOverrides> GetOverrides() => Overrides;
    }

    public class EDIFACTSchemaOverrides
    {
        public string MessageId { get; set; }
        public string ApplicationSenderID { get; set; }
        public string ApplicationSenderQualifier { get; set; }
        public string MessageVersion { get; set; }
        public string MessageRelease { get; set; }
        public string AssociationAssignedCode { get; set; }
        public string TargetNamespace { get; set; }
    }

    public class EDIFACTValidationSettings
    {
        public List<EDIFACTValidationOverrides> Overrides { get; } = new List<EDIFACTValidationOverrides>();
        public bool CheckDuplicateInterchangeControlNumber { get; set; }
        public bool CheckDuplicateGroupControlNumber { get; set; }
        public bool CheckDuplicateTransactionSetControlNumber { get; set; }
        public int InterchangeControlNumberValidityPeriod { get; set; }

        public IList<EDIFACTValidationOverrides> GetOverrides() => Overrides;
    }

    public class EDIFACTValidationOverrides
    {
        public string MessageId { get; set; }
        public bool ValidateEDITypes { get; set; }
        public bool ValidateXSDTypes { get; set; }
        public bool AllowLeadingAndTrailingSpacesAndZeroes { get; set; }
        public bool TrimLeadingAndTrailingSpacesAndZeroes { get; set; }
        public string TrailingSeparatorPolicy { get; set; }
    }

    public class AS2ProtocolSettings : ProtocolSettings
    {
        public AS2ConnectionSettings AcknowledgementConnectionSettings { get; set; } = new AS2ConnectionSettings();
        public AS2ConnectionSettings MessageConnectionSettings { get; set; } = new AS2ConnectionSettings();
        public AS2EnvelopeSettings EnvelopeSettings { get; set; } = new AS2EnvelopeSettings();
        public AS2ErrorSettings ErrorSettings { get; set; } = new AS2ErrorSettings();
        public AS2MDNSettings MDNSettings { get; set; } = new AS2MDNSettings();
        public AS2SecuritySettings SecuritySettings { get; set; } = new AS2SecuritySettings();
        public AS2ValidationSettings ValidationSettings { get; set; } = new AS2ValidationSettings();
    }

    public class AS2ConnectionSettings
    {
        public bool IgnoreCertificateNameMismatch { get; set; }
        public bool UnfoldHttpHeaders { get; set; }
        public bool HttpExpect100ContinueSupported { get; set; }
        public bool KeepHttpConnectionAlive { get; set; }
    }

    public class AS2EnvelopeSettings
    {
        public string MessageContentType { get; set; }
        public bool TransmitFileNameInMimeHeader { get; set; }
        public bool AutogenerateFileName { get; set; }
        public string FileNameTemplate { get; set; }
        public bool SuspendMessageOnFileNameGenerationError { get; set; }
    }

    public class AS2ErrorSettings
    {
        public bool SuspendDuplicateMessage { get; set; }
        public bool ResendIfMDNNotReceived { get; set; }
        public TimeSpan MinimumResendInterval { get; set; }
        public int MaximumResendAttempts { get; set; }
        public TimeSpan ResendTimeout { get; set; }
        public TimeSpan HttpRetryTimeout { get; set; }
        public bool OverrideSendPort { get; set; }
        public TimeSpan MinimumHttpRetryInterval { get; set; }
        public int MaximumHttpRetryAttempts { get; set; }
    }

    public class AS2MDNSettings
    {
        public bool NeedMDN { get; set; }
        public bool SignMDN { get; set; }
        public bool SendMDNAsynchronously { get; set; }
        public bool SendInboundMDNToMessageBox { get; set; }
        public bool SignOutboundMDNIfOptional { get; set; }
        public string MicHashingAlgorithm { get; set; }
        public string MDNText { get; set; }
        public Uri ReceiptDeliveryUrl { get; set; }
        public string DispositionNotificationTo { get; set; }
    }

    public class AS2SecuritySettings
    {
        public string SigningCertificateName { get; set; }
        public string SigningCertificateThumbprint { get; set; }
        public bool OverrideGroupSigningCertificate { get; set; }
        public bool EnableNRRForInboundEncodedMessages { get; set; }
        public bool EnableNRRForInboundDecodedMessages { get; set; }
        public bool EnableNRRForOutboundMDN { get; set; }
        public bool EnableNRRForOutboundEncodedMessages { get; set; }
        public bool EnableNRRForOutboundDecodedMessages { get; set; }
        public bool EnableNRRForInboundMDN { get; set; }
    }

    public class AS2ValidationSettings
    {
        public bool OverrideMessageProperties { get; set; }
        public bool MessageSigned { get; set; }
        public bool MessageEncrypted { get; set; }
        public bool MessageCompressed { get; set; }
        public bool CheckDuplicateMessage { get; set; }
        public int InterchangeDuplicatesValidity { get; set; }
        public bool CheckCertificateRevocationListOnSend { get; set; }
        public bool CheckCertificateRevocationListOnReceive { get; set; }
        public string EncryptionAlgorithm { get; set; }
    }
}

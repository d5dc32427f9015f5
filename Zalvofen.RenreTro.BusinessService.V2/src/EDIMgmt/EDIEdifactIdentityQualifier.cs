/*
 * Enumerates EDIFACT identity qualifier codes, pairing each member with a DescriptionAttribute
 * whose text starts with the code, a hyphen, and a label. System.ComponentModel is imported here
 * only for that attribute. Every member has a distinct value, so an integer maps back to at most
 * one member. Numeric codes can be recovered by casting a member, while letter codes appear only
 * in the description text.
 */
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIEdifactIdentityQualifier enumerator
    /// The EDIEdifactIdentityQualifier enumerator provides the different EDIFACT identity qualifier values
    /// </summary>
    internal enum EDIEdifactIdentityQualifier
    {
        /// <summary>
        /// Members are listed by the text order of their codes, not by value. Each numeric code
        /// matches its value, while letter codes get values of 1000 and up.
        /// </summary>
        [Description("1-D-U-N-S (Dun & Bradstreet) ")]
        DUNSDunBradstreet = 1,

        /// <summary>
        /// Text order puts "103" between "1" and "12", since the second characters compare as '0'
        /// before '2'.
        /// </summary>
        [Description("103-TW, Trade-van")]
        TWTradevan = 103,

        [Description("12-Telephone Number")]
        TelephoneNumber = 12,

        [Description("128-CH, BCNR (Swiss Clearing Bank Number)")]
        CHBCNRSwissClearingBankNumber = 128,

        [Description("129-CH, BPI (Swiss Business Partner Identification)")]
        CHBPISwissBusinessPartnerIdentification = 129,

        [Description("14-EAN (European Article Numbering Association)")]
        EANEuropeanArticleNumberingAssociation = 14,

        /// <summary>
        /// Codes 144 to 148 run consecutively, so each of these values is one above the previous
        /// member's.
        /// </summary>
        [Description("144-US, DoDAAC (Department of Defense Activity Address Code)")]
        USDoDAACDepartmentofDefenseActivityAddressCode = 144,

        [Description("145-FR, DGCP (Direction Generale de la Comptavilite Publique)")]
        FRDGCPDirectionGeneraledelaComptavilitePublique = 145,

        [Description("146-DGI (Direction Generale des Impots)")]
        DGIDirectionGeneraledesImpots = 146,

        [Description("147-JP, JIPDEC/ECPC (Japan Information Processing Developement Corporation / Electronic Commerce Promotion Center)")]
        JPJIPDECECPCJapanInformationProcessingDevelopementCorporationElectronicCommercePromotionCenter = 147,

        [Description("148-ITU (INternational Telecommunications Union) Data Network Identification Code (DNIC)")]
        ITUINternationalTelecommunicationsUnionDataNetworkIdentificationCodeDNIC = 148,

        [Description("18-AIAG (Automotive Industry Action Group)")]
        AIAGAutomotiveIndustryActionGroup = 18,

        /// <summary>
        /// The description holds a second hyphen, yet the code is still the text before the first
        /// one, 22. This entry is separate from INSEE, whose value is 5.
        /// </summary>
        [Description("22-INSEE (Institut National da la Statistique et des Etudes Economiques) - SIREN")]
        SIREN = 22,

        [Description("30-ISO 6523: Organization Identification")]
        OrganizationIdentification = 30,

        [Description("31-DIN (Deutsches Institut fuer Normung)")]
        DeutschesInstitutfuerNormung = 31,

        [Description("33-BfA (Bundesversicherungsanstalt fuer Angestellte)")]
        BfA = 33,

        [Description("34-National Statistical Agency")]
        NationalStatisticalAgency = 34,

        /// <summary>
        /// Single-digit codes such as 4 sort after 34 because '4' follows '3' as a first character.
        /// </summary>
        [Description("4-IATA (International Air Transport Association)")]
        IATA = 4,

        [Description("5-INSEE (Institut National de la Statistique et des Etudes Economiques)")]
        INSEE = 5,

        [Description("51-GEIS (General Electric Information Services)")]
        GEIS = 51,

        [Description("53-Datenzentrale des Einzelhandels")]
        DatenzentraledesEinzelhandels = 53,

        [Description("54-Bundesverband der Deutschen Baustiffhaendler")]
        BundesverbandderDeutschenBaustiffhaendler = 54,

        [Description("55-Bank Identifier Code")]
        BankIdentifierCode = 55,

        /// <summary>
        /// This description ends with a space, as do those for codes 1, 58, 63, 65 and 86, so exact
        /// matches against the text must include it.
        /// </summary>
        [Description("57-KTNet (Korea Trade Network Services ) ")]
        KTNet = 57,

        [Description("58-UPU (Universal Postal Union) ")]
        UPU = 58,

        [Description("59-ODETTE (Organization for Data Exchange through Tele- Transmissions in Europe)")]
        ODETTE = 59,

        /// <summary>
        /// SCAC has the value 61, matching its description, so it stays distinct from ODETTE.
        /// </summary>
        [Description("61-SCAC (Standard Carrier Alpha Code)")]
        SCAC = 61,

        [Description("63-ECA (Electronic Commerce Australia) ")]
        ECA = 63,

        [Description("65-TELEBOX 400 (Deutsche Telekom) ")]
        TELEBOX = 65,

        /// <summary>
        /// Code 8 follows 65 in text order, since '8' sorts after '6'.
        /// </summary>
        [Description("8-UCC Communication ID (Uniform Code Council Communications)")]
        UniformCodeCouncilCommunications = 8,

        [Description("80-NHS (National Health Service)")]
        NHS = 80,

        [Description("82-Statense Teleforvaltning")]
        StatenseTeleforvaltning = 82,

        [Description("84-Athens Chamber of Commerce")]
        AthensChamberofCommerce = 84,

        [Description("85-Swiss Chamber of Commerce")]
        SwissChamberofCommerce = 85,

        [Description("86-US Council for International Business ")]
        USCouncilforInternationalBusiness = 86,

        [Description("87-National Federation of Chambers of Commerce and Industry")]
        NationalFederationofChambersofCommerceandIndustry = 87,

        [Description("89-Association of British Chambers of Commerce")]
        AssociationofBritishChambersofCommerce = 89,

        /// <summary>
        /// Code 9 is the D-U-N-S variant with a four digit suffix and is a separate member from
        /// code 1. It is listed after "89-" because '9' sorts after '8'.
        /// </summary>
        [Description("9-D-U-N-S (Dun & Bradstreet) with 4 digit suffix")]
        DunBradstreet = 9,

        /// <summary>
        /// "90" follows "9" because, with the same prefix, the longer string sorts after the
        /// shorter one.
        /// </summary>
        [Description("90-SITA (Societe Internationale de Telecommunication)")]
        SITA = 90,

        [Description("91-Assigned by seller or seller's agent")]
        Assignedbyselleragent = 91,

        [Description("92-Assigned by buyer or buyer's agent")]
        Assignedbybuyersgent = 92,

        /// <summary>
        /// Codes that are not numbers get values of 1000 and up so they cannot collide with numeric
        /// codes. UnSpecified = 0 is the not-valued entry.
        /// </summary>
        [Description("BT-Biz Talk EDI Identity (Deprecated)")]
        BizTalkEDIIdentity = 1001,

        /// <summary>
        /// Z01 takes 1002 even though it sorts before ZZZ, so letter-code values do not follow the
        /// listing order.
        /// </summary>
        [Description("Z01-Vehicle registration number")]
        VehicleRegistrationNumber = 1002,

        /// <summary>
        /// ZZZ holds the lowest letter-code value, 1000, while being listed last of the three
        /// letter codes.
        /// </summary>
        [Description("ZZZ-Mutually Defined")]
        MutuallyDefined = 1000,

        /// <summary>
        /// Zero is kept for the not-valued entry, because no numeric code here is 0.
        /// </summary>
        [Description("<NotValued>")]
        UnSpecified = 0
    }
}

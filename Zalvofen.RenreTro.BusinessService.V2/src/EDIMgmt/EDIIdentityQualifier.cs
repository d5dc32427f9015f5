/*
 * Lists the X12 identity qualifiers. Each member carries a Description whose text begins with the
 * qualifier code, a hyphen and a label. Members are declared in the order their description text
 * sorts as strings, not in numeric order. The numbering has gaps, so only the listed values cast
 * to named members. The type is internal, so only code in this assembly can use it.
 */
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIIdentityQualifier enumerator
    /// The EDIIdentityQualifier enumerator provides the different X12 identity qualifier values
    /// </summary>
    internal enum EDIIdentityQualifier
    {
        /// <summary>
        /// The code in the description ends at the first hyphen, not the last; "1-D-U-N-S" yields
        /// "1" when the text is split on its first hyphen.
        /// </summary>
        [Description("1-D-U-N-S (Dun & Bradstreet) ")]
        DUNSDunBradstreet = 1,

        [Description("10-Department of Defense")]
        DepartmentofDefense = 10,

        [Description("11-Drug Enforcement Administrarion")]
        DrugEnforcementAdministrarion = 11,

        [Description("12-Telephone Number")]
        TelephoneNumber = 12,

        [Description("13-UCS Code")]
        UCSCode = 13,

        [Description("14-Duns Plus Suffix")]
        DunsPlusSuffix = 14,

        [Description("15-Petroleum Accountants Society of Canada Company Code ")]
        PetroleumAccountantsSocietyofCanadaCompanyCode = 15,

        [Description("16-D&B D-U-N-S Number plus 4-character suffix")]
        DBDUNSNumberpluscharactersuffix = 165,

        [Description("17-American Bankers Association")]
        AmericanBankersAssociation = 17,

        [Description("18-Association of American Railroads(AAR) Standard Distribution Code")]
        AssociationofAmericanRailroadsAARStandardDistributionCode = 18,

        [Description("19-EDI Council of Australia (EDICA) Communications ID Number")]
        EDICouncilofAustraliaEDICACommunicationsIDNumber = 19,

        /// <summary>
        /// This "2-" entry follows "19-" because the declarations sort by text. Enum.GetValues
        /// returns members ordered by value, so a list built from it starts 1, 2, 3, 4, 7, 8, 9, 10
        /// rather than following this declaration order.
        /// </summary>
        [Description("2-SCAC (Standards Carrier Alpha Code) (X12)")]
        SCACStandardsCarrierAlphaCodeX12 = 2,

        [Description("20-Health Industry Number")]
        HealthIndustryNumber = 20,

        [Description("21-Integrated Postsecondary Education Data System, or(IPEDS)")]
        IntegratedPostsecondaryEducationDataSystemorIPEDS = 21,

        [Description("22-Federal Interagency Commission on Education, or FICE")]
        FederalInteragencyCommissiononEducationorFICE = 22,

        [Description("23-National Center for Education Statistics Common Core of Data Number for Pre-K-Grade 12 Institues, or NECS")]
        NationalCenterforEducationStatisticsCommonCoreofDataNumberforPreKGradeInstituesorNECS = 23,

        [Description("24-The College  Board's Admission Testing Program 4-Digit Code of Postsecondary Institutes, or ATP")]
        TheCollegeBoardsAdmissionTestingProgramDigitCodeofPostsecondaryInstitutesorATP = 24,

        /// <summary>
        /// Member names are the description text with digits, spaces and punctuation removed, so
        /// "4-Digit" appears in the name as "Digit". A name cannot be used to recover the numbers
        /// in its description.
        /// </summary>
        [Description("25-ACT, Inc 4-Digit Code of Postsecondary Institions")]
        ACTIncDigitCodeofPostsecondaryInstitions = 25,

        [Description("26-Statistics of Canada List of Postsecondary Institutions")]
        StatisticsofCanadaListofPostsecondaryInstitutions = 26,

        [Description("27-Health Care Financing Administration Carrier ID")]
        HealthCareFinancingAdministrationCarrierID = 27,

        [Description("28-Health Care Financing Administration Fiscal Interrnediary")]
        HealthCareFinancingAdministrationFiscalInterrnediary = 28,

        [Description("29-Health Care Financing Administration Medicare Provider")]
        HealthCareFinancingAdministrationMedicareProvider = 29,

        [Description("3-Federal Maritime Commision ")]
        FederalMaritimeCommision = 3,

        [Description("30-U.S Federal Tax Identification Number")]
        USFederalTaxIdentificationNumber = 30,

        [Description("31-Jurisdication Identification Number Plus 4 assigned by the International Association Boards and Commissions (IAIABC) ")]
        JurisdicationIdentificationNumberPlusassignedbytheInternationalAssociationBoardsandCommissionsIAIAB = 31,

        [Description("32-U.S Federal Employer Identification Number")]
        USFederalEmployerIdentificationNumber = 32,

        [Description("33-National Association of Insurance Commissioners Company Code (NAIC)")]
        NationalAssociationofInsuranceCommissionersCompanyCodeNAIC = 33,

        [Description("34-Medical Provider and Supplier Identification Number as assigned by individual State Medicaid in conjunction with Health Care Financing Administration(HCFA)")]
        MedicalProviderandSupplierIdentificationNumberasassignedbyindividualStateMedicaidinconjunctionwithHealthCareFinancingAdministrationHCF = 34,

        [Description("35-Statistics Canada Canadian College Student Information System Institution Codes")]
        StatisticsCanadaCanadianCollegeStudentInformationSystemInstitutionCodes = 35,

        [Description("36-Statistics Canada University Student Information System Institution Codes")]
        StatisticsCanadaUniversityStudentInformationSystemInstitutionCodes = 36,

        [Description("37-Society of Property Information Compilers and Analysts")]
        SocietyofPropertyInformationCompilersandAnalysts = 37,

        [Description("38-The College Board and ACT, Inc 6-Digit Code List of Secondary Institutions")]
        TheCollegeBoardandACTIncDigitCodeListofSecondaryInstitutions = 38,

        [Description("4-IATA (International Air Transport Association)")]
        IATAInternationalAirTransportAssociation = 4,

        /// <summary>
        /// No member has the value 5 or 6. Casting either number gives an unnamed value whose
        /// ToString returns just the digits.
        /// </summary>
        [Description("7-Global Location Number (GLN)")]
        GlibalLocationNumberGLN = 7,

        [Description("8-UCC Communications ID (Uniform Code Council Communications)")]
        UCCCommunicationsIDUniformCodeCouncilCommunications = 8,

        [Description("9-X. 121 (CCITT)")]
        XCCITT = 9,

        /// <summary>
        /// An enum value cannot hold a two-letter code, so ZZ and the codes below it are numbered
        /// 500 to 505 in declaration order. To turn one of these members back into its code text,
        /// read the part of the description before the first hyphen; the value will not give it.
        /// </summary>
        [Description("ZZ-Mutually Defined (X12)")]
        MutuallyDefinedX12 = 500,

        [Description("AM-Association Mexicana del Codigo de Producto (AMECOP) Communication ID ")]
        AssociationMexicanadelCodigodeProductoAMECOPCommunicationID = 501,

        /// <summary>
        /// The deprecated note exists only in the description text. No Obsolete attribute marks
        /// this member, so the compiler gives no warning when code uses it.
        /// </summary>
        [Description("BT-Biz Talk EDI Identity (Deprecated)")]
        BizTalkEDIIdentityDeprecated = 502,

        [Description("NR-National Retail Merchants Association")]
        NationalRetailMerchantsAssociation = 503,

        [Description("SA-User Identificatio Number as assigned by the Safety and Fitness Electronic Records (SAFER) System")]
        UserIdentificatioNumberasassignedbytheSafetyandFitnessElectronicRecordsSAFERSystem = 504,

        [Description("SN-Standard Address Number")]
        StandardAddressNumber = 505
    }
}

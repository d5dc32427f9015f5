/*
 * Gives each ASC X12 transaction set a named constant whose integer value is that set's numeric
 * identifier, so code can cast between a number such as 850 and a typed value. Each member except
 * FunctionalAcknowledgment carries a System.ComponentModel.Description whose text joins the number
 * and the set's title with a hyphen, for display or for lookup through reflection. The values are
 * sparse rather than contiguous and run from 100 to 998. Three four-digit members split the 837
 * health care claim into dental, institutional and professional forms, so not every value is a
 * three-digit X12 number.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// The enum is internal, so only code in this assembly can name it, and its underlying type is
    /// the default int. No member has the value 0, so default(EDIX12TransactionType) and an unset
    /// field hold a value with no name: ToString on it yields "0" and Enum.IsDefined returns false.
    /// ToString on a named member yields the member name, not the number. For example,
    /// EDIX12TransactionType.Invoice.ToString() gives "Invoice", while
    /// (int)EDIX12TransactionType.Invoice gives 810. A switch over this type needs a default branch
    /// to catch such unnamed values.
    /// </summary>
    internal enum EDIX12TransactionType
    {
        /// <summary>
        /// The attribute is written with its full namespace because the file has no using
        /// directives. Its text is a plain string literal that does not feed the integer value, so
        /// editing the text never changes the number cast from the member. Code reads it through
        /// reflection, for example typeof(EDIX12TransactionType).GetField(value.ToString())
        /// followed by GetCustomAttribute&lt;DescriptionAttribute&gt;(), and then takes the
        /// Description property. Casting the integer 100 back to the enum gives
        /// InsurancePlanDescription.
        /// </summary>
        [System.ComponentModel.Description("100-Insurance Plan Description ")]
        InsurancePlanDescription = 100,

        /// <summary>
        /// Member names squeeze the title into one identifier and keep small words such as "and" in
        /// lower case. Inserting a space before each capital letter therefore cannot rebuild the
        /// description: NameandAddressLists becomes "Nameand Address Lists" rather than "Name and
        /// Address Lists". For display text, read the Description attribute, not the member name.
        /// </summary>
        [System.ComponentModel.Description("101-Name and Address Lists ")]
        NameandAddressLists = 101,

        [System.ComponentModel.Description("102-Associated Data")]
        AssociatedData = 102,

        [System.ComponentModel.Description("103-Abandoned Property Flings")]
        AbandonedPropertyFlings = 103,

        [System.ComponentModel.Description("104-Air Shipment Information")]
        AirShipmentInformation = 104,

        [System.ComponentModel.Description("105-Business Entity Flings")]
        BusinessEntityFlings = 105,

        [System.ComponentModel.Description("106-Motor Carrier Rate Proposal")]
        MotorCarrierRateProposal = 106,

        [System.ComponentModel.Description("107-Request for Motor Carrier Rate Proposal ")]
        RequestforMotorCarrierRateProposal = 107,

        [System.ComponentModel.Description("108-Response to a Motor Carrier Rate Proposal ")]
        ResponsetoaMotorCarrierRateProposal = 108,

        [System.ComponentModel.Description("109-Vessel Content Details ")]
        VesselContentDetails = 109,

        [System.ComponentModel.Description("110-Air Freight Details and Invoice ")]
        AirFreightDetailsandInvoice = 110,

        [System.ComponentModel.Description("111-Individual Insurance Policy and Client Information")]
        IndividualInsurancePolicyandClientInformation = 111,

        [System.ComponentModel.Description("112-Property Damage Report ")]
        PropertyDamageReport = 112,

        [System.ComponentModel.Description("113-Election Campaign and Lobbyist Reporting ")]
        ElectionCampaignandLobbyistReporting = 113,

        /// <summary>
        /// The values jump from 113 to 120, and such gaps recur through the whole list. Casting an
        /// integer in a gap, such as (EDIX12TransactionType)114, succeeds without an exception but
        /// yields a value with no name: Enum.IsDefined returns false for it, ToString returns
        /// "114", and a reflection lookup of its field finds nothing. Code that turns an incoming
        /// transaction number into this type has to check IsDefined before it trusts the result.
        /// </summary>
        [System.ComponentModel.Description("120-Vehicle Shipping Order ")]
        VehicleShippingOrder = 120,

        [System.ComponentModel.Description("121-Vehicle Service ")]
        VehicleService = 121,

        [System.ComponentModel.Description("124-Vehicle Damage ")]
        VehicleDamage = 124,

        [System.ComponentModel.Description("125-Multilevel Railcar Load Details ")]
        MultilevelRailcarLoadDetails = 125,

        [System.ComponentModel.Description("126-Vehicle Application Advice ")]
        VehicleApplicationAdvice = 126,

        [System.ComponentModel.Description("127-Vehicle Baying Order ")]
        VehicleBayingOrder = 127,

        [System.ComponentModel.Description("128-Dealer Information ")]
        DealerInformation = 128,

        [System.ComponentModel.Description("129-Vehicle Carrier Rate Update ")]
        VehicleCarrierRateUpdate = 129,

        /// <summary>
        /// Parentheses and their contents are folded into the member name, so "(Transcript)" turns
        /// into the word Transcript. Because of this, Enum.Parse on the title text "Student
        /// Educational Record (Transcript)" fails. Only the identifier
        /// StudentEducationalRecordTranscript or the number 130 map back to this member.
        /// </summary>
        [System.ComponentModel.Description("130-Student Educational Record (Transcript) ")]
        StudentEducationalRecordTranscript = 130,

        /// <summary>
        /// The description text is the title of 130 with "Acknowledgment" appended. The enum itself
        /// holds no link between a document and its acknowledgment, so 130 and 131 are related only
        /// by their numbers and titles.
        /// </summary>
        [System.ComponentModel.Description("131-Student Educational Record (Transcript) Acknowledgment ")]
        StudentEducationalRecordTranscriptAcknowledgment = 131,

        [System.ComponentModel.Description("132-Human Resource Information ")]
        HumanResourceInformation = 132,

        [System.ComponentModel.Description("133-Educational Institution Record ")]
        EducationalInstitutionRecord = 133,

        /// <summary>
        /// The student-loan transactions are spread across the range, at 135, 139, 144 and 191,
        /// instead of sitting in one block. Code that groups members by subject cannot rely on a
        /// simple numeric range to do it.
        /// </summary>
        [System.ComponentModel.Description("135-Student Loan Application ")]
        StudentLoanApplication = 135,

        [System.ComponentModel.Description("138-Educational Testing and Prospect Request and Report")]
        EducationalTestingandProspectRequestandReport = 138,

        [System.ComponentModel.Description("139-Student Loan Guarantee Result ")]
        StudentLoanGuaranteeResult = 139,

        [System.ComponentModel.Description("140-Product Registration ")]
        ProductRegistration = 140,

        [System.ComponentModel.Description("141-Product Service Claim Response ")]
        ProductServiceClaimResponse = 141,

        [System.ComponentModel.Description("142-Product Service Claim ")]
        ProductServiceClaim = 142,

        [System.ComponentModel.Description("143-Product Service Notification ")]
        ProductServiceNotification = 143,

        [System.ComponentModel.Description("144-Student Loan Transfer and Status Verification ")]
        StudentLoanTransferandStatusVerification = 144,

        [System.ComponentModel.Description("146-Request for Student Educational Record (Transcript) ")]
        RequestforStudentEducationalRecordTranscript = 146,

        [System.ComponentModel.Description("147-Response to Request for Student Educational Record (Transcript) ")]
        ResponsetoRequestforStudentEducationalRecordranscript = 147,

        [System.ComponentModel.Description("148-Report of Injury, Illness or Incident ")]
        ReportofInjuryIllnessorIncident = 148,

        [System.ComponentModel.Description("149-Notice of Tax Adjustment or Assessment ")]
        NoticeofTaxAdjustmentorAssessment = 149,

        [System.ComponentModel.Description("150-Tax Rate Notification ")]
        TaxRateNotification = 150,

        /// <summary>
        /// The description starts with a space before the number. A caller that takes the text
        /// before the first hyphen gets " 151". int.Parse under its default NumberStyles.Integer
        /// accepts leading and trailing white space, so that text parses to 151, but a plain string
        /// comparison with "151" does not match unless the text is trimmed first.
        /// </summary>
        [System.ComponentModel.Description(" 151-Electronic Filing of Tax Return Data Acknowledgment")]
        ElectronicFilingofTaxReturnDataAcknowledgment = 151,

        [System.ComponentModel.Description("152-Statistical Government Information ")]
        StatisticalGovernmentInformation = 152,

        [System.ComponentModel.Description("153-Unemployment Insurance Tax Claim or Charge Information ")]
        UnemploymentInsuranceTaxClaimorChargeInformation = 153,

        [System.ComponentModel.Description("154-Uniform Commercial Code Filing ")]
        UniformCommercialCodeFiling = 154,

        [System.ComponentModel.Description("155-Business Credit Report ")]
        BusinessCreditReport = 155,

        /// <summary>
        /// As with 151, the description starts with a space before "157". Parsing the number
        /// through int.Parse still gives 157. Equality or StartsWith checks on the raw text, such
        /// as StartsWith("157"), return false for this member.
        /// </summary>
        [System.ComponentModel.Description(" 157-Notice of Power of Attorney")]
        NoticeofPowerofAttorney = 157,

        /// <summary>
        /// The description text also begins with a space, here before "158". Any code that reads
        /// the numeric code out of the description should trim the text first, and then it gets the
        /// same result as casting the member, which gives 158.
        /// </summary>
        [System.ComponentModel.Description(" 158-Tax Jurisdiction Sourcing")]
        TaxJurisdictionSourcing = 158,

        [System.ComponentModel.Description("159-Motion Picture Booking Confirmation ")]
        MotionPictureBookingConfirmation = 159,

        [System.ComponentModel.Description("160-Transportation Automatic Equipment Identification ")]
        TransportationAutomaticEquipmentIdentification = 160,

        [System.ComponentModel.Description("161-Train Sheet ")]
        TrainSheet = 161,

        [System.ComponentModel.Description("163-Transportation Appoinment Schedule Information ")]
        TransportationAppoinmentScheduleInformation = 163,

        [System.ComponentModel.Description("170-Revenue Receipts Statement ")]
        RevenueReceiptsStatement = 170,

        [System.ComponentModel.Description("175-Court and Law Enforcement Notice ")]
        CourtandLawEnforcementNotice = 175,

        /// <summary>
        /// The member name keeps the upper-case "TYPE" from its title, so ToString gives
        /// "CourtSubmissionTYPE". Enum.Parse compares case-sensitively by default, so parsing
        /// "CourtSubmissionType" throws ArgumentException. It succeeds only when the ignoreCase
        /// overload is called with true, or when the exact spelling is used.
        /// </summary>
        [System.ComponentModel.Description("176-Court Submission TYPE ")]
        CourtSubmissionTYPE = 176,

        [System.ComponentModel.Description("179-Environmental Compliance Reporting ")]
        EnvironmentalComplianceReporting = 179,

        [System.ComponentModel.Description("180-Return Merchandise Authorization and Notification")]
        ReturnMerchandiseAuthorizationandNotification = 180,

        [System.ComponentModel.Description("185-Royalty Regulatory Report ")]
        RoyaltyRegulatoryReport = 185,

        [System.ComponentModel.Description("186-Insurance Underwriting Requirements Reporting ")]
        InsuranceUnderwritingRequirementsReporting = 186,

        [System.ComponentModel.Description("187-Premium Audit Request and Return ")]
        PremiumAuditRequestandReturn = 187,

        [System.ComponentModel.Description("188-Educational Course Inventory ")]
        EducationalCourseInventory = 188,

        [System.ComponentModel.Description("189-Application for Admission to Educational Institutions ")]
        ApplicationforAdmissiontoEducationalInstitutions = 189,

        [System.ComponentModel.Description("190-Student Enrollment Verification ")]
        StudentEnrollmentVerification = 190,

        [System.ComponentModel.Description("191-Student Loan Pre-Claims and Claims ")]
        StudentLoanPreClaimsandClaims = 191,

        [System.ComponentModel.Description("194-Grant or Assistance Application ")]
        GrantorAssistanceApplication = 194,

        /// <summary>
        /// Here the abbreviation inside the parentheses stays in the identifier, so the name
        /// contains "FCC" in upper case, in the middle of the word. Casting 195 returns this
        /// member. Its ToString result is the full identifier, which is long enough to matter where
        /// names are shown in fixed-width columns.
        /// </summary>
        [System.ComponentModel.Description("195-Federal Communications Commission (FCC) License Application ")]
        FederalCommunicationsCommissionFCCLicenseApplication = 195,

        [System.ComponentModel.Description("196-Contractor Cost Data Reporting ")]
        ContractorCostDataReporting = 196,

        [System.ComponentModel.Description("197-Real Estate Title Evidence ")]
        RealEstateTitleEvidence = 197,

        [System.ComponentModel.Description("198-Loan Verification Information ")]
        LoanVerificationInformation = 198,

        [System.ComponentModel.Description("199-Real Estate Settlement Information ")]
        RealEstateSettlementInformation = 199,

        /// <summary>
        /// Numbers 200 to 206 hold mortgage and real-estate sets, yet 204 inside that run is a
        /// motor carrier load tender. The numbering follows the X12 transaction set identifiers,
        /// not a grouping by subject, so a range check such as "value between 200 and 206" does not
        /// select only mortgage documents.
        /// </summary>
        [System.ComponentModel.Description("200-Mortgage Credit Report ")]
        MortgageCreditReport = 200,

        [System.ComponentModel.Description("201-Residential Loan Application ")]
        ResidentialLoanApplication = 201,

        [System.ComponentModel.Description("202-Secondary Mortgage Market Loan Delivery ")]
        SecondaryMortgageMarketLoanDelivery = 202,

        [System.ComponentModel.Description("203-Secondary Mortgage Market Investor Report ")]
        SecondaryMortgageMarketInvestorReport = 203,

        [System.ComponentModel.Description("204-Motor Carrier Load Tender ")]
        MotorCarrierLoadTender = 204,

        [System.ComponentModel.Description("205-Mortgage Note ")]
        MortgageNote = 205,

        [System.ComponentModel.Description("206-Real Estate Inspection ")]
        RealEstateInspection = 206,

        /// <summary>
        /// Numbers 210 through 217 form a run of motor carrier documents, covering invoice, bill of
        /// lading, manifests, status and pickup. The run skips 218, so casting 218 produces an
        /// unnamed value.
        /// </summary>
        [System.ComponentModel.Description("210-Motor Carrier Freight Details and Invoice ")]
        MotorCarrierFreightDetailsandInvoice = 210,

        [System.ComponentModel.Description("211-Motor Carrier Bill of Lading ")]
        MotorCarrierBillofLading = 211,

        [System.ComponentModel.Description("212-Motor Carrier Delivery Trailer Manifest ")]
        MotorCarrierDeliveryTrailerManifest = 212,

        [System.ComponentModel.Description("213-Motor Carrier Shipment Status Inquiry ")]
        MotorCarrierShipmentStatusInquiry = 213,

        [System.ComponentModel.Description("214-Transportation Carrier Shipment Status Message ")]
        TransportationCarrierShipmentStatusMessage = 214,

        [System.ComponentModel.Description("215-Motor Carrier Pick-up Manifest ")]
        MotorCarrierPickupManifest = 215,

        [System.ComponentModel.Description("216-Motor Carrier Shipment Pick-up Notification ")]
        MotorCarrierShipmentPickupNotification = 216,

        [System.ComponentModel.Description("217-Motor Carrier Loading and Route Guide ")]
        MotorCarrierLoadingandRouteGuide = 217,

        [System.ComponentModel.Description("219-Logistics Service Request ")]
        LogisticsServiceRequest = 219,

        [System.ComponentModel.Description("220-Logistics Service Response ")]
        LogisticsServiceResponse = 220,

        [System.ComponentModel.Description("222-Cartage Work Assignment ")]
        CartageWorkAssignment = 222,

        /// <summary>
        /// The titles from 259 to 266 cover mortgage insurance and property records. The run is
        /// broken at 267 and 268 by life and annuity sets before the health care block starts at
        /// 269.
        /// </summary>
        [System.ComponentModel.Description("223-Consolidators Freight Bill and Invoice ")]
        ConsolidatorsFreightBill = 223,

        [System.ComponentModel.Description("224-Motor Carrier Summary Freight Bill Manifest ")]
        MotorCarrierSummaryFreightBillManifest = 224,

        [System.ComponentModel.Description("225-Response to a Cartage Work Assignment ")]
        ResponsetoaCartageWorkAssignment = 225,

        [System.ComponentModel.Description("227-Trailer Usage Report ")]
        TrailerUsageReport = 227,

        [System.ComponentModel.Description("228-Equipment Inspection Report ")]
        EquipmentInspectionReport = 228,

        [System.ComponentModel.Description("240-Motor Carrier Package Status ")]
        MotorCarrierPackageStatus = 240,

        [System.ComponentModel.Description("242-Data Status Tracking ")]
        DataStatusTracking = 242,

        [System.ComponentModel.Description("244-Product Source Information ")]
        ProductSourceInformation = 244,

        [System.ComponentModel.Description("245-Real Estate Tax Service Response")]
        RealEstateTaxServiceResponse = 245,

        [System.ComponentModel.Description("248-Account Assignment/Inquiry and Service/Status ")]
        AccountAssignmentInquiryandServiceStatus = 248,

        [System.ComponentModel.Description("249-Animal Toxicological Data ")]
        AnimalToxicologicalData = 249,

        [System.ComponentModel.Description("250-Purchase Order Shipment Management Document ")]
        PurchaseOrderShipmentManagementDocument = 250,

        [System.ComponentModel.Description("251-Pricing Support ")]
        PricingSupport = 251,

        [System.ComponentModel.Description("252-Insurance Producer Administration ")]
        InsuranceProducerAdministration = 252,

        [System.ComponentModel.Description("255-Underwriting Information Services ")]
        UnderwritingInformationServices = 255,

        [System.ComponentModel.Description("256-Periodic Compensation ")]
        PeriodicCompensation = 256,

        [System.ComponentModel.Description("259-Residential Mortgage Insurance Explanation of Benefits ")]
        ResidentialMortgageInsuranceExplanationofBenefits = 259,

        [System.ComponentModel.Description("260-Application for Mortgage Insurance Benefits ")]
        ApplicationforMortgageInsuranceBenefits = 260,

        [System.ComponentModel.Description("261-Real Estate Information Request ")]
        RealEstateInformationRequest = 261,

        [System.ComponentModel.Description("262-Real Estate Information Report ")]
        RealEstateInformationReport = 262,

        [System.ComponentModel.Description("263-Residential Mortgage Insurance Application Response ")]
        ResidentialMortgageInsuranceApplicationResponse = 263,

        [System.ComponentModel.Description("264-Mortgage Loan Default Status ")]
        MortgageLoanDefaultStatus = 264,

        [System.ComponentModel.Description("265-Real Estate Title Insurance Services Order ")]
        RealEstateTitleInsuranceServicesOrder = 265,

        [System.ComponentModel.Description("266-Mortgage or Property Record Change Notification ")]
        MortgageorPropertyRecordChangeNotification = 266,

        [System.ComponentModel.Description("267-Individual Life, Annuity and Disability Application ")]
        IndividualLifeAnnuityandDisabilityApplication = 267,

        [System.ComponentModel.Description("268-Annuity Activity ")]
        AnnuityActivity = 268,

        [System.ComponentModel.Description("269-Health Care Benefits Coordination Notification")]
        HealthCareBenefitsCoordinationNotification = 269,

        /// <summary>
        /// The titles show 270 as an inquiry and 271 as the matching information reply, just as 276
        /// and 277 form a request and its notification. The enum records no pairing between these
        /// members, so mapping a request to its reply has to be coded separately, for example as
        /// 270 to 271.
        /// </summary>
        [System.ComponentModel.Description("270-Eligibility, Coverage or Benefit Inquiry ")]
        EligibilityCoverageorBenefitInquiry = 270,

        [System.ComponentModel.Description("271-Eligibility, Coverage or Benefit Information ")]
        EligibilityCoverageorBenefitInformation = 271,

        [System.ComponentModel.Description("272-Property and Casualty Loss Notification ")]
        PropertyandCasualtyLossNotification = 272,

        [System.ComponentModel.Description("273-Insurance/Annuity Application Status ")]
        InsuranceAnnuityApplicationStatus = 273,

        [System.ComponentModel.Description("274-Health Care Provider Information ")]
        HealthCareProviderInformation = 274,

        [System.ComponentModel.Description("275-Patient Information ")]
        PatientInformation = 275,

        /// <summary>
        /// A claim status request (276) has its reply at 277, the next number. This matches the 270
        /// and 271 pattern, but it is not a rule across the list: 204 gets its response at 990, far
        /// away.
        /// </summary>
        [System.ComponentModel.Description("276-Health Care Claim Status Request ")]
        HealthCareClaimStatusRequest = 276,

        [System.ComponentModel.Description("277-Health Care Claim Status Notification ")]
        HealthCareClaimStatusNotification = 277,

        [System.ComponentModel.Description("278-Health Care Services Review Information ")]
        HealthCareServicesReviewInformation = 278,

        [System.ComponentModel.Description("280-Voter Registration Information ")]
        VoterRegistrationInformation = 280,

        [System.ComponentModel.Description("283-Tax or Fee Exemption Certification ")]
        TaxorFeeExemptionCertification = 283,

        /// <summary>
        /// Here the hyphen is followed by a space, so the title taken after the first hyphen is "
        /// Commercial Vehicle Safety Reports". Comparing that title with others, or using it as a
        /// dictionary key, needs Trim, or it will not equal "Commercial Vehicle Safety Reports".
        /// </summary>
        [System.ComponentModel.Description("284- Commercial Vehicle Safety Reports ")]
        CommercialVehicleSafetyReports = 284,

        [System.ComponentModel.Description("285-Commercial Vehicle Safety and Credentials Information Exchange ")]
        CommercialVehicleSafetyandCredentialsInformationExchange = 285,

        [System.ComponentModel.Description("286-Commercial Vehicle Credentials ")]
        CommercialVehicleCredentials = 286,

        [System.ComponentModel.Description("288-Wage Determination ")]
        WageDetermination = 288,

        [System.ComponentModel.Description("290-Cooperative Advertising Agreements")]
        CooperativeAdvertisingAgreements = 290,

        /// <summary>
        /// The ocean shipping sets run from 300 to 326. Their titles end in "(Ocean)", and the
        /// names turn that into a trailing "Ocean" word. A name suffix check therefore finds some
        /// of them (300, 301, 303, 310, 312, 313, 315, 323, 324, 361) but not 304, 309, 311, 317,
        /// 319, 322, 325 or 326, whose titles lack it.
        /// </summary>
        [System.ComponentModel.Description("300-Reservation (Booking Request) (Ocean) ")]
        ReservationBookingRequestOcean = 300,

        [System.ComponentModel.Description("301-Confirmation (Ocean) ")]
        ConfirmationOcean = 301,

        [System.ComponentModel.Description("303-Booking Cancellation (Ocean) ")]
        BookingCancellationOcean = 303,

        [System.ComponentModel.Description("304-Shipping Instructions ")]
        ShippingInstructions = 304,

        /// <summary>
        /// The periods in "U.S." are dropped from the identifier, which yields the prefix
        /// USCustoms. Casting 309 returns this member.
        /// </summary>
        [System.ComponentModel.Description("309-U.S. Customs Manifest ")]
        USCustomsManifest = 309,

        [System.ComponentModel.Description("310-Freight Receipt and Invoice (Ocean) ")]
        FreightReceiptandInvoiceOcean = 310,

        [System.ComponentModel.Description("311-Canadian Customs Information ")]
        CanadianCustomsInformation = 311,

        [System.ComponentModel.Description("312-Arrival Notice (Ocean) ")]
        ArrivalNoticeOcean = 312,

        [System.ComponentModel.Description("313-Shipment Status Inquiry (Ocean) ")]
        ShipmentStatusInquiryOcean = 313,

        [System.ComponentModel.Description("315-Status Details (Ocean) ")]
        StatusDetailsOcean = 315,

        [System.ComponentModel.Description("317-Delivery/Pickup Order ")]
        DeliveryPickupOrder = 317,

        [System.ComponentModel.Description("319-Terminal Information ")]
        TerminalInformation = 319,

        [System.ComponentModel.Description("322-Terminal Operations and Intermodal Ramp Activity ")]
        TerminalOperationsandIntermodalRampActivity = 322,

        [System.ComponentModel.Description("323-Vessel Schedule and Itinerary (Ocean) ")]
        VesselScheduleandItineraryOcean = 323,

        [System.ComponentModel.Description("324-Vessel Stow Plan (Ocean) ")]
        VesselStowPlanOcean = 324,

        [System.ComponentModel.Description("325-Consolidation of Goods In Container ")]
        ConsolidationofGoodsInContainer = 325,

        [System.ComponentModel.Description("326-Consignment Summary List ")]
        ConsignmentSummaryList = 326,

        /// <summary>
        /// Within the run from 350 to 359, the members 350 through 357 begin with the name prefix
        /// USCustoms, but 358 and 359 do not. The title of 359 still begins "U.S. Customs". A
        /// filter on the member name and a filter on the description text therefore select
        /// different sets here.
        /// </summary>
        [System.ComponentModel.Description("350-U.S. Customs Status Information ")]
        USCustomsStatusInformation = 350,

        [System.ComponentModel.Description("352-U.S. Customs Carrier General Order Status ")]
        USCustomsCarrierGeneralOrderStatus = 352,

        [System.ComponentModel.Description("353-U.S. Customs Events Advisory Details ")]
        USCustomsEventsAdvisoryDetails = 353,

        [System.ComponentModel.Description("354-U.S. Customs Automated Manifest Archive Status ")]
        USCustomsAutomatedManifestArchiveStatus = 354,

        [System.ComponentModel.Description("355-U.S. Customs Acceptance/Rejection ")]
        USCustomsAcceptanceRejection = 355,

        [System.ComponentModel.Description("356-U.S. Customs Permit to Transfer Request ")]
        USCustomsPermittoTransferRequest = 356,

        [System.ComponentModel.Description("357-U.S. Customs In-Bond Information ")]
        USCustomsInBondInformation = 357,

        [System.ComponentModel.Description("358-Customs Consist Information ")]
        CustomsConsistInformation = 358,

        [System.ComponentModel.Description("359-U.S. Customs Customer Profile Management ")]
        CustomsCustomerProfileManagement = 359,

        [System.ComponentModel.Description("361-Carrier Interchange Agreement (Ocean) ")]
        CarrierInterchangeAgreementOcean = 361,

        [System.ComponentModel.Description("362-Cargo Insurance Advice of Shipment ")]
        CargoInsuranceAdviceofShipment = 362,

        /// <summary>
        /// The rail documents occupy 404 through 494 with many gaps between them. For example, 405
        /// through 409 and 411 cast to unnamed values. A call to Enum.GetValues lists only the
        /// members declared here.
        /// </summary>
        [System.ComponentModel.Description("404-Rail Carrier Shipment Information ")]
        RailCarrierShipmentInformation = 404,

        [System.ComponentModel.Description("410-Rail Carrier Freight Details and Invoice ")]
        RailCarrierFreightDetailsandInvoice = 410,

        [System.ComponentModel.Description("412-Trailer or Container Repair Billing ")]
        TrailerorContainerRepairBilling = 412,

        [System.ComponentModel.Description("414-Rail Carhire Settlements ")]
        RailCarhireSettlements = 414,

        [System.ComponentModel.Description("417-Rail Carrier Waybill Interchange ")]
        RailCarrierWaybillInterchange = 417,

        /// <summary>
        /// This run ends the 400 range with rate and scale documents. The next member jumps to 500,
        /// so every integer from 495 to 499 has no name.
        /// </summary>
        [System.ComponentModel.Description("418-Rail Advance Interchange Consist ")]
        RailAdvancInterchangeConsist = 418,

        [System.ComponentModel.Description("419-Advance Car Disposition ")]
        AdvanceCarDisposition = 419,

        [System.ComponentModel.Description("420-Car Handling Information ")]
        CarHandlingInformation = 420,

        [System.ComponentModel.Description("421-Estimated Time of Arrival and Car Scheduling ")]
        EstimatedTimeofArrivalandCarScheduling = 421,

        [System.ComponentModel.Description("422-Shipper's Car Order ")]
        ShippersCarOrder = 422,

        [System.ComponentModel.Description("423-Rail Industrial Switch List ")]
        RailIndustrialSwitchList = 423,

        [System.ComponentModel.Description("424-Rail Carrier Services Settlement ")]
        RailCarrierServicesSettlement = 424,

        [System.ComponentModel.Description("425-Rail Waybill Request ")]
        RailWaybillRequest = 425,

        [System.ComponentModel.Description("426-Rail Revenue Waybill ")]
        RailRevenueWaybill = 426,

        [System.ComponentModel.Description("429-Railroad Retirement Activity ")]
        RailroadRetirementActivity = 429,

        [System.ComponentModel.Description("431-Railroad Station Master File ")]
        RailroadStationMasterFile = 431,

        [System.ComponentModel.Description("432-Rail Deprescription ")]
        RailDeprescription = 432,

        [System.ComponentModel.Description("433-Railroad Reciprocal Switch File ")]
        RailroadReciprocalSwitchFile = 433,

        [System.ComponentModel.Description("434-Railroad Mark Register Update Activity ")]
        RailroadMarkRegisterUpdateActivity = 434,

        [System.ComponentModel.Description("435-Standard Transportation Commodity Code (STCC) Master ")]
        StandardTransportationCommodityCodeSTCCMaster = 435,

        [System.ComponentModel.Description("436-Locomotive Information ")]
        LocomotiveInformation = 436,

        [System.ComponentModel.Description("437-Railroad Junctions and Interchanges Activity ")]
        RailroadJunctionsandInterchangesActivity = 437,

        [System.ComponentModel.Description("440-Shipment Weights ")]
        ShipmentWeights = 440,

        [System.ComponentModel.Description("451-Railroad Event Report ")]
        RailroadEventReport = 451,

        [System.ComponentModel.Description("452-Railroad Problem Log Inquiry or Advice ")]
        RailroadProblemLogInquiryorAdvice = 452,

        [System.ComponentModel.Description("453-Railroad Service Commitment Advice ")]
        RailroadServiceCommitmentAdvice = 453,

        [System.ComponentModel.Description("455-Railroad Parameter Trace Registration ")]
        RailroadParameterTraceRegistration = 455,

        [System.ComponentModel.Description("456-Railroad Equipment Inquiry or Advice ")]
        RailroadEquipmentInquiryorAdvice = 456,

        [System.ComponentModel.Description("460-Railroad Price Distribution Request or Response ")]
        RailroadPriceDistributionRequestorResponse = 460,

        [System.ComponentModel.Description("463-Rail Rate Reply ")]
        RailRateReply = 463,

        [System.ComponentModel.Description("466-Rate Request ")]
        RateRequest = 466,

        [System.ComponentModel.Description("468-Rate Docket Journal Log ")]
        RateDocketJournalLog = 468,

        [System.ComponentModel.Description("470-Railroad Clearance ")]
        RailroadClearance = 470,

        [System.ComponentModel.Description("475-Rail Route File Maintenance ")]
        RailRouteFileMaintenance = 475,

        [System.ComponentModel.Description("485-Ratemaking Action ")]
        RatemakingAction = 485,

        [System.ComponentModel.Description("486-Rate Docket Expiration ")]
        RateDocketExpiration = 486,

        [System.ComponentModel.Description("490-Rate Group Definition ")]
        RateGroupDefinition = 490,

        [System.ComponentModel.Description("492-Miscellaneous Rates ")]
        MiscellaneousRates = 492,

        [System.ComponentModel.Description("494-Rail Scale Rates ")]
        RailScaleRates = 494,

        /// <summary>
        /// The 500 range lists procurement, logistics and contract documents. Their descriptions
        /// follow the same "number-title" pattern as the rest, so a helper that splits at the first
        /// hyphen gives "500" and "Medical Event Reporting" for this member.
        /// </summary>
        [System.ComponentModel.Description("500-Medical Event Reporting")]
        MedicalEventReporting = 500,

        [System.ComponentModel.Description("501-Vendor Performance Review ")]
        VendorPerformanceReview = 501,

        [System.ComponentModel.Description("503-Pricing History ")]
        PricingHistory = 503,

        [System.ComponentModel.Description("504-Clauses and Provisions ")]
        ClausesandProvisions = 504,

        [System.ComponentModel.Description("511-Requisition")]
        Requisition = 511,

        [System.ComponentModel.Description("517-Material Obligation Validation")]
        MaterialObligationValidation = 517,

        [System.ComponentModel.Description("521-Income or Asset Offset")]
        IncomeorAssetOffset = 521,

        /// <summary>
        /// The title contains a hyphen of its own, in "Due-In". Splitting the description on every
        /// hyphen would yield three pieces, "527", "Material Due" and "In and Receipt", so code
        /// should cut only at the first hyphen, for example with IndexOf('-').
        /// </summary>
        [System.ComponentModel.Description("527-Material Due-In and Receipt")]
        MaterialDueInandReceipt = 527,

        [System.ComponentModel.Description("536-Logistics Reassignment")]
        LogisticsReassignment = 536,

        [System.ComponentModel.Description("540-Notice of Employment Status ")]
        NoticeofEmploymentStatus = 540,

        [System.ComponentModel.Description("561-Contract Abstract ")]
        ContractAbstract = 561,

        [System.ComponentModel.Description("567-Contract Completion Status ")]
        ContractCompletionStatus = 567,

        [System.ComponentModel.Description("568-Contract Payment Management Report ")]
        ContractPaymentManagementReport = 568,

        [System.ComponentModel.Description("601-U.S. Customs Export Shipment Information ")]
        USCustomsExportShipmentInformation = 601,

        [System.ComponentModel.Description("602-Transportation Services Tender ")]
        TransportationServicesTender = 602,

        [System.ComponentModel.Description("603-Transportation Equipment Registration")]
        TransportationEquipmentRegistration = 603,

        /// <summary>
        /// Values from 601 to 754 are sparse: 620, 625, 650, 715, 753 and 754 are the only members
        /// between 604 and 804. Casting any other integer in that stretch yields an unnamed value.
        /// </summary>
        [System.ComponentModel.Description("620-Excavation Communication ")]
        ExcavationCommunication = 620,

        [System.ComponentModel.Description("625-Well Information ")]
        WellInformation = 625,

        [System.ComponentModel.Description("650-Maintenance Service Order ")]
        MaintenanceServiceOrder = 650,

        [System.ComponentModel.Description("715-Intermodal Group Loading Plan ")]
        IntermodalGroupLoadingPlan = 715,

        [System.ComponentModel.Description("753-Routing and Carrier Instruction ")]
        RoutingandCarrierInstruction = 753,

        [System.ComponentModel.Description("754-Shipment Delivery Discrepancy Information ")]
        ShipmentDeliveryDiscrepancyInformation = 754,

        [System.ComponentModel.Description("805-Contract Pricing Proposal ")]
        ContractPricingProposal = 805,

        [System.ComponentModel.Description("806-Project Schedule Reporting ")]
        ProjectScheduleReporting = 806,

        /// <summary>
        /// The 800 range is the densest block, running from 805 to 896 and covering invoicing,
        /// payments, ordering, shipping and retail documents. Casting 810 gives Invoice, and
        /// Invoice.ToString() gives "Invoice".
        /// </summary>
        [System.ComponentModel.Description("810-Invoice ")]
        Invoice = 810,

        [System.ComponentModel.Description("811-Consolidated Service Invoice/Statement ")]
        ConsolidatedServiceInvoiceStatement = 811,

        [System.ComponentModel.Description("812-Credit/Debit Adjustment ")]
        CreditDebitAdjustment = 812,

        [System.ComponentModel.Description("813-Electronic Filing of Tax Return Data ")]
        ElectronicFilinofTaxReturnData = 813,

        [System.ComponentModel.Description("814-General Request, Response or Confirmation ")]
        GeneralRequestResponseorConfirmation = 814,

        [System.ComponentModel.Description("815-Cryptographic Service Message ")]
        CryptographicServiceMessage = 815,

        [System.ComponentModel.Description("816-Organizational Relationships")]
        OrganizationalRelationships = 816,

        [System.ComponentModel.Description("818-Commission Sales Report ")]
        CommissionSalesReport = 818,

        [System.ComponentModel.Description("819-Operating Expense Statement")]
        OperatingExpenseStatement = 819,

        /// <summary>
        /// Slashes in titles are dropped from the names, so "Payment Order/Remittance Advice"
        /// becomes PaymentOrderRemittanceAdvice. Parsing the title text with Enum.Parse therefore
        /// fails for this member and for the other slash titles nearby, such as 811, 812 and 832.
        /// </summary>
        [System.ComponentModel.Description("820-Payment Order/Remittance Advice ")]
        PaymentOrderRemittanceAdvice = 820,

        [System.ComponentModel.Description("821-Financial Information Reporting ")]
        FinancialInformationReporting = 821,

        [System.ComponentModel.Description("822-Account Analysis ")]
        AccountAnalysis = 822,

        [System.ComponentModel.Description("823-Lockbox ")]
        Lockbox = 823,

        [System.ComponentModel.Description("824-Application Advice ")]
        ApplicationAdvice = 824,

        [System.ComponentModel.Description("826-Tax Information Exchange ")]
        TaxInformationExchange = 826,

        [System.ComponentModel.Description("827-Financial Return Notice ")]
        FinancialReturnNotice = 827,

        [System.ComponentModel.Description("828-Debit Authorization ")]
        DebitAuthorization = 828,

        [System.ComponentModel.Description("829-Payment Cancellation Request ")]
        PaymentCancellatioRequest = 829,

        [System.ComponentModel.Description("830-Planning Schedule with Release Capability ")]
        PlanningSchedulewithReleaseCapability = 830,

        [System.ComponentModel.Description("831-Application Control Totals ")]
        ApplicationControlTotals = 831,

        [System.ComponentModel.Description("832-Price/Sales Catalog")]
        PriceSalesCatalog = 832,

        [System.ComponentModel.Description("833-Mortgage Credit Report Order ")]
        MortgageCreditReportOrder = 833,

        [System.ComponentModel.Description("834-Benefit Enrollment and Maintenance ")]
        BenefitEnrollmentandMaintenance = 834,

        [System.ComponentModel.Description("835-Health Care Claim Payment/Advice ")]
        HealthCareClaimPaymentAdvice = 835,

        [System.ComponentModel.Description("836-Procurement Notices ")]
        ProcurementNotices = 836,

        /// <summary>
        /// This is the plain 837 claim. Three variants follow it with the values 8371, 8372 and
        /// 8373, so a caller holding the raw X12 number 837 always gets this member from a cast and
        /// never one of the variants. Choosing a variant needs some input beyond the transaction
        /// number.
        /// </summary>
        [System.ComponentModel.Description("837-Health Care Claim ")]
        HealthCareClaim = 837,

        /// <summary>
        /// This value is not an X12 transaction number: the cast gives 8371. Integer division
        /// recovers the base set, since 8371 / 10 = 837, and 8371 % 10 = 1 identifies the variant.
        /// The description "837-D-Health Care Claim: Dental" has two hyphens. Cutting at the first
        /// one gives "837", and the next segment gives "D".
        /// </summary>
        [System.ComponentModel.Description("837-D-Health Care Claim: Dental ")]
        HealthCareClaimDental = 8371,

        /// <summary>
        /// The same scheme gives 8372, where 8372 / 10 = 837 and 8372 % 10 = 2. The letter after
        /// the first hyphen of the description is "I". Code that sends out a three-digit
        /// transaction identifier has to convert the value first, because writing (int)value
        /// directly would emit "8372".
        /// </summary>
        [System.ComponentModel.Description("837-I-Health Care Claim: Instititional ")]
        HealthCareClaimInstititional = 8372,

        /// <summary>
        /// The professional variant follows the same pattern: 8373 / 10 = 837 and 8373 % 10 = 3,
        /// with "P" after the first hyphen of its description. Of all the members, only the three
        /// variants have values above 998.
        /// </summary>
        [System.ComponentModel.Description("837-P-Health Care Claim: Professional ")]
        HealthCareClaimProfessional = 8373,

        /// <summary>
        /// The members are declared in numeric order apart from 8371 to 8373, which sit here beside
        /// 837. Enum.GetValues returns values sorted by their numbers rather than by declaration
        /// order, so those three come last in its result, after SetCancellation (998), and not
        /// between 837 and 838.
        /// </summary>
        [System.ComponentModel.Description("838-Trading Partner Profile ")]
        TradingPartnerProfile = 838,

        [System.ComponentModel.Description("839-Project Cost Reporting ")]
        ProjectCostReporting = 839,

        [System.ComponentModel.Description("840-Request for Quotation")]
        RequestforQuotation = 840,

        [System.ComponentModel.Description("841-Specifications/Technical Information ")]
        SpecificationsTechnicalInformation = 841,

        [System.ComponentModel.Description("842-Nonconformance Report ")]
        NonconformanceReport = 842,

        [System.ComponentModel.Description("843-Response to Request for Quotation")]
        ResponsetoRequestforQuotation = 843,

        [System.ComponentModel.Description("844-Product Transfer Account Adjustment ")]
        ProductTransferAccountAdjustment = 844,

        [System.ComponentModel.Description("845-Price Authorization Acknowledgment/Status")]
        PriceAuthorizationAcknowledgmentStatus = 845,

        [System.ComponentModel.Description("846-Inventory Inquiry/Advice")]
        InventoryInquiryAdvice = 846,

        [System.ComponentModel.Description("847-Material Claim")]
        MaterialClaim = 847,

        [System.ComponentModel.Description("848-Material Safety Data Sheet ")]
        MaterialSafetyDataSheet = 848,

        [System.ComponentModel.Description("849-Response to Product Transfer Account Adjustment ")]
        ResponsetoProductTransferAccountAdjustment = 849,

        [System.ComponentModel.Description("850-Purchase Order")]
        PurchaseOrder = 850,

        [System.ComponentModel.Description("851-Asset Schedule")]
        AssetSchedule = 851,

        [System.ComponentModel.Description("852-Product Activity Data ")]
        ProductActivityData = 852,

        /// <summary>
        /// The title here repeats the one for 753 word for word, and the name adds a trailing 2 so
        /// that the two identifiers differ. A reverse lookup that matches only the title after the
        /// hyphen finds both 753 and 853, while a match on the full description text, number
        /// included, finds exactly one.
        /// </summary>
        [System.ComponentModel.Description("853-Routing and Carrier Instruction ")]
        RoutingandCarrierInstruction2 = 853,

        /// <summary>
        /// The same holds for this member and 754. Both carry the title "Shipment Delivery
        /// Discrepancy Information", and only the number prefix in the description tells them
        /// apart. Building a dictionary keyed on the bare title would throw on the duplicate key.
        /// </summary>
        [System.ComponentModel.Description("854-Shipment Delivery Discrepancy Information ")]
        ShipmentDeliveryDiscrepancyInformation2 = 854,

        [System.ComponentModel.Description("855-Purchase Order Acknowledgment")]
        PurchaseOrderAcknowledgment = 855,

        [System.ComponentModel.Description("856-Ship Notice/Manifest")]
        ShipNoticeManifest = 856,

        [System.ComponentModel.Description("857-Shipment and Billing Notice")]
        ShipmentandBillingNotice = 857,

        [System.ComponentModel.Description("858-Shipment Information ")]
        ShipmentInformation = 858,

        [System.ComponentModel.Description("859-Freight Invoice ")]
        FreightInvoice = 859,

        /// <summary>
        /// The title itself contains " - ", so the description "860-Purchase Order Change Request -
        /// Buyer Initiated" has two hyphens. Cutting at the first hyphen only gives "860" and the
        /// full title. Splitting on every hyphen gives three parts, and the title comes out cut
        /// short.
        /// </summary>
        [System.ComponentModel.Description("860-Purchase Order Change Request - Buyer Initiated")]
        PurchaseOrderChangeRequestBuyerInitiated = 860,

        [System.ComponentModel.Description("861-Receiving Advice/Acceptance Certificate ")]
        ReceivingAdviceAcceptanceCertificate = 861,

        [System.ComponentModel.Description("862-Shipping Schedule ")]
        ShippingSchedule = 862,

        [System.ComponentModel.Description("863-Report of Test Results ")]
        ReportofTestResults = 863,

        [System.ComponentModel.Description("864-Text Message ")]
        TextMessage = 864,

        [System.ComponentModel.Description("865-Purchase Order Change Acknowledgment/Request - Seller Initiated")]
        PurchaseOrderChangeAcknowledgmentRequestSellerInitiated = 865,

        [System.ComponentModel.Description("866-Production Sequence ")]
        ProductionSequence = 866,

        [System.ComponentModel.Description("867-Product Transfer and Resale Report ")]
        ProductTransferandResaleReport = 867,

        [System.ComponentModel.Description("868-Electronic Form Structure ")]
        ElectronicFormStructure = 868,

        [System.ComponentModel.Description("869-Order Status Inquiry ")]
        OrderStatusInquiry = 869,

        [System.ComponentModel.Description("870-Order Status Report ")]
        OrderStatusReport = 870,

        [System.ComponentModel.Description("871-Component Parts Content ")]
        ComponentPartsContent = 871,

        [System.ComponentModel.Description("872-Residential Mortgage Insurance Application  ")]
        ResidentialMortgageInsuranceApplication = 872,

        [System.ComponentModel.Description("873-Commodity Movement Services")]
        CommodityMovementServices = 873,

        [System.ComponentModel.Description("874-Commodity Movement Services Response")]
        CommodityMovementServicesResponse = 874,

        /// <summary>
        /// The grocery and retail documents run from 875 to 896. Each has its own number, so
        /// casting the value is the reliable way to tell close titles apart, such as 875 and 876.
        /// </summary>
        [System.ComponentModel.Description("875-Grocery Products Purchase Order")]
        GroceryProductsPurchaseOrder = 875,

        [System.ComponentModel.Description("876-Grocery Products Purchase Order Order")]
        GroceryProductsOrderPurchaseOrder = 876,

        [System.ComponentModel.Description("877-Manufacturer Coupon Family Code Structure")]
        ManufacturerCouponFamilyCodeStructure = 877,

        /// <summary>
        /// The hyphen in "De-authorization" appears after the number's hyphen. As with 527, 191 and
        /// 215, parsing the description must cut only at the first hyphen, or the title is split
        /// apart.
        /// </summary>
        [System.ComponentModel.Description("878-Product Authorization/De-authorization")]
        ProductAuthorizationDeauthorization = 878,

        [System.ComponentModel.Description("879-Price Information ")]
        PriceInformation = 879,

        [System.ComponentModel.Description("880-Grocery Products Invoice")]
        GroceryProductsInvoice = 880,

        [System.ComponentModel.Description("881-Manufacturer Coupon Redemption Detail")]
        ManufacturerCouponRedemptionDetail = 881,

        [System.ComponentModel.Description("882-Direct Store Delivery Summary Information ")]
        DirectStoreDeliverySummaryInformation = 882,

        [System.ComponentModel.Description("883-Market Development Fund Allocation ")]
        MarketDevelopmentFundAllocation = 883,

        [System.ComponentModel.Description("884-Market Development Fund Settlement")]
        MarketDevelopmentFundSettlement = 884,

        [System.ComponentModel.Description("885-Retail Account Characteristics")]
        RetailAccountCharacteristics = 885,

        [System.ComponentModel.Description("886-Customer Call Reporting ")]
        CustomerCallReporting = 886,

        [System.ComponentModel.Description("887-Coupon Notification")]
        CouponNotification = 887,

        [System.ComponentModel.Description("888-Item Maintenance")]
        ItemMaintenance = 888,

        [System.ComponentModel.Description("889-Promotion Announcement ")]
        PromotionAnnouncement = 889,

        [System.ComponentModel.Description("891-Deduction Research Report ")]
        DeductionResearchReport = 891,

        [System.ComponentModel.Description("893-Item Information Request ")]
        ItemInformationRequest = 893,

        [System.ComponentModel.Description("894-Delivery/Return Base Record ")]
        DeliveryReturnBaseRecord = 894,

        [System.ComponentModel.Description("895-Delivery/Return Acknowledgment or Adjustment ")]
        DeliveryReturnAcknowledgmentorAdjustment = 895,

        [System.ComponentModel.Description("896-Product Dimension Maintenance")]
        ProductDimensionMaintenance = 896,

        /// <summary>
        /// The freight claim documents are 920, 924, 925, 926 and 928. The integers 921 to 923 and
        /// 927 have no member, so casting them produces unnamed values.
        /// </summary>
        [System.ComponentModel.Description("920-Loss or Damage Claim - General Commodities ")]
        LossorDamageClaimGeneralCommodities = 920,

        [System.ComponentModel.Description("924-Loss or Damage Claim - Motor Vehicle ")]
        LossorDamageClaimMotorVehicle = 924,

        [System.ComponentModel.Description("925-Claim Tracer ")]
        ClaimTracer = 925,

        [System.ComponentModel.Description("926-Claim Status Report and Tracer Reply ")]
        ClaimStatusReportandTracerReply = 926,

        [System.ComponentModel.Description("928-Automotive Inspection Detail ")]
        AutomotiveInspectionDetail = 928,

        /// <summary>
        /// The warehouse documents sit at 940 and 943 to 947, with 941, 942 and 946 left undefined.
        /// A cast of 945 returns WarehouseShippingAdvice.
        /// </summary>
        [System.ComponentModel.Description("940-Warehouse Shipping Order")]
        WarehouseShippingOrder = 940,

        [System.ComponentModel.Description("943-Warehouse Stock Transfer Shipment Advice ")]
        WarehouseStockTransferShipmentAdvice = 943,

        [System.ComponentModel.Description("944-Warehouse Stock Transfer Receipt Advice ")]
        WarehouseStockTransferReceiptAdvice = 944,

        [System.ComponentModel.Description("945-Warehouse Shipping Advice ")]
        WarehouseShippingAdvice = 945,

        [System.ComponentModel.Description("947-Warehouse Inventory Adjustment Advice ")]
        WarehouseInventoryAdjustmentAdvice = 947,

        /// <summary>
        /// From here on the members cover group-level control and response sets, and the numbering
        /// is sparse, with 980, 990, 993 and 996 to 998 declared.
        /// </summary>
        [System.ComponentModel.Description("980-Functional Group Totals ")]
        FunctionalGroupTotals = 980,

        /// <summary>
        /// The title marks this as the reply to a load tender, which links it to the motor carrier
        /// load tender at 204, but nothing in the enum connects the two values.
        /// </summary>
        [System.ComponentModel.Description("990-Response to a Load Tender ")]
        ResponsetoaLoadTender = 990,

        [System.ComponentModel.Description("993-Secured Receipt or Acknowledgement")]
        SecuredReceiptorAcknowledgement = 993,

        [System.ComponentModel.Description("996-File Transfer ")]
        FileTransfer = 996,

        /// <summary>
        /// This is the only member with no Description attribute.
        /// GetCustomAttribute&lt;DescriptionAttribute&gt;() returns null for its field, so any
        /// helper that reads .Description from the result without a null check throws
        /// NullReferenceException when given 997. A fallback such as the member name or the number
        /// 997 keeps such helpers working.
        /// </summary>
        FunctionalAcknowledgment = 997,

        /// <summary>
        /// This is the highest three-digit value, and its declaration has no trailing comma. Anyone
        /// appending a member after it has to add the comma first, and should give the new member
        /// an explicit value to keep the numbers matching their X12 identifiers.
        /// </summary>
        [System.ComponentModel.Description("998-Set Cancellation ")]
        SetCancellation = 998
    }
}

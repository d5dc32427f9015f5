/*
 * Two internal enumerations attach readable text to X12 envelope codes through
 * DescriptionAttribute: one for interchange control version numbers, one for two-character
 * functional codes. Neither holds state nor declares methods, so no order of calls applies. Member
 * names are what Enum.Parse and ToString match. The description text is reachable only by reading
 * the attribute through reflection, for example
 * typeof(T).GetField(name).GetCustomAttribute<DescriptionAttribute>(). The numeric values carry
 * meaning in the version enumeration, where each equals its version code. In the functional-code
 * enumeration they come from declaration position, shifted by a few explicit assignments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Each member's underlying value is its five-digit version code with the leading zeros
    /// dropped. Parsing the text "00401" with int.Parse gives 401, and casting that gives
    /// Standards401. Going back, formatting 401 with "D5" yields "00401", which matches the prefix
    /// of the description. The values are not contiguous, so casting an arbitrary number such as
    /// 399 succeeds but yields an unnamed value. Enum.IsDefined is the way to tell a known version
    /// from an unknown one.
    /// </summary>
    internal enum EDIX12SchemaVersion
    {
        /// <summary>
        /// Every description starts with the five-digit code followed by a hyphen, but the spacing
        /// varies. Here it is "00200-", while from 401 it is "00401 - ". Code that splits on the
        /// first hyphen and trims both halves handles both forms.
        /// </summary>
        [Description("00200-ASC X12 Standards Issued by ANSI in 1987")]
        Standards200 = 200,
        [Description("00201-Draft Standards for Trial Use Approved by ASC X12 Through August 1988")]
        Standards201 = 201,
        [Description("00204-Draft Standards for Trial Use Approved by ASC X12 Through May 1989")]
        Standards204 = 204,
        /// <summary>
        /// Values jump from 204 to 300, so adding one to a member does not give the next version.
        /// For example, 204 + 1 = 205 is not defined.
        /// </summary>
        [Description("00300-ASC X12 Standards Issued by ANSI in 1992")]
        Standards300 = 300,
        [Description("00301-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1990")]
        Standards301 = 301,
        [Description("00302-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1991")]
        Standards302 = 302,
        [Description("00303-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1992")]
        Standards303 = 303,
        [Description("00304-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1993")]
        Standards304 = 304,
        [Description("00305-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1994")]
        Standards305 = 305,
        [Description("00306-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1995")]
        Standards306 = 306,
        [Description("00307-Draft Standards for Trial Use Approved for Publication by ASC X12 Procedures Review Board Through October 1996")]
        Standards307 = 307,
        /// <summary>
        /// Members are declared in ascending value order, and enum comparison uses the underlying
        /// value. A check such as version &gt;= Standards401 therefore orders versions as their
        /// codes do.
        /// </summary>
        [Description("00400-ASC X12 Standards Issued by ANSI in 1997")]
        Standards400 = 400,
        [Description("00401 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 1997")]
        Standards401 = 401,
        [Description("00402 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 1998")]
        Standards402 = 402,
        [Description("00403 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 1999")]
        Standards403 = 403,
        [Description("00404 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2000")]
        Standards404 = 404,
        [Description("00405 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2001")]
        Standards405 = 405,
        [Description("00406 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2002")]
        Standards406 = 406,
        /// <summary>
        /// Unlike its neighbours 406 and 501, this description uses "-" with no surrounding spaces.
        /// </summary>
        [Description("00500-ASC X12 Standards Issued by ANSI in 2003")]
        Standards500 = 500,
        [Description("00501 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2003")]
        Standards501 = 501,
        [Description("00502 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2004")]
        Standards502 = 502,
        [Description("00503 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2005")]
        Standards503 = 503,
        [Description("00504 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2006")]
        Standards504 = 504,
        [Description("00505 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2007")]
        Standards505 = 505,
        /// <summary>
        /// The numbering goes from 505 straight to 601, so a parsed "00600" casts to an undefined
        /// value.
        /// </summary>
        [Description("00601 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2008")]
        Standards601 = 601,
        [Description("00602 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2009")]
        Standards602 = 602,
        /// <summary>
        /// This member has the highest defined value, so any parsed code above 603 falls outside
        /// the enumeration. A member added after it needs a comma on this line first.
        /// </summary>
        [Description("00603 - Standards Approved for Publication by ASC X12 Procedures Review Board through October 2010")]
        Standards603 = 603
    }
    /// <summary>
    /// Member names are the two-character codes themselves, so text such as "PO" maps to a member
    /// through Enum.Parse on the name. The underlying integers come mostly from declaration order
    /// and do not equal the codes or the transaction set numbers. Each description follows the
    /// pattern code, hyphen, title, then the transaction set numbers in parentheses, with
    /// exceptions noted on individual members.
    /// </summary>
    internal enum EDIX12EnvelopeGS1
    {
        /// <summary>
        /// Implicit numbering starts here at 0 and rises by one per member until an explicit value
        /// appears. AB is 1, AC is 2, and so on down to EN at 69.
        /// </summary>
        [Description("AA-Account Analysis (822)")]
        AA,
        [Description("AB-Logistics Service Request (219)")]
        AB,
        [Description("AC-Associated Data (102) ")]
        AC,
        [Description("AD-Individual Life, Annuity and Disability Application(267) ")]
        AD,
        [Description("AE-Premium Audit Request and Return (187) ")]
        AE,
        /// <summary>
        /// This description starts with a space, and many others end with one. Any lookup that
        /// compares description text, or slices it at fixed positions, has to trim first.
        /// </summary>
        [Description(" AF-Application for Admission to Educational Institutions(189) ")]
        AF,
        [Description("AG-Application Advice (824) ")]
        AG,
        [Description("AH-Logistics Service Response (220) ")]
        AH,
        [Description("AI- Automotive Inspection Detail (928) ")]
        AI,
        [Description("AK-Student Educational Record (Transcript) Acknowledgment (131) ")]
        AK,
        [Description("AL-Set Cancellation (998) ")]
        AL,
        [Description("AM-Item Information Request (893) ")]
        AM,
        [Description("AN-Return Merchandise Authorization and Notification (180) ")]
        AN,
        [Description("AO-Income or Asset Offset (521) ")]
        AO,
        [Description("AP-Abandoned Property Filings(103) ")]
        AP,
        [Description("AQ-U.S. Customs Manifest (309) ")]
        AQ,
        [Description("AR-Warehouse Stock Transfer Shipment Advice (943) ")]
        AR,
        [Description("AS-Transportation Appoinment Schedule Information (163) ")]
        AS,
        [Description("AT-Animal Toxicological Data (249) ")]
        AT,
        [Description("AU-U.S Customs Status Information (350) ")]
        AU,
        [Description("AV-U.S. Customs Carrier General Order Status (352) ")]
        AV,
        [Description("AW-Warehouse Inventory Adjustment Advice (947)")]
        AW,
        [Description("AX-U.S. Customs Events Advisory Details (353) ")]
        AX,
        [Description("AY-U.S. Customs Automated Manifest Archive Status (354) ")]
        AY,
        [Description("AZ-U.S. Customs Acceptance/Rejection (355) ")]
        AZ,
        [Description("BA-U.S. Customs Permit to Transfer Request (356) ")]
        BA,
        [Description("BB-U.S. Customs In-Bond Information (357) ")]
        BB,
        [Description("BC-Business Credit Report (155) ")]
        BC,
        [Description("BD-U.S. Customs Consist Information (358) ")]
        BD,
        [Description("BE-Benefit Enrollment and Maintenance (834) ")]
        BE,
        [Description("BF-Business Entity Filings (105) ")]
        BF,
        [Description("BG-Customs Customer Profile Management (359) ")]
        BG,
        [Description("BL-Motor Carrier Bill of Lading (211) ")]
        BL,
        [Description("BS-Shipment and Billing Notice (857) ")]
        BS,
        [Description("CA-Purchase Order Change Acknowledgment/Request - Seller Initiated (865) ")]
        CA,
        [Description("CB-Unemployment Insurance Tax Claim or Charge Information (153) ")]
        CB,
        [Description("CC-Clauses and Provisions (504) ")]
        CC,
        [Description("CD-Credit/Debit Adjustment (812) ")]
        CD,
        [Description("CE-Cartage Work Assignment (222) ")]
        CE,
        [Description("CF-Cooperative Financial Adjustment Information (844 and 849) ")]
        CF,
        [Description("CH-Car Handling Information (420) ")]
        CH,
        [Description("CI-Consolidated Service Invoice/Statement (811) ")]
        CI,
        [Description("CJ-Manufacturer Coupon Family Code Structure (877) ")]
        CJ,
        [Description("CK-Manufacturer Coupon Redemption Detail (881) ")]
        CK,
        [Description("CL-Election Campingn and Loddyist Reporting (113)")]
        CL,
        /// <summary>
        /// This description holds only the code and a trailing space, with no hyphen, title or
        /// number. A reader that splits on the hyphen gets a single part here.
        /// </summary>
        [Description("CM ")]
        CM,
        [Description("CN-Coupon Notification (887) ")]
        CN,
        [Description("CO-Cooperative Advertising Agreements (290) ")]
        CO,
        [Description("CP-Electronic Porposal Information (251,805) ")]
        CP,
        [Description("CQ-Commodity Movement Services Response (874) ")]
        CQ,
        [Description("CR-Rail Carhire Settlements (414) ")]
        CR,
        [Description("CS-Cryptographic Service Message(815) ")]
        CS,
        [Description("CT-Application Control Totals (831) ")]
        CT,
        [Description("CU-Commodity Movement Services (873) ")]
        CU,
        [Description("CV-Commercial Vehicle Safety and Credentials Information Exchange (285) ")]
        CV,
        [Description("CW-Education Instition Record (133) ")]
        CW,
        /// <summary>
        /// Names with a digit in the second place are still valid identifiers, and Enum.Parse("D3")
        /// finds this member by name. A purely numeric string passed to Enum.Parse is read as a
        /// value rather than a name, so "15" parses to whatever member holds 15.
        /// </summary>
        [Description("D3-Contract Completion Status (567) ")]
        D3,
        [Description("D4-Contract Abstract (561) ")]
        D4,
        [Description("D5-Contract Payment Management Report (568) ")]
        D5,
        [Description("DA-Debit Authorization (828) ")]
        DA,
        [Description("DD-Shipment Delivery Discrepancy Information (854) ")]
        DD,
        [Description("DF-Market Development Fund Allocation (883) ")]
        DF,
        [Description("DI-Dealer Information (128) ")]
        DI,
        [Description("DM-Equipment Order (422) ")]
        DM,
        [Description("DS-Data Status Tracking (242) ")]
        DS,
        [Description("DX-Direct Exchange Delivery and Return Information(894,895) ")]
        DX,
        [Description("EC-Education Course Inventory (188) ")]
        EC,
        [Description("ED- Student Educational Record (Transcirpt) (130)")]
        ED,
        [Description("EI-Railroad Equipment Inquiry or Advice (456) ")]
        EI,
        /// <summary>
        /// There is no parenthesised transaction set number here, so code that extracts the number
        /// must cope with it being absent.
        /// </summary>
        [Description("EN-Equipment Inspection ")]
        EN,
        /// <summary>
        /// EO is pinned at 71 while EN counted to 69, so no member takes 70 and EP continues at 72.
        /// </summary>
        [Description("EO-Transportation Equipment Registration (603) ")] EO = 71,
        [Description("EP- Environmental Compliance Reporting (179) ")]
        EP,
        [Description("ER-Revenue Receipts Statements (170)")]
        ER,
        /// <summary>
        /// Counting resumes from this explicit 73, so EV is 74, EX is 75 and FA is 76.
        /// </summary>
        [Description("ES-Notice of Employment Status (540) ")]
        ES = 73,
        [Description("EV-Railroad Event Report (451) ")]
        EV,
        [Description("EX-Excavation Communication (620) ")]
        EX,
        /// <summary>
        /// Several descriptions list more than one transaction set, and the separators differ. Here
        /// it is "(997,999)" with no space, while elsewhere it is "(310, 312, 980)". A parser must
        /// split on commas and trim each part.
        /// </summary>
        [Description("FA-Functional OR Implementation Acknowledgment Transaction Sets(997,999)")]
        FA,
        [Description("FB -Freight Invoice (859) ")]
        FB,
        [Description("FC -Court and Law Enforcement Information (175,176) ")]
        FC,
        [Description("FG -Motor Carrier Loading and Route Guide (217) ")]
        FG,
        [Description("FR -Financial Reportinf (821,827) ")]
        FR,
        [Description("FT-File Tranfer (996) ")]
        FT,
        [Description(" GC-Damage Claim Transaction Sets (920,924,925,926) ")]
        GC,
        [Description("GE-General Request, Response or Confirmation (814) ")]
        GE,
        [Description("GF-Response to a Load Tender (990) ")]
        GF,
        [Description("GL-Intermodal Group Loading Plan (715) ")]
        GL,
        [Description("GP-Grocery Products Invoice (880) ")]
        GP,
        [Description("GR-Statistical Government Information (152) ")]
        GR,
        [Description("GT-Grant or Assistance Application (194) ")]
        GT,
        [Description("HB-Eligibility, Coverage or Benefit Information (271) ")]
        HB,
        /// <summary>
        /// This description starts with two spaces before the code, so a fixed two-character slice
        /// from position zero would not return "HC".
        /// </summary>
        [Description("  HC-Health Care Claim (837)")]
        HC,
        [Description("HI-Health Care Services Review Information (278) ")]
        HI,
        [Description("HN-Health Care Information Status Notification (277)")]
        HN,
        [Description("HP-Health Care Claim Payment/Advice (835) ")]
        HP,
        [Description("HR-Health Care Claim Status Request (276) ")]
        HR,
        [Description("HS-Eligibility, Coverage or Benefit Inquiry (270) ")]
        HS,
        [Description("HU-Human Resource Information (132) ")]
        HU,
        [Description("HV-Health Care Benefit Coordination Verification (269)")]
        HV,
        [Description("IA-Air Freight Details and Invoice (110,980) ")]
        IA,
        [Description("IB-Inventory Inquiry/Advice (846) ")]
        IB,
        [Description("IC-Rail Advance Interchange Consist (418) ")]
        IC,
        [Description("ID-Insurance/Annuity Application Status (273) ")]
        ID,
        [Description("IE-Insurance Producer Administration (252) ")]
        IE,
        [Description("IF-Individual Insurance Policy and Client Information (111) ")]
        IF,
        [Description("IG-Direct Store Delivery Summary Information (882) ")]
        IG,
        [Description("IH-Commercial Vehicle Safety Reports (284)")]
        IH,
        [Description("IJ-Report of Injury, Illness or Incident (148) ")]
        IJ,
        [Description("IM-Motor Carrier Freight Details and Invoice (210, 980) ")]
        IM,
        [Description("IN-Invoice Information (810)")]
        IN,
        [Description("IO-Ocean Shipment Billing Details (310, 312, 980)")]
        IO,
        [Description("IR-Rail Carrier Freight Details and Invoice (410, 980)")]
        IR,
        [Description("IS-Estimated Time of Arrival and Car Scheduling (421) ")]
        IS,
        [Description("JB-Joint Interest Billing and Operating Expense Statement (819)")]
        JB,
        [Description("KM-Commercial Vehicle Credentials (286) ")]
        KM,
        [Description("LA-Federal Communications Commission (FCC) License Application (195) ")]
        LA,
        [Description("LB-Lockbox (823) ")]
        LB,
        [Description("LI-Locomotive Information (436) ")]
        LI,
        [Description(" LN-Property and Casualty Loss Notification (272) ")]
        LN,
        [Description("LR-Logistics Reassignment (536) ")]
        LR,
        [Description("LS-Asset Schedule (851) ")]
        LS,
        [Description("LT-Student Loan Transfer and Status Verification (144)")]
        LT,
        [Description("MA-Motor Carrier Summary Freight Bill Manifest (224) ")]
        MA,
        [Description("MC-Request for Motor Carrier Rate Proposal (107)")]
        MC,
        [Description("MD-Department of Defense Inventory Management (527)")]
        MD,
        /// <summary>
        /// The parenthesised list can be long, nine numbers here. Any fixed-size buffer or column
        /// meant to hold them has to allow for that.
        /// </summary>
        [Description("ME-Mortgage Origination (198, 200, 201, 245, 261, 262, 263, 833, 872) ")]
        ME,
        [Description("MF-Market Development Fund Settlement (884) ")]
        MF,
        [Description("MG-Mortgage Servicing Transaction Sets (203, 206, 259, 260, 264, 266) ")]
        MG,
        [Description("MH-Motor Carrier Rate Proposal (106) ")]
        MH,
        [Description("MI-Motor Carrier Shipment Status Inquiry (213) ")]
        MI,
        [Description("MJ-Secondary Mortgage Market Loan Delivery (202) ")]
        MJ,
        [Description("MK-Response to a Motor Carrier Rate Proposal (108) ")]
        MK,
        [Description("MM-Medical Event Reporting (500) ")]
        MM,
        [Description("MN-Mortgage Note (205) ")]
        MN,
        [Description("MO-Maintenance Service Order (650) ")]
        MO,
        [Description("MP-Motion Picture Booking Confirmation (159) ")]
        MP,
        [Description("MQ-Consolidators Freight Bill and Invoice (223) ")]
        MQ,
        [Description("MR-Multilevel Railcar Load Details (125) ")]
        MR,
        [Description("MS-Material Safety Data Sheet (848) ")]
        MS,
        [Description("MT-Electronic Form Structure (868) ")]
        MT,
        [Description("MV-Material Obligation Validation (517) ")]
        MV,
        [Description("MW-Rail Waybill Response (427) ")]
        MW,
        [Description("MX-Material Claim (847) ")]
        MX,
        [Description("MY-Response to a Cartage Work Assignment (225) ")]
        MY,
        [Description("MZ-Motor Carrier Package Status (240) ")]
        MZ,
        [Description("NC-Nonconformance Report (842) ")]
        NC,
        [Description("NL-Name and Address Lists (101) ")]
        NL,
        [Description("NP-Notice of Power of Attorney (157) ")]
        NP,
        [Description(" NR-Secured Receipt of Acknowledgement (993) ")]
        NR,
        [Description("NT-Notice of Tax Adjustment or Assessment (149) ")]
        NT,
        [Description("OC-Cargo Insurance Advice of Shipment (362) ")]
        OC,
        [Description("OG-Order Group - Grocery (875, 876) ")]
        OG,
        [Description("OR-Organizational Relationships (816) ")]
        OR,
        [Description("OW-Warehouse Shipping Order (940) ")]
        OW,
        [Description("PA-Price Authorization Acknowledgement/Status (845) ")]
        PA,
        [Description("PB-Railroad Parameter Trace Registration (455) ")]
        PB,
        [Description("PC-Purchase Order Change Request - Buyer Initiated (860) ")]
        PC,
        [Description("PD-Product Activity Data (852) ")]
        PD,
        [Description("PE-Periodic Compensation (256) ")]
        PE,
        /// <summary>
        /// PF is set to 15, far below the 157 that PE reached by counting, so value order stops
        /// following declaration order from here. Enum.GetValues returns members sorted by value,
        /// which puts PF near the start of the list rather than after PE.
        /// </summary>
        [Description("PF-Annuity Activity (268) ")]
        PF = 15,
        /// <summary>
        /// Counting restarts from 159 after the explicit value, so PH is 160, PI is 161, and so on
        /// down to RY at 202. Nothing takes 158.
        /// </summary>
        [Description("PG-Insurance Plan Description (100) ")]
        PG = 159,
        [Description("PH-Pricing History (503)  ")]
        PH,
        [Description("PI-Patient Information (275) ")]
        PI,
        [Description("PJ-Project Schedule Reporting (806) ")]
        PJ,
        /// <summary>
        /// This description names its two transaction sets in two separate parenthesised groups,
        /// not one list. Taking only the last parenthesis would yield 196 alone.
        /// </summary>
        [Description("PK-Project Cost Reporting (839) and Contractor Cost Data Reporting (196) ")]
        PK,
        [Description("PL-Railroad Problem Log Inquiry or Advice (452) ")]
        PL,
        [Description("PN-Product Source Information (244) ")]
        PN,
        [Description("PO-Purchase Order (850) ")]
        PO,
        [Description("PQ-Property Damage Report (112) ")]
        PQ,
        [Description("PR-Purchase Order Acknowledgement (855) ")]
        PR,
        [Description("PS-Planning Schedule with Release Capability (830) ")]
        PS,
        [Description("PT-Product Transfer and Resale Report (867) ")]
        PT,
        [Description("PU-Motor Carrier Shipment Pickup Notification (216) ")]
        PU,
        [Description("PV-Purchase Order Shipment Management Document (250) ")]
        PV,
        [Description("PW-Healthcare Provider Information (274) ")]
        PW,
        [Description("PY-Payment Cancellation Request (829) ")]
        PY,
        [Description("QG-Product Information (878, 879, 888, 889, 896) ")]
        QG,
        [Description("QM-Transportation Carrier Shipment Status Message (214) ")]
        QM,
        [Description("QO-Ocean Shipment Status Information (313, 315) ")]
        QO,
        [Description("RA-Payment Order/Remittance Advice (820) ")]
        RA,
        [Description("RB-Railroad Clearance (470) ")]
        RB,
        [Description("RC-Receiving Advice/Acceptance Certificate (861) ")]
        RC,
        [Description("RD-Royalty Regulatory Report (185) ")]
        RD,
        [Description("RE-Warehouse Stock Report Advice (944) ")]
        RE,
        [Description("RF-Request for Routing Instructions (753) ")]
        RF,
        [Description("RG-Routing Instructions (754) ")]
        RG,
        [Description("RH-Railroad Reciprocal Switch File (433) ")]
        RH,
        [Description("RI-Routing and Carrier Instruction (853) ")]
        RI,
        [Description("RJ-Railroad Mark Register Update Activity (434) ")]
        RJ,
        [Description("RK-Standard Transportation Commodity Code Master (435) ")]
        RK,
        [Description("RL-Rail Industrial Switch List (423) ")]
        RL,
        [Description("RM-Railroad Station Master File (431) ")]
        RM,
        [Description("RN-Requisition Transaction (511) ")]
        RN,
        [Description("RO-Ocean Booking Information (300, 301, 303) ")]
        RO,
        [Description("RP-Commission Sales Report (818) ")]
        RP,
        [Description("RQ-Request for Quotation (840) and Procurement Notices (836) ")]
        RQ,
        [Description("RR-Response to Request For Quotation (843) ")]
        RR,
        [Description("RS-Order Status Information (869, 870) ")]
        RS,
        [Description("RT-Report of Test Results (863) ")]
        RT,
        [Description("RU-Railroad Retirement Activity (429) ")]
        RU,
        [Description("RV-Railroad Junctionas and Interchanges Activity (437) ")]
        RV,
        [Description("RW-Rail Revenue Waybill (426) ")]
        RW,
        [Description("RX-Rail Deprescription (432) ")]
        RX,
        [Description("RY-Request for Student Educational Record (Transcript) (146) ")]
        RY,
        [Description("RZ-Response to Request for Student Educational Record (Transcript) (147) ")]
        RZ,
        /// <summary>
        /// SA is 203 and SB is pinned at 205, so SC counts on at 206 and SD at 207.
        /// </summary>
        [Description("SA-Air Shipment Information (104) ")]
        SA = 203,
        [Description("SB-Rail Carrier Services Settlement (424) ")]
        SB = 205,
        [Description("SC-Price/Sales Catalog (832) ")]
        SC,
        [Description("SD-Student Loan Pre-Claims and Claims (191) ")]
        SD,
        [Description("SE-Shipper's Export Declaration (601) ")]
        SE,
        [Description("SH-Ship Notice/Manifest (856) ")]
        SH,
        [Description("SI-Shipment Information (858) ")]
        SI,
        [Description("SJ-Transportation Automatic Equipment Identification (160) ")]
        SJ,
        [Description("SL-Student Aid Origination Record (135, 139) ")]
        SL,
        [Description("SM-Motor Carrier Load Tender (204) ")]
        SM,
        [Description(" SN-Rail Route File Maintenance (475) ")]
        SN,
        /// <summary>
        /// This code lists nineteen transaction sets, and several of them also appear under other
        /// codes. For example, 350 appears here and under AU, and 355 here and under AZ. Mapping a
        /// transaction set number back to a single code is therefore not unique.
        /// </summary>
        [Description("SO-Ocean Shipment Information (304, 309, 311, 317, 319, 322, 323, 324, 325, 326, 350, 352, 353, 354, 355, 356, 357, 358, 361) ")]
        SO,
        [Description("SP-Specifications/Technical Information (841) ")]
        SP,
        [Description("SQ-Production Sequence (866) ")]
        SQ,
        [Description("SR-Rail Carrier Shipment Information (404, 419) ")]
        SR,
        [Description("SS-Shipping Schedule (862) ")]
        SS,
        [Description("ST-Railroad Service Commitments Advice (453) ")]
        ST,
        [Description("SU-Account Assignment/Inquiry and Service/Status (248) ")]
        SU,
        [Description("SV-Student Enrollment Verification (190) ")]
        SV,
        /// <summary>
        /// Like EN, this description carries no parenthesised number.
        /// </summary>
        [Description("SW-Warehouse Enrollment Verification")]
        SW,
        /// <summary>
        /// Counting restarts from 214, so UP is 215, UW is 216, and so on up to WT at 231.
        /// </summary>
        [Description("UI-Underwriting Information Services (255)")]
        UI = 214,
        [Description("UP-Motor Carrier Pickup Manifest (215)")]
        UP,

        [Description("UW-Insurance Underwriting Requirements Reporting (186)")]
        UW,
        [Description("VA-Vehicle Application Advice (126)")]
        VA,
        [Description("VB-Vehicle Baying Order (127)")]
        VB,
        [Description("VC-Vehicle Shipping Order (120)")]
        VC,
        [Description("VD-Vehicle Damage (124)")]
        VD,
        [Description("VE-Vessel Content Details (109)")]
        VE,
        [Description("VH-Vehicle Carrier Rate Update (129)")]
        VH,
        [Description("VI-Voter Registration Information (280)")]
        VI,
        [Description("VS-Vehicle Service (121)")]
        VS,
        [Description("WA-Product Service Transaction Sets (140, 141, 142, 143)")]
        WA,
        [Description("WB-Rail Carrier Waybill Interchange (417)")]
        WB,
        [Description("WG-Vendor Performance Review (501)")]
        WG,
        [Description("WI-Wage Determination (288)")]
        WI,
        [Description("WL-Well Information (625)")]
        WL,
        /// <summary>
        /// The number here has two digits, so code that extracts transaction set numbers must not
        /// assume three.
        /// </summary>
        [Description("WR-Shipment Weights (44)")]
        WR,
        [Description("WT-Rail Waybill Request (425)")]
        WT,
        /// <summary>
        /// This is the one member whose value equals the transaction set number in its description.
        /// It is also the largest value in the enumeration.
        /// </summary>
        [Description("TX-Text Message (864)")]
        TX = 864,
        /// <summary>
        /// ZZ is set explicitly to 232, one past WT's 231. Its position after TX therefore does not
        /// push it to 865, which it would take by implicit counting. Its description has no
        /// transaction set number.
        /// </summary>
        [Description("ZZ-Custom Code")]
        ZZ = 232

    }
}

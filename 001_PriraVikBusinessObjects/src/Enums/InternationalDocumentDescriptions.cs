/*
 * Lists the descriptions an international document can be given, each member carrying its display
 * text in a Description attribute. Values run without gaps from 0 to 58 in declaration order, so
 * casts and list positions line up: the tenth declared member, BillsofSale, has value 9. NONE at 0
 * is the default and displays as "Select".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum InternationalDocumentDescriptions
    {
        [Description("Select")]
        NONE = 0,
        /// <summary>
        /// This member sits first at 1 rather than in alphabetical place, and MedicalRecords at 8
        /// also breaks the order, so a list that must read alphabetically has to sort by text, not
        /// by value.
        /// </summary>
        [Description("Correspondence No Commercial Value")]
        CorrespondenceNoCommercialValue = 1,
        [Description("Accounting Documents")]
        AccountingDocuments = 2,
        [Description("Analysis Reports")]
        AnalysisReports = 3,
        [Description("Applications Completed")]
        ApplicationsCompleted = 4,
        [Description("Bank Statements")]
        BankStatements = 5,
        [Description("Bid Quotations")]
        BidQuotations = 6,
        [Description("Birth Certificates")]
        BirthCertificates = 7,
        [Description("Medical Records")]
        MedicalRecords = 8,
        /// <summary>
        /// Unlike its neighbours, this display text has no spaces and reads exactly as the member
        /// name.
        /// </summary>
        [Description("BillsofSale")]
        BillsofSale = 9,
        /// <summary>
        /// The text starts with a space, so an ordinal sort by description puts " Bonds" ahead of
        /// "Accounting Documents", and an exact match against the trimmed text "Bonds" fails.
        /// </summary>
        [Description(" Bonds")]
        Bonds = 10,
        [Description("Business Correspondence")]
        BusinessCorrespondence = 11,
        [Description("Checks Completed")]
        ChecksCompleted = 12,
        [Description("Claim Files")]
        ClaimFiles = 13,
        [Description("Closing Statements")]
        ClosingStatements = 14,
        [Description("Conference Reports")]
        ConferenceReports = 15,
        [Description("Contracts")]
        Contracts = 16,
        [Description("Cost Estimates")]
        CostEstimates = 17,
        [Description("Court Transcripts")]
        CourtTranscripts = 18,
        [Description("Credit Applications")]
        CreditApplications = 19,
        [Description("Data Sheets")]
        DataSheets = 20,
        [Description("Deeds")]
        Deeds = 21,
        [Description("Employment Papers")]
        EmploymentPapers = 22,
        [Description("Escrow Instructions")]
        EscrowInstructions = 23,
        [Description("Export Papers")]
        ExportPapers = 24,
        [Description("Financial Statements")]
        FinancialStatements = 25,
        [Description("Immigration Papers")]
        ImmigrationPapers = 26,
        [Description("Income Statements")]
        IncomeStatements = 27,
        [Description("Insurance Documents")]
        InsuranceDocuments = 28,
        [Description("Interoffice Memos")]
        InterofficeMemos = 29,
        [Description("Inventory Reports")]
        InventoryReports = 30,
        [Description("Invoices Completed")]
        InvoicesCompleted = 31,
        [Description("Leases")]
        Leases = 32,
        [Description("Legal Documents")]
        LegalDocuments = 33,
        [Description("Letters and Cards")]
        LettersandCards = 34,
        [Description("Letter of Credit Packets")]
        LetterofCreditPackets = 35,
        [Description("Loan Documents")]
        LoanDocuments = 36,
        /// <summary>
        /// The display text is singular while the member name is plural, so text built from member
        /// names would not equal this attribute.
        /// </summary>
        [Description("Marriage Certificate")]
        MarriageCertificates = 37,
        [Description("Office Records")]
        OfficeRecords = 38,
        [Description("Operating Agreements")]
        OperatingAgreements = 39,
        [Description("Patent Applications")]
        PatentApplications = 40,
        [Description("Permits")]
        Permits = 41,
        [Description("Photocopies")]
        Photocopies = 42,
        [Description("Proposals")]
        Proposals = 43,
        [Description("Prospectuses")]
        Prospectuses = 44,
        [Description("Purchase Orders")]
        PurchaseOrders = 45,
        [Description("Quotations")]
        Quotations = 46,
        [Description("Reservation Confirmation")]
        ReservationConfirmation = 47,
        [Description("Resumes")]
        Resumes = 48,
        [Description("Sales Agreements")]
        SalesAgreements = 49,
        [Description("Sales Reports")]
        SalesReports = 50,
        [Description("Shipping Documents")]
        ShippingDocuments = 51,
        [Description("Statements Reports")]
        StatementsReports = 52,
        [Description("Statistical Data")]
        StatisticalData = 53,
        [Description("Stock Information")]
        StockInformation = 54,
        [Description("Tax Papers")]
        TaxPapers = 55,
        [Description("Trade Confirmation")]
        TradeConfirmation = 56,
        [Description("Transcripts")]
        Transcripts = 57,
        /// <summary>
        /// WarrantyDeeds at 58 is the highest value; with no gaps, any value from 0 through 58 is a
        /// named member.
        /// </summary>
        [Description("Warranty Deeds")]
        WarrantyDeeds = 58
    }
}

/*
 * Enumerates international document descriptions: NONE, described as "Select", followed by 58
 * document kinds. Each of those 58 carries an FSMSEnumValue and a Description; unlike most enums
 * beside it, none has a DropDownDisplay. Numbers are implicit, so each member's position fixes its
 * value, and the values run from 0 to 58 with no gaps.
 */
using PriraVik.BusinessObjects.UserProfile;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum InternationalDocumentDescriptions
    {
        /// <summary>
        /// NONE = 0 has no FSMSEnumValue, which sets it apart from the 58 kinds that follow;
        /// counting continues from it, so AccountingDocuments takes 1.
        /// </summary>
        [Description("Select")]
        NONE = 0,
        /// <summary>
        /// For every member from AccountingDocuments on, except CorrespondenceNoCommercialValue,
        /// the FSMSEnumValue text and the Description text are identical, so changing one without
        /// the other makes them disagree.
        /// </summary>
        [FSMSEnumValue("Accounting Documents")]
        [Description("Accounting Documents")]
        AccountingDocuments,
        [FSMSEnumValue("Analysis Reports")]
        [Description("Analysis Reports")]
        AnalysisReports,
        [FSMSEnumValue("Applications Completed")]
        [Description("Applications Completed")]
        ApplicationsCompleted,
        [FSMSEnumValue("Bank Statements")]
        [Description("Bank Statements")]
        BankStatements,
        [FSMSEnumValue("Bid Quotations")]
        [Description("Bid Quotations")]
        BidQuotations,
        [FSMSEnumValue("Birth Certificates")]
        [Description("Birth Certificates")]
        BirthCertificates,
        /// <summary>
        /// Member names drop the spaces and lower-case the joining words, as BillsofSale does for
        /// "Bills of Sale". Enum.Parse on the spaced text fails, so matching displayed text back to
        /// a member has to go through the attributes rather than the member name.
        /// </summary>
        [FSMSEnumValue("Bills of Sale")]
        [Description("Bills of Sale")]
        BillsofSale,
        [FSMSEnumValue("Bonds")]
        [Description("Bonds")]
        Bonds,
        [FSMSEnumValue("Business Correspondence")]
        [Description("Business Correspondence")]
        BusinessCorrespondence,
        [FSMSEnumValue("Checks Completed")]
        [Description("Checks Completed")]
        ChecksCompleted,
        [FSMSEnumValue("Claim Files")]
        [Description("Claim Files")]
        ClaimFiles,
        [FSMSEnumValue("Closing Statements")]
        [Description("Closing Statements")]
        ClosingStatements,
        [FSMSEnumValue("Conference Reports")]
        [Description("Conference Reports")]
        ConferenceReports,
        /// <summary>
        /// Contracts is 14 and the next member is 15; inserting a member here would renumber every
        /// later member, including WarrantyDeeds, now 58.
        /// </summary>
        [FSMSEnumValue("Contracts")]
        [Description("Contracts")]
        Contracts,
        [FSMSEnumValue("")]
        [Description("Correspondence No Commercial Value")]
        CorrespondenceNoCommercialValue,
        [FSMSEnumValue("Cost Estimates")]
        [Description("Cost Estimates")]
        CostEstimates,
        [FSMSEnumValue("Court Transcripts")]
        [Description("Court Transcripts")]
        CourtTranscripts,
        [FSMSEnumValue("Credit Applications")]
        [Description("Credit Applications")]
        CreditApplications,
        [FSMSEnumValue("Data Sheets")]
        [Description("Data Sheets")]
        DataSheets,
        [FSMSEnumValue("Deeds")]
        [Description("Deeds")]
        Deeds,
        [FSMSEnumValue("Employment Papers")]
        [Description("Employment Papers")]
        EmploymentPapers,
        [FSMSEnumValue("Escrow Instructions")]
        [Description("Escrow Instructions")]
        EscrowInstructions,
        [FSMSEnumValue("Export Papers")]
        [Description("Export Papers")]
        ExportPapers,
        [FSMSEnumValue("Financial Statements")]
        [Description("Financial Statements")]
        FinancialStatements,
        [FSMSEnumValue("Immigration Papers")]
        [Description("Immigration Papers")]
        ImmigrationPapers,
        [FSMSEnumValue("Income Statements")]
        [Description("Income Statements")]
        IncomeStatements,
        [FSMSEnumValue("Insurance Documents")]
        [Description("Insurance Documents")]
        InsuranceDocuments,
        [FSMSEnumValue("Interoffice Memos")]
        [Description("Interoffice Memos")]
        InterofficeMemos,
        [FSMSEnumValue("Inventory Reports")]
        [Description("Inventory Reports")]
        InventoryReports,
        [FSMSEnumValue("Invoices Completed")]
        [Description("Invoices Completed")]
        InvoicesCompleted,
        [FSMSEnumValue("Leases")]
        [Description("Leases")]
        Leases,
        [FSMSEnumValue("Legal Documents")]
        [Description("Legal Documents")]
        LegalDocuments,
        /// <summary>
        /// LettersandCards is 33 and LetterofCreditPackets 34; in both, the word breaks survive
        /// only in the attribute texts.
        /// </summary>
        [FSMSEnumValue("Letters and Cards")]
        [Description("Letters and Cards")]
        LettersandCards,
        [FSMSEnumValue("Letter of Credit Packets")]
        [Description("Letter of Credit Packets")]
        LetterofCreditPackets,
        [FSMSEnumValue("Loan Documents")]
        [Description("Loan Documents")]
        LoanDocuments,
        /// <summary>
        /// MarriageCertificates is 36; its name is plural while both attribute texts are singular,
        /// so text built from the name would not equal them.
        /// </summary>
        [FSMSEnumValue("Marriage Certificate")]
        [Description("Marriage Certificate")]
        MarriageCertificates,
        [FSMSEnumValue("Medical Records")]
        [Description("Medical Records")]
        MedicalRecords,
        [FSMSEnumValue("Office Records")]
        [Description("Office Records")]
        OfficeRecords,
        [FSMSEnumValue("Operating Agreements")]
        [Description("Operating Agreements")]
        OperatingAgreements,
        [FSMSEnumValue("Patent Applications")]
        [Description("Patent Applications")]
        PatentApplications,
        [FSMSEnumValue("Permits")]
        [Description("Permits")]
        Permits,
        /// <summary>
        /// Photocopies is 42; values only grow down the list, so sorting by number keeps this
        /// listed order.
        /// </summary>
        [FSMSEnumValue("Photocopies")]
        [Description("Photocopies")]
        Photocopies,
        [FSMSEnumValue("Proposals")]
        [Description("Proposals")]
        Proposals,
        [FSMSEnumValue("Prospectuses")]
        [Description("Prospectuses")]
        Prospectuses,
        [FSMSEnumValue("Purchase Orders")]
        [Description("Purchase Orders")]
        PurchaseOrders,
        [FSMSEnumValue("Quotations")]
        [Description("Quotations")]
        Quotations,
        [FSMSEnumValue("Reservation Confirmation")]
        [Description("Reservation Confirmation")]
        ReservationConfirmation,
        [FSMSEnumValue("Resumes")]
        [Description("Resumes")]
        Resumes,
        [FSMSEnumValue("Sales Agreements")]
        [Description("Sales Agreements")]
        SalesAgreements,
        [FSMSEnumValue("Sales Reports")]
        [Description("Sales Reports")]
        SalesReports,
        [FSMSEnumValue("Shipping Documents")]
        [Description("Shipping Documents")]
        ShippingDocuments,
        [FSMSEnumValue("Statements Reports")]
        [Description("Statements Reports")]
        StatementsReports,
        [FSMSEnumValue("Statistical Data")]
        [Description("Statistical Data")]
        StatisticalData,
        [FSMSEnumValue("Stock Information")]
        [Description("Stock Information")]
        StockInformation,
        [FSMSEnumValue("Tax Papers")]
        [Description("Tax Papers")]
        TaxPapers,
        [FSMSEnumValue("Trade Confirmation")]
        [Description("Trade Confirmation")]
        TradeConfirmation,
        [FSMSEnumValue("Transcripts")]
        [Description("Transcripts")]
        Transcripts,
        /// <summary>
        /// WarrantyDeeds is the last member, at 58, so a range check from 0 to 58 covers every
        /// member; members added after it take 59 onward without changing existing values.
        /// </summary>
        [FSMSEnumValue("Warranty Deeds")]
        [Description("Warranty Deeds")]
        WarrantyDeeds
    }
}

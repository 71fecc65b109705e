/*
 * Holds the client's printer settings as a plain object of settable members. The flat members
 * cover label, report, BOL and DG output: queue names, printer paths or UNCs, save paths,
 * PrintSaveType values and PrintQueue objects. Separate per-document printer objects are kept
 * alongside them. The class has no methods of its own, so it resolves no queues. The per-document
 * objects do that through their own SetIfUnSet and SetPrinter. The constructor sets defaults for
 * most members, so a new instance can be used without null checks on them. The four PrintUNCPath
 * strings are the exception.
 */
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System.Printing;
using System;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Printer settings, stored under SettingCollectionNames.PrinterSettings. The flat fields cover
    /// labels, reports, bills of lading (BOL) and dangerous goods (DG). Each PELVAVIO_ property
    /// holds one per-document printer object.
    /// </summary>
    public class Printers
    {
        private string _AdobePath;
        /// <summary>
        /// These initializers run before the constructor body. The label save path and the four
        /// network folder fields start empty even though the constructor never assigns them.
        /// </summary>
        private string _LabelSaveUNCPath = String.Empty;
        private string _NetworkFolderFreightBOL = String.Empty;
        private string _NetworkFolderReports = String.Empty;
        private string _NetworkFolderLabels = String.Empty;
        private string _NetworkFolderDGHaz = String.Empty;
        /// <summary>
        /// The enabled flag is public, but CustomLabelUNC has only a private property. The path
        /// starts empty, and no member here writes it afterwards.
        /// </summary>
        private bool _CustomLabelUNCEnabled;
        private string _CustomLabelUNC;
        private ThermalLabelType _LabelType;
        private ThermalLabelOrientation _LabelOrientation;
        private LabelPrinterTypes _LabelPrinterType;
        /// <summary>
        /// The two label outputs use LabelPrinter, which adds a label type. The other seven use
        /// ReportPrinter, including MedPackLabelPrinter, so it carries no label type.
        /// </summary>
        public LabelPrinter PELVAVIO_OutboudLabelPrinter { get; set; }
        public LabelPrinter PELVAVIO_ReturnLabelPrinter { get; set; }
        public ReportPrinter PELVAVIO_MedPackLabelPrinter { get; set; }
        public ReportPrinter PELVAVIO_CommercialInvoicePrinter { get; set; }
        public ReportPrinter PELVAVIO_ConsignmentNotePrinter { get; set; }
        public ReportPrinter PELVAVIO_ACSPrinter { get; set; }
        public ReportPrinter PELVAVIO_SummaryManifestPrinter { get; set; }
        public ReportPrinter PELVAVIO_DetailedManifestPrinter { get; set; }
        public ReportPrinter PELVAVIO_PDFManifestPrinter { get; set; }
        private string _LabelPrinterUNC;
        private PaperPrinterType _ReportPrinterType;
        private string _ReportPrinterPath;
        private PaperPrinterType _DGPrinterType;
        private string _DGPrinterPath;
        /// <summary>
        /// The four PrintQueue fields start null from the constructor. They are filled only by
        /// whoever assigns the matching public property.
        /// </summary>
        private PrintQueue _LabelPrinterQueue;
        private PrintQueue _ReportPrinterQueue;
        private string _BOLPrinterQueueName;
        private string _BOLPrinterPath;
        private PaperPrinterType _BOLPrinterType;
        private string _LabelPrinterQueueName;
        private string _ReportPrinterQueueName;
        private string _DGPrinterQueueName;
        private PrintQueue _DGPrinterQueue;
        private string _ReportPrintUNCPath;
        private string _BOLPrintUNCPath;
        private string _DGPrintUNCPath;
        private string _LabelPrintUNCPath;
        private string _BOLSaveUNCPath;
        private PrintSaveType _BOLSavePrintType;
        private string _ReportSaveUNCPath;
        private PrintSaveType _ReportSavePrintType;
        private string _DGSaveUNCPath;
        private PrintSaveType _DGSavePrintType;
        private PrintSaveType _LBLSavePrintType;
        /// <summary>
        /// This is a public field that also backs the BOLPrinterQueue property. Writes through
        /// either one change the same value.
        /// </summary>
        public PrintQueue _BOLPrinterQueue;
        public string AdobePath { get { return _AdobePath; } set { _AdobePath = value; } }
        /// <summary>
        /// This is backed by _LBLSavePrintType, and the constructor sets it to None, as it does the
        /// other three save types.
        /// </summary>
        public PrintSaveType LabelSavePrintType { get { return _LBLSavePrintType; } set { _LBLSavePrintType = value; } }
        /// <summary>
        /// The constructor never assigns the Label, DG, BOL and Report PrintUNCPath fields. They
        /// read null until set, unlike the other path strings, which start empty.
        /// </summary>
        public string LabelPrintUNCPath { get { return _LabelPrintUNCPath; } set { _LabelPrintUNCPath = value; } }
        public string DGPrintUNCPath { get { return _DGPrintUNCPath; } set { _DGPrintUNCPath = value; } }
        public string BOLPrintUNCPath { get { return _BOLPrintUNCPath; } set { _BOLPrintUNCPath = value; } }
        public string ReportPrintUNCPath { get { return _ReportPrintUNCPath; } set { _ReportPrintUNCPath = value; } }
        public string DGSaveUNCPath { get { return _DGSaveUNCPath; } set { _DGSaveUNCPath = value; } }
        public PrintSaveType DGSavePrintType { get { return _DGSavePrintType; } set { _DGSavePrintType = value; } }
        public string ReportSaveUNCPath { get { return _ReportSaveUNCPath; } set { _ReportSaveUNCPath = value; } }
        public PrintSaveType ReportSavePrintType { get { return _ReportSavePrintType; } set { _ReportSavePrintType = value; } }
        public string LabelSaveUNCPath { get { return _LabelSaveUNCPath; } set { _LabelSaveUNCPath = value; } }
        public string BOLSaveUNCPath { get { return _BOLSaveUNCPath; } set { _BOLSaveUNCPath = value; } }
        public PrintSaveType BOLSavePrintType { get { return _BOLSavePrintType; } set { _BOLSavePrintType = value; } }
        public string BOLPrinterQueueName { get { return _BOLPrinterQueueName; } set { _BOLPrinterQueueName = value; } }
        public string BOLPrinterPath { get { return _BOLPrinterPath; } set { _BOLPrinterPath = value; } }
        /// <summary>
        /// Marked Obsolete, so any use from other code raises a compiler warning. The constructor
        /// still assigns Standard to this and to the other two PaperPrinterType properties.
        /// </summary>
        [Obsolete]
        public PaperPrinterType BOLPrinterType { get { return _BOLPrinterType; } set { _BOLPrinterType = value; } }
        public string DGPrinterQueueName { get { return _DGPrinterQueueName; } set { _DGPrinterQueueName = value; } }
        private string CustomLabelUNC { get { return _CustomLabelUNC; } set { _CustomLabelUNC = value; } }
        public bool CustomLabelUNCEnabled { get { return _CustomLabelUNCEnabled; } set { _CustomLabelUNCEnabled = value; } }
        public string ReportPrinterQueueName { get { return _ReportPrinterQueueName; } set { _ReportPrinterQueueName = value; } }
        public string LabelPrinterQueueName { get { return _LabelPrinterQueueName; } set { _LabelPrinterQueueName = value; } }
        /// <summary>
        /// Starts as ThermalLabelType.None, and LabelOrientation likewise starts as None. Neither
        /// depends on LabelPrinterType.
        /// </summary>
        public ThermalLabelType LabelType
        {
            get { return _LabelType; }
            set { _LabelType = value; }
        }

        /// <summary>
        /// Starts as THERMAL_TRACKING. This is separate from each LabelPrinter object, which
        /// defaults its own LabelType to DirectThermal4x8, so the two can disagree.
        /// </summary>
        public LabelPrinterTypes LabelPrinterType
        {
            get { return _LabelPrinterType; }
            set { _LabelPrinterType = value; }
        }

        public string LabelPrinterUNC
        {
            get { return _LabelPrinterUNC; }
            set { _LabelPrinterUNC = value; }

        }
        public ThermalLabelOrientation LabelOrientation
        {
            get { return _LabelOrientation; }
            set { _LabelOrientation = value; }
        }

        [Obsolete]
        public PaperPrinterType ReportPrinterType
        {
            get { return _ReportPrinterType; }
            set { _ReportPrinterType = value; }
        }

        public string ReportPrinterPath
        {
            get { return _ReportPrinterPath; }
            set { _ReportPrinterPath = value; }
        }

        /// <summary>
        /// Reads and writes the public _BOLPrinterQueue field rather than a private one.
        /// </summary>
        public PrintQueue BOLPrinterQueue
        {
            get { return _BOLPrinterQueue; }
            set { _BOLPrinterQueue = value; }
        }

        public PrintQueue DGPrinterQueue
        {
            get { return _DGPrinterQueue; }
            set { _DGPrinterQueue = value; }
        }

        public PrintQueue ReportPrinterQueue
        {
            get { return _ReportPrinterQueue; }
            set { _ReportPrinterQueue = value; }
        }

        public PrintQueue LabelPrinterQueue
        {
            get { return _LabelPrinterQueue; }
            set { _LabelPrinterQueue = value; }
        }

        [Obsolete]
        public PaperPrinterType DGPrinterType
        {
            get { return _DGPrinterType; }
            set { _DGPrinterType = value; }
        }

        public string DGPrinterPath
        {
            get { return _DGPrinterPath; }
            set { _DGPrinterPath = value; }
        }

        /// <summary>
        /// The four Obsolete network folder properties start empty through their field
        /// initializers, not through the constructor.
        /// </summary>
        [Obsolete]
        public string NetworkFolderFreightBOL { get { return _NetworkFolderFreightBOL; } set { _NetworkFolderFreightBOL = value; } }

        [Obsolete]
        public string NetworkFolderReports { get { return _NetworkFolderReports; } set { _NetworkFolderReports = value; } }

        [Obsolete]
        public string NetworkFolderLabels { get { return _NetworkFolderLabels; } set { _NetworkFolderLabels = value; } }

        [Obsolete]
        public string NetworkFolderDGHaz { get { return _NetworkFolderDGHaz; } set { _NetworkFolderDGHaz = value; } }

        /// <summary>
        /// Some defaults go through property setters and others straight to fields. Both reach the
        /// same backing fields, so the order of these assignments does not change the result.
        /// </summary>
        public Printers()
            : base()
        {
            _CustomLabelUNC = String.Empty;
            _CustomLabelUNCEnabled = false;
            _LabelType = ThermalLabelType.None;
            _LabelOrientation = ThermalLabelOrientation.None;
            _LabelPrinterType = LabelPrinterTypes.THERMAL_TRACKING;
            this.LabelPrinterUNC = String.Empty;
            _ReportPrinterPath = String.Empty;
            this.AdobePath = String.Empty;
            this.BOLPrinterPath = String.Empty;
            this.BOLPrinterQueueName = String.Empty;
            // Going through the Obsolete setters here raises compiler warnings inside the class
            // itself, but it still gives each paper printer type a Standard default.
            this.BOLPrinterType = PaperPrinterType.Standard;
            this.DGPrinterType = PaperPrinterType.Standard;
            this.ReportPrinterType = PaperPrinterType.Standard;
            _DGPrinterPath = String.Empty;
            // A null queue means no resolved printer yet. Code reading these properties has to
            // allow for it.
            this.ReportPrinterQueue = null;
            this.DGPrinterQueue = null;
            this.LabelPrinterQueue = null;
            this.BOLPrinterQueue = null;
            _LabelPrinterQueueName = String.Empty;
            _ReportPrinterQueueName = String.Empty;
            _DGPrinterQueueName = String.Empty;
            // With every save type at None and the save paths empty, a new instance describes no
            // saving for labels, DG, BOL or reports.
            _LBLSavePrintType = PrintSaveType.None;
            _DGSavePrintType = PrintSaveType.None;
            _DGSaveUNCPath = String.Empty;
            _BOLSavePrintType = PrintSaveType.None;
            _BOLSaveUNCPath = String.Empty;
            _ReportSavePrintType = PrintSaveType.None;
            _ReportSaveUNCPath = String.Empty;

            // Each per-document printer starts with an empty queue name, save path and printer
            // UNC. That is exactly the state SetIfUnSet needs before it will apply defaults.
            this.PELVAVIO_OutboudLabelPrinter = new LabelPrinter();
            this.PELVAVIO_ReturnLabelPrinter = new LabelPrinter();
            this.PELVAVIO_MedPackLabelPrinter = new ReportPrinter();
            this.PELVAVIO_CommercialInvoicePrinter = new ReportPrinter();
            this.PELVAVIO_ConsignmentNotePrinter = new ReportPrinter();
            this.PELVAVIO_ACSPrinter = new ReportPrinter();
            this.PELVAVIO_SummaryManifestPrinter = new ReportPrinter();
            this.PELVAVIO_DetailedManifestPrinter = new ReportPrinter();
            this.PELVAVIO_PDFManifestPrinter = new ReportPrinter();
        }
    }

}

/*
 * Holds the settings for one label printer: the enabled flag, queue name and UNC, label format and
 * doc tab, save paths, the print/save mode and the file-printing options. The constructor fixes
 * the defaults, including a save path of C:\Labels, a 30 second file print timeout and printing
 * on. TransactionalPrinterUNCOrFilePath reads the mode and the file-printing flag to decide
 * whether labels go to the save path or to the printer UNC. CloneObject copies the settings into a
 * new instance, and both objects then share the same PrintQueue object.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// This Class holds the Label Printer Other Selection Properties.
    /// </summary>
    [Serializable]
    public class LabelPrinter : System.ICloneable
    {
        public LabelPrinter()
        {
            _PrinterType = PrinterTypes.TheremalLabelSingleFile;
            _LabelType = LabelTypes.Zebra188;
            _PrinterUNC = "";
            _FSMSSaveFilePath = "C:\\Labels";
            _LocalSaveFilePath = "";
            _PrintOrSaveType = PriraVik.BusinessObjects.Enums.PrintSaveType.PrintingOn;
            _DocTab = DocTabOrientations.Top;
            _isEnabled = false;
            _QueueName = "";
            _SystemPrintQueue = null;
            FilePrintTimeoutInSeconds = 30;
            FilePrintingEnabled = false;
            CustomLabelEnabled = false;
        }

        bool _isEnabled;
        [System.ComponentModel.Description("Enabled")]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        string _QueueName;
        public string QueueName
        {
            get { return _QueueName; }
            set { _QueueName = value; }
        }

        /// <summary>
        /// This is a live print queue handle that is excluded from XML serialization. It is null
        /// after construction and after deserializing, until a caller assigns one.
        /// </summary>
        System.Printing.PrintQueue _SystemPrintQueue;
        [System.Xml.Serialization.XmlIgnore]
        public System.Printing.PrintQueue SystemPrintQueue
        {
            get { return _SystemPrintQueue; }
            set { _SystemPrintQueue = value; }
        }

        DocTabOrientations _DocTab;
        [FSMSTaggedFieldID("1370")]
        [System.ComponentModel.Description("Doc Tab Orientation")]
        public DocTabOrientations DocTab
        {
            get { return _DocTab; }
            set { _DocTab = value; }
        }

        string _PrinterUNC;
        [System.ComponentModel.Description("Printer UNC")]
        public string PrinterUNC
        {
            get { return _PrinterUNC; }
            set { _PrinterUNC = value; }
        }

        /// <summary>
        /// TransactionalPrinterUNCOrFilePath uses this as the destination whenever printing is off
        /// or file printing is enabled.
        /// </summary>
        string _FSMSSaveFilePath;

        [System.ComponentModel.Description("FSMS Save File Path")]
        public string FSMSSaveFilePath
        {
            get { return _FSMSSaveFilePath; }
            set { _FSMSSaveFilePath = value; }
        }

        string _LocalSaveFilePath;

        [System.ComponentModel.Description("Save File Path")]
        public string LocalSaveFilePath
        {
            get { return _LocalSaveFilePath; }
            set { _LocalSaveFilePath = value; }
        }


        bool _FilePrintingEnabled;

        [System.ComponentModel.Description("File Printing Enabled")]
        public bool FilePrintingEnabled
        {
            get { return _FilePrintingEnabled; }
            set { _FilePrintingEnabled = value; }
        }

        bool _CustomLabelEnabled;

        [System.ComponentModel.Description("Custom Label Enabled")]
        public bool CustomLabelEnabled
        {
            get { return _CustomLabelEnabled; }
            set { _CustomLabelEnabled = value; }
        }

        PriraVik.BusinessObjects.Enums.PrintSaveType _PrintOrSaveType;
        [System.ComponentModel.Description("Label Print and/or Save")]
        public PriraVik.BusinessObjects.Enums.PrintSaveType PrintOrSaveType
        {
            get { return _PrintOrSaveType; }
            set { _PrintOrSaveType = value; }
        }

        PrinterTypes _PrinterType;
        [FSMSTaggedFieldID("1282")]
        [System.ComponentModel.Description("Label Printer Type")]
        public PrinterTypes PrinterType
        {
            get { return _PrinterType; }
            set { _PrinterType = value; }
        }

        LabelTypes _LabelType;
        [FSMSTaggedFieldID("187")]
        [System.ComponentModel.Description("Label Format")]
        public LabelTypes LabelType
        {
            get { return _LabelType; }
            set { _LabelType = value; }
        }

        /// <summary>
        /// The value is in seconds. The constructor sets 30, and this setter enforces no range, so
        /// zero or negative values are stored as given.
        /// </summary>
        int _FilePrintTimeoutInSeconds;
        [System.ComponentModel.Description("File Print Timeout In Seconds")]
        public int FilePrintTimeoutInSeconds
        {
            get { return _FilePrintTimeoutInSeconds; }
            set { _FilePrintTimeoutInSeconds = value; }
        }

        /// <summary>
        /// This property is read-only and computed on each read, so it reflects the current
        /// PrintOrSaveType, FilePrintingEnabled and path values at that moment.
        /// </summary>
        [FSMSTaggedFieldID("537")]
        [System.ComponentModel.Description("Printer UNC or File Path Transactional")]
        public string TransactionalPrinterUNCOrFilePath
        {
            // Picks the save path when either printing-off mode is set or FilePrintingEnabled is
            // true, and otherwise the printer UNC. With the constructor defaults, PrintingOn and
            // file printing off give PrinterUNC, which is empty. Setting FilePrintingEnabled to
            // true instead gives C:\Labels.
            get
            {
                if ((PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintingOff) ||
                    (PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintingOffCompleteShipsOff) || FilePrintingEnabled)
                    return FSMSSaveFilePath; //Return FSMS Path
                else
                    return PrinterUNC; //Return Printer UNC
            }
        }

        /// <summary>
        /// Builds a new instance, so the constructor defaults apply first and are then overwritten
        /// by this object's values. SystemPrintQueue is a reference assignment, so both objects use
        /// the same PrintQueue instance afterwards.
        /// </summary>
        public LabelPrinter CloneObject()
        {
            LabelPrinter lpos = new LabelPrinter();

            lpos.IsEnabled = this.IsEnabled;
            lpos.DocTab = this.DocTab;
            lpos.PrinterType = this.PrinterType;
            lpos.LabelType = this.LabelType;
            lpos.PrinterUNC = this.PrinterUNC;
            lpos.PrintOrSaveType = this.PrintOrSaveType;
            lpos.QueueName = this.QueueName;
            lpos.SystemPrintQueue = this.SystemPrintQueue;
            lpos.FSMSSaveFilePath = this.FSMSSaveFilePath;
            lpos.FilePrintTimeoutInSeconds = this.FilePrintTimeoutInSeconds;
            lpos.FilePrintingEnabled = this.FilePrintingEnabled;
            lpos.CustomLabelEnabled = this.CustomLabelEnabled;

            return lpos;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}

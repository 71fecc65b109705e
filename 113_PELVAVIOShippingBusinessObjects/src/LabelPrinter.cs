/*
 * Holds the settings for one label printer as a serializable object: which Windows print queue or
 * UNC share receives labels, whether labels are printed, saved to a file or both, the label format
 * and doc-tab orientation, and a file-print timeout. The constructor gives every setting a
 * default. CloneObject builds a fresh instance and copies each of the fourteen backing values
 * across, and Clone exposes that copy through ICloneable. TransactionalPrinterUNCOrFilePath is the
 * one derived value: it picks either a file path or the printer share, based on the print/save
 * mode.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System;
using System.ComponentModel;
using System.Printing;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class LabelPrinter : ICloneable
    {
        #region Private Variables

        private bool _isEnabled;
        private string _QueueName;
        /// <summary>
        /// Live print queue handle; XmlIgnore on its property keeps it out of XML serialization, so
        /// after XML deserializing it is null until code assigns it again.
        /// </summary>
        private PrintQueue _SystemPrintQueue;
        private DocTabOrientations _DocTab;
        private string _PrinterUNC;
        private string _FSMSSaveFilePath;
        private string _LocalSaveFilePath;
        private bool _FilePrintingEnabled;
        private bool _CustomLabelEnabled;
        private PrintSaveType _PrintOrSaveType;
        private PrinterTypes _PrinterType;
        private LabelTypes _LabelType;
        /// <summary>
        /// The constructor defaults this to 30 seconds; the setter accepts any int without a range
        /// check.
        /// </summary>
        private int _FilePrintTimeoutInSeconds;
        private bool _PrintErrorLabel;
        
        #endregion

        #region Properties

        [Description("Enabled")]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        [Description("Windows Printer Name")]
        public string QueueName
        {
            get { return _QueueName; }
            set
            {
                _QueueName = value;
            }
        }

        [XmlIgnore]
        [Description("NOTIMPORTABLE")]
        public PrintQueue SystemPrintQueue
        {
            get { return _SystemPrintQueue; }
            set { _SystemPrintQueue = value; }
        }

        [Description("NOTIMPORTABLE")]
        public DocTabOrientations DocTab
        {
            get { return _DocTab; }
            set { _DocTab = value; }
        }

		[Description("Printer UNC")]
		public string PrinterUNC
		{
            get { return _PrinterUNC; }
            set { _PrinterUNC = value; }
		}

        [Description("NOTIMPORTABLE")]
         public string FSMSSaveFilePath
         {
             get
             {
                 return _FSMSSaveFilePath;
             }
             set { _FSMSSaveFilePath = value; }
         }

         [Description("Save File Path")]
         public string LocalSaveFilePath
         {
             get
             {
                 return _LocalSaveFilePath;
             }
             set { _LocalSaveFilePath = value; }
         }

         [Description("NOTIMPORTABLE")]
        public bool FilePrintingEnabled
        {
            get { return _FilePrintingEnabled; }
            set { _FilePrintingEnabled = value; }
        }

         [Description("NOTIMPORTABLE")]
         public bool CustomLabelEnabled
         {
             get { return _CustomLabelEnabled; }
             set { _CustomLabelEnabled = value; }
         }

        [Description("Label Print and/or Save")]
        public PrintSaveType PrintOrSaveType
        {
            get { return _PrintOrSaveType; }
            set { _PrintOrSaveType = value; }
        }

        [Description("NOTIMPORTABLE")]
        public PrinterTypes PrinterType
        {
            get { return _PrinterType; }
            set { _PrinterType = value; }
        }

        [FSMSTaggedFieldID("187")]
        [Description("Label Format")]
        public LabelTypes LabelType
        {
            get { return _LabelType; }
            set { _LabelType = value; }
        }

        [Description("NOTIMPORTABLE")]
        public int FilePrintTimeoutInSeconds
        {
             get { return _FilePrintTimeoutInSeconds; }
             set { _FilePrintTimeoutInSeconds = value; }
        }

        [Description("NOTIMPORTABLE")]
        public string TransactionalPrinterUNCOrFilePath
        {
            get 
            {
                // File output is chosen when the mode is FileOnly or PrinterAndFile, and also when
                // FilePrintingEnabled is true even in Printer mode. For example, Printer mode with
                // FilePrintingEnabled true returns FSMSSaveFilePath, while Printer mode with it
                // false returns PrinterUNC. LocalSaveFilePath is never returned here.
                if (PrintOrSaveType == PrintSaveType.FileOnly || PrintOrSaveType == PrintSaveType.PrinterAndFile || FilePrintingEnabled)
                {
                    return FSMSSaveFilePath;
                }
                else
                {
                    return PrinterUNC;
                }
            }
        }

        [Description("Print Error Label")]
        public bool PrintErrorLabel
        {
            get { return _PrintErrorLabel; }
            set { _PrintErrorLabel = value; }
        }

        #endregion
        #region Constructor

	    public LabelPrinter()
	    {
            // Defaults are disabled, printer-only output, top doc tab and a 30 second file
            // timeout. The path and queue texts start as empty strings rather than null, so those
            // strings can be read before any configuration is loaded.
            PrinterType = PrinterTypes.TheremalLabelSingleFile;
            LabelType =LabelTypes.Zebra188;
		    this.PrinterUNC = "";
            this.FSMSSaveFilePath = "";
            this.LocalSaveFilePath = "";
		    this.PrintOrSaveType = PrintSaveType.Printer;
            this.DocTab = DocTabOrientations.Top;
            this.IsEnabled = false;
            this.QueueName = "";
            this.SystemPrintQueue = null;
            this.FilePrintTimeoutInSeconds = 30;
            this.FilePrintingEnabled = false;
            this.CustomLabelEnabled = false;
            this.PrintErrorLabel = false;
	    }

        #endregion 

        /// <summary>
        /// Member-by-member copy in which value and string settings become independent of the
        /// source. SystemPrintQueue is the same PrintQueue object in both instances, so changing or
        /// disposing it through one affects the other. A setting added to the class must also be
        /// copied here, or clones keep the constructor default for it.
        /// </summary>
        public LabelPrinter CloneObject()
        {
            LabelPrinter l = new LabelPrinter();
            l.IsEnabled = this.IsEnabled;
            l.DocTab = this.DocTab;
            l.PrinterType = this.PrinterType;
            l.LabelType = this.LabelType;
            l.PrinterUNC = this.PrinterUNC;
            l.PrintOrSaveType = this.PrintOrSaveType;
            l.QueueName = this.QueueName;
            l.SystemPrintQueue = this.SystemPrintQueue;
            l.FSMSSaveFilePath = this.FSMSSaveFilePath;
            l.FilePrintTimeoutInSeconds = this.FilePrintTimeoutInSeconds;
            l.FilePrintingEnabled = this.FilePrintingEnabled;
            l.CustomLabelEnabled = this.CustomLabelEnabled;
            l.PrintErrorLabel = this.PrintErrorLabel;
            l.LocalSaveFilePath = this.LocalSaveFilePath;
            return l;
        }

        #region ICloneable Members

        /// <summary>
        /// ICloneable entry point; gives the same copy as CloneObject, typed as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        #endregion

    }

}

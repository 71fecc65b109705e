/*
 * Holds the settings for one document printer: the Windows queue name, UNC share and save path,
 * whether output goes to the printer, a file or both, the paper printer type and an error-label
 * flag. The constructor sets defaults, CloneObject copies all eight backing values into a new
 * instance, and Clone returns that copy through ICloneable.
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
    public class ReportPrinters : ICloneable
    {
        #region Private Variables

        private string _QueueName;
		/// <summary>
		/// Live queue handle, excluded from XML serialization; CloneObject passes the same object
		/// on to the copy.
		/// </summary>
		private PrintQueue _SystemPrintQueue;
		private string _PrinterUNC;
		private string _SaveFilePath;
		private bool _IsEnabled;
		private PrintSaveType _PrintOrSaveType;
		private PaperPrinterType _PrinterType;
        private bool _PrintErrorLabel;
        #endregion

		#region Properties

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

        [FSMSTaggedFieldID("538")]
        [Description("Printer UNC")]
        public string PrinterUNC
        {
            get { return _PrinterUNC; }
            set { _PrinterUNC = value; }
        }
   
        [FSMSTaggedFieldID("568-1")]
        [Description("Save UNC File Path")]
		public string SaveFilePath
        {
            get { return _SaveFilePath; }
            set { _SaveFilePath = value; }
        }

		[Description("Is Enabled")]
		public bool IsEnabled
		{
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
		}

		[Description("Print or Save Type")]
		public PrintSaveType PrintOrSaveType
		{
			get { return _PrintOrSaveType; }
			set { _PrintOrSaveType = value; }
		}

		[Description("NOTIMPORTABLE")]
		public PaperPrinterType PrinterType
		{
			get { return _PrinterType; }
			set { _PrinterType = value; }
		}

        [Obsolete()]
		[Description("NOTIMPORTABLE")]
		public string TransactionalPrinterUNCOrFilePath
		{
			get 
			{
				// Only FileOnly selects SaveFilePath; both PrinterAndFile and Printer return
				// PrinterUNC. This differs from the LabelPrinter property of the same name, which
				// also picks the file path for PrinterAndFile.
				if (PrintOrSaveType == PrintSaveType.FileOnly)
				{
					return SaveFilePath;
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

        public ReportPrinters()
        {
            // IsEnabled is not set here, so a new instance starts disabled through the bool
            // default. Strings start empty rather than null, and output defaults to printer-only
            // with the Laser printer type.
            this.PrinterUNC = "";
            this.QueueName = "";
            this.SystemPrintQueue = null;
            this.PrinterType = PaperPrinterType.Laser;
            this.PrintOrSaveType = PrintSaveType.Printer;
            this.SaveFilePath = "";
            this.PrintErrorLabel = false;
        }
        
        #endregion

        /// <summary>
        /// Strings and enums copy independently; a new setting must be added here too, or clones
        /// keep its constructor default.
        /// </summary>
        public ReportPrinters CloneObject()
        {
            ReportPrinters p = new ReportPrinters();
            p.PrinterUNC = this.PrinterUNC;
            p.QueueName = this.QueueName;
            p.SystemPrintQueue = this.SystemPrintQueue;
            p.PrinterType = this.PrinterType;
            p.PrintOrSaveType = this.PrintOrSaveType;
            p.SaveFilePath = this.SaveFilePath;
            p.PrintErrorLabel = this.PrintErrorLabel;
            p.IsEnabled = this.IsEnabled;
            return p;
        }

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

    }

   
}

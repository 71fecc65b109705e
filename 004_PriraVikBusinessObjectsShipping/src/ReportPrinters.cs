using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;
using System.Printing;
using System.Xml.Serialization;


namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Define a Report Printer instance to be used by a Label Box (or in all labels except DG/HazMat Form printing and Freight BOL printing)
    /// </summary>
    [Serializable]
    public class ReportPrinters : ICloneable
    {
        private string _QueueName;
        private PrintQueue _SystemPrintQueue;
        private ReportCodes _ReportCode;
        private string _PrinterUNC;
        private string _SaveFilePath;
        private PrintSaveType _PrintOrSaveType;
        private PaperPrinterType _PrinterType;

        /// <summary>
        /// The name of the printer queue selected for this report instance
        /// </summary>
        public string QueueName
        {
            // The XML serializer writes the queue name, while the live PrintQueue below is
            // skipped.
            get { return _QueueName; }
            set { _QueueName = value; }
        }

        /// <summary>
        /// The .NET PrintQueue object for theseector/type specified (useful for reading the properties of the printer type and capabilities)
        /// </summary>
        [XmlIgnore]
        public PrintQueue SystemPrintQueue
        {
            get { return _SystemPrintQueue; }
            set { _SystemPrintQueue = value; }
        }

        /// <summary>
        /// The valid ReportCodes value identifying the format that printed as output
        /// </summary>
        [FSMSTaggedFieldID("1373-1")]
        [Description("Report Code")]
        public ReportCodes ReportCode
        {
            get
            {
                return _ReportCode;
            }
            set
            {
                _ReportCode = value;
            }
        }

        /// <summary>
        /// The printer UNC path that is defined in Windows registry for the report
        /// </summary>
        [FSMSTaggedFieldID("538")]
        [Description("Printer UNC")]        
        public string PrinterUNC
        {
            get
            {
                return _PrinterUNC;
            }
            set
            {
                _PrinterUNC = value;
            }
        }

        /// <summary>
        /// The file path to which the printed output should be saved (if <see cref="PrintSaveType"/> is set to SaveFile or PrintAndSave)
        /// </summary>
        [FSMSTaggedFieldID("568-1")]
        [Description("Save File Path")]
        public string SaveFilePath
        {
            get
            {
                return _SaveFilePath;
            }
            set
            {
                _SaveFilePath = value;
            }
        }

        /// <summary>
        /// Whether this report instance is enabled for printing - PrinterUNC indicates whether the application is configured to use this report output.
        /// </summary>
        [Description("Is Enabled")]
        public bool IsEnabled
        {
            // Enabled is derived, not stored: any non-blank PrinterUNC counts as enabled. It
            // throws if PrinterUNC has been set to null.
            get
            {
                if (PrinterUNC.Trim() != "")
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Whether report should be printed, saved, or printed and saved
        /// </summary>
        [Description("Report Print and/or Save")]
        public PrintSaveType PrintOrSaveType
        {
            get { return _PrintOrSaveType; }
            set { _PrintOrSaveType = value; }
        }

        /// <summary>
        /// The type of paper on which the selected printer prints (Laser or Thermal)
        /// </summary>
        public PaperPrinterType PrinterType
        {
            get { return _PrinterType; }
            set { _PrinterType = value; }
        }


        #region REMOVEURSAXLATEUNC
        /// <summary>
        /// Reads either the file save path or the printer UNC depending on the PrintOrSave setting
        /// For use with properly reading the XML transactional side
        /// </summary>
        [Obsolete()]
        [Description("NOTIMPORTABLE")]
        public string TransactionalPrinterUNCOrFilePath
        {
            get
            {
                // Only SaveFile selects the save path. Print and every other mode fall through to
                // the printer UNC.
                if (PrintOrSaveType == PrintSaveType.SaveFile)
                {
                    return SaveFilePath;
                }
                else
                {
                    return PrinterUNC;
                }
            }
        }
        #endregion REMOVEURSAXLATEUNC


        /// <summary>
        /// The defaults are print mode, laser paper, no report and no live queue. With PrinterUNC
        /// empty, IsEnabled reads false.
        /// </summary>
        public ReportPrinters()
        {
            PrinterUNC = "";
            QueueName = "";
            ReportCode = ReportCodes.NONE;
            SystemPrintQueue = null;
            PrinterType = PaperPrinterType.Laser;
            PrintOrSaveType = PrintSaveType.Print;
            SaveFilePath = "";
        }

        #region ICloneable Members

        /// <summary>
        /// The PrintQueue reference is shared, not duplicated, so the copy and the original point
        /// at the same live queue object.
        /// </summary>
        public ReportPrinters CloneObject()
        {
            ReportPrinters F = new ReportPrinters();
            F.PrinterUNC = PrinterUNC;
            F.QueueName = QueueName;
            F.ReportCode = ReportCode;
            F.SystemPrintQueue = SystemPrintQueue;
            F.PrinterType = PrinterType;
            F.PrintOrSaveType = PrintOrSaveType;
            F.SaveFilePath = SaveFilePath;
            return F;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}

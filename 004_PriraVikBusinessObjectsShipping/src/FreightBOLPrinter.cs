using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;
using System.Printing;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Defines attributes of the printer to use when printing an Bill Of Lading (Freight) Form
    /// </summary>
    public class FreightBOLPrinter : ICloneable
    {
        /// <summary>
        /// Enablement is a stored flag. Nothing here ties it to PrinterUNC being filled.
        /// </summary>
        private bool _isEnabled;
        private string _QueueName;
        private PrintQueue _SystemPrintQueue;
        private PaperPrinterType _PrinterType;
        private string _PrinterUNC;
        private string _SaveFilePath;
        private ReportCodes _ReportCode;
        private PrintSaveType _PrintOrSaveType;


        /// <summary>
        /// Whether the printer is enabled (indicates whether there is a valid printer UNC to use for printing)
        /// </summary>
        [Description("Enabled")]
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        /// <summary>
        /// The name of the queue as selected in the print dialog.
        /// </summary>
        public string QueueName
        {
            get { return _QueueName; }
            set { _QueueName = value; }
        }

        /// <summary>
        /// The PrintQueue object that defines the paper types available for a given printer.  Useful for reading the printer properties and capabilties.
        /// </summary>
        [XmlIgnore]
        public PrintQueue SystemPrintQueue
        {
            get { return _SystemPrintQueue; }
            set { _SystemPrintQueue = value; }
        }

        /// <summary>
        /// The printer type (thermal or laser) for the selected printer for BOL printing
        /// </summary>
        [Description("BOL Printer Type")]
        public PaperPrinterType PrinterType
        {
            get
            {
                return _PrinterType;
            }
            set
            {
                _PrinterType = value;
            }
        }

        /// <summary>
        /// The printer UNC path for printing the BOL.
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
        /// The file path to save the BOL Output if <see cref="PrintOrSaveType"/> is set to PrintAndSave, SaveFile, OR SaveAndLaunch
        /// </summary>
        [Description("BOL File Path")]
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
        /// The report code (output format) for the printed BOL
        /// </summary>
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
        /// Indicates whether the BOL should be printed, saved or printed AND saved
        /// </summary>
        [Description("BOL Print and/or Save")]
        public PrintSaveType PrintOrSaveType
        {
            get { return _PrintOrSaveType; }
            set { _PrintOrSaveType = value; }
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
                // Only SaveFile returns the path. PrintAndSave and SaveAndLaunch still return the
                // printer UNC.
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
        /// Creates an empty instance of the FreightBOLPrinter object
        /// </summary>
        public FreightBOLPrinter()
        {
            PrinterUNC = "";
            QueueName = "";
            SystemPrintQueue = null;
            // Unlike the other printer settings, a BOL printer defaults to saving to a file rather
            // than printing.
            PrintOrSaveType = PrintSaveType.SaveFile;
            PrinterType = PaperPrinterType.Laser;
            SaveFilePath = "";
            ReportCode = ReportCodes.NONE;
            IsEnabled = false;
        }

        #region ICloneable Members

        /// <summary>
        /// Clones a copy of the current instance without reference to the original object
        /// </summary>
        /// <returns></returns>
        public FreightBOLPrinter CloneObject()
        {
            // Every member is copied. The live PrintQueue is shared by reference, not duplicated.
            FreightBOLPrinter F = new FreightBOLPrinter();
            F.IsEnabled = IsEnabled;
            F.PrinterUNC = PrinterUNC;
            F.SaveFilePath = SaveFilePath;
            F.ReportCode = ReportCode;
            F.QueueName = QueueName;
            F.PrintOrSaveType = PrintOrSaveType;
            F.PrinterType = PrinterType;
            F.SystemPrintQueue = SystemPrintQueue;
            return F;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion

    }
}

/*
 * Holds the printer or file-save settings for the DG/HazMat form: a printer UNC and queue name, a
 * save path, a report code, a paper printer type, a print-or-save mode and an enabled flag. The
 * constructor gives every field a default: disabled, empty strings, no queue, laser, print, and
 * report code NONE. As a result, the string properties of a new instance are not null. XmlIgnore
 * keeps the live PrintQueue out of XML. CloneObject builds a new instance through the public
 * setters, and the copy shares that PrintQueue reference with the source.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;
using System.Printing;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Define a Report Printer instance to be used by a Shipment for printing DG/HazMat Form printing 
    /// </summary>
    [Serializable]
    public class DGHazReportPrinters : ICloneable
    {
        /// <summary>
        /// These are the backing fields, one per property. The constructor and CloneObject write
        /// them only through those properties.
        /// </summary>
        private string _PrinterUNC;
        private string _SaveFilePath;
        private ReportCodes _ReportCode;
        private string _QueueName;
        /// <summary>
        /// This is the live queue handle. It is not serialized, and CloneObject shares it rather
        /// than copying it.
        /// </summary>
        private PrintQueue _SystemPrintQueue;
        private PaperPrinterType _PrinterType;
        private bool _IsEnabled;
        private PrintSaveType _PrintORSaveType;

        /// <summary>
        /// This is a read-only mirror of IsEnabled under its own tagged field ID. It has no backing
        /// field, so it reports whatever IsEnabled currently holds.
        /// </summary>
        [FSMSTaggedFieldID("1493")]
        public bool DGHazFormPrintFlag
        {
            get
            {
                return IsEnabled;
            }
        }

        [FSMSTaggedFieldID("1679")]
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

        [FSMSTaggedFieldID("568-2")]
        [Description("Save File Path")]
        public string SaveFilePath
        {
            get
            {
                return this._SaveFilePath;
            }
            set
            {
                this._SaveFilePath = value;
            }
        }
        /// <summary>
        /// The report code starts as NONE and is copied as a plain enum value.
        /// </summary>
        [FSMSTaggedFieldID("1373-2")]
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
        /// The queue name is kept apart from PrinterUNC and starts as an empty string. Neither
        /// value is derived from the other.
        /// </summary>
        public string QueueName
        {
            get { return _QueueName; }
            set { _QueueName = value; }
        }

        /// <summary>
        /// XmlIgnore leaves this out of XML output. An instance rebuilt from XML holds the null
        /// that the constructor sets until a caller assigns a queue.
        /// </summary>
        [XmlIgnore]
        public PrintQueue SystemPrintQueue
        {
            get { return _SystemPrintQueue; }
            set { _SystemPrintQueue = value; }
        }

        /// <summary>
            /// Identifies whether the printer a laser or thermal printer (or handboard)
            /// </summary>
            [FSMSTaggedFieldID("1680")]
            [Description("DG Printer Type")]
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


            [Description("Is Enabled")]
            public bool IsEnabled
            {
                get
                {
                    return _IsEnabled;
                }
                set
                {
                    _IsEnabled = value;
                }
            }


            [Description("DG/Haz Report Print and/or Save")]
            public PrintSaveType PrintOrSaveType
            {
                get
                {
                    return _PrintORSaveType;
                }
                set
                {
                    _PrintORSaveType = value;
                }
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
                // The target depends on PrintOrSaveType. Only SaveFile returns SaveFilePath; Print
                // and every other value return PrinterUNC.
                get
                {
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
        /// Empty constructor
        /// </summary>
        public DGHazReportPrinters()
        {
            // The defaults leave the form disabled and set to print rather than save, on a laser
            // printer, with report code NONE.
            IsEnabled = false;
            PrinterUNC = "";
            QueueName = "";
            SystemPrintQueue = null;
            PrinterType = PaperPrinterType.Laser;
            PrintOrSaveType = PrintSaveType.Print;
            SaveFilePath = "";
            ReportCode = ReportCodes.NONE;
        }

        /// <summary>
        /// Copies each property into a new instance through the setters. Strings and enums cannot
        /// be changed through the source afterwards, but SystemPrintQueue is the same object in
        /// both.
        /// </summary>
        public DGHazReportPrinters CloneObject()
        {
            DGHazReportPrinters F = new DGHazReportPrinters();
            F.PrinterUNC = PrinterUNC;
            F.IsEnabled = IsEnabled;
            F.QueueName = QueueName;
            F.SystemPrintQueue = SystemPrintQueue;
            F.PrinterType = PrinterType;
            F.PrintOrSaveType = PrintOrSaveType;
            F.SaveFilePath = SaveFilePath;
            F.ReportCode = ReportCode;
            return F;
        }

        /// <summary>
        /// This is the ICloneable entry point. It returns the CloneObject result typed as object.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

    }
}

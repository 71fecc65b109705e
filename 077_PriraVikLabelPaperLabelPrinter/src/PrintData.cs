using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    /// <summary>
    /// Chooses the printer Create sends the label to. The default is DoNotPrint.
    /// </summary>
    [Guid("D25A5D57-33B1-454B-A762-5C9517A9DC8A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class PrintData : _PrintData
    {
        /// <summary>
        /// COM clients pass these numeric values, so existing numbers must not change.
        /// </summary>
        public enum PrintMethods : int
        {
            /// <summary>
            /// Do not print the label
            /// </summary>
            DoNotPrint = 0,
            /// <summary>
            /// Use PrinterName variable
            /// </summary>
            PrintUsingDefinedPrinter = 1,
            /// <summary>
            /// Uses profile's printer name
            /// </summary>
            PrintUsingProfilesPrinter = 2,
            /// <summary>
            /// Uses WIndows default printer name
            /// </summary>
            PrintUsingWindowsDefaultPrinter = 3
        }
        public PrintMethods PrintMethod { get; set; }
        /// <summary>
        /// Used only with PrintUsingDefinedPrinter, and it must exactly match an installed printer
        /// name.
        /// </summary>
        public string PrinterName { get; set; }

        public PrintData()
        {
            this.PrintMethod = PrintMethods.DoNotPrint;
            this.PrinterName = "";
        }

        /// <summary>
        /// A new PrinterSettings starts on the Windows default printer, so this returns that
        /// printer's name.
        /// </summary>
        public string DefaultWindowsPrinterName()
        {
            //Returns the windows default printer name
            System.Drawing.Printing.PrinterSettings p = new System.Drawing.Printing.PrinterSettings();
            return p.PrinterName;
        }
    }
}

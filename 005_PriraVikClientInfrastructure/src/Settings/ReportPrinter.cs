/*
 * Describes one document's printer: where to print (queue name, resolved PrintQueue, printer UNC)
 * and where and how to save (save path and PrintSaveType). SetIfUnSet fills these only on an
 * all-empty object and then calls SetPrinter. SetPrinter looks the queue name up among the
 * installed printers.
 */
using System;
using System.Printing;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Client.Infrastructure.Settings
{
    public class ReportPrinter
    {
        public PrintSaveType SavePrintType { get; set; }
        public PrintQueue PrinterQueue { get; set; }
        public string PrinterUNC { get; set; }
        public string SaveUNCPath { get; set; }
        public string QueueName { get; set; }

        public ReportPrinter()
        {
            this.SavePrintType = PrintSaveType.None;
            this.PrinterQueue = null;
            this.PrinterUNC = String.Empty;
            this.SaveUNCPath = String.Empty;
            this.QueueName = String.Empty;
        }

        public void SetIfUnSet(string queueName, string saveUNC, string printUNC, PrintSaveType p, IPrinters printers)
        {
            // If any one of the three holds text, the whole update is skipped. A partly configured
            // printer keeps all its values, including SavePrintType.
            if (this.QueueName == String.Empty
                && this.SaveUNCPath == String.Empty
                && this.PrinterUNC == String.Empty)
            {
                this.QueueName = queueName;
                this.SaveUNCPath = saveUNC;
                this.PrinterUNC = printUNC;
                this.SavePrintType = p;
                SetPrinter(printers);
            }
        }

        public void SetPrinter(IPrinters printers)
        {
            // Nulls become empty strings first. A later SetIfUnSet then treats these fields as
            // unset.
            if (this.QueueName == null) this.QueueName = String.Empty;
            if (this.SaveUNCPath == null) this.SaveUNCPath = String.Empty;
            if (this.PrinterUNC == null) this.PrinterUNC = String.Empty;

            // With no queue name there is nothing to match, so PrinterQueue and PrinterUNC keep
            // their current values.
            if (String.IsNullOrEmpty(this.QueueName)) return;

            // The name must equal PrinterFullName exactly. With no match the queue is left as it
            // was, and with several matches the last one wins.
            foreach (PrinterItem printer in printers.InstalledPrinters)
            {
                if (printer.PrinterFullName == this.QueueName)
                {
                    // The UNC is replaced only for shared printers. A local match keeps whatever
                    // PrinterUNC already held.
                    this.PrinterQueue = printers.GetQueue(printer); if (printer.Shared) this.PrinterUNC = printer.UNC;
                }
            }
        }
    }
}

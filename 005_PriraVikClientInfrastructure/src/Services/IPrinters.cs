/*
 * Describes the machine's printers: shared and installed printers, their names and the default
 * name. It converts between a printer name and a share name, and returns the PrintQueue for an
 * installed printer.
 */
using System.Collections.Generic;
using System.Printing;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPrinters
    {
        List<SharedPrinter> SharedPrinters { get; }
        string DefaultPrinterName { get; }

        string GetSharedName(string printerName);

        string GetPrinterName(string share);

        List<string> PrinterNames { get; }

        List<PrinterItem> InstalledPrinters { get; }

        PrintQueue GetQueue(PrinterItem pi);
    }
}

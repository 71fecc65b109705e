/*
 * Prints data or runs a print job, reads saved print options matching a search, and lists printer
 * names along with the default one.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPrintService
    {
        void Print(PrintData data);
        
        void RunPrint(RunPrintJob data);
        
        List<DatabaseSettingItem> GetSavedOptions(ObjectDatabaseSearch search);

        List<string> PrinterNames { get; }

        string DefaultPrinterName { get; }
    }
}

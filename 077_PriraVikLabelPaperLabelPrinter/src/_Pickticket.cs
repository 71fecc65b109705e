/*
 * COM interface for Pickticket's create, print, merge and display methods. LoadProfile, Data and
 * ProfileName are public on the class but are not part of this interface.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("528B3270-A906-4CC8-8908-2E5E0DBD866D")]
    public interface _Pickticket
    {

        void Create();
        void PrintFile(String fileName, String ProfileOrPrinterName, bool PrinterNamePassed);
        void PrintThermal(String filename, String PrinterName);
        void DisplayFile(String fileName);

        void PrintFolder(String folderName, String profileOrPrinterName, bool printNamePassed);
        void MergeDirectory(String folderName, String outputFileName);
        void MergeAndPrintDirectory(String folderName, string outputFileName, String profileOrPrinterName, bool printNamePassed);
        
    }
}

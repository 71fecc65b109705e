/*
 * COM interface exposing PrintData's lookup of the Windows default printer name.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("CAC0B639-897B-43D8-8357-A7073DAA7327")]
    public interface _PrintData
    {
        string DefaultWindowsPrinterName();
    }
}

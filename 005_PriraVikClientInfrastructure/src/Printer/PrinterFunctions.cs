using System.Collections.Generic;
using System.Drawing.Printing;

namespace PriraVik.Client.Infrastructure.Printer
{
    /// <summary>
    /// Printer helpers for the print popups.
    /// </summary>
    public static class PrinterFunctions
    {
        /// <summary>
        /// The names of the printers installed on this machine, in the order Windows lists them.
        /// </summary>
        public static List<string> PrinterNames()
        {
            List<string> names = new List<string>();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                names.Add(name);
            }
            return names;
        }
    }
}

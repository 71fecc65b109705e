/*
 * Merges the printer settings already on a shipment into a cloned set of printers, then stores the
 * result back on the shipment. MapPrinters goes through each printer slot and calls one of two
 * MapPrinter overloads, chosen by the slot's declared type. It passes the shipment's current
 * printer first and the cloned printer second, and the cloned printer, changed in place, becomes
 * the shipment's printer. Non-empty values from an enabled shipment printer override the clone,
 * while a null or disabled one leaves the clone as it was, apart from the error-label flag.
 */
using PriraVik.BusinessObjects.Shipping;
using System.IO.Packaging;
using System.Linq;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// This will resolve the shipment printers with ones that may be mapped from import.
    /// First step is to determine how we are modifying the shipment Printers object.
    /// </summary>
    public static class MapPrintersClass
    {
        #region type 2 ReportPrinters
        /// <summary>
        /// PrintErrorLabel ends up true on every path, before any other check. Empty PrinterUNC,
        /// QueueName or SaveFilePath keep the clone's value, but PrintOrSaveType is always copied
        /// from an enabled source. Example: an enabled source with QueueName "Q2" and an empty
        /// PrinterUNC yields the clone's PrinterUNC with queue Q2.
        /// </summary>
        private static ReportPrinters MapPrinter(ReportPrinters mappedPrinterFromLink, ReportPrinters clonedPrinter)
        {
            clonedPrinter.PrintErrorLabel = true; // Default on

            if (mappedPrinterFromLink == null || !mappedPrinterFromLink.IsEnabled)
            {
                clonedPrinter.PrintErrorLabel = true;
                return clonedPrinter;
            }

            if (!string.IsNullOrEmpty(mappedPrinterFromLink.PrinterUNC))
            {
                clonedPrinter.PrinterUNC = mappedPrinterFromLink.PrinterUNC;
            }

            if (!string.IsNullOrEmpty(mappedPrinterFromLink.QueueName))
            {
                clonedPrinter.QueueName = mappedPrinterFromLink.QueueName;
            }

            if(!string.IsNullOrEmpty(mappedPrinterFromLink.SaveFilePath))
                clonedPrinter.SaveFilePath = mappedPrinterFromLink.SaveFilePath;

            clonedPrinter.PrintOrSaveType = mappedPrinterFromLink.PrintOrSaveType;

            return clonedPrinter;
        }
        #endregion

        #region type1 LabelPrinter
        /// <summary>
        /// LabelType is copied only when PrinterUNC or QueueName was copied. So if both are empty,
        /// the clone keeps its own LabelType, while LocalSaveFilePath (when non-empty) and
        /// PrintOrSaveType still come from the source.
        /// </summary>
        private static LabelPrinter MapPrinter(LabelPrinter mappedPrinterFromLink, LabelPrinter clonedPrinter)
        {
            if (mappedPrinterFromLink == null || !mappedPrinterFromLink.IsEnabled)
            {
                return clonedPrinter;
            }

            bool change = false;
            if (!string.IsNullOrEmpty(mappedPrinterFromLink.PrinterUNC))
            {
                clonedPrinter.PrinterUNC = mappedPrinterFromLink.PrinterUNC;
                change = true;
            }

            if (!string.IsNullOrEmpty(mappedPrinterFromLink.QueueName))
            {
                clonedPrinter.QueueName = mappedPrinterFromLink.QueueName;
                change = true;
            }

            if(change)
            {
                clonedPrinter.LabelType = mappedPrinterFromLink.LabelType;
            }

            if (!string.IsNullOrEmpty(mappedPrinterFromLink.LocalSaveFilePath))
                clonedPrinter.LocalSaveFilePath = mappedPrinterFromLink.LocalSaveFilePath;

            clonedPrinter.PrintOrSaveType = mappedPrinterFromLink.PrintOrSaveType;

            return clonedPrinter;
        }
        #endregion


        #region assign link printers
        /// <summary>
        /// With no printers on the shipment, the whole cloned set is assigned, so the shipment and
        /// the caller share that object. Otherwise each slot is replaced by the returned clone
        /// slot. clonedPrinters and its slots are dereferenced, so they must be non-null; for
        /// report printers this holds even when the source is disabled.
        /// </summary>
        public static void MapPrinters(ref Shipment s, Printer clonedPrinters)
        {
            if (s.Printers == null)
            {
                s.Printers = clonedPrinters;
                return;
            }

            s.Printers.ACSPrinter = MapPrinter(s.Printers.ACSPrinter, clonedPrinters.ACSPrinter);
            s.Printers.CommercialInvoicePrinter = MapPrinter(s.Printers.CommercialInvoicePrinter, clonedPrinters.CommercialInvoicePrinter);
            s.Printers.ConsignmentNotePrinter = MapPrinter(s.Printers.ConsignmentNotePrinter, clonedPrinters.ConsignmentNotePrinter);
            s.Printers.DetailedManifestPrinter = MapPrinter(s.Printers.DetailedManifestPrinter, clonedPrinters.DetailedManifestPrinter);
            s.Printers.RalriNiaLabelPrinter = MapPrinter(s.Printers.RalriNiaLabelPrinter, clonedPrinters.RalriNiaLabelPrinter);
            s.Printers.PDFManifestPrinter = MapPrinter(s.Printers.PDFManifestPrinter, clonedPrinters.PDFManifestPrinter);
            s.Printers.ReportPrinter = MapPrinter(s.Printers.ReportPrinter, clonedPrinters.ReportPrinter);
            s.Printers.SummaryManifestPrinter = MapPrinter(s.Printers.SummaryManifestPrinter, clonedPrinters.SummaryManifestPrinter);
            s.Printers.LabelPrinter = MapPrinter(s.Printers.LabelPrinter, clonedPrinters.LabelPrinter);
            s.Printers.ReturnLabelPrinter = MapPrinter(s.Printers.ReturnLabelPrinter, clonedPrinters.ReturnLabelPrinter);
        }
        #endregion
    }
}

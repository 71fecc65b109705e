/*
 * Prints tabular data in landscape to a named printer. Each entry point turns its input into a
 * DataTable, and every path ends in the overload that applies the template's columns and
 * translations. That overload measures the printer's imageable area for a landscape ticket, builds
 * a TabularPaginator over it and sends the pages through an XPS document writer. Fonts come from
 * the parameters, while the template supplies the title, columns, line numbers, spacing and
 * margin.
 */
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.Translation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace PriraVik.DataHelper.Printing
{
    public class PrintItem
    {
        public PrintItem()
        {
        }
    }

    public class PrintObject
    {
        /// <summary>
        /// Works the same as the full overload, with an empty list of saved translations.
        /// </summary>
        public void Print(DataTable source,
                             PrintingTemplateItem template,
                             string printerName, Fontz titleFont,
                             Fontz rowFont,
                             Fontz headerFont,
                                List<CustomTranslation> scriptedTranslations)
        {
            Print(source, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations, new List<SavedTranslation>());
        }

        /// <summary>
        /// The paginator receives the imageable area rather than the full paper size, so the
        /// template's margin is added inside that area.
        /// </summary>
        public void Print(DataTable source,
                            PrintingTemplateItem template, string printerName,
                            Fontz titleFont,
                            Fontz rowFont,
                            Fontz headerFont,
                            List<CustomTranslation> scriptedTranslations,
                             List<SavedTranslation> savedTranslations)
        {
            DataTable transform1 = new DataTable();
            // Builds a new table that holds only the template's columns, with scripted and saved
            // translations applied; only this table is printed.
            transform1 = ExportDataTable.ExportFormattedDataTable(
               source,
               template.Columns,
               scriptedTranslations,
               savedTranslations);

            #region formatting for PageOrientation Landscape in Printing

            //---1.Get the Print Queue of the selected printer
            LocalPrintServer localPrintServer = new LocalPrintServer();
            // The queue is looked up by printerName on the local print server.
            PrintQueue defaultPrintQueue = new PrintQueue(localPrintServer, printerName);

            //---2. Set the landscape orientation (default portrait) in the user print ticket
            defaultPrintQueue.UserPrintTicket.PageOrientation = PageOrientation.Landscape;

            //---3. Get the print capabilities for the updated user print ticket
            PrintCapabilities printCapabilities = defaultPrintQueue.GetPrintCapabilities(defaultPrintQueue.UserPrintTicket);

            //---4. Initialize the TabularPaginator class with the printable width and height of the page
            TabularPaginator paginator = new TabularPaginator(
                new System.Windows.Size(printCapabilities.PageImageableArea.ExtentWidth,
                                        printCapabilities.PageImageableArea.ExtentHeight),

                                        transform1,
                                        template.Title,
                                        titleFont,
                                        rowFont,
                                        headerFont,
                                        template.DisplayLineNumbers,
                                        template.Columns,
                                        template.SpacingBetweenRows,
                                        template.SpacingBetweenColumns,
                                        template.PageMargin);

            //---5. Set the landscape page orientation in the print ticket
            PrintTicket landscapeTicket = new PrintTicket();
            landscapeTicket.PageOrientation = PageOrientation.Landscape;

            //---6. Print the pages created by the paginator in the landscape orientation
            try
            {
                // Print failures are passed on to the caller, so it knows that nothing printed.
                PrintQueue.CreateXpsDocumentWriter(defaultPrintQueue)
                        .Write(paginator, landscapeTicket);
            }
            catch (Exception x)
            {
                x.StackTrace.ToString();
                x.Message.ToString();
                throw;
            }

            #endregion formatting for PageOrientation Landscape in Printing
        }

        /// <summary>
        /// A DataTable is printed as it is; any other object is first converted by
        /// ObjectToDataTable.ObjectToTable.
        /// </summary>
        public void Print(
           object o,
           PrintingTemplateItem template,
           string printerName,
           Fontz titleFont,
           Fontz rowFont,
           Fontz headerFont,
            List<CustomTranslation> scriptedTranslations)
        {
            DataTable source = new DataTable();
            if (o is System.Data.DataTable)
            {
                source = (DataTable)o;
            }
            else
            {
                source = ObjectToDataTable.ObjectToTable(o);
            }

            Print(source, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations);
        }

        /// <summary>
        /// Converts the list to a table by passing it and exportItemType to
        /// ObjectToDataTable.ObjectsToTable, then prints that table with no saved translations.
        /// </summary>
        public void Print(
           List<object> o,
           PrintingTemplateItem template,
           string printerName,
           System.Type exportItemType,
           Fontz titleFont,
           Fontz rowFont,
           Fontz headerFont,
            List<CustomTranslation> scriptedTranslations)
        {
            DataTable source = ObjectToDataTable.ObjectsToTable(o, exportItemType);

            Print(source, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations);
        }
    }
}

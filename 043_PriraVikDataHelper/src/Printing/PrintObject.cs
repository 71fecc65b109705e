/*
 * Prints a table to a named printer in landscape. Every overload ends in the one that takes saved
 * translations. Objects are first turned into a DataTable, and the table is then reformatted
 * through the template's columns and the translations. The result is paginated by TabularPaginator
 * and sent to the print queue as an XPS document. Fonts come from the parameters, not from the
 * template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows;
using System.Printing;
using System.Windows.Xps;
using System.Data;
using DocumentFormat.OpenXml.Drawing;
using DataTable = System.Data.DataTable;
using Size = System.Windows.Size;

namespace PriraVik.DataHelper.Printing
{
	public class PrintObject
	{
		public void Print(DataTable source, PrintingTemplateItem template, string printerName, Fontz titleFont, Fontz rowFont, Fontz headerFont, List<Translation.CustomTranslation> scriptedTranslations)
		{
			// Passes an empty list of saved translations.
			Print(source, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations, new List<Translation.SavedTranslation>());
		}
		public void Print(DataTable source, PrintingTemplateItem template, string printerName, Fontz titleFont, Fontz rowFont, Fontz headerFont, List<Translation.CustomTranslation> scriptedTranslations, List<Translation.SavedTranslation> savedTranslations)
		{
			DataTable printSource = new DataTable();
			// Every later step reads only this formatted table, never the raw source.
			printSource = ExportSource.ExportDataTable.ExportFormattedDataTable(source, template.Columns, scriptedTranslations, savedTranslations);
			LocalPrintServer psv = new LocalPrintServer();
			PrintQueue q = new PrintQueue(psv, printerName);
			// Landscape is set on the queue's user ticket before the capabilities are read, so the
			// imageable area is measured for a landscape page. That area's extent becomes the page
			// size used for layout.
			q.UserPrintTicket.PageOrientation = PageOrientation.Landscape;
			PrintCapabilities caps = q.GetPrintCapabilities(q.UserPrintTicket);
			Size printableAreaSize = new Size(caps.PageImageableArea.ExtentWidth,
											   caps.PageImageableArea.ExtentHeight);

			// The template's row spacing becomes extra height per row, and its column spacing
			// becomes the gap between columns.
			TabularPaginator paginator = new TabularPaginator(printableAreaSize, printSource,
										 template.Title, titleFont, rowFont, headerFont, template.DisplayLineNumbers, template.Columns, template.SpacingBetweenRows, template.SpacingBetweenColumns, template.PageMargin);
			
			PrintTicket ticket = new PrintTicket();
			ticket.PageOrientation = PageOrientation.Landscape;
			try
			{
				XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(q);
				// Write drives the paginator page by page, and any exception is rethrown to the
				// caller.
				writer.Write(paginator, ticket);
			}
			catch (Exception e)
			{
				e.StackTrace.ToString();
				e.Message.ToString();
				throw;
			}
		}
		public void Print(object o, PrintingTemplateItem template, string printerName, Fontz titleFont, Fontz rowFont, Fontz headerFont, List<Translation.CustomTranslation> scriptedTranslations)
		{
			DataTable dt = new DataTable();
			// A DataTable is printed as it is; any other object is first converted by
			// ObjectToTable.
			if (o is DataTable)
			{
				dt = (DataTable)o;
			}
			else
			{
				dt = ObjectToDataTable.ObjectToTable(o);
			}
			Print(dt, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations);
		}
		public void Print(List<object> o, PrintingTemplateItem template, string printerName, Type exportItemType, Fontz titleFont, Fontz rowFont, Fontz headerFont, List<Translation.CustomTranslation> scriptedTranslations)
		{
			// exportItemType is handed to ObjectsToTable together with the list.
			DataTable dt = ObjectToDataTable.ObjectsToTable(o, exportItemType);
			Print(dt, template, printerName, titleFont, rowFont, headerFont, scriptedTranslations);
		}
	}
}

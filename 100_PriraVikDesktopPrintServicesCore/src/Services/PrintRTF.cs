using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Controls;
using PriraVik.Desktop.PrintServicesCore.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    /// <summary>
    /// Prints an RTF file by loading it into a FlowDocument and writing it through the queue's XPS
    /// writer. Failures are shown and logged but never rethrown, so the caller always returns
    /// normally.
    /// </summary>
    public class PrintRTF : IIndividualDocumentPrintService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public PrintRTF(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }

        void Log(string s, TraceEventType traceType = TraceEventType.Information)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, ModuleName.Name, Priority.Medium, 497, traceType);
            }
        }

        public void PrintDocument(PrintDocument document)
        {
            try
            {
                // The TextRange spans the whole empty document, so Load replaces all of its
                // content with the file's RTF.
                FlowDocument myFlowDoc = new FlowDocument();
                TextRange txtRange = new TextRange(myFlowDoc.ContentStart, myFlowDoc.ContentEnd);
                
                // FileShare.Read lets other readers keep the file open while it loads. A process
                // holding it open for writing makes Open throw into the catch below.
                using (System.IO.FileStream fs = System.IO.File.Open(document.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    txtRange.Load(fs, DataFormats.Rtf);
                }

                //this will throw exceptions for unknown or uninstalled printers, handled below
                LocalPrintServer localPrintServer = new LocalPrintServer();
                // Page size, copies and orientation are all taken from or set on this queue's
                // tickets.
                PrintQueue printQueue = document.PrintQueue;

                //Get the XPS printer driver to enable printout
                XpsDocumentWriter xpsdw = PrintQueue.CreateXpsDocumentWriter(printQueue);
                // When no writer is returned, nothing is printed and nothing is reported.
                if (xpsdw != null)
                {
                    PageMediaSize pageSize;
                    pageSize = printQueue.DefaultPrintTicket.PageMediaSize;
                    // Fallback used when the default ticket gives no page width or height.
                    Size sizeA = new Size(8.5, 11);

                    //if an invalid media size is passed in, use 8.5 x 11
                    if (pageSize.Height != null && pageSize.Width != null)
                    {
                        sizeA = new Size(pageSize.Width.Value, pageSize.Height.Value);
                    }

                    // Fixed margins in 1/96 inch, whatever the page size.
                    double pageMarginXAxis = 17;
                    double pageMarginYAxis = 22;

                    // Set on the user ticket because that is the ticket handed to Write below.
                    printQueue.UserPrintTicket.CopyCount = document.Copies;
                    // Portrait leaves whatever orientation the user ticket already carries.
                    if (document.Orientation == PrintOrientation.Landscape)
                    {
                        printQueue.UserPrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                        sizeA = new Size(sizeA.Height, sizeA.Width);
                    }

                    Size sizeMargin = new Size(pageMarginXAxis, pageMarginYAxis);
                    DocumentPaginator IDocPaginatorSource = ((IDocumentPaginatorSource)myFlowDoc).DocumentPaginator;

                    // Pay attention with the following code!  There is no FlowDocument Print dialog.  We are pushing 
                    // Flow Document (FlowDocument = "a document that a displays arbitrarily large amounts of content in a manner 
                    // that enables efficient viewing and navigation of the content").  To push content to a printer, you must convert
                    // the FlowDocument to an XPS-XML paginator that first converts the Flowdocument to a FixedDocument which
                    // your XPS printer is expecting.
                    DocumentPaginatorWrapper docPaginator = new DocumentPaginatorWrapper(IDocPaginatorSource, sizeA, sizeMargin);
                    xpsdw.Write(docPaginator, printQueue.UserPrintTicket);
                }
            }
            catch (Exception exception)
            {
                {
                    // The message is shown through the UI dispatcher and also logged, so
                    // Application.Current must exist whenever this catch runs.
                    var error = "Error Printing:  Printing of File (" + document.FileName + ") on printer (" + document.PrinterName + ") failed.  " +
                                                 exception.Message.ToString();

                    //Handling of display updates
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                            new NotificationAreaPayload { Color = Colors.Red, Text = error });
                    }));

                    //Logging
                    if (_Logger != null && _Logger.LoggingEnabled())
                    {
                        _Logger.Log(error, ModuleName.Name, Priority.High, 12, TraceEventType.Error);
                    }
                }
            }
        }

        public PrintDocumentType SupportedFormat
        {
            get
            {
                return PrintDocumentType.PrintRTF;
            }
        }
    }
}

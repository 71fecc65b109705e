using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Printing;
using PriraVik.Desktop.PrintServicesCore.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Threading;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    //Note, the rendering of XPS can have issues in Windows XPS simulator when using a surface limited Ricoh printer.
    //Complex CSAs and some CSAs are known to have this issue in some cases.
    //Please refer to:  http://msdn.microsoft.com/en-us/library/windows/desktop/dd393060(v=vs.85).aspx for more info.
    //Compatibility mode can be changed for Application.xps that is part of virtual printer as per:
    //http://technet.microsoft.com/en-us/library/cc754584.aspx#BKMK_XPS_COMPAT
    //Example:
    //net stop spooler 
    //REN "Application.xps" Application.xps.bak 
    //<set compatibility modes> 
    //REN "Application.xps.bak" Application.xps 
    //net start spooler

    public class PrintXPS : IIndividualDocumentPrintService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public PrintXPS(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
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

        /// <summary>
        /// Only the landscape check and the thread start run inside this try. The print itself runs
        /// on the new thread after this method has returned, so its exceptions never reach this
        /// catch or the rethrow.
        /// </summary>
        public void PrintDocument(PrintDocument document)
        {
            try
            {
                // Landscape jobs are rejected before any thread starts, so the caller receives
                // this as a thrown exception.
                if (document.Orientation == PrintOrientation.Landscape)
                {
                    throw new Exception("XPS landscape orientation is currently not supported.");
                }

                //before the 'PrintDialog' can be created the par thread needs to be STA
                Thread staThread = new Thread(() =>
                {
                  try
                  {
                    LocalPrintServer printServer = new LocalPrintServer();
                    System.Printing.PrintQueueCollection pqcPrinters = printServer.GetPrintQueues();
                    System.Printing.PrintQueue printq = null;

                    try
                    {
                        // The configured printer lookup is tried first; the name scan below runs
                        // only if it throws.
                        PrinterItem pi = new PrinterItem();
                        pi.PrinterFullName = document.PrinterName ?? "";
                        pi.UNC = document.PrinterUNC ?? "";

                        IPrinters printers = _Container.Resolve<IPrinters>();
                        printq = printers.GetQueue(pi);
                    }
                    catch (Exception exx)
                    {
                        //possible for this try catch to fail if printers of the machine are denied access to the machine the printing is taking place on

                        //attempt to find matching printer in accessible queues using a name comparison
                        foreach (System.Printing.PrintQueue pqItem in pqcPrinters)
                        {
                            // This is an exact, case-sensitive match on the full name. The loop
                            // has no break, so the last matching queue wins.
                            if (pqItem.FullName == document.PrinterName)
                            {
                                printq = pqItem;
                            }
                        }
                    }

                    // Also reached when GetQueue returns null without throwing.
                    if (printq == null)
                    {
                        //matching print queue was not found
                        throw new Exception("Printer not found.");
                    }

                    // PrintDocument on this dialog prints straight to the given queue without
                    // showing the dialog.
                    PrintDialog dialog = new PrintDialog() { PageRangeSelection = PageRangeSelection.AllPages, UserPageRangeEnabled = true, PrintQueue = printq };

                    FileInfo fi1 = new FileInfo(document.FileName);
                    var doc = new System.Windows.Xps.Packaging.XpsDocument(document.FileName, FileAccess.Read);
                    var docSeq = doc.GetFixedDocumentSequence();

                    // fi1.Name, the file name without its folder, becomes the job description in
                    // the queue.
                    dialog.PrintDocument(docSeq.DocumentPaginator, fi1.Name); //perform the print

                    var message = "Print of file (" + document.FileName + ") on printer (" + document.PrinterName + ").";

                    // Logged only after PrintDocument returned without throwing.
                    Log(message, TraceEventType.Information);

                    doc.Close();
                    docSeq = null;
                    doc = null;
                  }
                  catch (Exception threadException)
                  {
                    var threadError = "Printing of File (" + document.FileName + ") on printer (" + document.PrinterName + ") failed.  " +
                    threadException.Message.ToString();

                    Log(threadError, TraceEventType.Error);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                            new NotificationAreaPayload { Color = Colors.Red, Text = threadError });
                    }));
                  }
                });
                // PrintDialog needs an STA thread. The thread is not marked as background, so the
                // process stays alive until the print finishes.
                staThread.SetApartmentState(ApartmentState.STA);
                staThread.Start();
            }
            catch (Exception exception)
            {
                // The message is logged and shown, then rethrown wrapped around the original so
                // the job manager sees the failure.
                var error = "Printing of File (" + document.FileName + ") on printer (" + document.PrinterName + ") failed.  " +
                exception.Message.ToString();

                Log(error, TraceEventType.Error);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                        new NotificationAreaPayload { Color = Colors.Red, Text = error });
                }));

                //rethrow so printjobmanager can track failure
                throw new Exception(error, exception);
            }
        }

        public PrintDocumentType SupportedFormat
        {
            get
            {
                return PrintDocumentType.PrintXPS;
            }
        }
    }
}

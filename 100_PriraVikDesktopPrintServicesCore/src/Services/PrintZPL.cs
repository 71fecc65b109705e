/*
 * Prints PrintZPL documents by passing them unchanged to a PrintRAW service built from the same
 * dependencies. Any exception from that call becomes a logged error and a red notification-area
 * message instead of propagating to the caller.
 */
using System;
using System.Windows;
using System.Windows.Media;
using PriraVik.Desktop.PrintServicesCore.Models;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    
    public class PrintZPL : IIndividualDocumentPrintService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public PrintZPL(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }

        void Log(string s, TraceEventType traceType = TraceEventType.Information)
        {
            // Logging is skipped when no logger was injected or logging is switched off.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, ModuleName.Name, Priority.Medium, 497, traceType);
            }
        }

        public void PrintDocument(PrintDocument document)
        {
            try
            {
                
                // A new PrintRAW is created for each document, so no state carries over between
                // prints.
                PrintRAW pr = new PrintRAW(_EventAggregator, _Container, _Logger);

                pr.PrintDocument(document);


            }
            catch (Exception exception)
            {
                {
                    // The message joins the file name, the printer name and the exception text;
                    // for file a.zpl on printer P1 it reads "Error Printing:  Printing of File
                    // (a.zpl) on printer (P1) failed.  " followed by the exception message.
                    var error = "Error Printing:  Printing of File (" + document.FileName + ") on printer (" + document.PrinterName + ") failed.  " +
                                                 exception.Message.ToString();

                    //Logging
                    if (_Logger != null && _Logger.LoggingEnabled())
                    {
                        _Logger.Log(error, ModuleName.Name, Priority.High, 12, TraceEventType.Error);
                    }

                    // The publish is queued asynchronously on the application's dispatcher, so the
                    // catch block does not wait for the notification. The method then returns
                    // normally, unlike PrintXPS, which rethrows.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                            new NotificationAreaPayload { Color = Colors.Red, Text = error });
                    }));
                }
            }
        }

        public PrintDocumentType SupportedFormat
        {
            get
            {
                return PrintDocumentType.PrintZPL;
            }
        }
    }
}

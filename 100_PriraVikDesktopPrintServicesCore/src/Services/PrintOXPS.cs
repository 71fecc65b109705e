/*
 * Prints PrintOXPS documents by handing each one to a new PrintXPS built from the same aggregator,
 * container and logger. OXPS files therefore follow exactly the XPS print path.
 */
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.PrintServicesCore.Models;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    public class PrintOXPS : IIndividualDocumentPrintService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public PrintOXPS(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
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
        /// A fresh PrintXPS is created on each call. That service throws for landscape documents
        /// and otherwise prints on a background STA thread, so this method can return before
        /// printing ends. Exceptions from PrintXPS reach the caller uncaught.
        /// </summary>
        public void PrintDocument(PrintDocument document)
        {
            PrintXPS pxps = new PrintXPS(_EventAggregator, _Container, _Logger);
            pxps.PrintDocument(document);
        }

        public PrintDocumentType SupportedFormat
        {
            get
            {
                return PrintDocumentType.PrintOXPS;
            }
        }
    }
}

using System;
using System.IO;
using PriraVik.Desktop.PrintServicesCore.Models;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    /// <summary>
    /// Used by PrintZPL: sends the document's file to the printer byte for byte (RAW data type,
    /// no driver rendering), as thermal label data such as ZPL must be sent. One job per copy. A
    /// failed send throws with the spooler's message, which the calling service logs and shows.
    /// </summary>
    public class PrintRAW
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public PrintRAW(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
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
        /// The printer is the document's PrinterName, or its PrinterUNC when no name is set.
        /// </summary>
        public void PrintDocument(PrintDocument document)
        {
            if (!File.Exists(document.FileName))
                throw new Exception("Print Document not found: " + document.FileName);

            string printer = string.IsNullOrWhiteSpace(document.PrinterName) ? document.PrinterUNC : document.PrinterName;
            string documentName = Path.GetFileName(document.FileName);

            for (int copy = 0; copy < Math.Max(1, document.Copies); copy++)
            {
                RawPrinterHelper.PrintStatus status = RawPrinterHelper.SendFileToPrinter(printer, document.FileName, documentName);
                if (!status.Status)
                    throw new Exception("Raw print failed (" + status.ErrorCode + "): " + status.ErrorMessage);
            }

            Log("Raw print of file (" + document.FileName + ") on printer (" + printer + ").", TraceEventType.Information);
        }
    }
}

/*
 * Prints files by routing a PrintDocument to a matching IIndividualDocumentPrintService resolved
 * from the Unity container. Print first confirms the target printer exists by resolving the
 * document's PrintQueue, then checks the file. Next it corrects DocumentType from the file
 * extension when the two disagree and tells the user through a DisplayMessageEvent on the UI
 * dispatcher. Finally it hands the document to the first service whose SupportedFormat equals that
 * type. PrintDocument's PrintQueue property finds the matching queue on the local print server,
 * and DocumentSize and Origin hold the image sizing and placement defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Printing;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public class PrintDocumentService : IPrintDocumentService
    {
        #region Private
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Constructors
        public PrintDocumentService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Names of the printers installed on this machine, read fresh on each access and sorted
        /// with the default string ordering.
        /// </summary>
        public string[] PrinterNames
        {
            get
            {
                List<string> Result = new List<string>();
                foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    Result.Add(printer);
                }

                Result.Sort();
                return Result.ToArray();
            }
        }
        #endregion

        #region Public Functions
        public void Print(PrintDocument document)
        {
            // A null document is rejected before any printer lookup.
            if (document == null)
                throw new Exception("Document cannot be printed because it is null.");

            try
            {
                // Reading PrintQueue runs the queue lookup, which throws when no queue matches, so
                // an unknown printer fails here, before the file checks, with the lookup's message
                // appended.
                var queue = document.PrintQueue;
            }
            catch (Exception e)
            {
                throw new Exception("Error printing document. Printer not found.  " + e.Message, e);
            }

            // A null file name and a path that does not exist are both rejected, so the file must
            // be present before any service is chosen.
            if (document.FileName == null)
            {
                throw new Exception("Print Document not found.");
            }
            else if (!File.Exists(document.FileName))
            {
                throw new Exception("Print Document not found: " + document.FileName);
            }

            string messagePrefix = "Attention!  Printer document mismatch.  ";

            // The extension is compared in upper case, so 'label.Png' counts as '.PNG'. Files with
            // other extensions keep whatever DocumentType they already have.
            string fn = document.FileName.Trim().ToLower();

            var ext = System.IO.Path.GetExtension(fn).ToUpper();

            if (ext == ".JPG" || ext == ".JPEG" || ext == ".PNG" || ext == ".TIF" || ext == ".TIFF" || ext == ".BMP")
            {
                // A mismatch is corrected rather than rejected: the type is overwritten on the
                // caller's document, a warning is queued for display, and printing continues.
                if (document.DocumentType != PrintDocumentType.Image)
                {
                    string _message = messagePrefix + "Document being printed is of type `" + document.DocumentType.ToString() + "` and should be of type `" + PrintDocumentType.Image.ToString() + "` when the extension on the document is `" + ext + "`";
                    document.DocumentType = PrintDocumentType.Image;
                    dispatchMessage(_message);
                }
            }
            else if (ext == ".ZPLII")
            {
                if (document.DocumentType != PrintDocumentType.ZPL)
                {
                    string _message = messagePrefix + "Document being printed is of type `" + document.DocumentType.ToString() + "` and should be of type `" + PrintDocumentType.ZPL.ToString() + "` when the extension on the document is `" + ext + "`";
                    document.DocumentType = PrintDocumentType.ZPL;
                    dispatchMessage(_message);
                }
            }
            else if (ext == ".PDF")
            {
                if (document.DocumentType != PrintDocumentType.PDF)
                {
                    string _message = messagePrefix + "Document being printed is of type `" + document.DocumentType.ToString() + "` and should be of type `" + PrintDocumentType.PDF.ToString() + "` when the extension on the document is `" + ext + "`";
                    document.DocumentType = PrintDocumentType.PDF;
                    dispatchMessage(_message);
                }
            }

            try
            {
                // Services are tried in the order ResolveAll returns them, and the first whose
                // SupportedFormat equals the document type prints it; a document still set to None
                // prints only if some service reports None.
                foreach (IIndividualDocumentPrintService service in _Container.ResolveAll<IIndividualDocumentPrintService>())
                {
                    if (service.SupportedFormat == document.DocumentType)
                    {
                        service.PrintDocument(document);
                        return;
                    }
                }

                string message = "Error resolving the printing service necessary to print the specified document.  Please verify that the document type is currently supported.";
                // The handler below also catches this exception, so when no service matches, the
                // caller sees the general resolution message with this text on the next line.
                throw new Exception(message);
                
            }
            catch (Exception e)
            {
                // Any failure from resolving the services or from a service's own PrintDocument is
                // rewrapped, with the original kept as the inner exception.
                string message = "Error resolving the service necessary to print the document." + Environment.NewLine + e.Message;
                throw new Exception(message, e);
            }
        }
        #endregion

        #region Private Methods
        void dispatchMessage(string message)
        {
            string m = message;
            // BeginInvoke queues the publish on the UI thread and returns at once, so Print does
            // not wait for the message to be shown; Application.Current must exist for this call
            // to run.
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                Message oMessage = new Message() { Title="Printer Error", MessageContents = m };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oMessage);
            }));
        }
        #endregion
    }

    #region Objects
    
    public class DocumentSize
    {
        #region Public Properties

        public double? Width { get; set; }
        public double? Height { get; set; }
        public int DPI { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Width and height start unset (null) and DPI starts at 96.
        /// </summary>
        public DocumentSize()
        {
            Width = null;
            Height = null;
            DPI = 96;
        }
        #endregion
    }





   public class Origin
    {
        #region Public Properties

        public int X { get; set; }
        public int Y { get; set; }       
        #endregion

        #region Constructors
        /// <summary>
        /// The origin starts at X = 5, Y = 5 rather than at zero.
        /// </summary>
        public Origin()
        {
            X = 5;
            Y = 5;
        }
        #endregion
    }




    public class PrintDocument
    {
        #region Public Properties

        public PrintDocumentType DocumentType { get; set; }
       

        /// <summary>
        /// Specific document window size properties to override the print service rotation or sizing
        /// </summary>
        public DocumentSize ImagePrintSize { get; set; }



        /// <summary>
        /// The object that contains the X and Y coordinates of where to paint the label image
        /// </summary>
        public Origin ImagePrintOrigin { get; set; }



        /// <summary>
        /// The orientation of the document
        /// </summary>
        public PrintOrientation Orientation { get; set; }

        /// <summary>
        /// The name of the printer to print to.  This must
        /// exactly match the printer name specified by the operating system
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// The name of the file to print.  It must be a fully qualified path to 
        /// the file or an exception error occurs.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The number of copies to print
        /// </summary>
        public int Copies { get; set; }


        /// <summary>
        /// The UNC portion of the file path that the printer is shared under.  This is used when
        /// the print service is running on a Terminal Server.  The print services will attempt to
        /// match their printer name against the UNC.  This must exactly match the printer names
        /// that the Windows machine also knows.
        /// </summary>
        public string PrinterUNC { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults give one portrait copy, no document type, empty names, and fresh size and
        /// origin objects, so nothing is null after construction.
        /// </summary>
        public PrintDocument()
        {
            Orientation = PrintOrientation.Portrait;
            Copies = 1;
            ImagePrintSize = new DocumentSize();
            PrinterName = "";
            FileName = "";
            DocumentType = PrintDocumentType.None;
            ImagePrintOrigin = new Origin();
            PrinterUNC = "";
        }
        #endregion

        #region Public Methods
        public PrintDocument Clone()
        {
            // Copies all eight settings, but ImagePrintOrigin and ImagePrintSize are the same
            // objects as in the source, so changing their values through either document affects
            // both.
            PrintDocument _oDocument = new PrintDocument();

            _oDocument.Copies = Copies;
            _oDocument.DocumentType = this.DocumentType;
            _oDocument.FileName = this.FileName;
            _oDocument.ImagePrintOrigin = this.ImagePrintOrigin;
            _oDocument.ImagePrintSize = this.ImagePrintSize;
            _oDocument.Orientation = this.Orientation;
            _oDocument.PrinterName = this.PrinterName;
            _oDocument.PrinterUNC = this.PrinterUNC;
            
            return _oDocument;
        }
        #endregion

        #region Private Properties
        public PrintQueue PrintQueue
        {
            get
            {
                string localPrinterName = "";
                string uncPrinterName = "";

                // Names are trimmed and lower-cased here, while queue names are only lower-cased
                // below, so matching ignores case.
                if (PrinterName != null)
                    localPrinterName = PrinterName.Trim().ToLower();
                if (PrinterUNC != null)
                    uncPrinterName = PrinterUNC.Trim().ToLower();

                //throw an exception if all the printer information is blank.
                if (string.IsNullOrWhiteSpace(localPrinterName) && string.IsNullOrEmpty(uncPrinterName))
                    throw new Exception("The printer name and UNC are empty.  A printer queue could not be resolved.");

                List<PrintQueue> queues = new List<PrintQueue>();

                // Queues from the default enumeration are combined with those from an explicit
                // local, connection and shared enumeration; a queue may appear twice, which only
                // repeats a comparison.
                LocalPrintServer server = new LocalPrintServer();
                queues.AddRange(server.GetPrintQueues());
                queues.AddRange(server.GetPrintQueues(new EnumeratedPrintQueueTypes[]{EnumeratedPrintQueueTypes.Local,
                    EnumeratedPrintQueueTypes.Connections,
                    EnumeratedPrintQueueTypes.Shared}));

                try
                {
                    //on a terminal server it is necessary to match the UNC path.  .NET doesn't handle this inherantly.
                    foreach (System.Printing.PrintQueue queue in queues)
                    {
                        string qn = queue.Name;
                        // The first check for every queue is a direct match of its name or full
                        // name against PrinterName.
                        if (qn.ToLower() == localPrinterName || queue.FullName.ToLower() == localPrinterName)
                            return queue;

                        // When a printer name is set, shared queues are also matched by share
                        // path; the UNC is used only when PrinterName is null or empty.
                        if (!string.IsNullOrEmpty(PrinterName))
                        {
                            if (queue.IsShared)
                            {
                                if (queue.FullName.ToLower() == localPrinterName)
                                    return queue;

                                if (queue.FullName.StartsWith(@"\\"))
                                {
                                    // For a full name such as \\srv01\Laser Front shared as LF,
                                    // parts[0] is srv01 and the match path is \\srv01\lf.
                                    string[] parts = queue.FullName.Substring(2).Split('\\');
                                    if (parts.Length > 0)
                                    {
                                        string sMatchPath = (@"\\" + parts[0] + @"\" + (queue.ShareName)).ToLower().Trim();
                                        if (sMatchPath == localPrinterName)
                                        {
                                            return queue;
                                        }
                                    }

                                }
                                else
                                {
                                    // A shared queue whose full name is not a UNC path is treated
                                    // as shared from this machine, so the path is built from
                                    // Environment.MachineName and the share name.
                                    string sMatchPath = (@"\\" + System.Environment.MachineName + @"\" + queue.ShareName).ToLower().Trim();
                                    if (sMatchPath == localPrinterName)
                                    {
                                        return queue;
                                    }
                                }

                            }
                        }
                        else if (uncPrinterName.Length > 0)
                        {
                            // Uses the same share-path matching as above, but compares against
                            // PrinterUNC instead of the printer name.
                            if (queue.IsShared)
                            {
                                if (queue.FullName.StartsWith(@"\\"))
                                {
                                    string[] parts = queue.FullName.Substring(2).Split('\\');
                                    if (parts.Length > 0)
                                    {
                                        string sMatchPath = (@"\\" + parts[0] + @"\" + (queue.ShareName)).Trim().ToLower();
                                        if (sMatchPath == uncPrinterName)
                                        {
                                            return queue;
                                        }
                                    }

                                }
                                else
                                {
                                    string sMatchPath = (@"\\" + System.Environment.MachineName + @"\" + queue.ShareName).Trim().ToLower();
                                    if (sMatchPath == uncPrinterName)
                                    {
                                        return queue;
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // Errors while reading queue properties are rewrapped, with the original kept
                    // as the inner exception.
                    string EM = "Error resolving print queue: " + e.Message;
                    throw new Exception(EM, e);
                }

                // Reached when no queue matched by name, full name or share path.
                throw new Exception("Printer could not be found by UNC or name.");

            }
        }

        #endregion
    }
    #endregion
}

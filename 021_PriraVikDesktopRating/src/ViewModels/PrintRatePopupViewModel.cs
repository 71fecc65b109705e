/*
 * A popup view model that renders a shipment's rate replies through a PrintAllServices control,
 * either to a printer chosen in the print dialog or to a one-page XPS file. Callers fill Shipment,
 * Charges and RateType, and both commands read those properties at the moment they run. Print and
 * save each build the control inside a StackPanel and measure it at its natural size. They then
 * scale it uniformly so it fits one page before output. Print fits the printer's imageable area
 * and save fits a fixed area. Failures in either command become a DisplayMessageEvent for the user
 * plus a high-priority error log entry, and are not rethrown.
 */
using System; 
using System.Collections.Generic; 
using System.Windows.Input;
using System.Printing;
using System.Windows;
using System.IO;
using System.Windows.Media;
using PriraVik.Client.Infrastructure; 
using System.Reflection;
using PriraVik.Client.Infrastructure.Printer;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.BusinessObjects.Shipping;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Documents;
using PriraVik.Desktop.Rating.Print;
using Microsoft.Win32;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class PrintRatePopupViewModel : PopupViewModelBase, IPrintRateViewModel
    {
        #region Class Member Declarations

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// _RateTypes is the list of choices offered, and _RateType is the one currently chosen and
        /// used when rendering.
        /// </summary>
        private List<PriraVik.Desktop.Rating.Print.PrintedRate> _RateTypes;
        private PriraVik.Desktop.Rating.Print.PrintedRate _RateType;
        private ICommand _CloseCommand;
        private ICommand _PrintCommand;
        private ICommand _SaveCommand;
        private List<string> _Printers;
        private string _SelectedPrinter;

        /// <summary>
        /// These are the rate replies handed to PrintAllServices.RateReplies by both print and
        /// save.
        /// </summary>
        private List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Charges;
        private string _ReferenceText;
        private string _ShipmentReferenceForPrintQuote;
        private ShipmentLite shipment;

        #endregion

        #region Constructor

        /// <summary>
        /// The base receives the view, the container, the popup titles and an initial Visible
        /// state. The body then seeds every bindable property with a default.
        /// </summary>
        public PrintRatePopupViewModel(IPrintRatePopupView view,
                            IEventAggregator eventaggregator,
                            IUnityContainer container,
                            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Print Rates",
                    "Rates",
                    "Print Rates",
                    PopupWindowState.Visible)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Charges starts as an empty list, so it is non-null unless a caller later assigns
            // null.
            Charges = new List<ShipmentReply>();
            // The default rate type is written to the field directly, so no RateType change
            // notification is raised during construction.
            _RateType = PriraVik.Desktop.Rating.Print.PrintedRate.List;
            ShipmentReferenceForPrintQuote = string.Empty; 
            ReferenceText = string.Empty;

            // The printer names are copied into a new list, so Printers is a list owned by this
            // instance.
            List<string> printers = new List<string>(); 
            printers.AddRange(PrinterFunctions.PrinterNames());
            Printers = printers;
            // The order Net, List, OneRate is the order in which the choices appear in RateTypes.
            List<PriraVik.Desktop.Rating.Print.PrintedRate> rateTypes = new List<Print.PrintedRate>();
            rateTypes.Add(Print.PrintedRate.Net);
            rateTypes.Add(Print.PrintedRate.List);
            rateTypes.Add(Print.PrintedRate.OneRate);
            RateTypes = rateTypes;
        }

        #endregion

        #region Commands

        #region CloseCommand

        /// <summary>
        /// The command is created lazily on first access and reused afterwards. It can always
        /// execute, and it only sets WindowState to Closed.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                    (param) => { return true; }
                    );
                }
                return _CloseCommand;
            }
        }

        #endregion

        #region PrintCommand

        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    // The command can always execute. It builds a fresh control on every
                    // invocation, so later changes to Shipment, Charges or RateType appear in the
                    // next print.
                    _PrintCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            PrintAllServices printControl = new PrintAllServices();
                            printControl.Shipment = Shipment;
                            printControl.RateReplies = Charges;
                            printControl.RateType = RateType;
                            printControl.Margin = new Thickness(20);
                            // Wrapping the control in a panel gives one element whose
                            // LayoutTransform can scale the whole rendering.
                            StackPanel printGrid = new StackPanel();
                            printGrid.Children.Add(printControl);

                            printGrid.UpdateLayout();
                            // Measuring against infinity yields the content's natural size, which
                            // becomes the denominator of the fit-to-page scale.
                            printGrid.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
                            Double width = printGrid.DesiredSize.Width;
                            Double height = printGrid.DesiredSize.Height;

                            PrintDialog printDlg = new PrintDialog();
                            // Everything after this runs only when the user confirms the dialog.
                            // If the user cancels, nothing is printed.
                            if (printDlg.ShowDialog() == true)
                            {
                                // The current transform is kept so the panel can be returned to it
                                // after printing.
                                System.Windows.Media.Transform originalsize = printGrid.LayoutTransform;

                                // The scale is the smaller of the width and height ratios, so the
                                // whole content fits the page without distortion. For example,
                                // content measuring 900×1200 on an imageable area of 768×1056
                                // gives min(0.853, 0.88) = 0.853. A zero dimension makes its ratio
                                // infinite, so Math.Min takes the other one.
                                PrintCapabilities capabilities = printDlg.PrintQueue.GetPrintCapabilities(printDlg.PrintTicket);

                                //Get scale of the print wrt to screen of WPF visual
                                double scale = Math.Min(capabilities.PageImageableArea.ExtentWidth / width,
                                                       capabilities.PageImageableArea.ExtentHeight / height);

                                //Transform the Visual to scale
                                printGrid.LayoutTransform = new ScaleTransform(scale, scale);

                                //get the size of the printer page
                                System.Windows.Size sz = new System.Windows.Size(capabilities.PageImageableArea.ExtentWidth, capabilities.PageImageableArea.ExtentHeight);

                                //update the layout of the visual to the printer page size.
                                printGrid.Measure(sz);
                                // The panel is arranged at the imageable area's origin, so the
                                // output begins inside the printable margins rather than at the
                                // paper corner.
                                printGrid.Arrange(new System.Windows.Rect(new System.Windows.Point(capabilities.PageImageableArea.OriginWidth, capabilities.PageImageableArea.OriginHeight), sz));

                                // The string passed here is the job description shown in the print
                                // queue.
                                printDlg.PrintVisual((System.Windows.Media.Visual)printGrid, "PriraVik Toolbox Rate Quote");

                                printGrid.LayoutTransform = originalsize;
                            }
                            printGrid = null;
                            printDlg = null;
                        }
                        catch (System.Exception ex)
                        {
                            // The error is shown to the user through the event aggregator and also
                            // logged with the full exception text. Because the exception is
                            // swallowed, the command never propagates the failure.
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
                        }						
                    },
                    (param) => { return true; }
                    );
                }
                return _PrintCommand;
            }
        }


        #endregion

        #region SaveCommand

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        SaveXPSDocument();
                    },
                    (param) => { return true; }
                    );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// This follows the same build, measure and scale steps as printing. It then wraps the
        /// scaled panel in a single FixedPage inside a FixedDocument and writes that document to
        /// the chosen file through an XpsDocumentWriter.
        /// </summary>
        private void SaveXPSDocument()
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                // The suggested name gets a timestamp suffix, and the dialog opens on the desktop
                // with an .xps filter.
                dlg.FileName = "Toolbox Rating Report" + DateTime.Now.ToString("_yyyyddMM_HH_mm_ss");
                dlg.DefaultExt = ".xps";
                dlg.InitialDirectory = (Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                dlg.Filter = "XPS Documents (.xps)|*.xps";
                // Nothing is built or written unless the user confirms a file name.
                if (dlg.ShowDialog() == true)
                {
                    PrintAllServices printControl = new PrintAllServices();
                    printControl.Shipment = Shipment;
                    printControl.RateReplies = Charges;
                    printControl.RateType = RateType;
                    printControl.Margin = new Thickness(20);
                    StackPanel printGrid = new StackPanel();
                    printGrid.Children.Add(printControl);

                    printGrid.UpdateLayout();
                    printGrid.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    Double width = printGrid.DesiredSize.Width;
                    Double height = printGrid.DesiredSize.Height;

                    // These fixed page dimensions replace printer capabilities, so the file's
                    // layout does not depend on any installed printer. For example, content
                    // measuring 900×1200 scales by min(791/900, 1031/1200) = min(0.879, 0.859) =
                    // 0.859.
                    double printableAreaWidth = 791;
                    double printableAreaHeight = 1031;
                    double printableAreaLocation = 12;

                    double scale = Math.Min(printableAreaWidth / width, printableAreaHeight / height);
                    printGrid.LayoutTransform = new ScaleTransform(scale, scale);
                    System.Windows.Size sz = new System.Windows.Size(printableAreaWidth, printableAreaHeight);

                    printGrid.Measure(sz);
                    // The same offset is used for both x and y, so the content sits equally inset
                    // from the left and top edges.
                    printGrid.Arrange(new System.Windows.Rect(new System.Windows.Point(printableAreaLocation, printableAreaLocation), sz));

                    // The document has exactly one page, and the scale step above is what makes
                    // all of the content fit on it.
                    FixedDocument doc = new FixedDocument();
                    PageContent content = new PageContent();
                    FixedPage fp = new FixedPage();
                    fp.Children.Add(printGrid);

                    content.Child = fp;
                    doc.Pages.Add(content);
                    // The document is written to the path chosen in the dialog. Close finishes the
                    // package and releases the file.
                    XpsDocument xpsd = new XpsDocument(dlg.FileName, FileAccess.ReadWrite);
                    XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsd);
                    xw.Write(doc);
                    xpsd.Close();
                    printGrid = null;
                    doc = null;
                    content = null;
                    fp = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported the same way as in printing, with a fixed title naming this
                // method.
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                {
                    Title = "Error- PrintRatePopupViewModel: SaveXPSDocument",
                    MessageContents = ex.Message
                };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
            }
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Each setter raises PropertyChanged with a literal name, which must match the property
        /// name for bindings to refresh.
        /// </summary>
        public string ReferenceText
        {
            get
            {
                return _ReferenceText;
            }
            set
            {
                _ReferenceText = value;
                OnPropertyChanged("ReferenceText");
            }
        }

        public string ShipmentReferenceForPrintQuote
        {
            get
            {
                return _ShipmentReferenceForPrintQuote;
            }
            set
            {
                _ShipmentReferenceForPrintQuote = value;
                OnPropertyChanged("ShipmentReferenceForPrintQuote");
            }
        }

        public Print.PrintedRate RateType
        {
            get
            {
                return _RateType;
            }
            set
            {
                _RateType = value;
                OnPropertyChanged("RateType");
            }
        }

        /// <summary>
        /// Both print and save read Charges and Shipment at invocation time, so these must be
        /// assigned before either command runs.
        /// </summary>
        public List<PriraVik.BusinessObjects.Shipping.ShipmentReply> Charges
        {
            get
            {
                return _Charges;
            }
            set
            {
                _Charges = value;
                OnPropertyChanged("Charges");
            }
        }

        public ShipmentLite Shipment 
        {
            get
            {
                return shipment;
            }
            set
            {
                shipment = value;
                OnPropertyChanged("Shipment");
            }
        }

        /// <summary>
        /// The constructor fills this list from PrinterFunctions.PrinterNames(). SelectedPrinter
        /// holds the user's pick from it.
        /// </summary>
        public List<string> Printers
        {
            get
            {
                return _Printers;
            }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }

        public string SelectedPrinter
        {
            get
            {
                return _SelectedPrinter;
            }
            set
            {
                _SelectedPrinter = value;
                OnPropertyChanged("SelectedPrinter");
            }
        }

        public List<Print.PrintedRate> RateTypes
        {
            get
            {
                return _RateTypes;
            }
            set
            {
                _RateTypes = value;
                OnPropertyChanged("RateTypes");
            }
        }

        #endregion
    }

}

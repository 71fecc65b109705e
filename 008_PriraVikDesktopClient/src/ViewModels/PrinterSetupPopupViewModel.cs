/*
 * Backs the printer setup popup: it lists the installed printers, loads machine-level printer
 * settings into bindable properties, warns when chosen printers are not shared, and writes edited
 * values back. The constructor reads the printer list, fills the dropdown sources and puts the
 * default printer in the four main slots. It then calls LoadPrinters, which loads settings on a
 * BackgroundWorker and applies them in the completion handler. Whenever WindowState is raised as
 * Restored, the list and settings are reloaded. Save copies every property into the shared
 * PrinterSettings object through SetItem and the nine PELVAVIOPrinterModel instances, then
 * persists it in the background. Status dialog open and cancel events are paired by a per-job
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Views;
using System.IO;
using System.Printing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using PrinterSettings = PriraVik.Client.Infrastructure.Settings.PrinterSettings;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// The base popup starts minimized under the title "Printer Setup". Dispose undoes the
    /// constructor's PropertyChanged subscription and releases the printer list.
    /// </summary>
    public class PrinterSetupPopupViewModel : PopupViewModelBase, IPrinterSetupPopupViewModel, IDisposable
    {
        #region Members

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Installed printers from IPrinters. Every printer selection in this class is matched
        /// against this list by PrinterFullName, and each PELVAVIOPrinterModel is built from it, so
        /// it must be current before LoadPrinters applies settings.
        /// </summary>
        private List<PrinterItem> _PrinterNames;
        private string _MyAdobePath;

        /// <summary>
        /// Orange and Purple are kept opposite: Purple starts true, and both flip only when
        /// ShowOrange comes back true in the constructor.
        /// </summary>
        private Boolean _Orange;
        private Boolean _Purple;

        /// <summary>
        /// The nine per-document printer models are rebuilt from stored settings each time
        /// LoadPrinters completes. Each writes its own group of setting IDs in Save, so Save needs
        /// LoadPrinters to have finished at least once.
        /// </summary>
        private PELVAVIOPrinterModel _PELVAVIOLabelPrinter;
        private PELVAVIOPrinterModel _PELVAVIOReturnLabelPrinter;
        private PELVAVIOPrinterModel _TNTACSPrinter;
        private PELVAVIOPrinterModel _TNTCIPrinter;
        private PELVAVIOPrinterModel _TNTCNotePrinter;
        private PELVAVIOPrinterModel _PELVAVIODetailedManifestPrinter;
        private PELVAVIOPrinterModel _PELVAVIOMedPackLabelPrinter;
        private PELVAVIOPrinterModel _TNTPDFManifestPrinter;
        private PELVAVIOPrinterModel _PELVAVIOSummaryManifestPrinter;

        /// <summary>
        /// Set by the PDF handler check at the end of the LoadPrinters completion handler; it stays
        /// false until then, and CheckPrinter reads this field to decide whether to add the viewer
        /// warning.
        /// </summary>
        private Boolean _AdobeInstalled;

        /// <summary>
        /// Settings container resolved in LoadPrinters. SetItem writes into it and Save persists
        /// it; while it is null SetItem does nothing.
        /// </summary>
        private PrinterSettings _Printers;

        #endregion

        #region Properties

        public List<PrinterItem> PrinterNames
        {
            get { return _PrinterNames; }
            set
            {
                _PrinterNames = value;
                OnPropertyChanged("PrinterNames");
            }
        }

        public string MyAdobePath
        {
            get { return _MyAdobePath; }
            set { _MyAdobePath = value;
                OnPropertyChanged("MyAdobePath");
            }
        }

        public Boolean Orange
        {
            get { return _Orange; }
            set { _Orange = value;
                OnPropertyChanged("Orange");
            }
        }
        public Boolean Purple
        {
            get { return _Purple; }
            set { _Purple = value;
                OnPropertyChanged("Purple");
            }
        }

       
        public PELVAVIOPrinterModel PELVAVIOSummaryManifestPrinter
        {
            get { return _PELVAVIOSummaryManifestPrinter; }
            set { _PELVAVIOSummaryManifestPrinter = value;
                OnPropertyChanged("PELVAVIOSummaryManifestPrinter");
            }
        }
        public PELVAVIOPrinterModel TNTPDFManifestPrinter
        {
            get { return _TNTPDFManifestPrinter; }
            set { _TNTPDFManifestPrinter = value;
                OnPropertyChanged("TNTPDFManifestPrinter");
            }
        }
        public PELVAVIOPrinterModel PELVAVIOMedPackLabelPrinter
        {
            get { return _PELVAVIOMedPackLabelPrinter; }
            set { _PELVAVIOMedPackLabelPrinter = value;
                OnPropertyChanged("PELVAVIOMedPackLabelPrinter");
            }
        }
        public PELVAVIOPrinterModel PELVAVIODetailedManifestPrinter
        {
            get { return _PELVAVIODetailedManifestPrinter; }
            set { _PELVAVIODetailedManifestPrinter = value;
                OnPropertyChanged("PELVAVIODetailedManifestPrinter");
            }
        }
        public PELVAVIOPrinterModel TNTCNotePrinter
        {
            get { return _TNTCNotePrinter; }
            set { _TNTCNotePrinter = value;
                OnPropertyChanged("TNTCNotePrinter");
            }
        }
        public PELVAVIOPrinterModel TNTCIPrinter
        {
            get { return _TNTCIPrinter; }
            set { _TNTCIPrinter = value;
                OnPropertyChanged("TNTCIPrinter");
            }
        }
        public PELVAVIOPrinterModel TNTACSPrinter
        {
            get { return _TNTACSPrinter; }
            set { _TNTACSPrinter = value;
                OnPropertyChanged("TNTACSPrinter");
            }
        }
        public PELVAVIOPrinterModel PELVAVIOReturnLabelPrinter
        {
            get { return _PELVAVIOReturnLabelPrinter; }
            set { _PELVAVIOReturnLabelPrinter = value;
                OnPropertyChanged("PELVAVIOReturnLabelPrinter");
            }
        }
        public PELVAVIOPrinterModel PELVAVIOLabelPrinter
        {
            get { return _PELVAVIOLabelPrinter; }
            set { _PELVAVIOLabelPrinter = value;
                OnPropertyChanged("PELVAVIOLabelPrinter");
            }
        }

        /// <summary>
        /// Also raises NoAdobeInstalled, because that property is computed from this field and has
        /// no setter of its own to notify bindings.
        /// </summary>
        public bool AdobeInstalled
        {
            get { return _AdobeInstalled; }
            set { _AdobeInstalled = value;
                OnPropertyChanged("AdobeInstalled");
                OnPropertyChanged("NoAdobeInstalled");
            }
        }
        public bool NoAdobeInstalled
        {
            get { return !_AdobeInstalled; }
        }

        /// <summary>
        /// In LoadPrinters it receives a notice text when no PDF handler is found. As an
        /// auto-property it raises no change notification.
        /// </summary>
        public string AdobeVersion { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: the dropdown lists and printer list are filled before the slots are
        /// seeded, and LoadPrinters then overrides those seeds with stored values once its worker
        /// completes.
        /// </summary>
        public PrinterSetupPopupViewModel(IPrinterSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger
                                        , IUserSecurityPermissions securityRegistry )
          : base(view, container, "Printer Setup", "Shell", "PrinterSetup", PopupWindowState.Minimized)
        {
            AdobeVersion = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Commands = _Container.Resolve<IApplicationCommands>();

            IPrinters printers = _Container.Resolve<IPrinters>();
            
            // The setter raises PropertyChanged, but the reload handler is not attached yet, so
            // this only updates bindings.
            PrinterNames = printers.InstalledPrinters;

            InitEnumDropDowns();

            Purple  = true;
            Orange = false;
            ShowPurple = true;
            // If resolving ITNTInstalled or reading its flag throws, the exception is dropped and
            // the Purple defaults set above stay in place.
            try
            {
                ITNTInstalled pelvavio = _Container.Resolve<ITNTInstalled>();
                ShowOrange = pelvavio.PELVAVIOInstalled;

                if(ShowOrange)
                { 
                    Orange = true;
                    Purple = false;  
                }
            }
            catch(Exception) { }  
           
            // Seeds all four main slots with the system default printer. Each assignment reruns
            // CheckPrinter. If the default name matches no entry, the slots stay null until
            // LoadPrinters finds a stored match.
            foreach (var p in PrinterNames)
            {
                if (p.PrinterFullName == printers.DefaultPrinterName)
                {
                    ReportPrinter = p;
                    DGPrinter = p;
                    LabelPrinter = p;
                    BOLPrinter = p;
                } 
            }

            LoadPrinters();

            // Subscribed last, so the property sets made during construction never reach the
            // handler; it reacts only to later WindowState changes.
            PropertyChanged += PrinterSetupPopupViewModel_PropertyChanged;
            
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Setting PrinterNames to null raises PropertyChanged, so bound printer dropdowns lose
        /// their items as well.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged -= PrinterSetupPopupViewModel_PropertyChanged;
             if (PrinterNames != null)
                PrinterNames.Clear();
            PrinterNames = null;
        }
        #endregion

        #region PDFPath

        private string _PDFPath;
        /// <summary>
        /// Holds the chosen PDF viewer executable. The setter raises no PropertyChanged, so a
        /// binding sees changes made here only when it reads the value again.
        /// </summary>
        public string PDFPath
        {
            get { return _PDFPath; }
            set { _PDFPath = value; }
        }
        
        private RelayCommand _SelectPDFCommand;
        public ICommand SelectPDFCommand
        {
            get
            {
                if (_SelectPDFCommand == null)
                {
                    // The dialog is seeded with the current path only when that file exists,
                    // otherwise with an empty name. After a selection, the loop leaves PDFPath set
                    // to the last selected name.
                    _SelectPDFCommand = new RelayCommand(param => 
                    {
                        if (PDFPath == null) PDFPath = "";
                        string path = "";
                        if (System.IO.File.Exists(PDFPath))
                            path = PDFPath;
                        IOpenFileDialogService openDialogService = _Container.Resolve<IOpenFileDialogService>();
                        OpenFile df = new OpenFile();
                        df.Filter = "Executable (*.exe)|*.exe|All files (*.*)|*.* ";
                        df.Title = "Select Adobe PDF Reader";
                        df.MultiSelect = false;
                        df.SelectedFileName = new List<string> { path };
                        // df is passed by ref, and FileSelected and SelectedFileName are read back
                        // from it afterwards.
                        openDialogService.OpenFileDialog(ref df);

                        if (df.FileSelected) { foreach (var file in df.SelectedFileName) { PDFPath = file; } }



                    }, param => true);
                }
                return _SelectPDFCommand;
            }
        }

        #endregion


        public bool ShowPurple
        {
            get { return _ShowPurple; }
            set { _ShowPurple = value;
                OnPropertyChanged("ShowPurple");
            }
        }

        public bool ShowOrange
        {
            get { return _ShowOrange; }
            set { _ShowOrange = value;
                OnPropertyChanged("ShowOrange");
            }
        }

        private Boolean _ShowPurple;
        private Boolean _ShowOrange;

        #region Printer Options

        #region Printer Dropdown Boxes

        private PrinterItem _BOLPrinter;
        private PrinterItem _ReportPrinter;
        private PrinterItem _LabelPrinter;
        private PrinterItem _DGPrinter;

        /// <summary>
        /// Each of the four slot setters (Report, Label, DG and BOL) reruns CheckPrinter, so the
        /// sharing warning follows every change, including the matches applied while loading.
        /// </summary>
        public PrinterItem ReportPrinter
        {
            get { return _ReportPrinter; }
            set { _ReportPrinter = value;
                OnPropertyChanged("ReportPrinter");
                CheckPrinter();
            }
        }

        public PrinterItem LabelPrinter
        {
            get { return _LabelPrinter; }
            set { _LabelPrinter = value;
                OnPropertyChanged("LabelPrinter");
                CheckPrinter();
            }
        }
        public PrinterItem DGPrinter
        {
            get { return _DGPrinter; }
            set { _DGPrinter = value;
                OnPropertyChanged("DGPrinter");
                CheckPrinter();
            }
        }


        #endregion

        /// <summary>
        /// Filled in InitEnumDropDowns with a fixed list of three values rather than the whole
        /// enum.
        /// </summary>
        public List<LabelPrinterTypes> PELVAVIOPrinterTypes { get; private set; } 
        #endregion

        #region Test Buttons

        #region Test Local Printer Button




        /// <summary>
        /// The printer that TestLocalCommand prints to; null means the command prints nothing.
        /// </summary>
        public PrinterItem Local
        {
            get { return _Local; }
            set { _Local = value;
                OnPropertyChanged("Local");
            }
        }
        private PrinterItem _Local;

        private RelayCommand _TestLocalCommand;
        public ICommand TestLocalCommand
        {
            get
            {
                if (_TestLocalCommand == null)
                {
                    // Builds a TextBlock naming the selected printer and sends it to that
                    // printer's queue from IPrinters.GetQueue. The text is built even when Local
                    // is null, but printing happens only for a selected printer.
                    _TestLocalCommand = new RelayCommand(param =>
                    {
                        TextBlock pd = new TextBlock();
                        pd.Text = "Thank you for shipping PriraVik!" + Environment.NewLine + "Your printer name is: " + Environment.NewLine +"`"+ (Local != null ? Local.Name : "") +"`";
                        IPrinters printers = _Container.Resolve<IPrinters>();
                        if (Local != null)
                        {
                            PrintDialog prd = new PrintDialog();
                            LocalPrintServer ps = new LocalPrintServer();
                            prd.PrintQueue = printers.GetQueue(Local);
                            // PrintVisual prints to the assigned PrintQueue without showing the
                            // print dialog, because ShowDialog is never called.
                            prd.PrintVisual(pd, "PriraVik Test Print");
                        }
                    }, param => true);
                }
                return _TestLocalCommand;
            }
        }

        #endregion

        #region Refresh Printer Forms




        /// <summary>
        /// Reloads the printer list and settings each time the popup is restored, so printers added
        /// or shared in Control Panel since the last opening appear in the dropdowns.
        /// </summary>
        private void PrinterSetupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Restored)//If the window is being opened
            {
                //Reload the printers before the window is shown, so that contrl panel changes can be seen
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                //We'll sleep for a bit first, just to make sure that the changes have all propegated, ssearching printers can be slow
                worker.DoWork += (s, args) =>
                {
                    // Runs on the worker thread, so the wait does not block the UI; the real work
                    // happens in the completion handler.
                    System.Threading.Thread.Sleep(100);//100ms wait
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    // RunWorkerCompleted runs on the starting thread's synchronization context,
                    // here the WPF dispatcher, so bound properties are set on the UI thread. The
                    // list is refreshed first because LoadPrinters matches queue names and builds
                    // models against PrinterNames.
                    PrinterNames = _Container.Resolve<IPrinters>().InstalledPrinters;
                    LoadPrinters();

                    
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Shows a status dialog, loads machine-level settings off the UI thread under this
        /// computer's name, then closes the dialog and copies every stored value into the view
        /// model. FocusStart is false while this runs and is set true once the values are applied.
        /// </summary>
        private void LoadPrinters()
        {

            // Replaced on each call. SetItem and Save always use the instance resolved by the most
            // recent load.
            _Printers = Container.Resolve<PrinterSettings>();

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            FocusStart = false;
            // Publish event to open status updater.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent statusEvent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Settings",
                Title = "Loading Settings"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);


            string machineName = Environment.MachineName;
            worker.DoWork += (s, args) =>
            {
                // Only the settings load runs on the worker thread. Every view model property is
                // set later in RunWorkerCompleted.
                _Printers.Load(SettingsImplementationLevel.Machine, machineName);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                {
                    JobGUID = processID
                }); 

                Printers settings = _Printers.GetPrinters();
                CustomLabelsEnabled = settings.CustomLabelUNCEnabled;


                LabelPrinterBufferType = settings.LabelType;
                LabelPrinterOrientation = settings.LabelOrientation;
                LabelPrinterType = settings.LabelPrinterType;
                 
                // Each model is built from its stored setting and the current PrinterNames. A
                // reload after the list changes therefore gives fresh models instead of editing
                // the old ones.
                TNTACSPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_ACSPrinter, PrinterNames); 
                TNTCIPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_CommercialInvoicePrinter, PrinterNames);
                TNTCNotePrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_ConsignmentNotePrinter, PrinterNames);
                PELVAVIODetailedManifestPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_DetailedManifestPrinter, PrinterNames);
                PELVAVIOLabelPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_OutboudLabelPrinter, PrinterNames);
                PELVAVIOMedPackLabelPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_MedPackLabelPrinter, PrinterNames);
                TNTPDFManifestPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_PDFManifestPrinter, PrinterNames);
                PELVAVIOReturnLabelPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_ReturnLabelPrinter, PrinterNames);
                PELVAVIOSummaryManifestPrinter = new PELVAVIOPrinterModel(settings.PELVAVIO_SummaryManifestPrinter, PrinterNames);

                DGSaveUNC = settings.DGSaveUNCPath;
                DGPrintSaveType = settings.DGSavePrintType;

                FreightBOLSaveUNC = settings.BOLSaveUNCPath;
                FreightBOLPrintSaveType = settings.BOLSavePrintType;

                ReportPrintSaveType = settings.ReportSavePrintType;
                ReportSaveUNC = settings.ReportSaveUNCPath;

                LabelSaveUNC = settings.LabelSaveUNCPath;
                LabelPrintSaveType = settings.LabelSavePrintType;
                
                // A stored viewer path is kept only if it is non-blank and the file exists.
                // Otherwise PDFPath becomes empty; for example, a stored path to a deleted
                // executable loads as an empty string.
                if(settings.AdobePath != null && settings.AdobePath.Trim()!="" && File.Exists(settings.AdobePath))
                {
                    PDFPath = settings.AdobePath.Trim();
                }
                else
                {
                    PDFPath = "";
                }


     
                // Four separate scans, each replacing a slot only when a printer's full name
                // equals the stored queue name. With no match, the slot keeps its earlier value,
                // such as the constructor's default printer. If several printers match, the last
                // one wins.
                foreach (var p in PrinterNames)
                {
                    if (p.PrinterFullName == settings.DGPrinterQueueName)
                    {
                        DGPrinter = p;
                    }
                }

                foreach (var p in PrinterNames)
                {
                    if (p.PrinterFullName == settings.BOLPrinterQueueName)
                    {
                        BOLPrinter = p;
                    }
                }

                foreach (var p in PrinterNames)
                {
                    if (p.PrinterFullName == settings.LabelPrinterQueueName)
                    {
                        LabelPrinter = p;
                    }
                }

                foreach (var p in PrinterNames)
                {
                    if (p.PrinterFullName == settings.ReportPrinterQueueName)
                    {
                        ReportPrinter = p;
                    }
                }

                ReportPrintUNC = settings.ReportPrintUNCPath;

                FreightBOLPrintUNC = settings.BOLPrintUNCPath;

                DGPrintUNC = settings.DGPrintUNCPath;

                LabelPrintUNC = settings.LabelPrintUNCPath;

                
                FocusStart = true;

                // Finds the PDF handler by asking the shell which executable opens blank.pdf in
                // the core library folder. The file is written first when missing, because
                // FindExecutable works on an existing file.
                try
                {
                    var blank = Paths.CoreLibraryPath + "\\blank.pdf";
                    var exePath = System.IO.Path.GetDirectoryName(blank);
                    StringBuilder pathToExe = new StringBuilder(1024);

                    WritePDF(blank);

                    // FindExecutable returns a value above 32 on success and an error code of 32
                    // or less otherwise, so this threshold alone decides AdobeInstalled. On
                    // success the buffer holds the associated executable's path.
                    if (FindExecutable(blank, exePath, pathToExe).ToInt32() <= 32)
                    {
                        AdobeVersion = "Please check to ensure PDF viewing software is loaded on this device.";
                        AdobeInstalled = false;
                    }
                    else
                    {
                        AdobeInstalled = true;
                        MyAdobePath = pathToExe.ToString();
                    }

                   
                }
                catch (Exception) { }
                
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// An existing file is left untouched. Otherwise it asks PDFTextWriter for a PDF with empty
        /// text; any exception is ignored, and the later FindExecutable result decides the outcome.
        /// </summary>
        private void WritePDF(string file)
        {
            if (File.Exists(file))
                return;

            try
            {
                PDFTextWriter.WritePDF("", file);
            }
            catch (Exception)
            {
                
            }
        }

        #endregion

        #region Printer Warnings

        public string PrinterMessage
        {
            get { return _PrinterMessage; }
            set { _PrinterMessage = value;

                OnPropertyChanged("PrinterMessage");
            }
        }

        /// <summary>
        /// Each non-null slot whose Shared flag is false adds one line. Only when at least one line
        /// exists is PrinterError set and the message prefixed with the intro text, plus the viewer
        /// notice when _AdobeInstalled is false. Otherwise PrinterMessage becomes empty. Example:
        /// shared label printer and unshared report printer gives the intro plus one "Report
        /// Printer" line.
        /// </summary>
        private void CheckPrinter()
        {
            string printerMsg = "";
            string warningMsg = "";
            
            //if Adobe is not installed, let the user know
            if(_AdobeInstalled==false)
            {
                   warningMsg += "Adobe Acrobat is required to print PDF labels and documents.  Acrobat is not currently installed." +Environment.NewLine;
            }

            //if printers are not shared, let the user know
            warningMsg += "The following printers do not appear to be shared.  If you are shipping with FSMS you must have a shared printer for documents and labels to print." + Environment.NewLine;

            if (LabelPrinter != null && !LabelPrinter.Shared)
            {
                printerMsg += "Label Printer:  " + LabelPrinter.PrinterFullName + "`" + Environment.NewLine;
            }

            if (ReportPrinter != null && !ReportPrinter.Shared)
            {
                printerMsg += "Report Printer:  " + ReportPrinter.PrinterFullName + "`" + Environment.NewLine;
            }

            if (BOLPrinter != null && !BOLPrinter.Shared)
            {
                printerMsg += "Freight BOL Printer:  " + BOLPrinter.PrinterFullName + "`" + Environment.NewLine;

            }

            if (DGPrinter != null && !DGPrinter.Shared)
            {
                printerMsg += "DG/HazMat Printer:  " + DGPrinter.PrinterFullName + Environment.NewLine;
            }

            PrinterError = false;
            if(printerMsg.Length>0)
            { 
                PrinterError = true;
                printerMsg = warningMsg + printerMsg;
            }

            PrinterMessage = printerMsg;

        }

        public bool PrinterError
        {
            get { return _PrinterError; }
            set
            {
                _PrinterError = value;

                OnPropertyChanged("PrinterError");
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Every value is first written into the in-memory _Printers items, then persisted on a
        /// worker thread. The string IDs are storage keys; changing one writes to a different
        /// setting item, and the old stored value stays unread.
        /// </summary>
        private void Save(Boolean exit=false)
        {
            // "Print Settings"

            //Save Label Type
            SetItem("CustLblEnd_20151016", _CustomLabelsEnabled);
            SetItem("LblThrmType_20151016", _LabelPrinterBufferType); 
            SetItem("LblPtrType_20151016", _LabelPrinterType); 
            SetItem("LblPtrOrien_20151016", _LabelPrinterOrientation);

            //Save Print Type
            SetItem("BOLPtrSv_20160122", FreightBOLPrintSaveType);
            SetItem("RptPtrSv_20160122", ReportPrintSaveType);
            SetItem("DGPtrSv_20160122", DGPrintSaveType);
            SetItem("LBLPtrSv_20170830", LabelPrintSaveType);

            //UNC setting



            SetItem("BOLUNCSave_20160122", FreightBOLSaveUNC);
            SetItem("DGUNCSave_20160122", DGSaveUNC);
            SetItem("RPUNCSave_20160122", ReportSaveUNC);
            SetItem("LblSaveUNC_20160717", LabelSaveUNC);

            SetItem("RptPtrPrintPath_20170830", ReportPrintUNC);
            SetItem("BOLPtrPrintPath_20170830", FreightBOLPrintUNC);
            SetItem("DGPtrPrintPath_20170830", DGPrintUNC);
            SetItem("LblPtrPrintPath_20170830", LabelPrintUNC);
            // The viewer path is saved only if the file exists, otherwise an empty string is
            // saved. Doubled backslashes are collapsed, so C:\Tools\\Reader.exe is stored as
            // C:\Tools\Reader.exe.
            if (PDFPath != null && PDFPath.Trim() != "" && System.IO.File.Exists(PDFPath))
                SetItem("PrtAdobePath_20170425", PDFPath.Trim().Replace("\\\\","\\")); 
            else
                SetItem("PrtAdobePath_20170425", "");
            //UNC setting end

            if (LabelPrinter != null)
                SetItem("LblPrtPath__20151016", LabelPrinter.PrinterFullName);

            if (DGPrinter != null)
                SetItem("DgPtrPath_20151016", DGPrinter.PrinterFullName);

            if (ReportPrinter != null)
                SetItem("RptPtrPath_20151016", ReportPrinter.PrinterFullName);

            if (BOLPrinter != null)
                SetItem("BOLPrinterPath_20151016", BOLPrinter.PrinterFullName); 

            // Each model writes its queue, output type, print UNC and save UNC under the given
            // IDs. The last argument is the label-type ID, which is empty for the models that have
            // none.
            TNTACSPrinter.Save(_Printers, "TNTACSPtrQueue_20200716", "TNTACSOutType_20200716", "TNTACSPtrPrintUNC_20200716", "TNTACSUNCSave_20200716", "");//no label type
            TNTCIPrinter.Save(_Printers, "TNTCIPtrQueue_20200716", "TNTCIOutType_20200716", "TNTCIPtrPrintUNC_20200716", "TNTCIUNCSave_20200716", "");//no label type
            TNTCNotePrinter.Save(_Printers, "PELVAVIOCnotePtrQueue_20200716", "PELVAVIOCnoteOutType_20200716", "PELVAVIOCnotePtrPrintUNC_20200716", "PELVAVIOCnoteUNCSave_20200716", "");//no label type
            PELVAVIODetailedManifestPrinter.Save(_Printers, "TNTDManiPtrQueue_20200716", "TNTDManiOutType_20200716", "TNTDManiPtrPrintUNC_20200716", "TNTDManiUNCSave_20200716", "");//no label type
            PELVAVIOMedPackLabelPrinter.Save(_Printers, "PELVAVIORalriNiaPtrQueue_20200716", "PELVAVIORalriNiaOutType_20200716", "PELVAVIORalriNiaPtrPrintUNC_20200716", "PELVAVIORalriNiaUNCSave_20200716", "");//no label type
            TNTPDFManifestPrinter.Save(_Printers, "TNTPDFPtrQueue_20200716", "TNTPDFOutType_20200716", "TNTPDFPtrPrintUNC_20200716", "TNTPDFUNCSave_20200716", "");//no label type
            PELVAVIOSummaryManifestPrinter.Save(_Printers, "TNTSManiPtrQueue_20200716", "TNTSManiOutType_20200716", "TNTSManiPtrPrintUNC_20200716", "TNTSManiUNCSave_20200716", ""); //no label type
            PELVAVIOLabelPrinter.Save(_Printers, "PELVAVIOLblPrtPath_20200720", "TNTLBLPTrSvae_20200720", "PELVAVIOLblPtrPrintPath_20200720", "PELVAVIOLblPtrUNC_20200720", "PELVAVIOLblPtrType_20200720");//has label type
            PELVAVIOReturnLabelPrinter.Save(_Printers, "TNTRT_LblPrtPath_20200720", "TNTRT_LBLPTrSvae_20200720", "TNTRT_LblPtrPrintPath_20200720", "TNTRT_LblPtrUNC_20200720", "TNTRT_LblPtrType_20200720");//has label type
            // Publish event to open status updater.


            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
           
            string machineName = Environment.MachineName;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent statusEvent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Saving Settings",
                Title = "Saving Settings"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

            worker.DoWork += (s, args) =>
            {
                // Saved at machine level under this computer's name, matching the level and key
                // that LoadPrinters reads from.
                _Printers.Save(SettingsImplementationLevel.Machine, machineName);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                // Other listeners get the printers as now saved. The status dialog is closed next,
                // then the popup is minimized when exit is true, and SettingsSaved is published
                // with "Printers" last.
                _EventAggregator.GetEvent<PrinterSettingsChangedEvent>().Publish(
                                new PrinterSettingsChangedPayload
                                {
                                    Printers = _Printers.GetPrinters()

                                });

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                {
                    JobGUID = processID
                });

                if (exit)
                    WindowState = PopupWindowState.Minimized;

                _EventAggregator.GetEvent<SettingsSaved>().Publish("Printers");
            };
            worker.RunWorkerAsync();
        }
        #endregion

        #region Label Items

        /// <summary>
        /// Stores any value as its ToString text, with null stored as an empty string. Enums are
        /// therefore stored by member name; for example, PrintSaveType.Print becomes "Print". Does
        /// nothing while _Printers is null.
        /// </summary>
        private void SetItem(string id, object v)
        {
            if (_Printers != null)
            {
                SettingItem item = _Printers.GetSettingItem(id);
                if (v == null) v = "";
                item.Value = v.ToString(); 
            }
            
        }

        /// <summary>
        /// Chosen from LabelPrinterBufferTypes. Loaded from settings.LabelType and saved by Save as
        /// its enum name.
        /// </summary>
        public ThermalLabelType LabelPrinterBufferType
        {
            get { return _LabelPrinterBufferType; }
            set
            {
                _LabelPrinterBufferType = value;

                OnPropertyChanged("LabelPrinterBufferType");
            }
        }
        private ThermalLabelType _LabelPrinterBufferType;

        /// <summary>
        /// Chosen from PrinterTypes, which leaves out three members, so a stored value outside that
        /// list can still be held here.
        /// </summary>
        public LabelPrinterTypes LabelPrinterType
        {
            get { return _LabelPrinterType; }
            set
            {
                _LabelPrinterType = value;

                OnPropertyChanged("LabelPrinterType");
            }
        }
        private LabelPrinterTypes _LabelPrinterType;

        public ThermalLabelOrientation LabelPrinterOrientation
        {
            get { return _LabelPrinterOrientation; }
            set
            {
                _LabelPrinterOrientation = value;

                OnPropertyChanged("LabelPrinterOrientation");
            }
        }
        private ThermalLabelOrientation _LabelPrinterOrientation;

        #endregion

        #region Printer UNC

     

        /// <summary>
        /// The print UNC fields start as empty strings, so SetItem stores "" rather than needing
        /// its null handling when nothing was loaded.
        /// </summary>
        public string DGPrintUNC
        {
            get { return _DGPrintUNC; }
            set { _DGPrintUNC = value; 
                OnPropertyChanged("DGPrintUNC");
            }
        }

        public string FreightBOLPrintUNC
        {
            get { return _FreightBOLPrintUNC; }
            set { _FreightBOLPrintUNC = value; 
                OnPropertyChanged("FreightBOLPrintUNC");
            }
        }

        public string ReportPrintUNC
        {
            get { return _ReportPrintUNC; }
            set { _ReportPrintUNC = value; 
                OnPropertyChanged("ReportPrintUNC");
            }
        }

        private string _ReportPrintUNC = "";
        private string _FreightBOLPrintUNC = "";
        private string _DGPrintUNC = "";

        #endregion
 
        #region Print/Save. Save to UNC (Folder). Print /Print/Print/Print. idiot proofing.  

        public string ReportSaveUNC
        {
            get { return _ReportSaveUNC; }
            set { _ReportSaveUNC = value;

                OnPropertyChanged("ReportSaveUNC");
            }
        }

        public string FreightBOLSaveUNC
        {
            get { return _FreightBOLSaveUNC; }
            set { _FreightBOLSaveUNC = value;

                OnPropertyChanged("FreightBOLSaveUNC");
            }
        }

        public string DGSaveUNC
        {
            get { return _DGSaveUNC; }
            set { _DGSaveUNC = value;

                OnPropertyChanged("DGSaveUNC");
            }
        }

        /// <summary>
        /// True only for PrintSave and SaveEvent. LabelPrintSaveType's setter raises this name, so
        /// the binding rereads it whenever the mode changes; the Report, BOL and DG pairs work the
        /// same way.
        /// </summary>
        public bool SaveLabelVisible
        {
            get
            {
                if (_LabelPrintSaveType == PrintSaveType.PrintSave || _LabelPrintSaveType == PrintSaveType.SaveEvent)
                    return true;
                return false;
            }
        }

        public PrintSaveType LabelPrintSaveType
        {
            get { return _LabelPrintSaveType; }
            set { _LabelPrintSaveType = value;

                OnPropertyChanged("LabelPrintSaveType");
                OnPropertyChanged("SaveLabelVisible");

            }
        }

        public PrintSaveType ReportPrintSaveType
        {
            get { return _ReportPrintSaveType; }
            set { _ReportPrintSaveType = value;

                OnPropertyChanged("ReportPrintSaveType");
                OnPropertyChanged("SaveReportVisible");
            }
        }

        public PrintSaveType FreightBOLPrintSaveType
        {
            get { return _FreightBOLPrintSaveType; }
            set { _FreightBOLPrintSaveType = value;

                OnPropertyChanged("FreightBOLPrintSaveType");
                OnPropertyChanged("SaveBOLVisible");
            }
        }

        public PrintSaveType DGPrintSaveType
        {
            get { return _DGPrintSaveType; }
            set
            {
                _DGPrintSaveType = value;

                OnPropertyChanged("DGPrintSaveType");
                OnPropertyChanged("SaveDGVisible");
            }
        }

        /// <summary>
        /// All four output modes start at Print until LoadPrinters replaces them with stored
        /// values.
        /// </summary>
        private PrintSaveType _LabelPrintSaveType = PrintSaveType.Print;
        private PrintSaveType _DGPrintSaveType = PrintSaveType.Print;
        private PrintSaveType _FreightBOLPrintSaveType = PrintSaveType.Print;
        private PrintSaveType _ReportPrintSaveType = PrintSaveType.Print;

        public bool CustomLabelsEnabled
        {
            get { return _CustomLabelsEnabled; }
            set { _CustomLabelsEnabled = value;

                OnPropertyChanged("CustomLabelsEnabled");
            }
        }
        private bool _CustomLabelsEnabled = false;

        /// <summary>
        /// Same rule as SaveLabelVisible, applied to the DG mode and raised by DGPrintSaveType's
        /// setter.
        /// </summary>
        public bool SaveDGVisible
        {
            get
            {
                if (_DGPrintSaveType == PrintSaveType.PrintSave || _DGPrintSaveType == PrintSaveType.SaveEvent)
                    return true;
                return false;
            }
        }

        public bool SaveBOLVisible
        {
            get
            {
                if (_FreightBOLPrintSaveType == PrintSaveType.PrintSave || _FreightBOLPrintSaveType == PrintSaveType.SaveEvent)
                    return true;
                return false;
            }
        }

        public bool SaveReportVisible
        {
            get
            {
                if (_ReportPrintSaveType == PrintSaveType.PrintSave || _ReportPrintSaveType == PrintSaveType.SaveEvent)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Neither set here nor raising change notification. It holds whatever list is assigned to
        /// it.
        /// </summary>
        public List<string> NetworkPrintersList
        {
            get { return _NetworkPrintersList; }
            set { _NetworkPrintersList = value; }
        }

        public List<PrintSaveType> PrinterSaveTypes { get; private set; }

        public List<LabelPrinterTypes> PrinterTypes { get; private set; } 
        public List<ThermalLabelOrientation> LabelPrinterOrientations { get; private set; }
        public List<ThermalLabelType> LabelPrinterBufferTypes { get; private set; }
        public List<PaperPrinterType> PaperPrinterTypes { get; private set; } 

        /// <summary>
        /// Fills each dropdown source from its enum's values in declaration order. PrintSaveType
        /// skips repeats because Enum.GetValues returns one entry per named member, so members
        /// sharing a value would otherwise appear twice.
        /// </summary>
        private void InitEnumDropDowns()
        {
            List<PrintSaveType> printersavetype = new List<PrintSaveType>();
            foreach (var psType in Enum.GetValues(typeof (PrintSaveType)))
                if (!printersavetype.Contains((PrintSaveType) psType)) printersavetype.Add((PrintSaveType) psType);

            PrinterSaveTypes = printersavetype;

            List<PaperPrinterType> pPType = new List<PaperPrinterType>();
            foreach (var pptype in Enum.GetValues(typeof(PaperPrinterType)))
                pPType.Add((PaperPrinterType)pptype);

            PaperPrinterTypes = pPType;

            List<ThermalLabelType> lpBuffertype = new List<ThermalLabelType>();
            foreach (var lpBType in Enum.GetValues(typeof(ThermalLabelType)))
                lpBuffertype.Add((ThermalLabelType)lpBType);

            LabelPrinterBufferTypes = lpBuffertype;

            List<ThermalLabelOrientation> lporient = new List<ThermalLabelOrientation>();
            foreach (var lpOrienttype in Enum.GetValues(typeof(ThermalLabelOrientation)))
                lporient.Add((ThermalLabelOrientation)lpOrienttype);

            LabelPrinterOrientations = lporient;

            List<LabelPrinterTypes> lpPType = new List<LabelPrinterTypes>();
            foreach (var plpptype in Enum.GetValues(typeof(LabelPrinterTypes)))
            {
                lpPType.Add((LabelPrinterTypes)plpptype);
            }

            // List.Remove drops the first matching entry and does nothing when the value is
            // absent, so these three types are simply left out of PrinterTypes.
            lpPType.Remove(LabelPrinterTypes.TonerPrinter);
            lpPType.Remove(LabelPrinterTypes.PELVAVIO_Stream);
            lpPType.Remove(LabelPrinterTypes.ADO);

            PrinterTypes = lpPType;

            //PELVAVIO Types
            List<LabelPrinterTypes> pelvavioTypes = new List<LabelPrinterTypes>();
            pelvavioTypes.Add(LabelPrinterTypes.PELVAVIO_Zebra);
            pelvavioTypes.Add(LabelPrinterTypes.PELVAVIO_Thermal);
            pelvavioTypes.Add(LabelPrinterTypes.PELVAVIO_Toner);
            PELVAVIOPrinterTypes = pelvavioTypes;
        }

        #endregion

        #region Printup

        /// <summary>
        /// Resets label options, output modes and the DG, BOL and report UNC paths in memory only;
        /// nothing is stored until Save runs. Printer slots, the label UNC fields, PDFPath and the
        /// nine printer models are left as they are.
        /// </summary>
        public void Clear()
        {
            FocusStart = false;
            LabelPrinterBufferType = ThermalLabelType.Thermal4inch;
            LabelPrinterType = LabelPrinterTypes.Zebra;
            LabelPrinterOrientation = ThermalLabelOrientation.Rotate0;
            CustomLabelsEnabled = true;
            FocusStart = true;

            DGSaveUNC = "";
            FreightBOLSaveUNC = "";
            ReportSaveUNC = "";
            LabelPrintSaveType = PrintSaveType.Print;
            DGPrintSaveType = PrintSaveType.Print;
            FreightBOLPrintSaveType = PrintSaveType.Print;
            ReportPrintSaveType = PrintSaveType.Print;

            DGPrintUNC = "";
            ReportPrintUNC = "";
            FreightBOLPrintUNC = "";
        }
        #endregion

        #region Print UNC

        public string LabelPrintUNC
        {
            get { return _LabelPrintUNC; }
            set { _LabelPrintUNC = value; OnPropertyChanged("LabelPrintUNC");
            }
        }
        #endregion

        #region Save UNC Label

        public string LabelSaveUNC
        {
            get { return _LabelSaveUNC; }
            set { _LabelSaveUNC = value;
                OnPropertyChanged("LabelSaveUNC");
            }
        }

        #endregion

        #endregion

        #region Command RelayCommands


        /// <summary>
        /// Starts the Control Panel printers page with control.exe and waits on a worker thread for
        /// that process to exit. Only then does the completion handler close the status dialog.
        /// </summary>
        public ICommand ControlPanelCommand
        {
            get
            {
                if (_ControlPanelCommand == null)
                {
                    _ControlPanelCommand = new RelayCommand(param =>
                    {
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;

                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent statusEvent = new OpenStatusEvent
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Loading Windows Control Panel",
                            Title = "Loading Control Panel"
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                        worker.DoWork += (s, args) =>
                        {
                            Process proc = new Process();
                            proc.StartInfo.FileName = "control.exe";
                            proc.StartInfo.Arguments = "printers";
                            proc.Start();
                            proc.WaitForExit();
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                            {
                                JobGUID = processID
                            });
                        };
                        worker.RunWorkerAsync();
                    }
                    , param => true);
                }
                return _ControlPanelCommand;
            }
        }


        /// <summary>
        /// Expects the command parameter to be a PrinterItem; anything else raises an exception
        /// that the outer catch turns into a "Print Error" message.
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param == null || !(param is PrinterItem))
                            {
                                throw new Exception("Printer UNC can not be empty.");
                            }

                            PrinterItem txtPathForUNC = (PrinterItem)param;

                            // Primary Line
                            TextBlock txtBlock1 = new TextBlock();
                            txtBlock1.Width = 390;
                            txtBlock1.FontSize = 14;
                            txtBlock1.TextWrapping = TextWrapping.WrapWithOverflow;
                            txtBlock1.Text = "Thank you for shipping PriraVik!" + "\n" + "\n" + "Printer Test Page." + "\n" + "\n";

                            var txtBlock2 = new TextBlock();
                            txtBlock2.Width = 390;
                            txtBlock2.FontSize = 20;
                            txtBlock2.TextWrapping = TextWrapping.WrapWithOverflow;
                            
                            var txtBlock = new StackPanel();
                            txtBlock.Width = 450;
                            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                            var txtBlock3 = new StackPanel();
                            txtBlock3.Width = 400;
                            txtBlock.Margin = new System.Windows.Thickness(30, 0, 30, 0);
                            txtBlock3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            txtBlock3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            txtBlock3.Children.Add(txtBlock1);
                            // Unshared printers get the larger 20-point text with a warning before
                            // the UNC and name. Shared printers get only the UNC and name at 16
                            // points.
                            if (!txtPathForUNC.Shared)
                            {

                                txtBlock2.Text = "Printer is not shared." + "\n" +
                                                 "You can not use this printer to print labels using PriraVik Ship Manager Server." + "\n" + "\n" +
                                                 "Share UNC:" + "\n" + txtPathForUNC.UNC + "\n" +
                                                 "Printer Name:" + "\n" + txtPathForUNC.Name;
                            }
                            else
                            {
                                txtBlock2.Text = "Share UNC:" + "\n" + txtPathForUNC.UNC + "\n" +
                                                 "Printer Name:" + "\n" + txtPathForUNC.Name;
                                txtBlock2.FontSize = 16;
                            }
                            txtBlock3.Children.Add(txtBlock2);

                            txtBlock.Children.Add(txtBlock3);

                            // One fixed page sized to the paginator's default page size holds the
                            // panel, and the whole document goes straight to the printer's queue.
                            FixedDocument doc = new FixedDocument();
                            PageContent pg = new PageContent();
                            FixedPage bp = new FixedPage();
                            bp.Width = doc.DocumentPaginator.PageSize.Width;
                            bp.Height = doc.DocumentPaginator.PageSize.Height;
                            bp.Children.Add(txtBlock);
                            pg.Child = bp;
                            doc.Pages.Add(pg);

                            try
                            {
                                IPrinters printers = _Container.Resolve<IPrinters>();
                                PrintDialog prd = new PrintDialog();

                                prd.PrintQueue = printers.GetQueue(txtPathForUNC);
                                prd.PrintDocument(doc.DocumentPaginator, "PriraVik Test Print");
                            }
                            catch (Exception ex)
                            {
                                // A printing failure is wrapped, so the message shown reads
                                // "Background Print Error: Exception Occured While Printing",
                                // while the cause stays in InnerException.
                                throw new Exception("Exception Occured While Printing", ex);
                            }

                        }
                        catch(Exception ex)
                        {
                            Message m = new Message { Title = "Print Error", MessageContents = "Background Print Error: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        } 
       
                    }
                    , param => true);
                }
                return _TestCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();
                    }
                    , param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Minimizes without saving. The edits stay in the properties until the next restore, when
        /// the reload handler replaces them with stored values.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Minimized;
                    }
                    , param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Save(true) minimizes the popup only in the completion handler, after the settings have
        /// been written and the events published.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Save(true);
                    }
                    , param => true);
                }
                return _SaveCommand;
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Like the other three slots, every assignment reruns CheckPrinter, so the sharing warning
        /// also covers the BOL printer.
        /// </summary>
        public PrinterItem BOLPrinter
        {
            get { return _BOLPrinter; }
            set
            {
                _BOLPrinter = value;
                OnPropertyChanged("BOLPrinter");
                CheckPrinter();
            }
        }

        #endregion

        /// <summary>
        /// P/Invoke into shell32's FindExecutable. lpResult receives the executable path, so the
        /// caller passes a StringBuilder with 1024 characters of capacity, and the returned handle
        /// value is read as a status code.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr FindExecutable(string lpFile, string lpDirectory, [Out] StringBuilder lpResult);

        /// <summary>
        /// Backing fields for the lazily created commands. Each is built on first access to its
        /// property and then reused.
        /// </summary>
        private RelayCommand _ControlPanelCommand;
        private RelayCommand _TestCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;

        private bool _PrinterError = false;
        private string _PrinterMessage;
        private string _LabelSaveUNC;
        private string _LabelPrintUNC;
        private IApplicationCommands _Commands;
        private List<string> _NetworkPrintersList;
        private string _ReportSaveUNC;
        private string _FreightBOLSaveUNC;
        private string _DGSaveUNC;
    }
}

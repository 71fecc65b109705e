/*
 * Backs a printer-setup popup in which the user picks which installed printer serves each of four
 * roles (report, dangerous goods, label, bill of lading), plus save-to-disk modes, folder paths
 * and thermal label options, all stored as machine-level settings. The constructor lists installed
 * printers, fills the drop-down lists and preselects the system default printer for every role. It
 * then calls LoadPrinters, which reads the saved settings on a background worker and overwrites
 * those defaults when the worker completes. Save copies every bound value into named setting items
 * and writes them on another worker. Each long step opens a status dialog under a fresh GUID and
 * closes it by publishing a cancel event with that same GUID, so the two publishes must stay
 * paired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Printing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.GUI.Views;

using PrinterSettings = PriraVik.Client.Infrastructure.Settings.PrinterSettings;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class PELVAVIOPrintersPopupViewModel : PopupViewModelBase, ITNTPrintersPopupViewModel
    {
        #region ADOBE
        /// <summary>
        /// Win32 shell lookup of the program registered for a file's type; the program's path is
        /// written into lpResult, and a return value of 32 or less means no association was found
        /// or the call failed.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr FindExecutable(string lpFile, string lpDirectory, [Out] StringBuilder lpResult);

        #endregion ADOBE

        #region Constructor

        /// <summary>
        /// Setting the four role properties here runs CheckPrinter each time while the PDF-viewer
        /// flag is still false; LoadPrinters then replaces these choices from saved settings once
        /// its worker completes.
        /// </summary>
        public PELVAVIOPrintersPopupViewModel(ITNTPrintersPopupView view, IEventAggregator eventaggregator,
                                       IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Printer Setup", "Shell", "PrinterSetup", PopupWindowState.Maximize)
        {
            Caption = Resources.Setting_Printers;
            this.AdobeVersion = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The same installed-printer list backs every role, so the role properties hold
            // references to items from this list, and the reload in LoadPrinters matches against
            // it by full name.
            IPrinters printers = _Container.Resolve<IPrinters>();
            PrinterNames = printers.InstalledPrinters;

            InitEnumDropDowns();
            // Every item whose full name equals the default printer name is assigned, so if two
            // items match, the last one wins; if none match, all four roles stay null until
            // LoadPrinters finds saved names.
            foreach (PrinterItem pi in PrinterNames)
            {
                if (pi.PrinterFullName == printers.DefaultPrinterName)
                {
                    ReportPrinter = pi;
                    DGPrinter = pi;
                    LabelPrinter = pi;
                    BOLPrinter = pi;
                }
            }
            LoadPrinters();
            // The handler is subscribed after the first LoadPrinters call, so only later
            // WindowState changes trigger a reload.
            this.PropertyChanged += PrinterSetupPopupViewModel_PropertyChanged;
        }

        #endregion Constructor

        #region OVERRIDE METHODS

        /// <summary>
        /// Detaches the reload handler and empties the shared printer list; after this, any pending
        /// LoadPrinters completion would have no list to match saved printer names against.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= PrinterSetupPopupViewModel_PropertyChanged;
            if (PrinterNames != null)
                PrinterNames.Clear();
            PrinterNames = null;
        }

        #endregion OVERRIDE METHODS

        #region PROPERTIES

        private List<PrinterItem> _PrinterNames;

        public List<PrinterItem> PrinterNames
        {
            get { return _PrinterNames; }
            set
            {
                _PrinterNames = value;
                OnPropertyChanged("PrinterNames");
            }
        }

        private String _MyAdobePath;

        public String MyAdobePath
        {
            get { return _MyAdobePath; }
            set
            {
                _MyAdobePath = value;
                OnPropertyChanged("MyAdobePath");
            }
        }

        private Boolean _AdobeInstalled;

        /// <summary>
        /// The setter also raises NoAdobeInstalled because that property is derived from the same
        /// field and has no setter of its own.
        /// </summary>
        public Boolean AdobeInstalled
        {
            get
            {
                return _AdobeInstalled;
            }
            set
            {
                _AdobeInstalled = value;
                OnPropertyChanged("AdobeInstalled");
                OnPropertyChanged("NoAdobeInstalled");
            }
        }

        public bool NoAdobeInstalled
        {
            get { return !_AdobeInstalled; }
        }

        public String AdobeVersion { get; set; }

        /// <summary>
        /// The UNC fields start as empty strings rather than null, so bindings show an empty box
        /// before the saved values arrive.
        /// </summary>
        private bool _PrinterError = false;
        private string _ReportPrintUNC = "";
        private string _FreightBOLPrintUNC = "";
        private string _DGPrintUNC = "";

        String _PDFPath;
        public String PDFPath
        {
            get { return _PDFPath; }
            set
            {
                _PDFPath = value;
            }
        }

        private ICommand _SelectPDFCommand;
        /// <summary>
        /// Created once on first access and then reused; the command can always execute.
        /// </summary>
        public ICommand SelectPDFCommand
        {
            get
            {
                if (_SelectPDFCommand == null)
                {
                    _SelectPDFCommand = new RelayCommand(SelectPDF, param => true);
                }
                return _SelectPDFCommand;
            }
        }

        /// <summary>
        /// All four save modes start at Default; LoadPrinters replaces them with the stored values.
        /// </summary>
        private PrintSaveType _LabelPrintSaveType = PrintSaveType.Default;
        private PrintSaveType _DGPrintSaveType = PrintSaveType.Default;
        private PrintSaveType _FreightBOLPrintSaveType = PrintSaveType.Default;
        private PrintSaveType _ReportPrintSaveType = PrintSaveType.Default;

        bool _CustomLabelsEnabled = false;
        

        PrinterItem _BOLPrinter;

        /// <summary>
        /// Each of the four role setters reruns CheckPrinter, so PrinterError and PrinterMessage
        /// are recalculated on every printer change, including the assignments LoadPrinters makes.
        /// </summary>
        public PrinterItem ReportPrinter
        {
            get { return _ReportPrinter; }
            set
            {
                _ReportPrinter = value;
                OnPropertyChanged("ReportPrinter");
                CheckPrinter();
            }
        }

        PrinterItem _ReportPrinter;

        public PrinterItem LabelPrinter
        {
            get { return _LabelPrinter; }
            set
            {
                _LabelPrinter = value;
                OnPropertyChanged("LabelPrinter");
                CheckPrinter();
            }
        }

        PrinterItem _LabelPrinter;

        public PrinterItem DGPrinter
        {
            get { return _DGPrinter; }
            set
            {
                _DGPrinter = value;
                OnPropertyChanged("DGPrinter");
                CheckPrinter();
            }
        }

        PrinterItem _DGPrinter;

        public PrinterItem Local
        {
            get { return _Local; }
            set
            {
                _Local = value;
                OnPropertyChanged("Local");
            }
        }

        PrinterItem _Local;

        private ICommand _TestLocalCommand;
        /// <summary>
        /// Prints a one-line visual to the printer chosen in Local; when Local is null the text is
        /// built but nothing is printed.
        /// </summary>
        public ICommand TestLocalCommand
        {
            get
            {
                if (this._TestLocalCommand == null)
                {
                    this._TestLocalCommand = new RelayCommand(param =>
                    {
                        TextBlock tb = new TextBlock();
                        // The backtick quotes around the name make leading or trailing spaces in
                        // the printer name visible on the printout.
                        tb.Text = "Thank you for shipping PriraVik!" + Environment.NewLine + "Your printer name is: " + Environment.NewLine + "`" + (Local != null ? Local.Name : "") + "`";


                        IPrinters printers = _Container.Resolve<IPrinters>();

                        if (Local != null)
                        {

                            PrintDialog dialog = new PrintDialog();
                            LocalPrintServer books = new LocalPrintServer();
                            // The queue comes from the IPrinters service, so the print goes to
                            // Local directly without showing the dialog to the user.
                            dialog.PrintQueue = printers.GetQueue(Local);
                            dialog.PrintVisual( tb, "PriraVik Test Print");
                        }

                    },
                            param => true);
                }
                return _TestLocalCommand;
            }
        }

        #endregion PROPERTIES

        #region OTHER METHODS

        /// <summary>
        /// When the popup returns to Normal state, a worker waits about 100 ms and its completion
        /// calls LoadPrinters, so the screen re-reads the stored settings each time the popup is
        /// shown again.
        /// </summary>
        private void PrinterSetupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Normal)
                {
                    // The worker only supplies the delay; the reload runs in RunWorkerCompleted,
                    // which BackgroundWorker raises on the thread that started it, normally the UI
                    // thread.
                    var worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;
                    worker.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(100);
                    };

                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        LoadPrinters();
                    };
                    worker.RunWorkerAsync();
                }

            }
        }

        /// <summary>
        /// Reads the machine-level settings for this computer and copies them into the bound
        /// properties. Only the Load call runs on the worker thread. Everything that touches
        /// bindings, including the print-queue matching and the PDF-viewer probe, runs in
        /// RunWorkerCompleted.
        /// </summary>
        private void LoadPrinters()
        {

            // This resolved settings object is kept in _Printers and is the same one Save and
            // SetItem write into, so Save needs a LoadPrinters call to have run first.
            _Printers = Container.Resolve<PrinterSettings>();

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            FocusStart = false;
            // The GUID ties this status dialog's open and close events together, so several
            // dialogs can be open at once without closing each other.
            string processID = System.Guid.NewGuid().ToString();
            var ose = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Settings", Title = "Loading Settings" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

            // The machine name is read once on the calling thread and captured, so Load and Save
            // use the same settings scope key.
            string MachineName = System.Environment.MachineName;
            bw.DoWork += (s, args) =>
                {
                    _Printers.Load(SettingsImplementationLevel.MachineLevel, MachineName);
                };


            bw.RunWorkerCompleted += (s, args) =>
                {
                    // The status dialog is closed before the fields are copied, so it closes even
                    // if one of the later assignments throws.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    Printers p = _Printers.GetPrinters();
                    CustomLabelsEnabled = p.CustomLabelUNCEnabled;
                    LabelPrinterBufferType = p.LabelType;
                    LabelPrinterOrientation = p.LabelOrientation;
                    LabelPrinterType = p.LabelPrinterType;
                    DGSaveUNC = p.DGSaveUNCPath;
                    DGPrintSaveType = p.DGSavePrintType;
                    FreightBOLSaveUNC = p.BOLSaveUNCPath;
                    FreightBOLPrintSaveType = p.BOLSavePrintType;
                    ReportPrintSaveType = p.ReportSavePrintType;
                    ReportSaveUNC = p.ReportSaveUNCPath;
                    LabelSaveUNC = p.LabelSaveUNCPath;
                    LabelPrintSaveType = p.LabelSavePrintType;

                    // A stored viewer path is kept only if that file still exists on this machine;
                    // otherwise the path is shown as empty, and Save will then store empty too.
                    if (p.AdobePath != null && p.AdobePath.Trim() != "" && File.Exists(p.AdobePath))
                    {
                        PDFPath = p.AdobePath.Trim();
                    }
                    else
                    {
                        PDFPath = "";
                    }

                    // Each saved queue name is matched against the installed list by full name. If
                    // a saved printer is no longer installed, that role keeps its constructor
                    // default (the system default printer) instead of becoming null.
                    foreach (PrinterItem pi in PrinterNames)
                    {
                        if (pi.PrinterFullName == p.DGPrinterQueueName)
                        {
                            DGPrinter = pi;
                        }
                    }
                    foreach (PrinterItem pi in PrinterNames)
                    {
                        if (pi.PrinterFullName == p.BOLPrinterQueueName)
                        {
                            BOLPrinter = pi;
                        }
                    }
                    foreach (PrinterItem pi in PrinterNames)
                    {
                        if (pi.PrinterFullName == p.LabelPrinterQueueName)
                        {
                            LabelPrinter = pi;
                        }
                    }
                    foreach (PrinterItem pi in PrinterNames)
                    {
                        if (pi.PrinterFullName == p.ReportPrinterQueueName)
                        {
                            ReportPrinter = pi;
                        }
                    }
                    ReportPrintUNC = p.ReportPrintUNCPath;
                    FreightBOLPrintUNC = p.BOLPrintUNCPath;
                    DGPrintUNC = p.DGPrintUNCPath;
                    LabelPrintUNC = p.LabelPrintUNCPath;



                    // FocusStart is cleared at the start of the load and set again only after all
                    // fields are filled.
                    FocusStart = true;

                    try
                    {

                        // A placeholder PDF is needed because FindExecutable resolves an
                        // association from a real file. It is created once in the core library
                        // folder and reused on later loads.
                        String file = Paths.CoreLibraryPath + "\\blank.pdf";
                        String path = Path.GetDirectoryName(file);
                        StringBuilder sb = new StringBuilder(1024);
                        WritePDF(file);
                        // Example: a return of 42 is above 32, so the viewer counts as installed
                        // and its path is taken from the buffer. A return of 31 (no association)
                        // or any other value of 32 or less shows the guidance text instead.
                        int result = FindExecutable(file, path, sb).ToInt32();
                        if (result <= 32)
                        {
                            AdobeVersion = "Please check to ensure PDF viewing software is loaded on this device.";
                            AdobeInstalled = false;
                        }
                        else
                        {
                            AdobeInstalled = true;
                            MyAdobePath = sb.ToString();
                        }

                    }
                    catch (Exception)
                    {
                    }
                };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Writes an empty PDF only when the target file is missing; write errors are ignored, and
        /// the probe in LoadPrinters then runs against whatever is on disk.
        /// </summary>
        private void WritePDF(string file)
        {
            if (File.Exists(file)) return;
            try
            {
                PDFTextWriter.WritePDF("", file);
            }
            catch (Exception)
            {
            }
        }

        private string _PrinterMessage;

        public string PrinterMessage
        {
            get
            {
                return _PrinterMessage;
            }

            set
            {
                _PrinterMessage = value;
                OnPropertyChanged("PrinterMessage");
            }
        }

        /// <summary>
        /// Recalculates PrinterError and PrinterMessage. The error flag is reset to false first and
        /// is set to true only when the assembled message is non-empty, in which case the
        /// PDF-viewer note is placed before the message text.
        /// </summary>
        private void CheckPrinter()
        {
            string message = "";
            string bitmessage = "";
            if (!_AdobeInstalled)
            {
                bitmessage = bitmessage + Resources.AdobeMissing + Environment.NewLine;
            }

            PrinterError = false;

            if (message.Length > 0)
            {
                PrinterError = true;
                message = bitmessage + message;
            }
            PrinterMessage = message;
        }

        public bool PrinterError
        {
            get
            {
                return _PrinterError;
            }

            set
            {
                _PrinterError = value;
                OnPropertyChanged("PrinterError");
            }
        }

        /// <summary>
        /// Copies every bound value into its named setting item, then writes the whole set for this
        /// machine on a worker thread. With exit true, the popup closes only after the write has
        /// finished.
        /// </summary>
        private void Save(bool exit = false)
        {


            // The string ids are the keys under which each value is stored; changing one would
            // orphan the value already saved under the old key.
            SetItem("CustLblEnd_20151016", _CustomLabelsEnabled);
            // Enum values go through SetItem's ToString, so they are stored by member name, not by
            // number.
            SetItem("LblThrmType_20151016", _LabelPrinterBufferType);
            SetItem("LblPtrType_20151016", _LabelPrinterType);
            SetItem("LblPtrOrien_20151016", _LabelPrinterOrientation);
            SetItem("BOLPtrSv_20160122", FreightBOLPrintSaveType);
            SetItem("RptPtrSv_20160122", ReportPrintSaveType);
            SetItem("DGPtrSv_20160122", DGPrintSaveType);
            SetItem("LBLPtrSv_20170830", LabelPrintSaveType);
            SetItem("BOLUNCSave_20160122", FreightBOLSaveUNC);
            SetItem("DGUNCSave_20160122", DGSaveUNC);
            SetItem("RPUNCSave_20160122", ReportSaveUNC);
            SetItem("LblSaveUNC_20160717", LabelSaveUNC);
            SetItem("RptPtrPrintPath_20170830", ReportPrintUNC);
            SetItem("BOLPtrPrintPath_20170830", FreightBOLPrintUNC);
            SetItem("DGPtrPrintPath_20170830", DGPrintUNC);
            SetItem("LblPtrPrintPath_20170830", LabelPrintUNC);

            // The path is checked for existence before it is cleaned. Doubled separators are
            // collapsed, so a value such as C:\\Tools\\viewer.exe is stored as
            // C:\Tools\viewer.exe.
            if (PDFPath != null && PDFPath.Trim() != "" && File.Exists(PDFPath))
                SetItem("PrtAdobePath_20170425", PDFPath.Trim().Replace(@"\\", @"\"));
            else
                SetItem("PrtAdobePath_20170425", "");

            // A role with no selected printer is skipped rather than cleared, so that setting item
            // keeps whatever value it already had.
            if (LabelPrinter != null)
                SetItem("LblPrtPath__20151016", LabelPrinter.PrinterFullName);

            if (DGPrinter != null)
                SetItem("DgPtrPath_20151016", DGPrinter.PrinterFullName);

            if (ReportPrinter != null)
                SetItem("RptPtrPath_20151016", ReportPrinter.PrinterFullName);

            if (BOLPrinter != null)
                SetItem("BOLPrinterPath_20151016", BOLPrinter.PrinterFullName);

            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string MachineName = System.Environment.MachineName;
            string processID = System.Guid.NewGuid().ToString();
            var ose = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Saving Settings", Title = "Saving Settings" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);
            worker.DoWork += (s, args) =>
                {
                    _Printers.Save(SettingsImplementationLevel.MachineLevel, MachineName);
                };

            worker.RunWorkerCompleted += (s, args) =>
                {
                    // Listeners get the freshly re-read printer settings before the status dialog
                    // closes and before the window state changes.
                    _EventAggregator.GetEvent<PrinterSettingsChangedEvent>().Publish(new PrinterSettingsChangedPayload() { Printers = _Printers.GetPrinters() });
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    // Save and exit closes the popup as Cancel does, but only after the settings
                    // have been written.
                    if (exit)
                        WindowState = PopupWindowState.Closed;

                
                    _EventAggregator.GetEvent<SettingsSaved>().Publish("Settings Saved");

                };



            worker.RunWorkerAsync();



        }

        /// <summary>
        /// Does nothing when no settings object has been resolved. A null value is stored as an
        /// empty string, and every other value is stored as its ToString text.
        /// </summary>
        private void SetItem(string id, object v)
        {
            if (_Printers != null)
            {
                var s = _Printers.GetSettingItem(id);
                if (v == null)
                    v = "";
                s.Value = v.ToString();
            }
        }

        public ThermalLabelType LabelPrinterBufferType
        {
            get
            {
                return _LabelPrinterBufferType;
            }

            set
            {
                _LabelPrinterBufferType = value;
                OnPropertyChanged("LabelPrinterBufferType");
            }
        }

        ThermalLabelType _LabelPrinterBufferType;

        public LabelPrinterTypes LabelPrinterType
        {
            get
            {
                return _LabelPrinterType;
            }

            set
            {
                _LabelPrinterType = value;
                OnPropertyChanged("LabelPrinterType");
            }
        }

        LabelPrinterTypes _LabelPrinterType;

        public ThermalLabelOrientation LabelPrinterOrientation
        {
            get
            {
                return _LabelPrinterOrientation;
            }

            set
            {
                _LabelPrinterOrientation = value;
                OnPropertyChanged("LabelPrinterOrientation");
            }
        }

        ThermalLabelOrientation _LabelPrinterOrientation;

        public string DGPrintUNC
        {
            get
            {
                return _DGPrintUNC;
            }

            set
            {
                _DGPrintUNC = value;
                OnPropertyChanged("DGPrintUNC");
            }
        }

        public string FreightBOLPrintUNC
        {
            get
            {
                return _FreightBOLPrintUNC;
            }

            set
            {
                _FreightBOLPrintUNC = value;
                OnPropertyChanged("FreightBOLPrintUNC");
            }
        }

        public string ReportPrintUNC
        {
            get
            {
                return _ReportPrintUNC;
            }

            set
            {
                _ReportPrintUNC = value;
                OnPropertyChanged("ReportPrintUNC");
            }
        }

        public string ReportSaveUNC
        {
            get
            {
                return _ReportSaveUNC;
            }

            set
            {
                _ReportSaveUNC = value;
                OnPropertyChanged("ReportSaveUNC");
            }
        }

        string _ReportSaveUNC;

        public string FreightBOLSaveUNC
        {
            get
            {
                return _FreightBOLSaveUNC;
            }

            set
            {
                _FreightBOLSaveUNC = value;
                OnPropertyChanged("FreightBOLSaveUNC");
            }
        }

        string _FreightBOLSaveUNC;

        public string DGSaveUNC
        {
            get
            {
                return _DGSaveUNC;
            }

            set
            {
                _DGSaveUNC = value;
                OnPropertyChanged("DGSaveUNC");
            }
        }

        string _DGSaveUNC;

        /// <summary>
        /// True only for SaveToDisk or Both, so the save-folder input appears only when the label
        /// output is actually written to disk; the LabelPrintSaveType setter raises the change for
        /// it.
        /// </summary>
        public bool SaveLabelVisible
        {
            get
            {
                if (_LabelPrintSaveType == PrintSaveType.SaveToDisk || _LabelPrintSaveType == PrintSaveType.Both)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Each save-mode setter also raises its matching Save...Visible property, because those
        /// are computed from the same field and have no setters of their own.
        /// </summary>
        public PrintSaveType LabelPrintSaveType
        {
            get
            {
                return _LabelPrintSaveType;
            }

            set
            {
                _LabelPrintSaveType = value;
                OnPropertyChanged("LabelPrintSaveType");
                OnPropertyChanged("SaveLabelVisible");
            }
        }

        public PrintSaveType ReportPrintSaveType
        {
            get
            {
                return _ReportPrintSaveType;
            }

            set
            {
                _ReportPrintSaveType = value;
                OnPropertyChanged("ReportPrintSaveType");
                OnPropertyChanged("SaveReportVisible");
            }
        }

        public PrintSaveType FreightBOLPrintSaveType
        {
            get
            {
                return _FreightBOLPrintSaveType;
            }

            set
            {
                _FreightBOLPrintSaveType = value;
                OnPropertyChanged("FreightBOLPrintSaveType");
                OnPropertyChanged("SaveBOLVisible");
            }
        }

        public PrintSaveType DGPrintSaveType
        {
            get
            {
                return _DGPrintSaveType;
            }

            set
            {
                _DGPrintSaveType = value;
                OnPropertyChanged("DGPrintSaveType");
                OnPropertyChanged("SaveDGVisible");
            }
        }

        public bool CustomLabelsEnabled
        {
            get
            {
                return _CustomLabelsEnabled;
            }

            set
            {
                _CustomLabelsEnabled = value;
                OnPropertyChanged("CustomLabelsEnabled");
            }
        }

        public bool SaveDGVisible
        {
            get
            {
                if (_DGPrintSaveType == PrintSaveType.SaveToDisk || _DGPrintSaveType == PrintSaveType.Both)
                    return true;
                else
                    return false;
            }
        }

        public bool SaveBOLVisible
        {
            get
            {
                if (_FreightBOLPrintSaveType == PrintSaveType.SaveToDisk || _FreightBOLPrintSaveType == PrintSaveType.Both)
                    return true;
                else
                    return false;
            }
        }
        public bool SaveReportVisible
        {
            get
            {
                if (_ReportPrintSaveType == PrintSaveType.SaveToDisk || _ReportPrintSaveType == PrintSaveType.Both)
                    return true;
                else
                    return false;
            }


        }
        public List<String> NetworkPrintersList
        {
            get
            {
                return _NetworkPrintersList;
            }

            set
            {
                _NetworkPrintersList = value;
            }
        }

        List<String> _NetworkPrintersList;
        /// <summary>
        /// These lists are filled once by InitEnumDropDowns in the constructor and feed the combo
        /// boxes; their private setters raise no change notification.
        /// </summary>
        public List<PrintSaveType> PrinterSaveTypes { get; private set; }
        public List<LabelPrinterTypes> PrinterTypes { get; private set; }
        public List<ThermalLabelOrientation> LabelPrinterOrientations { get; private set; }
        public List<ThermalLabelType> LabelPrinterBufferTypes { get; private set; }
        public List<PaperPrinterType> PaperPrinterTypes { get; private set; }

        /// <summary>
        /// Builds the choices for each drop-down from the enum values.
        /// </summary>
        void InitEnumDropDowns()
        {
            List<PrintSaveType> ed = new List<PrintSaveType>();
            // Enum.GetValues returns one entry per member name, so names that share a number would
            // appear twice; the Contains check keeps only one entry per value.
            foreach (object l in Enum.GetValues(typeof(PrintSaveType)))
                if (!ed.Contains((PrintSaveType)l)) ed.Add((PrintSaveType)l);
            PrinterSaveTypes = ed;

            List<PaperPrinterType> ed3 = new List<PaperPrinterType>();
            foreach (object l in Enum.GetValues(typeof(PaperPrinterType)))
                ed3.Add((PaperPrinterType)l);
            PaperPrinterTypes = ed3;

            List<ThermalLabelType> ed5 = new List<ThermalLabelType>();
            foreach (object l in Enum.GetValues(typeof(ThermalLabelType)))
                ed5.Add((ThermalLabelType)l);
            LabelPrinterBufferTypes = ed5;

            List<ThermalLabelOrientation> ed6 = new List<ThermalLabelOrientation>();
            foreach (object l in Enum.GetValues(typeof(ThermalLabelOrientation)))
                ed6.Add((ThermalLabelOrientation)l);
            LabelPrinterOrientations = ed6;

            // Unlike the other lists, the label printer types are hand-picked: exactly these three
            // values are offered, not every member of the enum.
            List<LabelPrinterTypes> ed8 = new List<LabelPrinterTypes>();
            ed8.Add(LabelPrinterTypes.HPPCL5c);
            ed8.Add(LabelPrinterTypes.PriraVikThermal);
            ed8.Add(LabelPrinterTypes.PriraVikThermalBitmap);
            PrinterTypes = ed8;
        }

        /// <summary>
        /// Resets the label options, save modes and UNC paths on screen only. The printer
        /// selections, the PDF path, LabelSaveUNC and LabelPrintUNC are left as they are, and
        /// nothing is stored until Save runs.
        /// </summary>
        public void Clear()
        {
            FocusStart = false;
            LabelPrinterBufferType = ThermalLabelType.LabelText;
            LabelPrinterType = LabelPrinterTypes.Default;
            LabelPrinterOrientation = ThermalLabelOrientation.Zero;
            CustomLabelsEnabled = true;
            FocusStart = true;

            DGSaveUNC = "";
            FreightBOLSaveUNC = "";
            ReportSaveUNC = "";
            LabelPrintSaveType = PrintSaveType.Default;
            DGPrintSaveType = PrintSaveType.Default;
            FreightBOLPrintSaveType = PrintSaveType.Default;
            ReportPrintSaveType = PrintSaveType.Default;
            DGPrintUNC = "";
            ReportPrintUNC = "";
            FreightBOLPrintUNC = "";


        }

        private ICommand _ControlPanelCommand;
        /// <summary>
        /// Opens the Windows printers control panel. The worker waits for that process to exit, so
        /// the status dialog stays open until the user closes the control panel.
        /// </summary>
        public ICommand ControlPanelCommand
        {
            get
            {
                if (_ControlPanelCommand == null)
                {
                    _ControlPanelCommand = new RelayCommand(param =>
                    {
                        var worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        string processID = System.Guid.NewGuid().ToString();
                        var ose = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Windows Control Panel", Title = "Loading Control Panel" };
                        
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);
                        worker.DoWork += (s, args) =>
                        {
                            var process = new System.Diagnostics.Process();
                            process.StartInfo.FileName = "control.exe";
                            process.StartInfo.Arguments = "printers";
                            process.Start();
                            process.WaitForExit();
                            
                        };

                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        };



                        worker.RunWorkerAsync();



                    },
                        param => true);
                }
                return _ControlPanelCommand;
            }
        }

        private ICommand _TestCommand;
        /// <summary>
        /// Prints a one-page test document to the PrinterItem passed as the command parameter. The
        /// page lists the share UNC and printer name, plus a warning when the printer is not
        /// shared. Any failure is shown to the user as a message instead of propagating.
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
                            // A null or wrong-typed parameter is turned into an exception here, so
                            // it reaches the same message path as a print failure.
                            if (param == null || !(param is PrinterItem))
                            {
                                throw new Exception("Printer UNC can not be empty.");
                            }
                          
                            PrinterItem pi = (PrinterItem)param;

                           

                            TextBlock tb = new TextBlock();
                            tb.Width = 390;
                            tb.FontSize = 14;
                            tb.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
                            tb.Text = "Thank you for shipping PriraVik!" + Environment.NewLine + Environment.NewLine + "Printer Test Page." + Environment.NewLine + Environment.NewLine;
                            TextBlock tb2 = new TextBlock();
                            tb2.Width = 390;
                            tb2.FontSize = 20;
                            tb2.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
                            StackPanel sp = new StackPanel();
                            sp.Width = 450;
                            sp.HorizontalAlignment = HorizontalAlignment.Left;
                            sp.VerticalAlignment = VerticalAlignment.Top;
                            StackPanel sp2 = new StackPanel();
                            sp2.Width = 400;

                            sp.Margin = new Thickness(30, 0, 30, 0);
                            sp2.HorizontalAlignment = HorizontalAlignment.Left;
                            sp2.VerticalAlignment = VerticalAlignment.Top;
                            sp2.Children.Add(tb);
                            // An unshared printer gets the extra warning at font size 20; a shared
                            // one drops to size 16 because its text is shorter.
                            if (!pi.Shared)
                            {
                                tb2.Text = "Printer is not shared." + Environment.NewLine + "You can not use this printer to print labels using PriraVik Ship Manager Server." + Environment.NewLine + Environment.NewLine + "Share UNC:" + Environment.NewLine + pi.UNC + Environment.NewLine + "Printer Name:" + Environment.NewLine + pi.Name;
                            }
                            else
                            {
                                tb2.Text = "Share UNC:" + Environment.NewLine + pi.UNC + Environment.NewLine + "Printer Name:" + Environment.NewLine + pi.Name;
                                tb2.FontSize = 16;
                            }
                            sp2.Children.Add(tb2);

                            sp.Children.Add(sp2);

                            FixedDocument fd = new FixedDocument();
                            PageContent pc = new PageContent();
                            FixedPage page1 = new FixedPage();

                            // The page takes its size from the paginator's default page size,
                            // since no print ticket has been applied at this point.
                            page1.Width = fd.DocumentPaginator.PageSize.Width;
                            page1.Height = fd.DocumentPaginator.PageSize.Height;
                            page1.Children.Add(sp);
                            pc.Child = page1;
                            fd.Pages.Add(pc);

                            try
                            {
                                IPrinters printers = _Container.Resolve<IPrinters>();
                                PrintDialog dialog = new PrintDialog();
                                dialog.PrintQueue = printers.GetQueue(pi);
                                dialog.PrintDocument(fd.DocumentPaginator, "PriraVik Test Print");

                            }
                            catch (Exception ex)
                            {
                                // The wrapper adds a fixed message; the outer catch shows only
                                // this outer message, with the print error as its inner exception.
                                throw new Exception("Exception Occured While Printing", ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            Message m = new Message() { Title = "Print Error", MessageContents = "Background Print Error: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    },
                        param => true);
                }
                return _TestCommand;
            }
        }

        private ICommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        this.Clear();
                    },
                        param => true);
                }
                return _ClearCommand;
            }
        }

        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Closes without saving; values already stored are untouched, and edits
                        // made in this session are discarded.
                        this.WindowState = PopupWindowState.Closed;
                    },
                    param => true);
                }
                return _CancelCommand;
            }
        }

        private ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        this.Save(true);
                    },
                    param => true);
                }
                return _SaveCommand;
            }
        }

        private PrinterSettings _Printers;

        private string _LabelSaveUNC;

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

        public String LabelPrintUNC
        {
            get
            {
                return _LabelPrintUNC;
            }

            set
            {
                _LabelPrintUNC = value;
                OnPropertyChanged("LabelPrintUNC");
            }
        }

        private String _LabelPrintUNC;

        public String LabelSaveUNC
        {
            get
            {
                return _LabelSaveUNC;
            }

            set
            {
                _LabelSaveUNC = value;
                OnPropertyChanged("LabelSaveUNC");
            }
        }

        /// <summary>
        /// Lets the user choose the PDF viewer executable. The dialog starts at the current path
        /// only when that file exists.
        /// </summary>
        private void SelectPDF(object param)
        {
            if (PDFPath == null)
                PDFPath = "";

            string strPDF = "";
            if (File.Exists(PDFPath))
                strPDF = PDFPath;

            IOpenFileDialogService os = _Container.Resolve<IOpenFileDialogService>();
            OpenFile f = new OpenFile();
            f.Filter = "Executable (*.exe)|*.exe|All files (*.*)|*.* ";
            f.Title = "Select Adobe PDF Reader";
            f.MultiSelect = false;
            f.SelectedFileName = new List<string>() { strPDF };
            os.OpenFileDialog(ref f);

            if (f.FileSelected)
            {
                // MultiSelect is off, so at most one name is expected; if several were returned,
                // the last one would be kept.
                foreach (var file in f.SelectedFileName)
                {
                    PDFPath = file;
                }
            }
        }

        #endregion ICommands

        #region GLOBAL VARIABLES

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion GLOBAL VARIABLES
    }
}

/*
 * Backs a printer-setup screen. On construction it lists the installed printers and preselects the
 * default printer for the report, DG, label and BOL roles, preferring a thermal-driver queue for
 * labels. It then loads this machine's saved printer settings on a background worker while a
 * status dialog is shown, and applies them when the worker completes. Each role setter reruns
 * CheckPrinter, which rebuilds PrinterMessage from the current selections. Save writes the current
 * values into the shared PrinterSettings items by key and persists them for this machine. Commands
 * print test pages to a chosen queue, open the Windows printers control panel, and reset defaults
 * through Clear.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Languages;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Resources;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PELVAVIO.NewInstall.GUI.Utility;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using FEL=PriraVik.Encryption;
namespace PELVAVIO.NewInstall.GUI.Models
{
    /// <summary>
    /// View model for the printer roles and their print/save options; every bound setter calls
    /// OnPropertyChanged with its own property name so bindings refresh.
    /// </summary>
    public class PrinterSetupModel : BaseModel
    {

        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used to resolve IPrinters and PrinterSettings on demand rather than holding them from
        /// construction.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Installed printers from IPrinters.InstalledPrinters. LoadPrinters and its completion
        /// handler pick each role printer from this list by comparing PrinterFullName.
        /// </summary>
        public List<PrinterItem> PrinterNames
        {
            get
            {
                return _PrinterNames;
            }
            set
            {
                _PrinterNames = value;
                OnPropertyChanged("PrinterNames");
            }

        }

        private List<PrinterItem> _PrinterNames;
        /// <summary>
        /// Starts true and is set false only by the catch in LoadPrinters.
        /// </summary>
        private bool _DisplayPrinters = true;
        /// <summary>
        /// Role selections; a null role is reported as "not selected" by CheckPrinter.
        /// </summary>
        private PrinterItem _BOLPrinter;
        private PrinterItem _ReportPrinter;
        private PrinterItem _LabelPrinter;

        private PrinterItem _DGPrinter;
        /// <summary>
        /// Queue used by TestLocalCommand; unlike the role printers, changing it does not rerun
        /// CheckPrinter.
        /// </summary>
        private PrinterItem _Local;
        private RelayCommand _TestLocalCommand;
        private string _LoadPrinterErrorMessage;
        private List<LabelPrinterTypes> _PrinterTypes;

        /// <summary>
        /// Settings store resolved in LoadPrinters and written by SetItem and Save. If resolving
        /// fails it stays null: SetItem then skips silently, and the later _Printers.Save call
        /// throws into Save's catch.
        /// </summary>
        private PrinterSettings _Printers;

        private string _PrinterMessage;

        /// <summary>
        /// The dependencies must be assigned before LoadPrinters runs, because it resolves from
        /// _Container and publishes through _EventAggregator. Running it here means the printer
        /// list and default selections exist as soon as the model is built.
        /// </summary>
        public PrinterSetupModel(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadPrinters();
        }

        /// <summary>
        /// Setting a role printer notifies first and then calls CheckPrinter, so PrinterMessage
        /// always reflects the latest selection of the four roles.
        /// </summary>
        public PrinterItem ReportPrinter
        {
            get
            {
                return _ReportPrinter;
            }
            set
            {
                _ReportPrinter = value;
                OnPropertyChanged("ReportPrinter");
                CheckPrinter();
            }
        }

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

        public PrinterItem Local
        {
            get { return _Local; }
            set 
            {
                _Local = value;
                OnPropertyChanged("Local");
            }
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same command. CanExecute
        /// always returns true, so the null check on Local inside the action is the only guard.
        /// </summary>
        public ICommand TestLocalCommand
        {
            get
            {
                if (_TestLocalCommand == null)
                {
                    _TestLocalCommand = new RelayCommand((param) =>
                    {
                        if (Local == null)
                            return;

                        TextBlock TestTextBlock = new TextBlock();
                        // The printer name is enclosed in backticks on the printed page, one line
                        // below its caption.
                        TestTextBlock.Text = "Thank you for shipping PriraVik!" + Environment.NewLine + "Your printer name is: " + Environment.NewLine + "`" + Local.Name + "`";

                        IPrinters PrinterManager = _Container.Resolve<IPrinters>();
                        if (Local != null)
                        {
                            // PrintVisual is called without ShowDialog, so no dialog is shown; the
                            // visual goes straight to the queue that IPrinters.GetQueue returns
                            // for Local.
                            PrintDialog TestPrintDialog = new PrintDialog();
                            LocalPrintServer LocPrintServer = new LocalPrintServer();
                            TestPrintDialog.PrintQueue = PrinterManager.GetQueue(Local);
                            TestPrintDialog.PrintVisual(TestTextBlock, "PriraVik Test Print");
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _TestLocalCommand;
            }
        }

        /// <summary>
        /// Flag the view can bind to; it is only turned off when loading the printer list fails.
        /// </summary>
        public bool DisplayPrinters 
        {
            get
            {
                return _DisplayPrinters;
            }
            set
            {
                _DisplayPrinters = value;
                OnPropertyChanged("DisplayPrinters");
            }
        }

        /// <summary>
        /// Set only by LoadPrinters' catch, with the exception text appended after the fixed
        /// advice.
        /// </summary>
        public string LoadPrinterErrorMessage
        {
            get
            {
                return _LoadPrinterErrorMessage;
            }
            set
            {
                _LoadPrinterErrorMessage = value;
                OnPropertyChanged("LoadPrinterErrorMessage");
            }
        }

        /// <summary>
        /// Choices offered for the label printer type, filled once in LoadPrinters with three
        /// thermal types.
        /// </summary>
        public List<LabelPrinterTypes> PrinterTypes
        {
            get
            {
                return _PrinterTypes;
            }
            set
            {
                _PrinterTypes = value;
                OnPropertyChanged("PrinterTypes");
            }
        }
        /// <summary>
        /// Runs in two phases. The synchronous phase lists the printers, picks defaults and starts
        /// a worker. The worker's completion handler then overwrites those defaults with the values
        /// stored for this machine. Only the synchronous phase is covered by the try/catch.
        /// </summary>
        private void LoadPrinters()
        {
            try
            {
                _Printers = _Container.Resolve<PrinterSettings>();
                IPrinters Printer = _Container.Resolve<IPrinters>();
                PrinterNames = Printer.InstalledPrinters;

                Boolean bZebra = false;
                Boolean bEltron = false;
                string sThermalName = "";
                // Scans every local print queue by driver name. The lowercase comparison makes the
                // keyword match case-insensitive, and because the loop does not stop, the last
                // matching queue's driver name is the one kept.
                LocalPrintServer printers = new LocalPrintServer();

                //Zebra Part Comparison
                foreach (var printer in printers.GetPrintQueues())
                {
                    string printerName = printer.QueueDriver.Name.ToLower();
                    if (printerName.Contains("zebra"))
                    {
                        // This is the driver name, not the queue name. It is compared with
                        // PrinterFullName below, so the label printer moves only when an item's
                        // full name equals this driver name.
                        sThermalName = printer.QueueDriver.Name;
                        bZebra = true;
                    }
                    else if (printerName.Contains("eltron"))
                    {
                        sThermalName = printer.QueueDriver.Name;
                        bEltron = true;
                    }
                }
                // Every item whose full name equals the Windows default printer gets all four
                // roles. Each assignment triggers CheckPrinter, so the message is rebuilt four
                // times.
                foreach (PrinterItem itm in PrinterNames)
                {
                    if (itm.PrinterFullName == Printer.DefaultPrinterName)
                    {
                        ReportPrinter = itm;
                        DGPrinter = itm;
                        LabelPrinter = itm;
                        BOLPrinter = itm;
                    }
                }

                // Runs after the default pass, so a thermal match overrides only the label role
                // and leaves the other three on the default printer.
                foreach (PrinterItem itm in PrinterNames)
                {
                    if (itm.PrinterFullName == sThermalName)
                    {
                        LabelPrinter = itm;
                    }
                }


                // The first matching keyword wins. If the queues include drivers for both thermal
                // keywords, both flags are true and the first branch is taken. If neither matches,
                // the type falls back to LaserPrinter. The completion handler later replaces this
                // value with the stored LabelPrinterType.
                if (bZebra)
                {
                    LabelPrinterType = LabelPrinterTypes.ThermalLabelPrinterZebraPP;
                }
                else if (bEltron)
                {
                    LabelPrinterType = LabelPrinterTypes.ThermalLabelPrinterEltron;
                }
                else
                {
                    LabelPrinterType = LabelPrinterTypes.LaserPrinter;
                }

                List<LabelPrinterTypes> PrintTypes = new List<LabelPrinterTypes>();
                PrintTypes.Add(LabelPrinterTypes.ThermalLabelPrinterStarLC);
                PrintTypes.Add(LabelPrinterTypes.ThermalLabelPrinterZebraP);
                PrintTypes.Add(LabelPrinterTypes.ThermalLabelPrinterEltron);
                PrinterTypes = PrintTypes;

                // Loading settings happens off the UI thread. The status dialog is opened before
                // the worker starts and is closed in RunWorkerCompleted.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                // The same GUID is sent in the open event and in the later cancel event so the
                // matching dialog is closed.
                string processID = Guid.NewGuid().ToString();

                OpenStatusEvent ose = new OpenStatusEvent();
                ose.AllowCancel = false;
                ose.JobGUID = processID;
                ose.Message = "Loading Settings";
                ose.Title = "Loading Settings";
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

                // Captured on the calling thread and closed over by the DoWork lambda.
                string machineName = Environment.MachineName;

                // Only the load runs on the worker. All property assignments, which raise change
                // notifications, are left to RunWorkerCompleted, which BackgroundWorker raises on
                // the thread that started it.
                bw.DoWork += (s, args) =>
                {
                    // Printer settings are loaded at machine level.
                    _Printers.Load(SettingsImplementationLevel.Machine, machineName);
                };

                // The dialog is closed before the stored values are read, so it disappears even if
                // applying them fails.
                bw.RunWorkerCompleted += (s, args) =>
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    Printers P =  _Printers.GetPrinters();

                    // These assignments replace the detected defaults, including the
                    // LabelPrinterType chosen from the driver scan.
                    CustomLabelsEnabled = P.CustomLabelUNCEnabled;
                    DGPrinterType = P.DGPrinterType;
                    ReportPrinterType = P.ReportPrinterType;
                    LabelPrinterBufferType = P.LabelType;
                    LabelPrinterOrientation = P.LabelOrientation;
                    LabelPrinterType = P.LabelPrinterType;
                    BOLPrinterType = P.BOLPrinterType;
                    DGSaveUNC = P.DGSaveUNCPath;
                    DGPrintSaveType = P.DGSavePrintType;                   
                    FreightBOLSaveUNC = P.BOLSaveUNCPath;
                    FreightBOLPrintSaveType = P.BOLSavePrintType;
                    ReportPrintSaveType = P.ReportSavePrintType;
                    ReportSaveUNC = P.ReportSaveUNCPath ;
                    LabelSaveUNC = P.LabelSaveUNCPath;

                    //Printers
                    foreach (PrinterItem p in PrinterNames)
                    {
                        if (p.PrinterFullName == P.DGPrinterQueueName)
                            DGPrinter = p;
                    }
                    foreach (PrinterItem p in PrinterNames)
                    {
                        if (p.PrinterFullName == P.BOLPrinterQueueName)
                            BOLPrinter = p;
                    }
                    foreach (PrinterItem p in PrinterNames)
                    {
                        if (p.PrinterFullName == P.LabelPrinterQueueName)
                            LabelPrinter = p;
                    }
                    foreach (PrinterItem p in PrinterNames)
                    {
                        if (p.PrinterFullName == P.ReportPrinterQueueName)
                            ReportPrinter = p;
                    }

                        ReportPrinterType = PaperPrinterType.LaserPrinter;
                        ReportPrintSaveType = PrintSaveType.PrintSaveToFileShortcut;
                };


                // Returns at once, so the constructor finishes before the stored settings are
                // applied. Exceptions thrown inside DoWork do not reach the catch below;
                // BackgroundWorker reports them through the completion arguments.
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Reached when resolving the services or enumerating queues fails. The selectors
                // are hidden and the exception text is shown after the fixed explanation.
                LoadPrinterErrorMessage = "Error loading printer.  Please check the Windows Print Spooler or the user permissions.  If the users does not have permission to read the printer list you may see this error. " + ex.Message;
                DisplayPrinters = false;
            }
        }

        /// <summary>
        /// Text rebuilt by CheckPrinter; empty when all four roles are selected and shared.
        /// </summary>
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
        /// Checks the roles in a fixed order: label, report, BOL, DG. Each role adds one paragraph:
        /// "not selected" when it is null, a warning when it is selected but not Shared, and
        /// nothing when it is shared. Example: a null label printer plus an unshared report printer
        /// gives two paragraphs, each ending with a blank line.
        /// </summary>
        private void CheckPrinter()
        {
            string m = "";

            if (LabelPrinter == null)
            {
                m = m + "Label printer has not been selected.\n\n";
            }
            else
            {
                if (!LabelPrinter.Shared)
                    m = m + "Warning!  If you are shipping using FSMS you will not be able to print to the label printer `" + LabelPrinter.PrinterFullName + "` because it does not have a UNC\n\n";
            }

            if (ReportPrinter == null)
            {
                m = m + "Report printer has not been selected.\n\n";
            }
            else
            {
                if (!ReportPrinter.Shared)
                    m = m + "Warning!  If you are shipping using FSMS you will not be able to print to the report printer `" + ReportPrinter.PrinterFullName + "` because it does not have a UNC\n\n";
            }
            if (BOLPrinter == null)
            {
                m = m + "Freight BOL printer has not been selected.\n\n";
            }
            else
            {
                if (!BOLPrinter.Shared)
                    m = m + "Warning!  If you are shipping using FSMS you will not be able to print to the Freight BOL  printer `" + BOLPrinter.PrinterFullName + "` because it does not have a UNC\n\n";
            }

            if (DGPrinter == null)
            {
                m = m + "DG/HazMat printer has not been selected.\n\n";
            }
            else
            {
                if (!DGPrinter.Shared)
                    m = m + "Warning!  If you are shipping using FSMS you will not be able to print to the DG/HazMat printer `" + DGPrinter.PrinterFullName + "` because it does not have a UNC\n\n";
            }
            PrinterMessage = m;
        }


        /// <summary>
        /// Writes each value into its PrinterSettings item through SetItem, then persists the whole
        /// set for this machine synchronously on the calling thread. Any failure is published as a
        /// notification, with the exception text as the read-more detail, instead of being thrown.
        /// </summary>
        public void Save()
        {
            try
            {
                SetItem("CustLblEnd_20151016", _CustomLabelsEnabled);
                // Enum values go through ToString, so they are stored by member name.
                SetItem("LblThrmType_20151016", _LabelPrinterBufferType);
                SetItem("LblPtrType_20151016", _LabelPrinterType);
                SetItem("LblPtrOrien_20151016", _LabelPrinterOrientation);
                SetItem("BOLPtrSv_20160122", ReportPrintSaveType);
                SetItem("RptPtrSv_20160122", ReportPrintSaveType);
                SetItem("DGPtrSv_20160122", ReportPrintSaveType);
                SetItem("BOLUNCSave_20160122", ReportSaveUNC);
                SetItem("DGUNCSave_20160122", ReportSaveUNC);
                SetItem("RPUNCSave_20160122", ReportSaveUNC);
                SetItem("LblSaveUNC_20160717", LabelSaveUNC);

                // Printer path items are written only when a printer is selected; a null role
                // leaves whatever value the item already held.
                if (LabelPrinter != null)
                {
                    SetItem("LblPrtPath__20151016", LabelPrinter.PrinterFullName);
                }
                if (ReportPrinter != null)
                {
                    SetItem("RptPtrPath_20151016", ReportPrinter.PrinterFullName);
                    SetItem("BOLPrinterPath_20151016", ReportPrinter.PrinterFullName);
                    SetItem("DgPtrPath_20151016", ReportPrinter.PrinterFullName);
                }                


                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                string machineName = Environment.MachineName;

                // Persists at machine level under the current machine name, the same level and key
                // that LoadPrinters reads.
                _Printers.Save(SettingsImplementationLevel.Machine, machineName);
            }
            catch (Exception ex)
            {
                string message = "Error saving printers";
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    ReadMoreText = ex.Message,
                    Text = message,
                    ReadMoreTextTitle = message
                });

            }

        }
        /// <summary>
        /// Stores v's string form in the setting item with the given id. A null v throws from
        /// ToString, which surfaces through Save's catch as the notification.
        /// </summary>
        private void SetItem(string id, object v)
        {
            if (_Printers != null)
            {
                _Printers.GetSettingItem(id).Value = v.ToString();
            }
        }

        private ThermalLabelType _LabelPrinterBufferType;
        /// <summary>
        /// Read from the stored LabelType and written back under the thermal label type key in
        /// Save.
        /// </summary>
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

        private LabelPrinterTypes _LabelPrinterType;
        /// <summary>
        /// Set twice during loading, first from the driver scan and then from the stored settings.
        /// </summary>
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

        private ThermalLabelOrientation _LabelPrinterOrientation;
        /// <summary>
        /// Reset to InvertedPortrait by Clear; otherwise comes from the stored LabelOrientation.
        /// </summary>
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

        private PaperPrinterType _ReportPrinterType;
        /// <summary>
        /// Reset to LaserPrinter by Clear; otherwise comes from the stored ReportPrinterType.
        /// </summary>
        public PaperPrinterType ReportPrinterType
        {
            get
            {
                return _ReportPrinterType;
            }
            set
            {
                _ReportPrinterType = value;
                OnPropertyChanged("ReportPrinterType");
            }
        }    

        private PaperPrinterType _DGPrinterType;
        /// <summary>
        /// Loaded from the stored DGPrinterType and reset to LaserPrinter by Clear.
        /// </summary>
        public PaperPrinterType DGPrinterType
        {
            get
            {
                return _DGPrinterType;
            }
            set
            {
                _DGPrinterType = value;
                OnPropertyChanged("DGPrinterType");
            }
        }

        private PaperPrinterType _BOLPrinterType;
        /// <summary>
        /// Loaded from the stored BOLPrinterType; Clear does not reset it.
        /// </summary>
        public PaperPrinterType BOLPrinterType
        {
            get
            {
                return _BOLPrinterType;
            }
            set
            {
                _BOLPrinterType = value;
                OnPropertyChanged("BOLPrinterType");
            }
        }

        private string _ReportSaveUNC;
        /// <summary>
        /// Loaded from the stored ReportSaveUNCPath; Clear sets it to an empty string.
        /// </summary>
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

        private string _FreightBOLSaveUNC;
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


        private string _DGSaveUNC;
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

        /// <summary>
        /// The three print/save types start as PrintSaveToFileFolderPDF and keep that value until
        /// the stored settings load or Clear runs.
        /// </summary>
        private PrintSaveType _ReportPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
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
            }
        }

        private PrintSaveType _FreightBOLPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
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
            }
        }

        private PrintSaveType _DGPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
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
            }
        }
        /// <summary>
        /// Same pattern as the other roles: notify, then recheck so PrinterMessage covers the BOL
        /// selection.
        /// </summary>
        public PrinterItem BOLPrinter
        {
            get
            {
                return _BOLPrinter;
            }
            set
            {
                _BOLPrinter = value;
                OnPropertyChanged("BOLPrinter");
                CheckPrinter();
            }
        }


        private bool _CustomLabelsEnabled;
        /// <summary>
        /// Loaded from CustomLabelUNCEnabled, saved under its own key, and set true by Clear.
        /// </summary>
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

        private List<String> _NetworkPrintersList;
        /// <summary>
        /// Unlike the other properties, its setter raises no change notification, so bindings do
        /// not see a replacement list.
        /// </summary>
        public List<string> NetworkPrintersList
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

        /// <summary>
        /// Resets the label and paper types and the save options to fixed defaults. It does not
        /// touch the printer selections, BOLPrinterType or LabelSaveUNC, and nothing is persisted
        /// until Save is called.
        /// </summary>
        public void Clear()
        {
            LabelPrinterBufferType = ThermalLabelType.Narrow;
            LabelPrinterType = LabelPrinterTypes.ThermalLabelPrinterZebraPP;
            LabelPrinterOrientation = ThermalLabelOrientation.InvertedPortrait;
            CustomLabelsEnabled = true;
            ReportPrinterType = PaperPrinterType.LaserPrinter;
            DGPrinterType = PaperPrinterType.LaserPrinter;
            DGSaveUNC = "";
            FreightBOLSaveUNC = "";
            ReportSaveUNC = "";
            DGPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
            FreightBOLPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
            ReportPrintSaveType = PrintSaveType.PrintSaveToFileFolderPDF;
        }

        private RelayCommand _ControlPanelCommand;
        /// <summary>
        /// Opens the Windows printers control panel from a worker. The status dialog stays open
        /// until control.exe exits, because WaitForExit blocks the worker and the dialog is closed
        /// only in RunWorkerCompleted.
        /// </summary>
        public ICommand ControlPanelCommand
        {
            get
            {
                if (_ControlPanelCommand == null)
                {
                    _ControlPanelCommand = new RelayCommand((param) =>
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = true;
                        // Ties this run's open event to its closing cancel event, as in
                        // LoadPrinters.
                        string processID = Guid.NewGuid().ToString();

                        OpenStatusEvent ose = new OpenStatusEvent();
                        ose.AllowCancel = false;
                        ose.JobGUID = processID;
                        ose.Message = "Loading Windows Control Panel";
                        ose.Title = "Loading Control Panel";
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

                        bw.DoWork += (s, args) =>
                        {
                            Process PrinterProcess = new Process();
                            PrinterProcess.StartInfo.FileName = "control.exe";
                            PrinterProcess.StartInfo.Arguments = "printers";
                            PrinterProcess.Start();
                            PrinterProcess.WaitForExit();
                        };

                        bw.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        };
                        bw.RunWorkerAsync();

                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ControlPanelCommand;
            }
        }

        private RelayCommand _TestCommand;
        /// <summary>
        /// Prints a one-page test document to the PrinterItem passed as the command parameter. Any
        /// parameter that is null or not a PrinterItem throws, and every failure ends in the outer
        /// catch, which shows it as a message rather than letting it escape the command.
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param == null || !(param is PrinterItem))
                            {
                                throw new Exception("Printer UNC can not be empty.");
                            }

                            PrinterItem pItem = (PrinterItem)param;

                            TextBlock headerTextBlock = new TextBlock();
                            
                            // Both text blocks are 390 wide with wrapping, so they fit inside the
                            // 400-wide inner panel.
                            headerTextBlock.Width = 390;
                            headerTextBlock.FontSize = 14;
                            headerTextBlock.TextWrapping = TextWrapping.WrapWithOverflow;
                            
                            headerTextBlock.Text =
                                "Thank you for shipping PriraVik!\n\n"
                                + "Printer Test Page.\n\n";

                            TextBlock PrinterPathTextBlock = new TextBlock();
                           
                            PrinterPathTextBlock.Width = 390;
                            PrinterPathTextBlock.FontSize = 20;
                            PrinterPathTextBlock.TextWrapping = TextWrapping.WrapWithOverflow;
                           

                             //Placeholder
                            StackPanel TestTextBlock = new StackPanel();
                            TestTextBlock.Width = 450;
                            TestTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TestTextBlock.VerticalAlignment = VerticalAlignment.Top;
                            //Place the content inside
                            StackPanel SecondTestTextBlock = new StackPanel();
                            SecondTestTextBlock.Width = 400;
                            TestTextBlock.Margin = new Thickness(30, 0, 30, 0);
                            SecondTestTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            SecondTestTextBlock.VerticalAlignment = VerticalAlignment.Top;                            
                            SecondTestTextBlock.Children.Add(headerTextBlock);


                            // Unshared printers get an explanatory note before the share UNC and
                            // name, at font size 20. Shared printers show only the UNC and name,
                            // at 16.
                            if (!pItem.Shared)
                            {
                                PrinterPathTextBlock.Text =
                                    "Printer is not shared.\nYou can not use this printer to print labels using PriraVik Ship Manager Server."
                                    + "\n\n"
                                    + "Share UNC:\n" + pItem.UNC
                                    + "\n"
                                   + "Printer Name:\n" + pItem.Name;

                                
                            }
                            else
                            {
                                PrinterPathTextBlock.Text =
                                    "Share UNC:\n" + pItem.UNC
                                    + "\n"
                                   + "Printer Name:\n" + pItem.Name;

                                PrinterPathTextBlock.FontSize = 16;
                            }
                            SecondTestTextBlock.Children.Add(PrinterPathTextBlock);
                            TestTextBlock.Children.Add(SecondTestTextBlock);
                            //Iterate the Fixed Document and child elements.
                            FixedDocument doc = new FixedDocument();
                            PageContent pageContent = new PageContent();
                            FixedPage page = new FixedPage();
                            // The page takes its size from the document paginator's page size, so
                            // the layout is placed on a page of that size.
                            page.Width = doc.DocumentPaginator.PageSize.Width;
                            page.Height = doc.DocumentPaginator.PageSize.Height;
                           page.Children.Add(TestTextBlock);
                            pageContent.Child = page;
                            doc.Pages.Add(pageContent);
                           
                            try
                            {
                                //Print the Fixed Document
                                IPrinters PrinterManager = _Container.Resolve<IPrinters>();
                                PrintDialog TestPrintDialog = new PrintDialog();
                                // The queue comes from IPrinters.GetQueue for the chosen item, and
                                // PrintDocument sends the document without showing a dialog.
                                TestPrintDialog.PrintQueue = PrinterManager.GetQueue(pItem);
                                TestPrintDialog.PrintDocument(doc.DocumentPaginator, "PriraVik Test Print");
                            }
                            catch (Exception e2)
                            {
                                // Printing failures are wrapped with the original as the inner
                                // exception. The outer catch shows only this wrapper's message, so
                                // the user sees this text rather than the underlying detail.
                                throw new Exception("Exception Occured While Printing", e2);
                            }



                        }
                        catch (Exception ex)
                        {
                            Message OpenMessage = new Message();
                            OpenMessage.Title = "Print Error";
                            // The caught exception's message is shown after a fixed prefix in a
                            // message published on the event aggregator.
                            OpenMessage.MessageContents = "Background Print Error: " + ex.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(OpenMessage);
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _TestCommand;
            }
        }

        private RelayCommand _ClearCommand;
        /// <summary>
        /// Lazily created command that simply runs Clear; it never persists the reset values
        /// itself.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();

                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ClearCommand;
            }
        }

        private string _LabelSaveUNC;
        /// <summary>
        /// Loaded from LabelSaveUNCPath and saved under its own key; Clear leaves it unchanged.
        /// </summary>
        public string LabelSaveUNC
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

    }
}

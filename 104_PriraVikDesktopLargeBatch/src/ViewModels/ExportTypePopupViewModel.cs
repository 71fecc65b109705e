/*
 * View model for a popup, hidden at start, where the user picks an export format. On construction
 * it checks whether Excel is installed; if not, it turns the Excel option off and sets a status
 * message. ExportCommand maps its parameter to an ExportType, hides the popup and waits briefly on
 * a background task. It then publishes ExportDatabaseEvent on the UI dispatcher, carrying the
 * type, FilePath and UniqueID. Every property raises a change notification for binding.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ExportType = PriraVik.Desktop.LargeBatch.Models.ExportType;

namespace PriraVik.Desktop.LargeBatch.ViewModels
{
    public class ExportTypePopupViewModel : PopupViewModelBase, IExportTypePopupViewModel
    {

        #region Fields
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _UniqueID;
        private bool _Excel;
        private string _ExcelStatus;

        private string _FilePath;

        private RelayCommand _CanelCommand;
        private RelayCommand _ExportCommand;

        /// <summary>
        /// The setter's method name is "set_UniqueID", and Substring(4) strips "set_" so the
        /// notification names "UniqueID". Every property below uses the same pattern.
        /// </summary>
        public string UniqueID { get => _UniqueID; set { _UniqueID = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        #endregion Fields

        #region Contructors and Destructor
        public ExportTypePopupViewModel(IExportTypePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
                   : base(view, container, "Export Batch", "Large Batch", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Hidden)
        {
            UniqueID = "";

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Excel = true;
            ExcelStatus = "";
            // Excel starts enabled and is switched off, with a status message, only when the
            // install check fails. The check runs once per instance.
            if(!PriraVik.Desktop.LargeBatch.Models.Excel.IsInstalled)
            {
                ExcelStatus = "Microsoft Excel export disabled.  Excel was not detected on the system.";
                Excel = false;
            }
        }
        #endregion Contructors and Destructor 

        #region Properties
        public bool Excel { get => _Excel; set { _Excel = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        public string ExcelStatus { get => _ExcelStatus; set { _ExcelStatus = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        public string FilePath { get => _FilePath; set { _FilePath = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        #endregion Properties

        #region Commands
        /// <summary>
        /// Creates one RelayCommand on first read. It only hides the popup and can always execute.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CanelCommand == null)
                {
                    _CanelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Hidden;
                    }
                    , param => true);
                }
                return _CanelCommand;
            }
        }


        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        // Excel is the default: a null parameter, or any text other than CSV or
                        // TAB, keeps it. ToUpper makes the match case-insensitive, so "csv" and
                        // "Tab" both map.
                        ExportType fileType = ExportType.Excel;
                        if(param != null)
                        {
                            switch(param.ToString().ToUpper())
                            {
                                case "CSV":
                                    fileType = ExportType.CSV;break;
                                case "TAB":
                                    fileType = ExportType.TAB; break;
                            }
                           
                        }
                        // Hides the popup at once, before the export event is raised.
                        CancelCommand.Execute(null);
                        // The 50 ms wait runs on the thread pool. The continuation runs only if
                        // that task completes normally.
                        System.Threading.Tasks.Task.Run(() => 
                        {
                            System.Threading.Thread.Sleep(50);
                    }).ContinueWith(antecedent => {
                        CancelCommand.Execute(null);

                        // BeginInvoke moves publishing to the WPF UI thread, so subscribers run
                        // there. FilePath and UniqueID are read when this action runs, not when
                        // the command was invoked.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CancelCommand.Execute(null);
                        _EventAggregator.GetEvent<ExportDatabaseEvent>().Publish(new ExportDatabasePayload() { fileType = fileType, Path = FilePath, UniqueID = UniqueID });
                        }));

    }, TaskContinuationOptions.OnlyOnRanToCompletion);

                    }
                    , param => true);
                }
                return _ExportCommand;
            }
        }
        #endregion

    }
}

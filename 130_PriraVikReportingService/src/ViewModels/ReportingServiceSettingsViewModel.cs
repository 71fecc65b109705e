/*
 * Backs the reporting service settings popup. It loads persisted settings through SettingsHelper
 * into bindable properties, lets the user edit them, and on Save copies them back and publishes a
 * SaveSettingsEvent. The properties are copies of SettingsHelper.Settings until Save runs, except
 * UploadLevel, whose setter writes straight into it. Send Now resolves the reporting service from
 * the container and runs its daily upload in the background, showing a message only when it
 * succeeds.
 */
using PriraVik.Reporting.Service.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using System;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Reporting.Service.BusinessObjects;
using static PriraVik.Reporting.Service.Models.Security;
using PriraVik.Client.Infrastructure.Security;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Reporting.Service.ViewModels
{
    public class ReportingServiceSettingsViewModel : PopupViewModelBase, IReportingServiceSettingsViewModel, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the ReportingServiceSettingsViewModel class.
        /// </summary>
        public ReportingServiceSettingsViewModel(IReportingServiceSettingsView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "PriraVik Reporting Service", "PriraVik Reporting Service", "PriraVik Reporting Service", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The list gets every Levels value in declaration order, and it is filled before
            // UploadLevel is assigned, so the choices exist when the level is set.
            UploadLevels = new ObservableCollection<Levels>();
            foreach (object level in Enum.GetValues(typeof(Levels)))
            {
                UploadLevels.Add((Levels)level);
            }
            
            SettingsHelper.LoadSettings(_Logger);

            TransmitTime = SettingsHelper.Settings.TransmitTime;
            // Assigning through the property runs the UploadLevel setter, which also calls
            // LoadSettings and sets VPNRequiredVisible. The VPN notice is therefore correct as
            // soon as the popup opens.
            UploadLevel = SettingsHelper.Settings.Level;
             EnableReportingService = SettingsHelper.Settings.ReportingServiceEnabled;
             HostURL = SettingsHelper.Settings.HostURL;
         }

    #region Declarations
    
      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;

      #endregion

      #region Properties       
        /// <summary>
        /// True for every level except production; only the UploadLevel setter changes it.
        /// </summary>
        private bool _VPNRequiredVisible;

        public bool VPNRequiredVisible
        {
            get { return _VPNRequiredVisible; }
            set { _VPNRequiredVisible = value; OnPropertyChanged("VPNRequiredVisible"); }
        }
        
        private ObservableCollection<Levels> _UploadLevels;
        public ObservableCollection<Levels> UploadLevels
        {
            get
            {
                return _UploadLevels;
            }
            set
            {
                _UploadLevels = value;
                this.OnPropertyChanged("AutoPurgeTypes");
            }
        }
        
        public Levels UploadLevel
        {
            get { return _UploadLevel; }
            set
            {
                _UploadLevel = value;
                // The chosen level goes into the shared settings before LoadSettings runs, so the
                // reload already has the new level in place rather than waiting for Save.
                SettingsHelper.Settings.Level = UploadLevel;
                  SettingsHelper.LoadSettings(_Logger);

                  if (value != Levels.production)
                     VPNRequiredVisible = true;
                  else
                     VPNRequiredVisible = false;

                  // The setter's method name is set_UploadLevel, and Substring(4) drops the set_
                  // prefix, so the event is raised for UploadLevel. The other setters name their
                  // events the same way.
                  OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private Levels _UploadLevel;
        
        public string TransmitTimeString
        {
            // Shows hours and minutes, each padded to two digits; for example, 1 h 30 min shows as
            // 01:30. Seconds and days are not shown.
            get { return _TransmitTime.ToString(@"hh\:mm"); }
            set {
                _TransmitTimeString = value;
                // "7:45" parses to 7 h 45 min. When the text cannot be parsed, TryParse sets
                // _TransmitTime to zero, so invalid input becomes 00:00 instead of keeping the
                // previous time.
                TimeSpan.TryParse(value, out _TransmitTime);                
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private string _TransmitTimeString;

        public TimeSpan TransmitTime
        {
            get { return _TransmitTime; }
            set { _TransmitTime = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        private TimeSpan _TransmitTime;
        
        public bool EnableReportingService
        {
            get { return _EnableReportingService; }
            set
            {
                _EnableReportingService = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _EnableReportingService;
        
        public string HostURL
        {
            get { return _HostURL; }
            set { _HostURL = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }      
        
        private string _HostURL;
        #endregion

        #region Commands
        /// <summary>
        /// The SaveCommand command.
        /// </summary>
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        // The four edited values are written into the shared settings object, and
                        // that same object is published, so subscribers receive the updated
                        // instance.
                        SettingsHelper.Settings.TransmitTime = TransmitTime;
                        SettingsHelper.Settings.Level = UploadLevel;
                         SettingsHelper.Settings.ReportingServiceEnabled = EnableReportingService;
                         SettingsHelper.Settings.HostURL = HostURL;

                         _EventAggregator.GetEvent<SaveSettingsEvent>().Publish(SettingsHelper.Settings);

                     }, (param) => true);

                return _SaveCommand;
            }
        }
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Closing only minimizes the popup. Edits not yet saved stay in the
                        // properties and are not written back.
                        WindowState = PopupWindowState.Minimized;
                    }, (param) => true);

                return _CloseCommand;
            }
        }
        private RelayCommand _SendNowCommand;
        public ICommand SendNowCommand
        {
            get
            {
                if (_SendNowCommand == null)
                    _SendNowCommand = new RelayCommand((param) =>
                    {
                        SendNow();
                    }, (param) => true);

                return _SendNowCommand;
            }
        }
        #endregion
        /// <summary>
        /// Runs as a fire-and-forget command handler. A false result from the upload produces no
        /// message from this method.
        /// </summary>
        private async void SendNow()
        {
            
            // The service the start registered, whose installed modules it filled.
            var resolver = _Container.Resolve<IReportingService>();
            // The upload runs off the UI thread (the awaits beneath continue where they run), and
            // the result is shown back on it when done.
            var result = await System.Threading.Tasks.Task.Run(() => resolver.PostDailyActivities());
            if (result)
            {
                Message msg = new Message();
                msg.Title = "Upload successful";
                msg.MessageContents = "JSON successfully posted!";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }
        public void Dispose()
        {
        }
    }
}

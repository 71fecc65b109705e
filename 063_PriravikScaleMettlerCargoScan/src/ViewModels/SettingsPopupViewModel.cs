using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using Priravik.Scale.Mettler.CargoScan.Models;
using Priravik.Scale.Mettler.CargoScan.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows;

namespace Priravik.Scale.Mettler.CargoScan.ViewModels
{
    /// <summary>
    /// The CargoScan's settings control inside the scale settings popup. It edits a ScaleSettings
    /// copy and writes it back through ScaleImplemenation, which stores it per station.
    /// </summary>
    public class SettingsPopupViewModel : PopupViewModelBase, ISettingsPopupViewModel, IScaleSettingsSubControl
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ScaleImplemenation _ScaleImplementation;
        private ScaleSettings _Settings;

        public SettingsPopupViewModel(ISettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "CargoScan", "Mettler CargoScan 810", "CargoScanSubControl", PopupWindowState.SmalWindow)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public ScaleSettings Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                OnPropertyChanged("Settings");
            }
        }

        public string ValidationErrors
        {
            get { return ""; }
        }

        public bool CanSave
        {
            get { return String.IsNullOrEmpty(ValidationErrors); }
        }

        /// <summary>
        /// Reads the stored settings on the calling thread and hands them to the bindings on the UI
        /// thread.
        /// </summary>
        public void LoadSettings()
        {
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            ScaleSettings stored = (ScaleSettings)_ScaleImplementation.Settings;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Settings = stored;
            }));
        }

        public void SaveSettings()
        {
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            _ScaleImplementation.Settings = Settings;
        }

        public void Clear() { }

        public void Dispose() { }
    }
}

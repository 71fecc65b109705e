/*
 * Backs the QubeVu settings popup. LoadSettings reads the stored values through a
 * container-resolved ScaleImplemenation and publishes them on the UI thread. The view binds to
 * Settings and Modes, and SaveSettings writes the edited object back through ScaleImplemenation's
 * Settings property. Clear swaps in a fresh ScaleSettings with its defaults. CanSave is always
 * true and ValidationErrors is always empty.
 */
namespace PriraVik.Scale.QubeVu.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Scale.BusinessObjects.Services;
    using PriraVik.Scale.QubeVu.Models;
    using PriraVik.Scale.QubeVu.Views;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public class SettingsPopupViewModel : PopupViewModelBase, ISettingsPopupViewModel, IScaleSettingsSubControl
    {
        #region Private objects

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ScaleImplemenation _ScaleImplementation;


        #endregion Private objects

        #region Constructors

        /// <summary>
        /// The base receives the view, the container, a "QubeVu" label and the module name. The
        /// mode list is filled here so it exists before any load.
        /// </summary>
        public SettingsPopupViewModel(ISettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "QubeVu", PriraVik.Scale.QubeVu.Models.ModuleName.Name, "")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadLists();
        }

        private void LoadLists()
        {
            // Lists every Mode value in declaration order for the mode selector.
            Modes = Enum.GetValues(typeof(Mode)).Cast<Mode>().ToList();
        }

        private List<Mode> _Modes;
        public List<Mode> Modes
        {
            get { return _Modes; }
            set
            {
                _Modes = value;
                OnPropertyChanged(() => Modes);
            }
        }



        #endregion Constructors

        #region Properties

        private ScaleSettings _Settings;
        public ScaleSettings Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                OnPropertyChanged(() => Settings);
            }
        }

        #endregion Properties

        #region Settings

        /// <summary>
        /// All validation errors located here.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
        public bool CanSave
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Resolves the concrete ScaleImplemenation. If Settings is still null, the setter there
        /// throws; this happens when neither LoadSettings nor Clear has set it, or their queued
        /// assignment has not run yet.
        /// </summary>
        public void SaveSettings()
        {
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            _ScaleImplementation.Settings = Settings;
        }
        public void LoadSettings()
        {
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            ScaleSettings existingSettings = (ScaleSettings)_ScaleImplementation.Settings;
            // The stored values are read on the calling thread, and only the property assignment
            // is queued to the UI dispatcher. Settings still holds the old value when this method
            // returns.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Settings = existingSettings;
            }));
        }
        public void Dispose()
        {
        }
        public void Clear()
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Settings = new ScaleSettings();
            }));
        }

        #endregion Settings

    }
}

/*
 * Backs the SPK scale settings popup by passing a ScaleSettings object between the view and
 * ScaleImplemenation, which is resolved from the container. LoadSettings reads the
 * implementation's settings and publishes them through the Settings property on the UI dispatcher.
 * SaveSettings writes the property back to the implementation. ValidationErrors is always empty,
 * so CanSave is always true.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using PriraVik.Scale.SPK.Models;
using PriraVik.Scale.SPK.Services;
using PriraVik.Scale.SPK.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Reflection;
using System.Timers;
using System.Windows;

namespace PriraVik.Scale.SPK.ViewModels
{
    public class SettingsPopupViewModel : PopupViewModelBase, ISettingsPopupViewModel, IScaleSettingsSubControl
    {

        #region Class Level Declarations

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        ScaleImplemenation _ScaleImplementation;
        ScaleSettings _Settings;

        #endregion //Class Level Declarations

        #region Constructor

        /// <summary>
        /// The base class receives the view, the container, the popup's identifiers and its window
        /// size. The scale implementation is resolved here and again in each load and save.
        /// </summary>
        public SettingsPopupViewModel(ISettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "SPKScale", "Scale SPK", "SPKScaleSubControl", PopupWindowState.SmalWindow)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
        }

        public void Clear() { }

        public void Dispose() { }

        #endregion //Constructor

        #region Properties

        public string ValidationErrors
        {
            get
            {
                string result = "";
                return result;
            }
        }

        public bool CanSave
        {
            get
            {
                if (!String.IsNullOrEmpty(this.ValidationErrors))
                    return false;
                else
                    return true;
            }
        }

        #endregion //Properties

        /// <summary>
        /// Saves the settings for this setting popup
        /// </summary>
        public void SaveSettings()
        {
            // Resolves the implementation again and assigns the popup's current Settings object to
            // it, including null.
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            _ScaleImplementation.Settings = Settings;
        }

        public ScaleSettings Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                // Inside the setter, GetCurrentMethod().Name is set_Settings, and dropping the
                // first four characters raises the notification for Settings.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public void LoadSettings()
        {
            _ScaleImplementation = _Container.Resolve<ScaleImplemenation>();
            // The cast throws InvalidCastException if the implementation holds a settings object
            // of another type.
            ScaleSettings myScaleSettings = (ScaleSettings)_ScaleImplementation.Settings;

            // Assigning through the dispatcher raises PropertyChanged on the UI thread.
            // BeginInvoke is asynchronous, so Settings may not yet hold the new object when
            // LoadSettings returns.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    this.Settings = myScaleSettings;
                }), null);
        }
    }//End: Class
}//End: Namespace

/*
 * Backs the EULA acceptance popup. On construction it closes quick links, points FileName at a
 * default XPS document and shows the plain caption; setting EULA later swaps in that item's title
 * and file path. Title drives Caption, so the header follows whichever agreement is loaded.
 * AcceptCommand records acceptance through SetEULAStatus, which persists it per machine through a
 * setting resolved from the container. It then minimizes the window and publishes events that
 * reopen quick links and reload EULA state. CancelEulaCommand only announces the cancellation and
 * minimizes.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.EULA.GUI.Events;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class AcceptEULAPopupViewModel : PopupViewModelBase, IAcceptEULAPopupViewModel
    {
        #region variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set to true by AcceptCommand, and nothing shown resets it, so once accepted it stays
        /// true for the life of this view model.
        /// </summary>
        private bool _save = false;
        private string _Title;
        private EulaItem _EULA;
        private string _MachineName;
        private string _FileName;

        #endregion

        #region Constructor

        public AcceptEULAPopupViewModel(IAcceptEULAPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "End User License Agreement", "Rates", "EulaAcceptance", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Default document shown before any EULA item is assigned; assigning an EULA item
            // replaces it with that item's FilePath.
            FileName = Client.Infrastructure.Paths.CoreLibraryPath + "FreightSpotQuoteEULA.xps";
            // Going through the Title setter rather than the field sets Caption to the plain
            // heading from the start.
            Title = string.Empty;
            // Quick links are closed while the agreement is pending; AcceptCommand publishes
            // QuickLinksOpen to bring them back.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Close");

            _MachineName = System.Environment.MachineName;
            this.PropertyChanged += AcceptEULAPopupViewModel_PropertyChanged;
        }

        #endregion 

        public bool Save
        {
            get { return _save; }
            set { _save = value; }
        }

        #region Private methods

        private void AcceptEULAPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Minimized)
            {
                var temp = Save;
            }
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                // Null, empty and whitespace-only titles all give the bare heading: "  " trims to
                // "" and Caption stays "End User License Agreement", while "Freight" gives "End
                // User License Agreement - Freight".
                if (value == null || value.Trim() == "")
                {
                    Caption = "End User License Agreement";
                }
                else
                {
                    Caption = "End User License Agreement - " + value;
                }

                OnPropertyChanged("Title");
            }
        }

        public EulaItem EULA
        {
            get { return _EULA; }
            set
            {
                _EULA = value;
                OnPropertyChanged("EULA");
                // Listeners for EULA are notified before Title and FileName change. A null value
                // clears the item but leaves the previous title, caption and file path in place.
                if (value != null)
                {
                    Title = value.Title;
                    FileName = value.FilePath;
                }
            }
        }
        public string MachineName { get { return _MachineName; } set { _MachineName = value; } }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; OnPropertyChanged("FileName"); }
        }

        #endregion

        #region Commands

        private RelayCommand _AcceptCommand;
        public ICommand AcceptCommand
        {
            get
            {
                if (_AcceptCommand == null)
                {
                    // Acceptance is persisted before the window minimizes and before
                    // ReloadEULAEvent goes out, so a handler that rereads the setting on that
                    // event finds it already saved.
                    _AcceptCommand = new RelayCommand(param =>
                    {
                        Save = true;
                        SetEULAStatus(true);
                        WindowState = PopupWindowState.Minimized;
                        _EventAggregator.GetEvent<QuickLinksOpen>().Publish("Open");
                        _EventAggregator.GetEvent<ReloadEULAEvent>().Publish("Accepted");
                    },
                       param => true);
                }
                return _AcceptCommand;
            }
        }

        private RelayCommand _CancelEulaCommand;
        public ICommand CancelEulaCommand
        {
            get
            {
                if (_CancelEulaCommand == null)
                {
                    // Cancelling saves nothing and leaves Save untouched; it only announces the
                    // cancellation and minimizes, and it publishes no quick-links event.
                    _CancelEulaCommand = new RelayCommand(param =>
                    {

                        _EventAggregator.GetEvent<SpotQuoteEulaCancelledEvent>().Publish("Cancelled");
                        WindowState = PopupWindowState.Minimized;

                    },
                       param => true);
                }
                return _CancelEulaCommand;
            }
        }

        /// <summary>
        /// Resolves the settings object fresh from the container and saves at machine level keyed
        /// by the current machine name, where the rates screen reads it, so acceptance on one
        /// machine does not carry to another.
        /// </summary>
        private void SetEULAStatus(bool value)
        {
            string machinename = Environment.MachineName;
            var eulaStatusSettings = _Container.Resolve<LORLEBEXEulaAcceptedSettings>();
            eulaStatusSettings.EULAAccepted = value;
            eulaStatusSettings.Save(SettingsImplementationLevel.Machine, machinename);
        }

        #endregion

    }
}

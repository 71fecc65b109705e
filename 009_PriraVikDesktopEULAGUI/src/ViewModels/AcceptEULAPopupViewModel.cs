/*
 * View model for the EULA acceptance popup. On construction it closes the quick links, picks a
 * EULA file by the locale's country code (falling back to US) and publishes that file through
 * ChangeEULAEvent. When EULA is assigned, its title and file path flow into Title, Caption and
 * FileName for binding. Accepting stores an AcceptedEULA record through IEULAProvider, hides the
 * popup and publishes reopen and reload events. Hiding, closing or minimizing the popup before
 * acceptance publishes a reminder notification instead.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.EULA.GUI.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.EULA.GUI.Views;
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.Xml.Schema;
using System.Xml.Serialization;
using PriraVik.EULA.BusinessObjects.DataProviders;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.Common;
using PriraVik.EULA.BusinessObjects.Models;


namespace PriraVik.Desktop.EULA.GUI.ViewModels
{
    public class AcceptEULAPopupViewModel : PopupViewModelBase, IAcceptEULAPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Only the accept command sets this, and the WindowState handler reads it to decide
        /// whether to show the reminder. Nothing in this class sets it back to false.
        /// </summary>
        bool _save = false;

        private string _Title;
        private EulaItem _EULA;
        private string _MachineName;
        private string _FileName;

        public AcceptEULAPopupViewModel(IAcceptEULAPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "End User License Agreement", "EULA User Interface", "EulaAcceptance", PopupWindowState.Normal)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            FileName = "";
            Title = "";

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Close");


            _MachineName = Environment.MachineName;
            // Subscribed after FileName and Title are first set, so those two notifications reach
            // no handler here.
            this.PropertyChanged += new PropertyChangedEventHandler(AcceptEULAPopupViewModel_PropertyChanged);



            //Determine Country Code and load the matching EULA document, fallback to "US"

            EULAToCountry _eula = new EULAToCountry();
            // Used when the locale service can't be resolved, throws, or reports an empty code.
            string country = "US";

            try
            {
                ILocaleService _localeService = _Container.Resolve<ILocaleService>();
                if (!string.IsNullOrEmpty(_localeService.CountryCode))
                {
                    // Normalised so " de " becomes "DE" before the case-sensitive match below.
                    country = _localeService.CountryCode.Trim().ToUpper();
                }
            }
            catch (Exception)
            {
            }

            // The first mapping for the country wins. If neither the country nor US has a mapping,
            // no ChangeEULAEvent is published.
            if (_eula.EULAs.Count(k => k.CountryCode == country) > 0)
            {
                EULAMapping a = _eula.EULAs.FirstOrDefault(k => k.CountryCode == country);
                string defaultLocation = a.EULAFile;
                _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(defaultLocation);
            }
            else if (_eula.EULAs.Count(k => k.CountryCode == "US") > 0)
            {
                EULAMapping a = _eula.EULAs.FirstOrDefault(k => k.CountryCode == "US");
                string defaultLocation = a.EULAFile;
                _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(defaultLocation);
            }
        }

        public bool Save
        {
            get { return _save; }
            set
            {
                _save = value;
            }
        }

        void AcceptEULAPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Putting the popup away without acceptance shows the reminder: Cancel hides it, the
            // shell's X closes it, opening a screen minimizes it.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Hidden || this.WindowState == PopupWindowState.Closed || this.WindowState == PopupWindowState.Minimized)
                {
                    // Accept sets Save before it hides the window, so its own Hidden transition
                    // skips this reminder. Cancel leaves Save false, so it gets the reminder.
                    if (!Save)
                    {
                        _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Close Quick Links");
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { FontSize = 12, Text = "EULA must be accepted before continuing to use PriraVik Automation Toolbox." });
                    }
                }
            }
        }

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;

                // Whitespace-only titles count as empty. "Standard" gives the caption "End User
                // License Agreement - Standard", while "  " gives the bare caption.
                if (value == null || value.Trim() == "")
                {
                    this.Caption = "End User License Agreement";
                }
                else
                {
                    this.Caption = "End User License Agreement - " + value;
                }
                OnPropertyChanged("Title");
            }
        }
        public EulaItem EULA
        {
            get
            {
                return _EULA;
            }
            set
            {
                _EULA = value;
                OnPropertyChanged("EULA");
                // Assigning null leaves the previous Title and FileName in place. Otherwise the
                // Title setter also rebuilds Caption.
                if (value != null)
                {
                    this.Title = value.Title;
                    this.FileName = value.FilePath;
                }
            }
        }

        public string MachineName
        {
            get
            {
                return _MachineName;
            }
            set
            {
                _MachineName = value;
            }
        }
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        #region Commands

        private RelayCommand _AcceptCommand;
        public ICommand AcceptCommand
        {
            get
            {
                // Built once on first read and then cached. CanExecute always returns true, so
                // this command never disables its button.
                if (_AcceptCommand == null)
                {
                    _AcceptCommand = new RelayCommand(
                        param =>
                        {
                            // Must come before the WindowState change below, because that change
                            // runs the handler that checks Save.
                            Save = true;

                            // The record takes the machine name from Environment again rather than
                            // from the MachineName property.
                            string ID = Environment.MachineName;

                            // insert accepted EULA
                            IEULAProvider _eulaProvider = _Container.Resolve<IEULAProvider>();
                            // EULAGroupID, UniqueEULAID, Title and Version come from the currently
                            // assigned EULA, and AcceptedDate is local time.
                            _eulaProvider.Insert(new PriraVik.EULA.BusinessObjects.AcceptedEULA() { 
                                 AcceptedDate = DateTime.Now, EULAGroupID = this.EULA.EULAGroupID, EULAID = this.EULA.UniqueEULAID, MachineName = ID, Title=this.EULA.Title,  Version=this.EULA.Version});

                            this.WindowState = PopupWindowState.Hidden;
                            _EventAggregator.GetEvent<QuickLinksOpen>().Publish("Open");
                            _EventAggregator.GetEvent<ReloadEULAEvent>().Publish("Accepted");
                        },
                        param => true
                        );
                }
                return _AcceptCommand;
            }
        }


        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Save is still false unless an earlier accept ran, so the WindowState
                            // handler shows the reminder.
                            this.WindowState = PopupWindowState.Hidden;
                        },
                        param => true
                        );
                }
                return _CancelCommand;
            }
        }

        #endregion
    }
}

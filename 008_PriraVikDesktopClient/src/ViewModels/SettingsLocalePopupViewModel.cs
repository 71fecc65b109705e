/*
 * Backs a popup where the user picks a country, a locale and a date format and saves them through
 * the locale service. The constructor fills the country and locale lists and builds the save
 * levels from the resolved user. Each time the popup's WindowState turns Open, a background worker
 * reloads the current values from the locale service and hands them to the UI thread. The save
 * command writes the values, publishes a localization change event, reloads the service, closes
 * the popup, and asks whether to restart; a Yes answer publishes an exit-restart event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Popup view model keyed to the "LocalizationSetup" permission in group "Shell"; the base
    /// class gets the title, group and permission and starts the popup Closed.
    /// </summary>
    public class SettingsLocalePopupViewModel : PopupViewModelBase, ISettingsLocalePopupViewModel, IDisposable
    {
        #region Private Data Members

        private const string _WINDOW_TITLE = "Localization Setup";

        private const string _WINDOW_GROUP = "Shell";

        private const string _PERMISSION_ID = "LocalizationSetup";

        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;

        private ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        private List<Country> _Countries;

        private Country _Country;

        /// <summary>
        /// Starts at System, which matches the entry the constructor always puts first in
        /// SaveLevels.
        /// </summary>
        private SettingFileType _settingFileType = SettingFileType.System;

        private SettingsImplementationLevel _level = SettingsImplementationLevel.Module;

        /// <summary>
        /// Replaced in the constructor by a list built from the current user.
        /// </summary>
        private List<SettingFileType> _SaveLevels = new List<SettingFileType>();

        private RelayCommand _SaveCommand;

        private Locale _SelectedLocale;

        private List<Locale> _Locales;

        private string _DateFormat;

        private string _id = "";

        #endregion
        #region Constructor

        public SettingsLocalePopupViewModel(ISettingsLocalePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, _WINDOW_TITLE, _WINDOW_GROUP, _PERMISSION_ID, PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Placeholder format shown until LoadSettings supplies the stored one.
            DateFormat = "MM/dd/yyyy";//Default to a standard format in WPF

            //Load Countries
            loadCountryList();

            //Load Locales
            Locales locales = new Locales();
            // Sorted by Description for display; the Locales setter raises no change notification,
            // so the list is assigned here before any binding reads it.
            Locales = locales.Load().OrderBy(k => k.Description).ToList();
            // An empty Locale stands in until LoadSettings picks a match.
            SelectedLocale = new Locale();


            //Respond to changes in the viewmodel
            PropertyChanged += new PropertyChangedEventHandler(SettingsLocalePopupViewModel_PropertyChanged);

            // System is always offered. User is added only for an authenticated user with a UserId
            // of zero or more, and Group only when that user's parent group has a GroupId of zero
            // or more; e.g. an authenticated user with id 5 and no parent group gets [System,
            // User].
            SaveLevels = new List<SettingFileType>();
            SaveLevels.Add(SettingFileType.System);
            // If the container yields no user, only System stays in the list.
            IUser user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if(user.IsAuthenticated)
                {
                    if (user.UserId.HasValue && user.UserId.Value > -1)
                        SaveLevels.Add(SettingFileType.User);

                    if (user.ParentGroup != null && user.ParentGroup.GroupId.HasValue && user.ParentGroup.GroupId.Value > -1)
                        SaveLevels.Add(SettingFileType.Group);
                }
            }
        }

        /// <summary>
        /// Unhooks the handler added in the constructor and empties both lists so the view model
        /// stops reacting to window state changes.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= SettingsLocalePopupViewModel_PropertyChanged;
            if (Countries != null)
                Countries.Clear();
            Countries = null;
            if (Locales != null)
                Locales.Clear();
            Locales = null;
        }

        #endregion
        #region Properties

        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// On success the countries are ordered by Code and a "Select Country" entry with an empty
        /// Code is put at index 0; on any exception the list holds only United States. Either way
        /// Country becomes the first entry, so by default Save sees the empty placeholder code.
        /// </summary>
        private void loadCountryList()
        {
            //Load Countries
            try
            {
                ILocationProvider locationProvider = _Container.Resolve<ILocationProvider>();
                this.Countries = locationProvider.Country_Get();
                this.Countries = this.Countries.OrderBy(k => k.Code).ToList();
                this.Countries.Insert(0, new PriraVik.BusinessObjects.Country { Code = "", Name = "Select Country", ZipCityLookup = false });
            }
            catch (Exception)
            {
                Countries = new List<Country>();
                Countries.Insert(0, new PriraVik.BusinessObjects.Country { Code = "US", Name = "United States", ZipCityLookup = false });
            }
            Country = Countries[0];
        }


        public SettingsImplementationLevel Level
        {
            get { return _level; }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        public List<SettingFileType> SaveLevels
        {
            get { return _SaveLevels; }
            set
            {
                _SaveLevels = value;
                OnPropertyChanged("SaveLevels");
            }
        }

        public SettingFileType SettingFileType
        {
            get { return _settingFileType; }
            set
            {
                _settingFileType = value;
                OnPropertyChanged("SettingFileType");
            }
        }

        private void SettingsLocalePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the popup opening; every open starts a new worker that reloads the
            // settings.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;
                bg.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(50);
                    LoadSettings();
                };
                bg.RunWorkerCompleted += (s, args) =>
                {
                };
                bg.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Runs on the background worker. Missing values fall back to date format MM/dd/yyyy,
        /// language EN, an empty locale and country US before they are matched against the loaded
        /// lists.
        /// </summary>
        private void LoadSettings()
        {
            ILocaleService locService = _Container.Resolve<ILocaleService>();
            locService.Reload();
           
            string language = locService.LanguageCode;
            string locale = locService.LocaleCode;
            string format = locService.DateFormat;
            string countryCode = locService.CountryCode;

            if (format == null || format.Trim() == "")
                format = "MM/dd/yyyy";

            if (language == null || language.Trim() == "")
                language = "EN";

            // A locale that is null or only whitespace is normalised to an empty string so it can
            // match entries whose LocaleCode is empty.
            if (locale == null || locale.Trim() == "")
                locale = "";

            if (string.IsNullOrEmpty(countryCode))
                countryCode = "US";

            Locale l = new Locale();
            // Prefers an exact language and locale match, then the first EN entry, and otherwise
            // keeps an empty Locale; e.g. language FR with locale CA and no such entry falls back
            // to the first EN locale.
            if (Locales.Count(k => k.LanguageCode == language && k.LocaleCode == locale) > 0)
            {
                l = Locales.FirstOrDefault(k => k.LanguageCode == language && k.LocaleCode == locale);
            }
            else if (Locales.Count(k => k.LanguageCode == "EN") > 0)
            {
                l = Locales.FirstOrDefault(k => k.LanguageCode == "EN");
            }

            // If no country carries the code, Country keeps its current value.
            if (Countries != null && Countries.Count(k => k.Code == countryCode) > 0)
            {
                Country = Countries.First(k => k.Code == countryCode);
            }

            // SelectedLocale and DateFormat are queued onto the UI thread because this method runs
            // on a worker thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                SelectedLocale = l;
                DateFormat = format;
            }), null);
        }

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                // Created once and cached; its can-execute check always returns true.
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        // Save runs first so the service reload below picks up the new values
                        // before the popup closes.
                        Save();
                        ILocaleService locService = Container.Resolve<ILocaleService>();
                        locService.Reload();
                        WindowState = PopupWindowState.Closed;
                    },
                        (param) => { return true; }
                        );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Gathers the selected values and stores them. The country becomes the selected Code, or
        /// an empty string when nothing with a code is chosen, so the initial US value is
        /// overwritten in both branches. With no SelectedLocale the language is EN and the locale
        /// is empty.
        /// </summary>
        private void Save()
        {
            string language = "";
            string locale = "";
            string country = "US";

            if (Country != null && !string.IsNullOrEmpty(Country.Code))
            {
                country = Country.Code;
            }
            else
            {
                country = "";
            }

            if (SelectedLocale != null)
            {
                language = SelectedLocale.LanguageCode;
                locale = SelectedLocale.LocaleCode;
            }
            else
            {
                language = "EN";
                locale = "";
            }

            ILocaleService locService = _Container.Resolve<ILocaleService>();
            // Values are stored before the change event goes out, so listeners that read the
            // service see the new settings.
            locService.Set(country, language, locale, DateFormat);

            // Any exception from publishing is swallowed, so the restart prompt below still
            // appears.
            try
            {
                _EventAggregator.GetEvent<LocalizationChangeEvent>().Publish(new LocalizationPayload { CountryCode = country, DateFormat = DateFormat, LanguageCode = language, LocaleCode = locale, });
            }
            catch (Exception)
            {

            }

            RestartAfterSave();
        }

        /// <summary>
        /// Asks whether to restart now. The dialog is shown from a worker and its answer is
        /// captured in status; RunWorkerCompleted reads status only after DoWork has finished.
        /// </summary>
        private void RestartAfterSave()
        {
            DialogBox db = new DialogBox();
            db.Title = "Restart Required";
            db.Message = "You must restart Toolbox in order for the new localization settings to be applied.  Would you like to restart now?";
            db.Buttons.Yes = true;
            db.Buttons.No = true;
            var status = DialogBoxStatus.None;

            //This is done in a background thread
            //so we can just open the dialog and the UI will continue
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = false;
            bg.DoWork += (s, args) =>
            {
                var dialog = _Container.Resolve<DialogBoxService>();
                status = dialog.Show(db);
            };

            bg.RunWorkerCompleted += (s, args) =>
            {
                // Only Yes triggers a restart; No or any other result leaves the application
                // running with the new settings pending.
                if (status == DialogBoxStatus.Yes)//Yes button pressed
                {
                    //Send out event
                    _EventAggregator.GetEvent<ExitRestartApplication>().Publish("localization");
                }
            };
            bg.RunWorkerAsync();
        }

        public Locale SelectedLocale
        {
            get
            {
                return _SelectedLocale;
            }
            set
            {
                _SelectedLocale = value;
                this.OnPropertyChanged("SelectedLocale");
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so replacing the list after binding does not
        /// refresh the view.
        /// </summary>
        public List<Locale> Locales
        {
            get
            {
                return _Locales;
            }
            set
            {
                _Locales = value;
            }
        }

        /// <summary>
        /// Format string sent to the locale service and to the change event on save; LoadSettings
        /// replaces it with the stored format or MM/dd/yyyy.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return _DateFormat;
            }
            set
            {
                _DateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }


        #endregion
    }
}

/*
 * Lets a user filter a country list by name and pick one, answering a lookup request tagged with
 * GUID through the event aggregator. The constructor loads all countries from the location
 * provider, then setting CountryName runs Search, which refills CountriesFound on the UI
 * dispatcher. Picking publishes CountrySelectedEvent with the country, while any close, hide or
 * minimize without a pick publishes a null country instead. The _Answered flag, shared by the
 * select command and the WindowState handler, keeps a close after a pick from sending a second,
 * null answer.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Properties;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class CountryLookupPopupViewModel : PopupViewModelBase, ICountryLookupPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Commands

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        param =>
                        {
                            // The WindowState change fires the constructor's PropertyChanged
                            // handler, which sends the null answer if nothing was picked.
                            WindowState = PopupWindowState.Closed;
                        },
                        param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion Commands

        #region Constructor

        public CountryLookupPopupViewModel(ICountryLookupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Country/Territory Lookup", "Databases", "CountryLookupScreen", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            CountriesFound = new ObservableCollection<Country>();
            ILocationProvider locationProvider = _Container.Resolve<ILocationProvider>();
            // Countries must be filled before CountryName is set below, because Search enumerates
            // it.
            Countries = locationProvider.Country_Get();

            // Setting the empty string runs Search, so CountriesFound starts with every country.
            CountryName = "";

            // Closing without a pick (Close, the frame's X, Hidden or Minimized) answers the
            // waiting lookup once with no country, which it takes as a cancel.
            PropertyChanged += (s, e) =>
            {
                // Only the first closing-type change after construction publishes; later ones find
                // _Answered already true.
                if (e.PropertyName == "WindowState" && (WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Minimized) && !_Answered)
                {
                    _Answered = true;
                    _EventAggregator.GetEvent<CountrySelectedEvent>().Publish(new CountrySelectedPayload() { Country = null, ID = _GUID });
                }
            };
        }

        #endregion Constructor

        #region Fields

        /// <summary>
        /// Nothing in this class resets it, so after the first answer no further null answers are
        /// sent.
        /// </summary>
        private bool _Answered;

        private string _CountryName;

        #endregion Fields

        #region Properties

        public string CountryName
        {
            get
            {
                return _CountryName;
            }
            set
            {
                _CountryName = value;
                OnPropertyChanged("CountryName");
                Search();
            }
        }
        void Search()
        {
            if (CountriesFound == null)
                CountriesFound = new ObservableCollection<Country>();
            // The queued action clears again; if several searches queue before any runs, each one
            // wipes the previous results, so the list shows only the last search and no
            // duplicates.
            CountriesFound.Clear();

            try
            {
                // The action reads _CountryName when it runs rather than when it is queued, so
                // every queued search uses the latest text.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    CountriesFound.Clear();
                    if (_CountryName == null || _CountryName == "")
                    {
                        foreach (Country item in Countries)
                        {
                            CountriesFound.Add(item);
                        }
                    }
                    else
                    {
                        // Matching is case-insensitive by upper-casing both sides: typing "ger"
                        // matches "Germany" and "Algeria". The query is lazy, so it runs inside
                        // the foreach below, where an exception stops the adding and leaves the
                        // items added so far.
                        var results = Countries.Where(k => k.Name.ToUpper().Contains(_CountryName.ToUpper()));
                        try
                        {
                            foreach (Country item in results)
                            {
                                CountriesFound.Add(item);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }), null);
            }
            catch (Exception)
            {
            }
        }

        private string _GUID;
        /// <summary>
        /// Copied into every payload's ID, so it holds whatever value is set when the answer is
        /// sent.
        /// </summary>
        public string GUID { set { _GUID = value; } get { return _GUID; } }

        #endregion Properties

        #region Commands

        private RelayCommand _SelectCommand;
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a Country is ignored: nothing is published
                            // and the window stays open.
                            if (param is Country)
                            {
                                Country Country = (Country)param;
                                CountrySelectedPayload Payload = new CountrySelectedPayload() { Country = Country, ID = _GUID };
                                // Set before publishing and closing, so the Closed change on the
                                // next lines does not also send a null answer.
                                _Answered = true;
                                _EventAggregator.GetEvent<CountrySelectedEvent>().Publish(Payload);
                                WindowState = PopupWindowState.Closed;
                            }
                        },
                        param => true);
                }
                return _SelectCommand;
            }
        }
        private List<Country> _Countries;
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }
        /// <summary>
        /// Bound by the view and refilled in place by Search, so replacing it raises its own change
        /// notification.
        /// </summary>
        private ObservableCollection<Country> _CountriesFound;
        public ObservableCollection<Country> CountriesFound
        {
            get { return _CountriesFound; }
            set
            {
                _CountriesFound = value;
                OnPropertyChanged("CountriesFound");
            }
        }

        #endregion Commands

    }
}

/*
 * Lets the user pick a country from a list that is filtered as they type, and reports the pick
 * through the event aggregator. The constructor loads the countries once from the resolved
 * ILocationProvider into Countries. Each assignment to CountryName reruns Search, which rebuilds
 * the bound CountriesFound collection on the UI dispatcher. SelectCommand publishes a
 * CountrySelectedEvent carrying the chosen Country and GUID, then closes the popup by setting
 * WindowState; CloseCommand closes it the same way without publishing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Authentication;
using PELVAVIO.Shipping.Database.GUI.Views;
using PELVAVIO.Shipping.Database.GUI.Events;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    public partial class CountryLookupPopupViewModel : PopupViewModelBase, ICountryLookupPopupViewModel
    {
        /// <summary>
        /// event aggregator for publishing events
        /// </summary>
        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// unity container
        /// </summary>
        private IUnityContainer _Container = null;
        /// <summary>
        /// logger for log events
        /// </summary>
        private ILogger _Logger = null;
        /// <summary>
        /// doc security registry
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry = null;


        #region Commands
        private RelayCommand _CloseCommand = null;
        /// <summary>
        /// Created on first read and reused afterwards; its can-execute always returns true, so the
        /// command never disables the close button.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        (param) =>
                        {
                            WindowState = PopupWindowState.Closed;
                        },
                        (param) =>
                        {
                            return true;
                        });
                }
                return _CloseCommand;
            }
        }
        #endregion Commands
        #region properties
        private List<Country> _Countries = null;
        private string _CountryName = null;
        private string _GUID = null;

        private ObservableCollection<Country> _CountriesFound = null;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public CountryLookupPopupViewModel(ICountryLookupPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Country Lookup", "PELVAVIO Database GUI", "CountryLookupScreen", PopupWindowState.Closed)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            CountriesFound = new ObservableCollection<Country>();
            // Countries must be filled before CountryName is set, because the empty name starts a
            // Search that copies the whole Countries list into CountriesFound.
            ILocationProvider l = _Container.Resolve<ILocationProvider>();
            Countries = l.Country_Get();
            // An empty name lists every country, so the popup opens unfiltered.
            CountryName = "";
        }

        /// <summary>
        /// Each set raises the change notification and then refilters, so every keystroke bound to
        /// this property updates CountriesFound.
        /// </summary>
        public string CountryName
        {
            get { return _CountryName; }
            set 
            { 
                _CountryName = value; 
                OnPropertyChanged("CountryName");
                Search();
            }
        }

        private void Search()
        {
            if (CountriesFound == null)
                CountriesFound = new ObservableCollection<Country>();
            // The list is emptied at once here and again inside the queued action, so each refill
            // starts from an empty collection even when quick typing queues several searches.
            CountriesFound.Clear();
            try
            {
                // The filtering runs later, through BeginInvoke on the application dispatcher, so
                // when Search returns CountriesFound has been cleared but not yet refilled.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CountriesFound.Clear();
                    if ((_CountryName == null) || (_CountryName == ""))
                    {
                        foreach (Country c in Countries)
                        {
                            CountriesFound.Add(c);
                        }
                        return;
                    }
                    // This is a case-insensitive substring match made by upper-casing both sides:
                    // typing "an" keeps "Germany" and "Japan", since "GERMANY" and "JAPAN" contain
                    // "AN". The query is deferred and is evaluated by the foreach below.
                    IEnumerable<Country> item = Countries.Where(k => k.Name.ToUpper().Contains(_CountryName.ToUpper()));
                    try
                    {
                        foreach (Country c in item)
                        {
                            CountriesFound.Add(c);
                        }
                    }
                    catch (Exception ex1)
                    { }
                }), null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stored without a change notification; its value is copied unchanged into the ID of every
        /// CountrySelectedPayload that SelectCommand publishes.
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }


        private RelayCommand _SelectCommand = null;
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(
                        (param) =>
                        {


                            // A parameter that is not a Country does nothing, so no event is
                            // published and the popup stays open.
                            if (param is Country)
                            {
                                Country c = (Country)param;

                                CountrySelectedPayload p = new CountrySelectedPayload() { Country = c, ID = _GUID};
                                
                                _EventAggregator.GetEvent<CountrySelectedEvent>().Publish(p);

                                // The popup closes only after Publish has returned.
                                WindowState = PopupWindowState.Closed;
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }
                return _SelectCommand;
            }
        }

        /// <summary>
        /// list of all countries
        /// </summary>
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
        /// list of filtered countries
        /// </summary>
        public ObservableCollection<Country> CountriesFound
        {
            get { return _CountriesFound; }
            set
            {
                _CountriesFound = value;
                OnPropertyChanged("CountriesFound");
            }
        }
        #endregion properties

    }
}

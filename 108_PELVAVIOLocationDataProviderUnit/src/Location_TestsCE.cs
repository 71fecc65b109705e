/*
 * Exercises a location provider against its reference data: currencies, countries, states, load
 * information, postal-code formatting and city searches. Before each test, TestInitialize resolves
 * an ISQLCELocationProvider from the Unity container into the shared provider field, and every
 * test method then calls that provider directly. The provider reports failure through a ref or out
 * Exception, or through a message string, instead of throwing, so each test checks that value
 * first and turns it into Assert.Fail with its message. Most tests then assert only that a
 * non-empty list came back, and write the details to TestContext for someone to read, so values
 * such as city names or routing codes are never compared against expected results. The two caching
 * tests set the static Models.Caching.MaxSearchCacheCount, and nothing in this class puts it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Practices.Unity;

using PELVAVIO.Location.DataProvider.Services;
using PELVAVIO.Location.DataProvider.ViewModels;
using PELVAVIO.Location.DataProvider.Models;
using Moq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PELVAVIO.Location.DataProvider.Events;
using PriraVik.Client.Infrastructure.UserControls;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Location.DataProvider.UnitTests
{
    /// <summary>
    /// MSTest builds a new instance of this class for every test method, so the instance fields are
    /// per test and only static state, such as the cache limit set by the caching tests, can carry
    /// from one test to the next.
    /// </summary>
    [TestClass]
    public class Location_TestsCE
    {
        #region Members

        /// <summary>
        /// Source of the provider. TestInitialize resolves from it before every test, so it must
        /// hold a registration for ISQLCELocationProvider by the time any test runs.
        /// </summary>
        private IUnityContainer container;
        private Mock<ILogger> logger;
        private Mock<IEventAggregator> mockEventAggregator;
        private Mock<IUserSecurityPermissions> securityRegistry;

        // commands
        Mock<IApplicationCommands> mockApplicationCommands;

        // dispatcher
        Mock<IDispatcher> mockDispatcher;

        // mock of PELVAVIO IDispatcher
        Mock<PELVAVIO.Location.DataProvider.Utilities.IDispatcher> dispatcherMock;

        // message event
        Mock<DisplayMessageEvent> mockDisplayMessageEvent;
        
        // status dialog open event
        Mock<StatusDialogOpen> mockStatusDialogOpen;

        // status dialog canceled event
        Mock<StatusDialogCanceled> mockStatusDialogCanceled;

        /// <summary>
        /// mock search complete event
        /// </summary>
        private Mock<PELVAVIOPostalSearchCompletedEvent> mockPostalSearchCompletedEvent;

        /// <summary>
        /// postal Code selected
        /// </summary>
        private Action<PELVAVIOPostalCodeCompletion> postalCodeSelectedCallback;

        /// <summary>
        /// Mock event aggregator
        /// </summary>
        private Mock<OpenPopupWindow> mockOpenPopupWindowEvent;

        /// <summary>
        /// view model for the post popup
        /// </summary>
        private PELVAVIOPostalCodeLookupPopupViewModel postalCodeLookupPopupViewModel;

        /// <summary>
        /// viewmodel for the popup
        /// </summary>
        private Mock<PELVAVIOPostalCodeLookupPopupViewModel> mockPELVAVIOPostalCodeLookupPopupViewModel;

        /// <summary>
        /// Location Provider
        /// </summary>
        ISQLCELocationProvider provider;

        #endregion

        #region Initialization
        [TestInitialize]
        public void TestInitialize()
        {
            // Runs before every test method. Whether tests share one provider instance or each get
            // a new one depends on the lifetime the container gives this registration.
            provider = container.Resolve<ISQLCELocationProvider>();
        }

        #endregion

        /// <summary>
        /// Gets or sets the test context which provides
        /// information about and functionality for the current test run.
        /// </summary>
        public TestContext TestContext
        {
            // MSTest assigns this property before each test runs. Tests use it only for WriteLine,
            // whose output is attached to the test result and never affects pass or fail.
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }
        /// <summary>
        /// Backing store for TestContext. It stays null until the framework sets it, so WriteLine
        /// is only usable from inside a running test.
        /// </summary>
        private TestContext testContextInstance;

        #region Test Methods

        /// <summary>
        /// Currency get by country
        /// </summary>
        [TestMethod]
        public void Currency_GetByCountry()
        {
            // Starts as null, so a non-null value after the call can only have been set by the
            // provider.
            Exception exception = null;
            CountryCurrency country = provider.Currency_GetByCountry("US", ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            // The currency fields are printed for inspection only. None of their values is
            // asserted.
            TestContext.WriteLine("Country: {0} - {1} {2}", country.CountryName, country.CurrencyName, country.CurrencyAbbrev);
        }

        /// <summary>
        /// Currency Test
        /// </summary>
        [TestMethod]
        public void Currency_Get()
        {
            Exception exception = null;

            // The parameterless overload returns the whole currency list. The country lookup below
            // is done on the client side with LINQ.
            List<CountryCurrency> countryCurrencies = provider.Currency_Get(ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            // An empty list with no exception still fails, so a query that succeeds but returns no
            // rows counts as a failure.
            if (countryCurrencies.Count < 1)
                Assert.Fail();

            // FirstOrDefault yields null when no entry has code "US", and the next check turns
            // that into a failure. If several entries share that code, the test still passes and
            // prints only the first one.
            CountryCurrency country = countryCurrencies.Where(c => c.CountryCode == "US").FirstOrDefault();

            if (country == null)
                Assert.Fail();

            TestContext.WriteLine("Country: {0} - {1} {2}", country.CountryName, country.CurrencyName, country.CurrencyAbbrev);
        }

        /// <summary>
        /// Load Information Test
        /// </summary>
        [TestMethod]
        public void LoadInformation_Get()
        {
            string exceptionMessage = "";
            // This call reports errors through a message string instead of an Exception. A null
            // date is the failure signal, and whatever message the provider left, possibly still
            // empty, becomes the failure text.
            DateTime? reloadDateTime = provider.GetLoadInformationDateTime(ref exceptionMessage);
            if (reloadDateTime == null)
            {
                Assert.Fail(exceptionMessage);
            }
            // ToLongDateString formats with the current culture, so the logged date reads
            // differently on machines with different regional settings.
            TestContext.WriteLine("Load Date: {0}", reloadDateTime.Value.ToLongDateString());
        }

        /// <summary>
        /// Country Test
        /// </summary>
        [TestMethod]
        public void Country_Get()
        {
            Exception exception = null;

            // Same error pattern as the currency tests: exception first, then a non-empty list.
            List<Country> countries = provider.Country_Get(ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(countries.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Countries: {0}", countries.Count);

            // A missing "US" entry fails the test. A list that has entries but lacks the US
            // therefore does not pass.
            Country us = countries.Where(c => c.Code == "US").FirstOrDefault();
            if (us == null)
                Assert.Fail();
            TestContext.WriteLine("US Currency = {0} : {1}", us.CurrencyName, us.CurrencyAbbrev);
            // string.Join prints every valid postal mask for the country, separated by commas; for
            // example, masks "A" and "B" print as "A,B". An empty collection prints nothing after
            // the equals sign.
            TestContext.WriteLine("Valid Masks = {0}", string.Join(",", us.ValidMasks));

        }

        /// <summary>
        /// Find Postal Code Masks Tests
        /// </summary>
        [TestMethod]
        public void CorrectInvalidPostalMaskTest()
        {
            // Reruns Country_Get in full, including its assertions and output, so this test passes
            // or fails exactly when Country_Get does.
            Country_Get();
        }

        /// <summary>
        /// Search with Postal Code
        /// </summary>
        [TestMethod]
        public void SearchValidTest()
        {

            // Only CountryCode and PostalCode are read from this criteria object. It serves as a
            // holder for the two values passed to the formatter.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "GB";
            citySearch.PostalCode = "WC1V 7LE";
            Exception exception;
            // This overload returns an array of tuples. Each pairs a formatted postal code (Item1)
            // with the mask that produced it (Item2), as the output line below labels them.
            // Because the parameter is out, the provider has to assign exception on every normal
            // return.
            var searchResults = provider.EnsurePostalCodeinCorrectFormat(citySearch.CountryCode, citySearch.PostalCode, out exception);
            if (exception != null)
            {
                Assert.Fail(exception.Message);
            }

            // There is no assertion on the count or content of the results. An empty array passes
            // and simply prints nothing.
            foreach (var result in searchResults)
            {
                TestContext.WriteLine("PostalMask: {0} - Input: {1} - Output: {2}", result.Item2, citySearch.PostalCode, result.Item1);
            }

            // Second case. It reuses the same criteria object and exception variable; reaching
            // here means exception was null after the first call. Whatever candidates the
            // formatter derives are printed, not checked.
            citySearch.CountryCode = "LT";
            citySearch.PostalCode = "EE-12345";
            searchResults = provider.EnsurePostalCodeinCorrectFormat(citySearch.CountryCode, citySearch.PostalCode, out exception);
            if (exception != null)
            {
                Assert.Fail(exception.Message);
            }

            foreach (var result in searchResults)
            {
                TestContext.WriteLine("PostalMask: {0} - Input: {1} - Output: {2}", result.Item2, citySearch.PostalCode, result.Item1);
            }

        }

        /// <summary>
        /// State Test
        /// </summary>
        [TestMethod]
        public void State_Get()
        {
            Exception exception = null;

            // The parameterless overload returns states for all countries. Compare
            // State_Get_ByCountry at the end, which filters by country code.
            List<State> state = provider.State_Get(ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(state.Count > 0))
            {
                Assert.Fail();
            }

            // List.Find returns null when no state has code "TX". That case is only logged, so a
            // non-empty list without Texas still passes.
            State texas = state.Find(s => s.Code == "TX");
            if (texas != null)
                TestContext.WriteLine("Found Texas: {0} - {1}", texas.Code, texas.Name);
            else
                TestContext.WriteLine("Did NOT find Texas");

            TestContext.WriteLine("States: {0}", state.Count);

        }

        /// <summary>
        /// City By Country and PostalCode
        /// </summary>
        [TestMethod]
        public void City_GetByCountryAndPostalCode()
        {
            Exception exception = null;


            // Search by country and postal code only. Every other criteria field stays at its
            // default.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.PostalCode = "75068";

            // City_Get reports errors through ref exception like the other lookups. The returned
            // list must hold at least one city for the test to pass.
            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            // Each city is printed with its routing depot and its postal-aware flag. Neither value
            // is asserted, so a wrong depot would not fail the test.
            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City By Country and State Name
        /// </summary>
        [TestMethod]
        public void City_GetByCountryAndStateName()
        {
            Exception exception = null;


            // The state is given by full name in upper case here. The mixed-case "Texas" search in
            // City_GetByCountryStateNameZip uses the same field, so between them both letter cases
            // are tried.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceName = "TEXAS";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City by Country and City Name
        /// </summary>
        [TestMethod]
        public void City_GetByCountryCityNamePartial()
        {
            Exception exception = null;


            // A three-letter fragment is given as the city name. Results are only counted and
            // printed, so the test does not check how the returned names relate to the fragment.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.CityName = "PRO";


            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City by Country state and City Name
        /// </summary>
        [TestMethod]
        public void City_GetByCountryStateNameCityNamePartial()
        {
            Exception exception = null;


            // State name and city fragment are combined in one criteria object. The object is then
            // reused for a second, wider search.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceName = "TEXAS";
            citySearch.CityName = "PRO";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

            // Blanking the state name and searching again with the same object widens the query to
            // country plus city fragment. Reaching this line means exception is still null, so a
            // non-null value after the next call comes from that call.
            citySearch.StateProvinceName = "";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                // The second listing omits the postal-aware flag and shows only name and routing.
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
            }
        }

        /// <summary>
        /// City By Country and State Code Partial
        /// </summary>
        [TestMethod]
        public void City_GetByCountryStateCodeCityNamePartial()
        {
            Exception exception = null;


            // State code with a mixed-case fragment "Pro". The other partial-name tests use "PRO",
            // so both letter cases reach the provider.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.CityName = "Pro";


            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

            // StateProvinceName was never set in this test. Blanking it leaves StateProvinceCode
            // "TX" and the fragment in place, so the repeat search still carries the state code.
            citySearch.StateProvinceName = "";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
            }
        }

        /// <summary>
        /// City By Country and Postal Code, searched twice with the same criteria
        /// </summary>
        [TestMethod]
        public void SelectComboTest()
        {
            // Sets the static cache limit before searching. It is not reset afterwards, so later
            // tests in the same run also see 40.
            Models.Caching.MaxSearchCacheCount = 40;
            Exception exception = null;


            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "GB";
            citySearch.PostalCode = "B6 5HA";

            // The count is written before the exception check, so it reaches the log even when the
            // provider also reports an error.
            List<City> cities = provider.City_Get(citySearch, ref exception);
            TestContext.WriteLine("Cities: {0}", cities.Count);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }


            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
            }

            // The same criteria object is searched again, unchanged. Both calls must return at
            // least one city, so the repeat lookup under the cache limit set above must still
            // produce results.
            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
            }
        }

        /// <summary>
        /// Cache Test
        /// </summary>
        [TestMethod]
        public void CacheTest()
        {
            // Same static cache limit as SelectComboTest. Either test leaves it at 40 for whatever
            // runs after.
            Models.Caching.MaxSearchCacheCount = 40;
            Exception exception = null;
            

            CitySearchCriteria citySearch;

            // Five searches follow with the same country, state code and postal code. Each adds
            // one letter to the city fragment, from "Pro" to "Prosper", and then "Pro" is searched
            // again. A fresh criteria object is built each time, so matching searches share values
            // but never the same instance.
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Pro";

            List<City> cities = provider.City_Get(citySearch, ref exception);



            // Second step of the sequence, "Pros": one letter longer than the first fragment, with
            // all other fields equal.
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Pros";

            List<City> cities2 = provider.City_Get(citySearch, ref exception);


            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Prosp";

            List<City> cities3 = provider.City_Get(citySearch, ref exception);

            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Prospe";

            List<City> cities4 = provider.City_Get(citySearch, ref exception);

            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Prosper";

            List<City> cities5 = provider.City_Get(citySearch, ref exception);

            // Repeats the very first criteria after four different searches, with 40 as the cache
            // limit.
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Pro";

            List<City> cities1 = provider.City_Get(citySearch, ref exception);

            // Exception is checked once, after all six calls. The count and output below cover
            // only the first result list, cities.
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City By Country and State Code PostalCode Partial
        /// </summary>
        [TestMethod]
        public void City_GetByCountryStateCodePostalCodeCityNamePartial()
        {
            Exception exception = null;


            // All four criteria are set here: country, state code, postal code and city fragment.
            // This is the same combination as the first search in CacheTest.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Pro";


            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City By Portugal with Postal Code with hyphen
        /// </summary>
        [TestMethod]
        public void City_GetByCountryPostalCodeWithHyphen()
        {
            Exception exception = null;


            // The postal code keeps its hyphen as typed. The search must still return at least one
            // city for it.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "PT";
            citySearch.PostalCode = "4440-290";


            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City By Ireland with Postal Code
        /// </summary>
        [TestMethod]
        public void City_GetByCountryPostalCode()
        {
            Exception exception = null;


            // Ireland case. The same country and postal code are used by both
            // EnsurePostalCodeinCorrectFormat tests below.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "IE";
            citySearch.PostalCode = "OY19052";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// Postal code format check for Ireland (Obsolete)
        /// </summary>
        [TestMethod]
        [Obsolete]
        public void EnsurePostalCodeinCorrectFormat_Test_Obsolete()
        {
            Exception exception = null;

            // Filled by the provider through ref. It starts empty and is printed only when no
            // exception came back.
            string postalMask = "";

            string countryCode = "IE";
            string postalcode = "OY19052";

            TestContext.WriteLine("Test to Ensure PostalCode in Correct Format (Obsolete Version");
            TestContext.WriteLine("Country: {0}, PostalCode In: {1}", countryCode, postalcode);

            // The older overload returns a single formatted postal code and passes back a single
            // mask through ref, unlike the array form used in the other formatting tests.
            string resultPostalCode = provider.EnsurePostalCodeinCorrectFormat(countryCode, postalcode, ref postalMask, ref exception);
            if (exception != null)
            {
                Assert.Fail(exception.Message);
            }
            else
            {
                TestContext.WriteLine("Postal code Out: {0}, PostalMask Found: {1}", resultPostalCode, postalMask);
            }

        }

        /// <summary>
        /// Postal code format check for Ireland
        /// </summary>
        [TestMethod]
        public void EnsurePostalCodeinCorrectFormat_Test()
        {
            Exception exception = null;

            string postalMask = "";

            string countryCode = "IE";
            string postalcode = "OY19052";

            TestContext.WriteLine("Test to Ensure PostalCode in Correct Format (Obsolete Version");
            TestContext.WriteLine("Country: {0}, PostalCode In: {1}", countryCode, postalcode);

            // The newer overload returns every candidate formatting as (postal code, mask) pairs,
            // so one input can yield several outputs.
            Tuple<string, string>[] postalCodeInformation = provider.EnsurePostalCodeinCorrectFormat(countryCode, postalcode, out exception);
            if (exception != null)
            {
                Assert.Fail(exception.Message);
            }
            else
            {
                // An empty array is logged but is not a failure. Only a reported exception fails
                // this test.
                if (postalCodeInformation.Length == 0)
                {
                    TestContext.WriteLine("No Postal Code Information Found!");
                }
                else
                {
                    foreach (Tuple<string, string> postalCode in postalCodeInformation)
                    {
                        TestContext.WriteLine("Postal code Out: {0}, PostalMask Found: {1}", postalCode.Item1, postalCode.Item2);
                    }
                }
            }

        }

        /// <summary>
        /// City test by country and postal code
        /// City test by country and state
        /// City test by country and city
        /// City test by country, state and postal code
        /// City test by country, state, postal code and city
        /// </summary>
        [TestMethod]
        public void City_Get()
        {
            Exception exception = null;


            // One criteria object serves the first scenario. Each later scenario replaces it with
            // a new one, so no field set for an earlier search carries into the next.
            CitySearchCriteria citySearch = new CitySearchCriteria();


            TestContext.WriteLine("Test by Country Code and Postal Code Only");
            citySearch.CountryCode = "US";
            citySearch.PostalCode = "75068";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);
            // Long lists are cut to the first four for output only. For example, with 10 cities
            // the log shows "Cities: 10", then "Truncating List....", then four cities. The count
            // was asserted before the cut, so truncation never changes pass or fail.
            if (cities.Count > 4)
            {
                cities = cities.Take(4).ToList();
                TestContext.WriteLine("Truncating List....");
            }

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }


            TestContext.WriteLine("");
            TestContext.WriteLine("Test by Country Code and State Code Only");
            // A new object rather than reuse: PostalCode from the first scenario would otherwise
            // still be set alongside the state code.
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);
            if (cities.Count > 4)
            {
                cities = cities.Take(4).ToList();
                TestContext.WriteLine("Truncating List....");
            }

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

            TestContext.WriteLine("");
            TestContext.WriteLine("Test by Country Code and City Name Partial Only");
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.CityName = "Pro";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);
            if (cities.Count > 4)
            {
                cities = cities.Take(4).ToList();
                TestContext.WriteLine("Truncating List....");
            }

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

            TestContext.WriteLine("");
            // State code with postal code 75068, the same code used in the country-and-postal-code
            // scenario, so the two result counts can be compared in the log.
            TestContext.WriteLine("Test by Country Code, State Code and Postal Code");
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75068";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);
            if (cities.Count > 4)
            {
                cities = cities.Take(4).ToList();
                TestContext.WriteLine("Truncating List....");
            }

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

            TestContext.WriteLine("");
            TestContext.WriteLine("Test by Country Code, State Code, Postal Code and City Name Partial");
            // The last scenario sets all four fields, with postal code 75078 and fragment "Pro",
            // matching City_GetByCountryStateCodePostalCodeCityNamePartial.
            citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";
            citySearch.CityName = "Pro";

            cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);
            if (cities.Count > 4)
            {
                cities = cities.Take(4).ToList();
                TestContext.WriteLine("Truncating List....");
            }

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

        }

        /// <summary>
        /// City By Country, State Name and Postal Code
        /// </summary>
        [TestMethod]
        public void City_GetByCountryStateNameZip()
        {
            Exception exception = null;


            // State by its mixed-case full name, together with a postal code. Compare this with
            // the upper-case "TEXAS" searches above.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceName = "Texas";
            citySearch.PostalCode = "75068";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }
        }

        /// <summary>
        /// City By Country, State Code and Postal Code
        /// </summary>
        [TestMethod]
        public void City_GetByCountryStateCodeZip()
        {
            Exception exception = null;


            // State code with postal code 75078 and no city fragment. It is the same as
            // CacheTest's criteria minus the name.
            CitySearchCriteria citySearch = new CitySearchCriteria();
            citySearch.CountryCode = "US";
            citySearch.StateProvinceCode = "TX";
            citySearch.PostalCode = "75078";

            List<City> cities = provider.City_Get(citySearch, ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(cities.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("Cities: {0}", cities.Count);

            foreach (var city in cities)
            {
                TestContext.WriteLine("{0} - Routing: {1}", city.CityName, city.DomDestinationDepotAlpha);
                TestContext.WriteLine("{0} - Country Postal Aware: {1}", city.CityName, city.IsCountryPostalAware);
            }

        }


        /// <summary>
        /// State Get by Country
        /// </summary>
        [TestMethod]
        public void State_Get_ByCountry()
        {
            Exception exception = null;

            // The State_Get overload filtered by country code "CA". As with the unfiltered
            // version, only a non-empty list is required.
            List<State> state = provider.State_Get("CA", ref exception);
            if (exception != null)
                Assert.Fail(exception.Message);

            if (!(state.Count > 0))
            {
                Assert.Fail();
            }

            TestContext.WriteLine("States: {0}", state.Count);
        }

        #endregion
    }
}

/*
 * Reads and writes the country, state and city tables of a location database through an Entity
 * Framework context, and maps each row to a business object for callers. Every public method opens
 * its own LocationEntities context over a new connection built from the system-level settings
 * loaded in the constructor, so no context or change tracking is shared between calls. Writes
 * announce themselves through FireDatabaseEvent, which queues a DatabaseUpdateEvent on the WPF
 * dispatcher, and many also publish a StatusDialogUpdate tagged with JobUpdateGUID. Country_Get
 * seeds the country and state catalogs through PopulateInitialCatalog when it finds no countries.
 * Cities without a postal code are stored under the ZIP_UNAWARE marker, which the explicit
 * interface members write and read and which the city Format turns back into an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using LinqKit;
using LinqKit.Core;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The second interface's members are implemented explicitly, so they are reached only through
    /// an ILocationProviderNonpostalAwareCityNames reference, and its City_GetByCountry differs
    /// from the public method of the same name.
    /// </summary>
    public class LocationProvider : ILocationProvider, ILocationProviderNonpostalAwareCityNames
    {
        /// <summary>
        /// Backing field for JobUpdateGUID; it is copied into every StatusDialogUpdate message so
        /// listeners can tell which job a progress line belongs to. The bulk city deletes publish
        /// progress only when it is non-empty, while the other writers publish whatever value it
        /// holds, including null.
        /// </summary>
        private string _GUID;
        public string JobUpdateGUID 
        {
            get { return _GUID; }
            set { _GUID = value; }
        }
        private string _connectionString;
        private string _provider;
        private Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator;
        /// <summary>
        /// Marker stored in City.PostalCode for cities kept without a postal code; the city Format
        /// maps it back to an empty string so callers of the read methods do not see it.
        /// </summary>
        public const string unaware = "ZIP_UNAWARE";

        /// <summary>
        /// Loads the provider name and connection string once, at system level; every later
        /// connection is built from these two stored values, so a settings change is not seen until
        /// a new instance is created.
        /// </summary>
        public LocationProvider(Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator)
        {
          
            DatabaseConnection s1 = new DatabaseConnection();
            s1.Load(SettingsImplementationLevel.System, "");
            _eventaggregator = eventaggregator;




            _connectionString = s1.ConnectionString;
            _provider = s1.Provider;
        }

        private void FireDatabaseEvent(string DatabaseName, object item, DatabaseAction action)
        {
            try
            {
                // With no aggregator the database event is skipped entirely, which lets the
                // provider run without an event system for these notifications.
                if (_eventaggregator == null) return;
                DatabaseUpdatePayload dbupdatepayload = new DatabaseUpdatePayload();
                dbupdatepayload.Action = action;
                dbupdatepayload.DatabaseName = DatabaseName;
                dbupdatepayload.Item = item;
                // BeginInvoke returns at once, so subscribers run later on the UI thread, after
                // the calling method has moved on and possibly after its context is disposed. If
                // Application.Current is null, as outside a WPF application, the resulting
                // exception is caught below and the event is dropped without affecting the write.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(dbupdatepayload);
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each read of this property creates a new, unopened DbConnection from the configured
        /// provider factory; every method reads it once per context it opens, so connections are
        /// not shared between calls.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                // GetFactory throws if the provider invariant name loaded in the constructor is
                // not registered, and that exception reaches whichever method asked for the
                // connection.
                DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(_provider);
                DbConnection con = dbProviderFactory.CreateConnection();
                con.ConnectionString = _connectionString;
                return con;
            }

        }




        /// <summary>
        /// Returns every country mapped through the country Format. If the first read finds no
        /// rows, the catalog is seeded and the table is read again with a second context, because
        /// the first one was disposed when its using block ended. If the seeded table is still
        /// empty, the empty list is returned with no further attempt.
        /// </summary>
        public List<BusinessObjects.Country> Country_Get()
        {
            List<BusinessObjects.Country> countrylist = new List<BusinessObjects.Country>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.Country> eFDBCountries = entities.Countries.ToList();
                foreach (PriraVik.Data.SQLProvider.Country c in eFDBCountries)
                {
                    countrylist.Add(Format(c));
                }
            }

            // Seeding is triggered only by a completely empty table; a table holding even one
            // country is returned as it is and never topped up.
            if (countrylist.Count == 0)
            {
                // Seeding deletes and re-inserts both countries and states, so any state rows
                // present despite the empty country table are replaced by the built-in list.
                PopulateInitialCatalog();
                using (LocationEntities entities = new LocationEntities(Connection))
                {
                    List<PriraVik.Data.SQLProvider.Country> eFDBCountries = entities.Countries.ToList();
                    foreach (PriraVik.Data.SQLProvider.Country c in eFDBCountries)
                    {
                        countrylist.Add(Format(c));
                    }
                }
            }
            return countrylist;
        }

        public void Country_Insert(BusinessObjects.Country c)
        {
            // An empty message means success; any text is turned into an Exception only after the
            // using block has closed the context.
            string errorMessage = "";
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                // The duplicate test relies on the database's equality for the Code column;
                // inserting 'US' a second time sets the 'already exists' message and nothing is
                // added.
                if (entities.Countries.Count(k => k.Code == c.Code) > 0)
                    errorMessage = "Country code already exists in the database.";
                else
                {
                    PriraVik.Data.SQLProvider.Country f = new Data.SQLProvider.Country();
                    f.CityStateLookup = c.ZipCityLookup;
                    f.Name = c.Name;
                    f.Code = c.Code;
                    // Postal format and length are copied only when ZipCityLookup is true, and
                    // then c.PostalAware must be set because its members are read; otherwise those
                    // columns keep their defaults.
                    if (c.ZipCityLookup)
                    {
                        f.PostalCodeFormat = c.PostalAware.Format;
                        f.PostalCodeLength = c.PostalAware.MaxLength;
                    }
                    entities.Countries.Add(f);
                    // The row is saved before any notification, so a failing SaveChanges
                    // propagates to the caller and no event or status message is sent.
                    entities.SaveChanges();
                    FireDatabaseEvent("COUNTRY", f, DatabaseAction.Insert);
                    // Published directly rather than through the dispatcher, so status listeners
                    // run on the calling thread before this method returns.
                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Inserting: " + c.Name });

                }
            }
            if (errorMessage.Length > 0)
                throw (new Exception(errorMessage));
        }

        /// <summary>
        /// Finds the country by code and overwrites its name, lookup flag and, when lookup is on,
        /// postal format and length. Because the code is the lookup key, the code itself cannot be
        /// changed here; assigning it back leaves it as it was. A missing code produces 'Country
        /// does not exist in the database', thrown after the context is disposed. Unlike insert, no
        /// status message is published.
        /// </summary>
        public void Country_Update(BusinessObjects.Country c)
        {
            string errorMessage = "";
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                if (entities.Countries.Count(k => k.Code == c.Code) < 1)
                    errorMessage = "Country does not exist in the database";
                else
                {
                    // Single throws if more than one row shares the code; the Count test above
                    // only rules out zero matches.
                    PriraVik.Data.SQLProvider.Country f = entities.Countries.Single(k => k.Code == c.Code);
                    f.CityStateLookup = c.ZipCityLookup;
                    f.Name = c.Name;
                    f.Code = c.Code;
                    // When lookup is switched off, the previous postal format and length stay in
                    // the row, and the country Format still reports PostalAware as enabled while
                    // the length is non-null.
                    if (c.ZipCityLookup)
                    {
                        f.PostalCodeFormat = c.PostalAware.Format;
                        f.PostalCodeLength = c.PostalAware.MaxLength;
                    }
                    entities.SaveChanges();
                    FireDatabaseEvent("COUNTRY", f, DatabaseAction.Update);
                }
            }
            if (errorMessage.Length > 0)
                throw (new Exception(errorMessage));

        }

        /// <summary>
        /// Removes every row with the given code and saves once at the end, so the removals commit
        /// together or SaveChanges throws and none do. Events and status messages go out inside the
        /// loop, before the save. An unknown code finds no rows, so nothing happens and no error is
        /// raised.
        /// </summary>
        public void Country_Delete(string code)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.Country> eFDBCountries = entities.Countries.Where(k => k.Code == code).ToList();
                foreach (PriraVik.Data.SQLProvider.Country f in eFDBCountries)
                {
                    entities.Countries.Remove(f);
                    FireDatabaseEvent("COUNTRY", f, DatabaseAction.Delete);
                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Deleting: " + f.Name });
                }
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Unlike Country_Delete, saves after each removal, so a country whose delete fails does
        /// not block the others. The failing row simply stays in the table and no error reaches the
        /// caller. A delete event is queued for every country, including ones whose save then
        /// fails.
        /// </summary>
        public void Country_DeleteAll()
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {

                List<PriraVik.Data.SQLProvider.Country> eFDBCountries = entities.Countries.ToList();
                foreach (PriraVik.Data.SQLProvider.Country f in eFDBCountries)
                {
                    try
                    {
                        entities.Countries.Remove(f);
                        FireDatabaseEvent("COUNTRY", f, DatabaseAction.Delete);
                        entities.SaveChanges();
                    }
                    catch (Exception)
                    {
                        // Resetting the entry to Unchanged takes it out of the Deleted state;
                        // otherwise every later SaveChanges in this loop would try the same delete
                        // again and fail on it.
                        entities.Entry(f).State = System.Data.Entity.EntityState.Unchanged;
                    }
                }

            }
        }

        /// <summary>
        /// Maps a database country to the business object, upper-casing the code, so a stored 'us'
        /// is returned as 'US'. PostalAware is created in both branches, so callers need not test
        /// it for null. Enabled depends only on whether PostalCodeLength has a value, not on
        /// CityStateLookup: a row with lookup on but no length comes back disabled, and a row with
        /// lookup off but a length comes back enabled.
        /// </summary>
        private BusinessObjects.Country Format(PriraVik.Data.SQLProvider.Country c)
        {

            BusinessObjects.Country c1 = new BusinessObjects.Country();
            c1.Code = c.Code.ToUpper();
            c1.Name = c.Name;
            c1.ZipCityLookup = c.CityStateLookup;
            if (c.PostalCodeLength != null)
            {
                c1.PostalAware = new PostalAware();
                c1.PostalAware.Enabled = true;
                c1.PostalAware.Format = c.PostalCodeFormat;
                if (c.PostalCodeLength != null)
                    c1.PostalAware.MaxLength = c.PostalCodeLength.Value;
            }
            else
            {
                c1.PostalAware = new PostalAware();
                c1.PostalAware.Enabled = false;

            }
            return c1;
        }

        #region State

        /// <summary>
        /// Removes all states of one country code and saves once, so the deletions commit together.
        /// A delete event is queued per state before the save, and no status messages are
        /// published. The country code is compared exactly, with no trimming or case change.
        /// </summary>
        public void State_Delete(string country)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.State> FdxStates = entities.States.Where(k => k.CountryCode == country).ToList();
                foreach (PriraVik.Data.SQLProvider.State state in FdxStates)
                {
                    entities.States.Remove(state);
                    FireDatabaseEvent("STATE", state, DatabaseAction.Delete);
                }
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Loads every state and removes them in a single SaveChanges; if that save fails no state
        /// is deleted, in contrast with the per-row saves of Country_DeleteAll.
        /// </summary>
        public void State_DeleteAll()
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {

                List<PriraVik.Data.SQLProvider.State> eFDBSTates = entities.States.ToList();
                foreach (PriraVik.Data.SQLProvider.State s in eFDBSTates)
                {
                    entities.States.Remove(s);
                    FireDatabaseEvent("STATE", s, DatabaseAction.Delete);
                }
                entities.SaveChanges();

            }
        }

        /// <summary>
        /// Deletes by database ID; an unknown ID matches nothing and the method does nothing.
        /// Unlike the by-country overload, it also publishes a status message for each state
        /// removed.
        /// </summary>
        public void State_Delete(int id)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.State> eFDBSTates = entities.States.Where(k => k.ID == id).ToList();
                foreach (PriraVik.Data.SQLProvider.State s in eFDBSTates)
                {
                    entities.States.Remove(s);
                    FireDatabaseEvent("STATE", s, DatabaseAction.Delete);
                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Deleting: " + s.Name });
                }
                entities.SaveChanges();
            }

        }

        /// <summary>
        /// Returns every state of every country in the order the database returns them; no sorting
        /// is applied.
        /// </summary>
        public List<BusinessObjects.State> State_Get()
        {
            List<BusinessObjects.State> stlist = new List<BusinessObjects.State>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.State> eFDBStates = entities.States.ToList();
                foreach (PriraVik.Data.SQLProvider.State st in eFDBStates)
                {
                    stlist.Add(Format(st));
                }
            }
            return stlist;
        }

        /// <summary>
        /// Returns the states whose CountryCode equals the argument as given, with no trimming or
        /// case change, so whether ' mx' matches 'MX' is left to the database comparison.
        /// </summary>
        public List<BusinessObjects.State> State_Get(string country)
        {
            List<BusinessObjects.State> stlist = new List<BusinessObjects.State>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                List<PriraVik.Data.SQLProvider.State> eFDBSTates = entities.States.Where(k => k.CountryCode == country).ToList();
                foreach (PriraVik.Data.SQLProvider.State s in eFDBSTates)
                {
                    stlist.Add(Format(s));
                }
            }
            return stlist;
        }

        public void State_Insert(BusinessObjects.State s)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                // Uniqueness is on code plus country, so the same code under different countries
                // is allowed; the seed list relies on this, with BC stored for both MX and CA. The
                // throw happens inside the using block, before anything is added or published.
                if (entities.States.Count(k => k.Code == s.Code && k.CountryCode == s.CountryCode) > 0)
                    throw (new Exception("State code already exists for the country, please update instead"));
                PriraVik.Data.SQLProvider.State ss = new Data.SQLProvider.State()
                {
                    Code = s.Code,
                    Name = s.Name,
                    CountryCode = s.CountryCode
                };
                entities.States.Add(ss);
                entities.SaveChanges();
                FireDatabaseEvent("STATE", ss, DatabaseAction.Insert);
                // The status message is published after a successful save, on the calling thread.
                _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Inserting: " + s.Name });
            }
        }

        /// <summary>
        /// Requires exactly one row with the given code and country, otherwise throws; because both
        /// fields are also the lookup keys, only Name can actually change. Unlike Country_Update,
        /// the event is queued before SaveChanges is called.
        /// </summary>
        public void State_Update(BusinessObjects.State s)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {

                if (entities.States.Count(k => k.Code == s.Code && k.CountryCode == s.CountryCode) != 1)
                    throw (new Exception("State/Country pair does not exist in the database."));

                // The Count check above already guaranteed exactly one match, so Single cannot
                // fail here on that account.
                PriraVik.Data.SQLProvider.State ss = entities.States.Single(k => k.Code == s.Code && k.CountryCode == s.CountryCode);
                ss.Code = s.Code;
                ss.Name = s.Name;
                ss.CountryCode = s.CountryCode;
                FireDatabaseEvent("STATE", ss, DatabaseAction.Update);
                entities.SaveChanges();

            }
        }

        #endregion

        #region City
        /// <summary>
        /// Adds one city row. The state link is set only when a state with that code exists for the
        /// same country; otherwise the city is stored without one. When cscp.State is null the
        /// method puts an empty State on the caller's object, which the status message then reads,
        /// so the caller sees its argument changed.
        /// </summary>
        public void City_Insert(CityStateCountryPair cscp)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                City c = new Data.SQLProvider.City();

                // cscp.Country is required; its Code becomes the city's country code as given,
                // with no trimming or case change, unlike the postal code below.
                c.CountryCode = cscp.Country.Code;
                if (cscp.State == null)
                {
                    c.State = null;
                    cscp.State = new BusinessObjects.State();
                }
                else
                {
                    // The state lookup is limited to the city's own country; if no row matches,
                    // c.State and c.StateCode stay unset and the city is saved with no state link.
                    List<PriraVik.Data.SQLProvider.State> states = entities.States.Where(k => k.Code == cscp.State.Code && k.CountryCode == cscp.Country.Code).ToList();
                    if (states != null)
                        if (states.Count > 0)
                        {
                            c.State = states[0];
                            c.StateCode = states[0].Code;
                        }
                }

                // Postal codes are trimmed and upper-cased before storage, so ' k1a 0b1 ' is saved
                // as 'K1A 0B1', and null becomes an empty string. ZIP_UNAWARE passes through
                // unchanged because it is already trimmed upper-case text.
                if (cscp.PostalCode == null)
                    c.PostalCode = "";
                else
                    c.PostalCode = cscp.PostalCode.Trim().ToUpper();
                c.Name = cscp.CityName;
                entities.Cities.Add(c);
                // Both notifications go out before SaveChanges, so if the save fails the exception
                // reaches the caller after listeners have already been told.
                FireDatabaseEvent("CITY", c, DatabaseAction.Insert);
                // cscp.State is non-null at this point because of the replacement above; with a
                // state code that matched nothing, the message still shows the caller's code even
                // though no link was stored.
                _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Inserting: " + cscp.CityName + ", " + cscp.PostalCode + " " + cscp.State.Code + " " + cscp.Country.Code });
                entities.SaveChanges();

            }
        }

        /// <summary>
        /// Overwrites the country, name and postal code of the city with this ID, and its state
        /// code when one is given. Only StateCode is set, without looking the state up the way
        /// City_Insert does. Any exception, including Single finding no row, is caught and dropped,
        /// so a missing ID or a failed save ends quietly with no event.
        /// </summary>
        public void City_Update(CityStateCountryPair cscp, int id)
        {

            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    City c = entities.Cities.Single(k => k.ID == id);
                    c.CountryCode = cscp.Country.Code;
                    // A null State or null State.Code leaves the stored state code as it was, so
                    // this method cannot clear a city's state.
                    if (cscp.State != null && cscp.State.Code != null)
                        c.StateCode = cscp.State.Code;

                    // Same normalization as City_Insert, so a postal code updated here matches the
                    // exact-match lookups: null becomes empty and other values are trimmed and
                    // upper-cased.
                    if (cscp.PostalCode == null)
                        c.PostalCode = "";
                    else

                        c.PostalCode = cscp.PostalCode.Trim().ToUpper();
                    c.Name = cscp.CityName;
                    entities.SaveChanges();
                    FireDatabaseEvent("CITY", c, DatabaseAction.Update);

                }
                catch (Exception)
                {


                }

            }

        }

        /// <summary>
        /// Deletes every city with one raw SQL statement that bypasses change tracking, so no
        /// per-city events or status messages are sent. A failure is caught and its message is kept
        /// only in a local variable, so the caller is not told.
        /// </summary>
        public void City_DeleteAll()
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    // The condition 1=1 matches every row; the statement depends on the table
                    // being named Cities in the database.
                    var query = "Delete From Cities where 1=1";
                    entities.Database.ExecuteSqlCommand(query);

                }
                catch (Exception e)
                {
                    String err = "";
                    err = e.Message;

                }
                // Nothing is tracked in this context, so this save has no changes to write.
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes one country's cities in batches of up to 200: each pass queries the next
        /// matching rows, removes them and saves, so each save stays bounded in size. For 450
        /// cities the passes remove 200, 200 and 50, and a fourth query finds none and ends the
        /// loop. Because each batch is saved before the next query, removed rows are not returned
        /// again.
        /// </summary>
        public void City_DeleteAll(string country)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    bool doit = true;
                    while (doit)
                    {
                        // The batch query is run here and again for the foreach; both see the same
                        // rows because nothing is saved between them.
                        IQueryable<City> city = entities.Cities.Where(k => k.CountryCode == country).Take(200);
                        List<City> cities = city.ToList();
                        // The loop stops as soon as a batch comes back empty.
                        if (cities == null)
                            doit = false;
                        else if (cities.Count == 0)
                            doit = false;
                        else
                        {
                            foreach (City c1 in city.ToList())
                            {
                                // The line appears only where a console is attached to the
                                // process.
                                Console.WriteLine("Delete: " + c1.Name);
                                entities.Cities.Remove(c1);
                                FireDatabaseEvent("CITY", c1, DatabaseAction.Delete);

                                // Progress messages are sent only when a job GUID has been set;
                                // delete events are queued either way.
                                if (_GUID != null && _GUID != "")
                                {
                                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Deleting: " + c1.Name });
                                }
                            }
                            entities.SaveChanges();
                        }
                    }
                }
                catch (Exception)
                {
                }
                // This save writes removals left pending if an exception stopped the loop
                // mid-batch; if it fails again, that exception is outside the try and reaches the
                // caller.
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Same batching as the country overload, limited to one state code within the country; the
        /// state is matched on the city's own StateCode column rather than the linked State row.
        /// </summary>
        public void City_DeleteAll(string country, string state)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    bool doit = true;
                    while (doit)
                    {
                        IQueryable<City> city = entities.Cities.Where(k => k.CountryCode == country && k.StateCode == state).Take(200);
                        List<City> cities = city.ToList();
                        if (cities == null)
                            doit = false;
                        else if (cities.Count == 0)
                            doit = false;
                        else
                        {
                            foreach (City c1 in city.ToList())
                            {
                                Console.WriteLine("Delete: " + c1.Name);
                                entities.Cities.Remove(c1);
                                FireDatabaseEvent("CITY", c1, DatabaseAction.Delete);
                                if (_GUID != null && _GUID != "")
                                {
                                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Deleting: " + c1.Name });
                                }

                            }
                            entities.SaveChanges();
                        }
                    }
                }
                catch (Exception)
                {


                }
                entities.SaveChanges();
            }

        }

        /// <summary>
        /// Same batching, narrowed to one postal code within a country and state; the postal code
        /// is compared as given, so it must already be in the stored trimmed, upper-case form.
        /// </summary>
        public void City_DeleteAll(string country, string state, string zip)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    bool doit = true;
                    while (doit)
                    {
                        IQueryable<City> city = entities.Cities.Where(k => k.CountryCode == country && k.StateCode == state && k.PostalCode == zip).Take(200);
                        List<City> cities = city.ToList();
                        if (cities == null)
                            doit = false;
                        else if (cities.Count == 0)
                            doit = false;
                        else
                        {
                            foreach (City c1 in city.ToList())
                            {
                                Console.WriteLine("Delete: " + c1.Name);
                                entities.Cities.Remove(c1);
                                FireDatabaseEvent("CITY", c1, DatabaseAction.Delete);
                                if (_GUID != null && _GUID != "")
                                {
                                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = this._GUID, Message = "Deleting: " + c1.Name });
                                }
                            }
                            entities.SaveChanges();
                        }
                    }

                }
                catch (Exception)
                {
                }

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the city with this ID and saves; the delete event is queued only after a
        /// successful save.
        /// </summary>
        public void City_Delete(int id)
        {
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    // Single throws when the ID is unknown; the catch below turns that into a
                    // silent no-op.
                    City c = entities.Cities.Single(k => k.ID == id);
                    entities.Cities.Remove(c);
                    entities.SaveChanges();
                    FireDatabaseEvent("CITY", c, DatabaseAction.Delete);
                }
                catch (Exception)
                {
                }
                
                // Retries whatever removal is still pending after a failed save; an exception from
                // this call is outside the try and does reach the caller.
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Returns a list rather than a single item: empty when the ID is unknown or the query
        /// fails, otherwise the matching city mapped through the city Format.
        /// </summary>
        public List<CityStateCountryPair> City_Get(int id)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    IQueryable<City> city = entities.Cities.Where(k => k.ID == id);
                    foreach (City c in city)
                        cscp.Add(Format(c));
                }
                catch (Exception)
                {
                }
            }
            return cscp;
        }

        /// <summary>
        /// Builds a LinqKit predicate that starts as true and adds one AND clause per non-empty
        /// filter: case-insensitive equality for country and state, and case-insensitive substring
        /// matches for postal code and city name. With the default country, City_Get('spring', '',
        /// 'il') returns every US city in state IL whose name contains SPRING. Passing empty
        /// strings for every argument returns all cities. Any exception is caught and whatever has
        /// been collected so far is returned.
        /// </summary>
        public List<CityStateCountryPair> City_Get(string cityName, string postalCode = "", string state = "", string country = "US")
        {

            var predicate = PredicateBuilder.True<PriraVik.Data.SQLProvider.City>();
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {

                    // Nulls become empty strings so a missing filter and an empty one are treated
                    // alike. A whitespace-only filter is not empty: after Trim it becomes a
                    // Contains('') clause that matches every non-null column, or an equality
                    // clause that matches only empty codes.
                    if (country == null)
                        country = "";
                    if (state == null)
                        state = "";
                    if (postalCode == null)
                        postalCode = "";
                    if (cityName == null)
                        cityName = "";



                    if (country != "")
                    {
                        // Both sides are upper-cased, so the match ignores case whatever the
                        // column collation; only the argument is trimmed, so stored codes with
                        // surrounding spaces will not match.
                        predicate = predicate.And(e => e.CountryCode.ToUpper() == country.ToUpper().Trim());
                    }

                    if (state != "")
                    {
                        predicate = predicate.And(e => e.StateCode.ToUpper() == state.ToUpper().Trim());
                    }

                    if (postalCode != "")
                    {
                        // Contains makes this a partial match: '606' finds every postal code
                        // containing 606 anywhere, not only at the start.
                        predicate = predicate.And(e => e.PostalCode.ToUpper().Contains(postalCode.ToUpper().Trim()));
                    }

                    if (cityName != "")
                    {
                        // City names are matched by substring as well, so 'ORK' finds both York
                        // and New York.
                        predicate = predicate.And(e => e.Name.ToUpper().Contains(cityName.ToUpper().Trim()));
                    }
                    String sql = "";
                    // While the query runs, the log callback keeps the last SQL text containing
                    // 'select' in the local sql; that value is not returned.
                    entities.Database.Log = (s => 
                    {
                        if (s.ToLower().Contains("select"))
                        {
                            sql = s;
                        }
                    });
                    // AsExpandable lets LinqKit expand the invoked sub-expressions built by
                    // PredicateBuilder into one expression that Entity Framework can translate to
                    // SQL.
                    List<City> citylist = (entities.Cities.AsExpandable().Where(predicate).ToList());
                    
                    foreach (City c in citylist)
                        cscp.Add(Format(c));
                }
                catch (Exception)
                {
                }
            }
            return cscp;
        }


        /// <summary>
        /// True for null, empty or whitespace-only text: '  ' gives true and ' a ' gives false.
        /// </summary>
        bool empty(String s)
        {
            if (s == null || s.Trim() == "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Exact lookup on all three keys after trimming and upper-casing each argument, so (' us',
        /// 'ny ', '10001') searches for US, NY and 10001. The state is matched through the linked
        /// State row's Code, so a city saved without a state link is not matched even when the
        /// state argument is empty. Any failure is caught and the matches collected so far are
        /// returned.
        /// </summary>
        public List<CityStateCountryPair> City_Get(string country, string state, string postalCode)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    if (country == null)
                        country = "";
                    if (state == null)
                        state = "";
                    if (postalCode == null)
                        postalCode = "";
                    country = country.Trim().ToUpper();
                    state = state.Trim().ToUpper();
                    postalCode = postalCode.Trim().ToUpper();
                    // The normalized locals are captured by the query and sent as parameters, so
                    // the stored values must already be trimmed upper case, which City_Insert
                    // ensures for postal codes.
                    IQueryable<City> city = entities.Cities.Where(k =>
                        k.CountryCode == country
                        && k.PostalCode == postalCode
                        && k.State.Code == state);
                    foreach (City c in city)
                        cscp.Add(Format(c));
                }
                catch (Exception)
                {
                }
            }
            return cscp;
        }

        /// <summary>
        /// Returns every city of one country, compared as given with no trimming or case change, in
        /// database order. This public version includes cities stored with ZIP_UNAWARE, which the
        /// city Format reports with an empty postal code.
        /// </summary>
        public List<CityStateCountryPair> City_GetByCountry(string country)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    IQueryable<City> city = entities.Cities.Where(k => k.CountryCode == country);
                    foreach (City c in city)
                        cscp.Add(Format(c));
                }
                catch (Exception)
                {
                }
            }
            return cscp;

        }

        /// <summary>
        /// Exact postal-code match across all countries with no normalization of the argument, so
        /// the same code used in two countries returns cities from both.
        /// </summary>
        public List<CityStateCountryPair> City_GetByZip(string zipCode)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    IQueryable<City> city = entities.Cities.Where(k => k.PostalCode == zipCode);
                    foreach (City c in city)
                        cscp.Add(Format(c));
                }
                catch (Exception)
                {
                }
            }
            return cscp;
        }

        /// <summary>
        /// Trims and upper-cases both arguments before an exact match, so ' k1a 0b1' with 'ca'
        /// finds 'K1A 0B1' in 'CA'. A null argument throws inside the try and produces an empty
        /// list; the message is kept only in a local variable.
        /// </summary>
        public List<BusinessObjects.CityStateCountryPair> City_GetByZip(string zipCode, string country)
        {
            List<BusinessObjects.CityStateCountryPair> list = new List<BusinessObjects.CityStateCountryPair>();
            string s = "";
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    zipCode = zipCode.Trim().ToUpper();
                    country = country.Trim().ToUpper();

                    // The query is materialized with ToList before mapping, so the database read
                    // is finished before any Format call runs.
                    IQueryable<PriraVik.Data.SQLProvider.City> citylist = entities.Cities.Where(a => a.CountryCode == country && a.PostalCode == zipCode);
                    foreach (PriraVik.Data.SQLProvider.City city in citylist.ToList())
                    {
                        list.Add(Format(city));
                    }
                }
                catch (Exception ex)
                {
                    s = ex.Message.ToString();
                }
            }
            return list;
        }

        /// <summary>
        /// Matches the country code directly and the state through the linked State row, with no
        /// normalization of either argument; cities without a state link are never returned.
        /// </summary>
        public List<BusinessObjects.CityStateCountryPair> City_GetByState(string country, string state)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    IQueryable<PriraVik.Data.SQLProvider.City> citys = entities.Cities.Where(k => k.CountryCode == country && k.State.Code == state);
                    foreach (City c in citys)
                        cscp.Add(Format(c));
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                }
            }
            return cscp;
        }

        /// <summary>
        /// Maps a city row to a CityStateCountryPair whose Country and State are always non-null,
        /// even when the row has no links. The country name is filled only when the Country
        /// navigation is present, and the state fields only when State is. If reading a navigation
        /// throws, the country name stays empty, or the state is rebuilt from the row's own
        /// StateCode and CountryCode columns. A null or ZIP_UNAWARE postal code becomes an empty
        /// string.
        /// </summary>
        private CityStateCountryPair Format(City city)
        {
            CityStateCountryPair cs = new CityStateCountryPair();
            cs.CityName = city.Name;
            cs.Country = new BusinessObjects.Country();
            cs.Country.Code = city.CountryCode;
            try
            {
                if (city.Country == null)
                {
                }
                else
                {
                    cs.Country.Name = city.Country.Name;
                }
            }
            catch (Exception)
            {

            }
            try
            {
                // With no linked State an empty State object is returned, so callers can read
                // cs.State.Code without a null check.
                if (city.State==null)
                {
                    cs.State = new BusinessObjects.State();
                }
                else
                {
                    cs.State = new BusinessObjects.State();
                    cs.State.Code = city.State.Code;
                    // The state's country code is taken from the mapped country, which came from
                    // the city row rather than from the linked state row.
                    cs.State.CountryCode = cs.Country.Code;
                    cs.State.Name = city.State.Name;
                    cs.State.DatabaseID = city.State.ID;
                }
            }
            catch (Exception)
            {
                cs.State = new BusinessObjects.State();
                cs.State.Code = city.StateCode;
                cs.State.CountryCode = city.CountryCode;

            }
            cs.DatabaseID = city.ID;
            cs.CityName = city.Name;
            cs.PostalCode = city.PostalCode;
            if (cs.PostalCode == null)
                cs.PostalCode = "";
            // Hides the non-postal marker, so a city saved through the explicit interface insert
            // comes back with PostalCode ''.
            if (cs.PostalCode == unaware)
                cs.PostalCode = "";
            return cs;
        }


        /// <summary>
        /// Copies code, name, ID and country code as stored, without changing case, unlike the
        /// country mapping, which upper-cases its code.
        /// </summary>
        private BusinessObjects.State Format(PriraVik.Data.SQLProvider.State s)
        {
            BusinessObjects.State fbstate = new BusinessObjects.State();
            fbstate.Code = s.Code;
            fbstate.Name = s.Name;
            fbstate.DatabaseID = s.ID;
            fbstate.CountryCode = s.CountryCode;
            return fbstate;
        }
        #endregion



        /// <summary>
        /// Replaces the country and state tables with built-in lists: it deletes every country,
        /// inserts the listed countries one by one, then deletes every state and inserts the listed
        /// Mexican, Canadian and US entries. Only CA, MX and US are constructed with true as the
        /// third argument. Each insert opens its own context, saves on its own and sends its own
        /// events and status messages, so an exception leaves the rows inserted up to that point. A
        /// code that already exists makes Country_Insert or State_Insert throw, which stops the
        /// seeding.
        /// </summary>
        public void PopulateInitialCatalog()
        {
            List<BusinessObjects.Country> Countries = new List<BusinessObjects.Country>();
            Countries.Add(new BusinessObjects.Country("AD", "ANDORRA", false));
            Countries.Add(new BusinessObjects.Country("AE", "UNITED ARAB EMIRATES", false));
            Countries.Add(new BusinessObjects.Country("AF", "AFGHANISTAN", false));
            Countries.Add(new BusinessObjects.Country("AG", "ANTIGUA", false));
            Countries.Add(new BusinessObjects.Country("AI", "ANGUILLA", false));
            Countries.Add(new BusinessObjects.Country("AL", "ALBANIA", false));
            Countries.Add(new BusinessObjects.Country("AM", "ARMENIA", false));
            Countries.Add(new BusinessObjects.Country("AN", "NETHERLANDS ANTILLES", false));
            Countries.Add(new BusinessObjects.Country("AO", "ANGOLA", false));
            Countries.Add(new BusinessObjects.Country("AR", "ARGENTINA", false));
            Countries.Add(new BusinessObjects.Country("AS", "AMERICAN SAMOA", false));
            Countries.Add(new BusinessObjects.Country("AT", "AUSTRIA", false));
            Countries.Add(new BusinessObjects.Country("AU", "AUSTRALIA", false));
            Countries.Add(new BusinessObjects.Country("AW", "ARUBA", false));
            Countries.Add(new BusinessObjects.Country("AZ", "AZERBAIJAN", false));
            Countries.Add(new BusinessObjects.Country("BA", "BOSNIA-HERZEGOVINA", false));
            Countries.Add(new BusinessObjects.Country("BB", "BARBADOS", false));
            Countries.Add(new BusinessObjects.Country("BD", "BANGLADESH", false));
            Countries.Add(new BusinessObjects.Country("BE", "BELGIUM", false));
            Countries.Add(new BusinessObjects.Country("BF", "BURKINA FASO", false));
            Countries.Add(new BusinessObjects.Country("BG", "BULGARIA", false));
            Countries.Add(new BusinessObjects.Country("BH", "BAHRAIN", false));
            Countries.Add(new BusinessObjects.Country("BI", "BURUNDI", false));
            Countries.Add(new BusinessObjects.Country("BJ", "BENIN", false));
            Countries.Add(new BusinessObjects.Country("BM", "BERMUDA", false));
            Countries.Add(new BusinessObjects.Country("BN", "BRUNEI", false));
            Countries.Add(new BusinessObjects.Country("BO", "BOLIVIA", false));
            Countries.Add(new BusinessObjects.Country("BR", "BRAZIL", false));
            Countries.Add(new BusinessObjects.Country("BS", "BAHAMAS", false));
            Countries.Add(new BusinessObjects.Country("BT", "BHUTAN", false));
            Countries.Add(new BusinessObjects.Country("BW", "BOTSWANA", false));
            Countries.Add(new BusinessObjects.Country("BY", "BELARUS", false));
            Countries.Add(new BusinessObjects.Country("BZ", "BELIZE", false));
            Countries.Add(new BusinessObjects.Country("CA", "CANADA", true));
            Countries.Add(new BusinessObjects.Country("CD", "CONGO, DEM. REP. OF", false));
            Countries.Add(new BusinessObjects.Country("CF", "Central African Republic", false));
            Countries.Add(new BusinessObjects.Country("CG", "CONGO", false));
            Countries.Add(new BusinessObjects.Country("CH", "SWITZERLAND", false));
            Countries.Add(new BusinessObjects.Country("CI", "IVORY COAST", false));
            Countries.Add(new BusinessObjects.Country("CK", "COOK ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("CL", "CHILE", false));
            Countries.Add(new BusinessObjects.Country("CM", "CAMEROON", false));
            Countries.Add(new BusinessObjects.Country("CN", "CHINA", false));
            Countries.Add(new BusinessObjects.Country("CO", "COLOMBIA", false));
            Countries.Add(new BusinessObjects.Country("CR", "COSTA RICA", false));
            Countries.Add(new BusinessObjects.Country("CS", "SERBIA / MONTENEGRO", false));
            Countries.Add(new BusinessObjects.Country("CV", "CAPE VERDE", false));
            Countries.Add(new BusinessObjects.Country("CY", "CYPRUS", false));
            Countries.Add(new BusinessObjects.Country("CZ", "CZECH REPUBLIC", false));
            Countries.Add(new BusinessObjects.Country("DE", "GERMANY", false));
            Countries.Add(new BusinessObjects.Country("DJ", "DJIBOUTI", false));
            Countries.Add(new BusinessObjects.Country("DK", "DENMARK", false));
            Countries.Add(new BusinessObjects.Country("DM", "DOMINICA", false));
            Countries.Add(new BusinessObjects.Country("DO", "DOMINICAN REPUBLIC", false));
            Countries.Add(new BusinessObjects.Country("DZ", "ALGERIA", false));
            Countries.Add(new BusinessObjects.Country("EC", "ECUADOR", false));
            Countries.Add(new BusinessObjects.Country("EE", "ESTONIA", false));
            Countries.Add(new BusinessObjects.Country("EG", "EGYPT", false));
            Countries.Add(new BusinessObjects.Country("ER", "ERITREA", false));
            Countries.Add(new BusinessObjects.Country("ES", "SPAIN", false));
            Countries.Add(new BusinessObjects.Country("ET", "ETHIOPIA", false));
            Countries.Add(new BusinessObjects.Country("FI", "FINLAND", false));
            Countries.Add(new BusinessObjects.Country("FJ", "FIJI", false));
            Countries.Add(new BusinessObjects.Country("FM", "MICRONESIA", false));
            Countries.Add(new BusinessObjects.Country("FO", "FAEROE ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("FR", "FRANCE", false));
            Countries.Add(new BusinessObjects.Country("GA", "GABON", false));
            Countries.Add(new BusinessObjects.Country("GB", "UNITED KINGDOM", false));
            Countries.Add(new BusinessObjects.Country("GD", "GRENADA", false));
            Countries.Add(new BusinessObjects.Country("GE", "GEORGIA", false));
            Countries.Add(new BusinessObjects.Country("GF", "FRENCH GUIANA", false));
            Countries.Add(new BusinessObjects.Country("GH", "GHANA", false));
            Countries.Add(new BusinessObjects.Country("GI", "GIBRALTAR", false));
            Countries.Add(new BusinessObjects.Country("GL", "GREENLAND", false));
            Countries.Add(new BusinessObjects.Country("GM", "GAMBIA", false));
            Countries.Add(new BusinessObjects.Country("GN", "GUINEA", false));
            Countries.Add(new BusinessObjects.Country("GP", "GUADELOUPE", false));
            Countries.Add(new BusinessObjects.Country("GQ", "EQUATORIAL GUINEA", false));
            Countries.Add(new BusinessObjects.Country("GR", "GREECE", false));
            Countries.Add(new BusinessObjects.Country("GT", "GUATEMALA", false));
            Countries.Add(new BusinessObjects.Country("GW", "Guinea-Bissau", false));
            Countries.Add(new BusinessObjects.Country("GU", "GUAM", false));
            Countries.Add(new BusinessObjects.Country("GY", "GUYANA", false));
            Countries.Add(new BusinessObjects.Country("HK", "HONG KONG", false));
            Countries.Add(new BusinessObjects.Country("HN", "HONDURAS", false));
            Countries.Add(new BusinessObjects.Country("HR", "CROATIA", false));
            Countries.Add(new BusinessObjects.Country("HT", "HAITI", false));
            Countries.Add(new BusinessObjects.Country("HU", "HUNGARY", false));
            Countries.Add(new BusinessObjects.Country("ID", "INDONESIA", false));
            Countries.Add(new BusinessObjects.Country("IE", "IRELAND", false));
            Countries.Add(new BusinessObjects.Country("IL", "ISRAEL", false));
            Countries.Add(new BusinessObjects.Country("IN", "INDIA", false));
            Countries.Add(new BusinessObjects.Country("IQ", "IRAQ", false));
            Countries.Add(new BusinessObjects.Country("IR", "IRAN", false));
            Countries.Add(new BusinessObjects.Country("IS", "ICELAND", false));
            Countries.Add(new BusinessObjects.Country("IT", "ITALY", false));
            Countries.Add(new BusinessObjects.Country("JM", "JAMAICA", false));
            Countries.Add(new BusinessObjects.Country("JO", "JORDAN", false));
            Countries.Add(new BusinessObjects.Country("JP", "JAPAN", false));
            Countries.Add(new BusinessObjects.Country("KE", "KENYA", false));
            Countries.Add(new BusinessObjects.Country("KG", "KYRGYZSTAN", false));
            Countries.Add(new BusinessObjects.Country("KH", "CAMBODIA", false));
            Countries.Add(new BusinessObjects.Country("KI", "KIRIBATI", false));
            Countries.Add(new BusinessObjects.Country("KN", "ST KITTS AND NEVIS", false));
            Countries.Add(new BusinessObjects.Country("KR", "SOUTH KOREA", false));
            Countries.Add(new BusinessObjects.Country("KW", "KUWAIT", false));
            Countries.Add(new BusinessObjects.Country("KY", "CAYMAN ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("KZ", "KAZAKHSTAN", false));
            Countries.Add(new BusinessObjects.Country("LA", "LAOS", false));
            Countries.Add(new BusinessObjects.Country("LB", "LEBANON", false));
            Countries.Add(new BusinessObjects.Country("LC", "ST LUCIA", false));
            Countries.Add(new BusinessObjects.Country("LI", "LIECHTENSTEIN", false));
            Countries.Add(new BusinessObjects.Country("LK", "SRI LANKA", false));
            Countries.Add(new BusinessObjects.Country("LR", "LIBERIA", false));
            Countries.Add(new BusinessObjects.Country("LS", "LESOTHO", false));
            Countries.Add(new BusinessObjects.Country("LT", "LITHUANIA", false));
            Countries.Add(new BusinessObjects.Country("LU", "LUXEMBOURG", false));
            Countries.Add(new BusinessObjects.Country("LV", "LATVIA", false));
            Countries.Add(new BusinessObjects.Country("LY", "LIBYA", false));
            Countries.Add(new BusinessObjects.Country("MA", "MOROCCO", false));
            Countries.Add(new BusinessObjects.Country("MC", "MONACO", false));
            Countries.Add(new BusinessObjects.Country("ME", "MONTENEGRO", false));
            Countries.Add(new BusinessObjects.Country("MD", "MOLDOVA", false));
            Countries.Add(new BusinessObjects.Country("MG", "MADAGASCAR", false));
            Countries.Add(new BusinessObjects.Country("MH", "MARSHALL ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("MK", "MACEDONIA", false));
            Countries.Add(new BusinessObjects.Country("ML", "MALI", false));
            Countries.Add(new BusinessObjects.Country("MM", "Myanmar/Burma", false));
            Countries.Add(new BusinessObjects.Country("MN", "MONGOLIA", false));
            Countries.Add(new BusinessObjects.Country("MO", "MACAU", false));
            Countries.Add(new BusinessObjects.Country("MP", "SAIPAN", false));
            Countries.Add(new BusinessObjects.Country("MQ", "MARTINIQUE", false));
            Countries.Add(new BusinessObjects.Country("MR", "MAURITANIA", false));
            Countries.Add(new BusinessObjects.Country("MS", "MONTSERRAT", false));
            Countries.Add(new BusinessObjects.Country("MT", "MALTA", false));
            Countries.Add(new BusinessObjects.Country("MU", "MAURITIUS", false));
            Countries.Add(new BusinessObjects.Country("MV", "MALDIVES", false));
            Countries.Add(new BusinessObjects.Country("MW", "MALAWI", false));
            Countries.Add(new BusinessObjects.Country("MX", "MEXICO", true));
            Countries.Add(new BusinessObjects.Country("MY", "MALAYSIA", false));
            Countries.Add(new BusinessObjects.Country("MZ", "MOZAMBIQUE", false));
            Countries.Add(new BusinessObjects.Country("NA", "NAMIBIA", false));
            Countries.Add(new BusinessObjects.Country("NC", "NEW CALEDONIA", false));
            Countries.Add(new BusinessObjects.Country("NE", "NIGER", false));
            Countries.Add(new BusinessObjects.Country("NG", "NIGERIA", false));
            Countries.Add(new BusinessObjects.Country("NI", "NICARAGUA", false));
            Countries.Add(new BusinessObjects.Country("NL", "NETHERLANDS", false));
            Countries.Add(new BusinessObjects.Country("NO", "NORWAY", false));
            Countries.Add(new BusinessObjects.Country("NP", "NEPAL", false));
            Countries.Add(new BusinessObjects.Country("NR", "NAURU", false));
            Countries.Add(new BusinessObjects.Country("NU", "NUIE", false));
            Countries.Add(new BusinessObjects.Country("NZ", "NEW ZEALAND", false));
            Countries.Add(new BusinessObjects.Country("OM", "OMAN", false));
            Countries.Add(new BusinessObjects.Country("PA", "PANAMA", false));
            Countries.Add(new BusinessObjects.Country("PE", "PERU", false));
            Countries.Add(new BusinessObjects.Country("PF", "FRENCH POLYNESIA", false));
            Countries.Add(new BusinessObjects.Country("PG", "PAPUA NEW GUINEA", false));
            Countries.Add(new BusinessObjects.Country("PH", "PHILIPPINES", false));
            Countries.Add(new BusinessObjects.Country("PK", "PAKISTAN", false));
            Countries.Add(new BusinessObjects.Country("PL", "POLAND", false));
            Countries.Add(new BusinessObjects.Country("PR", "PUERTO RICO", false));
            Countries.Add(new BusinessObjects.Country("PS", "PALESTINE", false));
            Countries.Add(new BusinessObjects.Country("PT", "PORTUGAL", false));
            Countries.Add(new BusinessObjects.Country("PW", "PALAU", false));
            Countries.Add(new BusinessObjects.Country("PY", "PARAGUAY", false));
            Countries.Add(new BusinessObjects.Country("QA", "QATAR", false));
            Countries.Add(new BusinessObjects.Country("RE", "REUNION ISLAND", false));
            Countries.Add(new BusinessObjects.Country("RO", "ROMANIA", false));
            Countries.Add(new BusinessObjects.Country("RS", "SERBIA", false));
            Countries.Add(new BusinessObjects.Country("RU", "RUSSIA", false));
            Countries.Add(new BusinessObjects.Country("RW", "RWANDA", false));
            Countries.Add(new BusinessObjects.Country("SA", "SAUDI ARABIA", false));
            Countries.Add(new BusinessObjects.Country("SB", "SOLOMON ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("SC", "SEYCHELLES", false));
            Countries.Add(new BusinessObjects.Country("SD", "SUDAN", false));
            Countries.Add(new BusinessObjects.Country("SE", "SWEDEN", false));
            Countries.Add(new BusinessObjects.Country("SG", "SINGAPORE", false));
            Countries.Add(new BusinessObjects.Country("SI", "SLOVENIA", false));
            Countries.Add(new BusinessObjects.Country("SK", "SLOVAK REPUBLIC", false));
            Countries.Add(new BusinessObjects.Country("SL", "SIERRA LEONE", false));
            Countries.Add(new BusinessObjects.Country("SM", "SAN MARINO", false));
            Countries.Add(new BusinessObjects.Country("SN", "SENEGAL", false));
            Countries.Add(new BusinessObjects.Country("SO", "SOMALIA", false));
            Countries.Add(new BusinessObjects.Country("SR", "SURINAME", false));
            Countries.Add(new BusinessObjects.Country("SV", "EL SALVADOR", false));
            Countries.Add(new BusinessObjects.Country("SY", "SYRIA", false));
            Countries.Add(new BusinessObjects.Country("SZ", "SWAZILAND", false));
            Countries.Add(new BusinessObjects.Country("TC", "TURKS & CAICOS ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("TD", "CHAD", false));
            Countries.Add(new BusinessObjects.Country("TG", "TOGO", false));
            Countries.Add(new BusinessObjects.Country("TH", "THAILAND", false));
            Countries.Add(new BusinessObjects.Country("TL", "EAST TIMOR", false));
            Countries.Add(new BusinessObjects.Country("TM", "TURKMENISTAN", false));
            Countries.Add(new BusinessObjects.Country("TN", "TUNISIA", false));
            Countries.Add(new BusinessObjects.Country("TO", "TONGA", false));
            Countries.Add(new BusinessObjects.Country("TR", "TURKEY", false));
            Countries.Add(new BusinessObjects.Country("TT", "TOBAGO & TRINIDAD", false));
            Countries.Add(new BusinessObjects.Country("TV", "TUVALU", false));
            Countries.Add(new BusinessObjects.Country("TW", "TAIWAN", false));
            Countries.Add(new BusinessObjects.Country("TZ", "TANZANIA", false));
            Countries.Add(new BusinessObjects.Country("UA", "UKRAINE", false));
            Countries.Add(new BusinessObjects.Country("UG", "UGANDA", false));
            Countries.Add(new BusinessObjects.Country("US", "UNITED STATES", true));
            Countries.Add(new BusinessObjects.Country("UY", "URUGUAY", false));
            Countries.Add(new BusinessObjects.Country("UZ", "UZBEKISTAN", false));
            Countries.Add(new BusinessObjects.Country("VA", "VATICAN CITY", false));
            Countries.Add(new BusinessObjects.Country("VC", "ST VINCENT", false));
            Countries.Add(new BusinessObjects.Country("VE", "VENEZUELA", false));
            Countries.Add(new BusinessObjects.Country("VG", "BRITISH VIRGIN ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("VI", "US VIRGIN ISLANDS", false));
            Countries.Add(new BusinessObjects.Country("VN", "VIETNAM", false));
            Countries.Add(new BusinessObjects.Country("VU", "VANUATU", false));
            Countries.Add(new BusinessObjects.Country("WF", "WALLIS & FUTUNA", false));
            Countries.Add(new BusinessObjects.Country("WS", "SAMOR", false));
            Countries.Add(new BusinessObjects.Country("YE", "YEMEN ARAB REPUBLIC", false));
            Countries.Add(new BusinessObjects.Country("YU", "YUGOSLAVIA", false));
            Countries.Add(new BusinessObjects.Country("ZA", "SOUTH AFRICA", false));
            Countries.Add(new BusinessObjects.Country("ZM", "ZAMBIA", false));
            Countries.Add(new BusinessObjects.Country("ZW", "ZIMBABWE", false));

            // Countries are removed first, one save per row; a country whose delete fails stays in
            // the table, and inserting its code below then throws.
            Country_DeleteAll();

            // Inserted in list order; each insert publishes one 'Inserting:' status message tagged
            // with the current JobUpdateGUID.
            foreach (BusinessObjects.Country country in Countries)
            {
                Country_Insert(country);
            }

            // State codes repeat across countries, for example BC, CO, MI and MO, which
            // State_Insert allows because its uniqueness check is on code plus country.
            List<BusinessObjects.State> states = new List<BusinessObjects.State>();
            states.Add(new BusinessObjects.State("AG", "Aguasealientes", "MX"));
            states.Add(new BusinessObjects.State("BC", "Baja California", "MX"));
            states.Add(new BusinessObjects.State("BS", "Baja California Sur", "MX"));
            states.Add(new BusinessObjects.State("CM", "Campeche", "MX"));
            states.Add(new BusinessObjects.State("CS", "Chiapas", "MX"));
            states.Add(new BusinessObjects.State("CH", "Chihuahua", "MX"));
            states.Add(new BusinessObjects.State("CO", "Coahuila", "MX"));
            states.Add(new BusinessObjects.State("CL", "Colima", "MX"));
            states.Add(new BusinessObjects.State("DF", "Distrito Federal", "MX"));
            states.Add(new BusinessObjects.State("DG", "Durango", "MX"));
            states.Add(new BusinessObjects.State("GT", "Guanajuanto", "MX"));
            states.Add(new BusinessObjects.State("GR", "Guerrero", "MX"));
            states.Add(new BusinessObjects.State("HG", "Hidalgo", "MX"));
            states.Add(new BusinessObjects.State("JA", "Jalisco", "MX"));
            states.Add(new BusinessObjects.State("MX", "Mexico", "MX"));
            states.Add(new BusinessObjects.State("MI", "Michoacan", "MX"));
            states.Add(new BusinessObjects.State("MO", "Morelos", "MX"));
            states.Add(new BusinessObjects.State("NA", "Nayarit", "MX"));
            states.Add(new BusinessObjects.State("NL", "Nuevo Leon", "MX"));
            states.Add(new BusinessObjects.State("OA", "Oaxaca", "MX"));
            states.Add(new BusinessObjects.State("PU", "Puebla", "MX"));
            states.Add(new BusinessObjects.State("QT", "Queretaro", "MX"));
            states.Add(new BusinessObjects.State("QR", "Quintana Roo", "MX"));
            states.Add(new BusinessObjects.State("SL", "San Luis Potosi", "MX"));
            states.Add(new BusinessObjects.State("SI", "Sinaloa", "MX"));
            states.Add(new BusinessObjects.State("SO", "Sonora", "MX"));
            states.Add(new BusinessObjects.State("TB", "Tabasco", "MX"));
            states.Add(new BusinessObjects.State("TM", "Tamaulipas", "MX"));
            states.Add(new BusinessObjects.State("TL", "Tlaxcala", "MX"));
            states.Add(new BusinessObjects.State("VE", "Veracruz", "MX"));
            states.Add(new BusinessObjects.State("YU", "Yucatan", "MX"));
            states.Add(new BusinessObjects.State("ZA", "Zacatecas", "MX"));
            states.Add(new BusinessObjects.State("AB", "Alberta", "CA"));
            states.Add(new BusinessObjects.State("BC", "British Columbia", "CA"));
            states.Add(new BusinessObjects.State("MB", "Manitoba", "CA"));
            states.Add(new BusinessObjects.State("NB", "New Brunswick", "CA"));
            states.Add(new BusinessObjects.State("NF", "Newfoundland", "CA"));
            states.Add(new BusinessObjects.State("NT", "Northwest Territories", "CA"));
            states.Add(new BusinessObjects.State("NS", "Nova Scotia", "CA"));
            states.Add(new BusinessObjects.State("ON", "Ontario", "CA"));
            states.Add(new BusinessObjects.State("PE", "Prince Edward Island", "CA"));
            states.Add(new BusinessObjects.State("QC", "Quebec", "CA"));
            states.Add(new BusinessObjects.State("SK", "Saskatchewan", "CA"));
            states.Add(new BusinessObjects.State("YT", "Yukon", "CA"));
            states.Add(new BusinessObjects.State("AK", "Alaska", "US"));
            states.Add(new BusinessObjects.State("AL", "Alabama", "US"));
            states.Add(new BusinessObjects.State("AR", "Arkansas", "US"));
            states.Add(new BusinessObjects.State("AZ", "Arizona", "US"));
            states.Add(new BusinessObjects.State("CA", "California", "US"));
            states.Add(new BusinessObjects.State("CO", "Colorado", "US"));
            states.Add(new BusinessObjects.State("CT", "Connecticut", "US"));
            states.Add(new BusinessObjects.State("DC", "District of Columbia", "US"));
            states.Add(new BusinessObjects.State("DE", "Delaware", "US"));
            states.Add(new BusinessObjects.State("FL", "Florida", "US"));
            states.Add(new BusinessObjects.State("GA", "Georgia", "US"));
            states.Add(new BusinessObjects.State("HI", "Hawaii", "US"));
            states.Add(new BusinessObjects.State("IA", "Iowa", "US"));
            states.Add(new BusinessObjects.State("ID", "Idaho", "US"));
            states.Add(new BusinessObjects.State("IL", "Illinois", "US"));
            states.Add(new BusinessObjects.State("IN", "Indiana", "US"));
            states.Add(new BusinessObjects.State("KS", "Kansas", "US"));
            states.Add(new BusinessObjects.State("KY", "Kentucky", "US"));
            states.Add(new BusinessObjects.State("LA", "Louisiana", "US"));
            states.Add(new BusinessObjects.State("MA", "Massachusetts", "US"));
            states.Add(new BusinessObjects.State("MD", "Maryland", "US"));
            states.Add(new BusinessObjects.State("ME", "Maine", "US"));
            states.Add(new BusinessObjects.State("MI", "Michigan", "US"));
            states.Add(new BusinessObjects.State("MN", "Minnesota", "US"));
            states.Add(new BusinessObjects.State("MO", "Missouri", "US"));
            states.Add(new BusinessObjects.State("MS", "Mississippi", "US"));
            states.Add(new BusinessObjects.State("MT", "Montana", "US"));
            states.Add(new BusinessObjects.State("NC", "North Carolina", "US"));
            states.Add(new BusinessObjects.State("ND", "North Dakota", "US"));
            states.Add(new BusinessObjects.State("NE", "Nebraska", "US"));
            states.Add(new BusinessObjects.State("NH", "New Hampshire", "US"));
            states.Add(new BusinessObjects.State("NJ", "New Jersey", "US"));
            states.Add(new BusinessObjects.State("NM", "New Mexico", "US"));
            states.Add(new BusinessObjects.State("NV", "Nevada", "US"));
            states.Add(new BusinessObjects.State("NY", "New York", "US"));
            states.Add(new BusinessObjects.State("OH", "Ohio", "US"));
            states.Add(new BusinessObjects.State("OK", "Oklahoma", "US"));
            states.Add(new BusinessObjects.State("OR", "Oregon", "US"));
            states.Add(new BusinessObjects.State("PA", "Pennsylvania", "US"));
            states.Add(new BusinessObjects.State("RI", "Rhode Island", "US"));
            states.Add(new BusinessObjects.State("SC", "South Carolina", "US"));
            states.Add(new BusinessObjects.State("SD", "South Dakota", "US"));
            states.Add(new BusinessObjects.State("TN", "Tennesee", "US"));
            states.Add(new BusinessObjects.State("TX", "Texas", "US"));
            states.Add(new BusinessObjects.State("UT", "Utah", "US"));
            states.Add(new BusinessObjects.State("VA", "Virginia", "US"));
            states.Add(new BusinessObjects.State("VT", "Vermont", "US"));
            states.Add(new BusinessObjects.State("WA", "Washington", "US"));
            states.Add(new BusinessObjects.State("WI", "Wisconsin", "US"));
            states.Add(new BusinessObjects.State("WV", "West Virginia", "US"));
            states.Add(new BusinessObjects.State("WY", "Wyoming", "US"));
            states.Add(new BusinessObjects.State("PR", "Puerto Rico", "US"));
            states.Add(new BusinessObjects.State("AA", "Armed Forces Americas", "US"));
            states.Add(new BusinessObjects.State("AE", "Armed Forces Europe", "US"));
            states.Add(new BusinessObjects.State("AP", "Armed Forces Pacific", "US"));

            // States are cleared in one save before re-inserting; if that save fails, none are
            // deleted and the first insert that repeats an existing state throws.
            State_DeleteAll();

            foreach (BusinessObjects.State state in states)
            {
                State_Insert(state);
            }
        }

        /// <summary>
        /// Returns only the cities of one country stored with the ZIP_UNAWARE marker, such as those
        /// saved through this interface's City_Insert, with PostalCode blanked and the list sorted
        /// by city name. The country is trimmed and upper-cased, and null is treated as empty,
        /// which matches only cities stored with an empty country code.
        /// </summary>
        List<CityStateCountryPair> ILocationProviderNonpostalAwareCityNames.City_GetByCountry(string country)
        {
            List<CityStateCountryPair> cscp = new List<CityStateCountryPair>();
            using (LocationEntities entities = new LocationEntities(Connection))
            {
                try
                {
                    if (country == null)
                        country = "";
                    string postalCode = unaware;
                    country = country.Trim().ToUpper();
                    // Trimming and upper-casing the marker leaves it unchanged; it matches stored
                    // rows because City_Insert applies the same normalization before saving.
                    postalCode = postalCode.Trim().ToUpper();
                    IQueryable<City> city = entities.Cities.Where(k => k.CountryCode == country && k.PostalCode == postalCode );
                    foreach (City c in city)
                    {
                        var w = Format(c);
                        w.PostalCode = "";
                        cscp.Add(w);
                    }

                }
                catch (Exception)
                {
                }
            }


            // The sort runs in memory after mapping, using the default string comparison; if the
            // query failed, the partly built list is still sorted and returned.
            return cscp.OrderBy(k => k.CityName).ToList();
        }

        /// <summary>
        /// Stamps the caller's pair with the ZIP_UNAWARE marker, changing the argument, then
        /// delegates to City_Insert, which stores the marker unchanged because it is already
        /// trimmed upper-case text.
        /// </summary>
        void ILocationProviderNonpostalAwareCityNames.City_Insert(CityStateCountryPair cscp)
        {
            cscp.PostalCode = unaware;
            this.City_Insert(cscp);
        }
    }
}

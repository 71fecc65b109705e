/*
 * Reads location reference data (countries, postal masks, states, currencies, cities and the load
 * timestamp) from a SQL Server database and turns the rows into business objects. Each query
 * method opens its own connection from the shared connection string and closes it before
 * returning. Most of them catch failures and hand them back through an out parameter, along with
 * whatever was read before the failure. City lookup is the involved path. A raw postal code is
 * checked against the country's stored masks and reformatted into one candidate per mask that
 * fits. The candidates' masks filter the Cities query, and each returned row is kept only where a
 * candidate falls inside its postal range.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;

namespace PELVAVIO.Location.DataProvider
{
    /// <summary>
    /// Every member is static, so the connection string and the stored aggregator are shared by all
    /// callers in the process.
    /// </summary>
    public static class DataSetProvider
    {
        /// <summary>
        /// Points at the PELVAVIOLocation database on the local default SQL Server instance with
        /// Windows authentication; every query method builds a fresh connection from this string.
        /// </summary>
        private static string connectionString = "Server=.; Database=PELVAVIOLocation; Integrated Security=true;";
        private static IEventAggregator _EventAggregator;

        /// <summary>
        /// Stores the aggregator and always reports success with an empty error message; calling it
        /// again replaces the stored aggregator.
        /// </summary>
        internal static bool Initialize(IEventAggregator eventAggregator, out string errorMessage)
        {
            errorMessage = "";
            _EventAggregator = eventAggregator;
            return true;
        }

        public static bool EnableThreading { get; internal set; }

        /// <summary>
        /// Evaluates whether a string postal code is between two string postal codes.
        /// </summary>
        private static bool IsInPostalRange(string postalCode, string postalStart, string postalEnd)
        {
            // A code whose length differs from either bound is never in range. Without this check,
            // "125" would compare between "1200" and "1299", because it sorts after "1200" and
            // before "1299".
            if (postalCode.Length != postalStart.Length || postalCode.Length != postalEnd.Length) return false;

            // The comparison ignores case and is inclusive at both ends, so "1200" and "1299" are
            // both inside the range "1200" to "1299".
            int compareStart = string.Compare(postalCode, postalStart,true);
            int compareEnd = string.Compare(postalCode, postalEnd,true);

            if (compareStart >= 0 && compareEnd <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Tries each normalised candidate against the city table and returns the first one that
        /// finds a city whose code has the candidate's mask. Otherwise it
        /// returns the first candidate, or the input unchanged when no candidates exist or the
        /// lookup failed.
        /// </summary>
        [Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
        internal static string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception)
        {
            // postalMask starts as the shape read off the raw input (for example "a1b 2c3" gives
            // "ANA NAN") and keeps that value unless a confirmed city match replaces it.
            exception = null;
            postalMask = GetMaskFromPostalCode(postalCode);
            Tuple<string, string>[] safePostalMask = EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);

            // When no country mask fits, the input is returned as typed and exception carries the
            // formatting error.
            if (exception != null) return postalCode;
            if (safePostalMask.Length == 0) return postalCode;

            foreach (Tuple<string, string> mask in safePostalMask)
            {
                CitySearchCriteria search = new CitySearchCriteria { CountryCode = countryCode, PostalCode = mask.Item1 };
                // Each candidate is looked up on its own, and every lookup overwrites exception,
                // so after the loop it reflects the last candidate tried.
                var cities = City_Get(search, out exception);
                if (exception != null) continue;
                if (cities.Count > 0)
                {
                    string city0PostalMask = GetMaskFromPostalCode(cities[0].PostalCode);
                    // The candidate is taken only when the found city's code has the candidate's
                    // mask.
                    if (city0PostalMask != mask.Item2) continue;
                    else
                    {
                        postalMask = city0PostalMask;
                        return mask.Item1;
                    }
                }
            }
            // With no confirmed match the first candidate is returned whatever the database held,
            // and postalMask still holds the raw input's shape.
            return safePostalMask[0].Item1;
        }

        /// <summary>
        /// Returns one (formatted code, mask) pair for each country mask that fits the input's
        /// shape. Empty input yields an empty array. A country with no fitting mask yields a single
        /// pair, the input with its derived shape, plus an exception carrying the resource message
        /// and the country code. Errors while reading the masks are not caught here and reach the
        /// caller.
        /// </summary>
        internal static Tuple<string,string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)
        {
            exception = null;
            List<Tuple<string, string>> retValue = new List<Tuple<string, string>>();
            if (postalCode == "") return retValue.ToArray();

            string[] masks = GetPostalMaskCandidates(countryCode, postalCode);
            if (masks.Length == 0)
            {
                exception = new Exception(string.Format("{0} {1}", Resources.Resources.DidNotFindMask, countryCode));
                retValue.Add(new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode)));
                return retValue.ToArray();
            }

            foreach (string mask in masks)
            {
                // Both strings are uppercased and stripped of spaces and hyphens so their
                // positions line up character by character.
                string cleanCountryMask = mask.ToUpper().Replace(" ", "").Replace("-", "");
                string cleanPostalCode = postalCode.ToUpper().Replace(" ", "").Replace("-", "");
                for (int i = 0; i < cleanCountryMask.Length && i < cleanPostalCode.Length; i++)
                {
                    char c = cleanPostalCode[i];
                    char m = cleanCountryMask[i];

                    // A mask position holding N or A leaves the code untouched, whether or not its
                    // character fits. Any other mask character that differs from the code's
                    // character is inserted at that index, shifting the rest right. The loop stops
                    // at the end of the shorter string.
                    if (m == 'N') { if (!char.IsDigit(c)) continue; }
                    else if (m == 'A') { if (!char.IsLetter(c)) continue; }
                    else if (c != m) cleanPostalCode = cleanPostalCode.Insert(i, m.ToString());
                }

                // The mask's spaces and hyphens are then put back at their mask positions.
                // Example: input "1234ab" with mask "NNNN AA" cleans to "1234AB", gets a space at
                // index 4, and yields ("1234 AB", "NNNN AA").
                for (int j = 0; j < mask.Length; j++)
                {
                    if (mask[j] == ' ' || mask[j] == '-') cleanPostalCode = cleanPostalCode.Insert(j, mask[j].ToString());
                }

                retValue.Add(new Tuple<string, string>(cleanPostalCode, mask));
            }
            return retValue.ToArray();
        }

        /// <summary>
        /// Keeps the country masks that match the input's shape once both drop every character
        /// except letters, digits and hyphens. Lengths must match, a digit needs N at its position
        /// and a letter needs anything but N. Hyphens and other non-alphanumeric characters kept in
        /// the input are not checked.
        /// </summary>
        private static string[] GetPostalMaskCandidates(string countryCode, string postalCode)
        {
            List<string> retValue = new List<string>();
            var masks = GetValidPostalMasksForCountry(countryCode);
            string maskCheck = Regex.Replace(postalCode, "[^a-zA-Z0-9-]", "");
            foreach (string mask in masks)
            {
                string cleanMask = Regex.Replace(mask, "[^a-zA-Z0-9-]", "");
                // Example: "a1b 2c3" reduces to "a1b2c3", which fits "ANA NAN" (reduced to
                // "ANANAN") but not "NNNNNN", where the first letter meets an N.
                if (cleanMask.Length != maskCheck.Length) continue;
                bool isPostalMask = true;
                for (int i = 0; i < maskCheck.Length; i++)
                {
                    bool isNumeric = (cleanMask[i] == 'N');
                    char charAt = maskCheck[i];

                    if (char.IsDigit(charAt))
                    {
                        if (isNumeric == false) { isPostalMask = false; break; }
                    }

                    if (char.IsLetter(charAt))
                    {
                        if (isNumeric == true) { isPostalMask = false; break; }
                    }
                }
                if (isPostalMask) retValue.Add(mask);
            }
            return retValue.ToArray();
        }

        /// <summary>
        /// Returns LoadDateTime from the first row the query yields. An empty table gives null, and
        /// any failure gives null with the exception's message in errorMessage.
        /// </summary>
        public static DateTime? GetLoadInformationDateTime(out string errorMessage)
        {
            errorMessage = "";
            DateTime? retValue = null;

            try
            {
                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("SELECT LoadDateTime FROM LoadInformation", cnn);
                    cnn.Open();
                    cmd.CommandType = CommandType.Text;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        retValue = reader.GetDateTime(0);
                    }
                    reader.Close();
                    cnn.Close();
                    return retValue;
                }
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the first column of every row spGetCountryMasks yields for the country, in the
        /// procedure's order; an unknown country gives an empty array. Failures are not caught here
        /// and reach the caller.
        /// </summary>
        private static string[] GetValidPostalMasksForCountry(string countryCode)
        {
            List<string> masks = new List<string>();

            using (SqlConnection cnn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand("spGetCountryMasks", cnn);
                cmd.Parameters.AddWithValue("@CountryCode", countryCode);
                cnn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        masks.Add(reader.GetString(0));
                    }
                }
                reader.Close();
                cnn.Close();
                return masks.ToArray();
            }
        }

        /// <summary>
        /// Maps each character to N for numbers, A for letters and a space for anything else, so
        /// "A1B-2C3" becomes "ANA NAN"; null or empty gives an empty string. This shape is what
        /// gets compared against Cities.CountryMask and against a city's code.
        /// </summary>
        private static string GetMaskFromPostalCode(string postalCode)
        {
            if (string.IsNullOrEmpty(postalCode)) return "";

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var character in postalCode.ToCharArray())
            {
                if (char.IsNumber(character)) sb.Append("N");
                else if (char.IsLetter(character)) sb.Append("A");
                else sb.Append(" ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds each State from the row's first two columns plus the requested country code. On
        /// failure the out exception is set and the states read so far are returned.
        /// </summary>
        internal static List<PriraVik.BusinessObjects.State> State_Get(string countryCode, out Exception exception)
        {
            exception = null;
            var retValue = new List<PriraVik.BusinessObjects.State>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("spGetStates", cnn);
                    cmd.Parameters.AddWithValue("@CountryCode", countryCode);
                    cnn.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            retValue.Add(new PriraVik.BusinessObjects.State(reader.GetString(0), reader.GetString(1), countryCode));
                        }
                    }
                    reader.Close();
                    cnn.Close();
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return retValue;
            }
        }

        /// <summary>
        /// Same as the overload above but for every country through spGetAllStates, with the
        /// country code taken from the third column.
        /// </summary>
        internal static List<PriraVik.BusinessObjects.State> State_Get(out Exception exception)
        {
            exception = null;
            var retValue = new List<PriraVik.BusinessObjects.State>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("spGetAllStates", cnn);
                    cnn.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            retValue.Add(new PriraVik.BusinessObjects.State(reader.GetString(0), reader.GetString(1), reader.GetString(2)));
                        }
                    }
                    reader.Close();
                    cnn.Close();
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return retValue;
            }
        }

        /// <summary>
        /// Reads only the first row. Every column arrives as text, so the minor and rounding units
        /// must parse as integers and the funds flag as "True" or "False" in any case. A parse or
        /// query failure sets exception and returns null; no row also returns null, but with
        /// exception left unset.
        /// </summary>
        internal static CountryCurrency Currency_GetByCountry(string countryCode, out Exception exception)
        {
            exception = null;
            CountryCurrency retValue = null;
            try
            {
                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("spGetCurrencyInfo", cnn);
                    cmd.Parameters.AddWithValue("@CountryCode", countryCode);
                    cnn.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            string currencyCode = reader.GetString(0);
                            string currencyName = reader.GetString(1);
                            string numeric = reader.GetString(2);
                            int minorUnit = int.Parse(reader.GetString(3));
                            int roundingUnit = int.Parse(reader.GetString(4));
                            bool fundsCode = bool.Parse(reader.GetString(5));

                            retValue = new CountryCurrency(countryCode, currencyCode, currencyName, numeric, minorUnit, roundingUnit, fundsCode);
                        }
                    }
                    reader.Close();
                    cnn.Close();
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return retValue;
            }
        }

        /// <summary>
        /// Works like Currency_GetByCountry for all countries, with the country code in the first
        /// column. A row that fails to parse ends the read, and the currencies built before it are
        /// returned.
        /// </summary>
        internal static List<CountryCurrency> Currency_Get(out Exception exception)
        {
            exception = null;
            var retValue = new List<CountryCurrency>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("spGetCurrencyInfoAll", cnn);
                    cnn.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string countryCode = reader.GetString(0);
                            string currencyCode = reader.GetString(1);
                            string currencyName = reader.GetString(2);
                            string numeric = reader.GetString(3);
                            int minorUnit = int.Parse(reader.GetString(4));
                            int roundingUnit = int.Parse(reader.GetString(5));
                            bool fundsCode = bool.Parse(reader.GetString(6));

                            retValue.Add(new CountryCurrency(countryCode, currencyCode, currencyName, numeric, minorUnit, roundingUnit, fundsCode));
                        }
                    }
                    reader.Close();
                    cnn.Close();
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return retValue;
            }
        }

        /// <summary>
        /// Fills two tables of the typed Countries dataset over one open connection. It then builds
        /// a Country for each CountriesAvailable row, with ValidMasks taken from the PostalMasks
        /// rows the dataset links to that row.
        /// </summary>
        internal static List<PriraVik.BusinessObjects.Country> Country_Get(out Exception exception)
        {
            exception = null;
            List<Country> retValue = new List<Country>();

            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    const string selectText = "SELECT CountryCode, CountryName, CurrencyAbbrev, CurrencyName, PostalAware FROM CountriesAvailable ORDER BY CountryCode; ";
                    SqlCommand countriesCommand = new SqlCommand(selectText, connection) { CommandType = CommandType.Text };
                    SqlDataAdapter countriesAdapter = new SqlDataAdapter(countriesCommand);
                    // Each adapter's mapping sends its default result table into the named dataset
                    // table, so the two fills land in separate tables of the same dataset.
                    countriesAdapter.TableMappings.Add("Table", "CountriesAvailable");

                    const string selectMaskText = "SELECT CountryCode, PostalMask FROM PostalMasks;";
                    SqlCommand masksCommand = new SqlCommand(selectMaskText, connection) { CommandType = CommandType.Text };
                    SqlDataAdapter masksAdapter = new SqlDataAdapter(masksCommand);
                    masksAdapter.TableMappings.Add("Table", "PostalMasks");

                    connection.Open();
                    var dset = new Dataset.Countries();
                    countriesAdapter.Fill(dset);
                    masksAdapter.Fill(dset);
                    connection.Close();

                    foreach (Dataset.Countries.CountriesAvailableRow row in dset.CountriesAvailable.Rows)
                    {
                        string countryCode = row.CountryCode;
                        string countryName = row.CountryName;
                        string currencyAbbrev = row.CurrencyAbbrev;
                        string currencyName = row.CurrencyName;
                        bool postalAware = row.PostalAware;

                        Country country = new Country(countryCode, countryName, currencyName, currencyAbbrev, postalAware);

                        // A country without mask rows gets an empty array rather than null.
                        List<string> masks = new List<string>();
                        foreach (Dataset.Countries.PostalMasksRow maskRow in row.GetPostalMasksRows())
                        {
                            masks.Add(maskRow.PostalMask);
                        }
                        country.ValidMasks = masks.ToArray();

                        retValue.Add(country);
                    }
                }

                // The list is sorted again in memory by each Country's Code.
                retValue = retValue.OrderBy(k => k.Code).ToList(); 
            }
            catch (Exception ex)
            {
                // On failure the exception is returned with the countries built so far; a failure
                // during the fills leaves the list empty.
                exception = ex;
            }
            return retValue;
        }

        /// <summary>
        /// Queries Cities joined to Countries and Routing for one country. T must be
        /// List&lt;City&gt;, which comes back sorted by city name, or
        /// List&lt;CityStateCountryPair&gt;, which comes back sorted. Any other T throws, but only
        /// after the data step has run. An empty CountryCode skips the database and gives an empty
        /// list. Database errors are not caught here, while a postal-formatting failure is reported
        /// through exception and the search still runs.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "<Pending>")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "<Pending>")]
        internal static T City_GetByType<T>(CitySearchCriteria search, out Exception exception)
        {
            exception = null;
            List<City> retValStandard = new List<City>();
            List<CityStateCountryPair> retValStateCountries = new List<CityStateCountryPair>();

            #region Pull data from DB - city name and state
            exception = null;
            Tuple<string,string>[] postalCodes = new Tuple<string, string>[] { };
            if (!string.IsNullOrEmpty(search.CountryCode))
            {
                var cities = new Dataset.Cities();

                using (SqlConnection cnn = new SqlConnection(connectionString))
                {
                    // In the default query every LIKE parameter starts as "%", so a criterion left
                    // empty matches any value. ISNULL lets rows with null state columns match as
                    // well.
                    string selectText = "SELECT " +
                        "Countries.Code" +
                        ", Cities.CountryCode" +
                        ", Countries.Name AS CountryName" +
                        ", Countries.PostalAware" +
                        ", Cities.PostalCodeStart" +
                        ", Cities.PostalCodeEnd" +
                        ", Cities.Name" +
                        ", Cities.CountryMask" +
                        ", ISNULL(StateProvinceCode,'') AS StateProvinceCode" +
                        ", ISNULL(StateProvinceName,'') AS StateProvinceName" +
                        ", IntOriginDepotAlpha" +
                        ", IntOriginDepotNumeric" +
                        ", IntDestinationDepotAlpha" +
                        ", IntDestinationDepotNumeric" +
                        ", DomOriginDepotAlpha" +
                        ", DomOriginDepotNumeric" +
                        ", DomDestinationDepotAlpha" +
                        ", DomDestinationDepotNumeric" +
                        ", Zone" +
                        ", Cluster " +
                    "FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode " +
                    "WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask LIKE @PostalMask) AND (Cities.Name LIKE @CityName) AND (ISNULL(Cities.StateProvinceCode,'') LIKE @StateProvinceCode) AND (ISNULL(Cities.StateProvinceName,'') LIKE @StateProvinceName);";

                    string normalizedMask = "";
                    string maskList = "";
                    // There are three postal cases. No postal code keeps the "%" mask. One
                    // candidate, or a formatting failure, binds @PostalMask to that single mask.
                    // Several candidates switch to the IN query below.
                    if (!string.IsNullOrEmpty(search.PostalCode))
                    {
                        normalizedMask = GetMaskFromPostalCode(search.PostalCode);
                        postalCodes = EnsurePostalCodeinCorrectFormat(search.CountryCode, search.PostalCode, out exception);
                        // When no country mask fits, the search falls back to the code as typed
                        // and its derived shape, and exception keeps that formatting error
                        // although the query still runs.
                        if (exception!=null)
                        {
                            postalCodes = new Tuple<string,string>[1];
                            postalCodes[0] = new Tuple<string, string>(search.PostalCode, normalizedMask);
                            maskList = normalizedMask;
                        }
                        else
                        {
                            if (postalCodes.Length > 1)
                            {
                                // Builds the placeholder list "@CountryMask0, @CountryMask1, ..."
                                // that replaces {0} in the IN clause; the values are bound as
                                // parameters further down, one per candidate.
                                maskList = string.Join(", ", postalCodes.Select((c, index) => "@CountryMask" + index));
                                const string selectMask = "SELECT Countries.Code" +
                                                    ", Cities.CountryCode" +
                                                    ", Countries.Name AS CountryName" +
                                                    ", Countries.PostalAware" +
                                                    ", Cities.PostalCodeStart" +
                                                    ", Cities.PostalCodeEnd" +
                                                    ", Cities.Name" +
                                                    ", Cities.CountryMask" +
                                                    ", ISNULL(StateProvinceCode, '') AS StateProvinceCode" +
                                                    ", ISNULL(StateProvinceName,'') AS StateProvinceName" +
                                                    ", IntOriginDepotAlpha" +
                                                    ", IntOriginDepotNumeric" +
                                                    ", IntDestinationDepotAlpha" +
                                                    ", IntDestinationDepotNumeric" +
                                                    ", DomOriginDepotAlpha" +
                                                    ", DomOriginDepotNumeric" +
                                                    ", DomDestinationDepotAlpha" +
                                                    ", DomDestinationDepotNumeric" +
                                                    ", Zone" +
                                                    ", Cluster " +
                                                    "FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode " +
                                                    "WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask in ({0})) AND (Cities.Name LIKE @CityName) AND (ISNULL(Cities.StateProvinceCode,'') LIKE @StateProvinceCode) AND (ISNULL(Cities.StateProvinceName,'') LIKE @StateProvinceName);";

                                selectText = string.Format(selectMask, maskList);
                            }
                        }
                    }
                    else
                    {
                        // Without a postal code, a single blank candidate makes the per-row loop
                        // below run exactly once for each row.
                        postalCodes = new Tuple<string,string>[1];
                        postalCodes[0] = new Tuple<string, string>("", "");
                    }

                    SqlCommand cmd = new SqlCommand(selectText, cnn) { CommandType = CommandType.Text };
                    cmd.Parameters.AddWithValue("@CountryCode", search.CountryCode);
                    cmd.Parameters.AddWithValue("@CityName", "%");
                    cmd.Parameters.AddWithValue("@StateProvinceCode", "%");
                    cmd.Parameters.AddWithValue("@StateProvinceName", "%");
                    cmd.Parameters.AddWithValue("@PostalMask", "%");

                    if (postalCodes.Length > 1)
                    {
                        for (int index = 0; index < postalCodes.Length; index++)
                        {
                            // Binds each candidate's mask to its placeholder. Example: "123456"
                            // fits both "NNN NNN" and "NNNNNN", giving @CountryMask0 = "NNN NNN"
                            // and @CountryMask1 = "NNNNNN".
                            cmd.Parameters.AddWithValue("@CountryMask" + index, postalCodes[index].Item2);
                        }
                    }

                    if (!string.IsNullOrEmpty(search.PostalCode)) {
                        if (postalCodes.Length == 0)
                        {
                            cmd.Parameters["@PostalMask"].Value = normalizedMask;
                        }
                        else if (postalCodes.Length == 1)
                        {
                            // With one candidate the LIKE has no wildcard, so it acts as an
                            // equality test for masks made of N, A and spaces.
                            cmd.Parameters["@PostalMask"].Value = postalCodes.Select(c=>c.Item2).FirstOrDefault();
                        }
                    }
                    // City and state names are prefix filters with "%" appended, while the state
                    // code gets no wildcard and must match whole.
                    if (!string.IsNullOrEmpty(search.CityName)) cmd.Parameters["@CityName"].Value = search.CityName + "%";
                    if (!string.IsNullOrEmpty(search.StateProvinceCode)) cmd.Parameters["@StateProvinceCode"].Value = search.StateProvinceCode;
                    if (!string.IsNullOrEmpty(search.StateProvinceName)) cmd.Parameters["@StateProvinceName"].Value = search.StateProvinceName + "%";

                    cnn.Open();
                    var adp = new SqlDataAdapter(cmd);

                    int result = adp.Fill(cities.spGetCityData_ByFilter);
                    cnn.Close();
                }

                // Each returned row is expanded against every candidate, so one row can yield
                // several City objects, one for each candidate inside its range.
                foreach (var source in cities.spGetCityData_ByFilter.ToList())
                {
                    var originalPostalCode = search.PostalCode;
                    // With no postal code, the shared blank candidate is reset for each row. It is
                    // replaced by the row's own code only when the range is a single code: start
                    // and end both "1200" give PostalCode "1200", otherwise PostalCode stays
                    // empty.
                    if (string.IsNullOrEmpty(originalPostalCode))
                    {
                        postalCodes[0] = new Tuple<string, string>("", "");
                        if (source.PostalCodeStart == source.PostalCodeEnd)
                        {
                            originalPostalCode = source.PostalCodeStart;
                            postalCodes[0] = new Tuple<string, string>(originalPostalCode, GetMaskFromPostalCode(originalPostalCode));
                        }
                    }

                    foreach (var normalized in postalCodes)
                    {
                        originalPostalCode = normalized.Item1;
                        // The range check applies only when a postal code was searched; without
                        // one every row passes. A formatted candidate must also have the same
                        // length as the stored bounds to pass.
                        if (!IsInPostalRange(originalPostalCode, source.PostalCodeStart, source.PostalCodeEnd) && !string.IsNullOrEmpty(search.PostalCode))
                        {
                            continue;
                        }

                        // Rows become City objects only when T is List<City>.
                        if (typeof(T) == retValStandard.GetType())
                        {
                            var cityItem = new City();
                            cityItem.CityName = source.Name;
                            cityItem.CountryCode = source.CountryCode;
                            cityItem.CountryName = source.CountryName;
                            cityItem.PostalCode = originalPostalCode;
                            cityItem.PostalCodeStart = source.PostalCodeStart;
                            cityItem.PostalCodeEnd = source.PostalCodeEnd;
                            cityItem.PostalCodeMask = source.CountryMask;
                            cityItem.IsCountryPostalAware = source.PostalAware;
                            cityItem.StateCode = source.StateProvinceCode;
                            cityItem.StateName = source.StateProvinceName;
                            // Nullable columns, such as those from a left-joined Routing row that
                            // does not exist, become "" or 0.
                            cityItem.Cluster = source.IsClusterNull()?"":source.Cluster;
                            cityItem.Zone = source.IsZoneNull()?"":source.Zone;
                            cityItem.DomDestinationDepotAlpha = source.IsDomDestinationDepotAlphaNull() ? "" : source.DomDestinationDepotAlpha;
                            cityItem.DomDestinationDepotNumeric = source.IsDomDestinationDepotNumericNull() ? 0 : source.DomDestinationDepotNumeric;
                            cityItem.DomOriginDepotAlpha = source.IsDomOriginDepotAlphaNull() ? "" : source.DomOriginDepotAlpha;
                            cityItem.DomOriginDepotNumeric = source.IsDomOriginDepotNumericNull() ? 0 : source.DomOriginDepotNumeric;
                            cityItem.IntDestinationDepotAlpha = source.IsIntDestinationDepotAlphaNull() ? "" : source.IntDestinationDepotAlpha;
                            cityItem.IntDestinationDepotNumeric = source.IsIntDestinationDepotNumericNull() ? 0 : source.IntDestinationDepotNumeric;
                            cityItem.IntOriginDepotAlpha = source.IsIntOriginDepotAlphaNull() ? "" : source.IntOriginDepotAlpha;
                            cityItem.IntOriginDepotNumeric = source.IsIntOriginDepotNumericNull() ? 0 : source.IntOriginDepotNumeric;
                            retValStandard.Add(cityItem);
                        }
                    }
                    
                }
            }
            #endregion

            #region Prepare the return value
            T retValue;
            
            // The runtime type already equals T, so Convert.ChangeType hands the same list back;
            // the cast only satisfies the generic return type.
            if (typeof(T) == retValStandard.GetType())
            {
                retValStandard = retValStandard.OrderBy(c => c.CityName).ToList();
                retValue = (T)Convert.ChangeType(retValStandard, typeof(T));
            }
            else if (typeof(T) == retValStateCountries.GetType())
            {
                // Sorting uses the pair type's default comparer.
                retValStateCountries.Sort();
                retValue = (T)Convert.ChangeType(retValStateCountries, typeof(T));
            }
            else
            {
                throw new Exception(string.Format("Datatype not supported: {0}", typeof(T)));
            }

            #endregion

            return retValue;
        }

        /// <summary>
        /// Fixes T to List&lt;City&gt;; the obsolete formatting overload calls it once for each
        /// candidate.
        /// </summary>
        internal static List<City> City_Get(CitySearchCriteria search, out Exception exception)
        {
            var retValue = City_GetByType<List<City>>(search, out exception);
            return retValue;
        }
    }
}

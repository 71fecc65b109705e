/*
 * Looks up countries, states, currencies and cities from a local SQL Server database, with every
 * query using the one shared connection string. Postal codes pass through a chain:
 * GetValidPostalMasksForCountry loads a country's masks, GetPostalMaskCandidates keeps those whose
 * letter and digit layout fits the typed code, and EnsurePostalCodeinCorrectFormat rewrites the
 * code into each candidate's layout. City_GetByType filters Cities by those masks in SQL and then
 * keeps rows whose start-to-end postal range holds a formatted code. The state, currency and
 * country lookups catch errors and hand them back through an out Exception along with whatever
 * rows were already read.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Timing;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PELVAVIO.Location.DataProvider.Dataset;
using static PELVAVIO.Location.DataProvider.Dataset.Countries;

namespace PELVAVIO.Location.DataProvider {
  /// <summary>
  /// The actual data functions to provide the requested location data
  /// </summary>
  public static class DataSetProvider {

    // event aggregator
    private static IEventAggregator _EventAggregator;
    /// <summary>
    /// Stores the aggregator in the static field and always reports success with an empty message;
    /// it keeps no other state.
    /// </summary>
    internal static bool Initialize(IEventAggregator eventAggregator, out string errorMessage) {
      errorMessage = "";
      _EventAggregator = eventAggregator;
      return true;
    }

    /// <summary>
    /// Only code inside this assembly can change the flag.
    /// </summary>
    public static bool EnableThreading { get; internal set; }

    /// <summary>
    /// A plain string comparison is only meaningful when all three codes have the same length. For
    /// example, "12345" lies in "12000".."12999", but "9" against "10".."20" is rejected by the
    /// length check before any comparison.
    /// </summary>
    private static bool IsInPostalRange(string postalCode, string postalStart, string postalEnd) {
      // The postal codes must be the same length, if they're not, they probably don't match.
      if (postalCode.Length != postalStart.Length || postalCode.Length != postalEnd.Length) {
        return false;
      }

      // The comparison ignores case, so "k1a 0b1" and "K1A 0B1" compare as equal.
      int aResult = String.Compare(postalCode, postalStart, true);
      int bResult = String.Compare(postalCode, postalEnd, true);

      if ((aResult >= 0) && (bResult <= 0)) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// The out mask starts as the shape of the typed code. Returns the first candidate that finds
    /// a city whose code has the candidate's mask, and then gives the city's shape as the mask.
    /// Otherwise returns the first candidate, or the typed code when formatting fails or yields
    /// nothing.
    /// </summary>
    [Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
    internal static string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception) {
      exception = null;
      // The mask starts as the shape of the typed code, so the early returns still hand back a
      // usable mask.
      postalMask = GetMaskFromPostalCode(postalCode);
      // This call overwrites the out exception, and each City_Get in the loop below overwrites it
      // again, so the caller sees the result of the last lookup.
      var retVal = EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);
      if (exception != null) {
        return postalCode;
      }

      if (retVal.Length == 0) {
        return postalCode;
      }

      // Each candidate costs one City_Get query, and that query runs the formatted code through
      // EnsurePostalCodeinCorrectFormat again.
      foreach (var tuple in retVal) {
        var cities = City_Get(new CitySearchCriteria {
          CountryCode = countryCode,
          PostalCode = tuple.Item1
        }, out exception);
        if (exception == null && cities.Count > 0) {
          // GetMaskFromPostalCode maps digits to N, letters to A and anything else to a space. The
          // match therefore succeeds only when the stored mask is written in that same form.
          var cityMask = GetMaskFromPostalCode(cities[0].PostalCode);
          if (cityMask == tuple.Item2) {
            postalMask = cityMask;
            return tuple.Item1;
          }
        }
      }
      return retVal[0].Item1;
    }

    /// <summary>
    /// Formats the postal code according to each postal mask of the country that fits it.
    /// If no mask fits, the exception is set and the postal code is returned as entered.
    /// </summary>
    /// <param name="countryCode"> input parameter</param>
    /// <param name="postalCode"> input parameter</param>
    /// <param name="exception"> the exception detected during exection.. will be null if no exceptions happen</param>
    /// <returns></returns>
    internal static Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception) {
      exception = null;
      List<Tuple<string, string>> retVal = new List<Tuple<string, string>>();
      
      // An empty code yields an empty array and no exception, and no database call is made.
      if (postalCode == "") {
        return retVal.ToArray();
      }

      // Candidates are the country's masks whose digit and letter positions fit the typed code.
      // This is a database read with no try block here, so connection errors propagate to the
      // caller.
      string[] candidates = GetPostalMaskCandidates(countryCode, postalCode);
      if (candidates.Length == 0) {
        exception = new Exception($"{Resources.Resources.DidNotFindMask} {countryCode}");

        // The single fallback entry lets callers always read index 0, using the typed code's own
        // shape as its mask.
        retVal.Add(new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode)));
        return retVal.ToArray();
      }

      foreach (var mask in candidates) {
        // Both strings are uppercased and stripped of spaces and dashes so that their positions
        // line up by significant character. For example, mask "ANA NAN" and input "k1a 0b1" become
        // "ANANAN" and "K1A0B1".
        var maskString = mask.ToUpper().Replace(" ", "").Replace("-", "");
        var postalString = postalCode.ToUpper().Replace(" ", "").Replace("-", "");
        for (int x = 0; x < maskString.Length && x < postalString.Length; x++) {
          char postChar = postalString[x];
          char maskChar = maskString[x];

          if (maskChar == 'N') {
            if (!Char.IsDigit(postChar)) {
              //something different
            }
          } else if (maskChar == 'A') {
            if (!Char.IsLetter(postChar)) {
              //something different
            }
          } else if (postChar != maskChar) {
            postalString = postalString.Insert(x, maskChar.ToString());
          }
        }

        // This second pass uses indexes from the unstripped mask to put its spaces and dashes back
        // in place. For example, "K1A0B1" under "ANA NAN" gets a space inserted at index 3 and
        // becomes "K1A 0B1".
        for (int x = 0; x < mask.Length; x++) {
          if (mask[x] == ' ' || mask[x] == '-') {
            postalString = postalString.Insert(x, mask[x].ToString());
          }
        }
        // One tuple is produced per candidate, in the order the database returned the masks.
        // Several masks with the same shape therefore give several formatted versions.
        retVal.Add(new Tuple<string, string>(postalString, mask));
      }

      return retVal.ToArray();
    }
    /// <summary>
    /// Both sides are reduced to letters, digits and dashes, and a mask is kept only if the lengths
    /// match. A digit fails where the mask does not hold N, and a letter fails where it does; a
    /// dash in the input passes at any position. For example, "K1A 0B1" fits "ANA NAN", but "12345"
    /// never fits "NNNNN-NNNN" because the lengths are 5 and 10.
    /// </summary>
    private static string[] GetPostalMaskCandidates(string countryCode, string postalCode) {
      var retVal = new List<string>();
      var validMasks = GetValidPostalMasksForCountry(countryCode);
      var fromInput = Regex.Replace(postalCode, "[^a-zA-Z0-9-]", "");

      foreach (var mask in validMasks) {
        var postalMask = Regex.Replace(mask, "[^a-zA-Z0-9-]", "");
        if (postalMask.Length == fromInput.Length) {
          bool isValidMask = true;
          for (int x = 0; x < fromInput.Length; x++) {
            bool expectedNumeric = postalMask[x] == 'N';
            char c = fromInput[x];
            if ((Char.IsDigit(c) && !expectedNumeric)) {
              // Expecting a letter here but got a digit
              isValidMask = false;
              break;
            } else if (Char.IsLetter(c)) {
              if (expectedNumeric) {
                // Expecting a digit here but got a letter
                isValidMask = false;
                break;
              }
            }
          }
          if (isValidMask) {
            retVal.Add(mask);
          }
        }
      }

      return retVal.ToArray();
    }

    /// <summary>
    /// Gets the date and time the location data was loaded
    /// If Datetime is null, an error happned during execution
    /// </summary>
    /// <returns></returns>
    public static DateTime? GetLoadInformationDateTime(out string errorMessage) {
      errorMessage = "";
      DateTime? result = null;
      try {
        using (var con = new SqlConnection(connectionString)) {
          var cmd = new SqlCommand("SELECT LoadDateTime FROM LoadInformation", con);
          con.Open();
          cmd.CommandType = CommandType.Text;
          var reader = cmd.ExecuteReader();

          if (reader.Read()) {
            // A NULL LoadDateTime makes GetDateTime throw, which the catch below turns into an
            // error message.
            result = reader.GetDateTime(0);
          }
          reader.Close();
          con.Close();
          return result;
        }
      } catch (Exception e) {
        errorMessage = e.Message;
        return null;
      }
    }
    /// <summary>
    /// Uses Windows integrated security against the default local server instance, and every query
    /// in this class opens its own connection with it.
    /// </summary>
    private static string connectionString = @"Server=.; Database=PELVAVIOLocation; Integrated Security=true;";

    /// <summary>
    /// Returns the first column of each row from spGetCountryMasks in the order the procedure gives
    /// them, or an empty array for a country with none. Database errors are not caught here.
    /// </summary>
    private static string[] GetValidPostalMasksForCountry(string countryCode) {
      var retVal = new List<string>();
      using (var con = new SqlConnection(connectionString)) {
        var cmd = new SqlCommand("spGetCountryMasks", con);
        cmd.Parameters.AddWithValue("@CountryCode", countryCode);
        con.Open();
        cmd.CommandType = CommandType.StoredProcedure;
        var reader = cmd.ExecuteReader();
        if (reader.HasRows) {
          while (reader.Read()) {
            retVal.Add(reader.GetString(0));
          }
        }
        reader.Close();
        con.Close();
        return retVal.ToArray();
      }
    }


    /// <summary>
    /// Converts the code to its shape, for example "K1A 0B1" to "ANA NAN" and "12-345" to "NN NNN".
    /// Null or empty input gives "".
    /// </summary>
    private static string GetMaskFromPostalCode(string postalCode) {
      if (string.IsNullOrEmpty(postalCode)) {
        return "";
      }
      var retVal = new StringBuilder();
      foreach (var aChar in postalCode.ToCharArray()) {
        if (Char.IsNumber(aChar)) {
          retVal.Append("N");
        } else if (Char.IsLetter(aChar)) {
          retVal.Append("A");
        } else {
          retVal.Append(" ");
        }
      }
      return retVal.ToString();
    }

    /// <summary>
    /// Each row's first two columns, together with the requested country code, build a State. On
    /// failure the method returns the states read so far along with the exception.
    /// </summary>
    internal static List<State> State_Get(string countryCode, out Exception exception) {
      exception = null;
      var retVal = new List<State>();
      try {

        using (var con = new SqlConnection(connectionString)) {
          var cmd = new SqlCommand("spGetStates", con);
          cmd.Parameters.AddWithValue("@CountryCode", countryCode);
          con.Open();
          cmd.CommandType = CommandType.StoredProcedure;
          var reader = cmd.ExecuteReader();

          if (reader.HasRows) {
            while (reader.Read()) {
              retVal.Add(new State(reader.GetString(0), reader.GetString(1), countryCode));
            }
          }
          reader.Close();
          con.Close();
          return retVal;
        }
      } catch (Exception e) {
        exception = e;
        return retVal;
      }
    }
    /// <summary>
    /// Same as the overload above, except that every state in every country is returned and each
    /// row supplies its own country code in its third column.
    /// </summary>
    internal static List<State> State_Get(out Exception exception) {
      exception = null;
      var retVal = new List<State>();
      try {

        using (var con = new SqlConnection(connectionString)) {
          var cmd = new SqlCommand("spGetAllStates", con);
          con.Open();
          cmd.CommandType = CommandType.StoredProcedure;
          var reader = cmd.ExecuteReader();

          if (reader.HasRows) {
            while (reader.Read()) {
              retVal.Add(new State(reader.GetString(0), reader.GetString(1), reader.GetString(2)));
            }
          }
          reader.Close();
          con.Close();
          return retVal;
        }
      } catch (Exception e) {
        exception = e;
        return retVal;
      }
    }

    /// <summary>
    /// Only the first row is used. No row gives null with no exception, while a parse failure in
    /// the text columns lands in the catch with retVal still null.
    /// </summary>
    internal static CountryCurrency Currency_GetByCountry(string countryCode, out Exception exception) {
      exception = null;
      CountryCurrency retVal = null;
      try {

        using (var con = new SqlConnection(connectionString)) {
          var cmd = new SqlCommand("spGetCurrencyInfo", con);
          cmd.Parameters.AddWithValue("@CountryCode", countryCode);
          con.Open();
          cmd.CommandType = CommandType.StoredProcedure;
          var reader = cmd.ExecuteReader();

          if (reader.HasRows && reader.Read()) {
            String currencyCode = reader.GetString(0);
            String currencyName = reader.GetString(1);
            String siteCountryCode = reader.GetString(2);
            // These three columns arrive as text and are parsed, so a value that is not a number
            // or "True"/"False" throws.
            int baseTransitTime = Int32.Parse(reader.GetString(3));
            int baseCostRate = Int32.Parse(reader.GetString(4));
            Boolean defaultCountry = Boolean.Parse(reader.GetString(5));

            retVal = new CountryCurrency(countryCode, currencyCode, currencyName, siteCountryCode, baseTransitTime, baseCostRate, defaultCountry);
          }
          reader.Close();
          con.Close();
          return retVal;
        }
      } catch (Exception e) {
        exception = e;
        return retVal;
      }
    }
    /// <summary>
    /// A parse failure in one row stops the read, and the method returns the currencies built from
    /// earlier rows together with the exception.
    /// </summary>
    internal static List<CountryCurrency> Currency_Get(out Exception exception) {
      exception = null;
      var retVal = new List<CountryCurrency>();
      try {

        using (var con = new SqlConnection(connectionString)) {
          var cmd = new SqlCommand("spGetCurrencyInfoAll", con);
          con.Open();
          cmd.CommandType = CommandType.StoredProcedure;
          var reader = cmd.ExecuteReader();

          if (reader.HasRows) {
            while (reader.Read()) {
              String countryCode = reader.GetString(0);
              String currencyCode = reader.GetString(1);
              String currencyName = reader.GetString(2);
              String siteCountryCode = reader.GetString(3);
              int baseTransitTime = Int32.Parse(reader.GetString(4));
              int baseCostRate = Int32.Parse(reader.GetString(5));
              Boolean defaultCountry = Boolean.Parse(reader.GetString(6));

              retVal.Add(new CountryCurrency(countryCode, currencyCode, currencyName, siteCountryCode, baseTransitTime,
                baseCostRate, defaultCountry));
            }
          }
          reader.Close();
          con.Close();
          return retVal;
        }
      } catch (Exception e) {
        exception = e;
        return retVal;
      }
    }

    /// <summary>
    /// Two adapters fill the typed Countries dataset over one open connection. The table mappings
    /// send each query's default "Table" result into CountriesAvailable and PostalMasks, and the
    /// dataset relation then hands each country its mask rows.
    /// </summary>
    internal static List<Country> Country_Get(out Exception exception) {
      exception = null;
      var retVal = new List<Country>();
      try {
        using (SqlConnection myConnection = new SqlConnection(connectionString)) {

          SqlCommand command = new SqlCommand("SELECT CountryCode, CountryName, CurrencyAbbrev, CurrencyName, PostalAware FROM CountriesAvailable ORDER BY CountryCode; ", myConnection);
          command.CommandType = CommandType.Text;
          SqlDataAdapter adapter = new SqlDataAdapter(command);
          adapter.TableMappings.Add("Table", "CountriesAvailable");

          var maskeCommand = new SqlCommand("SELECT CountryCode, PostalMask FROM PostalMasks;", myConnection);
          maskeCommand.CommandType = CommandType.Text;
          var masksTableAdapter = new SqlDataAdapter(maskeCommand);
          masksTableAdapter.TableMappings.Add("Table", "PostalMasks");

          myConnection.Open();
          Countries ds = new Countries();

          adapter.Fill(ds);
          masksTableAdapter.Fill(ds);
          myConnection.Close();

          // A country with no mask rows gets an empty ValidMasks array instead of null.
          foreach (CountriesAvailableRow row in ds.CountriesAvailable.Rows) {
            var code = row.CountryCode;
            var name = row.CountryName;
            var currencyAbbrev = row.CurrencyAbbrev;
            var currencyName = row.CurrencyName;
            var isPostalAware = row.PostalAware;
            Country tmp = new Country(code, name, currencyName, currencyAbbrev, isPostalAware);
            var masks = new List<string>();
            foreach (PostalMasksRow maskRow in row.GetPostalMasksRows()) {
              masks.Add(maskRow.PostalMask);
            }
            tmp.ValidMasks = masks.ToArray();

            retVal.Add(tmp);
          }
        }
        // The list comes back sorted by Code. If an error occurs partway through, the countries
        // added up to that point are returned unsorted.
        return retVal.OrderBy(c => c.Code).ToList();
      } catch (Exception e) {
        exception = e;
        return retVal;
      }
    }

    /// <summary>
    /// T must be List&lt;City&gt; or List&lt;CityStateCountryPair&gt;, and any other type throws
    /// only after the query has run. An empty CountryCode skips the query entirely. The out
    /// exception reflects only postal formatting, since SQL errors are not caught.
    /// </summary>
    internal static T City_GetByType<T>(CitySearchCriteria search, out Exception exception) {
      exception = null;
      var retVal = new List<City>();
      var cityPairs = new List<CityStateCountryPair>();

      exception = null;
      Tuple<string, string>[] postalMasks = new Tuple<string, string>[0];

      if (!String.IsNullOrEmpty(search.CountryCode)) {
        Dataset.Cities results = new Dataset.Cities();

        // The typed code's own shape is the fallback mask when the country has no fitting mask.
        string mask = GetMaskFromPostalCode(search.PostalCode);
        using (SqlConnection myConnection = new SqlConnection(connectionString)) {
          // Every criterion left unset is bound to '%' so that it matches everything. The LEFT
          // JOIN keeps cities that have no Routing row, with their depot, zone and cluster columns
          // returned as NULL.
          string querystring = $@"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask
, ISNULL(StateProvinceCode,'') AS StateProvinceCode, ISNULL(StateProvinceName,'') AS StateProvinceName
, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster
FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code
LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode
WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask LIKE @PostalMask) AND (Cities.Name LIKE @CityName) AND (ISNULL(Cities.StateProvinceCode,'') LIKE @StateProvinceCode) AND (ISNULL(Cities.StateProvinceName,'') LIKE @StateProvinceName);";
          string masksString = "";
          string[] maskParameterNames = new string[0];
          if (!String.IsNullOrEmpty(search.PostalCode)) {
            // An exception here means no country mask fits, so the search falls back to the typed
            // code and its own shape.
            postalMasks = EnsurePostalCodeinCorrectFormat(search.CountryCode, search.PostalCode, out exception);
            if (exception != null) {
              postalMasks = new Tuple<string, string>[1];
              postalMasks[0] = new Tuple<string, string>(search.PostalCode, mask);
              masksString = mask;
            } else if (postalMasks.Length > 1) {
              maskParameterNames = postalMasks.Select((c, i) => "@PostalMask" + i).ToArray();
              masksString = string.Join(",", maskParameterNames);
              querystring = $@"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask, ISNULL(StateProvinceCode, '') AS StateProvinceCode, ISNULL(StateProvinceName,'') AS StateProvinceName, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster 
FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode 
WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask in ({masksString})) AND (Cities.Name LIKE @CityName) AND (ISNULL(Cities.StateProvinceCode,'') LIKE @StateProvinceCode) AND (ISNULL(Cities.StateProvinceName,'') LIKE @StateProvinceName);";
            }
          } else { // No postal code entered
            // A single placeholder entry is created so that the row loop can fill it in for each
            // result.
            postalMasks = new Tuple<string, string>[1];
            postalMasks[0] = new Tuple<string, string>("", "");
          }
          var command = new SqlCommand(querystring, myConnection);
          command.Parameters.AddWithValue("@CountryCode", search.CountryCode);
          command.Parameters.AddWithValue("@CityName", "%");
          command.Parameters.AddWithValue("@StateProvinceCode", "%");
          command.Parameters.AddWithValue("@StateProvinceName", "%");
          command.Parameters.AddWithValue("@PostalMask", "%");
          // This binds @PostalMask0.. to each candidate's mask, and it runs only when the IN query
          // was chosen.
          for (int x = 0; x < maskParameterNames.Length; x++) {
            command.Parameters.AddWithValue(maskParameterNames[x], postalMasks[x].Item2);
          }

          if (!String.IsNullOrEmpty(search.PostalCode)) {
            if (postalMasks.Length == 0) {
              command.Parameters["@PostalMask"].Value = mask;
            } else if (postalMasks.Length == 1) {
              command.Parameters["@PostalMask"].Value = postalMasks.Select(c => c.Item2).FirstOrDefault();
            }
          }
          if (!String.IsNullOrEmpty(search.CityName)) {
            // City and state names are prefix matches, while the state code is matched as given.
            command.Parameters["@CityName"].Value = search.CityName + "%";
          }
          if (!String.IsNullOrEmpty(search.StateProvinceCode)) {
            command.Parameters["@StateProvinceCode"].Value = search.StateProvinceCode ;
          }
          if (!String.IsNullOrEmpty(search.StateProvinceName)) {
            command.Parameters["@StateProvinceName"].Value = search.StateProvinceName+ "%";
          }

          myConnection.Open();
          SqlDataAdapter da = new SqlDataAdapter(command);
          da.Fill(results.spGetCityData_ByFilter);
          myConnection.Close();
        }
        // With no postal code entered, the placeholder is refilled for each row. A row whose start
        // equals its end is a single code, and that code becomes the city's PostalCode; otherwise
        // the code is left blank.
        foreach (var row in results.spGetCityData_ByFilter.ToList()) {
          string postalCode = search.PostalCode;
          if (string.IsNullOrEmpty(postalCode)) {
            if (row.PostalCodeStart == row.PostalCodeEnd) {// That means that this is a city result
              postalCode = row.PostalCodeStart;
              postalMasks[0] = new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode));
            } else {
              postalMasks[0] = new Tuple<string, string>("", "");
            }
          }
          foreach (var postalMask in postalMasks) {
            postalCode = postalMask.Item1;
            // With no postal code entered, every row is kept. Otherwise each formatted candidate
            // lying in the row's range adds one City, so a single row can yield several cities.
            // For example, "K1A 0B1" lies within "K1A 0A0".."K1A 9Z9".
            if (IsInPostalRange(postalCode, row.PostalCodeStart, row.PostalCodeEnd) || String.IsNullOrEmpty(search.PostalCode) || search.PostalCode == "") {
              if (typeof(T) == retVal.GetType()) {
                var toAdd = new City();
                toAdd.CityName = row.Name;
                toAdd.CountryCode = row.CountryCode;
                toAdd.CountryName = row.CountryName;
                toAdd.PostalCode = postalCode;
                toAdd.PostalCodeStart = row.PostalCodeStart;
                toAdd.PostalCodeEnd = row.PostalCodeEnd;
                toAdd.PostalCodeMask = row.CountryMask;
                toAdd.IsCountryPostalAware = row.PostalAware;
                toAdd.StateCode = row.StateProvinceCode;
                toAdd.StateName = row.StateProvinceName;
                // The Routing columns can be NULL because of the LEFT JOIN, so they default to ""
                // or 0.
                toAdd.Cluster = row.IsClusterNull() ? "" : row.Cluster;
                toAdd.Zone = row.IsZoneNull() ? "" : row.Zone;
                toAdd.DomDestinationDepotAlpha = row.IsDomDestinationDepotAlphaNull() ? "" : row.DomDestinationDepotAlpha;
                toAdd.DomDestinationDepotNumeric = row.IsDomDestinationDepotNumericNull() ? 0 : row.DomDestinationDepotNumeric;
                toAdd.DomOriginDepotAlpha = row.IsDomOriginDepotAlphaNull() ? "" : row.DomOriginDepotAlpha;
                toAdd.DomOriginDepotNumeric = row.IsDomOriginDepotNumericNull() ? 0 : row.DomOriginDepotNumeric;
                toAdd.IntDestinationDepotAlpha = row.IsIntDestinationDepotAlphaNull() ? "" : row.IntDestinationDepotAlpha;
                toAdd.IntDestinationDepotNumeric = row.IsIntDestinationDepotNumericNull() ? 0 : row.IntDestinationDepotNumeric;
                toAdd.IntOriginDepotAlpha = row.IsIntOriginDepotAlphaNull() ? "" : row.IntOriginDepotAlpha;
                toAdd.IntOriginDepotNumeric = row.IsIntOriginDepotNumericNull() ? 0 : row.IntOriginDepotNumeric;
                retVal.Add(toAdd);
              }
            }
          }
        }
      }

      if (typeof(T) == retVal.GetType()) {
        // Cities are sorted by name. ChangeType returns the list itself, because its type already
        // equals T.
        retVal = retVal.OrderBy(c => c.CityName).ToList();
        return (T)Convert.ChangeType(retVal, typeof(T));
      } else if (typeof(T) == cityPairs.GetType()) {
        cityPairs.Sort();
        return (T)Convert.ChangeType(cityPairs, typeof(T));
      } else {
        throw new Exception($"Datatype not supported: {typeof(T)}");
      }
    }

    /// <summary>
    /// Shorthand for City_GetByType returning List&lt;City&gt;, with the same query, formatting and
    /// error behaviour.
    /// </summary>
    internal static List<City> City_Get(CitySearchCriteria search, out Exception exception) {
      return City_GetByType<List<City>>(search, out exception);
    }
  }


}

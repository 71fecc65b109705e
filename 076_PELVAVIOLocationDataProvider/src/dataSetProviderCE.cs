/*
 * Serves location data (countries, states, currencies, cities and postal masks) from a SQL Server
 * Compact database file that sits beside the assembly. The constructor resolves its services from
 * the container and picks a writable temp folder. It then builds the connection string once
 * through Initialize and keeps one connection open until the application's exit notification. Each
 * query method calls Initialize again, which returns at once after the first success, and then
 * opens its own short-lived connection. Postal codes are matched through masks in which N stands
 * for a digit and A for a letter; city searches filter by mask in SQL and then by postal range in
 * memory. Country lists and city searches are kept in the shared Caching store.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Configuration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using PELVAVIO.Location.DataProvider.Dataset;
using PELVAVIO.Location.DataProvider.Models;
using PELVAVIO.Location.DataProvider.Resources;
using PELVAVIO.Location.DataProvider.Services;

namespace PELVAVIO.Location.DataProvider
{
	/// <summary>
	/// Implements ISQLCELocationProvider over a single .sdf file; the connection string, once
	/// built, is reused for every query this instance makes.
	/// </summary>
	public class dataSetProviderCE : ISQLCELocationProvider
	{
		// Private

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IApplicationCommands _Commands;
		private IDispatcher _Dispatcher;
		/// <summary>
		/// Opened in Initialize and closed only by ToolboxClose or the finalizer; the query methods
		/// open separate connections from the same connection string.
		/// </summary>
		private SqlCeConnection sqlConnAlwaysOpen;
		/// <summary>
		/// Holds the last folder GetTempPath tested, including failed candidates, while tempPath
		/// below keeps the folder that was actually chosen.
		/// </summary>
		private string _TempPath;
		private string tempPath = "";
		/// <summary>
		/// An empty value means Initialize has not succeeded yet; a non-empty value makes every
		/// later Initialize call return true without further work.
		/// </summary>
		private string connectionString = "";
		private string _tempDBFile = "";

		// Constructor

		public dataSetProviderCE(IUnityContainer container)
		{
			_Container = container;
			_EventAggregator = _Container.Resolve<IEventAggregator>();
			_Logger = _Container.Resolve<ILogger>(); ;
			_Commands = _Container.Resolve<IApplicationCommands>();
			_Dispatcher = _Container.Resolve<IDispatcher>();

			// Must run before Initialize, because the chosen folder is embedded in the connection
			// string as its Temp Path.
			tempPath = GetTempPath();

			var initErrorMessage = "";
			// Any failure to find or open the database turns into an exception, so no instance
			// exists without a usable connection string.
			this.Initialize(out initErrorMessage);

			if (!string.IsNullOrEmpty(initErrorMessage))
			{
				throw new Exception(initErrorMessage);
			}

			// The exit subscription is made only after a successful Initialize, so ToolboxClose
			// never runs for an instance whose constructor threw.
			var exitEvent = _EventAggregator.GetEvent<ExitApplicationNotification>();
			if (exitEvent != null)
			{
				exitEvent.Subscribe(ToolboxClose);
			}
		}

		// Methods

		private void ToolboxClose(string s)
		{
			try
			{
				// Any exception is swallowed, including the one raised when the connection was
				// never created.
				if (sqlConnAlwaysOpen.State != ConnectionState.Closed)
				{
					sqlConnAlwaysOpen.Close();
				}

			}
			catch
			{
				// Don't care
			}
		}

		/// <summary>
		/// Repeats the ToolboxClose logic as a last resort for when no exit notification arrived;
		/// all errors are ignored because a finalizer must not throw.
		/// </summary>
		~dataSetProviderCE()
		{
			try
			{
				if (sqlConnAlwaysOpen.State != ConnectionState.Closed)
				{
					sqlConnAlwaysOpen.Close();
				}
			}
			catch
			{
				// Don't care
			}
		}

		internal static void DemandForPermission(string filename, FileIOPermissionAccess permissions)
		{
			// The path is expanded to a full path first, and Demand throws a SecurityException
			// when the required file access is not granted.
			FileIOPermission perm = new System.Security.Permissions.FileIOPermission(permissions, Path.GetFullPath(filename));
			perm.Demand();
		}

		/// <summary>
		/// Finds the database file, builds the connection string and opens the shared connection.
		/// It returns false with a message on failure, and true with an empty message on success or
		/// when it was already initialized.
		/// </summary>
		internal bool Initialize(out string errorMessage)
		{
			var mdbFile = "";
			errorMessage = "";
			try
			{
				if (!string.IsNullOrEmpty(this.connectionString))
				{
					return true;
				}

				var fileName = "PELVAVIOLocationData.sdf";

				string typeFolderPath = Models.Paths.GetTypeFolderPath(typeof(dataSetProviderCE));
				// Inside the installed module folder the file is expected right next to the
				// assembly. Otherwise the bin\Debug or bin\Release part is removed so the file is
				// found in the project folder: "C:\proj\bin\Debug\" becomes "C:\proj\\" and then
				// "C:\proj\".
				if (typeFolderPath.Contains(PriraVik.Client.Infrastructure.Paths.ModulePath))
				{
					mdbFile = Path.Combine(typeFolderPath, fileName);
				}
				else
				{
					typeFolderPath = typeFolderPath.Replace(@"bin\Debug", "");
					typeFolderPath = typeFolderPath.Replace(@"bin\Release", "");
					typeFolderPath = typeFolderPath.Replace(@"\\", @"\");
					mdbFile = Path.Combine(typeFolderPath, fileName);
				}

				if (!File.Exists(mdbFile))
				{
					// Clearing the string means the next Initialize call searches for the file
					// again instead of returning early.
					this.connectionString = "";
					errorMessage = string.Format("Location Database file not found: {0}", mdbFile);
					// Shows the missing-file message to the user as well as returning it to the
					// caller.
					this._Commands.NotificationAreaMessage(errorMessage);
					return false;
				}

				// On OS versions 6.0 to 6.2 the file opens in read-write mode with the temp
				// folder. Elsewhere it opens read-only with the temp folder when one was found, or
				// in shared-read mode without a Temp Path when GetTempPath returned empty.
				if (this.Windows7)
				{
					this.connectionString = string.Format(@"Data Source={0};Persist Security Info=False; Max Database Size=4091;Mode='Read Write';Temp Path={1}", mdbFile, tempPath);
					Log(@"Win 7 Connection string: " + this.connectionString);
				}
				else
				{
					if (!string.IsNullOrEmpty(tempPath))
					{
						this.connectionString = string.Format(@"Data Source={0};Persist Security Info=False; Max Database Size=4091;File Mode=Read Only;Temp Path={1}", mdbFile, tempPath);
						Log(@"Connection string: " + this.connectionString);
					}
					else
					{
						this.connectionString = string.Format(@"Data Source={0};Persist Security Info=False; Max Database Size=4091;Mode='Shared Read';", mdbFile);
						Log(@"Connection string: " + this.connectionString);
					}
				}

				sqlConnAlwaysOpen = new SqlCeConnection(connectionString);

				// If opening fails, connectionString stays set, so later Initialize calls on this
				// instance report success without trying to open again.
				EnsureConnectionOpen(out errorMessage);

				if(errorMessage.Length > 0)
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Opens the shared connection only when it is Closed; any other state is left as it is. A
		/// failure is logged twice as critical (connection string, then the full exception) and
		/// returned as a message instead of being thrown.
		/// </summary>
		private void EnsureConnectionOpen(out string errorMessage)
		{
			errorMessage = "";
			
			try
			{
				if (sqlConnAlwaysOpen.State == ConnectionState.Closed)
				{
					sqlConnAlwaysOpen.Open();
				}
			}
			catch (Exception ex)
			{
				Log(@"Error opening Conenction string: " + connectionString, TraceEventType.Critical, Priority.High);
				Log(@"Error opening Conenction string: " + ex, TraceEventType.Critical, Priority.High);

				errorMessage = ex.Message;
			}
		}

		/// <summary>
		/// Uses the LoadInformation query as a probe, so this is true whenever that query ran
		/// without error, even if the table is empty and no date came back.
		/// </summary>
		public bool TestDatabase()
		{
			var m = "";
			this.GetLoadInformationDateTime(out m);

			if (string.IsNullOrEmpty(m))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Proves the folder is writable by creating and then deleting a small file named from the
		/// current time. Any exception, such as a missing folder, denied access or an invalid path,
		/// gives false.
		/// </summary>
		private bool canWrite(string folder)
		{
			try
			{
				var testFileName = DateTime.Now.ToString("MMddyyyy_mmss_fffff") + ".txt";
				var testFile = Path.Combine(folder, testFileName);
				File.WriteAllText(testFile, "test write");
				File.Delete(testFile);
				Log("Can write to folder: " + folder);
				return true;
			}
			catch (Exception ex)
			{
				Log("Can not write to folder: " + folder + Environment.NewLine + ex.Message, TraceEventType.Error, Priority.High);
				return false;
			}
		}

		/// <summary>
		/// Tries folders in a fixed order and returns the first writable one: the folder named in
		/// LocationProviderRedirect.cfg, then DatabasePath, then the user's Personal folder, then
		/// the system temp folder, then the assembly folder.
		/// </summary>
		private string GetTempPath()
		{
			var settingsFile = Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, "LocationProviderRedirect.cfg");

			if (File.Exists(settingsFile))
			{
				// The whole file text is used as the folder path without trimming.
				_TempPath = File.ReadAllText(settingsFile);
				if (this.canWrite(_TempPath))
				{
					return _TempPath;
				}
			}

			// This is the preferred location.
			_TempPath = PriraVik.Client.Infrastructure.Paths.DatabasePath;
			if (this.canWrite(_TempPath))
			{
				return _TempPath;
			}

			// Second Choice.
			_TempPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (this.canWrite(_TempPath))
			{
				return _TempPath;
			}

			// Third Choice
			_TempPath = Path.GetTempPath();
			if (this.canWrite(_TempPath))
			{
				return _TempPath;
			}

			// Fourth Choice, attept inside folder.
			_TempPath = Models.Paths.GetTypeFolderPath(typeof(dataSetProviderCE));
			if (this.canWrite(_TempPath))
			{
				return _TempPath;
			}

			// If all fails. Return Empty.
			_TempPath = "";
			return _TempPath;
		}

		// Util

		private bool Windows7
		{
			// True for major version 6 with a minor version below 3, which GetOsName lists as
			// Vista/Server 2008, 7 and 8. Each read also logs the OS name and version. Any
			// exception gives false.
			get
			{
				try
				{
					var version = Environment.OSVersion.Version.ToString();
					Log(GetOsName(Environment.OSVersion));
					Log("Windows Version: `" + version + "`");
					if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor < 3)
					{
						return true;
					}

					return false;
				}
				catch (Exception)
				{
				}

				return false;
			}
		}

		private string GetOsName(OperatingSystem os_info)
		{
			// Builds the key from major and minor version only, so "6.1" maps to the 7/Server 2008
			// R2 label; the result is used only for logging.
			switch (os_info.Version.Major + "." + os_info.Version.Minor)
			{
				case "10.0": return "10/Server 2016";
				case "6.3": return "8.1/Server 2012 R2";
				case "6.2": return "8/Server 2012";
				case "6.1": return "7/Server 2008 R2";
				case "6.0": return "Server 2008/Vista";
				case "5.2": return "Server 2003 R2/Server 2003/XP 64-Bit Edition";
				case "5.1": return "XP";
				case "5.0": return "2000";
				default: return "Unknown";
			}

		}

		private void Log(string msg, TraceEventType eventType = TraceEventType.Information, Priority priority = Priority.Lowest, int eventID = 1)
		{
			// Nothing is written when no logger was resolved or logging is turned off; every entry
			// goes under the same fixed category name.
			if (_Logger != null && _Logger.LoggingEnabled())
			{
				_Logger.Log(msg, @"PELVAVIO Location Provider", priority, eventID, eventType);
			}
		}

		private void Log(Exception exception)
		{
			Log(exception.Message, TraceEventType.Error, Priority.High);
		}

		public bool EnableThreading { get; internal set; }

		private bool IsInPostalRange(String postalCode, String postalStart, String postalEnd)
		{
			// A code matches only a range of exactly the same length, so "1234" never falls in
			// "10000"–"19999". Comparison is case-insensitive and uses the current culture:
			// "12345" in "12000"–"12999" gives true. Three empty strings also give true.
			if (postalCode.Length != postalStart.Length || postalCode.Length != postalEnd.Length)
			{
				return false;
			}

			var startCompareValue = String.Compare(postalCode, postalStart, true);
			var endCompareValue = String.Compare(postalCode, postalEnd, true);

			if (startCompareValue >= 0 && endCompareValue <= 0)
			{
				return true;
			}

			return false;
		}

		[Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
		public String EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception)
		{
			exception = null;

			// The mask of the raw input is the fallback, and it is the one returned when
			// formatting fails or no candidate matches a city.
			postalMask = GetMaskFromPostalCode(postalCode);

			var postalCodes = this.EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);

			// If no mask is known for the country, the inner overload sets an exception, so the
			// raw input is returned unchanged.
			if(exception != null)
			{
				return postalCode;
			}

			if (postalCodes.Length == 0)
			{
				return postalCode;
			}

			// The first candidate that finds at least one city whose postal code has the
			// candidate's mask is returned; otherwise the first candidate. Each candidate costs one
			// City_Get.
			foreach (var entry in postalCodes)
			{
				CitySearchCriteria search = new CitySearchCriteria();
				search.CountryCode = countryCode;
				search.PostalCode = entry.Item1;
				var cities = this.City_Get(search, out exception);
				if (exception == null)
				{
					if (cities.Count > 0)
					{
						var p = this.GetMaskFromPostalCode(cities[0].PostalCode);
						if (p == entry.Item2)
						{
							postalMask = p;
							return entry.Item1;
						}
					}
				}
			}

			return postalCodes[0].Item1;
		}

		/// <summary>
		/// Returns one (formatted code, mask) pair per mask of the country that fits the input's
		/// shape. An empty input gives an empty array and no exception. If no mask fits, it sets an
		/// exception and returns the raw code with its own derived mask. Errors from the mask query
		/// are not caught here.
		/// </summary>
		public Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)
		{
			exception = null;
			var retList = new List<Tuple<string, string>>();

			if(postalCode == "")
			{
				return retList.ToArray();
			}

			var s = this.GetPostalMaskCandidates(countryCode, postalCode);
			if (s.Length == 0)
			{
				exception = new Exception(string.Format("{0} {1}", Resources.Resources.DidNotFindMask, countryCode));
				retList.Add(new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode)));
				return retList.ToArray();
			}

			foreach (var mask in s)
			{
				// Both sides drop spaces and dashes so that positions line up. Mask characters
				// other than N and A are literals that get inserted into the code where it
				// differs.
				var m = mask.ToUpper().Replace(" ", "").Replace("-", "");
				var p = postalCode.ToUpper().Replace(" ", "").Replace("-", "");

				for (int i = 0; i < m.Length && i < p.Length; i++)
				{
					var endChar = p[i];
					var maskChar = m[i];
					if (maskChar != 'N' && maskChar != 'A' && endChar != maskChar)
					{
						p = p.Insert(i, maskChar.ToString());
					}
				}

				// Separators are put back at the positions they hold in the original mask, working
				// left to right. For mask "NNN NN" and input "12345" a space goes in at index 3,
				// giving "123 45".
				for (int i = 0; i < mask.Length; i++)
				{
					if (mask[i] == ' ' || mask[i] == '-')
					{
						p = p.Insert(i, mask[i].ToString());
					}
				}

				retList.Add(new Tuple<string, string>(p, mask));
			}

			return retList.ToArray();
		}

		/// <summary>
		/// Keeps masks whose letters, digits and dashes are exactly as many as those of the input.
		/// Each input digit needs an N at that position, and each input letter needs anything but
		/// N; dashes in the input match any mask character. "SW1A 1AA" becomes "SW1A1AA" and fits
		/// mask "AANA NAA".
		/// </summary>
		private string[] GetPostalMaskCandidates(string countryCode, string postalCode)
		{
			List<string> results = new List<string>();
			string[] masks = GetValidPostalMasksForCountry(countryCode);

			// Keep only the letters, digits and dashes of the postal code
			var inputLettersOnly = System.Text.RegularExpressions.Regex.Replace(postalCode, "[^a-zA-Z0-9-]", "");

			// For each mask, check if the number of letters match the mask
			foreach (string mask in masks)
			{
				var maskCleaned = System.Text.RegularExpressions.Regex.Replace(mask, "[^a-zA-Z0-9-]", "");
				if (maskCleaned.Length == inputLettersOnly.Length)
				{
					// Check if all letters in the mask match the postal code
					bool match = true;
					for (int i = 0; i < inputLettersOnly.Length; i++)
					{
						bool maskDigit = maskCleaned[i] == 'N';
						char inputChar = inputLettersOnly[i];
						// Check if the character is a digit
						if (char.IsDigit(inputChar))
						{
							if (!maskDigit)
							{
								match = false;
								break;
							}

						}// Check if the character is a letter
						else if (char.IsLetter(inputChar))
						{
							if (maskDigit)
							{
								match = false;
								break;
							}

						}
					}

					// If all letters match, add the mask to the results
					if (match)
					{
						results.Add(mask);
					}
				}
			}

			return results.ToArray();
		}

		/// <summary>
		/// Reads the first LoadDateTime row only. It returns null both when the table is empty
		/// (message stays empty) and on any error (message set).
		/// </summary>
		public DateTime? GetLoadInformationDateTime(out string errorMessage)
		{
			DateTime? returnValue = null;
			this.Initialize(out errorMessage);
			try
			{
				if (!string.IsNullOrEmpty(errorMessage))
				{
					throw new Exception(errorMessage);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT LoadDateTime FROM LoadInformation", sqlConn);
					sqlConn.Open();
					selectCommand.CommandType = CommandType.Text;
					// The reader and connection are closed explicitly on success; on an exception
					// the using block still disposes the connection.
					SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
					if (dr1.Read())
					{
						returnValue = dr1.GetDateTime(0);
					}

					dr1.Close();
					sqlConn.Close();
					return returnValue;
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Unlike the public readers, this throws on initialization or query errors instead of
		/// reporting them, and callers such as GetPostalMaskCandidates let them propagate.
		/// </summary>
		private string[] GetValidPostalMasksForCountry(string countryCode)
		{
			var retList = new List<string>();
			var errorMessage = "";
			this.Initialize(out errorMessage);

			if (!string.IsNullOrEmpty(errorMessage))
			{
				throw new Exception(errorMessage);
			}

			using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
			{
				SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT PostalMask FROM PostalMasks WHERE(CountryCode = @CountryCode)", sqlConn);
				selectCommand.Parameters.AddWithValue("@CountryCode", countryCode);
				sqlConn.Open();
				selectCommand.CommandType = CommandType.Text;
				SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
				while (dr1.Read())
				{
					retList.Add(dr1.GetString(0));
				}

				dr1.Close();
				sqlConn.Close();
				return retList.ToArray();
			}
		}

		/// <summary>
		/// Turns a postal code into its mask: digits become N, letters A, dashes stay and any other
		/// character becomes a space, so "K1A 0B1" becomes "ANA NAN". Null or empty input gives an
		/// empty string.
		/// </summary>
		private string GetMaskFromPostalCode(string postalCode)
		{
			if (string.IsNullOrEmpty(postalCode))
			{
				return "";
			}

			var sb = new StringBuilder();
			foreach (char c in postalCode.ToCharArray())
			{
				if (char.IsNumber(c))
				{
					sb.Append('N');
				}
				else if (char.IsLetter(c))
				{
					sb.Append('A');
				}
				else
				{
					if (c == '-')
					{
						sb.Append(c);
					}
					else
					{
						sb.Append(' ');
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Rows read before a failure stay in the returned list, so a non-null exception may come
		/// with a partial list.
		/// </summary>
		public List<State> State_Get(string countryCode, out Exception exception)
		{
			var m = "";
			this.Initialize(out m);
			exception = null;
			var retList = new List<State>();
			try
			{
				if (!string.IsNullOrEmpty(m))
				{
					throw new Exception(m);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT StateCode, StateName FROM StatesAvailable WHERE(CountryCode = @CountryCode)", sqlConn);
					selectCommand.Parameters.AddWithValue("@CountryCode", countryCode);
					sqlConn.Open();
					selectCommand.CommandType = CommandType.Text;
					SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
					while (dr1.Read())
					{
						retList.Add(new State(dr1.GetString(0), dr1.GetString(1), countryCode));
					}

					dr1.Close();
					sqlConn.Close();
					return retList;
				}
			}
			catch (Exception ex)
			{
				exception = ex;
				return retList;
			}
		}

		/// <summary>
		/// Looks the country up in the cached result of Country_Get. An unknown code sets an
		/// exception and returns false, just as a load failure does.
		/// </summary>
		public Boolean IsPostalAware(string countryCode, out Exception exception)
		{
			exception = null;
			try
			{
				var countries = this.Country_Get(out exception);
				if (exception != null)
				{
					return false;
				}

				var country = countries.Where(c => c.Code == countryCode).FirstOrDefault();
				if(country != null)
				{
					return Convert.ToBoolean(country.PostalAware.Enabled);
				}

				exception = new Exception(string.Format("Did not find Country: {0}", countryCode));
				return false;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;;
			}
		}

		/// <summary>
		/// Returns the states of all countries ordered by state code; on failure the rows read so
		/// far are returned with the exception.
		/// </summary>
		public List<State> State_Get(out Exception exception)
		{
			exception = null;
			var retList = new List<State>();
			var m = "";
			this.Initialize(out m);
			try
			{
				if (!string.IsNullOrEmpty(m))
				{
					throw new Exception(m);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT StateCode, StateName, CountryCode FROM StatesAvailable ORDER BY StateCode", sqlConn);
					sqlConn.Open();
					selectCommand.CommandType = CommandType.Text;
					SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
					while (dr1.Read())
					{
						retList.Add(new State(dr1.GetString(0), dr1.GetString(1), dr1.GetString(2)));
					}

					dr1.Close();
					sqlConn.Close();
					return retList;
				}
			}
			catch (Exception ex)
			{
				exception = ex;
				return retList;
			}
		}

		/// <summary>
		/// Uses the first matching row only. The number, minor-unit and fund columns are stored as
		/// text and parsed, so a malformed value ends in an exception and a null result, because
		/// the object is built only after all parses succeed.
		/// </summary>
		public CountryCurrency Currency_GetByCountry(string countryCode, out Exception exception)
		{
			exception = null;
			CountryCurrency retObj = null;
			var m = "";
			this.Initialize(out m);
			try
			{
				if (!string.IsNullOrEmpty(m))
				{
					throw new Exception(m);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT CountryName, CcyNm, Ccy, CcyNbr, CcyMnrUnts, IsFund FROM Currencies WHERE(CountryCode = @CountryCode);", sqlConn);
					selectCommand.Parameters.AddWithValue("@CountryCode", countryCode);
					sqlConn.Open();
					selectCommand.CommandType = CommandType.Text;
					SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
					if (dr1.Read())
					{
						var countryName = dr1.GetString(0);
						var currencyName = dr1.GetString(1);
						var currencyCode = dr1.GetString(2);
						var currencyNumber = int.Parse(dr1.GetString(3));
						var currencyMinorUnits = int.Parse(dr1.GetString(4));
						var isFund = bool.Parse(dr1.GetString(5));

						retObj = new CountryCurrency(countryCode, countryName, currencyName, currencyCode, currencyNumber, currencyMinorUnits, isFund);
					}

					dr1.Close();
					sqlConn.Close();
					return retObj;
				}
			}
			catch (Exception ex)
			{
				exception = ex;
				return retObj;
			}
		}

		/// <summary>
		/// Same parsing as Currency_GetByCountry, but for every row; currencies parsed before a
		/// failure remain in the returned list.
		/// </summary>
		public List<CountryCurrency> Currency_Get(out Exception exception)
		{
			exception = null;
			List<CountryCurrency> retList = new List<CountryCurrency>();
			var m = "";
			this.Initialize(out m);
			try
			{
				if (!string.IsNullOrEmpty(m))
				{
					throw new Exception(m);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCommand = new SqlCeCommand(@"SELECT CountryCode, CountryName, CcyNm, Ccy, CcyNbr, CcyMnrUnts, IsFund FROM Currencies", sqlConn);
					sqlConn.Open();
					selectCommand.CommandType = CommandType.Text;
					SqlCeDataReader dr1 = selectCommand.ExecuteReader(); //Will Could Contains More Than One Value, So Use Reader
					while (dr1.Read())
					{
						var countryCode = dr1.GetString(0);
						var countryName = dr1.GetString(1);
						var currencyName = dr1.GetString(2);
						var currencyCode = dr1.GetString(3);
						var currencyNumber = int.Parse(dr1.GetString(4));
						var currencyMinorUnits = int.Parse(dr1.GetString(5));
						var isFund = bool.Parse(dr1.GetString(6));
						retList.Add(new CountryCurrency(countryCode, countryName, currencyName, currencyCode, currencyNumber, currencyMinorUnits, isFund));
					}

					dr1.Close();

					sqlConn.Close();

					return retList;
				}
			}
			catch (Exception ex)
			{
				exception = ex;
				return retList;
			}
		}

		public List<Country> Country_Get(out Exception exception)
		{
			exception = null;
			List<Country> retList = new List<Country>();

			// Check to see if we already loaded the countries.
			if (Caching.Countries.Count > 0)
			{
				return Caching.Countries;
			}

			var m = "";
			this.Initialize(out m);
			try
			{
				if (!string.IsNullOrEmpty(m))
				{
					throw new Exception(m);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					SqlCeCommand selectCountriesCommand = new SqlCeCommand(@"SELECT CountryCode, CountryName, CurrencyAbbrev, CurrencyName, PostalAware FROM CountriesAvailable ORDER BY CountryCode; ", sqlConn);
					selectCountriesCommand.CommandType = CommandType.Text;

					// Both adapters fill the same typed dataset over one open connection, and the
					// dataset relation then links each country row to its PostalMasks rows.
					SqlCeDataAdapter daCountries = new SqlCeDataAdapter(selectCountriesCommand);
					daCountries.TableMappings.Add("Table", "CountriesAvailable");

					SqlCeCommand selectMasksCommand = new SqlCeCommand(@"SELECT CountryCode, PostalMask FROM PostalMasks;", sqlConn);
					selectMasksCommand.CommandType = CommandType.Text;

					System.Data.Common.DataAdapter daMasks = new SqlCeDataAdapter(selectMasksCommand);
					daMasks.TableMappings.Add("Table", "PostalMasks");

					sqlConn.Open();

					Dataset.Countries dsCountry = new Dataset.Countries();
					daCountries.Fill(dsCountry);
					daMasks.Fill(dsCountry);

					sqlConn.Close();

					foreach (Dataset.Countries.CountriesAvailableRow cr in dsCountry.CountriesAvailable.Rows)
					{
						var countryCode = cr.CountryCode;
						var countryName = cr.CountryName;
						var currencyAbbrev = cr.CurrencyAbbrev;
						var currencyName = cr.CurrencyName;
						var postalAware = cr.PostalAware;
						Country c = new Country(countryCode, countryName, currencyName, currencyAbbrev, postalAware);

						List<String> validMasks = new List<string>();
						foreach (var m1 in cr.GetPostalMasksRows())
						{
							validMasks.Add(m1.PostalMask);
						}
						c.ValidMasks = validMasks.ToArray();

						retList.Add(c);
					}
				}

				// The cache is set only after all rows are converted. Callers get the cached list
				// instance itself, sorted by country code.
				Caching.Countries = retList.OrderBy(k => k.Code).ToList();

				return Caching.Countries;
			}
			catch (Exception ex)
			{
				exception = ex;
				// On failure the cache is left untouched and any countries built before the error
				// are returned.
				return retList;
			}
		}

		/// <summary>
		/// An empty CountryCode returns an empty result without touching the database, while an
		/// initialization failure throws. Only List&lt;City&gt; is filled with cities;
		/// List&lt;CityStateCountryPair&gt; is sorted and returned, and any other type throws.
		/// </summary>
		public T City_GetByType<T>(CitySearchCriteria search, out Exception exception)
		{
			exception = null;
			List<City> retList = new List<City>();
			List<CityStateCountryPair> retListCSC = new List<CityStateCountryPair>();
			exception = null;
			Tuple<string, string>[] postalCodes = new Tuple<string, string>[0];

			if (!string.IsNullOrEmpty(search.CountryCode))
			{
				Dataset.Cities ds = new Dataset.Cities();

				var masked = this.GetMaskFromPostalCode(search.PostalCode);

				var initError = "";
				this.Initialize(out initError);
				if (!string.IsNullOrEmpty(initError))
				{
					throw new Exception(initError);
				}

				using (SqlCeConnection sqlConn = new SqlCeConnection(connectionString))
				{
					var queryString = @"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask, StateProvinceCode, StateProvinceName, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask LIKE @PostalMask) AND (Cities.Name LIKE @CityName) AND (Cities.StateProvinceCode LIKE @StateProvinceCode) AND (Cities.StateProvinceName LIKE @StateProvinceName);";

					var inClausePostalCodes = "";
					// With several mask candidates the LIKE on CountryMask becomes an IN over
					// numbered parameters @PostalMask0..n. With one candidate, the LIKE uses that
					// candidate's mask. When formatting reported an error, the search falls back
					// to the raw input and its derived mask.
					if (!string.IsNullOrEmpty(search.PostalCode))
					{
						postalCodes = EnsurePostalCodeinCorrectFormat(search.CountryCode, search.PostalCode, out exception);

						if (exception != null)
						{
							postalCodes = new Tuple<string, string>[1];
							postalCodes[0] = new Tuple<string, string>(search.PostalCode, masked);
							inClausePostalCodes = masked;
						}
						else if (postalCodes.Length > 1)
						{
							inClausePostalCodes = string.Join(",", postalCodes.Select((c, i) => "@PostalMask" + i));
							queryString = string.Format(@"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask, StateProvinceCode, StateProvinceName, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask in ({0})) AND (Cities.Name LIKE @CityName) AND (Cities.StateProvinceCode LIKE @StateProvinceCode) AND (Cities.StateProvinceName LIKE @StateProvinceName);", inClausePostalCodes);
						}
					}
					else
					{
						// A blank placeholder pair keeps postalCodes non-empty, so the row loop
						// below can overwrite index 0 for each row.
						postalCodes = new Tuple<string, string>[1];
						postalCodes[0] = new Tuple<string, string>("", "");
					}



					SqlCeCommand selectCommand = new SqlCeCommand(queryString, sqlConn);
					selectCommand.Parameters.AddWithValue("@CountryCode", search.CountryCode);
					// Every filter starts as "%" so that criteria left empty match all rows; only
					// those supplied are narrowed below.
					selectCommand.Parameters.AddWithValue("@CityName", "%");
					selectCommand.Parameters.AddWithValue("@StateProvinceCode", "%");
					selectCommand.Parameters.AddWithValue("@StateProvinceName", "%");
					selectCommand.Parameters.AddWithValue("@PostalMask", "%");

					if (!string.IsNullOrEmpty(search.PostalCode))
					{
						if (postalCodes.Length == 0)
						{
							selectCommand.Parameters["@PostalMask"].Value = masked;
						}
						else if (postalCodes.Length == 1)
						{
							selectCommand.Parameters["@PostalMask"].Value = postalCodes.Select(c => c.Item2).FirstOrDefault();
						}
						else
						{
							for (int i = 0; i < postalCodes.Length; i++)
							{
								selectCommand.Parameters.AddWithValue("@PostalMask" + i, postalCodes[i].Item2);
							}
						}
					}

					if (!string.IsNullOrEmpty(search.CityName))
					{
						// City and state names are prefix matches through the appended "%", while
						// the state code is matched as given.
						selectCommand.Parameters["@CityName"].Value = search.CityName + "%";
					}

					if (!string.IsNullOrEmpty(search.StateProvinceCode))
					{
						selectCommand.Parameters["@StateProvinceCode"].Value = search.StateProvinceCode;
					}

					if (!string.IsNullOrEmpty(search.StateProvinceName))
					{
						selectCommand.Parameters["@StateProvinceName"].Value = search.StateProvinceName + "%";
					}

					sqlConn.Open();
					var da = new SqlCeDataAdapter(selectCommand);
					da.Fill(ds.spGetCityData_ByFilter);
					sqlConn.Close();
				}

				foreach (Cities.spGetCityData_ByFilterRow row in ds.spGetCityData_ByFilter.ToList())
				{
					// Look for a match in the Ranges
					var pc = search.PostalCode;
					// Without a search postal code, a row whose range holds a single code reports
					// that code and its mask; otherwise the city carries an empty postal code.
					if (string.IsNullOrEmpty(pc) && row.PostalCodeStart == row.PostalCodeEnd)
					{
						pc = row.PostalCodeStart;
						postalCodes[0] = new Tuple<string, string>(pc, GetMaskFromPostalCode(pc));
					}
					else if (string.IsNullOrEmpty(pc))
					{
						postalCodes[0] = new Tuple<string, string>("", "");
					}

					foreach (var postalPair in postalCodes)
					{
						pc = postalPair.Item1;
						// With a postal code, each candidate is checked against the row's range,
						// so one row can add one city per matching candidate. Without one, every
						// row is accepted.
						if (IsInPostalRange(pc, row.PostalCodeStart, row.PostalCodeEnd) || string.IsNullOrEmpty(search.PostalCode) || search.PostalCode == "")
						{
							if (typeof(T) == retList.GetType())
							{
								var city = new PriraVik.BusinessObjects.City();
								city.CityName = row.Name;
								city.CountryCode = row.CountryCode;
								city.CountryName = row.CountryName;
								city.PostalCode = pc;
								city.PostalCodeStart = row.PostalCodeStart;
								city.PostalCodeEnd = row.PostalCodeEnd;
								city.PostalCodeMask = row.CountryMask;
								city.IsCountryPostalAware = row.PostalAware;
								city.StateCode = row.StateProvinceCode;
								city.StateName = row.StateProvinceName;

								// Routing columns come from a LEFT OUTER JOIN and may be null;
								// nulls become "" or 0 instead of throwing from the typed row
								// accessors.
								city.Cluster = row.IsClusterNull() ? "" : row.Cluster;
								city.Zone = row.IsZoneNull() ? "" : row.Zone;

								city.DomDestinationDepotAlpha = row.IsDomDestinationDepotAlphaNull() ? "" : row.DomDestinationDepotAlpha;
								city.DomDestinationDepotNumeric = row.IsDomDestinationDepotNumericNull() ? 0 : row.DomDestinationDepotNumeric;

								city.DomOriginDepotAlpha = row.IsDomOriginDepotAlphaNull() ? "" : row.DomOriginDepotAlpha;
								city.DomOriginDepotNumeric = row.IsDomOriginDepotNumericNull() ? 0 : row.DomOriginDepotNumeric;

								city.IntDestinationDepotAlpha = row.IsIntDestinationDepotAlphaNull() ? "" : row.IntDestinationDepotAlpha;
								city.IntDestinationDepotNumeric = row.IsIntDestinationDepotNumericNull() ? 0 : row.IntDestinationDepotNumeric;

								city.IntOriginDepotAlpha = row.IsIntOriginDepotAlphaNull() ? "" : row.IntOriginDepotAlpha;
								city.IntOriginDepotNumeric = row.IsIntOriginDepotNumericNull() ? 0 : row.IntOriginDepotNumeric;

								retList.Add(city);
							}
						}
					}
				}
			}

			if (typeof(T) == retList.GetType())
			{
				// Cities are sorted by name only after all rows have been collected.
				retList = retList.OrderBy(c => c.CityName).ToList();

				return (T)Convert.ChangeType(retList, typeof(T));
			}

			if (typeof(T) == retListCSC.GetType())
			{
				retListCSC.Sort();
				return (T)Convert.ChangeType(retListCSC, typeof(T));
			}

			throw new Exception(string.Format("Datatype not supported: {0}", typeof(T)));
		}

		public List<City> City_Get(CitySearchCriteria search, out Exception exception)
		{
			exception = null;


			// A MaxSearchCacheCount of 0 turns the search cache off entirely.
			if(Caching.MaxSearchCacheCount == 0)
			{
				return this.City_GetByType<List<City>>(search, out exception);
			}


			var loaded = Caching.GetSearchCache(search);
			if (loaded != null)
			{
				// A cache hit returns a new list built from the cached array, so the caller cannot
				// change what is cached.
				return loaded.Cities.ToList();
			}

			var cities = this.City_GetByType<List<City>>(search, out exception);
			// The result is cached whether or not an exception was reported, so a later identical
			// search returns it from the cache without querying.
			Caching.AddSearchCache(search, cities.ToArray());

			return cities;
		}
	}
}

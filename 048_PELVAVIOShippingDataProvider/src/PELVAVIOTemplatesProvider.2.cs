/*
 * Stores shipping templates in one database table through Entity Framework, each row holding a few
 * searchable address columns plus the whole Shipment serialized as XML. The methods open a fresh
 * context per call on a connection built from saved settings, catch every failure and report it in
 * a DatabaseMessage with Status, Message and DetailedError instead of throwing. Writes, except
 * PurgeXML itself, publish PELVAVIOTemplateAddedEvent on the UI dispatcher unless _Importing is
 * set. The synchronous members used by the integration and merge interfaces block on the async
 * methods and turn a failed message into an exception.
 */
using System;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using System.Data.Common;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using Microsoft.Practices.Prism.Events;
using System.Data;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows.Documents;
using PELVAVIO.Shipping.BusinessObjects.Reflection;
using PriraVik.Languages.Resources;
using TemplateItem = PELVAVIO.Shipping.BusinessObjects.TemplateItem;
using LinqKit;

namespace PELVAVIO.Shipping.DataProvider
{
	/// <summary>
	/// Shared state is only the connection settings read in the constructor, the logger, the event
	/// aggregator and the _Importing flag; each database call otherwise stands alone.
	/// </summary>
	public class PELVAVIOTemplatesProvider: IImportableProvider, ITNTTemplatesProvider, ITemplateMergeable
	{
		private string _connectionString;

		private string _provider;
		private Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator;

		/// <summary>
		/// One ownership scope for a template search; value holds the user ID as an int for User, a
		/// List&lt;int&gt; of group IDs for Group, and nothing for Global.
		/// </summary>
		public struct Searchtypes
		{
			public searchType t;

			public Object value;

		}

		/// <summary>
		/// Connection settings are loaded once here; later changes to the saved settings are not
		/// seen by this instance.
		/// </summary>
		public PELVAVIOTemplatesProvider(ILogger logger, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator)
		{
			DatabaseConnection s = new DatabaseConnection();

			s.Load();

			_connectionString = s.ConnectionString;

			_provider = s.Provider;

			_logger = logger;

			_eventaggregator = eventaggregator;

		}
		public string StartingObjectName
		{
			get
			{
				return "PELVAVIO Shipping Template";
			}
		}
		public string UniqueID
		{
			get
			{
				return
				"pelvavio_template_mergeprovider_20191106";
			}
		}

		/// <summary>
		/// When true, write methods skip publishing the template event; no shown code sets it.
		/// </summary>
		private bool _Importing = false;

		/// <summary>
		/// Blocks on GetAsync() and throws when the result's Status is false, with DetailedError as
		/// the inner exception's message. Only ID and name are copied; the list keeps GetAsync's
		/// ordering by name.
		/// </summary>
		public List<PriraVik.Client.Infrastructure.Integration.TemplateItem> GetObjectList
		{
			get
			{
				var results = GetAsync().GetAwaiter().GetResult();

				if (!results.Status)
					 throw new Exception(results.Message, new Exception(results.DetailedError));

				List<PriraVik.Client.Infrastructure.Integration.TemplateItem> toReturn = new List<PriraVik.Client.Infrastructure.Integration.TemplateItem>();

				foreach (var i in results.Result)
				{
					// DatabaseID.Value requires every row from GetAsync to carry an ID.
					toReturn.Add(new PriraVik.Client.Infrastructure.Integration.TemplateItem("", -42)
					{
						DatabaseID = i.DatabaseID.Value,
						Name = i.Name
					});
				}

				return toReturn;
			}
		}
		/// <summary>
		/// Reads one template by ID and wraps its shipment for integration; a failed read throws as
		/// in GetObjectList.
		/// </summary>
		public PELVAVIOIntegrationShipment GetIntegrationObject(int id)
		{
			var results = GetAsync(id).GetAwaiter().GetResult();

			PELVAVIOIntegrationShipment toReturn = null;

			if (!results.Status)
				 throw new Exception(results.Message, new Exception(results.DetailedError));

			var its = results.Result;

			var s = its.Shipment;

			// A stored ship date in the past is moved to now, so a template never yields a
			// shipment dated earlier than the moment it is used.
			if (s.ShipDate < DateTime.Now)
				s.ShipDate = DateTime.Now;

			toReturn = new PELVAVIOIntegrationShipment(s);

			return toReturn;
		}
		public object GetObject(int id)
		{
			return GetIntegrationObject(id);
		}

		/// <summary>
		/// Each access creates a new, unopened connection from the provider's factory; callers hand
		/// it to the entity context or, in DeleteAsync(), only inspect its type.
		/// </summary>
		public DbConnection Connection
		{
			get
			{
				DbProviderFactory factory
					= DbProviderFactories.GetFactory(_provider);
				DbConnection conn = factory.CreateConnection();
				conn.ConnectionString = _connectionString;
				return conn;
			}
		}

		private ILogger _logger;

		/// <summary>
		/// A missing logger counts as logging off, so LogItem never touches a null _logger.
		/// </summary>
		private bool loggingEnabled
		{
			get
			{
				if (_logger == null)
					return false;
				else
					return _logger.LoggingEnabled();
			}
		}


		#region private print methods

		/// <summary>
		/// Writes only when logging is enabled, always under the source name "PELVAVIO SQL
		/// Provider".
		/// </summary>
		private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
		{
			if (loggingEnabled)
			{
				_logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
			}
		}

		/// <summary>
		/// Turns a PELVAVIOTemplate row into a TemplateItem, parsing TemplateXML into Shipment;
		/// strict is handed to FromXML so a bad XML string throws instead of giving a blank
		/// shipment. A null row gives null.
		/// </summary>
		private TemplateItem FormatItem(Object a, bool strict = false)
		{
			if (a == null)
			{
				return null;
			}

			PELVAVIOTemplate i = new PELVAVIOTemplate();
			// The argument must be a PELVAVIOTemplate; any other type makes this cast throw
			// InvalidCastException.
			i = (PELVAVIOTemplate)a;

			TemplateItem ic = new TemplateItem();

			ic.Address1 = i.Address1;
			ic.City = i.City;
			ic.Company = i.Company;
			ic.Contact = i.Contact;
			ic.Country = i.Country;
			ic.DatabaseID = i.ID;
			ic.Name = i.Name;
			ic.Reference = i.Reference;
			ic.Shipment = FromXML(i.TemplateXML, strict);

			return ic;
		}



		/// <summary>
		/// Builds DetailedError: every message down the inner-exception chain joined with no
		/// separator, then any entity validation errors. Example: outer "A" with inner "B" gives
		/// "AB".
		/// </summary>
		private string FormatException(Exception e)
		{

			string toreturn = "";
			FormatException(e, ref toreturn);
			toreturn += ProcessException(e);
			return toreturn;
		}


		/// <summary>
		/// Only the outermost exception is checked for DbEntityValidationException; each validation
		/// message goes on its own line and the block is prefixed with a newline so it starts below
		/// the joined messages.
		/// </summary>
		private string ProcessException(Exception ex)
		{
			string toreturn = "";

			if (ex != null && ex is System.Data.Entity.Validation.DbEntityValidationException)
			{
				System.Data.Entity.Validation.DbEntityValidationException dbEx = (System.Data.Entity.Validation.DbEntityValidationException)ex;

				foreach (var e in dbEx.EntityValidationErrors)
				{
					foreach (var ve in e.ValidationErrors)
						toreturn += ve.ErrorMessage + Environment.NewLine;
				}
			}

			if (!string.IsNullOrEmpty(toreturn))
				toreturn = System.Environment.NewLine + toreturn;

			return toreturn;
		}

		/// <summary>
		/// Recursion walks InnerException links until one is null, appending each message in order
		/// from outer to inner.
		/// </summary>
		private void FormatException(Exception e, ref string s)
		{
			if (e != null)
				s += e.Message;
			if (e.InnerException != null)
				FormatException(e.InnerException, ref s);
		}

		#endregion


		#region Private Format Methods


		/// <summary>
		/// Serializes a shipment for the TemplateXML column; a null shipment is stored as the empty
		/// string, which FromXML reads back as a blank Shipment.
		/// </summary>
		private string GetXML(Shipment ship)
		{
			if (ship == null)
				return "";
			else
			{
				// Addresses are cleared on the result of CloneObject rather than on ship, leaving
				// the caller's shipment with its addresses.
				var s = ship.CloneObject();

				// Disabled or missing addresses are dropped from the XML; FromXML recreates each
				// of them as an empty disabled address of its type, so a save and a load give back
				// the same four slots.
				if (s.Receiver == null || !s.Receiver.Enabled)
					s.Receiver = null;

				if (s.Sender == null || !s.Sender.Enabled)
					s.Sender = null;

				if (s.Pickup == null || !s.Pickup.Enabled)
					s.Pickup = null;

				if (s.Delivery == null || !s.Delivery.Enabled)
					s.Delivery = null;

				return s.ObjectAsXML();
			}



		}


		/// <summary>
		/// Null XML gives null, and the empty string that GetXML writes for a null shipment gives a
		/// new blank Shipment; so does other XML that fails to parse, unless strict, when the
		/// exception is passed on to the caller.
		/// </summary>
		private Shipment FromXML(string xml, bool strict = false)
		{
			if (xml == null)
				return null;
			else
			{
				Shipment a = new Shipment();

				try
				{

					System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(a.GetType());

					using (System.IO.StringReader sr = new System.IO.StringReader(xml))
					{
						// DtdProcessing.Prohibit makes any DTD in the input an error, and the null
						// XmlResolver means no external resources are fetched while reading.
						a = (Shipment)x.Deserialize(System.Xml.XmlReader.Create(sr, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }));
					}

					// Each of the four addresses that came back missing or empty is replaced by a
					// new disabled address of its own type, so later code can use Pickup,
					// Receiver, Sender and Delivery without null checks.
					if (a.Pickup == null || a.Pickup.IsEmpty)
					{
						a.Pickup = new Address(PELVAVIOAddressTypes.Pickup);
						a.Pickup.Enabled = false;
					}
					if (a.Receiver == null || a.Receiver.IsEmpty)
					{
						a.Receiver = new Address(PELVAVIOAddressTypes.Receiver);
						a.Receiver.Enabled = false;
					}

					if (a.Sender == null || a.Sender.IsEmpty)
					{
						a.Sender = new Address(PELVAVIOAddressTypes.Sender);
						a.Sender.Enabled = false;
					}

					if (a.Delivery == null || a.Delivery.IsEmpty)
					{
						a.Delivery = new Address(PELVAVIOAddressTypes.Delivery);
						a.Delivery.Enabled = false;
					}


				}
				catch (Exception)
				{
					// An empty string is never rethrown even in strict mode, so the empty XML
					// written for a null shipment stays readable.
					if (strict && xml.Length > 0)
						throw;
				}


				return a;
			}

		}

		#endregion


		/// <summary>
		/// Combines ownership scopes with OR: the first call returns s itself, each later one
		/// returns scope.Or(s) via LinqKit.
		/// </summary>
		private static Expression<Func<PELVAVIOTemplate, bool>> AddScope(Expression<Func<PELVAVIOTemplate, bool>> scope, Expression<Func<PELVAVIOTemplate, bool>> s)
		{
			return scope == null ? s : scope.Or(s);
		}

		#region Internal Database operations

		/// <summary>
		/// Kinds of ownership scope that a search can include.
		/// </summary>
		public enum searchType
		{
			Global,
			User,
			Group,
			None
		}


		/// <summary>
		/// Adds one template and returns its new ID in both ID and RecordID; id stays -5 only when
		/// the save fails, in which case Status is false and the ID fields are left unset.
		/// </summary>
		public async Task<DatabaseMessage<string>> InsertAsync(TemplateItem template)
		{
			int id = -5;

			DatabaseMessage<string> t = new DatabaseMessage<string>();

			Exception ex = null;

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					// Null fields get placeholder text before trimming, for example a null Contact
					// is stored as "NO CONTACT" and a null Name as ""; Name is upper-cased so
					// UniqueName's exact comparison matches it. Each value passes through
					// CheckLength with 40, or 3 for Country.
					PELVAVIOTemplate item = new PELVAVIOTemplate
					{
						Name = (template.Name ?? "").ToUpper().Trim().CheckLength(40),
						Contact = (template.Contact ?? "NO CONTACT").Trim().CheckLength(40),
						Company = (template.Company ?? "NO COMPANY").Trim().CheckLength(40),
						Address1 = (template.Address1 ?? "NO ADDRESS").Trim().CheckLength(40),
						City = (template.City ?? "NO CITY").Trim().CheckLength(40),
						Country = (template.Country ?? "XX").Trim().CheckLength(3),
						Reference = (template.Reference ?? "NO REF").Trim().CheckLength(40),
						TemplateXML = GetXML(template.Shipment)
					};

					db.PELVAVIOTemplates.Add(item);
					await db.SaveChangesAsync();

					// Entity Framework fills item.ID from the database during SaveChangesAsync, so
					// it is read only after the save.
					id = item.ID;
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.ID = id.ToString();
				t.RecordID = id;

				t.Message = "Template " + template.Name + " inserted.";
				t.Status = true;
				t.Result = t.Message;

				// Awaiting the DispatcherOperation publishes on the UI thread and waits for the
				// subscribers to run before the message is returned.
				if(!_Importing)
					await System.Windows.Application.Current.Dispatcher.BeginInvoke(
					new Action(() =>
					{
						_eventaggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOTemplateAddedEvent>().Publish("Insert");
					}
					));
			}


			return t;
		}
		/// <summary>
		/// Removes every row whose upper-cased name equals the trimmed, upper-cased argument, so "
		/// abc" deletes a row stored as "ABC"; no match still ends with Status true.
		/// </summary>
		public async Task<DatabaseMessage<string>> DeleteAsync(string name)
		{
			DatabaseMessage<string> t = new DatabaseMessage<string>();

			Exception ex = null;

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					// The rows are read and marked one by one, and a single SaveChangesAsync then
					// deletes them together.
					foreach (PELVAVIOTemplate template in db.PELVAVIOTemplates.Where(k => k.Name.ToUpper() == name.Trim().ToUpper()))
					{
						db.PELVAVIOTemplates.Remove(template);
					}
					await db.SaveChangesAsync();
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Status = true;
				t.Message = "Deleted " + name;
				t.Result = t.Message;
				t.DetailedError = "";

				if (!_Importing)
					await System.Windows.Application.Current.Dispatcher.BeginInvoke(
						new Action(() =>
						{
							_eventaggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOTemplateAddedEvent>().Publish("Delete");
						}
						));
			}

			return t;
		}
		/// <summary>
		/// Removes the row with this ID, if any; an ID that matches nothing still reports success
		/// and publishes "Delete".
		/// </summary>
		public async Task<DatabaseMessage<string>> DeleteAsync(int id)
		{
			DatabaseMessage<string> t = new DatabaseMessage<string>();

			Exception ex = null;

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					foreach (PELVAVIOTemplate template in db.PELVAVIOTemplates.Where(k => k.ID == id))
					{
						db.PELVAVIOTemplates.Remove(template);
					}
					await db.SaveChangesAsync();
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Status = true;
				t.Message = "Deleted " + id;
				t.Result = t.Message;
				t.DetailedError = "";

				if (!_Importing)
					await System.Windows.Application.Current.Dispatcher.BeginInvoke(
						new Action(() =>
						{
							_eventaggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOTemplateAddedEvent>().Publish("Delete");
						}
						));

			}

			return t;
		}
		/// <summary>
		/// Empties the whole table with one SQL statement without loading any rows; PurgeSource
		/// uses it.
		/// </summary>
		public async Task<DatabaseMessage<string>> DeleteAsync()
		{
			DatabaseMessage<string> t = new DatabaseMessage<string>();

			List<int> itemsToDelete = new List<int>();

			Exception ex = null;

			string sql = "DELETE FROM [dbo].[PELVAVIOTemplates]";

			// The provider is judged from the connection's type name: one containing "sqlce" gets
			// a statement without the [dbo] schema prefix, any other gets the prefixed form.
			var dbType = this.Connection.GetType().ToString().ToLower();

			if (dbType.Contains("sqlce"))
			{
				sql = "DELETE FROM [PELVAVIOTemplates]";
		
			}


			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					await db.Database.ExecuteSqlCommandAsync(sql);
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Status = true;
				t.Message = "All Templates Deleted ";
				t.Result = t.Message;
				t.DetailedError = "";

				if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(
						new Action(() =>
						{
							_eventaggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOTemplateAddedEvent>().Publish("Purge");
						}
						));
			}

			return t;
		}

		/// <summary>
		/// Result is true when no stored template has the trimmed, upper-cased name; for example
		/// "abc " is checked as "ABC". On a database error Result is also true, so callers must
		/// look at Status to tell a failure from a free name.
		/// </summary>
		public async Task<DatabaseMessage<bool>> UniqueName(string name)
		{
			DatabaseMessage<bool> t = new DatabaseMessage<bool>();

			Exception ex = null;
			name = (name ?? "").Trim().ToUpper();

			int count = -1;

			List<TemplateItem> items = new List<TemplateItem>();

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					count = await db.PELVAVIOTemplates.CountAsync(k => k.Name == name);
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				t.Result = true;
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "Unique Name Complete";
				t.Status = true;
				t.Result = (count > 0 ? false : true);

			}
			return t;
		}

		/// <summary>
		/// Lists every template with only the summary columns; TemplateXML is left out of the
		/// projection, so Shipment stays null on each item and no XML is parsed.
		/// </summary>
		public async Task<DatabaseMessage<List<TemplateItem>>> GetAsync()
		{
			Exception ex = null;

			DatabaseMessage<List<TemplateItem>> t = new DatabaseMessage<List<TemplateItem>>();

			List<TemplateItem> items = new List<TemplateItem>();


			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					var templates = db.PELVAVIOTemplates.Select(a => new
											 {
												 a.Address1,
												 a.City,
												 a.Contact,
												 a.Company,
												 a.Country,
												 a.ID,
												 a.Name,
												 a.Reference
											 }
											);

					var res = await templates.ToListAsync();

					foreach (var i in res)
					{
						TemplateItem ic = new TemplateItem();

						// Null columns become empty strings so callers can use the fields without
						// null checks.
						ic.Address1 = i.Address1 ?? "";
						ic.City = i.City ?? "";
						ic.Company = i.Company ?? "";
						ic.Contact = i.Contact ?? "";
						ic.Country = i.Country ?? "";
						ic.DatabaseID = i.ID;
						ic.Name = i.Name ?? "";
						ic.Reference = i.Reference ?? "";

						items.Add(ic);

					}
				}
				catch (Exception e)
				{
					ex = e;
				}
			}

			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "Get Items Complete";
				t.Status = true;
				// Sorting by Name happens in memory after loading, and only on success; on failure
				// Result stays null.
				t.Result = items.OrderBy(k => k.Name).ToList();
			}
			return t;
		}

		/// <summary>
		/// Loads one full template with its parsed shipment; an unknown ID gives Status true and a
		/// null Result.
		/// </summary>
		public async Task<DatabaseMessage<TemplateItem>> GetAsync(int id)
		{
			DatabaseMessage<TemplateItem> t = new DatabaseMessage<TemplateItem>();

			Exception ex = null;

			TemplateItem toReturn = null;

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					PELVAVIOTemplate q = await db.PELVAVIOTemplates.FirstOrDefaultAsync(k => k.ID == id);

					toReturn = FormatItem(q);
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "Get item ID " + id.ToString() + " Complete";
				t.Status = true;
				t.Result = toReturn;
			}
			return t;
		}

		/// <summary>
		/// Searches templates by field criteria within the requested ownership scopes: criteria are
		/// combined with AND, scopes with OR. Example: User 7, Groups [2, 3] and returnGlobals true
		/// keep rows that are owned by user 7 alone, or by group 2 or 3 alone, or by nobody, and
		/// that pass every criterion.
		/// </summary>
		async Task<DatabaseMessage<List<TemplateItem>>> ITNTTemplatesProvider.GetAsync(List<TemplateSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals)
		{
			Exception ex = null;

			DatabaseMessage<List<TemplateItem>> t = new DatabaseMessage<List<TemplateItem>>();

			List<TemplateItem> items = new List<TemplateItem>();

			List<Searchtypes> types = new List<Searchtypes>();

			// Only a user ID of zero or more adds a User scope; a null or negative value adds
			// none.
			if (User.HasValue)
				if (User.Value > -1)
				{
					types.Add(new Searchtypes { t = searchType.User, value = User.Value });
				}
			if (Groups != null && Groups.Count > 0)
			{
				types.Add(new Searchtypes { t = searchType.Group, value = Groups });
			}

			if (returnGlobals)
			{
				types.Add(new Searchtypes { t = searchType.Global });
			}

			try
			{
				using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
				{ 
					var predicate = PredicateBuilder.True<PELVAVIOTemplate>();

					// Each search type adds a scope; a row in any of the scopes is kept.
					Expression<Func<PELVAVIOTemplate, bool>> scope = null;

					#region Appliy filter

					// Criteria are applied inside this loop, so with no scopes at all neither
					// criteria nor scope are added and the predicate stays true, returning every
					// row.
					foreach (Searchtypes searchType in types)
					{


						#region build the predicate
						// This loop runs once per scope, so each criterion is ANDed once for every
						// scope; the repeats do not change which rows match.
						foreach (var c1 in criteria)
						{
							// v is used as given while each column is upper-cased, so a criterion
							// value must be upper-case to match; MATCHES is the only qualifier
							// that does not trim the column.
							var v = c1.value1;

							switch (c1.searchField)
							{
								case TemplateFieldSearchNames.Address1:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Address1.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Address1.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Address1.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Address1.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Address1.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.City:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.City.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.City.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.City.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.City.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.City.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.Company:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Company.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Company.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Company.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Company.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Company.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.Contact:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Contact.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Contact.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Contact.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Contact.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Contact.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.Country:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Country.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Country.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Country.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Country.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Country.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.Name:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Name.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Name.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Name.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Name.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Name.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
								case TemplateFieldSearchNames.Reference:
									switch (c1.searchType)
									{
										case SearchQualifier.ENDSWITH:
											predicate = predicate.And(e => e.Reference.Trim().ToUpper().EndsWith(v));
											break;
										case SearchQualifier.EQUALS:
											predicate = predicate.And(e => e.Reference.Trim().ToUpper() == v);
											break;
										case SearchQualifier.MATCHES:
											predicate = predicate.And(e => e.Reference.ToUpper().Contains(v));
											break;
										case SearchQualifier.NOTEQUALS:
											predicate = predicate.And(e => e.Reference.Trim().ToUpper() != v);
											break;
										case SearchQualifier.STARTSWITH:
											predicate = predicate.And(e => e.Reference.Trim().ToUpper().StartsWith(v));
											break;
									}
									break;
							}
						}
						#endregion

						switch (searchType.t)
						{
							case PELVAVIOTemplatesProvider.searchType.Global:
								scope = AddScope(scope, k => k.GroupID == null && k.UserID == null);
								break;
							case PELVAVIOTemplatesProvider.searchType.Group:
								if (searchType.value is List<int>)
								{
									// Starts from false so the ORs select exactly the listed
									// groups; since C# 5 each foreach iteration captures its own
									// group variable, so every OR tests a different ID.
									var p = PredicateBuilder.False<PELVAVIOTemplate>();
									foreach (int group in ((List<int>)searchType.value))
									{
										p = p.Or(k => k.GroupID == group);
									}


									// A group template must have a group and no user, which keeps
									// user-owned rows out of the group scope.
									scope = AddScope(scope, p.And(k => k.GroupID != null).And(k => k.UserID == null));
								}

								break;
							case PELVAVIOTemplatesProvider.searchType.User:
								if (searchType.value is int)
								{
									int u = ((int)searchType.value);
									// A user template must have this user and no group.
									scope = AddScope(scope, k => k.UserID == u && k.GroupID == null);
								}
								break;
						}



					}

					if (scope != null)
						predicate = predicate.And(scope);

					// Compiling the expression makes Where take a delegate, so the whole table is
					// loaded and filtered in memory rather than in SQL.
					var querry1 = db.PELVAVIOTemplates.Where(predicate.Compile()).Select(s => s);

					// ToList runs synchronously; Task.FromResult only wraps the finished list.
					var results = await Task.FromResult(querry1.ToList());
					if (results != null)
					{
						foreach (PELVAVIOTemplate i in results)
						{
							// Each row is converted with non-strict XML parsing, so a row with
							// unreadable XML comes back with a blank shipment instead of failing
							// the search.
							items.Add(FormatItem(i));
						}
					}

					#endregion
				}
			}
			catch (Exception e)
			{
				ex = e;
			}

			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "Search Templates Complete";
				t.Status = true;
				t.Result = items;
			}
			return t;
		}



		/// <summary>
		/// Overwrites the row with DatabaseID using the item's values; an unknown ID leaves
		/// toUpdate null, the first assignment throws, and that is reported as a failed message.
		/// </summary>
		public async Task<DatabaseMessage<String>> UpdateAsync(TemplateItem itemToUpdate)
		{
			DatabaseMessage<string> t = new DatabaseMessage<string>();

			Exception ex = null;

			PELVAVIOTemplate toUpdate = new PELVAVIOTemplate();

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					toUpdate = db.PELVAVIOTemplates.FirstOrDefault(k => k.ID == itemToUpdate.DatabaseID);

					// Because + binds tighter than ??, a null name becomes "NO NAME" followed by
					// today's date as yyyyMMdd, then upper-cased. Here, unlike InsertAsync, values
					// do not pass through CheckLength.
					toUpdate.Name = (itemToUpdate.Name ?? "NO NAME" + DateTime.Now.ToString("yyyyMMdd")).ToUpper().Trim();
					toUpdate.Contact = (itemToUpdate.Contact ?? "NO CONTACT").Trim();
					toUpdate.Company = (itemToUpdate.Company ?? "NO COMPANY").Trim();
					toUpdate.Address1 = (itemToUpdate.Address1 ?? "NO ADDRESS").Trim();
					toUpdate.City = (itemToUpdate.City ?? "NO CITY").Trim();
					toUpdate.Country = (itemToUpdate.Country ?? "XX").Trim();
					toUpdate.Reference = (itemToUpdate.Reference ?? "NO REF").Trim();
					// Rewriting through GetXML drops disabled addresses from the stored XML, as on
					// insert.
					toUpdate.TemplateXML = GetXML(itemToUpdate.Shipment);


					await db.SaveChangesAsync();

				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "Update item ID " + itemToUpdate.DatabaseID + " Complete";
				t.Status = true;
				t.Result = t.Message;

				if (!_Importing)	await System.Windows.Application.Current.Dispatcher.BeginInvoke(
					new Action(() =>
					{
						_eventaggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOTemplateAddedEvent>().Publish("Update");
					}
					));
			}


			return t;
		}


		/// <summary>
		/// Rewrites every stored XML by loading it strictly and saving it back through UpdateAsync,
		/// so each template's XML is reproduced by GetXML without disabled addresses. Each row's
		/// own update publishes "Update" unless _Importing is set.
		/// </summary>
		public async Task<DatabaseMessage<String>> PurgeXML()
		{
			DatabaseMessage<string> t = new DatabaseMessage<string>();

			Exception ex = null;

			List<TemplateItem> items = new List<TemplateItem>();

			using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
			{
				try
				{
					var itemz = db.PELVAVIOTemplates.Where(k=> k.TemplateXML != null).Select(a => a);

					var results = await itemz.ToListAsync();

					foreach (var s in results)
					{
						// A row whose XML cannot be read is logged and left as stored.
						TemplateItem item;
						try { item = FormatItem(s, true); }
						catch (Exception e) { LogItem(e.Message, Priority.High, TraceEventType.Error, 2); continue; }

						// UpdateAsync opens its own context, and its returned message is not
						// checked, so a failed row update does not change this method's result.
						await UpdateAsync(item);

					}
				}
				catch (Exception e)
				{
					ex = e;
				}
			}
			if (ex != null)
			{
				t.Status = false;
				t.Message = ex.Message;
				t.DetailedError = FormatException(ex);
				LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
			}
			else
			{
				t.Message = "PurgeXML Complete";
				t.Status = true;
				t.Result = t.Message;
			}
			return t;
		}


		#endregion

		/// <summary>
		/// Ignores all arguments and empties the whole table, blocking until the delete finishes; a
		/// failure is only logged inside DeleteAsync and not thrown here.
		/// </summary>
		public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
		{
			DeleteAsync().GetAwaiter().GetResult();
		}
		/// <summary>
		/// A null object throws with the shared provider resource message; no other object is
		/// processed by the shown code.
		/// </summary>
		public void Import(object a, int? user, int? group)
		{
			if (a == null)
			{
				throw new Exception(PELVAVIODatabaseProvider.ObjectImportingIsNull);
			}
		}

	}
}

/*
 * Stores and reads address-book entries through an Entity Framework context built on a
 * provider-factory connection, and announces changes through a Prism event aggregator. Insert and
 * Update first run the item's Validate and ValidateFieldLength, which fills nulls with defaults
 * and checks column limits, then copy fields onto AddressBook and ContactAddress rows, encrypting
 * the account and tax numbers with a salt rebuilt from a per-row random index; FormatItem reverses
 * this when reading. Rows are deleted one at a time through the context, or in bulk with raw SQL
 * built from user, group, global and type filters. Change events are posted to the WPF dispatcher,
 * and the _Importing flag suppresses them while Import runs. Insert, Update and single-row Delete
 * collect their errors, log them, and rethrow them wrapped after the context is disposed.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Encryption;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider
{
	public partial class AddressBookProvider : IAdddressBookProvider2, IAddressBookProvider, IImportableProvider
	{
		/// <summary>
		/// The connection string and provider invariant name are read once by the constructor, and
		/// every Connection get builds a new connection from them.
		/// </summary>
		private string _connectionString;
		private string _provider;
		private IEventAggregator _eventaggregator;
		/// <summary>
		/// May be null; loggingEnabled then reports false and LogItem writes nothing.
		/// </summary>
		private ILogger _logger;
		/// <summary>
		/// The same length is passed to RandomIndex and CreateNewSalt on write (Insert, Update) and
		/// on read (FormatItem), so the salt for a stored index is rebuilt with the value it was
		/// created with.
		/// </summary>
		private int _EncryptLength = 15;
		/// <summary>
		/// While true, FireDatabaseEvent and the added-address broadcast in Insert are skipped.
		/// Only Import sets it, and only while its insert runs.
		/// </summary>
		private bool _Importing = false;

		/// <summary>
		/// Loads the saved connection settings through DatabaseConnection.Load and keeps the
		/// connection string and provider name; no connection is opened here.
		/// </summary>
		public AddressBookProvider(ILogger logger, IEventAggregator eventaggregator)
		{
			DatabaseConnection db = new DatabaseConnection();
			db.Load();
			this._eventaggregator = eventaggregator;
			this._connectionString = db.ConnectionString;
			this._provider = db.Provider;
			_logger = logger;
		}


		/// <summary>
		/// Maps five AddressType values to three-letter codes, one code per value.
		/// </summary>
		private static Dictionary<PriraVik.BusinessObjects.Enums.AddressType, string>
			_addressTypes = new Dictionary<PriraVik.BusinessObjects.Enums.AddressType, string>()
				{
				{ PriraVik.BusinessObjects.Enums.AddressType.Address, "ADD" },
				{ PriraVik.BusinessObjects.Enums.AddressType.Returns, "RET" },
				{ PriraVik.BusinessObjects.Enums.AddressType.Broker, "BRO" },
				{ PriraVik.BusinessObjects.Enums.AddressType.Unknown, "UNK" },
				{ PriraVik.BusinessObjects.Enums.AddressType.Shipper, "SEN" },
		};

		/// <summary>
		/// Groups one AddressBook row with its ContactAddress and its additional-information rows.
		/// </summary>
		public class AddressBookSearchResults
		{
			public AddressBook addressbook { get; set; }
			public ContactAddress address { get; set; }
			public IEnumerable<AddressBookAdditionalInformation> additional { get; set; }

			public AddressBookSearchResults()
			{ }
		}

		/// <summary>
		/// Each read creates a new, unopened connection from the provider factory, so every
		/// operation below works on its own connection rather than on a shared one.
		/// </summary>
		public DbConnection Connection
		{
			get
			{
				DbProviderFactory dbFactory = DbProviderFactories.GetFactory(_provider);
				DbConnection dbConnect = dbFactory.CreateConnection();
				dbConnect.ConnectionString = _connectionString;

				return dbConnect;
			}
		}

		private bool loggingEnabled
		{
			get
			{
				// A missing logger counts as logging switched off, so LogItem never calls through
				// a null logger.
				if (_logger == null) return false;
				return _logger.LoggingEnabled();
			}
		}
		/// <summary>
		/// Publishes a DatabaseUpdateEvent for an insert, update or delete. AddressBook rows are
		/// converted with FormatItem first, so subscribers receive an AddressBookItem with
		/// decrypted numbers instead of the stored row; any other object is passed through as it
		/// is.
		/// </summary>
		private void FireDatabaseEvent(string DatabaseName, object item, DatabaseAction action)
		{
			if (_Importing) return;
			try
			{
				if (_eventaggregator == null) return;

				DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
				payload.Action = action;
				payload.DatabaseName = DatabaseName;
				payload.Item = item;
				if (item is AddressBook)
				{
					payload.Item = FormatItem((AddressBook)item);
				}


				// BeginInvoke queues the publish on the UI dispatcher and returns at once, so
				// subscribers run later on the UI thread. If Application.Current is null, the
				// resulting exception is swallowed by the catch below and no event goes out.
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					_eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
				}));

			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Returns the new row's database ID. Validation failures, a duplicate code and database
		/// errors are all held in error and thrown after the context is disposed, so the method
		/// either returns an ID or throws.
		/// </summary>
		public int Insert(AddressBookItem address, int? user, int? group)
		{
			var error = (Exception)null;
			int? saved = null;
			string val = address.Validate();
			// ValidateFieldLength also normalizes the item in place (nulls become empty strings or
			// new objects, and the country defaults to US). It runs even when Validate has already
			// reported a problem, so the caller's item is changed either way.
			string lenChk = ValidateFieldLength(ref address);
			// Validate's message wins; length problems are reported only when Validate found
			// nothing.
			if (val.Length > 0)
			{
				var msg = Resources.DBCore.AddressIsNotPopulatedCorrectly + Environment.NewLine + val;
				LogItem(msg, Priority.Low, e: TraceEventType.Information, id: 3);
				error = new Exception(msg);
			}
			else if (lenChk.Length > 0)
			{
				var msg = Resources.DBCore.AddressIsNotPopulatedCorrectly + Environment.NewLine + lenChk;
				LogItem(msg, Priority.Low, e: TraceEventType.Information, id: 3);
				error = new Exception(msg);
			}
			else
			{
				using (var entities = new AddressBookEntities(Connection))
				{
					try
					{


						//Find and see if there is an Existing Item for this key already...IF
						//there is return something useful to the caller.
						if (entities.AddressBook.Count(k => (k.AddressID == address.ID)) > 0)
						{
							//User has previously entered one
							string msg = Resources.DBCore.IDAlreadyExists + address.ID;
							// The duplicate is stored rather than thrown, so it leaves through the
							// same path as the validation errors.
							error = new Exception(msg);
						}
						else
						{
							//Create New Address Book Item
							AddressBook e = new AddressBook();
							// A null user and a null group together mark a shared entry; the
							// global filter of the bulk Delete selects rows where both are null.
							e.UserID = user;
							e.GroupID = group;


							// Phone and fax numbers are stored in their cleaned form, and the
							// email format and language are stored as enum names.
							e.Address = new ContactAddress();
							e.Address.Address1 = address.Address.Address1;
							e.Address.Address2 = address.Address.Address2;
							e.Address.Address3 = address.Address.Address3;
							e.Address.Address4 = address.Address.Address4;
							e.Address.City = address.Address.City;
							e.Address.Company = address.Address.Company;
							e.Address.Contact = address.Address.Contact;
							e.Address.Country = address.Address.Country;
							e.Address.EmailAddress = address.Email.Address;
							e.Address.EmailAddressFormat = address.Email.Format.ToString();
							e.Address.EmailAddressLanguage = address.Email.Language.ToString();
							e.Address.FaxNumber = address.FaxNumber.CleanPhoneNumber;
							e.Address.PhoneExtension = address.PhoneNumber.CleanExtension;
							e.Address.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
							e.Address.CellPhoneNumber = address.CellPhoneNumber.CleanPhoneNumber;
							e.Address.PostalCode = address.Address.PostalCode;
							e.Address.Residential = address.Address.Residential;
							e.Address.State = address.Address.State;
							// The account, duty and tax account, tax and PELVAVIO account numbers are
							// stored encrypted. Each row gets its own random index, and the salt
							// is derived from that index.
							e.TaxIDType = TaxID.GetTaxIDType(address.TaxIDType);

							// The code is stored upper-cased, so 'acme01' becomes 'ACME01'.
							e.AddressID = address.ID.ToUpper();
							e.LocationNumber = address.Address.LocationNumber;
							e.OtherEmailAddress1 = address.OtherEmail1.Address;
							e.OtherEmailAddress1Format = address.OtherEmail1.Format.ToString();
							e.OtherEmailAddress1Language = address.OtherEmail1.Language.ToString();
							e.OtherEmailAddress2 = address.OtherEmail2.Address;
							e.OtherEmailAddress2Format = address.OtherEmail2.Format.ToString();
							e.OtherEmailAddress2Language = address.OtherEmail2.Language.ToString();
							// New rows start unverified; only Update with allData copies
							// AddressVerified.
							e.VerificationCompleted = false; //Not done yet.  
							e.BrokerID = address.BrokerID;
							e.ShipperRecipientRelated = address.ShipperRecipientRelated;


							//Record the Encryption Version
							e.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
							// InjectionIndex is saved on the row so that FormatItem can rebuild
							// this same salt later; all four numbers share the one salt.
							string new_secret = DBEncryptionHelper.CreateNewSalt((int)e.InjectionIndex, _EncryptLength);
							e.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, new_secret);
							e.DutiesAndTaxesAccountNumber = DBEncryptionHelper.Encrypt(address.DutiesAndTaxesAccountNumber, new_secret);
							e.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, new_secret);
							// PELVAVIO account number is coalesced to an empty string before
							// encryption. The other three numbers were already defaulted by
							// ValidateFieldLength.
							e.PELVAVIOAccountNumber = DBEncryptionHelper.Encrypt(address.PELVAVIOAccountNumber ?? "", new_secret);
							e.PELVAVIOAddressType = address.PELVAVIOAddressType.MemberName();
							// The account type Unknown is stored as an empty string, which
							// FormatItem reads back as Unknown.
							if (address.PELVAVIOAccountType == PELVAVIOAccountType.Unknown)
								e.PELVAVIOAccountType = "";
							else
								e.PELVAVIOAccountType = address.PELVAVIOAccountType.MemberName();
							// This first SaveChanges makes the database assign e.ID, which the
							// event, the log message and the additional-information rows below all
							// use.
							entities.AddressBook.Add(e);
							entities.SaveChanges();

							// The event and the log entry go out before the additional information
							// is saved; while _Importing is set, the event is skipped.
							FireDatabaseEvent("ADDRESS_BOOK", e, DatabaseAction.Insert);
							LogItem("Address `" + e.ID.ToString() + "` Added.", Priority.Low, e: TraceEventType.Verbose, id: 1);

							//Manage Additional Information
							foreach (var item in entities.AddressBookAdditionalInformation.Where(k => (k.AddressID == e.ID)).ToList())
								entities.AddressBookAdditionalInformation.Remove(item);

							// Entries with a null key, or with a null or empty value, are skipped.
							foreach (KeyValuePair<string, string> kvp in address.AddressBookExtendedInformation)
							{
								if (kvp.Value != null && kvp.Value != "" && kvp.Key != null && kvp.Value != "")
								{
									AddressBookAdditionalInformation addl = new AddressBookAdditionalInformation();
									addl.AddressID = e.ID;
									addl.PreferenceType = kvp.Key;
									addl.Value = kvp.Value ?? "";
									entities.AddressBookAdditionalInformation.Add(addl);
								}
							}

							//Save this shit.
							entities.SaveChanges();

							// The new ID is written back into the caller's item, so after a
							// successful call address.DatabaseID matches the returned value.
							saved = e.ID;
							address.DatabaseID = saved;
							// A ContactID below 1 is treated as a failed add: the exception is
							// caught below and rethrown wrapped.
							if (e.ContactID < 1) throw new Exception(Resources.DBCore.ErrorAddingAddressbook);

							// AddressesAddedEvent carries the caller's item, which now has its
							// DatabaseID set; it is skipped during Import, as FireDatabaseEvent
							// is.
							if (!_Importing)
							{
								Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{

									_eventaggregator.GetEvent<AddressesAddedEvent>().Publish(address);

								}));
							}


						}

					}
					catch (Exception er)
					{
						// Database and event errors are wrapped with ErrorAddingAddressbook, with
						// the original kept as the inner exception, and logged at high priority.
						var msg = Resources.DBCore.ErrorAddingAddressbook + Environment.NewLine + er.Message.ToString();
						error = new Exception(msg, er);
						LogItem(error.Message, Priority.High, e: TraceEventType.Error, id: 2);
					}
				}

			}

			// The throw comes after the using block, so the context is already disposed; saved is
			// always set when error is null.
			if (error != null) throw error;
			return (int)saved;
		}

		/// <summary>
		/// Removes one address-book row by database ID, together with its linked ContactAddress and
		/// additional-information rows, and raises DatabaseUpdateEvent and AddressesDeletedEvent
		/// for it.
		/// </summary>
		public void Delete(int id)
		{
			var error = (Exception)null;
			using (var entities = new AddressBookEntities(Connection))
			{

				// Additional information is removed and saved first, as a separate step; a failure
				// here is ignored and the main delete still runs.
				try
				{
					foreach (var item in entities.AddressBookAdditionalInformation.Where(k => (k.AddressID == id)))
					{
						entities.AddressBookAdditionalInformation.Remove(item);
						LogItem("Address addl into `" + item.AddressID.ToString() + "` type=`" + item.PreferenceType + "` deleted.", Priority.Low, e: TraceEventType.Verbose, id: 1);
					}
					entities.SaveChanges();
				}
				catch (Exception er2)
				{
					string msg = "";
					msg = er2.Message.ToString();
				}


				//Need from this context to have access to option fields
				try
				{
					// ToList materializes the rows before any are removed. An ID that matches no
					// row leaves nothing to do, and the call returns without error.
					var theOtherItems = entities.AddressBook.Where(k => k.ID == id).ToList();
					foreach (var item in theOtherItems)
					{
						// The ContactAddress is found through the row's ContactID and removed
						// along with the row.
						var thePrimaryAddress = entities.Addresses.Where(k => k.ID == item.ContactID);
						foreach (var addr in thePrimaryAddress)
						{
							entities.Addresses.Remove(addr);
							LogItem("Address  `" + addr.ID.ToString() + "` deleted.", Priority.Low, e: TraceEventType.Verbose, id: 1);
						}
						entities.AddressBook.Remove(item);
						FireDatabaseEvent("ADDRESS_BOOK", item, DatabaseAction.Delete);

						// The payload for the deleted event is formatted from the in-memory row
						// before SaveChanges runs.
						var fItem = FormatItem(item);

						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{

							_eventaggregator.GetEvent<AddressesDeletedEvent>().Publish(fItem);

						}));
						

						LogItem("Address book item `" + item.ID.ToString() + "` deleted.", Priority.Low, e: TraceEventType.Verbose, id: 1);
					}

					//Finally after all items are deleted the context can be saved
					//As a stand-alone provider, on a delete all, there is nothing in the "Address"
					//item that needs to be referenced across the classes here.
					entities.SaveChanges();
				}
				catch (Exception er)
				{

					// Errors from the main step are wrapped with ErrorDeletingAddress, logged, and
					// thrown once the context is disposed.
					error = new Exception(Resources.DBCore.ErrorDeletingAddress + Environment.NewLine + er.Message.ToString(), er);
					LogItem(error.Message, Priority.High, e: TraceEventType.Error, id: 2);
				}

			}
			if (error != null) throw error;
		}


		/// <summary>
		/// Writes under the fixed source 'SQL Data Provider', and only when a logger exists and
		/// reports logging enabled. The defaults give low priority, verbose type and id 1; callers
		/// pass id 2 for errors and id 3 for validation messages.
		/// </summary>
		void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Verbose, int id = 1)
		{
			if (loggingEnabled)
			{
				_logger.Log(message, "SQL Data Provider", p, id, e);
			}
		}

		/// <summary>
		/// Deletes every address-book row that matches the OR of the chosen ownership filters
		/// (user-only rows, group-only rows, shared rows), optionally narrowed by PELVAVIO address
		/// type. Raw SQL is used for all three tables.
		/// </summary>
		public void Delete(AddressType addressType, int? User, int? Group, bool Global, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType = default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes))
		{
			List<int> IDS = new List<int>();


			using (AddressBookEntities entities = new AddressBookEntities(Connection))
			{
				// Conditions are appended and joined with OR, and each branch adds its condition
				// only when its argument is given.
				string where = "";
				if (User != null)
				{
					if (where.Length > 0) where = where.Trim() + " OR ";
					where = where + "(userid =" + User.Value.ToString() + " AND GroupId is null)";
				}

				if (Group != null)
				{
					if (where.Length > 0) where = where.Trim() + " OR ";
					where = where + "(groupid = " + Group.Value.ToString() + " AND userid is null)";
				}

				if (Global)
				{
					if (where.Length > 0) where = where.Trim() + " OR ";
					where += "(groupid is NULL AND userid is null)";
				}


				// Example: User 5, Group 7, Global true and a non-default type give ((userid =5
				// AND GroupId is null) OR (groupid = 7 AND userid is null) OR (groupid is NULL AND
				// userid is null)) AND PELVAVIOAddressType = '<MemberName>'. The outer parentheses
				// make the type condition apply to every branch.
				if (PELVAVIOAddressType != default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes))
				{
					if (where.Length > 0) where = "(" + where + ")";
					where = where + " AND PELVAVIOAddressType = '" + PELVAVIOAddressType.MemberName() + "'";
				}

				List<int> Contacts = new List<int>();
				string command;
				bool sqlite = false;
				// The connection's type name decides the table naming: a name containing sqlce or
				// sqlite gets table names without the [dbo] schema prefix.
				string cnnsString = Connection.GetType().ToString().ToLower();
				if (cnnsString.Contains("sqlce") || cnnsString.ToLower().Contains("sqlite"))
				{
					sqlite = true;
				}
				// With no filter at all, nothing is queried, deleted or announced, and IDS stays
				// empty, so the loop at the end does nothing.
				if (where.Length > 0)
				{
					command = "SELECT * FROM [dbo].[AddressBooks] where " + where;
					if (sqlite)
					{
						command = "SELECT * FROM [AddressBooks] where " + where;
					}


					// Matching rows are read only to collect their distinct row IDs and
					// ContactIDs.
					var items = entities.AddressBook.SqlQuery(command);
					foreach (var item in items)
					{
						if (!IDS.Contains(item.ID)) IDS.Add(item.ID);
						if (!Contacts.Contains(item.ContactID)) Contacts.Add(item.ContactID);
					}



					// The IDs become a comma list for the IN clauses, with the trailing comma cut;
					// for example, IDs 3 and 8 give '3,8'.
					string records = "";
					foreach (int ids in IDS) records = records + ids.ToString() + ",";
					if (records.Length > 0) records = records.Substring(0, records.Length - 1);
					string theContacts = "";
					foreach (int contact in Contacts) theContacts = theContacts + contact.ToString() + ",";
					if (theContacts.Length > 0) theContacts = theContacts.Substring(0, theContacts.Length - 1);

					command = "DELETE FROM [dbo].[AddressBookAdditionalInformations] WHERE [AddressID] IN (" + records + ");";
					string command2 = "DELETE FROM [dbo].[ContactAddresses] where [ID] IN (" + theContacts + ");";
					string command3 = "DELETE FROM [dbo].[AddressBooks] where [ID] IN (" + records + ");";
					if (sqlite)
					{
						command = "DELETE FROM [AddressBookAdditionalInformations] WHERE [AddressID] IN (" + records + ");";
						command2 = "DELETE FROM [ContactAddresses] where [ID] IN (" + theContacts + ");";
						command3 = "DELETE FROM [AddressBooks] where [ID] IN (" + records + ");";
					}

					// Additional information is deleted first, then the contact addresses, then
					// the address-book rows; each statement is skipped when its list is empty.
					if (records.Length > 0)
					{
						entities.Database.ExecuteSqlCommand(command);
					}
					if (theContacts.Length > 0)
					{
						entities.Database.ExecuteSqlCommand(command2);
					}
					if (records.Length > 0)
					{
						entities.Database.ExecuteSqlCommand(command3);
					}
					// A new AddressBook with ID 1 and no address is sent as one
					// DatabaseUpdateEvent for the whole bulk delete; FormatItem turns it into an
					// item that carries only that ID.
					AddressBook o = new AddressBook();
					o.ID = 1;
					FireDatabaseEvent("ADDRESS_BOOK", o, DatabaseAction.Delete);
				}
			}

			// Each collected ID is also passed to the single-row Delete through the interface, and
			// any exception from that call is ignored.
			IAddressBookProvider o1 = this;
			foreach (int i in IDS)
			{
				try
				{
					o1.Delete(i);
				}
				catch (Exception) { }
			}
			return;
		}

		/// <summary>
		/// Fetches full items through the five-argument Get, wraps each one in a lookup item, and
		/// returns them sorted by Code in ascending order.
		/// </summary>
		private List<AdressBookLookupItem> GetAddressList(AddressType addressType, int? User, List<int> Groups, bool returnGlobals, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType = default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes))
		{
			List<AdressBookLookupItem> rate_book = new List<AdressBookLookupItem>();
			List<AddressBookItem> address_book = ((IAdddressBookProvider2)this).Get(addressType, User, Groups, returnGlobals, PELVAVIOAddressType);
			foreach (AddressBookItem address in address_book)
			{
				rate_book.Add(new AdressBookLookupItem(address));
			}
			List<AdressBookLookupItem> ordered_rate_book = rate_book.OrderBy(k => k.Code).ToList();
			return ordered_rate_book;
		}

		/// <summary>
		/// Runs get on a thread-pool thread; exceptions from it surface through the returned task.
		/// </summary>
		public Task<List<AddressBookItem>> GetAsync(List<int> ids)
		{
			return Task.Run(() =>
			{
				return get(ids);
			});
		}


		public struct Searchtypes
		{
			public searchType t;
			public object value;
		}
		public enum searchType
		{
			Global=0,
			User,
			Group,
			None
		}

		

		/// <summary>
		/// Normalizes the item in place and returns one line per field that is over its length
		/// limit, or an empty string when every field fits. Nulls become empty strings or new
		/// objects, so the length checks here and the field copies in Insert and Update can read
		/// every field.
		/// </summary>
		string ValidateFieldLength(ref AddressBookItem a)
		{
			string msg = "";
			

			// A null or blank country becomes 'US', and 'USA' is cut to 'US'.
			if (a.Address.Country == null || a.Address.Country.Trim() == "") a.Address.Country = "US";
			if (a.Address.Country.Length > 2) a.Address.Country = a.Address.Country.Substring(0, 2);

			if (a.Address.Contact == null) a.Address.Contact = "";
			if (a.Address.Company == null) a.Address.Company = "";
			if (a.Address.Address1 == null) a.Address.Address1 = "";
			if (a.Address.Address2 == null) a.Address.Address2 = "";
			if (a.Address.Address3 == null) a.Address.Address3 = "";
			if (a.Address.Address4 == null) a.Address.Address4 = "";
			if (a.Address.City == null) a.Address.City = "";
			if (a.Address.LocationNumber == null) a.Address.LocationNumber = "";
			if (a.Address.PostalCode == null) a.Address.PostalCode = "";

			int csc;
			// A state that is null or parses as a whole number, such as '12', is cleared; longer
			// text is cut to two characters, so 'Ontario' becomes 'On'.
			if (a.Address.State == null || Int32.TryParse(a.Address.State, out csc)) a.Address.State = "";

			if (a.Address.State.Length > 2) a.Address.State = a.Address.State.Substring(0, 2);
			if (a.AccountNumber == null) a.AccountNumber = "";
			if (a.BrokerID == null) a.BrokerID = "";
			if (a.DutiesAndTaxesAccountNumber == null) a.DutiesAndTaxesAccountNumber = "";
			if (a.Email == null) a.Email = new EmailAddress();
			if (a.Email.Address == null) a.Email.Address = "";
			if (a.Email.Address == null) a.Email.Address = "";
			if (a.FaxNumber == null) a.FaxNumber = new Telephone();
			if (a.OtherEmail1 == null) a.OtherEmail1 = new EmailAddress();
			if (a.OtherEmail1.Address == null) a.OtherEmail1.Address = "";
			if (a.OtherEmail2 == null) a.OtherEmail2 = new EmailAddress();
			if (a.OtherEmail2.Address == null) a.OtherEmail2.Address = "";
			if (a.PhoneNumber == null) a.PhoneNumber = new Telephone();
			if (a.CellPhoneNumber == null) a.CellPhoneNumber = new Telephone();
			if (a.TaxID == null) a.TaxID = "";
			if (a.ID == null) a.ID = "";

			if (a.Address.Address1 == "" && a.Address.Address2 != "")
			{
				//Push 2 into 1
				a.Address.Address1 = a.Address.Address2;
				a.Address.Address2 = "";
			}


			// Limits: contact and company 40, address lines and city 39, postal code 14, email
			// addresses 120, extension 9, code and broker ID 50, location number 10, account
			// numbers 11, and tax ID 20 after trimming. Each breach appends its own message, so
			// several can be reported together.
			if (a.Address.Contact.Length > 40) msg += FormatField(Resources.DBCore.PriraVikAddress_Contact, 40);
			if (a.Address.Company.Length > 40) msg += FormatField(Resources.DBCore.PriraVikAddress_Company, 40);

			if (a.Address.Address1.Length > 39) msg += FormatField(Resources.DBCore.PriraVikAddress_AddressLine1, 39);
			if (a.Address.Address2.Length > 39) msg += FormatField(Resources.DBCore.PriraVikAddress_AddressLine2, 39);
			if (a.Address.Address3.Length > 39) msg += FormatField(Resources.DBCore.PriraVikAddress_AddressLine3, 39);
			if (a.Address.Address4.Length > 39) msg += FormatField(Resources.DBCore.PriraVikAddress_AddressLine4, 39);
			if (a.Address.City.Length > 39) msg += FormatField(Resources.DBCore.PriraVikAddress_City, 39);
			if (a.Address.State.Length > 2) msg += FormatField(Resources.DBCore.PriraVikAddress_State, 2);
			if (a.Address.PostalCode.Length > 14) msg += FormatField(Resources.DBCore.PriraVikAddress_AddressLine1, 14);

			if (a.Email.Address.Length > 120) msg += FormatField(Resources.DBCore.PriraVikAddress_EmailAddress, 120);
			if (a.PhoneNumber.Extension.Length > 9) msg += FormatField(Resources.DBCore.PriraVikAddress_PhoneExtension, 9);
			if (a.ID.Length > 50) msg += FormatField(Resources.DBCore.PriraVikAddress_Code, 50);
			if (a.Address.LocationNumber.Length > 10) msg += FormatField(Resources.DBCore.PriraVikAddress_LocatoNumber, 10);

			if (a.AccountNumber.Length > 11) msg += FormatField(Resources.DBCore.PriraVikAddress_AccountNumber, 11);
			if (a.DutiesAndTaxesAccountNumber.Length > 11) msg += FormatField(Resources.DBCore.PriraVikAddress_DutyTaxAccountNumber, 11);
			if (a.OtherEmail1.Address.Length > 120) msg += FormatField(Resources.DBCore.PriraVikAddress_Other1EmailAddress, 120);
			if (a.OtherEmail2.Address.Length > 120) msg += FormatField(Resources.DBCore.PriraVikAddress_Other2EmailAddress, 120);
			if (a.TaxID.Trim().Length > 20) msg += FormatField(Resources.DBCore.PriraVikAddress_TaxID, 20);
			if (a.BrokerID.Length > 50) msg += FormatField(Resources.DBCore.PriraVikAddress_BrokerID, 50);

			return msg;
		}

		/// <summary>
		/// Fills the localized length message by replacing its field-name and length tokens, then
		/// trims it and ends it with a newline so that several messages stack one per line.
		/// </summary>
		string FormatField(string fieldName, int fieldLength)
		{
			string message = Resources.DBCore.FieldLengthMessage;
			string fnc = Resources.DBCore.FieldNameConstant;
			string fl = Resources.DBCore.FieldLengthConstant;

			message = message.Replace(fnc, fieldName);
			message = message.Replace(fl, fieldLength.ToString());
			message = message.Trim() + Environment.NewLine;

			return message;
		}
		/// <summary>
		/// Rewrites the existing row found by address.DatabaseID. Without allData only the contact
		/// address fields change; with allData the numbers are also re-encrypted under a fresh
		/// index, the other emails, fax, verification and broker fields are copied, and the
		/// additional information is replaced.
		/// </summary>
		void IAddressBookProvider.Update(AddressBookItem address, bool allData)
		{
			var error = (Exception)null;

			//Make Sure Things Are Ready To Go
			string val = address.Validate();
			// The same validation as in Insert: the item is normalized in place, and Validate's
			// message takes precedence over length problems.
			string lenChk = ValidateFieldLength(ref address);
			if (val.Length > 0)
			{
				var msg = Resources.DBCore.AddressIsNotPopulatedCorrectly + Environment.NewLine + val;
				LogItem(msg, Priority.Low, e: TraceEventType.Information, id: 3);
				error = new Exception(msg);
			}
			else if (lenChk.Length > 0)
			{
				var msg = Resources.DBCore.AddressIsNotPopulatedCorrectly + Environment.NewLine + lenChk;
				LogItem(msg, Priority.Low, e: TraceEventType.Information, id: 3);
				error = new Exception(msg);
			}
			else
			{
				using (var entities = new AddressBookEntities(Connection))
				{
					try
					{
						#region "Go To Work""


						// Single throws when no row, or more than one row, has that ID, and the
						// catch turns this into an update error.
						var entity = entities.AddressBook.Single(k => (k.ID == address.DatabaseID));
						var entity2 = entities.Addresses.Single(k => (k.ID == entity.ContactID));

						entity2.Address1 = address.Address.Address1;
						entity2.Address2 = address.Address.Address2;
						entity2.Address3 = address.Address.Address3;
						entity2.Address4 = address.Address.Address4;
						entity2.City = address.Address.City;
						entity2.Company = address.Address.Company;
						entity2.Contact = address.Address.Contact;
						entity2.Country = address.Address.Country;
						entity2.PhoneExtension = address.PhoneNumber.CleanExtension;
						entity2.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
						entity2.CellPhoneNumber = address.CellPhoneNumber.CleanPhoneNumber;
						entity2.PostalCode = address.Address.PostalCode;
						entity2.Residential = address.Address.Residential;
						entity2.State = address.Address.State;

						if (allData)
						{
							// A new index is drawn on every full update, so the stored salt
							// changes; all four numbers are re-encrypted together so they stay
							// readable with the one stored index.
							entity.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
							string new_secret = DBEncryptionHelper.CreateNewSalt((int)entity.InjectionIndex, _EncryptLength);

							entity.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, new_secret);
							entity.DutiesAndTaxesAccountNumber = DBEncryptionHelper.Encrypt(address.DutiesAndTaxesAccountNumber, new_secret);
							entity.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, new_secret);
							entity.PELVAVIOAccountNumber = DBEncryptionHelper.Encrypt(address.PELVAVIOAccountNumber ?? "", new_secret);
							entity.PELVAVIOAccountType = address.PELVAVIOAccountType.MemberName();
							entity.PELVAVIOAddressType = address.PELVAVIOAddressType.MemberName();

							//Other Fields
							entity2.EmailAddress = address.Email.Address;
							entity2.EmailAddressFormat = address.Email.Format.ToString();
							entity2.EmailAddressLanguage = address.Email.Language.ToString();
							entity.Address.FaxNumber = address.FaxNumber.CleanPhoneNumber;
							entity.LocationNumber = address.Address.LocationNumber;

							entity.OtherEmailAddress1 = address.OtherEmail1.Address;
							entity.OtherEmailAddress1Format = address.OtherEmail1.Format.ToString();
							entity.OtherEmailAddress1Language = address.OtherEmail1.Language.ToString();
							entity.OtherEmailAddress2 = address.OtherEmail2.Address;
							entity.OtherEmailAddress2Format = address.OtherEmail2.Format.ToString();
							entity.OtherEmailAddress2Language = address.OtherEmail2.Language.ToString();
							entity.VerificationCompleted = address.AddressVerified;
							entity.BrokerID = address.BrokerID;
							entity.TaxIDType = TaxID.GetTaxIDType(address.TaxIDType);
							entity.ShipperRecipientRelated = address.ShipperRecipientRelated;

							//Go through the AddressBookExtendedProperties
							//This is just going to wipe out all of the old records for the
							//given record and add the new ones so we don't need to find the similar
							//items and update record by record
							foreach (var item in entities.AddressBookAdditionalInformation.Where(k => (k.AddressID == entity.ID)).ToList())
								entities.AddressBookAdditionalInformation.Remove(item);

							foreach (KeyValuePair<string, string> kvp in address.AddressBookExtendedInformation)
							{
								if (kvp.Value != null && kvp.Value != "" && kvp.Key != null && kvp.Value != "")
								{
									AddressBookAdditionalInformation addl = new AddressBookAdditionalInformation();
									addl.AddressID = entity.ID;
									addl.PreferenceType = kvp.Key;
									addl.Value = kvp.Value ?? "";
									entities.AddressBookAdditionalInformation.Add(addl);
								}
							}
						}


						// Events are raised before SaveChanges. DatabaseUpdateEvent and
						// AddressesAddedEvent are queued on the dispatcher, while
						// AddressesUpdatedEvent is published on the calling thread.
						FireDatabaseEvent("ADDRESS_BOOK", entity, DatabaseAction.Update);

						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{

							_eventaggregator.GetEvent<AddressesAddedEvent>().Publish(address);

						}));

						_eventaggregator.GetEvent<AddressesUpdatedEvent>().Publish(address);
						entities.SaveChanges();
						LogItem("Address  `" + entity.ID.ToString() + "` group=` Updated.", Priority.Low, e: TraceEventType.Verbose, id: 1);
						#endregion
					}
					catch (Exception er)
					{
						error = new Exception("Error updating address: " + er.Message, er);
						LogItem(error.Message, Priority.High, e: TraceEventType.Error, id: 2);
					}
				}
			}

			// Thrown after the context is disposed, with the original error kept as the inner
			// exception.
			if (error != null) throw error;
		}

		/// <summary>
		/// Converts a stored row into an AddressBookItem and decrypts the numbers when the row is
		/// marked Encrypt. Returns null for a null row, and an item with only DatabaseID set when
		/// the row has no ContactAddress; user and group are copied onto the result.
		/// </summary>
		public AddressBookItem FormatItem(AddressBook a, int? user = null, int? group = null, string ownedBy = "", List<AddressBookAdditionalInformation> information = null)
		{
			if (a == null) return (AddressBookItem)null;
			var result = new AddressBookItem();
			result.DatabaseID = a.ID;
			if (a.Address == null) return result;
			if (a.Address != null)
			{
				result.Address.Address1 = a.Address.Address1;
				result.Address.Address2 = a.Address.Address2;
				result.Address.Address3 = a.Address.Address3;
				result.Address.Address4 = a.Address.Address4;
				result.Address.City = a.Address.City;
				result.Address.Company = a.Address.Company;
				result.Address.Contact = a.Address.Contact;
				result.Address.Country = a.Address.Country;
				result.Address.LocationNumber = a.LocationNumber;
				result.Address.PostalCode = a.Address.PostalCode;
				result.Address.Residential = a.Address.Residential;
				result.Address.State = a.Address.State;
				result.Email.Address = a.Address.EmailAddress;
				result.Email.Format = ParseFormat(a.Address.EmailAddressFormat);
				result.Email.Language = ParseLanguage(a.Address.EmailAddressLanguage);
			}
			result.AddressVerified = a.VerificationCompleted;
			result.BrokerID = a.BrokerID;

			

			// Encrypted rows are decrypted with the salt rebuilt from their stored index. Other
			// rows are read as plain text and trimmed, and their PELVAVIO account number is left unset.
			if (a.Encrypt)
			{
				// The stored InjectionIndex rebuilds the same salt that Insert or Update used.
				var enc_index = (int)a.InjectionIndex;
				string new_secret = DBEncryptionHelper.CreateNewSalt(enc_index, _EncryptLength);
				result.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, new_secret);
				result.DutiesAndTaxesAccountNumber = DBEncryptionHelper.Decrypt(a.DutiesAndTaxesAccountNumber, new_secret);
				result.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, new_secret);
				result.PELVAVIOAccountNumber = DBEncryptionHelper.Decrypt(a.PELVAVIOAccountNumber, new_secret);
			}
			else
			{
				result.TaxID = a.TaxID.Trim();
				result.DutiesAndTaxesAccountNumber = a.DutiesAndTaxesAccountNumber.Trim();
				result.AccountNumber = a.AccountNumber.Trim();
			}

			// An empty account type means Unknown. Otherwise the stored name is parsed, and text
			// that does not parse gives the enum's zero value, because Enum.TryParse writes
			// default to its output on failure.
			if (string.IsNullOrEmpty(a.PELVAVIOAccountType))
			{
				result.PELVAVIOAccountType = PELVAVIOAccountType.Unknown;
			}
			else
			{
				var ac = PELVAVIOAccountType.Unknown;
				Enum.TryParse<PELVAVIOAccountType>(a.PELVAVIOAccountType, out ac);

				result.PELVAVIOAccountType = ac;
			}

			// An empty address type defaults to ADD, and unparseable text gives the enum's zero
			// value.
			if (string.IsNullOrEmpty(a.PELVAVIOAddressType))
			{
				result.PELVAVIOAddressType = PELVAVIOAddressTypes.ADD;
			}
			else
			{
				PELVAVIOAddressTypes ad = PELVAVIOAddressTypes.ADD;
				Enum.TryParse<PELVAVIOAddressTypes>(a.PELVAVIOAddressType, out ad);
				result.PELVAVIOAddressType = ad;
			}



			result.TaxIDType = TaxID.GetTaxIDType(a.TaxIDType);

			//Extended Preferences - mostly to provide the ability to store additional information. 
			if (information != null)
			{
				// Additional information is filled only when a list is passed; otherwise the item
				// keeps whatever AddressBookExtendedInformation it was built with.
				result.AddressBookExtendedInformation = new List<KeyValuePair<string, string>>();
				foreach (AddressBookAdditionalInformation item in information)
				{
					var kvp = new KeyValuePair<string, string>(item.PreferenceType, item.Value);
					result.AddressBookExtendedInformation.Add(kvp);
				}
			}

			result.FaxNumber.PhoneNumber = a.Address.FaxNumber;
			result.ID = a.AddressID;
			// Missing other-email and phone values come back as empty strings rather than null.
			result.OtherEmail1.Address = a.OtherEmailAddress1 ?? "";
			result.OtherEmail1.Format = ParseFormat(a.OtherEmailAddress1Format);
			result.OtherEmail1.Language = ParseLanguage(a.OtherEmailAddress1Language);
			result.OtherEmail2.Address = a.OtherEmailAddress2 ?? "";
			result.OtherEmail2.Format = ParseFormat(a.OtherEmailAddress2Format);
			result.OtherEmail2.Language = ParseLanguage(a.OtherEmailAddress2Language);
			result.PhoneNumber.PhoneNumber = a.Address.PhoneNumber ?? "";
			result.PhoneNumber.Extension = a.Address.PhoneExtension ?? "";
			result.CellPhoneNumber.PhoneNumber = a.Address.CellPhoneNumber ?? "";
			result.ShipperRecipientRelated = a.ShipperRecipientRelated;
			result.UserID = user;
			result.GroupID = group;

			return result;
		}

		/// <summary>
		/// Null or unparseable text yields the zero value of EmailFormat, since Enum.TryParse sets
		/// its output to default on failure.
		/// </summary>
		EmailFormat ParseFormat(string s)
		{
			var r = EmailFormat.text;
			Enum.TryParse<EmailFormat>(s, out r);
			return r;
		}

		/// <summary>
		/// Null or unparseable text yields the zero value of EmailLanguage, for the same reason.
		/// </summary>
		EmailLanguage ParseLanguage(string s)
		{
			var r = EmailLanguage.English;
			Enum.TryParse<EmailLanguage>(s, out r);
			return r;
		}

		/// <summary>
		/// Negative user or group IDs count as not given. When neither is given, the shared entries
		/// are purged. The object argument must be a boxed PELVAVIOAddressTypes value, or the cast
		/// throws.
		/// </summary>
		public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
		{
			IAddressBookProvider pp = (IAddressBookProvider)this;
			if (user != null && user < 0) user = null;
			if (group != null && group < 0) group = null;
			var Global = false;
			// For example, user -3 and group null both end up null, so Global is true and the
			// shared entries are purged, narrowed to the given type when it is not the default.
			if ((user == null) && group == null) Global = true;
			var PELVAVIOAddressType = (PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes)AdditionalDataSourceType;
			// Purging goes through the bulk Delete with AddressType.Address, so one
			// DatabaseUpdateEvent is raised for the whole purge.
			Delete(AddressType.Address, user, group, Global, PELVAVIOAddressType);
		}

		/// <summary>
		/// Inserts one AddressBookItem with change events suppressed. Any other object type is
		/// logged and rejected, and null is rejected without a log entry.
		/// </summary>
		public void Import(object a, int? user, int? group)
		{
			if (a == null)
			{
				throw new Exception("cannot null object into the data store");
			}
			else
			{
				if (a is AddressBookItem)
				{
					AddressBookItem i = (AddressBookItem)a;
					IAddressBookProvider dp = (IAddressBookProvider)this;
					// The finally block resets the flag even when Insert throws, so later
					// operations publish their events again.
					this._Importing = true;
					try
					{
						dp.Insert(i, user, group);
					}
					finally
					{
						this._Importing = false;
					}
				}
				else
				{
					LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.AddressBookItem", Priority.High, e: TraceEventType.Error, id: 2);
					throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.AddressBookItem");
				}
			}
		}

		/// <summary>
		/// Forwards to the five-argument Get with the default PELVAVIO address type.
		/// </summary>
		public List<AddressBookItem> Get(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true)
		{
			return ((IAdddressBookProvider2)this).Get(type, User, Groups, returnGlobals, default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes));
		}

		/// <summary>
		/// Forwards to the five-argument GetAddressList with the default PELVAVIO address type.
		/// </summary>
		public List<AdressBookLookupItem> GetAddressList(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true)
		{
			return ((IAdddressBookProvider2)this).GetAddressList(type, User, Groups, returnGlobals, default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes));
		}

		/// <summary>
		/// Forwards to the six-argument Get with the default PELVAVIO address type.
		/// </summary>
		public List<AddressBookItem> Get(List<PriraVik.BusinessObjects.AddressSearchCriteria> criteria, AddressType addressType, int? User, List<int> Groups, bool returnGlobals)
		{
			return ((IAdddressBookProvider2)this).Get(criteria, addressType, User, Groups, returnGlobals, default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes));
		}

		/// <summary>
		/// Explicit interface member that routes to the private GetAddressList, which sorts by
		/// Code.
		/// </summary>
		List<AdressBookLookupItem> IAdddressBookProvider2.GetAddressList(AddressType type, int? User, List<int> Groups, bool returnGlobals, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType)
		{
			return GetAddressList(type, User, Groups, returnGlobals, PELVAVIOAddressType);
		}

		/// <summary>
		/// Explicit interface member that routes to the six-argument Get overload of this class.
		/// </summary>
		List<AddressBookItem> IAdddressBookProvider2.Get(List<PriraVik.BusinessObjects.AddressSearchCriteria> criteria, AddressType addressType, int? User, List<int> Groups, bool returnGlobals, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType)
		{
			return Get(criteria, addressType, User, Groups, returnGlobals, PELVAVIOAddressType);
		}
	}
}

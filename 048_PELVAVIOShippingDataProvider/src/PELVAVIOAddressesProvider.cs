/*
 * Stores shipping address book entries in a database through Entity Framework, each entry split
 * across a PELVAVIOAddresses row and a linked contact address row joined on ContactID. Insert and
 * Update validate the incoming item, copy its fields into the two rows, and encrypt the account
 * number and tax ID with a salt rebuilt from a random index stored on the row. The Get overloads
 * join the two tables and turn rows back into PELVAVIOAddressItem objects through FormatItem,
 * which also decrypts. Deletes remove both rows, one id at a time or in bulk by owner through raw
 * SQL. Changes are announced on the Prism event aggregator through the WPF dispatcher unless the
 * _Importing flag is set, which Import turns on before it inserts.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.Linq;
using System.Linq.Expressions;
using PriraVik.BusinessObjects.Enums;
using EnumNames = PriraVik.BusinessObjects.EnumNames;
using Languages = PriraVik.Languages;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;
using LinqKit;
using LinqKit.Core;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;

namespace PELVAVIO.Shipping.DataProvider
{
  /// <summary>
  /// Each public operation opens its own short-lived entities context on a fresh connection, so the
  /// class keeps no database state between calls, only settings, the logger, the aggregator and the
  /// import flag.
  /// </summary>
  public class PELVAVIOAddressesProvider : ITNTAddressesProvider, PriraVik.Client.Infrastructure.DataProviders.IImportableProvider
  {
    /// <summary>
    /// Read once in the constructor from the saved DatabaseConnection settings; every context built
    /// later uses this value.
    /// </summary>
    private string _connectionString;
    /// <summary>
    /// Invariant name passed to DbProviderFactories, so the same code can run against whichever
    /// ADO.NET provider the settings name.
    /// </summary>
    private string _provider;
    /// <summary>
    /// May be null; FireDatabaseEvent checks for that, but the direct Publish calls in Insert,
    /// Delete and Update do not.
    /// </summary>
    private readonly Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator;
    private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
    /// <summary>
    /// Length handed to both RandomIndex and CreateNewSalt on writes and to CreateNewSalt on reads,
    /// so rows are always decrypted with a salt built from whatever value this field holds at the
    /// time.
    /// </summary>
    private int _EncryptLength = 15;
    /// <summary>
    /// While true, FireDatabaseEvent returns at once and Insert skips its added event, so bulk
    /// imports raise no per-row notifications.
    /// </summary>
    bool _Importing = false;
    /// <summary>
    /// Connection settings are loaded here once; a change to the saved settings after construction
    /// is not picked up by this instance.
    /// </summary>
    public PELVAVIOAddressesProvider(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator)
    {
      DatabaseConnection c = new DatabaseConnection();
      c.Load();
      _eventaggregator = eventaggregator;
      _connectionString = c.ConnectionString;
      _provider = c.Provider;
      _logger = logger;
    }

    /// <summary>
    /// Every read builds a new, unopened connection from the provider factory, so callers own and
    /// dispose what they get, here by handing it to a context inside a using block.
    /// </summary>
    public DbConnection Connection
    {
      get
      {
        var f = DbProviderFactories.GetFactory(_provider);
        DbConnection cn = f.CreateConnection();
        cn.ConnectionString = _connectionString;
        return cn;
      }
    }
    /// <summary>
    /// A missing logger counts as logging turned off, which lets LogItem be called freely without
    /// null checks.
    /// </summary>
    private bool loggingEnabled
    {
      get
      {
        if (_logger == null) return false;
        return  _logger.LoggingEnabled();
      }
    }
    /// <summary>
    /// Wraps an item in a DatabaseUpdatePayload and publishes a DatabaseUpdateEvent; any exception
    /// while building or queuing it is swallowed, so a failed notification never fails the database
    /// work that triggered it.
    /// </summary>
    void FireDatabaseEvent( string DatabaseName, object item, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction action)
    {
      if (_Importing) return;
      try
      {
        if (_eventaggregator == null) return;
        PriraVik.Client.Infrastructure.Events.DatabaseUpdatePayload p = new PriraVik.Client.Infrastructure.Events.DatabaseUpdatePayload();
        p.Action = action;
        p.DatabaseName = DatabaseName;
        p.Item = item;
        // Raw entity rows are converted to PELVAVIOAddressItem before publishing, which also puts
        // the decrypted account number and tax ID into the payload; other item types go out
        // unchanged.
        if (item is PELVAVIOAddress)
        {
          p.Item = FormatItem((PELVAVIOAddress)item);
        }
        // BeginInvoke queues the publish on the UI dispatcher and returns immediately, so
        // subscribers run later on the UI thread, after this method and often after SaveChanges.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DatabaseUpdateEvent>().Publish(p)));
      }
      catch (Exception ex)
      { 
      }
    }
    /// <summary>
    /// Returns the new database id; validation failures throw before any database access, while a
    /// failing field-length check is only logged and the values are cut to fit below.
    /// </summary>
    public int Insert(PELVAVIOAddressItem address, int? user, int? group)
    {
      Exception exception = null;
      int? id = null;
      // Both checks run up front, though lengthCheck is only acted on when validate is empty.
      string validate = address.Validate();
      string lengthCheck = address.ValidateFieldLength();
      if (validate.Length > 0)
      {
        string message = Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + System.Environment.NewLine + validate;
        LogItem(message, Priority.Medium, TraceEventType.Error, 3);
        exception = new Exception(message);
      }
      else
      {
        // Unlike Update, an over-long field does not stop the insert here; Strings.CheckLength
        // below applies the column limits, for example 39 characters for address lines and 2 for
        // country and state.
        if (lengthCheck.Length > 0)
        {
          string message = Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + System.Environment.NewLine + lengthCheck;
          LogItem(message, Priority.Medium, TraceEventType.Error, 3);
        }
        // The context disposes its connection at the end of the block, on success or failure.
        using (var context = new PELVAVIOAddressesEntities(Connection))
        {
          try
          {
            // A row with the same AddressID makes the call throw an "already exists" exception
            // instead of inserting a second entry.
            if (context.PELVAVIOAddresses.Count(k => k.AddressID == address.ID) > 0)
            {
              string duplicateFound = address.ID + Languages.Resources.PELVAVIODatabaseProvider.AlreadyExistsInTheDatabase;
              exception = new Exception(duplicateFound);
            }
            else
            {
              // The new PELVAVIOAddress and its new ContactAddress are added together, so
              // SaveChanges writes both rows and fills in their generated ids.
              PELVAVIOAddress z = new PELVAVIOAddress();
              z.UserID = user;
              z.GroupID = group;
              z.Address = new PriraVik.Data.SQLProvider.ContactAddress();
              z.Address.Address1 = Strings.CheckLength(address.Address.Address1, 39);
              z.Address.Address2 = Strings.CheckLength(address.Address.Address2, 39);
              z.Address.Address3 = Strings.CheckLength(address.Address.Address3, 39);
              z.Address.Address4 = Strings.CheckLength(address.Address.Address4, 39);
              z.Address.City = Strings.CheckLength(address.Address.City, 39);
              z.Address.Company = Strings.CheckLength(address.Address.Company, 40);
              z.Address.Contact = Strings.CheckLength(address.Address.Contact, 40);
              // Country and state are cut to 2 characters, so they are expected as two-letter
              // codes.
              z.Address.Country = Strings.CheckLength(address.Address.Country, 2);
              z.Address.EmailAddress = Strings.CheckLength(address.Email.Address, 130);
              z.Address.EmailAddressFormat = address.Email.Format.ToString();
              z.Address.EmailAddressLanguage = address.Email.Language.ToString();
              z.Address.PhoneExtension = Strings.CheckLength(address.PhoneNumber.CleanExtension, 9);
              z.Address.PhoneNumber = Strings.CheckLength(address.PhoneNumber.PhoneNumber, 25);
              z.Address.FaxNumber = Strings.CheckLength(address.FaxNumber.PhoneNumber, 15);
              z.Address.PostalCode = Strings.CheckLength(address.Address.PostalCode, 15);
              z.Address.Residential = address.Address.Residential;
              z.Address.State = Strings.CheckLength(address.Address.State, 2);
              // The address type is stored by member name; Get and Delete compare against the same
              // EnumNames.MemberName text.
              z.AddressType = EnumNames.MemberName(address.AddressType);
              z.AccountType = address.AccountType.ToString();
              // Codes are saved uppercased and cut to 50 characters, so a code "abc123" is stored
              // as "ABC123".
              z.AddressID = Strings.CheckLength(address.ID.ToUpper(),50);
              z.VerificationCompleted = false;
              // The random index is kept on the row; reading code rebuilds the salt from it, so
              // losing or changing InjectionIndex makes the encrypted fields unreadable.
              z.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
              string salt = DBEncryptionHelper.CreateNewSalt(z.InjectionIndex.Value, _EncryptLength);
              // Account number and tax ID share one salt per row, and a new index is drawn on each
              // insert.
              z.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
              z.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);
              context.PELVAVIOAddresses.Add(z);
              // After SaveChanges the generated ID and ContactID are available on z, which the
              // events, log and return value rely on.
              context.SaveChanges();
              // The added event carries the caller's own item, not a freshly read copy from the
              // database.
              if (!_Importing)
              {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => _eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Publish(address)));
              }
              FireDatabaseEvent("ADDRESS_BOOK", z, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Add);

              LogItem("PELVAVIO Address `" + z.ID.ToString() + "` Added.", Priority.Medium, TraceEventType.Information, 1);
              id = z.ID;
              // The caller's item gets its DatabaseID, so it can be passed straight to Update
              // afterwards.
              address.DatabaseID = id;
              // This check runs after the rows are saved and the events queued, so the resulting
              // exception does not undo either.
              if (z.ContactID < 1) throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorAddingAddress);
            }
          }
          catch (Exception ex)
          {
            // Every failure inside the context, including the duplicate case's absence of one,
            // ends up wrapped here with the original kept as the inner exception.
            exception = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorAddingAddress + System.Environment.NewLine + ex.Message.ToString(), ex);
            LogItem(exception.Message, Priority.Highest, TraceEventType.Critical, 2);
          }
        }
      }
      // Exceptions are held until the context is disposed and then thrown; on the success path id
      // has been set, so id.Value cannot fail.
      if (exception != null) throw exception;
      return id.Value;
    }

    /// <summary>
    /// Removes the address row with this database id together with its contact row, raising events
    /// for each removed entry; an unknown id does nothing and raises nothing.
    /// </summary>
    public void Delete(int id)
    {
      Exception exception = null;
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        try
        {
          // ToList materializes the outer rows first, so the inner contact query can run while
          // looping without two open readers on one connection.
          foreach (PELVAVIOAddress a in context.PELVAVIOAddresses.Where(k => k.ID == id).ToList())
          {
            foreach (var c in context.Addresses.Where(k => k.ID == a.ContactID ))
            {
              context.Addresses.Remove(c);
              LogItem("PELVAVIO Address  `" + c.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information, 1);
            }
            context.PELVAVIOAddresses.Remove(a);
            // Both events are queued before SaveChanges, so if saving fails the subscribers still
            // hear of a delete that was rolled back.
            FireDatabaseEvent("ADDRESS_BOOK", a, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Delete);
            PELVAVIOAddressItem fItem = FormatItem(a);
            // fItem is built before the lambda so the queued publish uses the formatted item
            // rather than the entity after the context is gone.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => _eventaggregator.GetEvent<PELVAVIOAddressDeletedEvent>().Publish(fItem)));
            LogItem("PELVAVIO Address item `" + a.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information, 1);
          }
          // One SaveChanges commits all removals for this id together.
          context.SaveChanges();
        }
        catch (Exception ex)
        {
          exception = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorDeletingAddress + " " + ex.Message.ToString(), ex);
          LogItem(exception.Message, Priority.Highest, TraceEventType.Critical, 2);
        }
      }
      if (exception != null) throw exception;
    }
    /// <summary>
    /// Every entry is tagged with the same source name, and nothing is written when logging is off
    /// or no logger was given.
    /// </summary>
    private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
    {
      if (loggingEnabled)
      {
        _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
      }
    }
    /// <summary>
    /// NONE means the address type is not filtered, so every type owned by the chosen owners is
    /// removed.
    /// </summary>
    public void Delete(int? User, int? Group, bool Global)
    {
      Delete(PELVAVIOAddressTypes.NONE, User, Group, Global);
    }
    /// <summary>
    /// Bulk delete by owner: builds a WHERE clause, collects the matching ids with a raw query,
    /// then deletes contact and address rows with two raw commands.
    /// </summary>
    public void Delete(PELVAVIOAddressTypes type, int? User, int? Group, bool Global)
    {
      var iDs = new List<int>();
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        // Owner conditions are joined with OR; for User 5 and Global true the text becomes
        // "(userid =5 AND GroupId is null) OR (groupid is NULL AND userid is null)".
        string criteria = "";
        if (User.HasValue)
        {
          // Trim before appending OR only matters once a previous clause exists; the first clause
          // is added without a separator.
          if (criteria.Length > 0) criteria = criteria.Trim() + " OR ";
          criteria = criteria + "(userid =" + User.Value.ToString() + " AND GroupId is null)";
        }
        if (Group.HasValue)
        {
          if (criteria.Length > 0) criteria = criteria.Trim() + " OR ";
          criteria = criteria + "(groupid = " + Group.Value.ToString() + " AND userid is null)";
        }
        if (Global)
        {
          if (criteria.Length > 0) criteria = criteria.Trim() + " OR ";
          criteria += "(groupid is NULL AND userid is null)";
        }
        // The type filter wraps all owner conditions in parentheses so the AND applies to the
        // whole OR group, giving "(...) AND AddressType = 'X'".
        if (type != PELVAVIOAddressTypes.NONE)
        {
          criteria = "(" + criteria + ") AND AddressType = '" + EnumNames.MemberName(type) + "'";
        }
        List<int> addressIds = new List<int>();
        // Connection type names are inspected because SQL Server CE and SQLite do not take the
        // [dbo] schema prefix used for other providers.
        bool isSQLite = false;
        string name = Connection.GetType().ToString().ToLower();
        if (name.Contains("sqlce") || name.ToLower().Contains("sqlite"))
        {
          isSQLite = true;
        }
        // An empty criteria string means no owner was asked for, and nothing is deleted;
        // PurgeSource always passes at least one owner condition.
        if (criteria.Length > 0)
        {
          string sql = "SELECT * FROM [dbo].[PELVAVIOAddresses] where " + criteria;
          if (isSQLite) { sql = "SELECT * FROM [PELVAVIOAddresses] where " + criteria; }
          // SqlQuery maps the raw rows to PELVAVIOAddress entities, which are only read for their
          // ID and ContactID.
          var y = context.PELVAVIOAddresses.SqlQuery(sql);
          foreach (var t in y)
          {
            if (!iDs.Contains(t.ID)) iDs.Add(t.ID);
            if (!addressIds.Contains(t.ContactID)) addressIds.Add(t.ContactID);
          }
          // Ids are joined with commas and the trailing comma dropped, so ids 3 and 7 become "3,7"
          // for the IN list.
          string contactIds = "";
          foreach (var i in addressIds) contactIds += i.ToString() + ",";
          if (contactIds.Length > 0) contactIds = contactIds.Substring(0, contactIds.Length - 1);
          string tntaddressids = "";
          foreach (var i in iDs) tntaddressids += i.ToString() + ",";
          if (tntaddressids.Length > 0) tntaddressids = tntaddressids.Substring(0, tntaddressids.Length - 1);
          // Contact rows are deleted before address rows when both commands run, as the order
          // below shows.
          string command = "DELETE FROM [dbo].[ContactAddresses] where [ID] IN (" + contactIds + ");";
          string command2 = "DELETE FROM [dbo].[PELVAVIOAddresses] where [ID] IN (" + tntaddressids + ");";
          if (isSQLite)
          {
            command = "DELETE FROM [ContactAddresses] where [ID] IN (" + contactIds + ");";
            command2 = "DELETE FROM [PELVAVIOAddresses] where [ID] IN (" + tntaddressids + ");";
          }
          // Each command runs only when its list is non-empty, since "IN ()" is not valid SQL.
          if (contactIds.Length > 0)
          {
            context.Database.ExecuteSqlCommand(command);
          }
          if (tntaddressids.Length > 0)
          {
            context.Database.ExecuteSqlCommand(command2);
          }
          // These stub rows carry only the database id. FormatItem returns just DatabaseID for
          // them because they have no Address. They are published under PELVAVIO_ADDRESSES, not
          // ADDRESS_BOOK.
          foreach (var j in iDs)
          {
            PELVAVIOAddress t = new PELVAVIOAddress();
            t.ID = j;
            FireDatabaseEvent("PELVAVIO_ADDRESSES", t, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Delete);
          }
        }
      }
      // After the raw commands, each collected id is also passed to Delete through the interface;
      // any exception from those calls is ignored.
      ITNTAddressesProvider p = this;
      foreach (var j in iDs)
      {
        try
        {
          p.Delete(j);
        }
        catch (Exception ex) { }
      }
    }
    #region importers
    /// <summary>
    /// Set by Import and readable or clearable by callers; while true, change notifications are
    /// suppressed.
    /// </summary>
    public bool Importing
    {
      get
      { return _Importing; }
      set
      { _Importing = value; }
    }
    #endregion
    /// <summary>
    /// Partial results, used for searching
    /// </summary>
    public class AddressBookSearchResults
    {
      /// <summary>
      /// One joined pair of rows from a search query; the search predicates are written against
      /// this type.
      /// </summary>
      public PELVAVIOAddress tntaddresses { get; set; }
      public PriraVik.Data.SQLProvider.ContactAddress address { get; set; }
    }
    /// <summary>
    /// Get only ever adds User, Group and Global entries to its list; None falls through without a
    /// condition.
    /// </summary>
    public enum searchType
    {
      Global,
      User,
      Group,
      None

    }
    /// <summary>
    /// One owner filter for the search: value holds an int for User, a List&lt;int&gt; for Group
    /// and nothing for Global.
    /// </summary>
    public struct Searchtypes
    {
      public searchType t;
      public Object value;
    }
    /// <summary>
    /// Search with field criteria and owner filters, built into one LinqKit predicate that is
    /// expanded and run as a single SQL query over the joined tables.
    /// </summary>
    List<PELVAVIOAddressItem> ITNTAddressesProvider.Get(List<AddressSearchCriteria> criteria, PELVAVIOAddressTypes addressType, int? User, List<int> Groups, bool returnGlobals)
    {
      var return_value = new List<PELVAVIOAddressItem>();

      // A User entry is added only for a non-negative id and a Group entry only for a non-empty
      // list.
      var searcher = new List<Searchtypes>();
      if (User.HasValue)
      {
        if (User.Value > -1)
        {
          Searchtypes x = new Searchtypes();
          x.t = searchType.User;
          x.value = User.Value; searcher.Add(x);
        }
      }
      if (Groups != null && Groups.Count > 0)
      {
        {
          Searchtypes x = new Searchtypes();
          x.t = searchType.Group;
          x.value = Groups; searcher.Add(x);
        }
      }
      if (returnGlobals)
      {
        Searchtypes x = new Searchtypes();
        x.t = searchType.Global; searcher.Add(x);
      }
      
      // Everything from here to the ToList call runs on this context; the account number case also
      // loads rows through it.
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        // Inner join, so an address row without its contact row never appears in results.
        var query = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID select new AddressBookSearchResults { tntaddresses = a, address = c};
        // Starting from True lets each condition be added with And; with no owner entries, the
        // loops below never run and every joined row is returned.
        var predicate = PredicateBuilder.True<AddressBookSearchResults>();
        // Conditions from every owner entry are combined with And into one predicate, and the
        // field criteria are added again for each entry, so a row must meet the owner condition of
        // each requested owner kind at once.
        foreach( Searchtypes searcha in searcher)
        { 
          foreach( AddressSearchCriteria crit in criteria) 
          {
            // Declared inside the loop, so each lambda below captures its own copy of the search
            // text, which matters because the predicates only run at ToList.
            var value = crit.value.Trim().ToUpper();
            switch (crit.searchField)
            {
              case AddressSearchType.AccountNumber:
                // Account numbers are stored encrypted with each row's own salt, so the test runs
                // on the decrypted numbers and the rows that pass are matched by id.
                Func<string, bool> accountTest = null;
                // A qualifier with no case here leaves accountTest null and adds no condition; the
                // same holds for the field switches below.
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    accountTest = s => s.Trim().ToUpper().EndsWith(value);
                    break;
                  case SearchQualifier.Equal:
                    accountTest = s => s.Trim().ToUpper() == value;
                    break;
                  case SearchQualifier.Contains:
                    // Contains skips the Trim of the other tests, which makes no difference
                    // because value itself is trimmed.
                    accountTest = s => s.ToUpper().Contains(value);
                    break;
                  case SearchQualifier.NotEqual:
                    accountTest = s => s.Trim().ToUpper() != value;
                    break;
                  case SearchQualifier.StartsWith:
                    accountTest = s => s.Trim().ToUpper().StartsWith(value);
                    break;

                }
                if (accountTest != null)
                {
                  // ToList pulls every address row into memory, since decryption cannot be
                  // translated to SQL; rows whose Encrypt flag is false are tested on their stored
                  // text.
                  var accountIDs = context.PELVAVIOAddresses.ToList()
                    .Where(k => k.AccountNumber != null && accountTest(k.Encrypt ? DBEncryptionHelper.Decrypt(k.AccountNumber, DBEncryptionHelper.CreateNewSalt(k.InjectionIndex.Value, _EncryptLength)) : k.AccountNumber))
                    .Select(k => k.ID).ToList();
                  // The matching ids become a Contains test that Entity Framework turns into an IN
                  // list on the address row id.
                  predicate = predicate.And(e => accountIDs.Contains(e.tntaddresses.ID));
                }
                break;
              // These tests are translated to SQL, so Trim, ToUpper and the string comparisons run
              // on the database side.
              case AddressSearchType.Address1:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.Address1.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.Address1.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.Address1.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.Address1.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.Address1.Trim().ToUpper().StartsWith(value));
                    break;

                }
                break;
              case AddressSearchType.City:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.City.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.City.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.City.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.City.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.City.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.Company:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.Company.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.Company.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.Company.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.Company.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.Company.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.Contact:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.Contact.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.Contact.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.Contact.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.Contact.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.Contact.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.Country:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.Country.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.Country.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.Country.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.Country.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.Country.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.AddressID:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.tntaddresses.AddressID.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.tntaddresses.AddressID.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.tntaddresses.AddressID.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.tntaddresses.AddressID.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.tntaddresses.AddressID.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.Phone:
                {
                  // Parentheses, hyphens and spaces are removed from both sides, so "(555)
                  // 123-4567" is compared as "5551234567".
                  value = value.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");
                  switch (crit.searchType)
                  {
                    case SearchQualifier.EndsWith:
                      predicate = predicate.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper().EndsWith(value));
                      break;
                    case SearchQualifier.Equal:
                      predicate = predicate.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper() == value);
                      break;
                    case SearchQualifier.Contains:
                      predicate = predicate.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").ToUpper().Contains(value));
                      break;
                    case SearchQualifier.NotEqual:
                      predicate = predicate.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper() != value);
                      break;
                    case SearchQualifier.StartsWith:
                      predicate = predicate.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper().StartsWith(value));
                      break;
                  }
                }
                break;
              case AddressSearchType.PostalCode:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.PostalCode.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.PostalCode.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.PostalCode.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.PostalCode.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.PostalCode.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;
              case AddressSearchType.State:
                switch (crit.searchType)
                {
                  case SearchQualifier.EndsWith:
                    predicate = predicate.And(e => e.address.State.Trim().ToUpper().EndsWith(value));
                    break;
                  case SearchQualifier.Equal:
                    predicate = predicate.And(e => e.address.State.Trim().ToUpper() == value);
                    break;
                  case SearchQualifier.Contains:
                    predicate = predicate.And(e => e.address.State.ToUpper().Contains(value));
                    break;
                  case SearchQualifier.NotEqual:
                    predicate = predicate.And(e => e.address.State.Trim().ToUpper() != value);
                    break;
                  case SearchQualifier.StartsWith:
                    predicate = predicate.And(e => e.address.State.Trim().ToUpper().StartsWith(value));
                    break;
                }
                break;

            }
        }
      // Adds the owner condition for this entry after its field criteria.
      switch (searcha.t)
      {
            case searchType.Global:
              // Global rows are those with neither a group nor a user.
              predicate = predicate.And(e => e.tntaddresses.GroupID == null);
              predicate = predicate.And(e => e.tntaddresses.UserID == null);

              break;
            case searchType.Group:
              // The type check guards the cast; Get always stores a List<int> for Group entries.
              if (searcha.value is List<int>)
              {
                var groupp = (List<int>)searcha.value;
                predicate = predicate.And(e => e.tntaddresses.GroupID != null);
                predicate = predicate.And(e => e.tntaddresses.UserID == null);
                // pr starts from True and collects one GroupID equality per listed group joined
                // with Or before being added with And.
                var pr = PredicateBuilder.True<AddressBookSearchResults>();
                foreach (int group in groupp)
                {
                  // The foreach variable is fresh on each pass, so each Or clause captures its own
                  // group id.
                  pr = pr.Or(k => k.tntaddresses.GroupID == group);
                }
                predicate = predicate.And(pr);
              }
              break;
            case searchType.User:
              // The user filter also requires no group, matching how Insert stores user-owned
              // rows.
              if (searcha.value is int)
              {
                int us = (int)searcha.value;
                predicate = predicate.And(e => e.tntaddresses.UserID == us);
                predicate = predicate.And(e => e.tntaddresses.GroupID == null);
              }
              break;
            case searchType.None:
              break;
            default:
              break;
      }
    }
    // AsExpandable lets LinqKit expand the composed predicate into a plain expression tree before
    // Entity Framework translates it.
    query = query.AsExpandable().Where(predicate);
          // Generated SQL is written to the debug output for this query.
          context.Database.Log = (s => System.Diagnostics.Debug.WriteLine(s));
          var results = query.ToList();



    if (results != null)
    {
      foreach (var item in results.ToList())
      {
        // Skips a row already added, keyed on the database id.
        if (return_value.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
        {
          var address = item.tntaddresses;
          address.Address = item.address;
          // The address type is filtered here in memory by comparing member names, and each item
          // keeps the row's own UserID and GroupID.
          if (addressType == PELVAVIOAddressTypes.NONE || EnumNames.MemberName(addressType) == item.tntaddresses.AddressType) return_value.Add(FormatItem(address, address.UserID, address.GroupID));
          
        }
      }
    }
  }
      // Results are sorted by address code.
      var list = return_value.OrderBy(k => k.ID).ToList();
      return list;
}
/// <summary>
/// Gets items from the address book, using a particular address type
/// </summary>
/// <param name="User">user to get global and user addresses for, including injected address details</param>
/// <param name="addressType">the particular address type required</param>
/// <param name="Groups">groups to get addresses for</param>
/// <param name="returnGlobals">include global addresses, including injected address details</param>
public List<PELVAVIOAddressItem> Get(PELVAVIOAddressTypes addressType, int? User, List<int> Groups, bool returnGlobals)
    {
      // Runs up to three separate queries, globals, then the user's rows, then group rows, each
      // joined to contact rows and skipping ids already collected.
      var return_value = new List<PELVAVIOAddressItem>();
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        // Global rows are those with neither a user nor a group.
        if (returnGlobals)
        {
          // Inner join, so an address row whose contact row is missing is left out.
          var globals = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID where a.UserID == null && a.GroupID == null select new { tntaddresses = a, address = c };

          if (globals != null)
          {
            foreach (var item in globals.ToList())
            {
              // A row already collected by an earlier query is not added again.
              if (return_value.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
              {
           
                 item.tntaddresses.Address = item.address;
                if ( addressType == PELVAVIOAddressTypes.NONE || EnumNames.MemberName(addressType) == item.tntaddresses.AddressType) return_value.Add(FormatItem(item.tntaddresses, null, null,"Global"));
              }
            }
          }
        }
        // A negative user id is treated as no user.
        if (User.HasValue && User.Value > -1)
        {
          // User rows must have no group; items get the requested user id as their UserID.
          var userr = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID where a.UserID == User.Value && a.GroupID == null select new { tntaddresses = a, address = c };
          foreach (var item in userr.ToList())
          {
            if (return_value.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
            {
              item.tntaddresses.Address = item.address;
              if (addressType == PELVAVIOAddressTypes.NONE || EnumNames.MemberName(addressType) == item.tntaddresses.AddressType) return_value.Add(FormatItem(item.tntaddresses, User.Value, null, "User"));
            }
          }
        }
        if (Groups != null && Groups.Count > 0)
        {
            // Groups.Contains is translated to an IN list; group rows must have no user.
            var g = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) select new { tntaddresses = a, address = c };
            foreach (var item in g)
            {
              if (return_value.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)

              {
                item.tntaddresses.Address = item.address;
                if (addressType == PELVAVIOAddressTypes.NONE || EnumNames.MemberName(addressType) == item.tntaddresses.AddressType) return_value.Add(FormatItem(item.tntaddresses, null, item.tntaddresses.GroupID, "Group"));
              }
            }
        }
      }
      // The merged list is sorted by address code, so the order of the three queries does not show
      // in the result.
      var list = return_value.OrderBy(k => k.ID).ToList();
      return list;
    }
    /// <summary>
    /// Gets a list of addresses from the address book (limited detail for use in list controls and such)
    /// </summary>
    /// <param name="User">user to get global and user addresses for</param>
    /// <param name="addressType">the particular address type required</param>
    /// <param name="Groups">groups to get addresses for</param>
    /// <param name="returnGlobals">include global addresses</param>
    List<PELVAVIOAddressLookupItem> ITNTAddressesProvider.GetAddressList(PELVAVIOAddressTypes addressType, int? User, List<int> Groups, bool returnGlobals)
    {
      // Built from the full items, so account number and tax ID are decrypted even though only
      // lookup details are returned.
      var returnvalue = new List<PELVAVIOAddressLookupItem>();
      // The cast routes the call through the interface's Get overload with these arguments.
      var items = ((ITNTAddressesProvider)this).Get(addressType, User, Groups, returnGlobals);
      foreach ( var item in items)
      {
        returnvalue.Add(new PELVAVIOAddressLookupItem(item));
      }
      // Sorted by lookup Code rather than by the database id.
      var list = returnvalue.OrderBy(k => k.Code).ToList();
      return list;
    }
    /// <summary>
    /// gets a specific address book entry
    /// </summary>
    /// <param name="id">id of address book entry</param>
    PELVAVIOAddressItem ITNTAddressesProvider.Get(int id)
    {
      // Looks up one entry by database id and throws rather than returning null when nothing
      // matches.
      PELVAVIOAddressItem return_value = null;
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        // Inner join, so an entry whose contact row is missing is reported as not found.
        var x = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID where a.ID == id select new { tntaddresses = a, address = c };
        var ax = x.ToList();
        // Only the first match is used if the query returns more than one.
        if (ax.Count > 0)
        {
          var address = ax[0].tntaddresses;
          address.Address = ax[0].address;
          return_value = FormatItem(address,address.UserID, address.GroupID);
        }
        else
        {
          throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.AddressNotFound);
        }
      }
      return return_value;
    }
    /// <summary>
    /// Gets a specific address from the address book using the address code
    /// </summary>
    /// <param name="code">code for the address</param>
    PELVAVIOAddressItem ITNTAddressesProvider.Get(string code)
    {
      // Null or empty codes throw before any query; the code is trimmed before matching.
      if (string.IsNullOrEmpty(code)) throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.AddressIDEmpty);
      code = code.Trim();
      PELVAVIOAddressItem return_value = null;
      using (var context = new PELVAVIOAddressesEntities(Connection))
      {
        // Insert stores codes uppercased while this comparison uses the code as given, so matching
        // lowercase input depends on the database's string comparison.
        var x = from a in context.PELVAVIOAddresses join c in context.Addresses on a.ContactID equals c.ID where a.AddressID == code select new { tntaddresses = a, address = c };
        var ax = x.ToList();
        if (ax.Count > 0)
        {
          var address = ax[0].tntaddresses;
          address.Address = ax[0].address;
          return_value = FormatItem(address, address.UserID, address.GroupID);
        }
        else
        {
          throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.AddressNotFound);
        }
      }
      return return_value;
    }
    /// <summary>
    /// Updates the identified address
    /// </summary>
    /// <param name="address">Address to update</param>
    /// <param name="allData">Update all data (true) or just the address data</param>
    void ITNTAddressesProvider.Update(PELVAVIOAddressItem address, bool allData)
    {
      Exception exception = null;
      // Unlike Insert, a failing length check stops the update, because the fields below are
      // copied without truncation.
      string validate = address.Validate();
      string lengthCheck = address.ValidateFieldLength();
      // Validation failures throw after logging and before any database access.
      if (validate.Length > 0)
      {
        string message = Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + System.Environment.NewLine + validate;
        LogItem(message, Priority.Medium, TraceEventType.Error,3);
        exception = new Exception(message);
      }
      else if (lengthCheck.Length > 0)
      {
        // Over-long fields are reported with the same message as invalid ones.
        string message = Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + System.Environment.NewLine + lengthCheck;
        LogItem(message, Priority.Medium, TraceEventType.Error,3);
        exception = new Exception(message);
      }
      else
      {
        // Loads the address row and its contact row, copies the basic contact fields, and only
        // touches encrypted and type data when allData is true.
        using (var context = new PELVAVIOAddressesEntities(Connection))
        {
          try
          {
            // Single throws when no row or several rows match, and that exception is wrapped below
            // as an update error.
            var a = context.PELVAVIOAddresses.Single(k => k.ID == address.DatabaseID);
            var c = context.Addresses.Single(k => k.ID == a.ContactID);
            // Basic address, phone and residential fields are always replaced, whatever allData
            // is.
            c.Address1 = address.Address.Address1;
            c.Address2 = address.Address.Address2;
            c.Address3 = address.Address.Address3;
            c.Address4 = address.Address.Address4;
            c.City = address.Address.City;
            c.Company = address.Address.Company;
            c.Contact = address.Address.Contact;
            c.Country = address.Address.Country;

            c.PhoneExtension = address.PhoneNumber.CleanExtension;
            c.PhoneNumber = address.PhoneNumber.PhoneNumber;
            c.PostalCode = address.Address.PostalCode;
            c.Residential = address.Address.Residential;
            c.State = address.Address.State;
            // With allData false, email, fax, account number, tax ID, verification and types keep
            // their stored values.
            if (allData)
            {
              // A new random index and salt are drawn, and both secret fields are encrypted again
              // together so they keep sharing one salt.
              a.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
              string salt = DBEncryptionHelper.CreateNewSalt(a.InjectionIndex.Value, _EncryptLength);
              a.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
              a.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);
              c.EmailAddress = address.Email.Address;
              c.EmailAddressFormat = address.Email.Format.ToString();
              c.EmailAddressLanguage = address.Email.Language.ToString();
              a.Address.FaxNumber = address.FaxNumber.PhoneNumber;
              a.VerificationCompleted = address.AddressVerified;
              a.AddressType = EnumNames.MemberName(address.AddressType);
              a.AccountType = address.AccountType.ToString();
            }
            // Both events are queued before SaveChanges, so subscribers may hear of an update
            // whose save then fails.
            FireDatabaseEvent("ADDRESS_BOOK", a, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Update);
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => _eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Publish(address)));

            // Changes to both rows are committed in this single SaveChanges.
            context.SaveChanges();
            LogItem("Address  `" + a.ID.ToString() + "` group=` Updated.",Priority.Medium, TraceEventType.Information, 1);
          }
          catch (Exception ex)
          {
            // The inner exception is kept, and the message appends the original error directly
            // after the resource text.
            exception = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorUpdatingAddress + ex.Message, ex);
            LogItem(exception.Message, Priority.Highest, TraceEventType.Critical,2);
          }
        }
      }
      if (exception != null) throw exception;
    }


    #region helper functions
    /// <summary>
    /// Turns a stored row into the business item, decrypting secrets when the row is marked
    /// encrypted; the user and group given are set on the item as passed.
    /// </summary>
    private PELVAVIOAddressItem FormatItem(PELVAVIOAddress a, int? user = null, int? group = null, string ownedBy = "")
    {
      // Null rows give a null item.
      if (a == null) return null;
      PELVAVIOAddressItem tranItem = new PELVAVIOAddressItem();
      tranItem.DatabaseID = a.ID;
      // Without a loaded contact row only DatabaseID is filled, which is how the stub rows from
      // bulk delete are published.
      if (a.Address == null) return tranItem;
      if (a.Address != null)
      {
        tranItem.Address.Address1 = a.Address.Address1;
        tranItem.Address.Address2 = a.Address.Address2;
        tranItem.Address.Address3 = a.Address.Address3;
        tranItem.Address.Address4 = a.Address.Address4;
        tranItem.Address.City = a.Address.City;
        tranItem.Address.Company = a.Address.Company;
        tranItem.Address.Contact = a.Address.Contact;
        tranItem.Address.Country = a.Address.Country;
        tranItem.Address.PostalCode = a.Address.PostalCode;
        tranItem.Address.Residential = a.Address.Residential;
        tranItem.Address.State = a.Address.State;
        tranItem.Email.Address = a.Address.EmailAddress;
        tranItem.Email.Format = ParseFormat(a.Address.EmailAddressFormat);
        tranItem.Email.Language = ParseLanguage(a.Address.EmailAddressLanguage);
        tranItem.ContactID = a.ContactID;
      }
      tranItem.AddressVerified = a.VerificationCompleted;
      // Encrypted rows rebuild the salt from their stored index and the current _EncryptLength.
      if (a.Encrypt)
      {
        int index = a.InjectionIndex.Value;
        string salt = DBEncryptionHelper.CreateNewSalt(index, _EncryptLength);
        tranItem.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, salt);
        tranItem.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, salt);
      }
      else
      {
        // Rows not marked encrypted keep plain text, returned here trimmed.
        tranItem.TaxID = a.TaxID.Trim();
        tranItem.AccountNumber = a.AccountNumber.Trim();
      }
      // Fax and phone come from the contact row, which the early return above guarantees is
      // present.
      tranItem.FaxNumber.PhoneNumber = a.Address.FaxNumber;
      tranItem.ID = a.AddressID;
      tranItem.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
      tranItem.PhoneNumber.Extension = a.Address.PhoneExtension;
      tranItem.UserID = user;
      tranItem.GroupID = group;
      PELVAVIOAddressTypes type = PELVAVIOAddressTypes.Sender;
      // The stored member names are parsed back into the enum values.
      Enum.TryParse<PELVAVIOAddressTypes>(a.AddressType, out type);
      tranItem.AddressType = type;
      PELVAVIOAccountType actype = PELVAVIOAccountType.NONE;
      Enum.TryParse<PELVAVIOAccountType>(a.AccountType, out actype);
      tranItem.AccountType = actype;
      return tranItem;
    }

    /// <summary>
    /// Maps each of the four address types to a three-letter code.
    /// </summary>
    private static Dictionary<PELVAVIOAddressTypes, string> _addressTypes = new Dictionary<PELVAVIOAddressTypes, string>()
    {
      { PELVAVIOAddressTypes.Sender , "SDR"},
      { PELVAVIOAddressTypes.Receiver, "REC"},
      { PELVAVIOAddressTypes.Pickup , "PUP"},
      { PELVAVIOAddressTypes.Delivery , "DEL"}
    };


    /// <summary>
    /// Parses the stored email format text back into the enum.
    /// </summary>
    private PriraVik.BusinessObjects.Enums.EmailFormat ParseFormat(string s)
    {
      PriraVik.BusinessObjects.Enums.EmailFormat return_value = PriraVik.BusinessObjects.Enums.EmailFormat.NoAttachement;
      PriraVik.BusinessObjects.Enums.EmailFormat.TryParse(s, out return_value);
      return return_value;
    }
    /// <summary>
    /// Parses the stored email language text back into the enum.
    /// </summary>
    private PriraVik.BusinessObjects.Enums.EmailLanguage ParseLanguage(string s)
    {
      PriraVik.BusinessObjects.Enums.EmailLanguage return_value = PriraVik.BusinessObjects.Enums.EmailLanguage.EN;
      PriraVik.BusinessObjects.Enums.EmailLanguage.TryParse(s, out return_value);
      return return_value;
    }

    #endregion
    #region helpers

      /// <summary>
      /// Purges all addresses stored against a particular user and / or group id.
      /// If neither user nor group is set then the global addresses are purged
      /// </summary>
      /// <param name="user">use this id</param>
      /// <param name="group">use this group id</param>
      public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
      {
        // Negative ids count as absent, so user -1 with group 4 deletes only rows owned by group
        // 4.
        if (user.HasValue && user.Value < 0) user = null;
        if (group.HasValue && group.Value < 0) group = null;
      // With neither owner left, the global rows are purged instead.
      bool global = false;
      if ((!user.HasValue) && (!group.HasValue)) global = true;
      // A PELVAVIOAddressTypes value limits the purge to that type; anything else, including null,
      // purges every type.
      if (AdditionalDataSourceType is PELVAVIOAddressTypes)
        {
          PELVAVIOAddressTypes type = (PELVAVIOAddressTypes)AdditionalDataSourceType;
          Delete(type, user,group, global);
        }
        else
        {
          Delete(PELVAVIOAddressTypes.NONE, user, group, global);
      }
    }

    /// <summary>
    /// Imports the specified object
    /// </summary>
    public void Import(object a, int? user, int? group)
    {
      // Only PELVAVIOAddressItem can be imported. Null and other types throw, and other types are
      // also logged as critical.
      if (a == null)
      {
        throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ObjectImportingIsNull);
      }
      else if (a is PELVAVIOAddressItem)
      {
        PELVAVIOAddressItem address = (PELVAVIOAddressItem)a;
          // The flag silences change events for this insert and later ones; this method never
          // clears it, which is left to the Importing setter.
          _Importing = true;
        ITNTAddressesProvider t = this;
        // The new database id returned by Insert is not passed back, but it is written into the
        // item's DatabaseID.
        t.Insert(address, user, group );
      }
      else
      {
        LogItem("Cannot import " + a.GetType()?.ToString() + " into a data store made for PELVAVIOAddressBookItem", Priority.Highest, TraceEventType.Critical,2);
        throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ObjectIsWrongType + " " + a.GetType()?.ToString());
      }
    }
    #endregion

  }


}

/*
 * Creates, updates, deletes and reads back sender records through entity contexts, each opened on
 * a fresh connection built from settings that the constructor loads once. Insert and Update first
 * run the object's own Validate and then ValidateFieldLength, which fills nulls and trims the
 * country before it checks lengths. They then map the business Sender onto a sender row with a
 * main address, an optional alternate address and encrypted account, LTL and tax fields, plus
 * encrypted key/value rows and encrypted additional account rows. Each encrypted row stores a
 * random index from which its salt is derived, and FormatItem rebuilds the same salt to turn rows
 * back into business objects. After a change, FireDatabaseEvent queues a payload on the UI
 * dispatcher, and errors raised inside the database work are held and rethrown only after the
 * context is disposed.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider
{
    public partial class SenderProvider : ISenderProvider, IImportableProvider
    {
        /// <summary>
        /// The connection string and provider name are read once in the constructor, and every read
        /// of Connection reuses them.
        /// </summary>
        string _connectionString;
        string _provider;
        /// <summary>
        /// May be null; loggingEnabled checks for that before LogItem uses it.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// May be null; FireDatabaseEvent returns early on null, and Insert wraps its own publish
        /// in a try block that ignores any failure.
        /// </summary>
        IEventAggregator _eventaggregator;

        /// <summary>
        /// Builds a payload tagged with the action and a fixed table name, converts an entity
        /// Sender into a business Sender, and publishes on the UI thread. Any exception while it
        /// does this is swallowed, so a failed notification never fails the database call that
        /// raised it.
        /// </summary>
        private void FireDatabaseEvent(Object item, DatabaseAction action)
        {
            try{
                // With no aggregator there is nobody to notify, so no payload is built.
                if(_eventaggregator==null) return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "SENDER";
                payload.Item = item;

                // An entity Sender is passed through FormatItem with empty key/value and account
                // lists, so subscribers get a business Sender with no extended information and no
                // additional accounts. FormatItem can call moveSPODGroupNo, which writes to the
                // database, so publishing an event may also change data.
                if(item is Sender)
                {
                    payload.Item = FormatItem((Sender)item, null, null, "", new List<SenderAdditionalInformation>(), new List<AdditionalAccount>());
                }


                // BeginInvoke queues the publish and returns at once, so subscribers run later on
                // the dispatcher thread. If Application.Current is null, reading Dispatcher throws
                // a NullReferenceException, which the catch below absorbs, and no event is sent.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>{
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }catch(Exception){}
        }

        /// <summary>
        /// Passed to every RandomIndex and CreateNewSalt call. FormatItem rebuilds a salt from the
        /// stored InjectionIndex and this same length, so rows are read back with the salt that
        /// this value and the stored index produce.
        /// </summary>
        private int _EncryptLength = 10;

        /// <summary>
        /// Loads the database settings once; the connection string and provider stay fixed for the
        /// lifetime of this provider.
        /// </summary>
        public SenderProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection dbConnect = new DatabaseConnection();
            dbConnect.Load();
            _eventaggregator = eventaggregator;
            _connectionString = dbConnect.ConnectionString;
            _provider = dbConnect.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Each read builds a new, unopened connection through the provider factory, so every using
        /// block below hands its entity context a connection of its own.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // DbProviderFactories.GetFactory throws an ArgumentException when the configured
                // provider name is not registered, so a bad setting surfaces on the first database
                // call rather than in the constructor.
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();

                connection.ConnectionString = _connectionString;

                return connection;
            }
        }

        /// <summary>
        /// Returns false when no logger was injected, which lets LogItem run without a null check
        /// of its own.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;

                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Normalizes the sender in place through the ref parameter, then returns every length
        /// violation as one string with a newline after each message. An empty string means the
        /// sender passed. For example, a 55-character name and the state "CAL" give two lines, one
        /// for the name and one for the state. City and AccountNumber are not defaulted here, so
        /// they must already be non-null, or their Length checks throw.
        /// </summary>
        private string ValidateFieldLength(ref PriraVik.BusinessObjects.Sender a)
        {
            string result = "";

            // A missing or blank country becomes "US". A longer value is cut to its first two
            // characters, so "USA" is stored as "US".
            if (a.Country == null || a.Country.Trim() == "") a.Country = "US";

            if (a.Country.Length > 2) a.Country = a.Country.Substring(0, 2);

            // These defaults let the Length checks below run without null checks. They also make
            // Insert and Update store empty strings instead of nulls.
            if (a.Address1 == null) a.Address1 = "";
            if (a.Address2 == null) a.Address2 = "";
            if (a.Company == null) a.Company = "";
            if (a.Contact == null) a.Contact = "";
            if (a.Email == null) a.Email = new EmailAddress();
            if (a.LTLAccountNumber == null) a.LTLAccountNumber = "";
            if (a.Name == null) a.Name = "";
            if (a.PhoneNumber == null) a.PhoneNumber = new Telephone();
            if (a.PostalCode == null) a.PostalCode = "";
            if (a.SPODGroupNumber == null) a.SPODGroupNumber = "";
            if (a.State == null) a.State = "";
            if (a.TaxID == null) a.TaxID = "";
            if (a.USPSMailerID == null) a.USPSMailerID = "";


            // When only the second address line is filled, it moves up into Address1. For example,
            // Address1 "" and Address2 "Suite 4" become "Suite 4" and "".
            if (a.Address1 == "" && a.Address2 != "")
            {
                a.Address1 = a.Address2;
                a.Address2 = "";
            }

            // Every check runs, even after one has failed, so the caller sees all the over-long
            // fields at once instead of one per attempt.
            if (a.Name.Length > 50)
                result += "Sender Name cannot be more than 50 characters\n";

            if (a.TaxID.Length > 20)
                result += "Tax ID cannot be more than 20 characters\n";

            // These limits apply to the plain values; Insert and Update encrypt the account, LTL
            // and tax fields only after validation passes.
            if (a.AccountNumber.Length > 11)
                result += "Account Number cannot be more than 10 characters\n";

            if (a.LTLAccountNumber.Length > 11)
                result += "LTL Account Number cannot be more than 10 characters\n";

            if (a.USPSMailerID.Length > 15)
                result += "USPS Mailer ID cannot be more than 15 characters\n";

            if (a.SPODGroupNumber.Length > 20)
                result += "SPOD Group Number cannot be more than 20 characters\n";

            if (a.Contact.Length > 39)
                result += "Contact Name cannot be more than 39 characters\n";

            if (a.Company.Length > 39)
                result += "Company Name cannot be more than 39 characters\n";

            if (a.Address1.Length > 39)
                result += "Address 1 cannot be more than 39 characters\n";

            if (a.Address2.Length > 39)
                result += "Address 2 cannot be more than 39 characters\n";

            if (a.City.Length > 39)
                result += "City cannot be more than 39 characters\n";

            if (a.State.Length > 2)
                result += "State cannot be more than 2 characters\n";

            if (a.PostalCode.Length > 14)
                result += "Postal Code cannot be more than 14 characters\n";

            if (a.Email.Address.Length > 120)
                result += "Email Address cannot be more than 120 characters\n";

            if (a.PhoneNumber.Extension.Length > 9)
                result += "Phone Extension cannot be more than 9 characters\n";

            return result;
        }

        /// <summary>
        /// Validates the sender and rejects a duplicate name. It then writes the sender row, its
        /// key/value rows and its additional account rows, in that order, with a save after each
        /// stage. It returns the new ID and also writes it back into address.DatabaseID. Warnings
        /// about unknown server or meter IDs are raised as an exception only after all rows are
        /// saved.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.Sender address, int? user, int? group)
        {
            Exception ex = null;
            int? retVal = null;

            // Validate sees the object as passed in. ValidateFieldLength then fills nulls and
            // trims the country on the same object before either result is checked.
            string errorMessages = address.Validate();
            string errorMessages3 = ValidateFieldLength(ref address);
            // Both validation failures throw before any context is opened, so nothing is written
            // and no event is published.
            if (errorMessages.Length > 0)
            {
                var message = "Sender is not populated correctly\n" + errorMessages;
                LogItem(message, Priority.High, TraceEventType.Error, 3);
                throw new Exception(message);
            }

            if (errorMessages3.Length > 0)
            {
                var message = "Sender is not populated correctly\n" + errorMessages3;
                LogItem(message, Priority.High, TraceEventType.Error, 3);
                throw new Exception(message);
            }

            // Collects warnings about server or meter IDs that were not found. A non-empty value
            // becomes the exception thrown at the end, even though the sender has been saved.
            string fsms_message = "";

            using (SenderEntities context = new SenderEntities(Connection))
            {
                try
                {
                    // The name must be unique. A duplicate only sets ex instead of throwing, so
                    // the method still reaches the AccountAdded publish below before it throws,
                    // and retVal stays null.
                    if (context.Senders.Count(k => k.SenderName == address.Name) > 0)
                    {
                        var message = "An item with ID " + address.Name + " already exists in the database.  Please resubmit with a different Name.";
                        ex = new Exception(message);
                    }
                    else
                    {
                        Sender a = new Sender();
                        a.SenderName = address.Name;
                        a.Address = new ContactAddress();
                        a.Address.Address1 = address.Address1;
                        a.Address.Address2 = address.Address2;
                        a.Address.City = address.City;
                        a.Address.Company = address.Company;
                        a.Address.Contact = address.Contact;
                        a.Address.Country = address.Country;

                        a.Address.EmailAddress = address.Email.Address;
                        a.Address.EmailAddressFormat = address.Email.Format.ToString();
                        a.Address.EmailAddressLanguage = address.Email.Language.ToString();
                        // The alternate address starts with fixed placeholder company and contact
                        // text and the sender's country, and is dropped again if it is not
                        // enabled.
                        a.AlternateAddress = new ContactAddress();
                        a.AlternateAddress.Company = "Alternate Company";
                        a.AlternateAddress.Contact = "Alternate Contact";
                        a.AlternateAddress.Residential = false;
                        a.AlternateAddress.Country = address.Country;

                        // A null or disabled alternate mailing address leaves the sender with no
                        // alternate address row at all.
                        if (address.AlternateMailingAddress == null || address.AlternateMailingAddress.Enabled == false)
                        {
                            a.AlternateAddress = null;
                        }
                        else
                        {
                            a.AlternateAddressEnabled = true;
                            a.AlternateAddress.Address1 = address.AlternateMailingAddress.Address1;
                            a.AlternateAddress.Address2 = address.AlternateMailingAddress.Address2;
                            a.AlternateAddress.City = address.AlternateMailingAddress.City;
                            a.AlternateAddress.PostalCode = address.AlternateMailingAddress.PostalCode;
                            a.AlternateAddress.State = address.AlternateMailingAddress.State;
                        }


                        a.Address.PhoneExtension = address.PhoneNumber.CleanExtension;
                        a.Address.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
                        a.Address.PostalCode = address.PostalCode;
                        a.Address.Residential = address.Residential;
                        a.Address.State = address.State;

                        a.TaxIDType = TaxID.GetTaxIDType(address.TaxIDType);
                        // One random index is stored on the row, and the salt derived from it
                        // encrypts the account, LTL and tax fields together. FormatItem later
                        // rebuilds the same salt from the stored index.
                        a.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                        String tempSalt = DBEncryptionHelper.CreateNewSalt(a.InjectionIndex.Value, _EncryptLength);

                        a.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, tempSalt);
                        a.LTLNumber = DBEncryptionHelper.Encrypt(address.LTLAccountNumber, tempSalt);
                        a.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, tempSalt);

                        a.ReturnAddressOnly = address.ReturnAddressOnly;

                        // The primary server ID is kept only if a matching row exists in the FSMS
                        // server table. This check uses a separate context on its own connection.
                        // When no row matches, the ID is cleared and a warning is recorded instead
                        // of failing the insert.
                        if (address.DefaultFSMServer != null && address.DefaultFSMServer.DatabaseID != null)
                        {
                            using (FSMServerEntities fsmcontext = new FSMServerEntities(Connection))
                            {
                                // If the lookup itself throws, FSMSID is left as it was and no
                                // warning is added.
                                try
                                {
                                    if (fsmcontext.FSMSServers.Count(k => k.ID == address.DefaultFSMServer.DatabaseID) > 0)
                                    {
                                        a.FSMSID = address.DefaultFSMServer.DatabaseID.Value;
                                    }
                                    else
                                    {
                                        a.FSMSID = null;
                                        fsms_message = "The Sender Primary FSMS ID was not found for " + address.Name + ". Please update to the correct FSMS ID in the Senders database.";
                                    }
                                }
                                catch (Exception er0)
                                {
                                }
                            }
                        }
                        else
                        {
                            a.FSMSID = null;
                        }

                        // The secondary server follows the same rule as the primary, and its
                        // warning is appended to any earlier one.
                        if (address.DefaultSecondaryFSMServer != null && address.DefaultSecondaryFSMServer.DatabaseID != null)
                        {
                            using (FSMServerEntities fsmcontext = new FSMServerEntities(Connection))
                            {
                                try
                                {
                                    if (fsmcontext.FSMSServers.Count(k => k.ID == address.DefaultSecondaryFSMServer.DatabaseID) > 0)
                                    {
                                        a.FSMS2ID = address.DefaultSecondaryFSMServer.DatabaseID.Value;
                                    }
                                    else
                                    {
                                        a.FSMS2ID = null;
                                        fsms_message = fsms_message + "The Sender Secondary FSMS ID was not found for " + address.Name + ". Please update to the correct FSMS ID in the Senders database.";
                                    }
                                }
                                catch (Exception er1)
                                {
                                }
                            }
                        }
                        else
                        {
                            a.FSMS2ID = null;
                        }

                        // The web services meter ID is checked against the web service account
                        // table in the same way, and an unknown ID adds its own warning.
                        if (address.WebServicesMeter != null && address.WebServicesMeter.DatabaseID != null)
                        {
                            using (WebServicesEntities fsmcontext = new WebServicesEntities(Connection))
                            {
                                try
                                {
                                    if (fsmcontext.WebServiceAccounts.Count(k => k.ID == address.WebServicesMeter.DatabaseID) > 0)
                                    {
                                        a.WebServID = address.WebServicesMeter.DatabaseID.Value;
                                    }
                                    else
                                    {
                                        a.WebServID = null;
                                        fsms_message = fsms_message + "The Web Services ID was not found for " + address.Name + ". Please update to the correct Web Services ID in the Senders database.";
                                    }
                                }
                                catch (Exception er2)
                                {
                                }
                            }
                        }
                        else
                        {
                            a.WebServID = null;
                        }

                        // Only a TransacationStore is kept; ConvertTranStore turns any other
                        // value, or null, into an empty string.
                        a.CustomXMLSettings = ConvertTranStore(address.SenderAdditionalInformation);

                        // A non-blank SPOD group number is stored as a key/value entry, not in a
                        // column of the sender row. It is added only when the caller's list has no
                        // entry with that key, so a value already in the list wins. This adds to
                        // the caller's own list.
                        if (isEmpty(address.SPODGroupNumber) == false)
                        {
                            if (address.SenderExtendedInformation.Count(k => k.Key == "SPODGroupNumber_20160329_NZ") < 1)
                            {
                                address.SenderExtendedInformation.Add(new KeyValuePair<string, string>("SPODGroupNumber_20160329_NZ", address.SPODGroupNumber.Trim()));
                            }
                        }

                        // A null user or group leaves the owner column unset. The scoped Delete
                        // relies on these columns to tell user, group and global senders apart.
                        if (user != null)
                            a.UserID = user.Value;

                        if (group != null)
                            a.GroupID = group.Value;

                        // This first save assigns a.ID, which every child row below needs as its
                        // SenderID.
                        context.Senders.Add(a);
                        context.SaveChanges();

                        LogItem("Sender `" + a.ID.ToString() + "` Added.", Priority.High, TraceEventType.Start, 1);
                        // Any key/value rows already carrying the new ID are removed and saved
                        // before the new set is written, so the rows that remain come only from
                        // this call.
                        foreach (var k in context.SenderAdditionalInformation.Where(k => k.SenderID == a.ID).ToList())
                            context.SenderAdditionalInformation.Remove(k);

                        context.SaveChanges();
                        // Each pair with a non-blank key and value becomes one row, with its own
                        // random index and salt. The value is trimmed before it is encrypted. For
                        // example, ("Note", "  ") is skipped, while ("Note", " a ") is stored as
                        // the encryption of "a".
                        foreach (KeyValuePair<string, string> keyValue in address.SenderExtendedInformation)
                        {
                            if (isEmpty(keyValue.Value) == false && isEmpty(keyValue.Key) == false)
                            {
                                SenderAdditionalInformation info = new SenderAdditionalInformation();
                                info.SenderID = a.ID;
                                info.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                                String tS = DBEncryptionHelper.CreateNewSalt(info.InjectionIndex.Value, _EncryptLength);
                                info.PreferenceType = keyValue.Key;
                                info.Value = DBEncryptionHelper.Encrypt(keyValue.Value.Trim(), tS);

                                context.SenderAdditionalInformation.Add(info);
                            }
                        }
                        context.SaveChanges();

                        // Each additional account gets its own index and salt, and its trimmed
                        // account number is encrypted. BillingAddress and ShippingAddress must be
                        // non-null, because their fields are read without a null check.
                        foreach (var acct in address.AdditionalAccounts)
                        {
                            AdditionalAccount addlAcct = new AdditionalAccount();

                            addlAcct.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                            var tS = DBEncryptionHelper.CreateNewSalt(addlAcct.InjectionIndex.Value, _EncryptLength);

                            addlAcct.AccountNumber = DBEncryptionHelper.Encrypt(acct.AccountNumber.Trim(), tS);
                            addlAcct.BillToAccount = acct.BillToAccount;
                            addlAcct.SenderID = a.ID;
                            addlAcct.AccountType = acct.AccountType;

                            // An address row is created only when both Address1 and City are
                            // non-empty. Its contact is copied from the sender's main contact, not
                            // from the account's own address.
                            if (acct.BillingAddress.Address1 != "" && acct.BillingAddress.City != "")
                            {
                                addlAcct.BillingAddress = new ContactAddress();
                                addlAcct.BillingAddress.Address1 = acct.BillingAddress.Address1;
                                addlAcct.BillingAddress.Address2 = acct.BillingAddress.Address2;
                                addlAcct.BillingAddress.City = acct.BillingAddress.City;
                                addlAcct.BillingAddress.Company = acct.BillingAddress.Company;
                                addlAcct.BillingAddress.Contact = a.Address.Contact;
                                addlAcct.BillingAddress.Country = acct.BillingAddress.Country;
                                addlAcct.BillingAddress.PostalCode = acct.BillingAddress.PostalCode;
                                addlAcct.BillingAddress.Residential = acct.BillingAddress.Residential;
                                addlAcct.BillingAddress.State = acct.BillingAddress.State;
                            }

                            if (acct.ShippingAddress.Address1 != "" && acct.ShippingAddress.City != "")
                            {
                                addlAcct.ShippingAddress = new ContactAddress();
                                addlAcct.ShippingAddress.Address1 = acct.ShippingAddress.Address1;
                                addlAcct.ShippingAddress.Address2 = acct.ShippingAddress.Address2;
                                addlAcct.ShippingAddress.City = acct.ShippingAddress.City;
                                addlAcct.ShippingAddress.Company = acct.ShippingAddress.Company;
                                addlAcct.ShippingAddress.Contact = a.Address.Contact;
                                addlAcct.ShippingAddress.Country = acct.ShippingAddress.Country;
                                addlAcct.ShippingAddress.PostalCode = acct.ShippingAddress.PostalCode;
                                addlAcct.ShippingAddress.Residential = acct.ShippingAddress.Residential;
                                addlAcct.ShippingAddress.State = acct.ShippingAddress.State;
                            }

                            context.AdditionalAccounts.Add(addlAcct);
                        }

                        context.SaveChanges();

                        // The new ID is written back into the caller's object, so Import callers
                        // and AccountAdded subscribers can see it.
                        address.DatabaseID = a.ID;
                        retVal = a.ID;

                        // The event fires once all rows are saved, and before the warning check
                        // below. Subscribers therefore hear of the insert even when the call then
                        // throws a warning.
                        this.FireDatabaseEvent(a, DatabaseAction.INSERT);
                    }


                    // A non-empty warning string becomes ex, so a caller that catches it must not
                    // assume that nothing was written.
                    if (fsms_message != "")
                    {
                        ex = new Exception(fsms_message, null);
                        LogItem(ex.Message, Priority.Medium, TraceEventType.Critical, 2);
                    }
                }
                catch (Exception e1)
                {
                    // Any failure during the database work, including the lookups and saves above,
                    // replaces ex with a wrapped exception. The original error is kept as the
                    // inner exception.
                    ex = new Exception("Error adding sender to database." + e1.Message.ToString(), e1);
                    LogItem(ex.Message, Priority.Medium, TraceEventType.Critical, 2);
                }
            }
            // AccountAdded is published for every call that passed validation, including a
            // duplicate name or a failed save. Any exception from publishing, such as a null
            // aggregator, is ignored.
            try
            {
                _eventaggregator.GetEvent<AccountAdded>().Publish(address);
            }
            catch (Exception er00)
            {
            }
            // The held exception is thrown only after the context is disposed and AccountAdded has
            // been published.
            if (ex != null) throw ex;

            // ex is null here only when the else branch completed without error, and that branch
            // always sets retVal, so Value has a result.
            return retVal.Value;
        }

        /// <summary>
        /// Serializes a TransacationStore to XML text for the CustomXMLSettings column. FormatItem
        /// reverses this with the same serializer type. Null and every other type give an empty
        /// string.
        /// </summary>
        private string ConvertTranStore(Object store)
        {
            if (store == null) return "";

            if (store is TransacationStore)
            {
                StringBuilder sb = new StringBuilder();
                using (System.IO.StringWriter sw = new System.IO.StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TransacationStore));
                    serializer.Serialize(sw, store);
                    serializer = null;
                }
                return sb.ToString();
            }

            return "";
        }

        /// <summary>
        /// Returns the names of senders whose default web service meter has this ID. Duplicate
        /// names appear once, in the order the query returns them.
        /// </summary>
        public List<string> LinkedWebserviceSenders(int id)
        {
            List<string> accounts = new List<string>();
            using (SenderEntities db = new SenderEntities(Connection))
            {
                foreach (var acct in db.Senders.Where(a => a.DefaultWebServiceMeter.ID == id).Select(a => new { addressbook = a.SenderName }).ToList())
                {
                    if (!accounts.Contains(acct.addressbook))
                        accounts.Add(acct.addressbook);
                }
            }

            return accounts;
        }

        /// <summary>
        /// Matches senders that use this server as either their primary or their secondary FSMS
        /// server, and returns each name once.
        /// </summary>
        public List<string> LinkedFSMSSenders(int id)
        {
            List<string> accounts = new List<string>();
            using (SenderEntities db = new SenderEntities(Connection))
            {
                foreach (var acct in db.Senders.Where(a => a.DefaultFSMSServer.ID == id || a.DefaultFSMSServerSecondary.ID == id).Select(a => new { addressbook = a.SenderName }).ToList())
                {
                    if (!accounts.Contains(acct.addressbook))
                        accounts.Add(acct.addressbook);
                }
            }

            return accounts;
        }

        /// <summary>
        /// Removes the sender's key/value rows and additional accounts, saving after each, then
        /// removes the sender with its main and alternate address rows in one final save. The child
        /// rows go first so that no remaining row points at a removed sender.
        /// </summary>
        public void Delete(int id)
        {
            Exception ex = null;
            using (SenderEntities context = new SenderEntities(Connection))
            {
                var deleted = new List<Sender>();

                try
                {
                    foreach (var a in context.SenderAdditionalInformation.Where(k => k.SenderID == id).ToList())
                        context.SenderAdditionalInformation.Remove(a);

                    context.SaveChanges();

                    foreach (var a in context.AdditionalAccounts.Where(k => k.SenderID == id).ToList())
                        context.AdditionalAccounts.Remove(a);

                    context.SaveChanges();

                    // An unknown ID matches nothing, so nothing is removed, no event fires and no
                    // exception is thrown.
                    foreach (Sender item in context.Senders.Where(k => k.ID == id).ToList())
                    {
                        // The main address is found through ContactID. The alternate address is
                        // looked up only when AlternateContactID is set.
                        foreach (var b in context.Addresses.Where(k => k.ID == item.ContactID).ToList())
                        {
                            context.Addresses.Remove(b);

                            LogItem("Address  `" + b.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Start, 1);
                        }

                        if (item.AlternateContactID != null)
                            foreach (var b in context.Addresses.Where(k => k.ID == item.AlternateContactID).ToList())
                            {
                                context.Addresses.Remove(b);

                                LogItem("Address  `" + b.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Start, 1);
                            }

                        context.Senders.Remove(item);
                        deleted.Add(item);

                        LogItem("Sender item `" + item.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Start, 1);
                    }

                    context.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting sender: " + e.Message.ToString(), e);

                    LogItem(ex.Message, Priority.Medium, TraceEventType.Critical, 2);
                }

                // deleted is filled before the final save, so the event fires whenever a sender
                // row was found. Any held exception is rethrown after the context is disposed.
                if (deleted.Count > 0)
                    this.FireDatabaseEvent(deleted[0], DatabaseAction.DELETE);
            }

            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards the message to the logger under a fixed source name, and does nothing when no
        /// logger exists or logging is off.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Start, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Collects sender IDs by scope: user-only senders have a user and no group, group-only
        /// senders have a group and no user, and global senders have neither. A sender with both a
        /// user and a group matches none of the three. The sets cannot overlap, so each ID is
        /// deleted once. The context closes before each ID goes through Delete(int) in its own
        /// context, and a failure for one sender is ignored so the rest are still removed.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> accounts = new List<int>();
            using (SenderEntities db = new SenderEntities(Connection))
            {
                if (User != null)
                {
                    var user = db.Senders.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (user != null)
                    {
                        foreach (var c in user.ToList())
                        {
                            accounts.Add(c);
                        }
                    }
                }

                if (Group != null)
                {
                    var group = db.Senders.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (group != null)
                    {
                        foreach (var c in group.ToList())
                        {
                            accounts.Add(c);
                        }
                    }
                }

                if (Global)
                {
                    var all = db.Senders.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (all != null)
                    {
                        foreach (var c in all.ToList())
                        {
                            accounts.Add(c);
                        }
                    }
                }
            }

            foreach (var item in accounts)
            {
                try
                {
                    Delete(item);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Rewrites an existing sender found by DatabaseID. The sender and address fields are saved
        /// first. Then every key/value row is replaced, and additional account rows are reused by
        /// position or added. Validation works as in Insert, and any later failure is wrapped as
        /// "Error updating sender".
        /// </summary>
        public void Update(PriraVik.BusinessObjects.Sender address)
        {
            Exception ex = null;

            string errorMessages = address.Validate();
            string errorMessages3 = ValidateFieldLength(ref address);
            if (errorMessages.Length > 0)
            {
                var message = "Sender is not populated correctly\n" + errorMessages;
                LogItem(message, Priority.High, TraceEventType.Error, 3);
                throw new Exception(message);
            }

            if (errorMessages3.Length > 0)
            {
                var message = "Sender is not populated correctly\n" + errorMessages3;
                LogItem(message, Priority.High, TraceEventType.Error, 3);
                throw new Exception(message);
            }

            using (SenderEntities context = new SenderEntities(Connection))
            {
                try
                {
                    // Single throws unless exactly one sender has this ID, so an unsaved or
                    // deleted sender ends up in the catch below.
                    Sender a = context.Senders.Single(k => k.ID == address.DatabaseID);
                    ContactAddress b = context.Addresses.Single(k => k.ID == a.ContactID);

                    b.Address1 = address.Address1;
                    b.Address2 = address.Address2;
                    b.City = address.City;
                    b.Company = address.Company;
                    b.Contact = address.Contact;
                    b.Country = address.Country;
                    b.PostalCode = address.PostalCode;
                    b.Residential = address.Residential;
                    b.State = address.State;
                    b.PhoneExtension = address.PhoneNumber.CleanExtension;
                    b.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;

                    b.EmailAddress = address.Email.Address;
                    b.EmailAddressFormat = address.Email.Format.ToString();
                    b.EmailAddressLanguage = address.Email.Language.ToString();

                    a.SenderName = address.Name;

                    // An existing alternate address row is reused; otherwise a new one is attached
                    // to the sender. It is filled in both cases: when the alternate is disabled,
                    // it copies the main address and AlternateAddressEnabled is set to false.
                    var alt_contact = new ContactAddress();
                    if (a.AlternateContactID != null)
                    {
                        alt_contact = context.Addresses.Single(k => k.ID == a.AlternateContactID);
                    }
                    else
                    {
                        a.AlternateAddress = new ContactAddress();
                        alt_contact = a.AlternateAddress;
                    }

                    alt_contact.Company = "Alternate Company";
                    alt_contact.Contact = "Alternate Contact";
                    alt_contact.Residential = false;
                    alt_contact.Country = address.Country;
                    if (address.AlternateMailingAddress == null || address.AlternateMailingAddress.Enabled == false)
                    {
                        a.AlternateAddressEnabled = false;
                        alt_contact.Address1 = address.Address1;
                        alt_contact.Address2 = address.Address2;
                        alt_contact.City = address.City;
                        alt_contact.PostalCode = address.PostalCode;
                        alt_contact.State = address.State;
                    }
                    else
                    {
                        a.AlternateAddressEnabled = true;
                        alt_contact.Address1 = address.AlternateMailingAddress.Address1;
                        alt_contact.Address2 = address.AlternateMailingAddress.Address2;
                        alt_contact.City = address.AlternateMailingAddress.City;
                        alt_contact.PostalCode = address.AlternateMailingAddress.PostalCode;
                        alt_contact.State = address.AlternateMailingAddress.State;
                    }

                    a.TaxIDType = TaxID.GetTaxIDType(address.TaxIDType);
                    a.ReturnAddressOnly = address.ReturnAddressOnly;
                    // A new random index is drawn on each update, so all three encrypted fields
                    // are re-encrypted with a fresh salt, even if their values did not change.
                    a.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                    String tempSalt = DBEncryptionHelper.CreateNewSalt(a.InjectionIndex.Value, _EncryptLength);

                    a.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, tempSalt);
                    a.LTLNumber = DBEncryptionHelper.Encrypt(address.LTLAccountNumber, tempSalt);
                    a.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, tempSalt);

                    // Unlike Insert, these IDs are stored without checking that a matching server
                    // or meter row exists.
                    if (address.DefaultFSMServer != null && address.DefaultFSMServer.DatabaseID != null)
                    {
                        a.FSMSID = address.DefaultFSMServer.DatabaseID.Value;
                    }
                    else
                    {
                        a.FSMSID = null;
                    }

                    if (address.DefaultSecondaryFSMServer != null && address.DefaultSecondaryFSMServer.DatabaseID != null)
                    {
                        a.FSMS2ID = address.DefaultSecondaryFSMServer.DatabaseID.Value;
                    }
                    else
                    {
                        a.FSMS2ID = null;
                    }

                    if (address.WebServicesMeter != null && address.WebServicesMeter.DatabaseID != null)
                    {
                        a.WebServID = address.WebServicesMeter.DatabaseID.Value;
                    }
                    else
                    {
                        a.WebServID = null;
                    }

                    a.CustomXMLSettings = ConvertTranStore(address.SenderAdditionalInformation);

                    // The sender row is saved before its child rows are rewritten.
                    context.SaveChanges();

                    // Every key/value row for the sender is deleted and saved, then rebuilt from
                    // the list below, so an entry missing from the list is gone after the update.
                    foreach (var k in context.SenderAdditionalInformation.Where(k => k.SenderID == a.ID).ToList())
                        context.SenderAdditionalInformation.Remove(k);

                    context.SaveChanges();

                    // The SPOD group number is merged into the caller's list after the old rows
                    // are removed, under the same rule as in Insert.
                    if (isEmpty(address.SPODGroupNumber) == false)
                    {
                        if (address.SenderExtendedInformation.Count(k => k.Key == "SPODGroupNumber_20160329_NZ") < 1)
                        {
                            address.SenderExtendedInformation.Add(new KeyValuePair<string, string>("SPODGroupNumber_20160329_NZ", address.SPODGroupNumber.Trim()));
                        }
                    }

                    foreach (KeyValuePair<string, string> keyValue in address.SenderExtendedInformation)
                    {
                        if (isEmpty(keyValue.Value) == false && isEmpty(keyValue.Key) == false)
                        {
                            SenderAdditionalInformation info = new SenderAdditionalInformation();
                            info.SenderID = a.ID;
                            info.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                            String tS = DBEncryptionHelper.CreateNewSalt(info.InjectionIndex.Value, _EncryptLength);
                            info.PreferenceType = keyValue.Key;
                            info.Value = DBEncryptionHelper.Encrypt(keyValue.Value.Trim(), tS);

                            context.SenderAdditionalInformation.Add(info);
                        }
                    }

                    context.SaveChanges();

                    // Each additional account reuses one of the sender's existing account rows in
                    // turn, and creates a new row only when none is left.
                    var existingAccts = context.AdditionalAccounts.Where(k => k.SenderID == a.ID).ToList();
                    // Extra existing rows beyond the number of supplied accounts are not touched.
                    // For example, with three stored accounts and two supplied, the third stored
                    // row is kept as it was.
                    int acctIndex = 0;
                    foreach (var acct in address.AdditionalAccounts)
                    {
                        AdditionalAccount addlAcct = null;
                        ContactAddress billingAddress = null;
                        ContactAddress shippingAddress = null;
                        bool isnew = false;

                        if (acctIndex < existingAccts.Count)
                        {
                            addlAcct = existingAccts[acctIndex++];
                        }
                        else
                        {
                            addlAcct = new AdditionalAccount();
                            isnew = true;
                        }

                        // The account's stored address IDs are looked up. When no row matches, a
                        // new unsaved ContactAddress is used and is linked through the navigation
                        // property set below.
                        if (context.Addresses.Count(k => k.ID == addlAcct.BillingAddressID) > 0)
                            billingAddress = context.Addresses.Single(k => k.ID == addlAcct.BillingAddressID);
                        else
                            billingAddress = new ContactAddress();

                        if (context.Addresses.Count(k => k.ID == addlAcct.ShippingAddressID) > 0)
                            shippingAddress = context.Addresses.Single(k => k.ID == addlAcct.ShippingAddressID);
                        else
                            shippingAddress = new ContactAddress();

                        // Each account row, reused or new, gets a fresh index and salt for its
                        // re-encrypted account number.
                        addlAcct.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                        var tS = DBEncryptionHelper.CreateNewSalt(addlAcct.InjectionIndex.Value, _EncryptLength);

                        addlAcct.AccountNumber = DBEncryptionHelper.Encrypt(acct.AccountNumber.Trim(), tS);
                        addlAcct.SenderID = a.ID;
                        addlAcct.AccountType = acct.AccountType;
                        addlAcct.BillToAccount = acct.BillToAccount;
                        addlAcct.BillingAddressID = billingAddress.ID;
                        addlAcct.ShippingAddressID = shippingAddress.ID;

                        if (billingAddress != null)
                        {
                            billingAddress.Address1 = acct.BillingAddress.Address1;
                            billingAddress.Address2 = acct.BillingAddress.Address2;
                            billingAddress.City = acct.BillingAddress.City;
                            billingAddress.Company = acct.BillingAddress.Company;
                            billingAddress.Contact = a.Address.Contact;
                            billingAddress.Country = acct.BillingAddress.Country;
                            billingAddress.PostalCode = acct.BillingAddress.PostalCode;
                            billingAddress.Residential = acct.BillingAddress.Residential;
                            billingAddress.State = acct.BillingAddress.State;
                        }
                        else
                        {
                            billingAddress = new ContactAddress();
                        }

                        addlAcct.BillingAddress = billingAddress;

                        // Shipping fields are copied only when the sender's alternate mailing
                        // address is enabled. Otherwise the account gets a new, empty
                        // ContactAddress.
                        if (shippingAddress != null && address.AlternateMailingAddress != null && address.AlternateMailingAddress.Enabled)
                        {
                            shippingAddress.Address1 = acct.ShippingAddress.Address1;
                            shippingAddress.Address2 = acct.ShippingAddress.Address2;
                            shippingAddress.City = acct.ShippingAddress.City;
                            shippingAddress.Company = acct.ShippingAddress.Company;
                            shippingAddress.Contact = a.Address.Contact;
                            shippingAddress.Country = acct.ShippingAddress.Country;
                            shippingAddress.PostalCode = acct.ShippingAddress.PostalCode;
                            shippingAddress.Residential = acct.ShippingAddress.Residential;
                            shippingAddress.State = acct.ShippingAddress.State;
                        }
                        else
                        {
                            shippingAddress = new ContactAddress();
                        }

                        addlAcct.ShippingAddress = shippingAddress;

                        // Reused rows are already tracked by the context, so only new rows need
                        // Add; the save below writes both.
                        if (isnew)
                            context.AdditionalAccounts.Add(addlAcct);
                    }

                    context.SaveChanges();

                    // The event fires only after the final save succeeds, with the sender
                    // formatted from its entity.
                    this.FireDatabaseEvent(a, DatabaseAction.UPDATE);

                    LogItem("Sender  `" + a.ID.ToString() + "` Updated.", Priority.High, TraceEventType.Start, 1);
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating sender: " + e.Message, e);

                    LogItem(ex.Message, Priority.Medium, TraceEventType.Critical, 2);
                }
            }

            if (ex != null) throw ex;
        }

        ///<summary>
        /// Transitions the SPOD Group number stored in a column in the table into
        /// an Additional Information. This will allow not to include the Group
        /// Number in all sender fetches.
        ///</summary>
        private void moveSPODGroupNo(int senderID, string spodGROUP)
        {
            // Blank values are ignored. Otherwise the column value is cleared, any existing entry
            // under the SPOD key is removed, and one encrypted entry is written. Each step saves
            // in a context of its own.
            if (isEmpty(spodGROUP)) return;

            using (SenderEntities db = new SenderEntities(Connection))
            {
                try
                {
                    // First throws when no sender has this ID. The outer catch swallows that, and
                    // nothing is moved.
                    var item = db.Senders.First(k => k.ID == senderID);
                    item.SPODGroupNumber = null;
                    db.SaveChanges();

                    try{
                        // The removal has its own try block, so a failure there still lets the new
                        // entry be written.
                        foreach (var k in db.SenderAdditionalInformation.Where(k => k.SenderID == senderID && k.PreferenceType == "SPODGroupNumber_20160329_NZ").ToList())
                            db.SenderAdditionalInformation.Remove(k);
                        db.SaveChanges();
                    }catch(Exception er0){}

                    SenderAdditionalInformation info = new SenderAdditionalInformation();

                    info.SenderID = senderID;
                    info.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    
                    String tS = DBEncryptionHelper.CreateNewSalt(info.InjectionIndex.Value, _EncryptLength);

                    info.PreferenceType = "SPODGroupNumber_20160329_NZ";
                    info.Value = DBEncryptionHelper.Encrypt(spodGROUP, tS);

                    db.SenderAdditionalInformation.Add(info);
                    db.SaveChanges();
                }
                catch (Exception e) { }
            }
        }

        /// <summary>
        /// Converts an entity Sender into a business Sender, decrypting the account, LTL, tax and
        /// SPOD values and the optional key/value and account rows. It also settles where the SPOD
        /// group number comes from. Reading through this method can write to the database through
        /// moveSPODGroupNo.
        /// </summary>
        private PriraVik.BusinessObjects.Sender FormatItem(Sender a, int? user = null, int? group = null, string ownedBy = "", List<SenderAdditionalInformation> keyedData = null, List<AdditionalAccount> addlAccts = null)
        {
            // A null entity gives null, so callers that look up a missing row can return the
            // result directly.
            if (a == null)
                return null;

            PriraVik.BusinessObjects.Sender result = new PriraVik.BusinessObjects.Sender();

            result.DatabaseID = a.ID;
            result.AccountNumber = a.AccountNumber;

            // When the row has no address, the address, email and phone fields keep whatever a new
            // business Sender starts with.
            if (a.Address != null)
            {
                result.Address1 = a.Address.Address1;
                result.Address2 = a.Address.Address2;
                result.City = a.Address.City;
                result.Company = a.Address.Company;
                result.Contact = a.Address.Contact;
                result.Country = a.Address.Country;
                result.PostalCode = a.Address.PostalCode;
                result.State = a.Address.State;
                result.Residential = a.Address.Residential;

                result.Email.Address = a.Address.EmailAddress;
                result.Email.Format = this.ParseFormat(a.Address.EmailAddressFormat);
                result.Email.Language = this.ParseLanguage(a.Address.EmailAddressLanguage);

                result.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
                result.PhoneNumber.Extension = a.Address.PhoneExtension;
            }

            // The result always has an alternate address. Enabled is set only when the flag is
            // true and the row exists, and any null field becomes "".
            result.AlternateMailingAddress = new AlternateMailingAddress();

            if (a.AlternateAddressEnabled == true && a.AlternateAddress != null)
            {
                result.AlternateMailingAddress.Address1 = a.AlternateAddress.Address1;
                result.AlternateMailingAddress.Address2 = a.AlternateAddress.Address2;
                result.AlternateMailingAddress.City = a.AlternateAddress.City;
                result.AlternateMailingAddress.PostalCode = a.AlternateAddress.PostalCode;
                result.AlternateMailingAddress.State = a.AlternateAddress.State;
                result.AlternateMailingAddress.Enabled = true;
            }

            if (result.AlternateMailingAddress.Address1 == null) result.AlternateMailingAddress.Address1 = "";
            if (result.AlternateMailingAddress.Address2 == null) result.AlternateMailingAddress.Address2 = "";
            if (result.AlternateMailingAddress.City == null) result.AlternateMailingAddress.City = "";
            if (result.AlternateMailingAddress.PostalCode == null) result.AlternateMailingAddress.PostalCode = "";
            if (result.AlternateMailingAddress.State == null) result.AlternateMailingAddress.State = "";

            // Only the IDs are carried over; the server and meter objects are otherwise left
            // empty.
            if (a.FSMSID != null)
            {
                result.DefaultFSMServer = new PriraVik.BusinessObjects.FSMSServer();
                result.DefaultFSMServer.DatabaseID = a.FSMSID.Value;
            }

            if (a.FSMS2ID != null)
            {
                result.DefaultSecondaryFSMServer = new PriraVik.BusinessObjects.FSMSServer();
                result.DefaultSecondaryFSMServer.DatabaseID = a.FSMS2ID.Value;
            }

            if (a.WebServID != null)
            {
                result.WebServicesMeter = new WebServicesUserCredentials();
                result.WebServicesMeter.DatabaseID = a.WebServID.Value;
            }

            // The XML text written by ConvertTranStore is read back into a TransacationStore. A
            // parse failure is ignored, and the property keeps its default.
            if (a.CustomXMLSettings != null && a.CustomXMLSettings.Trim() != "")
            {
                try
                {
                    using (System.IO.StringReader sw = new System.IO.StringReader(a.CustomXMLSettings))
                    {

                        XmlSerializer serializer = new XmlSerializer(typeof(TransacationStore));
                        result.SenderAdditionalInformation = serializer.Deserialize(sw);
                    }
                }
                catch (Exception er) { }
            }

            result.TaxIDType = TaxID.GetTaxIDType(a.TaxIDType);
            result.Name = a.SenderName;
            result.ReturnAddressOnly = a.ReturnAddressOnly;

            // Rows flagged Encrypt are decrypted with the salt rebuilt from their stored index;
            // other rows are copied as they are. InjectionIndex must be set on encrypted rows,
            // because Value throws InvalidOperationException on a null.
            if (a.Encrypt)
            {
                int Index = a.InjectionIndex.Value;
                String tempSalt = DBEncryptionHelper.CreateNewSalt(Index, _EncryptLength);

                result.SPODGroupNumber = DBEncryptionHelper.Decrypt(a.SPODGroupNumber, tempSalt);
                result.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, tempSalt);
                result.LTLAccountNumber = DBEncryptionHelper.Decrypt(a.LTLNumber, tempSalt);
                result.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, tempSalt);
            }
            else
            {
                result.SPODGroupNumber = a.SPODGroupNumber;
                result.AccountNumber = a.AccountNumber;
                result.LTLAccountNumber = a.LTLNumber;
                result.TaxID = a.TaxID;
            }

            // A non-blank SPOD value still held in the column is moved into a key/value entry each
            // time the sender is formatted.
            if (!isEmpty(result.SPODGroupNumber))
            {
                moveSPODGroupNo(a.ID, result.SPODGroupNumber);
            }

            result.UserID = user;
            result.GroupID = group;

            result.SenderExtendedInformation = new List<KeyValuePair<string, string>>();

            // Each key/value row carries its own index, so each one is decrypted with its own
            // salt.
            if (keyedData != null)
            {
                foreach (SenderAdditionalInformation info in keyedData)
                {
                    int Index = info.InjectionIndex.Value;
                    String tempSalt = DBEncryptionHelper.CreateNewSalt(Index, _EncryptLength);

                    String value = DBEncryptionHelper.Decrypt(info.Value, tempSalt);
                    String key = info.PreferenceType;
                    KeyValuePair<string, string> t = new KeyValuePair<string, string>(key, value);

                    result.SenderExtendedInformation.Add(t);
                }
            }

            result.AdditionalAccounts = new List<PriraVik.BusinessObjects.AdditionalAccount>();

            if (addlAccts != null)
            {
                // Each account row is decrypted with its own index and salt. Billing and shipping
                // addresses start empty and are filled only when the matching row was loaded.
                foreach (var addlAcct in addlAccts)
                {
                    var acct = new PriraVik.BusinessObjects.AdditionalAccount();
                    acct.BillingAddress = new PriraVik.BusinessObjects.Address();
                    acct.ShippingAddress = new PriraVik.BusinessObjects.Address();

                    int Index = addlAcct.InjectionIndex.Value;
                    String tempSalt = DBEncryptionHelper.CreateNewSalt(Index, _EncryptLength);

                    acct.AccountNumber = DBEncryptionHelper.Decrypt(addlAcct.AccountNumber, tempSalt);
                    acct.BillToAccount = addlAcct.BillToAccount;

                    if (addlAcct.BillingAddress != null)
                    {
                        acct.BillingAddress.Address1 = addlAcct.BillingAddress.Address1;
                        acct.BillingAddress.Address2 = addlAcct.BillingAddress.Address2;
                        acct.BillingAddress.City = addlAcct.BillingAddress.City;
                        acct.BillingAddress.Company = addlAcct.BillingAddress.Company;
                        acct.BillingAddress.Contact = addlAcct.BillingAddress.Contact;
                        acct.BillingAddress.Country = addlAcct.BillingAddress.Country;
                        acct.BillingAddress.PostalCode = addlAcct.BillingAddress.PostalCode;
                        acct.BillingAddress.Residential = addlAcct.BillingAddress.Residential;
                        acct.BillingAddress.State = addlAcct.BillingAddress.State;
                    }

                    if (addlAcct.ShippingAddress != null)
                    {
                        acct.ShippingAddress.Address1 = addlAcct.ShippingAddress.Address1;
                        acct.ShippingAddress.Address2 = addlAcct.ShippingAddress.Address2;
                        acct.ShippingAddress.City = addlAcct.ShippingAddress.City;
                        acct.ShippingAddress.Company = addlAcct.ShippingAddress.Company;
                        acct.ShippingAddress.Contact = addlAcct.ShippingAddress.Contact;
                        acct.ShippingAddress.Country = addlAcct.ShippingAddress.Country;
                        acct.ShippingAddress.PostalCode = addlAcct.ShippingAddress.PostalCode;
                        acct.ShippingAddress.Residential = addlAcct.ShippingAddress.Residential;
                        acct.ShippingAddress.State = addlAcct.ShippingAddress.State;
                    }

                    result.AdditionalAccounts.Add(acct);
                }
            }

            // A SPOD value in the key/value list overrides the one from the column. When the list
            // has none but the column had one, the column value is added to the list. For example,
            // a list entry of "G1" with a column value of "G0" gives "G1".
            string KEY = GetKey("SPODGroupNumber_20160329_NZ", result.SenderExtendedInformation);

            if (isEmpty(KEY))
            {
                if (!isEmpty(result.SPODGroupNumber))
                    UpdateKey("SPODGroupNumber_20160329_NZ", result.SPODGroupNumber, result.SenderExtendedInformation);
            }
            else
            {
                result.SPODGroupNumber = KEY;
            }

            return result;
        }

        private void dateTest()
        {
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as empty.
        /// </summary>
        private bool isEmpty(string s)
        {
            if (s == null) return true;
            if (s.Trim() == "") return true;
            return false;
        }

        /// <summary>
        /// Returns the trimmed value of the first pair with this key. A missing list, a missing key
        /// or a null value gives "".
        /// </summary>
        private string GetKey(string k, List<KeyValuePair<string, string>> pair)
        {
            if (pair == null)
                return "";

            if (pair.Count(l => l.Key == k) > 0)
            {
                string p = pair.First(l => l.Key == k).Value;
                if (p == null)
                    return "";
                else
                    return p.Trim();
            }

            return "";
        }

        /// <summary>
        /// Removes every pair with this key, then appends one pair with the trimmed value, so the
        /// key appears exactly once. A null list is replaced by a local one, so the new pair is
        /// visible only when the caller passes a real list.
        /// </summary>
        private void UpdateKey(string key, string value, List<KeyValuePair<string, string>> pair)
        {
            if (value == null) value = "";
            value = value.Trim();

            if (pair == null)
                pair = new List<KeyValuePair<string, string>>();

            foreach (KeyValuePair<string, string> k in pair.Where(k => k.Key == key).ToList())
                pair.Remove(k);

            pair.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Turns stored format text back into the enum. A parse failure is not reported to the
        /// caller.
        /// </summary>
        private EmailFormat ParseFormat(string s)
        {
            EmailFormat result = EmailFormat.NONE;
            Enum.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Turns stored language text back into the enum, with the same unreported handling of text
        /// that does not parse.
        /// </summary>
        private EmailLanguage ParseLanguage(string s)
        {
            EmailLanguage result = EmailLanguage.EN;
            Enum.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Negative IDs count as no owner. When neither user nor group remains, only global senders
        /// are purged. For example, user -1 with group 5 deletes only group 5's group-only senders,
        /// while user -1 with group -1 deletes the global senders.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if(user!=null && user.Value<0)
                user = null;

            if(group!=null && group.Value<0)
                group = null;

            bool Global = false;

            if(user==null && group==null) Global = true;

            Delete(user, group, Global);
        }

        /// <summary>
        /// Import accepts only a business Sender and passes it to Insert with the given owners, so
        /// it follows all of Insert's checks and exceptions. A null item throws before anything is
        /// logged, and any other type is logged and then rejected.
        /// </summary>
        public void Import(object item, int? user, int? group)
        {
            if (item == null)
            {
                throw new Exception("Cannot null object into the data store");
            }

            if(item is PriraVik.BusinessObjects.Sender)
            {
                var sender = (PriraVik.BusinessObjects.Sender)item;
                this.Insert(sender, user, group);
                return;
            }

            this.LogItem("Cannot import " + item.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Sender", Priority.Medium, TraceEventType.Critical, 2);
            throw new Exception("Cannot import " + item.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Sender");
        }
    }
}

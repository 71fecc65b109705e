using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.OleDb;
using System.Linq;
using System.Windows;

using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;

using PriraVik.MIBEVIO.BusinessObjects.Models;

using PriraVik.Desktop.MIBEVIO.Models;
using Databases = PriraVik.MIBEVIO.BusinessObjects.Models.Databases;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel :
        PopupViewModelBase, IMigrationUIViewModel
    {
        #region Private Methods

        /// <summary>
        /// Takes the mdb addressbook collection and inserts it into our database
        /// </summary>
        /// <param name="customLog">Custom logger</param>
        /// <param name="AddressBookItemsInserted">list of address book items inserted into the DB</param>
        private void AddressBookInsert(CustomLogger customLog, List<String> AddressBookItemsInserted)
        {
            try
            {
                AddressBook abdb = new AddressBook();
                // A single AddressBook wrapper is reused for every row. Only its AddressBookItem
                // is replaced on each pass.
                foreach (MIBEVIO_AddressBookDB item in AddressBook)
                {
                    UpdateNotification("Inserting Address: " + item.ID);
                    
                    abdb.AddressBookItem = new BusinessObjects.AddressBookItem();
                    abdb.AddressBookItem.ID = item.ID;
                    abdb.AddressBookItem.Address.Contact = item.Contact;
                    abdb.AddressBookItem.Address.Company = item.Company;
                    abdb.AddressBookItem.Address.Address1 = item.Address1;
                    abdb.AddressBookItem.Address.Address2 = item.Address2;
                    abdb.AddressBookItem.Address.City = item.City;
                    abdb.AddressBookItem.Address.State = item.State;
                    abdb.AddressBookItem.Address.PostalCode = item.Zip;
                    abdb.AddressBookItem.Address.Country = item.Country;
                    abdb.AddressBookItem.PhoneNumber.PhoneNumber = item.Phone;
                    abdb.AddressBookItem.Email.Address = item.Email;
                    abdb.AddressBookItem.TaxID = item.TaxIDNumber;
                    abdb.AddressBookItem.Address.Residential = item.Residential;

                    Databases db = new Databases(_Container);

                    // Get the list of address book items that have the same ID
                    List<MIBEVIO_AddressBookDB> ab = (from k in AddressBook where k.ID.ToUpper() == item.ID.ToUpper() select k).ToList();
                    // IDs are compared without regard to case. When an ID appears two or more
                    // times, only the first row whose insert succeeds is stored. A failed insert
                    // is not recorded in AddressBookItemsInserted, so the next duplicate gets
                    // another try. For example, "abc" and "ABC" produce one insert.
                    if (ab.Count >= 2)
                    {
                        if (!AddressBookItemsInserted.Contains(item.ID.ToUpper()))
                        {
                            try
                            {
                                db.AddressBook(abdb);
                                TotalInsertInfo.AddressBookCount += 1;
                                // The upper-cased ID is recorded so that later rows with the same
                                // ID in any casing are skipped.
                                AddressBookItemsInserted.Add(item.ID.ToUpper());
                            }
                            catch (Exception dbderx)
                            {
                                // A failure on one row is logged and the loop continues with the
                                // next row.
                                customLog.LogMessages.Add(Environment.NewLine + "Address Book ID: " + abdb.AddressBookItem.ID + " ==> " + dbderx.Message.ToString());
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            db.AddressBook(abdb);
                            TotalInsertInfo.AddressBookCount += 1;
                            AddressBookItemsInserted.Add(item.ID.ToUpper());
                        }
                        catch (Exception dbderx)
                        {
                            customLog.LogMessages.Add(Environment.NewLine + "Address Book ID: " + abdb.AddressBookItem.ID + " ==> " + dbderx.Message.ToString());
                        }
                    }

                }
                // Per-row failures are written out once, after all rows have been tried.
                if (customLog.LogMessages.Count > 0)
                    WriteToLog(customLog.LogMessages);
            }
            catch (Exception ex)
            {
                // Reaching this handler stops processing of all remaining address book rows.
                customLog.LogMessages.Add("AddressBook insert: " + ex.Message.ToString());
                WriteToLog(customLog.LogMessages);
            }
        }

        /// <summary>
        /// Loads the Smart Post Hubs from our DB since hubs exist for diff countrys (JAI10 - 10100 - US)
        /// </summary>
        private void LoadSmartPostHubs()
        {
            if (SmartPostHubs == null)
                SmartPostHubs = new ObservableCollection<BusinessObjects.SmartPostHub>();
            // Only SmartPostHubs is cleared here. Hubs receives the new entries appended.
            SmartPostHubs.Clear();
            // Load Smart post hubs
            BackgroundWorker hubLoader = new BackgroundWorker();
            hubLoader.WorkerReportsProgress = true;
            hubLoader.WorkerSupportsCancellation = false;
            List<BusinessObjects.SmartPostHub> hubs = new List<BusinessObjects.SmartPostHub>();
            // DoWork runs on a worker thread and only fills the local list. The bound collections
            // are touched only in RunWorkerCompleted, which is raised on the thread that started
            // the worker when that thread has a synchronization context, as the WPF UI thread
            // does.
            hubLoader.DoWork += (s, args) =>
            {
                ISmartPostHubProvider p = _Container.Resolve<ISmartPostHubProvider>();
                if (p != null)
                {
                    // If ISmartPostHubProvider resolves to null, hubs stays as the empty list and
                    // nothing is added.
                    hubs = p.Get();
                }
            };
            hubLoader.RunWorkerCompleted += (s, args) =>
            {
                if (hubs.Count > 0)
                {
                    foreach (BusinessObjects.SmartPostHub h in hubs)
                    {
                        // Each display entry has the form "HubID-HubName". It is added in the same
                        // order as SmartPostHubs, so the two lists line up by index.
                        Hubs.Add(h.HubID.ToString() + "-" + h.HubName);
                        SmartPostHubs.Add(h);
                    }
                }
            };
            hubLoader.RunWorkerAsync();
        }
        /// <summary>
        /// Validate the zip code length
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="cntry"></param>
        /// <returns></returns>
        private string ValidateZip(string zip, string cntry)
        {
            CustomLogger customLog = new CustomLogger();
            try
            {
                string output = zip;
                // Values longer than 14 characters keep their first 14. A 20-character value
                // becomes its first 14 characters.
                if (zip.Length > 14)
                {
                    // We need to cut off extra characters to fit in database
                    output = zip.Substring(0, 14);
                }
                // The blank check tests the original zip, not the truncated one. A blank zip for
                // any country other than US or CA is returned unchanged.
                if (string.IsNullOrWhiteSpace(zip) && (cntry == "US" || cntry == "CA"))
                {
                    // Mark with error if zipcode is missing
                    output = "ERROR";
                }
                return output;
            }
            catch (Exception ex)
            {
                // A null zip throws on Length and ends up here, so null yields "ERROR" for every
                // country. The message goes into a local logger that is never written.
                customLog.LogMessages.Add("ValidateZip: " + ex.Message.ToString());
                return "ERROR";
            }
        }

        /// <summary>
        /// Validate the state code length
        /// </summary>
        /// <param name="st"></param>
        /// <param name="cntry"></param>
        /// <returns></returns>
        private string ValidateState(string st, string cntry)
        {
            CustomLogger customLog = new CustomLogger();
            try
            {
                string output = st;
                // Only the first two characters are kept, so "TEXAS" becomes "TE".
                if (st.Length > 2)
                {
                    // we need to cut off extra chars to fit in database
                    output = st.Substring(0, 2);
                }
                // A blank state is an error only for US and CA. For other countries it is returned
                // as is.
                if (string.IsNullOrWhiteSpace(st) && (cntry == "US" || cntry == "CA"))
                {
                    // Mark with error if state is missing
                    output = "ERROR";
                }
                return output;
            }
            catch (Exception ex)
            {
                // A null state throws on Length, so it returns "ERROR" whatever the country. This
                // logger is local and is not written.
                customLog.LogMessages.Add("ValidateState: " + ex.Message.ToString());
                return "ERROR";
            }
        }

        /// <summary>
        /// Creating our own webservices meter user so we don't have to pass in priravik meter info
        /// </summary>
        private void CreateWebServiceMeter()
        {
            // No call in this loop is wrapped in try/catch. An exception from a web service or
            // database call leaves the method, so later meters are skipped and collected log
            // messages are not written.
            CustomLogger customLog = new CustomLogger();
            IWebServicesCreateUser ws = _Container.Resolve<IWebServicesCreateUser>();
            IWebServicesVersionUpload wsv = _Container.Resolve<IWebServicesVersionUpload>();
            WSSettings _Settings = WebServiceSettings.GetSettings(_Container);
            BusinessObjects.WebServiceSettings _settings = new BusinessObjects.WebServiceSettings();
            if (_Settings.ProxyEnabled)
                _settings.Proxy = _Settings.Proxy;
            _settings.Credentials = new BusinessObjects.WebServicesUserCredentials();
            // _settings and its Credentials object are shared by every meter in the loop. Each
            // field is overwritten per item, so any field left unset here would carry over from
            // the previous meter.
            foreach (MIBEVIO_MetersDB item in Meters)
            {
                PriraVik.MIBEVIO.BusinessObjects.Models.WebService webService = new PriraVik.MIBEVIO.BusinessObjects.Models.WebService();
                _settings.Credentials.Address = new BusinessObjects.Address();
                _settings.Credentials.Address.Address1 = item.BillingAddress1;
                _settings.Credentials.Address.Address2 = item.BillingAddress2;
                _settings.Credentials.Address.Company = item.SubscriberCompany;
                _settings.Credentials.Address.Contact = item.SubscriberContact;
                _settings.Credentials.Address.Country = item.BillingCountry;
                _settings.Credentials.Address.City = item.BillingCity;
                _settings.Credentials.Address.PostalCode = item.BillingZip;
                _settings.Credentials.Address.Residential = false;
                _settings.Credentials.Address.State = item.BillingState;
                _settings.Credentials.PhoneNumber.Parse(item.SubscriberPhone);
                _settings.Credentials.Email = new BusinessObjects.EmailAddress();
                _settings.Credentials.Email.Address = item.SubscriberEmail;
                _settings.Credentials.Account = item.BillingAccount;
                _settings.Credentials.Meter = item.Meter;
                // Key and password are cleared before the request so the previous meter's issued
                // values are never sent with this meter's registration.
                _settings.Credentials.Password = string.Empty;
                _settings.Credentials.Key = string.Empty;
                if (item.TestEnviroment)
                    _settings.Credentials.Server = BusinessObjects.ServerType.Test;
                else
                    _settings.Credentials.Server = BusinessObjects.ServerType.Production;

                // Now request the new password and key for our web services user credential
                UpdateNotification("Requesting Meter Update: " + item.Meter);
                BusinessObjects.MeterRequest request = PopulateRequest(item, item.TestEnviroment);
                MeterReply reply = new MeterReply();
                // Test meters send the populated MeterRequest. Production meters call the overload
                // without it.
                if (item.TestEnviroment)
                    reply = ws.CreateCSPUser(_settings, request);
                else
                    reply = ws.CreateCSPUser(_settings);
                UpdateNotification("Creating Meter Authentication Keys: " + item.Meter);
                item.UpdatedKey = reply.Key;
                item.UpdatedPassword = reply.Password;
                // Both the key and the password must be non-empty before anything is stored.
                // Otherwise no credential or sender row is written for this meter, and only a
                // reply that reports an error is logged.
                if (item.UpdatedKey != string.Empty && item.UpdatedPassword != string.Empty)
                {
                    // The new key and password go onto the shared settings before VersionUpload,
                    // so the upload authenticates with this meter's freshly issued credentials.
                    _settings.Credentials.Key = item.UpdatedKey;
                    _settings.Credentials.Password = item.UpdatedPassword;
                    UpdateNotification("Uploading version identifier: " + item.Meter);
                    GenericMeterReply upload = wsv.VersionUpload(_settings);
                    // Insert into DB
                    webService.dbCred.Account = item.BillingAccount;
                    webService.dbCred.Address = new BusinessObjects.Address();
                    webService.dbCred.Address.Address1 = item.BillingAddress1;
                    webService.dbCred.Address.Address2 = item.BillingAddress2;
                    webService.dbCred.Address.City = item.BillingCity;
                    webService.dbCred.Address.Company = item.SubscriberCompany;
                    webService.dbCred.Address.Contact = item.SubscriberContact;
                    webService.dbCred.Address.Country = item.BillingCountry;
                    webService.dbCred.Address.PostalCode = item.BillingZip;
                    webService.dbCred.Address.State = item.BillingState;
                    // The server type is stored as its enum name text, for example "Test" or
                    // "Production".
                    webService.dbCred.AdditionalKey6 = _settings.Credentials.Server.ToString();
                    webService.dbCred.Email = new BusinessObjects.EmailAddress() { Address = item.SubscriberEmail };
                    webService.dbCred.PriraVikLocationID = upload.LocationID;
                    webService.dbCred.Gateway = string.Empty;
                    webService.dbCred.Key = item.UpdatedKey;
                    webService.dbCred.Meter = item.Meter;
                    webService.dbCred.Password = item.UpdatedPassword;
                    webService.dbCred.PhoneNumber = new BusinessObjects.Telephone(item.SubscriberPhone);
                    webService.dbCred.Server = _settings.Credentials.Server;
                    // Web Service
                    UpdateNotification("Inserting meter into database.");
                    Databases dbs = new Databases(_Container);
                    // WebServiceDBID must be set before CreateSender, which links the sender to
                    // this credential row through that ID. CreateUniqueSender later reads it from
                    // the meter as well.
                    item.WebServiceDBID = dbs.WebService(webService);
                    item.SuccessfulSubscribe = true;
                    TotalInsertInfo.WebServiceCount += 1;
                    // Sender
                    UpdateNotification("Inserting sender into database.");
                    CreateSender(item, item.WebServiceDBID, dbs);
                }
                else if (reply.Error)
                {
                    customLog.LogMessages.Add(Environment.NewLine + "Create Credentials Error for account: " + item.SubscriberLocationId + " ==> " + reply.Messages);
                }
            }
            if (customLog.LogMessages.Count > 0)
                WriteToLog(customLog.LogMessages);
        }
        /// <summary>
        /// Create our sender used to populate fields in our ToolBox
        /// </summary>
        /// <param name="item">the meter item whose web service credentials are already inserted into the database</param>
        /// <param name="wsDBID">the Webservice item's unique id in the database</param>
        private void CreateSender(MIBEVIO_MetersDB item, int wsDBID, Databases db)
        {
            CustomLogger customLog = new CustomLogger();
            try
            {
                PriraVik.MIBEVIO.BusinessObjects.Models.Sender sender = new PriraVik.MIBEVIO.BusinessObjects.Models.Sender();
                sender.sender.AccountNumber = item.BillingAccount;
                sender.sender.Address1 = item.BillingAddress1;
                sender.sender.Address2 = item.BillingAddress2;
                sender.sender.AlternateMailingAddress = new PriraVik.BusinessObjects.AlternateMailingAddress();
                sender.sender.AlternateMailingAddress.Address1 = "";
                sender.sender.AlternateMailingAddress.Address2 = "";
                sender.sender.AlternateMailingAddress.City = "";
                sender.sender.AlternateMailingAddress.Enabled = false;
                sender.sender.AlternateMailingAddress.PostalCode = "";
                sender.sender.AlternateMailingAddress.State = "";
                sender.sender.AlternateMailingAddress = null;
                sender.sender.AdditionalAccounts = null;
                sender.sender.City = item.BillingCity;
                sender.sender.Company = item.SubscriberCompany;
                sender.sender.Contact = item.SubscriberContact;
                sender.sender.Country = item.BillingCountry;
                sender.sender.DatabaseID = null;
                sender.sender.DefaultFSMServer = null;
                sender.sender.DefaultSecondaryFSMServer = null;
                sender.sender.Email = new PriraVik.BusinessObjects.EmailAddress() { Address = item.SubscriberEmail };
                sender.sender.LTLAccountNumber = item.LTLAccount;
                // The sender is named after the meter's subscriber location ID.
                sender.sender.Name = item.SubscriberLocationId;
                sender.sender.PhoneNumber.Parse(item.SubscriberPhone);
                sender.sender.PostalCode = item.BillingZip;
                sender.sender.Residential = false;
                sender.sender.ReturnAddressOnly = false;
                sender.sender.SPODGroupNumber = string.Empty;
                sender.sender.State = item.BillingState;
                sender.sender.TaxID = string.Empty;
                sender.sender.TaxIDType = PriraVik.BusinessObjects.Enums.TaxIDTypes.None;

                // Indicate to the db insert that is version 1.1 Insert and pass custom object
                sender.sender.SenderAdditionalInformation = TransactionSelector.WebServicesTansactionStore;
                
                // Pass from MIBEVIO_MetersDB
                sender.sender.WebServicesMeter = new PriraVik.BusinessObjects.WebServicesUserCredentials() { DatabaseID = wsDBID };


                int senderId = db.Sender(sender);

                // The count only goes up when db.Sender returns without throwing.
                TotalInsertInfo.SenderCount += 1;
            }
            catch(Exception ex)
            {
                // Failures are logged at once, per sender, because the caller keeps going after
                // this method returns.
                customLog.LogMessages.Add("CreateSender: " + ex.Message.ToString());
                WriteToLog(customLog.LogMessages);
            }
        }
        /// <summary>
        /// Create unique sender from our LTLAccount table
        /// </summary>
        /// <param name="ltlacct"></param>
        private void CreateUniqueSender(MIBEVIO_LTLAccountsDB ltlacct, MIBEVIO_MetersDB firstMeter, Databases db)
        {
            CustomLogger customLog = new CustomLogger();
            try
            {
                PriraVik.MIBEVIO.BusinessObjects.Models.Sender sender = new PriraVik.MIBEVIO.BusinessObjects.Models.Sender();
                // The account number and contact email come from the first meter, while the
                // address comes from the LTL account row.
                sender.sender.AccountNumber = firstMeter.BillingAccount; // Meter's Billing account (ERS_CredentialInformation.billing_AccountNbr)
                sender.sender.Address1 = ltlacct.Address;
                sender.sender.Address2 = string.Empty;
                sender.sender.City = ltlacct.City;
                sender.sender.Company = ltlacct.Company;
                sender.sender.Contact = ltlacct.Contact;
                sender.sender.Country = ltlacct.Country;
                sender.sender.DatabaseID = null;
                sender.sender.DefaultFSMServer = null;
                sender.sender.DefaultSecondaryFSMServer = null;
                sender.sender.Email = new PriraVik.BusinessObjects.EmailAddress() { Address = firstMeter.SubscriberEmail }; // Meter's Subscriber email (ERS_Subscriber.SubscriberEmail)
                // The suffix keeps LTL sender names apart from meter senders, whose names are
                // subscriber location IDs.
                sender.sender.Name = ltlacct.AccountName + Constants.LTLUniqueSenderSuffix;
                sender.sender.PhoneNumber.Parse(firstMeter.SubscriberPhone);
                sender.sender.PostalCode = ltlacct.ZipCode;
                sender.sender.Residential = false;
                sender.sender.ReturnAddressOnly = false;
                sender.sender.SPODGroupNumber = string.Empty;
                sender.sender.State = ltlacct.State;
                sender.sender.TaxID = string.Empty;
                sender.sender.TaxIDType = PriraVik.BusinessObjects.Enums.TaxIDTypes.None;
                sender.sender.AdditionalAccounts = new List<PriraVik.BusinessObjects.AdditionalAccount>();

                // Prepare our additional accounts object to add to the sender object
                PriraVik.BusinessObjects.AdditionalAccount ltlAct = new PriraVik.BusinessObjects.AdditionalAccount();
                // Set enumeration text
                ltlAct.SetAccountType("PRIRAVIK_FREIGHT");
                // Pass along our account number
                ltlAct.AccountNumber = ltlacct.AccountNumber;
                // We always set billing for this to false because the customer 
                // must select this at the shipping panel when rating and shipping an LTL
                ltlAct.BillToAccount = false;
                // The freight account is attached as the sender's only additional account.
                sender.sender.AdditionalAccounts.Add(ltlAct);

                // Create a new address for our new UNIQUE LTL sender object in the db
                PriraVik.BusinessObjects.Address billingAddress2 = new PriraVik.BusinessObjects.Address();
                // Setting to nothing just to be safe because we dont need a second address line
                billingAddress2.Address2 = "";
                // Now lets just copy these to ensure we have all correct data from before
                // if first 4 have no data we replace address1 with the incoming address
                // from our ERS meter's subscribers address. Rated LTL rating calls require
                // a proper address as a populated object.
                billingAddress2.Company = ltlacct.Company;
                billingAddress2.Contact = ltlacct.Contact;
                billingAddress2.Address1 = ltlacct.Address;
                billingAddress2.City = ltlacct.City;
                billingAddress2.PostalCode = ltlacct.ZipCode;
                billingAddress2.State = ltlacct.State;
                billingAddress2.Country = ltlacct.Country;

                // Test address!
                if (string.IsNullOrEmpty(billingAddress2.Address1))
                    billingAddress2.Address1 = firstMeter.SubscriberAddress1;
                // When the company is missing, it is set to "Shipping Department".
                if (string.IsNullOrEmpty(billingAddress2.Company))
                    billingAddress2.Company = "Shipping Department";
                if (string.IsNullOrEmpty(billingAddress2.Contact))
                    billingAddress2.Contact = "Shipping Department";                
                // When no country is given, the account is treated as US.
                if (string.IsNullOrEmpty(billingAddress2.Country)) 
                    billingAddress2.Country = "US";

                // Now set the billing address we just created
                ltlAct.BillingAddress = billingAddress2;

                // Now lets check for a seperate transportation address
                if (ltlacct.ShippingAddressIsDifferent)
                {
                    // We need to enable our alternate shipping address flag
                    sender.sender.AlternateMailingAddress.Enabled = true;

                    // Create a new address for our new UNIQUE LTL sender object in the db
                    PriraVik.BusinessObjects.Address shippingAddress2 = new PriraVik.BusinessObjects.Address();
                    // Setting to nothing just to be safe because we dont need a second address line
                    shippingAddress2.Address2 = "";
                    // Now lets just copy these to ensure we have all correct data from before
                    // if first 4 have no data we replace address1 with the incoming address
                    // from our ERS meter's subscribers address. Rated LTL rating calls require
                    // a proper address as a populated object.
                    shippingAddress2.Company = ltlacct.Company;
                    shippingAddress2.Contact = ltlacct.Contact;
                    shippingAddress2.Address1 = ltlacct.Address;
                    // The shipping address uses the Ship* city, zip and state. Company, contact
                    // and street still come from the billing fields.
                    shippingAddress2.City = ltlacct.ShipCity;
                    shippingAddress2.PostalCode = ltlacct.ShipZip;
                    shippingAddress2.State = ltlacct.ShipState;

                    // Test address!
                    if (string.IsNullOrEmpty(shippingAddress2.Address1))
                        shippingAddress2.Address1 = firstMeter.SubscriberAddress1;
                    if (string.IsNullOrEmpty(shippingAddress2.Company))
                        shippingAddress2.Company = "Shipping Department";
                    if (string.IsNullOrEmpty(shippingAddress2.Contact))
                        shippingAddress2.Contact = "Shipping Department";
                    // The country falls back to "US" when shippingAddress2.Country is empty after
                    // the copies above.
                    if (string.IsNullOrEmpty(shippingAddress2.Country))
                        shippingAddress2.Country = "US";

                    // Set our shipping address
                    ltlAct.ShippingAddress = shippingAddress2;

                }

                // Insert version 1.1
                sender.sender.SenderAdditionalInformation = TransactionSelector.WebServicesTansactionStore;
                
                // Set the credentials for this meter so we insert the sender correctly
                sender.sender.WebServicesMeter = new PriraVik.BusinessObjects.WebServicesUserCredentials() { DatabaseID = firstMeter.WebServiceDBID };

                // Finally insert the new sender object into the database
                int senderId = db.Sender(sender);

                // The count only goes up when the insert returns without throwing.
                TotalInsertInfo.UniqueSenderLTLCount += 1;
            }
            catch (Exception ex)
            {
                // Errors are logged for each LTL account, so one failing account does not stop the
                // others.
                customLog.LogMessages.Add("CreateUniqueSender: " + ex.Message.ToString());
                WriteToLog(customLog.LogMessages);
            }
        }

        /// <summary>
        /// Creates our meter request objectto use with our webservices provider
        /// </summary>
        /// <param name="item">our mibevio meter from the db</param>
        /// <returns>our request object used with webservices</returns>
        private BusinessObjects.MeterRequest PopulateRequest(MIBEVIO_MetersDB item, bool testServer)
        {
            CustomLogger customLog = new CustomLogger();
            try
            {
                BusinessObjects.MeterRequest req = new BusinessObjects.MeterRequest();
                req.AccountNumber = item.BillingAccount;
                req.Billing.Address1 = item.BillingAddress1;
                req.Billing.Address2 = item.BillingAddress2;
                req.Billing.City = item.BillingCity;
                req.Billing.Company = item.SubscriberCompany;
                req.Billing.Contact = item.SubscriberContact;
                req.Billing.Country = item.BillingCountry;
                req.Billing.State = item.BillingState;
                req.Billing.PostalCode = item.BillingZip;
                req.Billing.Residential = false;
                req.PhoneNumber.Parse(item.SubscriberPhone);
                req.Subscriber.ID = item.SubscriberLocationId;
                req.EmailAddress = new BusinessObjects.EmailAddress();
                req.EmailAddress.Address = item.SubscriberEmail;
                // TestMeter follows the testServer argument, which the caller passes from
                // item.TestEnviroment.
                if (testServer)
                    req.TestMeter = true;
                else
                    req.TestMeter = false;
                return req;
            }
            catch (Exception ex)
            {
                customLog.LogMessages.Add("PopulateRequest: " + ex.Message.ToString());
                WriteToLog(customLog.LogMessages);
                // Any failure while building the request returns null after logging. The caller
                // passes that result straight to CreateCSPUser for test meters.
                return null;
            }
        }
        #endregion
    }
}

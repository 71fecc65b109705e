/*
 * Creates a sender account from one batch-imported SenderModel row, first requesting a web
 * services meter for it. ProcessItem copies the container, logger and event aggregator from the
 * batch information into fields and creates a fresh GUID. It then checks the row and the existing
 * senders and meters, and calls CreateMeter, which relies on those fields. CreateMeter asks the
 * resolved meter service for credentials and stores them as a web services account. ProcessItem
 * then builds the Sender linked to that account and inserts it. Failures inside the steps are
 * reported through the reply's Error and Message instead of escaping to the caller.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PriraVik.Data.SQLProvider.Models
{
    /// <summary>
    /// The fields hold per-call state: ProcessItem overwrites them on each call before CreateMeter
    /// reads them, so one instance carries the values of its latest item.
    /// </summary>
    public class BatchProvider : IIntegrationBatchable
    {
        IUnityContainer _container = null;
        ILogger _logger = null;
        IEventAggregator _eventaggregator = null;
        ISenderProvider _SenderDatabase = null;
        IWebServiceAccountProvider _WebServiceDatabase = null;
        /// <summary>
        /// A new GUID string is made for each processed item and passed to the meter service with
        /// its request.
        /// </summary>
        string _guid = null;
        int? user = null;
        /// <summary>
        /// Passed as the group argument when the new sender is inserted.
        /// </summary>
        int? group = null;
        List<int> groups = new List<int>();

        /// <summary>
        /// Processes one row and returns a reply whose OutputObjects holds a single SenderReply.
        /// That SenderReply receives the final Message and Error after the try block, whether or
        /// not a step failed.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            SenderReply estimate = new SenderReply();
            IntegrationBatchReply response = new IntegrationBatchReply();
            try
            {
                response.Message = "";
                response.BatchJobID = information.BatchID;
                response.InputObject = information.InputObject;
                response.OutputObjects = new List<object>() { estimate };
                // RowIndex falls back to -1 when the batch supplied no row number.
                if (information.RowIndex != null)
                    response.RowIndex = information.RowIndex.Value;
                else
                    response.RowIndex = -1;

                if (information is null || information.InputObject is null)
                {
                    throw new Exception("Batch information not supplied.");
                }

                _container = information.Container;
                _logger = information.Logger;
                _eventaggregator = information.EventAggregator;
                _guid = Guid.NewGuid().ToString();

                var CurrentItem = (SenderModel)information.InputObject;
                _SenderDatabase = _container.Resolve<ISenderProvider>();
                _WebServiceDatabase = _container.Resolve<IWebServiceAccountProvider>();
                // The transaction store is only checked for presence. If it is missing, the item
                // stops before any meter or sender is created.
                var td = _container.Resolve<ITransactionStore>();
                if (td == null)
                {
                    string err = "The Transaction Store is missing, please verify the module is in the framework.";
                    throw new Exception(err);
                }

                // Validate returns an empty string when the row is complete, so any text means at
                // least one required field is missing. Validate may also set Country to US on
                // CurrentItem.
                if (CurrentItem.Validate().Length > 0)
                {
                    var err = "Express Account Information Missing";
                    throw new Exception(err);
                }

                // Name uniqueness is checked case-insensitively after trimming: an existing ` Acme
                // ` blocks a new row named `ACME`.
                var SenderList = _SenderDatabase.Get(null, new List<int>(), true);
                if (SenderList.Count(k => k.Name.ToUpper().Trim() == CurrentItem.Name.ToUpper().Trim()) > 0)
                {
                    var err = "Account Name `" + CurrentItem.Name + "` is already used. Please enter a new unique account name.";
                    throw new Exception(err);
                }

                // DoesSenderExist compares account numbers exactly. The combined check below
                // rejects the row only when both a sender and a web services meter already use the
                // account number, and it is skipped when CreateNewMeter is set.
                bool DoesSenderExist = false, DoesWSSenderExist = false;
                if (SenderList.Count(k => k.AccountNumber == CurrentItem.AccountNumber) > 0) DoesSenderExist = true;
                var MeterList = _WebServiceDatabase.Get(null, new List<int>(), true);

                if (!CurrentItem.CreateNewMeter)
                {
                    if (MeterList.Count(k => k.Account == CurrentItem.AccountNumber) > 0) DoesWSSenderExist = true;
                    if (DoesSenderExist && DoesWSSenderExist)
                    {
                        var perr =
                            "An account already exists with this account number.  Are you sure you wish to create another account using this account number.";
                        throw new Exception(perr);
                    }
                }

                // The meter is requested before the sender is built. CreateMeter may fill an empty
                // Contact on CurrentItem with its default, which NewSender then copies.
                MeterRequest meter = new MeterRequest();
                meter = CreateMeter(CurrentItem);
                // A meter error aborts the item, so no sender is inserted without a stored web
                // services account.
                if (meter.Error)
                {
                    throw new Exception("Error: " + meter.Message);
                }

                var NewSender = new PriraVik.BusinessObjects.Sender();
                NewSender.AccountNumber = CurrentItem.AccountNumber;
                NewSender.Address1 = CurrentItem.Address1;
                NewSender.Address2 = CurrentItem.Address2;
                NewSender.City = CurrentItem.City;
                NewSender.Company = CurrentItem.Company;
                NewSender.Contact = CurrentItem.Contact;
                NewSender.Country = CurrentItem.Country;
                NewSender.Email = new EmailAddress();
                NewSender.Email.Address = CurrentItem.Email;
                NewSender.Name = CurrentItem.Name;
                NewSender.PhoneNumber = CurrentItem.PhoneNumber;
                NewSender.PostalCode = CurrentItem.PostalCode;
                NewSender.Residential = CurrentItem.Residential;
                NewSender.SPODGroupNumber = CurrentItem.SPODGroupNumber;
                NewSender.State = CurrentItem.State;
                NewSender.TaxID = CurrentItem.TaxID;
                NewSender.TaxIDType = CurrentItem.TaxIDType;
                // DatabaseID has a value here because CreateMeter reports success only after
                // inserting the credentials and setting it.
                NewSender.WebServicesMeter = _WebServiceDatabase.Get(meter.DatabaseID.Value);
                // Insert returns the new sender's id, which is echoed in the success message.
                NewSender.DatabaseID = _SenderDatabase.Insert(NewSender, null, group);
                response.Message = "Success: Created with id `" + NewSender.DatabaseID.ToString() + "`";
                response.Error = false;
                estimate.Sender = NewSender;
            }
            catch (Exception ex)
            {
                response.Error = true;
                // Message was set to empty at the start of the try block, so here it normally
                // holds just the exception text.
                response.Message += ex.Message;
            }
            estimate.Message = response.Message;
            estimate.Error = response.Error;
            return response;

           
        }

        /// <summary>
        /// Requests a new web services meter for s and stores the returned credentials. Proxy
        /// settings come from the resolved settings collections; if several are proxy settings, the
        /// last one wins. The returned MeterRequest has Error set with a Message when resolution,
        /// the meter call or the insert fails. On success it carries the meter number, key,
        /// password, location code and the new DatabaseID.
        /// </summary>
        MeterRequest CreateMeter(SenderModel s)
        {
            MeterRequest response = new MeterRequest();
            IWebServiceAccountProvider wp = _container.Resolve<IWebServiceAccountProvider>();
            WebServiceSettings settings = new WebServiceSettings();
            foreach (var setty in _container.ResolveAll<PriraVik.Client.Infrastructure.Settings.ISettingsCollection>())
            {
                if (setty is PriraVik.Client.Infrastructure.Settings.IProxySettings)
                {
                    PriraVik.Client.Infrastructure.Settings.IProxySettings ps = (PriraVik.Client.Infrastructure.Settings.IProxySettings)setty;
                    settings.Proxy = ps.ProxyServer;
                }
            }

            try
            {
                PriraVik.Client.Infrastructure.Transaction.IWebServicesMeterCreate meter
                    = _container.Resolve<PriraVik.Client.Infrastructure.Transaction.IWebServicesMeterCreate>();
                // A failed resolution is reported as an error reply instead of an exception.
                if (meter == null)
                {
                    response.Error = true;
                    response.Message = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";

                }
                else
                {
                    PriraVik.BusinessObjects.MeterRequest mr = new PriraVik.BusinessObjects.MeterRequest();
                    // An empty Contact is replaced on the input model itself, so every later read
                    // of s.Contact sees the default.
                    if (s.Contact == null || s.Contact.Trim() == "") s.Contact = "Shipping Department";
                    mr.AccountNumber = s.AccountNumber;
                    mr.Billing.Address1 = s.Address1;
                    mr.Billing.Address2 = s.Address2;
                    mr.Billing.City = s.City;
                    mr.Billing.Company = s.Company;
                    mr.Billing.Contact = s.Contact;
                    mr.Billing.Country = s.Country;
                    mr.Billing.PostalCode = s.PostalCode;
                    mr.Billing.Residential = s.Residential;
                    mr.Billing.State = s.State;
                    mr.Company = s.Company;
                    mr.EmailAddress.Address = s.Email;
                    // Splits the contact into first and last names. `Mary Ann Lee` gives FirstName
                    // `Mary` and LastName `Ann Lee`. The default `Shipping Department` gives
                    // `Shipping` and `Department`. A single word such as `Lee` becomes FirstName
                    // `Lee`, and LastName falls back to `Shipping Department`.
                    var split = s.Contact.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length > 1) mr.FirstName = split[0];
                    else
                        mr.FirstName = s.Contact.Trim();
                    mr.LastName = s.Contact.Replace(mr.FirstName, "").Trim();
                    if (mr.LastName == "") mr.LastName = "Shipping Department";
                    mr.PhoneNumber.PhoneNumber = s.PhoneNumber.CleanPhoneNumber;
                    mr.PhoneNumber.Extension = s.PhoneNumber.CleanExtension;
                    mr.Subscriber.Address1 = s.Address1;
                    mr.Subscriber.Address2 = s.Address2;
                    mr.Subscriber.City = s.City;
                    mr.Subscriber.Company = s.Company;
                    mr.Subscriber.Contact = s.Contact;
                    mr.Subscriber.Country = s.Country;
                    mr.Subscriber.PostalCode = s.PostalCode;
                    mr.Subscriber.Residential = s.Residential;
                    mr.Subscriber.State = s.State;
                    mr.TestMeter = s.TestMeter;
                    // The meter service receives the proxy settings, the logger, the event
                    // aggregator and the GUID that ProcessItem made for this item.
                    var webs = meter.CreateMeter(mr, settings, _logger, _eventaggregator, _guid);
                    if (webs.Error)
                    {
                        response.Error = true;
                        response.Message = webs.Messages;
                    }
                    else
                    {
                        var m = "Your meter request succeeded\n";
                        m += "Meter: " + webs.Meter + "\n";
                        response.Message = m;
                        response.MeterNumber = webs.Meter;
                        response.UserKey = webs.Key;
                        response.UserPassword = webs.Password;
                        response.PriraVikLocationCode = webs.PriraVikLocationCode;
                        response.Error = false;
                        // The credentials are saved as a web services account. The server is Test
                        // or Production according to TestMeter, the country is trimmed and
                        // upper-cased, and a null State is stored as an empty string.
                        WebServicesUserCredentials wbc = new WebServicesUserCredentials();
                        wbc.Account = s.AccountNumber;
                        wbc.Meter = response.MeterNumber;
                        wbc.Key = response.UserKey;
                        wbc.Password = response.UserPassword;
                        wbc.PriraVikLocationID = response.PriraVikLocationCode;
                        if (s.TestMeter) wbc.Server = ServerType.Test;
                        else wbc.Server = ServerType.Production;
                        wbc.Address.Address1 = s.Address1;
                        wbc.Address.Address2 = s.Address2;
                        wbc.Address.City = s.City;
                        wbc.Address.Company = s.Company;
                        wbc.Address.Contact = s.Contact;
                        wbc.Address.Country = s.Country.Trim().ToUpper();
                        wbc.Address.PostalCode = s.PostalCode;
                        if (s.State == null) wbc.Address.State = "";
                        else wbc.Address.State = s.State;
                        wbc.Email.Address = s.Email;
                        wbc.PhoneNumber.PhoneNumber = s.PhoneNumber.CleanPhoneNumber;
                        wbc.PhoneNumber.Extension = s.PhoneNumber.CleanExtension;
                        wbc.Gateway = "";
                        // Insert's id becomes DatabaseID, which ProcessItem uses to load this
                        // account for the new sender.
                        response.DatabaseID = wp.Insert(wbc, null, null);
                        
                    }
                }
            }
            catch (Exception ex)
            {
                response.Error = true;
                // The exception text is appended to any message already set, such as the success
                // text when the insert fails.
                response.Message += ex.Message;
            }
            return response;
        }

    }
}

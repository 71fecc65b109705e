/*
 * Seeds a new install with demo data on a background thread: two sender records, a test Web
 * Services meter with its stored credentials, two FSMS server entries, and one product code per
 * product code solution module. CreateDemo opens a status dialog keyed by a new job GUID. Its
 * worker then calls CreateSender, CreateMeter, writeFSMS and CreateProductCodes in that fixed
 * order, publishing a status update before each. Each step resolves its own provider from the
 * Unity container passed in, and inserts sit in try blocks so a failed insert does not end the
 * step's remaining work. When the worker finishes, the dialog is closed and a NewInstallEvent is
 * published, which NewInstallListener handles by reloading InstallerStatus.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;

using Microsoft.Practices.Prism.Events;
using Unity;
using System.Linq;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.NewInstallWizard
{
    /// <summary>
    /// Holds no state; every method receives the event aggregator, container and logger as
    /// arguments, and the two sender properties build their records on demand.
    /// </summary>
    public class CreateSenders
    {
		/// <summary>
		/// Returns as soon as the worker is started. All seeding happens on a thread-pool thread,
		/// and the three parameters reach it only through the lambdas that capture them.
		/// </summary>
		public void CreateDemo(IEventAggregator _EventAggregator, IUnityContainer _Container, ILogger _Logger)
		{
            var workWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // One GUID is shared by the open, update and cancel messages, so they all address the
            // same status dialog.
            string processID = Guid.NewGuid().ToString();
            // With AllowCancel false the dialog offers no cancel; it closes only when the
            // completed handler publishes StatusDialogCanceled.
            var openEvent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Creating Toolbox Demo",
                Title = "Installing Features"
            };
            // Published on the calling thread before RunWorkerAsync, so the open message precedes
            // every update for this job.
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

            // Runs off the UI thread, so the status updates below are published from the worker
            // thread. The order matters: CreateMeter reuses the WebServicesTest sender that
            // CreateSender inserts just before it.
            workWorker.DoWork += (s, args) =>
                                      {
                                          _EventAggregator.GetEvent<StatusDialogUpdate>()
                                                          .Publish(new StatusUpdateMessage { JobGUID = processID, Message = "Creating Senders" });

                                          CreateSender(_EventAggregator, _Container, _Logger);

                                          _EventAggregator.GetEvent<StatusDialogUpdate>()
                                                          .Publish(new StatusUpdateMessage { JobGUID = processID, Message = "Creating Web Services Meters" });

                                          CreateMeter(_EventAggregator, _Container, _Logger);

                                          _EventAggregator.GetEvent<StatusDialogUpdate>()
                                                          .Publish(new StatusUpdateMessage { JobGUID = processID, Message = "Creating FSMS" });

                                          writeFSMS(_EventAggregator, _Container, _Logger);

                                          _EventAggregator.GetEvent<StatusDialogUpdate>()
                                                          .Publish(new StatusUpdateMessage { JobGUID = processID, Message = "Creating Product Codes" });

                                          CreateProductCodes(_EventAggregator, _Container, _Logger);
                                          
                                      };

            // BackgroundWorker raises RunWorkerCompleted even when DoWork throws (the exception
            // goes to args.Error, which is not read here), so the dialog is closed in either case.
            workWorker.RunWorkerCompleted += (s, args) =>
                                                 {
                                                     _EventAggregator.GetEvent<StatusDialogCanceled>()
                                                                     .Publish(new StatusCancel { JobGUID = processID });

                                                     // Triggers NewInstallListener.ListenForNewInstall,
                                                     // which reloads InstallerStatus and decides whether
                                                     // to open the install view.
                                                     _EventAggregator.GetEvent<NewInstallEvent>()
                                                                     .Publish("WriteDemoAccount");
                                                 };

            workWorker.RunWorkerAsync();
		}

        /// <summary>
        /// Inserts two FSMS server entries, each in its own try, so a failure on the first does not
        /// prevent the second. It then writes an update flag, if one is not already present.
        /// </summary>
        private void writeFSMS(IEventAggregator _EventAggregator, IUnityContainer _Container, ILogger _Logger)
        {

            var _fsmsServerDataProvider = _Container.Resolve<IFSMSServerProvider>();

            // Both stay null and are passed unchanged to both Insert calls below.
            int? UserSiteID = null;
            int? UserCompanyID = null;

            try
            {
                var fsmsServer = new FSMSServer
                {
                    Address = "203.0.113.51",
                    Name = "FSMS MEM 51",
                    TimeOutInSeconds = 50,
                    DefaultServer = true,
                   
                };
                // The ID returned by the provider is stored on the local object, which goes out of
                // scope at the end of the try.
                fsmsServer.DatabaseID = _fsmsServerDataProvider.Insert(fsmsServer, UserSiteID, UserCompanyID);
            }
            catch (Exception ex)
            {
            }

            try
            {
                var fsmsServer = new FSMSServer
                {
                    Address = "203.0.113.50",
                    Name = "FSMS MEM 50",
                    TimeOutInSeconds = 50,
                    DefaultServer = true
                };
                fsmsServer.DatabaseID = _fsmsServerDataProvider.Insert(fsmsServer, UserSiteID, UserCompanyID);
            }
            catch (Exception ex)
            {
            }
            // Reached whether or not the inserts succeeded, because their exceptions are caught
            // above. FlagExists guards against writing the same flag twice on a rerun.
            if (!PriraVik.Desktop.NewInstallWizard.Models.Constants.FlagExists("FSMSCreated_20150815_4EF7-8020"))
            {
                PriraVik.Desktop.NewInstallWizard.Models.Constants.WriteUpdateFile("FSMSCreated_20150815_4EF7-8020");
            }


        }

        /// <summary>
        /// Each read builds a new Sender. The nested Email and PhoneNumber initializers have no
        /// new, so by C# rules they set properties on the objects the Sender already holds, and a
        /// null member there would throw NullReferenceException.
        /// </summary>
        private PriraVik.BusinessObjects.Sender MEMTest
        {
            get
            {
                var Sender = new PriraVik.BusinessObjects.Sender
                {
                    Address1 = "10 Example Way",
                    Address2 = "",
                    City = "Springfield",
                    Company = "PriraVik Demo",
                    Contact = "PriraVik Toolbox Demo",
                    Country = "US",
                    Residential = false,
                    TaxIDType = PriraVik.BusinessObjects.Enums.TaxIDTypes.TIN,
                    Email =
                    {
                        Address = "noreply@example.com",
                        Format = PriraVik.BusinessObjects.Enums.EmailFormat.ASCII,
                        Language = PriraVik.BusinessObjects.Enums.EmailLanguage.EN
                    },
                    SPODGroupNumber = "",
                    Name = "MEM LAB Server",
                    PhoneNumber =
                    {
                        PhoneNumber = "5555550100",
                        Extension = ""
                    },
                    PostalCode = "37172",
                    State = "TN",
                    TaxID = "0000000000",
                    AccountNumber = "<MEM_LAB_ACCOUNT_NUMBER>",
                    LTLAccountNumber = "",
                    ReturnAddressOnly = false,
                    BrazilianResident = false,
                    USPSMailerID = ""
                };

                return Sender;
            }
        }

        /// <summary>
        /// Built fresh on every read, like MEMTest. CreateMeter reads it many times and gets equal
        /// values each time only because every field is a constant.
        /// </summary>
        private PriraVik.BusinessObjects.Sender WebServicesTest
        {
            get
            {
                var Sender = new PriraVik.BusinessObjects.Sender
                {
                    Address1 = "90 Example Way",
                    Address2 = "",
                    City = "Springfield",
                    Company = "PriraVik Demo",
                    Contact = "PriraVik Toolbox Demo",
                    Country = "US",
                    Residential = false,
                    TaxIDType = PriraVik.BusinessObjects.Enums.TaxIDTypes.TIN,
                    Email =
                    {
                        Address = "noreply@example.com",
                        Format = PriraVik.BusinessObjects.Enums.EmailFormat.ASCII,
                        Language = PriraVik.BusinessObjects.Enums.EmailLanguage.EN
                    },
                    SPODGroupNumber = "",
                    Name = "Web Services Test Account",
                    PhoneNumber =
                    {
                        PhoneNumber = "5555550100",
                        Extension = ""
                    },
                    PostalCode = "37172",
                    State = "TN",
                    TaxID = "0000000000",
                    AccountNumber = "<WEB_SERVICES_TEST_ACCOUNT_NUMBER>",
                    LTLAccountNumber = "",
                    ReturnAddressOnly = false,
                    BrazilianResident = false,
                    USPSMailerID = ""
                };

                return Sender;
            }
        }

        /// <summary>
        /// Returns true straight away if a stored web services account already has the test account
        /// number, so a rerun adds no second meter. Otherwise it requests a test meter and, if the
        /// reply has no error, stores its credentials. Failures are shown to the user through
        /// DisplayMessageEvent, and the result is false.
        /// </summary>
        private bool CreateMeter(IEventAggregator _EventAggregator, IUnityContainer _Container, ILogger _Logger)
        {
            var _webServicesProvider = _Container.Resolve<IWebServiceAccountProvider>();

            // Counts stored accounts whose Account equals WebServicesTest.AccountNumber. Any count
            // of one or more takes the early return.
            var AccountMatchCount = _webServicesProvider.Get(null, new List<int>(), true).Count(k => k.Account == WebServicesTest.AccountNumber); 

            if (AccountMatchCount > 0)
            {
                
                return true;
            }

            var CreateOkay = false;
            try
            {
                var errorMessage = "";
                // Starts as an empty reply, so the Error check below has an object even when the
                // provider was not resolved or threw.
                var MeterResponse = new MeterReply();
                var _settings = new WebServiceSettings();
                // Only collections that implement IProxySettings contribute. If several do, the
                // last one's ProxyServer wins; if none do, Proxy keeps the value
                // WebServiceSettings gives it.
                var _settingsList = _Container.ResolveAll<Client.Infrastructure.Settings.ISettingsCollection>();
                foreach (var sc in _settingsList)
                {
                    if (sc is Client.Infrastructure.Settings.IProxySettings)
                    {
                        var _proxySettings = (Client.Infrastructure.Settings.IProxySettings)sc;
                        _settings.Proxy = _proxySettings.ProxyServer;
                    }
                }
                try
                {
                    var _meterCreateProvider = _Container.Resolve<Client.Infrastructure.Transaction.IWebServicesMeterCreate>();

                    // Sets the message instead of calling the provider, which leads to the
                    // errorMessage branch below.
                    if (_meterCreateProvider == null)
                    {
                        errorMessage = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
                    }
                    else
                    {
                        // Billing and Subscriber get the same address, both copied from
                        // WebServicesTest, and TestMeter marks the request as a test meter.
                        var MeterCreateRequest = new MeterRequest()
                        {
                            AccountNumber = WebServicesTest.AccountNumber,
                            Billing = {
                                Address1 = WebServicesTest.Address1,
                                Address2 = WebServicesTest.Address2,
                                City = WebServicesTest.City,
                                Company = WebServicesTest.Company,
                                Contact = WebServicesTest.Contact,
                                Country = WebServicesTest.Country,
                                PostalCode = WebServicesTest.PostalCode,
                                Residential = WebServicesTest.Residential,
                                State = WebServicesTest.State
                            },
                            Company = WebServicesTest.Company,
                            EmailAddress = { Address = WebServicesTest.Email.Address },
                            FirstName = "PriraVik",
                            LastName = "Employee",
                            PhoneNumber = {
                                PhoneNumber = WebServicesTest.PhoneNumber.PhoneNumber,
                                Extension = WebServicesTest.PhoneNumber.Extension
                            },
                            Subscriber = {
                                Address1 = WebServicesTest.Address1,
                                Address2 = WebServicesTest.Address2,
                                City = WebServicesTest.City,
                                Company = WebServicesTest.Company,
                                Contact = WebServicesTest.Contact,
                                Country = WebServicesTest.Country,
                                PostalCode = WebServicesTest.PostalCode,
                                Residential = WebServicesTest.Residential,
                                State = WebServicesTest.State
                            },
                            TestMeter = true
                        };

                        MeterResponse = _meterCreateProvider.CreateMeter(MeterCreateRequest, _settings, _Logger, _EventAggregator, "");
                    }
                }
                catch (Exception rareException)
                {
                    // Any exception from resolving or calling the provider ends up here and is
                    // reported with the same unresolved-module text, not the exception's own
                    // message.
                    errorMessage = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
                }
               
                // Checked first, so a reply flagged as an error is reported with its Messages even
                // if errorMessage was also set. Only when neither applies are credentials stored.
                if (MeterResponse.Error)
                {
                    var newMessage = new Message { MessageContents = MeterResponse.Messages, Title = "Meter Request Error" };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
                }
                else if (errorMessage.Length > 0)
                {
                    var newMessage = new Message { MessageContents = errorMessage, Title = "Meter Request Error" };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
                }
                else
                {
                    int? UserSiteID = null;
                    int? UserCompanyID = null;
                
                   
                    

                    // Combines the meter, key, password and location code from the reply with the
                    // address, email and phone of WebServicesTest. Server is set to Production.
                    var wsc = new WebServicesUserCredentials
                    {
                        Account = WebServicesTest.AccountNumber,
                        Meter = MeterResponse.Meter,
                        Key = MeterResponse.Key,
                        Password = MeterResponse.Password,
                        PriraVikLocationID = MeterResponse.PriraVikLocationCode,
                        Server = ServerType.Production, 
                        Address = {
                            Address1 = WebServicesTest.Address1,
                            Address2 = WebServicesTest.Address2,
                            City = WebServicesTest.City,
                            Company = WebServicesTest.Company,
                            Contact = WebServicesTest.Contact,
                            Country = WebServicesTest.Country,
                            PostalCode = WebServicesTest.PostalCode,
                            State = WebServicesTest.State
                        },
                        Email = {
                            Address = WebServicesTest.Email.Address
                        },
                        PhoneNumber = {
                            PhoneNumber = WebServicesTest.PhoneNumber.PhoneNumber,
                            Extension = WebServicesTest.PhoneNumber.Extension
                        },
                        

                    };
                    _webServicesProvider.Insert(wsc, UserSiteID, UserCompanyID);

                    // The only path that returns true after a request; every error branch leaves
                    // CreateOkay false.
                    CreateOkay = true;

                }
            }
            catch (Exception m)
            {
                // Catches failures outside the inner try, such as the proxy loop, building the
                // credentials or inserting them. Unlike the inner catch, it reports the
                // exception's own message.
                var message = m.Message.ToString();
                var newMessage = new Message { MessageContents = message, Title = "Meter Request Error" };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
                CreateOkay = false;
            }
            return CreateOkay;
        }

        /// <summary>
        /// Inserts MEMTest and then WebServicesTest, each in its own try so one failure does not
        /// block the other. Nothing is queried before inserting. Afterward the accounts flag is
        /// written, if it is absent.
        /// </summary>
        private void CreateSender(IEventAggregator _EventAggregator, IUnityContainer _Container, ILogger _Logger)
        {
            var _senderData = _Container.Resolve<ISenderProvider>();

            try
            {
                System.Nullable<int> UserSiteID = null;
                System.Nullable<int> UserCompanyID = null;

                _senderData.Insert(MEMTest, UserSiteID, UserCompanyID);

            }
            catch (Exception ex)
            {
            }

            try
            {
                System.Nullable<int> UserSiteID = null;
                System.Nullable<int> UserCompanyID = null;

                _senderData.Insert(WebServicesTest, UserSiteID, UserCompanyID);

            }
            catch (Exception ex)
            {
            }
            // Written even when both inserts threw, since their exceptions are swallowed above.
            if (!PriraVik.Desktop.NewInstallWizard.Models.Constants.FlagExists("AccountsCreated_20150815_4EF7-8020"))
            {
                PriraVik.Desktop.NewInstallWizard.Models.Constants.WriteUpdateFile("AccountsCreated_20150815_4EF7-8020");
            }

        }

        /// <summary>
        /// For every registered IProductCodeSolutionType, inserts one product code row unless an
        /// existing row already carries that module's ModuleUniqueID as SolutionID.
        /// </summary>
        private void CreateProductCodes(IEventAggregator _EventAggregator, IUnityContainer _Container, ILogger _Logger)
        {
            var productCodeSolutions = _Container.ResolveAll<IProductCodeSolutionType>();
            var _productProvider = _Container.Resolve<IProductCodeProvider>();
            // Fetched once before the loop, so rows inserted during the loop are not part of this
            // snapshot.
            var _productDataCodes = _productProvider.Get();

            // The same account number, employee ID and product code go into every row inserted
            // below.
            var accountNumber = "123456789";
            var Employee = "1234567";
            var ProductCode = "DEM-OPRO-DUCT-CODE-SPEE"; 

            foreach (var module in productCodeSolutions)
            {
                try
                {
                    // Example: stored rows have SolutionIDs A and B, and a module with ID C gives
                    // a count of 0, so a row for C is inserted. A module with ID A gives 1 and is
                    // skipped.
                    if (_productDataCodes.Count(k => k.SolutionID == module.ModuleUniqueID) < 1)
                    {
                        var productCode = new ProductCodes()
                        {
                            AccountNumber = accountNumber,
                            EmployeeID = Employee,
                            CreateDate = DateTime.Now,
                            ModuleName = module.ModuleName,
                            ProductCode = ProductCode,
                            SolutionID = module.ModuleUniqueID
                        };

                        _productProvider.Insert(productCode);
                    }
                }
                catch (Exception x)
                { 
                   // The exception is caught per module, so the loop moves on to the next module.
                   var y = x.Message; 
                }
            }
            // Written once the loop ends, regardless of how many inserts succeeded.
            if (!PriraVik.Desktop.NewInstallWizard.Models.Constants.FlagExists("Product_Codes_20150819"))
            {
                PriraVik.Desktop.NewInstallWizard.Models.Constants.WriteUpdateFile("Product_Codes_20150819");
            }

        }
    }
}

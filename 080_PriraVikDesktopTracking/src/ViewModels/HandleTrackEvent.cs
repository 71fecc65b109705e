/*
 * Registers the tracking module's batch jobs with the integration service and subscribes handlers
 * to six aggregator events when it is constructed. Track, SPOD and EmailAlerts share one shape:
 * resolve a provider from the transaction store, open a status dialog keyed by a new GUID, run the
 * web call on a BackgroundWorker, then close the dialog with that same GUID and show either an
 * error message or a popup. Profile and PELVAVIO search events only store values in fields that
 * later Track and SPOD calls read, so those events must arrive before the requests they should
 * affect. Failures raised while a request is being set up are caught and shown as a General Error
 * message.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Message = PriraVik.Client.Infrastructure.Message;
using TrackReply = PriraVik.BusinessObjects.Tracking.TrackReply;
using TrackRequest = PriraVik.BusinessObjects.Tracking.TrackRequest;
using PELVAVIOTrackRequest = PriraVik.BusinessObjects.Tracking.PELVAVIO.TrackRequest;
using PELVAVIO = PriraVik.BusinessObjects.Tracking.PELVAVIO;
using EmailFormat = PriraVik.BusinessObjects.Tracking.EmailFormat;
using EMailNotificationRecipientType = PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType;
using EmailLanguage = PriraVik.BusinessObjects.Tracking.EmailLanguage;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;
using EmailAddress = PriraVik.BusinessObjects.Tracking.EmailAddress;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// Subscribes to the tracking, SPOD, notification, profile and PELVAVIO search events, and registers
    /// the tracking batch jobs when constructed. One instance serves every request, and its fields
    /// carry state between requests.
    /// </summary>
    public class HandleTrackEvent : IHandleTrackEvent
    {
        /// <summary>
        /// Source of every event this class subscribes to and publishes; the handlers use it for
        /// messages, status dialogs, completion events and popups.
        /// </summary>
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Used on each request to resolve the transaction store, settings, current sender and view
        /// models, rather than resolving them once at construction.
        /// </summary>
        private IUnityContainer _container;
        ILogger _logger;

        /// <summary>
        /// Folder where SPOD PDFs are saved; it is also handed to the single tracking view. Empty
        /// means the next SPOD request fills in the default Documents folder, and a profile change
        /// can set it again.
        /// </summary>
        private string _SPODDownloadPath;
        /// <summary>
        /// Copied from each profile change payload.
        /// </summary>
        private bool _SingleFileSPODs;

        public HandleTrackEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _eventaggregator = eventaggregator;
            _container=container;
            _logger=logger;

            // Empty, not null, because SPOD compares against "" to decide whether to substitute
            // the default folder.
            _SPODDownloadPath="";
            // Registration runs before any subscription and resolves the integration service at
            // once, so the container must already hold that service when this class is built.
            RegisterBatch();
            // With Prism's default subscription options these handlers run on the publisher's
            // thread; Track, SPOD and EmailAlerts move their web calls onto a BackgroundWorker
            // themselves.
            _eventaggregator.GetEvent<TrackPackageRequested>().Subscribe(Track);
            _eventaggregator.GetEvent<SPODRequested>().Subscribe(SPOD);
            _eventaggregator.GetEvent<TrackingNotificationDisplayRequested>().Subscribe(DisplayEmailAlert);
            _eventaggregator.GetEvent<TrackingNotificationRequested>().Subscribe(EmailAlerts);
            _eventaggregator.GetEvent<ProfileChangedEvent>().Subscribe(ProfileChanged);
            _eventaggregator.GetEvent<PELVAVIOSearchRequestEvent>().Subscribe(PELVAVIOSearchRequest);
        }

        /// <summary>
        /// Stores the search request and its type for later PELVAVIO tracks. A null payload leaves
        /// both values as they were, and nothing in this class resets them, so a stored search
        /// stays in effect for every later PELVAVIO request.
        /// </summary>
        private void PELVAVIOSearchRequest(PELVAVIOSearchRequestPayload payload)
        {
            if (payload != null)
            {
                RequestedSearch = payload.PELVAVIOSearchRequest;
                RequestedSearchType = payload.PELVAVIOSearchType;
            }
        }

        /// <summary>
        /// Copies the saved-file settings from the new profile. An empty path makes the next SPOD
        /// request fall back to the default folder, and the worker of a SPOD already running reads
        /// this same field when it checks the folder.
        /// </summary>
        private void ProfileChanged(ProfileChangedEventPayload payload)
        {
            _SPODDownloadPath=payload.SPODDownloadPath;
            _SingleFileSPODs=payload.SingleFileSPODs;
        }

        /// <summary>
        /// Registers six items under one shared grouping ID: four import items, each with its own
        /// new TrackingBatchProvider and its own ObjectType, and two export items that use
        /// TrackingIntegrationProvider. Every item has a distinct IntegrationGUID string, which
        /// serves only as an identifier here.
        /// </summary>
        private void RegisterBatch()
        {
            IIntegrationService integrationRegistrationService=_container.Resolve<IIntegrationService>();
            // One flag shared by the four import items, so threading for all of them is set in one
            // place.
            const bool BatchThreadingAllowed=true;
            var tracking=new IntegrationServiceItem
            {
                Description="Track by Tracking Number",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D",
                IntegrationProvider=null,
                BatchProvider=new TrackingBatchProvider(),
                ObjectType=typeof(BatchTrackRequest),
                ProcessType=IntegrationProcessType.Blocking,
                BatchDisplayBlockingStatus=false,
                BatchDisplayResultMessage=true,
                BatchThreadingAllowed=BatchThreadingAllowed,
                IntegrationMappingType=IntegrationImportExportType.Import,
            };
            // The import items set the batch display flags; the export items further down leave
            // those flags at their defaults.
            integrationRegistrationService.Add(tracking);

            var trackingRef=new IntegrationServiceItem
            {
                Description="Track by Reference Number",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="TrackReference-BA139CDD9E39",
                IntegrationProvider=null,
                BatchProvider=new TrackingBatchProvider(),
                ObjectType=typeof(BatchTrackByReferneceRequest),
                ProcessType=IntegrationProcessType.Blocking,
                BatchDisplayBlockingStatus=false,
                BatchDisplayResultMessage=true,
                BatchThreadingAllowed=BatchThreadingAllowed,
                IntegrationMappingType=IntegrationImportExportType.Import,
            };
            integrationRegistrationService.Add(trackingRef);

            var spod=new IntegrationServiceItem
            {
                Description="Track and SPOD download",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="TrackSPOD-A1EF57AE3892",
                IntegrationProvider=null,
                BatchProvider=new TrackingBatchProvider(),
                ObjectType=typeof(BatchSPODRequest),
                ProcessType=IntegrationProcessType.Blocking,
                BatchDisplayBlockingStatus=false,
                BatchDisplayResultMessage=true,
                BatchThreadingAllowed=BatchThreadingAllowed,
                IntegrationMappingType=IntegrationImportExportType.Import,
            };
            integrationRegistrationService.Add(spod);

            // Shipment notification batches carry TrackingNotification, the same type Convert
            // builds from a ShipAlert.
            var alert=new IntegrationServiceItem
            {
                Description="Shipment Notification",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="ShipAlert-EF57AE3892",
                IntegrationProvider=null,
                BatchProvider=new TrackingBatchProvider(),
                ObjectType=typeof(TrackingNotification),
                ProcessType=IntegrationProcessType.Blocking,
                BatchDisplayBlockingStatus=false,
                BatchDisplayResultMessage=true,
                BatchThreadingAllowed=BatchThreadingAllowed,
                IntegrationMappingType=IntegrationImportExportType.Import,
            };
            integrationRegistrationService.Add(alert);

            // Export items set an IntegrationProvider instead of a BatchProvider and carry reply
            // types: TrackReply here and TrackingNotificationReply in the next item.
            var trackWriteBack=new IntegrationServiceItem
            {
                Description="Tracking / SPOD Export",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="TrackingWriteback-9FE4-AGHB46D",
                IntegrationProvider=new TrackingIntegrationProvider(),
                ObjectType=typeof(TrackReply),
                IntegrationMappingType=IntegrationImportExportType.Export,
                ProcessType=IntegrationProcessType.Blocking,
            };
            integrationRegistrationService.Add(trackWriteBack);

            var TrackingNotificationWriteback=new IntegrationServiceItem
            {
                Description="Shipment Notification Export",
                IntegrationGroupingID="TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D",
                IntegrationGUID="ShpAlrtWriteback-9FE4-AGHB46D",
                IntegrationProvider=new TrackingIntegrationProvider(),
                ObjectType=typeof(TrackingNotificationReply),
                IntegrationMappingType=IntegrationImportExportType.Export,
                ProcessType=IntegrationProcessType.Blocking,
            };
            integrationRegistrationService.Add(TrackingNotificationWriteback);
        }

        /// <summary>
        /// Copies a ShipAlert into a TrackingNotification field by field and turns each address
        /// into a tracking-namespace EmailAddress. The two sets of enums share member names but are
        /// distinct types, so each value is mapped case by case, and a value with no case leaves
        /// that property at its default. Addresses are added in their original order with no
        /// duplicate check.
        /// </summary>
        internal static TrackingNotification Convert(ShipAlert alert)
        {
            var trn=new TrackingNotification();

            trn.TrackingNumber=alert.TrackingNumber;
            trn.UniqueID=alert.UniqueID;
            trn.PersonalMessage=alert.PersonalMessage;
            trn.ShipDate=alert.ShipDate;
            trn.SenderEmail=alert.Email;
            // The alert's Email and Name become the sender fields of the notification.
            trn.SenderName=alert.Name;
            foreach(var mail in alert.Addresses)
            {
                var addr=new EmailAddress
                {
                    Address=mail.Address,
                    DeliveryNotification=mail.DeliveryNotification,
                    ExceptionNotification=mail.ExceptionNotification,
                    ShipmentNotification=mail.ShipmentNotification,
                    TenderNotification=mail.TenderNotification,
                };
                // For example, Plain_Text in the business-object enum becomes
                // EmailFormat.Plain_Text in the tracking enum; a format with no case leaves Format
                // unset.
                switch(mail.Format)
                {
                    case PriraVik.BusinessObjects.Enums.EmailFormat.HTML:
                        addr.Format=EmailFormat.HTML;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailFormat.Plain_Text:
                        addr.Format=EmailFormat.Plain_Text;
                        break;
                }

                switch(mail.RecipientType)
                {
                    case PriraVik.BusinessObjects.Enums.EMailNotificationRecipientType.BROKER:
                        addr.RecipientType=EMailNotificationRecipientType.BROKER;
                        break;
                    case PriraVik.BusinessObjects.Enums.EMailNotificationRecipientType.OTHER:
                        addr.RecipientType=EMailNotificationRecipientType.OTHER;
                        break;
                    case PriraVik.BusinessObjects.Enums.EMailNotificationRecipientType.RECIPIENT:
                        addr.RecipientType=EMailNotificationRecipientType.RECIPIENT;
                        break;
                    case PriraVik.BusinessObjects.Enums.EMailNotificationRecipientType.SHIPPER:
                        addr.RecipientType=EMailNotificationRecipientType.SHIPPER;
                        break;
                }

                // Fifteen languages have a case here; any other value keeps the default Language
                // on the address.
                switch(mail.Language)
                {
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Chinese_Simplified:
                        addr.Language=EmailLanguage.Chinese_Simplified;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Chinese_Traditional:
                        addr.Language=EmailLanguage.Chinese_Traditional;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Danish:
                        addr.Language=EmailLanguage.Danish;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Dutch:
                        addr.Language=EmailLanguage.Dutch;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.English:
                        addr.Language=EmailLanguage.English;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.French:
                        addr.Language=EmailLanguage.French;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.French_Canadian:
                        addr.Language=EmailLanguage.French_Canadian;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.German:
                        addr.Language=EmailLanguage.German;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Italian:
                        addr.Language=EmailLanguage.Italian;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Japanese:
                        addr.Language=EmailLanguage.Japanese;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Korean:
                        addr.Language=EmailLanguage.Korean;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Portuguese:
                        addr.Language=EmailLanguage.Portuguese;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Rhaeto_Romanic:
                        addr.Language=EmailLanguage.Rhaeto_Romanic;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Russian:
                        addr.Language=EmailLanguage.Russian;
                        break;
                    case PriraVik.BusinessObjects.Enums.EmailLanguage.Spanish:
                        addr.Language=EmailLanguage.Spanish;
                        break;
                }

                trn.AdditionalEmails.Add(addr);
            }
            return trn;
        }

        /// <summary>
        /// Opens the shipment notification popup for an alert. When a current sender exists, its
        /// contact and email are filled in and SendOnClose is set; the alert is converted and
        /// loaded with SetData before the view model is published as a popup.
        /// </summary>
        private void DisplayEmailAlert(TrackingNotificationEventArgs e)
        {
            var viewModel=_container.Resolve<ShipAlertViewModel>();

            // view and viewModel refer to the same object, so the sender fields and SetData land
            // on one instance.
            var view=viewModel;
            var sender=_container.Resolve<ICurrentSender>();
            // Both checks must pass before Email.Address is read; with no current sender, Name,
            // Email and SendOnClose keep the values the resolved view model already had.
            if (sender!=null)
                if (sender.CurrentSender!=null)
                {
                    view.Name=sender.CurrentSender.Contact;
                    view.SendOnClose=true;
                    view.Email=sender.CurrentSender.Email.Address;
                }
            var alert=Convert(e.Alert);

            // The popup is published only after the sender fields and the converted alert are both
            // in place.
            viewModel.SetData(alert);
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
        }

        /// <summary>
        /// Sends a shipment notification through the ISendEmailAlert provider from the transaction
        /// store. When the store or the provider is missing, a message is shown and nothing is sent
        /// or published. Otherwise a status dialog opens, Notify runs in DoWork, and the completion
        /// handler closes the dialog, reports any error and publishes TrackingNotificationCompleted
        /// with the caller's GUID whatever the outcome of the worker.
        /// </summary>
        private void EmailAlerts(TrackingNotificationEventArgs e)
        {
            string _TrackingId;
            try
            {
                // The GUID goes to the provider and is returned in TrackingNotificationCompleted
                // so the result can be matched to this request.
                _TrackingId=e.GUID;
                // Settings are read on the calling thread, before the worker starts.
                var webServiceSettings = WebServiceSettings.GetSettings(_container);
                var transactionStore = _container.Resolve<ITransactionStore>();
                if (transactionStore==null)
                {
                    var mess=new Message
                    {
                        Title="Transaction Store Missing",
                        MessageContents="The Transaction Store is missing, please verify the module is in the framework.",
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                }
                else
                {
                    // The explicit cast throws if the store returns another type, which the catch
                    // below reports as a General Error; a null result takes the message branch.
                    var track =(ISendEmailAlert)transactionStore.ResolveTransacationProvider(typeof (ISendEmailAlert));
                    if (track==null)
                    {
                        var mess=new Message
                        {
                            Title="Tracking Notifications / Ship Alerts Download Missing",
                            MessageContents="The tracking module is missing, please verify the module is in the framework.",
                        };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                    }
                    else
                    {
                        // A fresh GUID ties the dialog opened here to the StatusDialogCanceled
                        // published on completion; AllowCancel is false, so the dialog does not
                        // offer cancelling.
                        var processID=Guid.NewGuid().ToString();
                        var stateChange=new OpenStatusEvent
                        {
                            AllowCancel=false,
                            JobGUID=processID,
                            Message="Sending Shipment Notification:"+e.Alert.TrackingNumber,
                            Title="Sending Shipment Notification",
                        };
                        _eventaggregator.GetEvent<StatusDialogOpen>().Publish(stateChange);
                        var thread=new BackgroundWorker
                        {
                            WorkerReportsProgress=true,
                            WorkerSupportsCancellation=true,
                        };
                        // Starts as an empty reply so the completion handler has an object to mark
                        // when Notify throws; DoWork replaces it with the provider's reply.
                        var reply=new TrackingNotificationReply();
                        // Built on the calling thread, so a conversion failure lands in the catch
                        // below rather than in the worker.
                        var request=ConvertShipAlerts.Convert(e.Alert);
                        thread.DoWork+=(s,args) =>
                        {
                            // An exception thrown here does not escape; BackgroundWorker hands it
                            // to RunWorkerCompleted as args.Error.
                            reply=track.Notify(request, _container, _logger, _eventaggregator, webServiceSettings, _TrackingId);
                        };
                        thread.RunWorkerCompleted+=
                            (s,args) =>
                                                      {
                            var statusCancel=new StatusCancel
                            {
                                JobGUID=processID,
                            };
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(statusCancel);

                            // A worker exception overrides the reply: if Notify throws, reply is
                            // still the empty starting object, which becomes Error true with the
                            // exception text as its message.
                            if (args.Error!=null)
                            {
                                reply.Error=true;
                                reply.Message=args.Error.Message;
                            }
                            if (reply.Error)
                            {
                                var mess=new Message()
                                         {
                                             Title="Shipment Notification Error ",
                                             MessageContents=reply.Message,
                                         };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                            }
                            
                                                          // Published after any error message, with Error and
                                                          // Messages copied from the reply, so subscribers
                                                          // learn the outcome on failure as well as on
                                                          // success.
                                                          var notification=new TrackingNotificationCompleteArgs
                                                          {
                                                              Error=reply.Error,
                                                              GUID=e.GUID,
                                                              Messages=reply.Message,
                                                              TrackingNumber=request.TrackingNumber,
                                                          };
                                                          _eventaggregator.GetEvent<TrackingNotificationCompleted>().Publish(notification);

                        };
                        // RunWorkerCompleted is raised on the synchronization context that called
                        // RunWorkerAsync when one exists, such as the UI thread.
                        thread.RunWorkerAsync();
                    }
                }
            }
            catch(Exception ex)
            {
                // Catches failures raised on the calling thread, such as reading settings,
                // resolving the store or converting the alert; failures inside the worker arrive
                // through args.Error instead.
                var msg=new Message()
                        {
                            Title="Tracking Error",
                            MessageContents="General Error: "+ex.Message,
                        };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        // Tracking
        public string SPODDownloadPath
        {
            // Reads and writes the same field that ProfileChanged sets and SPOD defaults, so a
            // value set here is used by the next SPOD request and passed to the next single
            // tracking view.
            get { return _SPODDownloadPath; }
            set { _SPODDownloadPath =value; }
        }
        /// <summary>
        /// Replaced by Track on each non-PELVAVIO request; the worker reads this property when it
        /// runs, not at the moment Track resolved it.
        /// </summary>
        public ITrackShipment trkSvc { get; private set; }
        /// <summary>
        /// Replaced by Track on each PELVAVIO request and read by that request's worker when it
        /// runs.
        /// </summary>
        public IPelvavioTrack trkPELVAVIOSvc { get; private set; }
        /// <summary>
        /// Read inside the PELVAVIO worker: CollectionId, ConsignmentNumbers and CustomerReferences
        /// put the tracking number into the search, and any other value leaves the criteria as they
        /// are.
        /// </summary>
        public PELVAVIO.PELVAVIOTrackingType RequestedSearchType { get; set; }
        public PELVAVIOTrackRequest RequestedSearch { get; set; }
        /// <summary>
        /// Creates the folder if it is absent and ignores every exception, so the caller cannot
        /// tell from this method whether the folder exists afterwards.
        /// </summary>
        private void CreateFolder(String s)
        {
            try
            {
                if (!Directory.Exists(s))
                    Directory.CreateDirectory(s);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Returns false when the list is null, the key is absent, or the first item with that key
        /// does not have Behaviour Value. With duplicate keys the earliest item wins, because First
        /// stops at the first match.
        /// </summary>
        private bool ProfileGetBool(string ID,List<ProfileItem> profile)
        {
            bool res=false;
            if (profile!=null)
            {
                if (profile.Count(k => k.Key==ID) > 0)
                {
                    var it=profile.First(k => k.Key==ID);
                    if (it.Behaviour==Behaviours.Value) res=it.ValueBool;
                }
            }
            return res;
        }

        /// <summary>
        /// Like ProfileGetBool but returns the item's trimmed text and also accepts Behaviour
        /// UserChanged; every other case gives an empty string, so the result is never null.
        /// </summary>
        private string ProfileGetString(string ID,List<ProfileItem> profile)
        {
            string res="";
            if (profile!=null)
            {
                if (profile.Count(k => k.Key==ID) > 0)
                {
                    var it=profile.First(k => k.Key==ID);
                    if ((it.Behaviour==Behaviours.Value) || (it.Behaviour==Behaviours.UserChanged)) res=it.Value.Trim();
                }
            }
            return res;
        }

        /// <summary>
        /// Downloads the SPOD for one tracking number through the IDownloadSPOD provider and writes
        /// the returned bytes to a PDF in the download folder. DoWork builds the request, calls
        /// Download, writes the file and publishes SPODDownloadCompleted; the completion handler
        /// closes the status dialog and either shows the error or, when e.Display is set, opens the
        /// display popup for the saved file.
        /// </summary>
        private void SPOD(SPODEventArgs e)
        {
            string _TrackingId;
            try
            {
                _TrackingId=e.GUID;
                var account="";
                var transactionStore = _container.Resolve<ITransactionStore>();
                if (transactionStore==null)
                {
                    var mess=new Message
                    {
                        Title="Transaction Store Missing",
                        MessageContents="The Transaction Store is missing, please verify the module is in the framework.",
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                }
                else
                {
                    var track =(IDownloadSPOD)transactionStore.ResolveTransacationProvider(typeof (IDownloadSPOD));
                    if (track==null)
                    {
                        var mess=new Message
                        {
                            Title="SPOD Download Missing",
                            MessageContents="The tracking module is missing, please verify the module is in the framework.",
                        };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                    }
                    else
                    {
                        var processID=Guid.NewGuid().ToString();
                        var stateChange=new OpenStatusEvent
                        {
                            AllowCancel=false,
                            JobGUID=processID,
                            Message="Downloading SPOD:"+e.TrackingNumber,
                            Title="Downloading SPOD",
                        };
                        _eventaggregator.GetEvent<StatusDialogOpen>().Publish(stateChange);
                        // Read on the calling thread before the worker starts.
                        var webServiceSettings = WebServiceSettings.GetSettings(_container);
                        var thread=new BackgroundWorker
                        {
                            WorkerReportsProgress=true,
                            WorkerSupportsCancellation=true,
                        };
                        // Replaced by the provider's reply in DoWork; the initial object is what
                        // the completion handler marks when Download throws.
                        var reply=new SPODReply();

                        // This assigns the field, not a local, so the default folder sticks for
                        // every later SPOD request until a profile change sets another path. The
                        // result has the form "<Documents>\PriraVikSPODs\".
                        if (_SPODDownloadPath=="")
                        {
                            _SPODDownloadPath= Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikSPODs\\";
                        }

                        
                        // The path is built by plain concatenation, so a configured folder needs a
                        // trailing separator. For example "...\PriraVikSPODs\" + "123" + ".PDF"
                        // gives "...\PriraVikSPODs\123.PDF". The name is computed before the worker
                        // starts.
                        var file=_SPODDownloadPath+e.TrackingNumber+".PDF";                        

                        // Runs on a pool thread; the sender lookup, the download and the folder
                        // creation all happen here, so their exceptions reach the completion
                        // handler as args.Error.
                        thread.DoWork +=(s,args) =>
                                              {
                                                  var request=new SPODRequest { ShipDate = e.ShipDate };
                                                  var sender = _container.Resolve<ICurrentSender>();
                                                  // An empty account falls back to the current
                                                  // sender's SPOD group number and writes it back into
                                                  // e.AccountNumber, so the event args carry the
                                                  // account actually used.
                                                  if(e.AccountNumber==null || e.AccountNumber=="")
                                                  {
                                                      e.AccountNumber=sender.CurrentSender.SPODGroupNumber;
                                                      request.ShipmentAccountorSPODGroupNumber=sender.CurrentSender.SPODGroupNumber;
                                                  }
                                                  else
                                                  {
                                                      request.ShipmentAccountorSPODGroupNumber=e.AccountNumber;    
                                                  }
                                                  
                                                  request.TrackingNumber=e.TrackingNumber;                                                  
                                                  request.UniqueIdentifier=e.UniqueID;
                                                  reply=track.Download(request, _container, _logger, _eventaggregator, webServiceSettings, _TrackingId);
                                                  // The file steps run only after a successful
                                                  // download; an error reply skips them and is
                                                  // reported by the completion handler.
                                                  if (!reply.Error)
                                                  {
                                                      // Checked again here because ProfileChanged writes
                                                      // the same field and may have replaced it after the
                                                      // file name was built; the file name keeps the
                                                      // folder it was built with.
                                                      if (_SPODDownloadPath!=null && _SPODDownloadPath!="") 
                                                      {
                                                          // Creates the folder on first use; unlike
                                                          // CreateFolder, a failure here is not caught and
                                                          // becomes args.Error.
                                                          if (!Directory.Exists(_SPODDownloadPath)) 
                                                          {
                                                              Directory.CreateDirectory(_SPODDownloadPath);
                                                          }
                                                          try
                                                          {
                                                              // An existing file of the same name is removed
                                                              // first; if deleting it throws, for example because
                                                              // it is open, the new file gets a time suffix
                                                              // instead.
                                                              if(System.IO.File.Exists(file)) System.IO.File.Delete(file);
                                                          }
                                                          catch(Exception)
                                                          {
                                                              // For example "...\123.PDF" becomes "...\123_"
                                                              // followed by the date as yyyyMMdd, the time as
                                                              // hhmmss and five fraction digits, then ".PDF", so
                                                              // the new file does not collide with the one that
                                                              // could not be deleted.
                                                              file=file.Replace(".PDF","")+DateTime.Now.ToString("_yyyyMMdd_hhmmss_fffff") + ".PDF";
                                                          }
                                                          try
                                                          {
                                                              // A write failure is shown as its own message and
                                                              // the steps below still run, so
                                                              // SPODDownloadCompleted is published with this path
                                                              // in either case.
                                                              System.IO.File.WriteAllBytes(file, reply.Letter);
                                                          }
                                                          catch(Exception ex)
                                                          {
                                                              var msg=new Message
                                                                      {
                                                                          Title="SPOD Download Error",
                                                                          MessageContents=ex.Message.ToString(),
                                                                      };
                                                              _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                                          }
                                                          
                                                          try
                                                          {
                                                              // Calls FileIOSecurity.AdjustReadWriteFile on the
                                                              // saved path; any exception from it is ignored.
                                                              FileIOSecurity.AdjustReadWriteFile(file);
                                                          }
                                                          catch (Exception)
                                                          {
                                                          }

                                                          // Published from the worker thread, before the
                                                          // status dialog closes; Path is the final file name,
                                                          // including any time suffix.
                                                          var da=new SPODDownloadedArgs
                                                          {
                                                              TrackingNumber=e.TrackingNumber,
                                                              Path=file,
                                                              GUID=_TrackingId,
                                                          };
                                                          _eventaggregator.GetEvent<SPODDownloadCompleted>().Publish(da);
                                                          
                                                      } else
                                                          {
                                                              // The text is appended to whatever message the
                                                              // provider's reply already held.
                                                              reply.Error=true;
                                                              reply.Message+="Folder for saving does not exist";
                                                          }
                                                  }
                                              };
                        // Runs after DoWork finishes; file here is the name DoWork settled on,
                        // because both lambdas capture the same local.
                        thread.RunWorkerCompleted+=
                            (s,args) =>
                                                      {
                            var statusCancel=new StatusCancel()
                            {
                                JobGUID=processID,
                            };
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(statusCancel);

                            // A worker exception, such as a failed folder creation, replaces the
                            // reply's message with its own text.
                            if (args.Error!=null)
                            {
                                reply.Error=true;
                                reply.Message=args.Error.Message;
                            }
                            if (reply.Error)
                            {
                                var mess=new Message
                                         {
                                             Title="SPOD Download Error ",
                                             MessageContents=reply.Message,
                                         };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                            } else
                            {
                                // The popup opens only when the caller asked for display;
                                // otherwise the SPODDownloadCompleted event published by the
                                // worker is the signal that the file is saved.
                                if (e.Display)
                                {
                                    var viewModel=_container.Resolve<SPODDisplayViewModel>();
                                    // One File entry, named by the tracking number and pointing at
                                    // the saved PDF.
                                    viewModel.Files=new List<File>{
                                            new File{
                                                FileName=file,
                                                Name=e.TrackingNumber
                                            }
                                };
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);                                    
                                }
                            }
                        };
                        thread.RunWorkerAsync();
                    }
                }
            }
            catch(Exception ex)
            {
                var msg=new Message
                        {
                            Title="Tracking Error",
                            MessageContents="General Error: "+ex.Message,
                        };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// Tracks through either the PELVAVIO service or the regular provider, depending on t.IsPELVAVIO. The
        /// provider is chosen before the worker starts, and the results are shown from the
        /// completion handler.
        /// </summary>
        private void Track(TrackShipmentEventArgs t)
        {
            string _TrackingId;
            try
            {
                _TrackingId=t.GUID;
                var transactionStore = _container.Resolve<ITransactionStore>();
                // A missing store shows this message but execution continues to the resolver
                // below, which throws in that case, so the catch then shows a General Error as
                // well.
                if (transactionStore==null)
                {
                    var mess=new Message
                    {
                        Title="Transaction Store Missing",
                        MessageContents="The Transaction Store is missing, please verify the module is in the framework.",
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                }
                // The provider is resolved on the calling thread and kept in a property that the
                // worker reads, so resolver failures surface through the catch below rather than
                // the worker.
                if (t.IsPELVAVIO)
                {
                    trkPELVAVIOSvc=ResolvePELVAVIOTrackProvider();
                }
                else
                {
                    trkSvc=ResolveTrackProvider();
                }
                
                // Here the title carries the tracking number and the message is fixed, the reverse
                // of the SPOD and notification dialogs.
                var processID=Guid.NewGuid().ToString();
                var webServiceSettings = WebServiceSettings.GetSettings(_container);
                var stateChange=new OpenStatusEvent
                {
                    AllowCancel=false,
                    JobGUID=processID,
                    Message="Tracking Shipment",
                    Title="Tracking "+t.TrackingNumber,
                };
                // The matching StatusDialogCanceled is published in the completion handler with
                // the same processID.
                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(stateChange);
                var thread=new BackgroundWorker
                {
                    WorkerReportsProgress=true,
                    WorkerSupportsCancellation=true,
                };
                // Both lists are captured by the worker delegates. DoWork fills the one for the
                // branch chosen by t.IsPELVAVIO, and the completion handler reads the same one.
                var reply=new List<TrackReply>();
                var responses=new List<PELVAVIO.Response.TrackResponse>();
                var trackingResponse=new PELVAVIO.Response.TrackResponse();
             
                thread.DoWork +=(s,args) =>
                                         {
                    if (!t.IsPELVAVIO)
                    {
                        var request=new TrackRequest { Identifier = t.TrackingNumber };
                        // Identifier starts as the tracking number; a non-empty Reference replaces
                        // it, so tracking by reference sends the reference as the identifier.
                        if (t.Reference!="") request.Identifier=t.Reference;
                        request.ShipmentAccount=t.AccountNumber;
                        // ShipDateSupplied is set together with ShipDate, so the request records
                        // whether a date was given.
                        if (t.ShipDate!=null)
                        {
                            request.ShipDate=t.ShipDate;
                            request.ShipDateSupplied=true;
                        }
                        request.DetailScans=t.DetailScans;
                        // Without LANNEVELTracking the identifier type stays at the request's
                        // default.
                        if (t.LANNEVELTracking)
                            request.IdentifierType=TrackingTypes.TrackPackageIndentifier;
                        // reply is replaced, not filled, so the completion handler sees exactly
                        // the list the provider returned.
                        reply=trkSvc.Track(request, _container, _logger, _eventaggregator, webServiceSettings, t.GUID);
                    }
                    else
                    {
                        var request=new PELVAVIOTrackRequest();
                        request.SearchCriteria=new PELVAVIO.Search();
                        // A request stored through PELVAVIOSearchRequestEvent replaces the whole
                        // request, including the SearchCriteria created above. Account, market
                        // type and detail level are then taken from it as stored. This class never
                        // clears the field, so it applies to every later PELVAVIO track.
                        if (RequestedSearch!=null)
                        {
                            request=RequestedSearch;
                        }
                        else
                        {
                            // Built from the event only when no stored search exists: account
                            // number, origin country on both the account and the search, and a
                            // market type chosen by IsDomestic.
                            request.SearchCriteria.Account=new PELVAVIO.Account();
                            request.SearchCriteria.Account.Number=t.AccountNumber;
                            request.SearchCriteria.Account.CountryCode=t.OriginCountryCode;
                            request.SearchCriteria.OriginCountry=t.OriginCountryCode;
                            if (t.IsDomestic)
                            {
                                request.SearchCriteria.MarketType=PELVAVIO.MarketType.Domestic.MemberName();
                            }
                            else
                            {
                                request.SearchCriteria.MarketType=PELVAVIO.MarketType.International.MemberName();
                            }
                            // Replaces the request's level of detail with the full set built by
                            // AddDetailElement.
                            request.LevelOfDetail=AddDetailElement(request.LevelOfDetail);
                        }
                        // Applies to stored and built requests alike. A stored search is the same
                        // object as RequestedSearch, so for the three listed types the stored
                        // search itself now holds only t.TrackingNumber as consignment number and
                        // an empty reference list.
                        switch(RequestedSearchType)
                        {
                            case PELVAVIO.PELVAVIOTrackingType.CollectionId:
                            case PELVAVIO.PELVAVIOTrackingType.ConsignmentNumbers:
                            case PELVAVIO.PELVAVIOTrackingType.CustomerReferences:
                                request.SearchCriteria.ConsignmentNumbers=new List<string>
                                                                          {
                                                                              t.TrackingNumber,
                                                                          };
                                request.SearchCriteria.CustomerReferences=new List<string>();
                                break;
                        }
                        // Credentials are set on the PELVAVIO service before every call, because the
                        // instance comes fresh from the transaction store on each Track.
                        PopulateCredentials(trkPELVAVIOSvc);
                        // responses is replaced by the service's list, which may be null; the
                        // completion handler checks for that.
                        responses=trkPELVAVIOSvc.PelvavioTrack(request, _container, _logger, _eventaggregator, webServiceSettings, t.GUID);
                    }
                };
                thread.RunWorkerCompleted+=
                    (s,args) =>
                                              {
                    var statusCancel=new StatusCancel()
                    {
                        JobGUID=processID,
                    };
                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(statusCancel);

                    // The branch is chosen by the same flag as in DoWork, so each side reads the
                    // list its own branch filled.
                    if (!t.IsPELVAVIO)
                    {
                        // Only the first reply's Error flag decides whether results are shown; for
                        // example, two replies where only the second has Error still open the
                        // view.
                        if (reply==null || reply.Count==0)
                        {
                            var mess=new Message
                            {
                                Title="Tracking Error ",
                                MessageContents="Tracking results were not returned.",
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                        }
                        else if (reply[0].Error)
                        {
                            var mess=new Message
                            {
                                Title="Tracking Error ",
                                MessageContents=reply[0].Message,
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                        }
                        else
                        {
                            // Only the concrete TrackingSingleViewModel receives the results and
                            // the download path; any other implementation is opened as it was
                            // resolved.
                            var view =_container.Resolve<ITrackingSingleViewModel>();
                            if (view is TrackingSingleViewModel)
                            {
                                var viewMdl=(TrackingSingleViewModel)view;
                                viewMdl.TrackingResults=reply;
                                viewMdl.SPODDownloadPath=_SPODDownloadPath;
                            }
                            var app=_container.Resolve<IApplicationCommands>();
                            app.OpenPopupView("Tracking: "+t.TrackingNumber,view);
                          }
                    }
                    else if (t.IsPELVAVIO)
                    {
                        // Checks run in order: a worker exception, then a null list, then an error
                        // on the first response, and otherwise the view is built. An empty list
                        // passes all three checks and the view builder then adds nothing.
                        if (args.Error!=null)
                        {
                            var mess=new Message
                            {
                                Title="PELVAVIO Tracking Error ",
                                MessageContents=args.Error.Message,
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                        }
                        else if (responses==null)
                        {
                            var mess=new Message
                            {
                                Title="PELVAVIO Tracking Error ",
                                MessageContents="PELVAVIO Tracking results were not returned.",
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
                        }
                        else if (responses.Count>0 && responses[0].Error!=null)
                        {
                            // Each response carrying an error becomes a TrackReply in reply, which
                            // is still empty on this path, so the message lists only these errors.
                            // For example, errors reading A and B give the text A, a line break,
                            // then B; responses without an error are skipped.
                            foreach(var resp in responses)
                            {
                                if (resp.Error==null) continue;
                                var r=new TrackReply
                                      {
                                          Status=new StatusDetail
                                                 {
                                                     Description=resp.Error.Message,
                                                     EventCode=resp.Error.Code,
                                                     LastUpdate=DateTime.Now,
                                                 },
                                      };
                                reply.Add(r);
                            }
                            var mess=new Message
                            {
                                Title="PELVAVIO Tracking Error ",
                                MessageContents=string.Join(Environment.NewLine, reply.Select(x => x.Status.Description)),
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);

                        } 
                        else
                        {
                            // Reached with a non-null list whose first response has no error; all
                            // responses are passed on, whether or not later ones carry an error.
                            BuildSinglePELVAVIOView(responses);
                        }
                    }

                };
                thread.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                var msg=new Message
                {
                    Title="Tracking Error",
                    MessageContents="General Error: "+ex.Message,
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }

        }

        /// <summary>
        /// Ignores the incoming level and returns a new one asking for complete destination,
        /// origin, package and shipment detail, with POD as a URL; the detail flags are the string
        /// "true", not booleans.
        /// </summary>
        private PELVAVIO.Level AddDetailElement(PELVAVIO.Level lod )
        {
            lod=new PELVAVIO.Level
                {
                    Complete =new PELVAVIO.Detail
                                   {
                                       DestAddress="true",
                                       OriginAddress="true",
                                       Package="true",
                                       Shipment="true",
                                   },
                    POD=new PELVAVIO.POD
                        {
                            Format="URL",
                        },
                };
            return lod;
        }

        /// <summary>
        /// Turns each consignment of each response into a TrackReply and opens one popup per
        /// consignment that has a summary code; a consignment without one produces a message
        /// instead. Responses with a null or empty consignment list add nothing.
        /// </summary>
        private void BuildSinglePELVAVIOView(List<PELVAVIO.Response.TrackResponse> responses)
        {
            foreach (PELVAVIO.Response.TrackResponse t in responses)
            {

                if (t.Consignment !=null && t.Consignment.Count > 0)
                {

                    for (int i = 0; i < t.Consignment.Count; i++)
                    {
                        var item=new TrackReply();
                        // Fields that are null on the consignment leave the TrackReply defaults in
                        // place.
                        if (t.Consignment [i].ConsignmentNumber!=null)
                        {
                            item.TrackingNumber=t.Consignment [i].ConsignmentNumber;
                        }
                        if (t.Consignment [i].CustomerReference !=null)
                        {
                            var rr=new TrackRefenece
                                   {
                                       Type=ReturnedTrackingIdenfitiers.Customer_Reference,
                                       Value=t.Consignment [i].CustomerReference,
                                   };
                            item.References.ShipmentIdentifiers.Add(rr);

                        }
                        if (t.Consignment [i].CollectionDate!=null)
                        {
                            item.ShipDate=ParseDate(t.Consignment [i].CollectionDate.Value);
                        }
                        // Date and time are joined into one string: an 8-digit yyyyMMdd date and a
                        // 4-digit HHmm time give the 12 characters ParseDateTime expects. With
                        // only a date, ParseDate is used and no time is kept.
                        if (t.Consignment [i].DeliveryDate!=null && t.Consignment [i].DeliveryTime!=null)
                        {
                            item.ActualDeliveryDate=ParseDateTime(t.Consignment [i].DeliveryDate + t.Consignment [i].DeliveryTime);
                            // Delivered is set whenever a delivery date is present, even if
                            // parsing returns null.
                            item.Delivered=true;
                        }
                        else if (t.Consignment [i].DeliveryDate!=null)
                        {
                            item.ActualDeliveryDate=ParseDate(t.Consignment [i].DeliveryDate);
                            item.Delivered=true;
                        }

                        // A blank summary code sends the consignment to the message branch below,
                        // even if it has statuses.
                        if (!string.IsNullOrWhiteSpace(t.Consignment [i].SummaryCode))
                        {
                            if (t.Consignment [i].Statuses != null && t.Consignment [i].Statuses.Count > 0)
                            {
                                var trackScan = new List<TrackScans>();
                                for(int x=0; x< t.Consignment [i].Statuses.Count; x++)
                                {
                                    TrackScans scan=new TrackScans();
                                    scan.EventType= t.Consignment [i].Statuses[x].StatusCode;
                                    scan.EventDescription= t.Consignment [i].Statuses[x].StatusDescription;
                                    // The local event date and time are joined the same way as the
                                    // delivery fields; an unparsable pair leaves ScanDate null.
                                    scan.ScanDate = ParseDateTime(t.Consignment[i].Statuses[x].LocalEventDate.Value + t.Consignment[i].Statuses[x].LocalEventTime.Value);
                                    // Depot and depot name are upper-cased and joined, then every
                                    // "NULL" is removed; for example depot "abc" with name "null"
                                    // gives "ABC: NULL" and then "ABC: ".
                                    string msg = t.Consignment[i].Statuses[x].Depot.ToUpper() + ": " + t.Consignment[i].Statuses[x].DepotName.ToUpper();                                    
                                    msg = msg.Replace("NULL", "");
                                    scan.StatusExceptionDescription = msg;
                                    trackScan.Add(scan);
                                    // Assigned on every pass with the same list, so after the loop
                                    // Scans holds every status in the order received.
                                    item.Scans.Scans = trackScan;
                                }
                            }

                            // A view model is resolved for each consignment and receives this one
                            // result before being published as a popup.
                            var view=_container.Resolve<PELVAVIOTrackingSinglePopupViewModel>();
                            view.TrackingResults.Add(item);
                            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        }
                        else
                        {
                            var msg=new Message
                                    {
                                        Title="PELVAVIO Status Messages",
                                        MessageContents="No status data returned from PELVAVIO Tracking: ",
                                    };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses exactly eight digits as yyyyMMdd with the invariant culture; any other input,
        /// including null, returns null instead of throwing.
        /// </summary>
        private DateTime? ParseDate(string dt)
        {
            try
            {
                return DateTime.ParseExact(dt, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Same approach for yyyyMMddHHmm on a 24-hour clock: a time of 2359 parses as 23:59, while
        /// 2400 fails and returns null.
        /// </summary>
        private DateTime? ParseDateTime( string dateTime)
        {
            try
            {
                return DateTime.ParseExact(dateTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts the user name and password from fixed strings with EncryptionManager and sets
        /// both on the given service. It runs inside the PELVAVIO worker, so a decryption failure
        /// reaches the completion handler as args.Error.
        /// </summary>
        private static void PopulateCredentials(IPelvavioTrack expressConnectService)
        {
            
            var encryptionManager = new EncryptionManager();
            string userName = encryptionManager.DecryptTextRijndael("EXPRESSCONNECT_USERNAME", "ENCRYPTED_USERNAME_PLACEHOLDER");
            string password = encryptionManager.DecryptTextRijndael("EXPRESSCONNECT_PASSWORD", "ENCRYPTED_PASSWORD_PLACEHOLDER");
            expressConnectService.SetUserName(userName);
            expressConnectService.SetPassword(password);

        }

        /// <summary>
        /// Throws when the store is missing; when the provider is missing it shows a message and
        /// returns null, leaving the null to the caller.
        /// </summary>
        private IPelvavioTrack ResolvePELVAVIOTrackProvider()
        {
            var transactionStore = _container.Resolve<ITransactionStore>();
            if (transactionStore==null)
            {
                throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
            }
            var track=(IPelvavioTrack)transactionStore.ResolveTransacationProvider(typeof (IPelvavioTrack));
            if (track==null)
            {
                var mess=new Message
                {
                    Title="PELVAVIO Tracking Missing",
                    MessageContents="TThe PELVAVIO Track service is missing, please verify the module is in the framework.",
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
            }
            return track;
        }
        /// <summary>
        /// Same contract as the PELVAVIO resolver: it throws when the store is missing and returns null,
        /// after a message, when the provider is missing.
        /// </summary>
        private ITrackShipment ResolveTrackProvider()
        {
            var transactionStore = _container.Resolve<ITransactionStore>();
            if (transactionStore==null)
            {
                throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
            }
            // Same cast as in the PELVAVIO resolver: a wrong type throws InvalidCastException, and
            // a null result falls through to the message.
            var track=(ITrackShipment)transactionStore.ResolveTransacationProvider(typeof (ITrackShipment));
            if (track==null)
            {
                var mess=new Message
                {
                    Title="Tracking Missing",
                    MessageContents="The tracking module is missing, please verify the module is in the framework.",
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mess);
            }
            return track;
        }
    }
}

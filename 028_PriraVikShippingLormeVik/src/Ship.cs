/*
 * Sends rate, ship, confirm, delete, close, IPD and child-meter requests to an FSMS server. Each
 * request goes through a short-lived OpenShip object over one shared SocketServer, and Prism
 * events are published when a reply succeeds. The constructor and every SelectedSenderChanged
 * event run GetActiveFSMS, which points the socket and the UNC label folder path at the selected
 * sender's server. Because each OpenShip call takes the socket by ref, that socket is the one
 * piece of state carried from call to call. When file printing is on, the ship and confirm paths
 * first load the IFilePrinting service and check the network labels folder. They then pass label
 * filenames, built as the ship date in MMddyy form followed by a tracking number, to
 * PrintLabelFile, which either queues them in the container's IMPSLabelFiles list (LANNEVEL) or
 * hands them to PrintLabel to wait for each file, back it up and print it.
 */
#region Using Statements

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using PriraVik.Client.Infrastructure.Settings;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentStatus = PriraVik.BusinessObjects.Shipping.ShipmentStatus;

#endregion

namespace PriraVik.Shipping.LormeVik
{
    public class Ship : IShippingEngine, IRate, IPrintedReturn, IFilePrinting, IFSMSMeterRequest
    {
        #region Fields (6) 

        public WSSettings WebServiceSettings { get; set; }
        private IUnityContainer _container;
        private ILogger _logger;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Connection to the current FSMS server. GetActiveFSMS creates it at most once and
        /// afterwards only changes its ConnectedFSMS. Every OpenShip call receives it by ref, so
        /// the object held here after a call is whatever OpenShip left in the variable.
        /// </summary>
        private SocketServer _socketServer;
        /// <summary>
        /// Resolved lazily by LoadFilePrintingService. It stays null until a path with file
        /// printing enabled, or a reprint from file, runs, so any code calling PrintLabelFile
        /// through it must load it first.
        /// </summary>
        private IFilePrinting _FilePrintService;
        /// <summary>
        /// UNC folder of the form \\address\Labels for the sender's active FSMS server, or empty
        /// when there is none; for an address such as host1 it is \\host1\Labels. Each request
        /// copies it into the label printer's FSMSSaveFilePath, so PrintLabel and DeleteLabelFiles
        /// look in the same folder.
        /// </summary>
        private string _FSMSLabelFileSavePath = "";

        #endregion Fields 

        #region Constructors (1) 

        public Ship(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator, IFSMSServers servers)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;
            // Must run before anything touches _socketServer. Passing null makes it resolve
            // ICurrentSender, so the container has to hold a current sender when this engine is
            // built.
            GetActiveFSMS(null);

            // Keeps the socket and the label save path pointed at the server of whichever sender
            // is selected later.
            _eventAggregator.GetEvent<SelectedSenderChanged>().Subscribe(GetActiveFSMS);

            // Sets the label path from the same ActiveFSMSServer that GetActiveFSMS just read, so
            // both steps agree for the sender that is current at construction.
            var curSender = _container.Resolve<ICurrentSender>();

            if (curSender.CurrentSender.ActiveFSMSServer != null)
            {
                _FSMSLabelFileSavePath = "\\\\" + curSender.CurrentSender.ActiveFSMSServer.Address + "\\Labels";
            }
            else
            {
                _FSMSLabelFileSavePath = "";
            }
        }

        #endregion Constructors 

        #region Methods (42) 

        /// <summary>
        /// Resolves the file printing service once and caches it in _FilePrintService. The
        /// transaction store is resolved only to check that it exists. A null from either
        /// resolution throws, which aborts the calling ship or confirm before any server request is
        /// sent.
        /// </summary>
        private void LoadFilePrintingService()
        {
            if (_FilePrintService == null)
            {
                ITransactionStore store = _container.Resolve<ITransactionStore>();

                if (store == null)
                {
                    throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                }

                _FilePrintService = _container.Resolve<IFilePrinting>();
                if (_FilePrintService == null)
                {
                    throw new Exception("Error resolving the File Printing service.");
                }
            }
        }

        /// <summary>
        /// Chooses the FSMS server for the given sender, or for the current sender when s is null.
        /// A sender with no active, default or secondary server is logged as an error, and a
        /// placeholder named UnknownServer with a one-second timeout is built. Otherwise only
        /// ActiveFSMSServer serves as the primary, even when a default server is set. A secondary
        /// server with a non-empty address turns useSecondary on, but that flag only reaches the
        /// socket when the socket is first created.
        /// </summary>
        private void GetActiveFSMS(Sender s)
        {
            // Both placeholders start as empty server objects. The else branch may replace either
            // with null, and the checks further down handle that case.
            var _tempFSMSServer = new PriraVik.BusinessObjects.FSMSServer();
            var _tempSecondaryFSMSServer = new PriraVik.BusinessObjects.FSMSServer();
            if (s == null)
            {
                ICurrentSender curSender = _container.Resolve<ICurrentSender>();
                s = curSender.CurrentSender;
            }
            // The label path is refreshed before any early return, so it follows the sender even
            // when the socket is left alone.
            _FSMSLabelFileSavePath = s.ActiveFSMSServer != null ? "\\\\" + s.ActiveFSMSServer.Address + "\\Labels" : "";

            if (s.ActiveFSMSServer == null && s.DefaultFSMServer == null && s.DefaultSecondaryFSMServer == null)
            {
                const string logMessage = "FSMS Shipping provider was unable to locate an associated FSMS Server.  Please check to ensure you have an FSMS server in the database and that it is properly linked to the selected sender.";
                if (_logger != null && _logger.LoggingEnabled())
                {
                    _logger.Log(logMessage, "Shipping FSMS Transaction Engine", Priority.High, 5123, TraceEventType.Error);
                }
                // The placeholder address is non-empty, so the check below passes. With no socket
                // yet, the socket is still created, aimed at this unknown name with a one-second
                // timeout.
                _tempFSMSServer.Address = "UnknownServer";
                _tempFSMSServer.TimeOutInSeconds = 1;
            }
            else
            {
                _tempFSMSServer = s.ActiveFSMSServer;
                _tempSecondaryFSMSServer = s.DefaultSecondaryFSMServer;
            }
            // An active server that is null or has an empty address leaves the socket as it was.
            // On the very first call, _socketServer then stays null.
            if (_tempFSMSServer == null || _tempFSMSServer.Address == "") return;
            // Example: a secondary whose address is "" counts as no secondary, and useSecondary is
            // false.
            bool useSecondary = _tempSecondaryFSMSServer != null && _tempSecondaryFSMSServer.Address != "";

            var fsmsdev = new FSMSServer
            {
                IP = _tempFSMSServer.Address,
                Port = _tempFSMSServer.Port,
                Default = true,
                TimeoutInMilliSeconds = _tempFSMSServer.TimeOutInMilliSeconds,
                TimeoutInSeconds = _tempFSMSServer.TimeOutInSeconds
            };

            // The first call creates the socket. Later calls only swap its target, keeping the
            // same object, because callers share it through the field. Disconnect follows on both
            // paths once the target is set.
            if (_socketServer == null)
            {
                _socketServer = new SocketServer(_container, _logger, _eventAggregator, fsmsdev,useSecondary);
            }
            else
            {
                _socketServer.ConnectedFSMS = fsmsdev;
            }
            _socketServer.Disconnect();
        }

        /// <summary>
        /// The explicit interface properties expose the same container, logger and aggregator this
        /// engine was built with.
        /// </summary>
        IUnityContainer IShippingEngine.Container
        {
            get { return _container; }
        }

        /// <summary>
        /// This method returns false if it cannot connect or activate a network connection
        /// </summary>
        public bool ResolveNetworkPaths()
        {
            // IFSMSServers is resolved again on every call rather than kept. A null or empty
            // message from ActivateDefaultServersNetworkConnection means success. Any other text
            // is logged and becomes false, and each ship and confirm method turns that into a
            // Network Drive Connection Error reply.
            var servers = _container.Resolve<IFSMSServers>();
            var errormsg = servers.ActivateDefaultServersNetworkConnection();
            if (errormsg == "" || errormsg == null)
                return true;

            if (_logger != null && _logger.LoggingEnabled())
            {
                _logger.Log(errormsg, "Ship.cs", Priority.Low, 48950, TraceEventType.Error);
            }

            return false;
        }

        ILogger IShippingEngine.Logger
        {
            get { return _logger; }
        }

        IEventAggregator IShippingEngine.EventAggregator
        {
            get { return _eventAggregator; }
        }

        /// <summary>
        /// All six capability flags below return true unconditionally for this engine.
        /// </summary>
        bool IShippingEngine.IPDSupported
        {
            get { return true; }
        }

        bool IShippingEngine.InternationalSupported
        {
            get { return true; }
        }

        bool IShippingEngine.SmartPostSupported
        {
            get { return true; }
        }

        bool IShippingEngine.OpenShippingSupported
        {
            get { return true; }
        }

        bool IShippingEngine.PreassignedTrackingNumbersSupported
        {
            get { return true; }
        }

        bool IShippingEngine.CloseAllMetersSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Builds the services allowed between two country codes. The codes are upper-cased and
        /// trimmed first, so a null code throws. US to US gets the domestic express, ground,
        /// freight and SmartPost sets. US to anywhere else gets five international services, extra
        /// ground and SmartPost services for a few neighbours, then two more international services
        /// at the end. CA origins have their own lists, and any other origin gets six international
        /// services.
        /// </summary>
        List<ServiceType> IShippingEngine.AllowedServices(string originCountryCode, string destinationCountryCode, bool Residential)
        {
            originCountryCode = originCountryCode.ToUpper().Trim();
            destinationCountryCode = destinationCountryCode.ToUpper().Trim();

            var list = new List<ServiceType>();
            if (originCountryCode.ToUpper() == "US")
            {
                if (destinationCountryCode == "US")
                {
                    list.Add(ServiceType.StandardOvernight);
                    list.Add(ServiceType.PriorityOvernight);
                    list.Add(ServiceType.FirstOvernight);
                    list.Add(ServiceType.TwoDayAM);
                    list.Add(ServiceType.TwoDay);
                    list.Add(ServiceType.ExpressSaver);
                    list.Add(ServiceType.HomeDelivery);
                    list.Add(ServiceType.Ground);

                    list.Add(ServiceType.FirstOvernightFreight);
                    list.Add(ServiceType.OneDayFreight);
                    list.Add(ServiceType.TwoDayFreight);
                    list.Add(ServiceType.ThreeDayFreight);

                    list.Add(ServiceType.SmartPostParcelSelect);
                    list.Add(ServiceType.SmartPostParcelPost);
                    list.Add(ServiceType.SmartPostMedia);
                    list.Add(ServiceType.SmartPostBoundPrintedMatter);

                }
                else
                {
                    list.Add(ServiceType.InternationalPriority);
                    list.Add(ServiceType.InternationalEconomy);
                    list.Add(ServiceType.InternationalFirst);
                    list.Add(ServiceType.InternationalPriorityFreight);
                    list.Add(ServiceType.InternationalEconomyFreight);

                    // Worked count for US to MX: 5 international, HomeDelivery, Ground, 4
                    // SmartPost, then 2 more international, giving 13 entries. GU and VI skip the
                    // two ground entries and get 11.
                    if (destinationCountryCode == "CA")
                    {
                        list.Add(ServiceType.HomeDelivery);
                        list.Add(ServiceType.Ground);

                        list.Add(ServiceType.SmartPostParcelSelect);
                        list.Add(ServiceType.SmartPostParcelPost);
                        list.Add(ServiceType.SmartPostMedia);
                        list.Add(ServiceType.SmartPostBoundPrintedMatter);
                    }
                    else if (destinationCountryCode == "MX")
                    {
                        list.Add(ServiceType.HomeDelivery);
                        list.Add(ServiceType.Ground);

                        list.Add(ServiceType.SmartPostParcelSelect);
                        list.Add(ServiceType.SmartPostParcelPost);
                        list.Add(ServiceType.SmartPostMedia);
                        list.Add(ServiceType.SmartPostBoundPrintedMatter);
                    }
                    else if (destinationCountryCode == "PR")
                    {
                        list.Add(ServiceType.HomeDelivery);
                        list.Add(ServiceType.Ground);


                        list.Add(ServiceType.SmartPostParcelSelect);
                        list.Add(ServiceType.SmartPostParcelPost);
                        list.Add(ServiceType.SmartPostMedia);
                        list.Add(ServiceType.SmartPostBoundPrintedMatter);
                    }
                    else if (destinationCountryCode == "GU" || destinationCountryCode == "VI")
                    {
                        list.Add(ServiceType.SmartPostParcelSelect);
                        list.Add(ServiceType.SmartPostParcelPost);
                        list.Add(ServiceType.SmartPostMedia);
                        list.Add(ServiceType.SmartPostBoundPrintedMatter);
                    }

                    list.Add(ServiceType.InternationalPriorityExpress);
                    list.Add(ServiceType.PriraVikInternationalPriorityPlus);
                }
            }
            else if (originCountryCode == "CA")
            {


                // Domestic Canada lists StandardOvernight, FirstOvernight, OneDayFreight and
                // Ground, with Ground appearing twice in the list.
                if (destinationCountryCode == "CA")
                {
                    list.Add(ServiceType.StandardOvernight);
                    list.Add(ServiceType.FirstOvernight);
                    list.Add(ServiceType.OneDayFreight);
                    list.Add(ServiceType.Ground);
                    list.Add(ServiceType.Ground);
                }
                else
                {
                    // CA to US gets four international services plus Ground. It lacks
                    // InternationalEconomyFreight and the two express services that CA to other
                    // countries receives.
                    if (destinationCountryCode == "US")
                    {
                        list.Add(ServiceType.InternationalPriority);
                        list.Add(ServiceType.InternationalEconomy);
                        list.Add(ServiceType.InternationalFirst);
                        list.Add(ServiceType.InternationalPriorityFreight);

                        list.Add(ServiceType.Ground);
                    }
                    else
                    {
                        list.Add(ServiceType.InternationalPriority);
                        list.Add(ServiceType.InternationalEconomy);
                        list.Add(ServiceType.InternationalFirst);
                        list.Add(ServiceType.InternationalPriorityFreight);


                        list.Add(ServiceType.InternationalPriorityExpress);
                        list.Add(ServiceType.PriraVikInternationalPriorityPlus);
                    }
                }
            }
            else
            {
                // Any origin other than US or CA gets the same six international services,
                // whatever the destination.
                list.Add(ServiceType.InternationalPriority);
                list.Add(ServiceType.InternationalEconomy);
                list.Add(ServiceType.InternationalPriorityFreight);
                list.Add(ServiceType.InternationalEconomyFreight);
                list.Add(ServiceType.InternationalPriorityExpress);
                list.Add(ServiceType.PriraVikInternationalPriorityPlus);
            }
            return list;
        }

        /// <summary>
        /// Ground and HomeDelivery allow only the customer's own packaging. The listed
        /// international express services add the 10 kg and 25 kg boxes to envelope, pak and tube.
        /// Freight services allow only the customer's own packaging. Every other service, including
        /// domestic express and SmartPost, gets envelope, pak, tube and own packaging.
        /// </summary>
        List<PackageTypes> IShippingEngine.AllowedPackageTypes(ServiceType service)
        {
            var packages = new List<PackageTypes>();
            switch (service)
            {
                case ServiceType.HomeDelivery:
                case ServiceType.Ground:
                    {
                        packages.Add(PackageTypes.YourPackaging);
                        break;
                    }
                case ServiceType.InternationalFirst:
                case ServiceType.InternationalPriorityDirectDistribution:
                case ServiceType.InternationalEconomy:
                case ServiceType.PriraVikInternationalPriorityPlus:
                case ServiceType.InternationalPriorityExpress:
                case ServiceType.InternationalPriority:
                    {
                        packages.Add(PackageTypes.Envelope);
                        packages.Add(PackageTypes.Pak);
                        packages.Add(PackageTypes.Tube);
                        packages.Add(PackageTypes.PRIRAVIK_10KG_BOX);
                        packages.Add(PackageTypes.TwentyFiveKgBox);
                        packages.Add(PackageTypes.YourPackaging);

                        break;
                    }
                case ServiceType.OneDayFreight:
                case ServiceType.TwoDayFreight:
                case ServiceType.ThreeDayFreight:
                case ServiceType.InternationalPriorityFreight:
                case ServiceType.InternationalEconomyFreight:
                case ServiceType.InternationalPriorityDirectDistributionFreight:
                    {
                        packages.Add(PackageTypes.YourPackaging);
                        break;
                    }
                default:
                    {
                        packages.Add(PackageTypes.Envelope);
                        packages.Add(PackageTypes.Pak);
                        packages.Add(PackageTypes.Tube);
                        packages.Add(PackageTypes.YourPackaging);
                        break;
                    }
            }
            return packages;
        }

        /// <summary>
        /// NONE yields an empty list. SmartPost services allow only Saturday delivery and returns,
        /// and HomeDelivery has a fixed seven-entry list whatever the countries. Ground and every
        /// other service branch on whether both countries are US, both are CA, or anything else,
        /// comparing them upper-cased, so a null country throws on those branches. Every case
        /// except NONE returns inside the switch, so the final return is reached only for NONE.
        /// </summary>
        List<SpecialServiceTypes> IShippingEngine.AllowedSpecialServices(ServiceType service, string orignCountry, string destinationCountry)
        {
            var ss = new List<SpecialServiceTypes>();

            switch (service)
            {
                case ServiceType.NONE:
                    {
                        break;
                    }
                case ServiceType.SmartPostParcelPost:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostParcelSelect:
                    {
                        ss.Add(SpecialServiceTypes.SaturdayDelivery);
                        ss.Add(SpecialServiceTypes.Returns);

                        return ss;
                    }
                case ServiceType.HomeDelivery:
                    {
                        ss.Add(SpecialServiceTypes.COD);
                        ss.Add(SpecialServiceTypes.APPOINTMENT);
                        ss.Add(SpecialServiceTypes.HomeDeliveryOptions);
                        ss.Add(SpecialServiceTypes.SaturdayDelivery);
                        ss.Add(SpecialServiceTypes.Returns);
                        ss.Add(SpecialServiceTypes.SignatureOptions);
                        ss.Add(SpecialServiceTypes.LiftgateAtDelivery);

                        return ss;
                    }
                case ServiceType.Ground:
                    {
                        // Domestic US Ground: ten entries including HazMat, EmailAlerts and
                        // NonStandardPackage, with NonStandardPackage added twice.
                        if (orignCountry.ToUpper() == "US" && destinationCountry.ToUpper() == "US")
                        {
                            ss.Add(SpecialServiceTypes.COD);
                            ss.Add(SpecialServiceTypes.DryIce);
                            ss.Add(SpecialServiceTypes.HazMat);
                            ss.Add(SpecialServiceTypes.APPOINTMENT);
                            ss.Add(SpecialServiceTypes.SaturdayDelivery);
                            ss.Add(SpecialServiceTypes.Returns);
                            ss.Add(SpecialServiceTypes.SignatureOptions);
                            ss.Add(SpecialServiceTypes.LiftgateAtDelivery);
                            ss.Add(SpecialServiceTypes.NonStandardPackage);
                            ss.Add(SpecialServiceTypes.EmailAlerts);
                            ss.Add(SpecialServiceTypes.NonStandardPackage);
                            return ss;
                        }
                        // Domestic Canada Ground omits COD, HazMat, SaturdayDelivery and
                        // LiftgateAtDelivery.
                        if (orignCountry.ToUpper() == "CA" && destinationCountry.ToUpper() == "CA")
                        {
                            ss.Add(SpecialServiceTypes.DryIce);
                            ss.Add(SpecialServiceTypes.APPOINTMENT);
                            ss.Add(SpecialServiceTypes.Returns);
                            ss.Add(SpecialServiceTypes.SignatureOptions);
                            return ss;
                        }
                        // Mixed-country Ground lands here, for example US to CA. It has eight
                        // entries, adding InsideDelivery and BrokerSelect, with no
                        // SaturdayDelivery.
                        ss.Add(SpecialServiceTypes.COD);
                        ss.Add(SpecialServiceTypes.DryIce);
                        ss.Add(SpecialServiceTypes.HazMat);
                        ss.Add(SpecialServiceTypes.APPOINTMENT);
                        ss.Add(SpecialServiceTypes.Returns);
                        ss.Add(SpecialServiceTypes.SignatureOptions);
                        ss.Add(SpecialServiceTypes.InsideDelivery);
                        ss.Add(SpecialServiceTypes.BrokerSelect);
                        return ss;
                    }
                default:
                    {
                        // For express-type services, the domestic US list is the one with both
                        // SaturdayDelivery and COD. The domestic Canada list drops COD and adds
                        // InsideDelivery.
                        if (orignCountry.ToUpper() == "US" && destinationCountry.ToUpper() == "US")
                        {
                            ss.Add(SpecialServiceTypes.COD);
                            ss.Add(SpecialServiceTypes.DryIce);
                            ss.Add(SpecialServiceTypes.DangerousGoods);
                            ss.Add(SpecialServiceTypes.HomeDeliveryOptions);
                            ss.Add(SpecialServiceTypes.LiftgateAtDelivery);
                            ss.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                            ss.Add(SpecialServiceTypes.SaturdayDelivery);
                            ss.Add(SpecialServiceTypes.InsidePickup);
                            ss.Add(SpecialServiceTypes.Returns);
                            return ss;
                        }
                        if (orignCountry.ToUpper() == "CA" && destinationCountry.ToUpper() == "CA")
                        {
                            ss.Add(SpecialServiceTypes.DryIce);
                            ss.Add(SpecialServiceTypes.DangerousGoods);
                            ss.Add(SpecialServiceTypes.HomeDeliveryOptions);
                            ss.Add(SpecialServiceTypes.LiftgateAtDelivery);
                            ss.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                            ss.Add(SpecialServiceTypes.SaturdayDelivery);
                            ss.Add(SpecialServiceTypes.InsidePickup);
                            ss.Add(SpecialServiceTypes.InsideDelivery);
                            ss.Add(SpecialServiceTypes.Returns);
                            return ss;
                        }
                        // Cross-border express services lose DryIce and SaturdayDelivery and gain
                        // InsideDelivery and BrokerSelect.
                        ss.Add(SpecialServiceTypes.COD);
                        ss.Add(SpecialServiceTypes.DangerousGoods);
                        ss.Add(SpecialServiceTypes.HomeDeliveryOptions);
                        ss.Add(SpecialServiceTypes.LiftgateAtDelivery);
                        ss.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        ss.Add(SpecialServiceTypes.InsidePickup);
                        ss.Add(SpecialServiceTypes.Returns);
                        ss.Add(SpecialServiceTypes.InsideDelivery);
                        ss.Add(SpecialServiceTypes.BrokerSelect);
                        return ss;
                    }
            }
            return new List<SpecialServiceTypes>();
        }

        TrackingNumberReply IShippingEngine.PreassignTrackingNumber(TrackingNumberRequest request)
        {
            // Each engine operation builds a fresh OpenShip from this engine's container, logger
            // and aggregator. Only the socket field is carried between operations.
            var os = new OpenShip(_container, _logger, _eventAggregator);
            var shipment = new TrackingNumberReply();

            // The empty reply built above is replaced by whatever OpenShip returns.
            shipment = os.RequestTrackingNumbers(request, ref _socketServer);

            return shipment;
        }

        CloseReply IShippingEngine.Close(CloseRequest request)
        {
            // Closing goes through the same shared socket as shipping, and OpenShip may replace it
            // through the ref.
            var os = new OpenShip(_container, _logger, _eventAggregator);
            return os.Close(request, ref _socketServer);
        }

        /// <summary>
        /// Confirms either by open shipment ID or by tracking number, then publishes a
        /// ConfirmShipmentEvent for each resulting tracking number, and prints the LANNEVEL label files
        /// when file printing and LANNEVEL labels are both on.
        /// </summary>
        ShipmentReply IShippingEngine.ConfirmShipment(ConfirmShipment confirmData)
        {
            // Defaults to confirming by tracking number. Only ConfirmationMethod.Shipment switches
            // to the open shipment ID, and then exactly one of trackingNumber and id is non-empty
            // when passed to OpenShip.
            var confirmType = ShipmentConfirmationType.ByTracking;
            string trackingNumber = "";
            string id = "";

            if (confirmData.ConfirmationMethod == ConfirmationMethod.Shipment)
            {
                id = confirmData.ShipmentID;
                confirmType = ShipmentConfirmationType.ByOpenShipment;
            }
            else
                trackingNumber = confirmData.TrackingNumber;

            // The empty reply is only returned from the network-folder failure below. Otherwise
            // OpenShip's reply replaces it.
            var os = new OpenShip(_container, _logger, _eventAggregator);
            var reply = new ShipmentReply();
            // With file printing on, the FSMS folder path is set on the label printer before the
            // request. An unreachable network folder stops the confirm with a single-message error
            // reply numbered package 1 and a displayed message, and the server is never contacted.
            if (confirmData.Printers.LabelPrinter.FilePrintingEnabled)
            {
                LoadFilePrintingService();
                confirmData.Printers.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                if (!ResolveNetworkPaths())
                {
                    var message = new Message
                    {
                        Title = "Network Drive Connection Error",
                        MessageContents = "Unable to connect to the labels folder on " + (_socketServer != null ? _socketServer.ConnectedFSMS : null)
                    };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    reply.Error = true;
                    PriraVik.BusinessObjects.Shipping.Message msg = new PriraVik.BusinessObjects.Shipping.Message();
                    msg.Text = "Network Drive Connection Error";
                    msg.PackageNumber = 1;
                    reply.Messages.Add(msg);
                    return reply;
                }
            }
            // OpenShip receives both identifiers. Which one is empty tells it how to confirm,
            // together with the confirmation method inside confirmData.
            reply = os.ConfirmShipment(ref _socketServer, confirmData, trackingNumber, id);

            // Events are published only for successful replies whose EditConfirmType is not
            // Confirm. Confirming by shipment publishes exactly one event: carrying the COD return
            // tracking number when there is one, otherwise an empty tracking number. Both cases
            // read reply.COD, so the reply must carry a COD object.
            if (confirmData.ConfirmationMethod == ConfirmationMethod.Shipment && !reply.Error && confirmData.EditConfirmType != EditConfirmType.Confirm)
            {
                if (reply.COD.ReturnTrackingNumber.Number != "")
                {
                    var args = new ConfirmShipmentPayload{TrackingNumber = reply.COD.ReturnTrackingNumber.Number
                        , OpenShipID = confirmData.ShipmentID, ConfirmType = confirmType,
                        CODTrackingNumber = reply.COD.ReturnTrackingNumber.Number};
                    _eventAggregator.GetEvent<ConfirmShipmentEvent>().Publish(args);
                }
                else
                {
                    var args = new ConfirmShipmentPayload(){TrackingNumber = ""
                        , OpenShipID = confirmData.ShipmentID, ConfirmType = confirmType}; 
                    _eventAggregator.GetEvent<ConfirmShipmentEvent>().Publish(args);
                }
            }
            else
            {
                // By-tracking confirmation without package replies publishes one event per
                // returned tracking number. If none came back, it publishes one for the requested
                // tracking number, provided that is non-empty. Example: two tracking numbers and
                // no packages give two events.
                if (!reply.Error && confirmData.EditConfirmType != EditConfirmType.Confirm)
                {
                    if (reply.Packages.Count == 0)
                    {
                        if (reply.TrackingNumber.Count > 0)
                        {
                            foreach (TrackingNumbers number in reply.TrackingNumber)
                            {
                                var args = new ConfirmShipmentPayload
                                {
                                    TrackingNumber = number.Number,
                                    OpenShipID = confirmData.ShipmentID,
                                    ConfirmType = confirmType
                                };
                                _eventAggregator.GetEvent<ConfirmShipmentEvent>().Publish(args);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(confirmData.TrackingNumber))
                            {
                                var args = new ConfirmShipmentPayload
                                {
                                    TrackingNumber = confirmData.TrackingNumber,
                                    OpenShipID = confirmData.ShipmentID,
                                    ConfirmType = confirmType
                                };
                                _eventAggregator.GetEvent<ConfirmShipmentEvent>().Publish(args);
                            }
                        }
                    }
                }
                // Package events are published only under the same error and edit check as above.
                if (!reply.Error && confirmData.EditConfirmType != EditConfirmType.Confirm)
                foreach (PackageReply package in reply.Packages)
                {
                    var args = new ConfirmShipmentPayload
                    {
                        TrackingNumber = package.TrackingNumber.Number,
                        OpenShipID = confirmData.ShipmentID,
                        ConfirmType = confirmType
                    };
                    _eventAggregator.GetEvent<ConfirmShipmentEvent>().Publish(args);
                }
            }
            // LANNEVEL printing at confirmation runs whether or not the reply has Error set. The
            // Shipment built here carries only the printer settings and ship date, and the label
            // files themselves supply the rest.
            if (confirmData.Printers.LabelPrinter.FilePrintingEnabled)
            {
                if (confirmData.LANNEVELLabels)
                {
                    var shipment = new Shipment();
                    shipment.PrinterSettings = confirmData.Printers;
                    shipment.ShipDate = confirmData.ShipDate;
                    // The initial status is a placeholder that PrintLabelFile's result always
                    // replaces.
                    var fileStatus = new FilePrintStatus {Status = true, Message = "", Title = ""};
                    var options = new FilePrintOptions();
                    options.LANNEVELEnabled = confirmData.LANNEVELLabels;
                    options.ConfirmAfterShip = confirmData.ConfirmAfterShip;
                    if (options.LANNEVELEnabled)
                    {
                        // Without confirm-after-ship, the label files for every package in the
                        // open shipment come from the stored shipment records. Otherwise only the
                        // COD return label is added here, and the package labels already queued in
                        // the LANNEVEL list are printed.
                        if (!confirmData.ConfirmAfterShip && confirmData.EditConfirmType != EditConfirmType.Confirm)
                        {
                            options.Filenames = GetLANNEVELFilenames(confirmData.ShipmentID, confirmData.ShipDate);
                        }
                        else
                        {
                            // Filenames join the two-digit month, day and year directly to the
                            // tracking number, with no separator or extension. PrintLabel adds the
                            // extension for the label type later.
                            string filename = "";
                            //print COD label file here if available
                            if (reply.COD.ReturnTrackingNumber.Number != "" &&
                                confirmData.EditConfirmType != EditConfirmType.Confirm)
                            {
                                filename = shipment.ShipDate.ToString("MMddyy") +
                                           reply.COD.ReturnTrackingNumber.Number;
                                options.Filenames.Add(filename);
                            }
                        }
                    }

                    // ConfirmShipment set to true is what makes PrintLabelFile print, or flush the
                    // queued list, instead of only adding to it.
                    options.ConfirmShipment = true;
                    options.Shipment = shipment;
                    options.Reply = reply;
                    options.ShipDate = shipment.ShipDate;
                    // _FilePrintService is non-null here because LoadFilePrintingService ran
                    // earlier under the same FilePrintingEnabled condition.
                    fileStatus = _FilePrintService.PrintLabelFile(options);
                    if (!fileStatus.Status)
                    {
                        var message = new Message {Title = fileStatus.Title, MessageContents = fileStatus.Message};
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                    }
                }
            }


            return reply;
        }

        /// <summary>
        /// Looks up the stored shipment records for the open shipment index and returns one label
        /// filename per record. It adds a single COD return filename, taken from the first
        /// non-empty COD tracking number seen and placed right after that record's name. Example:
        /// records T1 with COD C and T2 with COD C give MMddyyT1, MMddyyC, MMddyyT2.
        /// </summary>
        private List<string> GetLANNEVELFilenames(string ID, DateTime shipDate)
        {
            var labelTrackingInformation = new List<ShipmentWriteBackInformation>();
            var filenames = new List<string>();
            string filename = "";
            String cod = "";

            var searchCriteria = new List<ShipmentSearchCriteria>();
            var sc1 = new ShipmentSearchCriteria();
            sc1.searchField = SearchType.OpenShipIndex;
            sc1.value1 = ID;
            searchCriteria.Add(sc1);

            // The provider comes from the container on each call, and its Get result decides both
            // the order and the count of filenames.
            var provider = _container.Resolve<IShipmentProvider>();

            labelTrackingInformation = provider.Get(searchCriteria);
            foreach (ShipmentWriteBackInformation swb in labelTrackingInformation)
            {
                filename = shipDate.ToString("MMddyy") + swb.TrackingNumber;
                filenames.Add(filename);
                // The cod variable only records that a COD label was already added, so later
                // records that repeat the same COD number are skipped.
                if (swb.CODTrackingNumber != null && swb.CODTrackingNumber != "" && cod == "")
                {
                    cod = swb.CODTrackingNumber;
                    filename = shipDate.ToString("MMddyy") + swb.CODTrackingNumber;
                    filenames.Add(filename);
                }
            }
            return filenames;
        }

        DeleteReply IShippingEngine.DeleteShipment(PriraVik.BusinessObjects.Shipping.DeleteShipment delete)
        {
            var reply = new DeleteReply();
            var os = new OpenShip(_container, _logger, _eventAggregator);
            // The delete method maps onto two flags. ShipmentConfirmed sets both, OpenShipment
            // sets only closeShipment, TrackingNumber sets only closeShipmentWithTrackingNumber,
            // and any other method sets neither.
            bool closeShipment = false;
            bool closeShipmentWithTrackingNumber = false;
            if (delete.DeleteMethod == DeleteType.ShipmentConfirmed || delete.DeleteMethod == DeleteType.OpenShipment)
            {
                closeShipment = true;
            }
            if (delete.DeleteMethod == DeleteType.ShipmentConfirmed || delete.DeleteMethod == DeleteType.TrackingNumber)
            {
                closeShipmentWithTrackingNumber = true;
            }
            reply = os.Delete(delete, closeShipment, closeShipmentWithTrackingNumber, ref _socketServer);
            // When the server reports exactly "Tracking number not found.", a warning listing
            // likely causes is appended. The reply's Error flag is left as the server set it.
            if (reply.Messages.Count(k => k.Text == "Tracking number not found.") > 0)
                reply.Messages.Add(
                    new PriraVik.BusinessObjects.Shipping.Message()
                    {
                        Text =
                            @"The shipment may have already been deleted, FSMS performed an end of day upload, or an incorrect account number was submitted with the shipment.",
                        Type = MessageType.Warning
                    });

            // On success, the database delete event carries the request's identifiers, then
            // AfterDeleteEvent carries the whole reply, published in that order.
            if (!reply.Error)
            {
                var args = new DeletetShipmentArgs();
                args.DeleteMethod = delete.DeleteMethod;
                args.TrackingNumber = delete.TrackingNumber;
                args.MasterTrackingNumber = delete.MasterTrackingNumber;
                args.OpenShipIndex = delete.OpenShipID;
                _eventAggregator.GetEvent<DeleteShipmentFromDatabaseEvent>().Publish(args);

                var e = new AfterDeleteEventPayload() { Reply = reply };                
                _eventAggregator.GetEvent<AfterDeleteEvent>().Publish(e);
            }
            return reply;
        }

        ShipmentReply IShippingEngine.AddPackage(Shipment shipment, string openShipmentID, int packageNumber, string MasterTrackingNumber)
        {
            var reply = new ShipmentReply();
            var os = new OpenShip(_container, _logger, _eventAggregator);
            // Packages whose NumberOfPackages is above 1 are split into single packages before the
            // request. The caller's shipment object is changed in place, and the
            // AfterShipmentEventEvent payload sees the split list too.
            CheckNumberOfPackages(ref shipment);

            // Same network-folder gate as the other ship paths. A failure returns before
            // CheckNumberOfPackages' changes reach the server.
            if (shipment.PrinterSettings.LabelPrinter.FilePrintingEnabled)
            {
                LoadFilePrintingService();
                shipment.PrinterSettings.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                if (!ResolveNetworkPaths())
                {
                    var message = new Message
                    {
                        Title = "Network Drive Connection Error",
                        MessageContents = "Unable to connect to the labels folder on " + (_socketServer != null ? _socketServer.ConnectedFSMS : null)
                    };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    reply.Error = true;
                    PriraVik.BusinessObjects.Shipping.Message msg = new PriraVik.BusinessObjects.Shipping.Message();
                    msg.Text = "Network Drive Connection Error";
                    msg.PackageNumber = 1;
                    reply.Messages.Add(msg);
                    return reply;
                }
            }

            reply = os.AddPackage(shipment, ref _socketServer, openShipmentID, packageNumber);
            // AfterShipmentEventEvent is published before label printing, so listeners run even if
            // printing later fails. Print errors reach the user only as a displayed message and do
            // not mark the reply as an error.
            if (!reply.Error)
            {
                var e = new AfterShipmentEventPayload {Shipment = shipment, Reply = reply};
                _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(e);


                if (shipment.PrinterSettings.LabelPrinter.FilePrintingEnabled)
                {
                    var fileStatus = new FilePrintStatus {Status = true, Message = "", Title = ""};
                    var options = new FilePrintOptions();
                    // LANNEVEL label queuing applies only to international or COD shipments that are
                    // not part of a batch and have no IPD facility code. Every other shipment
                    // prints at once.
                    options.LANNEVELEnabled = (!(shipment.International.IsEnabled || shipment.SpecialService.COD.IsEnabled) ||
                                          shipment.BatchGUID != "" || shipment.International.IPDIORFacilityCode != "")
                        ? false
                        : true;
                    options.Shipment = shipment;
                    options.Reply = reply;
                    options.ShipDate = shipment.ShipDate;
                    options.ConfirmAfterShip = shipment.ConfirmShipmentAfterProcess;
                    // A successful reply must carry at least one tracking number, and only the
                    // first one names the main label file.
                    string filename = shipment.ShipDate.ToString("MMddyy") + reply.TrackingNumber[0].Number;
                    options.Filenames.Add(filename);
                    if (reply.COD.ReturnTrackingNumber.Number != "")
                    {
                        filename = shipment.ShipDate.ToString("MMddyy") + reply.COD.ReturnTrackingNumber.Number;
                        options.Filenames.Add(filename);
                    }
                    // LTL shipments take the copy count from the address label option. Value is
                    // read directly, so that option must be set when LTL is enabled.
                    if (shipment.LTL.IsEnabled)
                    {
                        options.NumberOfCopies = shipment.LTL.SpecialServices.AddressLabel.NumberOfCopies.Value;
                    }
                    fileStatus = _FilePrintService.PrintLabelFile(options);
                    if (!fileStatus.Status)
                    {
                        var message = new Message {Title = fileStatus.Title, MessageContents = fileStatus.Message};
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                    }
                }

            }
            return reply;
        }

        IPDReply IShippingEngine.CreateIPDShipment(IPD ipd)
        {
            var reply = new IPDReply();
            // Marks the IPD as a create request. OpenShip may replace ipd through the ref, and the
            // reply is given whichever IPD object comes back.
            ipd.RequestedAction = IPDRequestType.Create;
            var os = new OpenShip(_container, _logger, _eventAggregator);
            reply = os.CreateOrConfirmIPDShipment(ref ipd, ref _socketServer);
            reply.IPD = ipd;
            if (!reply.Error)
            {
                var args = new AfterIPDCreatePayload { Reply = reply };
                _eventAggregator.GetEvent<AfterIPDCreateEvent>().Publish(args);

            }
            return reply;
        }

        IPDReply IShippingEngine.ConfirmIPDShipment(IPD ipd)
        {
            var reply = new IPDReply();
            // Same network-folder gate as the shipment paths, checked before the request type is
            // set or the server is contacted.
            if (ipd.PrinterSettings.LabelPrinter.FilePrintingEnabled)
            {
                LoadFilePrintingService();
                ipd.PrinterSettings.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                if (!ResolveNetworkPaths())
                {
                    var message = new Message
                    {
                        Title = "Network Drive Connection Error",
                        MessageContents = "Unable to connect to the labels folder on " + (_socketServer != null ? _socketServer.ConnectedFSMS : null)
                    };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    reply.Error = true;
                    PriraVik.BusinessObjects.Shipping.Message msg = new PriraVik.BusinessObjects.Shipping.Message();
                    msg.Text = "Network Drive Connection Error";
                    msg.PackageNumber = 1;
                    reply.Messages.Add(msg);
                    return reply;
                }
            }
            // The same OpenShip call serves both create and confirm. RequestedAction is the only
            // thing that tells them apart.
            ipd.RequestedAction = IPDRequestType.Confirm;
            var os = new OpenShip(_container, _logger, _eventAggregator);
            reply = os.CreateOrConfirmIPDShipment(ref ipd, ref _socketServer);
            reply.IPD = ipd;
            if (!reply.Error)
            {
                var args = new AfterIPDConfirmPayload { Reply = reply };
                _eventAggregator.GetEvent<AfterIPDConfirmEvent>().Publish(args);
            }
            // Labels are printed whether or not the confirm succeeded. An empty ShipmentReply is
            // passed because both filenames come from the IPD itself.
            if (ipd.PrinterSettings.LabelPrinter.FilePrintingEnabled)
            {
                var fileStatus = new FilePrintStatus { Status = true, Message = "", Title = "" };
                var options = new FilePrintOptions();
                options.LANNEVELEnabled = false;
                var shipment = new Shipment();
                shipment.PrinterSettings = ipd.PrinterSettings;
                var shipmentReply = new ShipmentReply();
                options.Shipment = shipment;
                options.Reply = shipmentReply;
                options.ShipDate = ipd.ShipDate;
                // With LANNEVELEnabled false, PrintLabelFile never reads ConfirmAfterShip, so this
                // setting has no effect on the print path.
                options.ConfirmAfterShip = true;
                // The shipment label and the IPD document label are both printed, with LANNEVEL off, so
                // they go straight to the printer.
                string filename = ipd.ShipDate.ToString("MMddyy") + ipd.TrackingNumber;
                string ipdFileName = ipd.ShipDate.ToString("MMddyy") + ipd.IPDDocumentTrackingNumber;
                options.Filenames.Add(filename);
                options.Filenames.Add(ipdFileName);
                fileStatus = _FilePrintService.PrintLabelFile(options);
                if (!fileStatus.Status)
                {
                    var message = new Message { Title = fileStatus.Title, MessageContents = fileStatus.Message };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            }
            return reply;
        }

        IPDReply IShippingEngine.DeleteIPDShipment(IPD ipd)
        {
            var os = new OpenShip(_container, _logger, _eventAggregator);
            // Deleting an IPD shipment publishes AfterDeleteIPDEvent only on success, with no
            // database delete event like the one DeleteShipment publishes.
            var reply = os.DeleteIPDShipment(ipd,ref _socketServer);
            reply.IPD = ipd;
            if (!reply.Error)
            {
                var args = new DeleteIPDPayload {Reply = reply};
                _eventAggregator.GetEvent<AfterDeleteIPDEvent>().Publish(args);
            }
            return reply;

        }

        ShipmentReply IShippingEngine.CreateShipment(Shipment s, ShipmentReply currentShipment)
        {
            var reply = new ShipmentReply();
            // The network-folder check runs before OpenShip is built, so a failure costs no server
            // round trip.
            if (s.PrinterSettings.LabelPrinter.FilePrintingEnabled)
            {
                LoadFilePrintingService();
                s.PrinterSettings.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                if (!ResolveNetworkPaths())
                {
                    var message = new Message
                    {
                        Title = "Network Drive Connection Error",
                        MessageContents = "Unable to connect to the labels folder on " + (_socketServer != null ? _socketServer.ConnectedFSMS : null)
                    };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    reply.Error = true;
                    PriraVik.BusinessObjects.Shipping.Message msg = new PriraVik.BusinessObjects.Shipping.Message();
                    msg.Text = "Network Drive Connection Error";
                    msg.PackageNumber = 1;
                    reply.Messages.Add(msg);
                    return reply;
                }
            }

            var os = new OpenShip(_container, _logger, _eventAggregator);
            // currentShipment is handed to OpenShip unchanged; CreateReturn passes null here
            // instead.
            reply = os.Ship(s, ref _socketServer, currentShipment);
            if (!reply.Error)
            {
                // When the shipment is not batch-confirmed on ship, the reply is marked Confirmed
                // before the AfterShipmentEventEvent listeners see it.
                if (s.BatchConfirmOnShip == BatchConfirmationFlag.No)
                {
                    reply.Status = ShipmentStatus.Confirmed;
                }
                var e = new AfterShipmentEventPayload { Shipment = s, Reply = reply };
                _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(e);
                if (s.PrinterSettings.LabelPrinter.FilePrintingEnabled)
                {
                    var fileStatus = new FilePrintStatus { Status = true, Message = "", Title = "" };
                    var options = new FilePrintOptions();
                    // Queuing is chosen only for international or COD shipments with an empty
                    // BatchGUID and an empty IPD facility code. Example: a COD shipment with no
                    // batch or IPD is queued, while the same shipment with a BatchGUID is printed
                    // at once.
                    options.LANNEVELEnabled = (!(s.International.IsEnabled || s.SpecialService.COD.IsEnabled) ||
                                          s.BatchGUID != "" || s.International.IPDIORFacilityCode != "")
                        ? false
                        : true;
                    options.Shipment = s;
                    options.Reply = reply;
                    options.ShipDate = s.ShipDate;
                    options.ConfirmAfterShip = s.ConfirmShipmentAfterProcess;
                    string filename = s.ShipDate.ToString("MMddyy") + reply.TrackingNumber[0].Number;
                    options.Filenames.Add(filename);
                    if (reply.COD.ReturnTrackingNumber.Number != "")
                    {
                        filename = s.ShipDate.ToString("MMddyy") + reply.COD.ReturnTrackingNumber.Number;
                        options.Filenames.Add(filename);
                    }
                    if (s.LTL.IsEnabled)
                    {
                        options.NumberOfCopies = s.LTL.SpecialServices.AddressLabel.NumberOfCopies.Value;
                    }
                    fileStatus = _FilePrintService.PrintLabelFile(options);
                    if (!fileStatus.Status)
                    {
                        var message = new Message { Title = fileStatus.Title, MessageContents = fileStatus.Message };
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }
                }
            }
            return reply;
        }

        /// <summary>
        /// Rates one service at a time by rewriting Service on a single shipment object. SmartPost
        /// services instead set Service to NONE and carry the SmartPost type, parsed from the enum
        /// member name, so both enums must share those names. The result has one reply per service,
        /// in GetServices order, errors included.
        /// </summary>
        List<ShipmentReply> IRate.RateAll(Shipment s)
        {
            var m = new List<ShipmentReply>();

            var os = new OpenShip(_container, _logger, _eventAggregator);

            // Services are chosen from the package weights before packages are split. Splitting
            // clones the weights, so the largest weight and the thresholds come out the same.
            var services = GetServices(s);

            CheckNumberOfPackages(ref s);

            foreach (ServiceType service in services)
            {
                bool isSmartPostService = service == ServiceType.SmartPostParcelSelect ||
                                          service == ServiceType.SmartPostParcelPost ||
                                          service == ServiceType.SmartPostMedia ||
                                          service == ServiceType.SmartPostBoundPrintedMatter;

                if (isSmartPostService)
                {
                    s.Service = ServiceType.NONE;
                    s.SmartPost.IsEnabled = true;
                    s.SmartPost.ServiceType = (PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes), service.ToString());

                }
                else
                {
                    s.Service = service;
                }

                // SmartPost.IsEnabled, once set, stays true for the services rated after it,
                // because the same Shipment object is reused for each rate.

                m.Add(os.Rate(s, ref _socketServer));
            }

            return m;
        }

        ShipmentReply IRate.Rate(Shipment s)
        {
            var reply = new ShipmentReply();

            var os = new OpenShip(_container, _logger, _eventAggregator);
            // Rate splits multi-count packages the same way shipping does, and publishes
            // AfterShipmentEventEvent on success just as a shipment does.
            CheckNumberOfPackages(ref s);
            reply = os.Rate(s, ref _socketServer);
            if (!reply.Error)
            {
                var args = new AfterShipmentEventPayload { Shipment = s, Reply = reply };
                _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(args);
            }
            return reply;
        }

        public ServiceType Optimization(Shipment s)
        {
            if (s.DeliverDate == s.ShipDate) // we do not run if deliver date == ship date
            {
                return ServiceType.NONE;
            }
            var m = new List<ShipmentReply>();

            ITransactionStore store;
            IRate provider;

            // A missing transaction store is reported to the user through DisplayMessageEvent and
            // NONE is returned, whereas LoadFilePrintingService throws in the same situation.
            store = _container.Resolve<ITransactionStore>();

            if (store == null)
            {
                Message message = new Message();
                message.Title = "Transaction Store Missing";
                message.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return ServiceType.NONE;
            }

            // The IRate provider comes from the transaction store, which may be another provider
            // than this engine, so RateAll here may run elsewhere.
            provider = (IRate)store.ResolveTransacationProvider(typeof(IRate));

            m = provider.RateAll(s);

            var serviceType = ServiceType.NONE;
            return serviceType;
        }

        public LabelReprintReply LabelReprint(LabelReprint r)
        {
            var reply = new LabelReprintReply();
            // Both branches point the label printer at the current FSMS folder first. A server
            // reprint goes through OpenShip with tracking and account numbers, while a file
            // reprint reprints the saved label file.
            if (!r.ReprintFromFile)
            {
                r.Printers.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                var os = new OpenShip(_container, _logger, _eventAggregator);
                reply = os.LabelReprintRequest(r.TrackingNumber, r.AccountNumber, r.Printers, ref _socketServer);
            }
            else
            {
                r.Printers.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                reply = LabelReprintFromFile(r);
            }
            return reply;
        }

        /// <summary>
        /// Builds a one-file print job with Reprint set. Reprint makes PrintLabel skip creating the
        /// FSMS folder and read from the local backup folder when one is set and the save type
        /// allows. It also uses a zero timeout when waiting for the file, so a missing file fails
        /// after one 50 ms sleep.
        /// </summary>
        private LabelReprintReply LabelReprintFromFile(LabelReprint lp)
        {
            var shipment = new Shipment();
            var reply = new ShipmentReply();
            shipment.PrinterSettings = lp.Printers;
            var options = new FilePrintOptions();
            options.Shipment = shipment;
            options.Reply = reply;
            options.ShipDate = lp.ShipDate;
            options.Reprint = true;
            string filename = lp.ShipDate.ToString("MMddyy") + lp.TrackingNumber;
            options.Filenames.Add(filename);
            // Loaded here because the reprint path skips the ship-time loader. No network-folder
            // check is made.
            LoadFilePrintingService();
            FilePrintStatus fileStatus = _FilePrintService.PrintLabelFile(options);
            var returnReply = new LabelReprintReply();
            var message = new PriraVik.BusinessObjects.Shipping.Message();
            message.Text = fileStatus.Message;
            returnReply.TrackingNumber.Number = lp.TrackingNumber;
            returnReply.Messages.Add(message);
            // Error is derived from the status message rather than Status, so any non-empty
            // message, even from a successful print, marks the reply as an error.
            returnReply.Error = fileStatus.Message != "" ? true : false;
            return returnReply;
        }

        /// <summary>
        /// Scans the package weights. It tracks the largest weight, lets any package of 150 or more
        /// mark freight and stop the scan, and lets any package under 1 clear
        /// packageLessThanOnePound. isInternational stays true only when the recipient country is
        /// exactly US, and the four branches below are keyed on that flag and freight.
        /// </summary>
        private List<ServiceType> GetServices(Shipment s)
        {
            var m = new List<ServiceType>();
            var isFreight = false;
            var isInternational = true;
            var packageLessThanOnePound = true;
            double largestPackageWeight = 0;

            foreach (var package in s.Packages)
            {
                if (package.Weight > largestPackageWeight)
                {
                    largestPackageWeight = package.Weight;
                }
                if (package.Weight >= 150)
                {
                    isFreight = true;
                    break;
                }
                if (package.Weight < 1) // if package less than one pound it is not eligible for smart post
                {
                    packageLessThanOnePound = false;
                }
            }
            if (s.Recipient.Country != "US")
            {
                isInternational = false;
            }
            // US recipient with freight weight: seven freight services, without the parcel
            // services.
            if (isInternational && isFreight)
            {
                m.Add(ServiceType.PriraVikFreightPriority);
                m.Add(ServiceType.PriraVikFreightEconomy);
                m.Add(ServiceType.PriraVikFreight);
                m.Add(ServiceType.FirstOvernightFreight);
                m.Add(ServiceType.OneDayFreight);
                m.Add(ServiceType.TwoDayFreight);
                m.Add(ServiceType.ThreeDayFreight);
            }
            else if (isInternational && !isFreight)
            {
                m.Add(ServiceType.TwoDay);
                m.Add(ServiceType.PriorityOvernight);
                m.Add(ServiceType.TwoDayAM);
                m.Add(ServiceType.FirstOvernight);
                m.Add(ServiceType.ExpressSaver);
                // Ground is left out only for a residential recipient whose largest package is 70
                // or less and who has no COD. Example: residential, 50, no COD gives HomeDelivery
                // but not Ground. Residential, 80, no COD gives Ground only, and any COD shipment
                // gets Ground without HomeDelivery.
                if (!(s.Recipient.Residential && largestPackageWeight <= 70) || s.SpecialService.COD.IsEnabled)
                {
                    m.Add(ServiceType.Ground);
                }
                if (!s.SpecialService.COD.IsEnabled && largestPackageWeight <= 70)
                {
                    m.Add(ServiceType.HomeDelivery);
                }
                // packageLessThanOnePound is true when no package weighs under 1, and then
                // ParcelSelect is offered. Any package under 1 gives ParcelPost instead.
                if (packageLessThanOnePound == true)
                    m.Add(ServiceType.SmartPostParcelSelect);
                else
                    m.Add(ServiceType.SmartPostParcelPost);
            }
            else if (!isInternational && isFreight)
            {
                // A non-US recipient with freight weight gets only the two international freight
                // services.
                m.Add(ServiceType.InternationalEconomyFreight);
                m.Add(ServiceType.InternationalPriorityFreight);
            }
            else if (!isInternational && !isFreight)
            {
                m.Add(ServiceType.InternationalPriorityDirectDistribution);
                m.Add(ServiceType.InternationalFirst);
                m.Add(ServiceType.InternationalPriority);
                m.Add(ServiceType.InternationalEconomy);
                // CA, MX and PR recipients also get Ground and HomeDelivery, with no weight or COD
                // checks.
                if (s.Recipient.Country == "CA" || s.Recipient.Country == "MX" || s.Recipient.Country == "PR")
                {
                    m.Add(ServiceType.Ground);
                    m.Add(ServiceType.HomeDelivery);
                }
            }
            return m;
        }

        public ShipmentReply CreateReturn(Shipment s)
        {
            var reply = new ShipmentReply();
            // Same network-folder gate as CreateShipment, returning a one-message error reply
            // without shipping.
            if (s.PrinterSettings.LabelPrinter.FilePrintingEnabled)
            {
                LoadFilePrintingService();
                s.PrinterSettings.LabelPrinter.FSMSSaveFilePath = _FSMSLabelFileSavePath;
                if (!ResolveNetworkPaths())
                {
                    var message = new Message
                    {
                        Title = "Network Drive Connection Error",
                        MessageContents = "Unable to connect to the labels folder on " + (_socketServer != null ? _socketServer.ConnectedFSMS : null)
                    };
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    reply.Error = true;
                    PriraVik.BusinessObjects.Shipping.Message msg = new PriraVik.BusinessObjects.Shipping.Message();
                    msg.Text = "Network Drive Connection Error";
                    msg.PackageNumber = 1;
                    reply.Messages.Add(msg);
                    return reply;
                }
            }
            var os = new OpenShip(_container, _logger, _eventAggregator);
            // Special services are switched off for printed returns before shipping. Here LANNEVEL is
            // enabled for international or COD shipments regardless of batch or IPD settings,
            // unlike CreateShipment.
            s.SpecialService.IsEnabled = false;
            reply = os.Ship(s, ref _socketServer, null);
            if (!reply.Error)
            {
                var e = new AfterShipmentEventPayload { Shipment = s, Reply = reply };
                _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(e);
                if (s.PrinterSettings.LabelPrinter.FilePrintingEnabled)
                {
                    var fileStatus = new FilePrintStatus { Status = true, Message = "", Title = "" };
                    var options = new FilePrintOptions();
                    // Unlike CreateShipment, BatchGUID and the IPD facility code are not checked
                    // here, so any international or COD return is queued.
                    options.LANNEVELEnabled = (s.International.IsEnabled || s.SpecialService.COD.IsEnabled) ? true : false;
                    options.Shipment = s;
                    options.Reply = reply;
                    options.ShipDate = s.ShipDate;
                    options.ConfirmAfterShip = s.ConfirmShipmentAfterProcess;
                    // As in CreateShipment, a successful reply must hold at least one tracking
                    // number to name the label file.
                    string filename = s.ShipDate.ToString("MMddyy") + reply.TrackingNumber[0].Number;
                    options.Filenames.Add(filename);
                    if (reply.COD.ReturnTrackingNumber.Number != "")
                    {
                        filename = s.ShipDate.ToString("MMddyy") + reply.COD.ReturnTrackingNumber.Number;
                        options.Filenames.Add(filename);
                    }
                    if (s.LTL.IsEnabled)
                    {
                        options.NumberOfCopies = s.LTL.SpecialServices.AddressLabel.NumberOfCopies.Value;
                    }
                    fileStatus = _FilePrintService.PrintLabelFile(options);
                    if (!fileStatus.Status)
                    {
                        var message = new Message { Title = fileStatus.Title, MessageContents = fileStatus.Message };
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }
                }
            }
            return reply;
        }

        IUnityContainer IPrintedReturn.Container
        {
            get { return _container; }
        }

        ILogger IPrintedReturn.Logger
        {
            get { return _logger; }
        }

        IEventAggregator IPrintedReturn.EventAggregator
        {
            get { return _eventAggregator; }
        }

        /// <summary>
        /// The cast is needed because explicit interface members cannot be called on this directly.
        /// Close and delete for printed returns share the shipping engine's code and events.
        /// </summary>
        CloseReply IPrintedReturn.Close(CloseRequest request)
        {
            return ((IShippingEngine)this).Close(request);
        }

        DeleteReply IPrintedReturn.DeleteShipment(DeleteShipment shipment)
        {
            return ((IShippingEngine)this).DeleteShipment(shipment);
        }

        /// <summary>
        /// Replaces each package whose NumberOfPackages exceeds 1 with that many clones, each with
        /// a count of 1. The clones are inserted at the original position, so the package order is
        /// kept. Example: A, B with 3, C becomes A, B, B, B, C. The list is rewritten only after
        /// the scan because changing a List during foreach throws.
        /// </summary>
        public static void CheckNumberOfPackages(ref Shipment s)
        {
            var toRemove = new List<Package>();
            foreach (var package in s.Packages)
            {
                if (package.NumberOfPackages > 1)
                    toRemove.Add(package);
            }
            foreach (var package in toRemove)
            {
                // The index is read before removal so the clones land exactly where the original
                // was. Repeated inserts at that index push earlier clones to the right.
                int index = s.Packages.IndexOf(package);
                s.Packages.Remove(package);
                for (int i = 0; i < package.NumberOfPackages; i++)
                {
                    var newPackage = package.Clone();
                    newPackage.NumberOfPackages = 1;
                    s.Packages.Insert(index, newPackage);
                }
            }
        }

        #endregion Methods 

        #region IFilePrinting Members

        /// <summary>
        /// LANNEVEL flow: before confirmation the label filenames are only queued in the shared
        /// IMPSLabelFiles list, and nothing is printed. At confirmation, with ConfirmAfterShip set,
        /// the whole queued list is printed; otherwise only the filenames passed in are printed.
        /// Every path that prints clears the queue afterwards.
        /// </summary>
        FilePrintStatus IFilePrinting.PrintLabelFile(FilePrintOptions options)
        {
            var status = new FilePrintStatus { Status = true, Title = "", Message = "" };

            // The queue list comes from the container, so every engine instance sharing the
            // container shares one queue. Each add and clear takes a lock on it.
            IMPSLabelFiles mpstracking = _container.Resolve<IMPSLabelFiles>();
            // Printer settings are taken from options.Shipment, so every caller must supply a
            // shipment with PrinterSettings, even a bare one.
            Printer printer = options.Shipment.PrinterSettings;



            try
            {
                if (options.LANNEVELEnabled)
                {
                    // At ship time, names are only queued and status stays true. Nothing is
                    // printed until a later call with ConfirmShipment set.
                    if (!options.ConfirmShipment)
                    {
                        foreach (var filename in options.Filenames)
                        {
                            lock (mpstracking)
                            {
                                mpstracking.TrackingNumbers.Add(filename);
                            }
                            // With custom labels on, the shipment and reply are serialized next to
                            // the queued name in the local labels folder. PrintLabel later
                            // restores them for that file and deletes the copies.
                            if (printer.LabelPrinter.CustomLabelEnabled)
                            {
                                var filepath = Paths.LabelsPath + "\\" + filename;
                                SerializationMethods.SerializeObject(options.Shipment, filepath + "Shipment.XML");
                                SerializationMethods.SerializeObject(options.Reply, filepath + "Reply.XML");
                            }
                        }
                        status.Status = true;
                    }
                    else
                    {
                        if (options.ConfirmAfterShip) // printing at confirmation
                        {
                            // Worked case: two names queued at ship time plus one COD name passed
                            // at confirmation gives three files printed, after which the queue is
                            // cleared.
                            if (options.Filenames.Count > 0)
                            {
                                foreach (var filename in options.Filenames)
                                {
                                    lock (mpstracking)
                                    {
                                        mpstracking.TrackingNumbers.Add(filename);
                                    }
                                }
                            }
                            status = PrintLabel(mpstracking.TrackingNumbers, options.Shipment, options.Reply,
                                                options.NumberOfCopies);
                        }
                        else
                        {
                            // Without ConfirmAfterShip, only the passed names print, for example
                            // those from GetLANNEVELFilenames. Anything already queued is
                            // discarded by the clear below.
                            status = PrintLabel(options.Filenames, options.Shipment, options.Reply,
                                                options.NumberOfCopies);
                        }
                        lock (mpstracking)
                        {
                            mpstracking.Clear();
                        }
                    }
                }
                else
                {
                    // Immediate printing passes Reprint through and also clears the queue, which
                    // drops any names queued by earlier LANNEVEL calls.
                    status = PrintLabel(options.Filenames, options.Shipment, options.Reply, options.NumberOfCopies,
                                        options.Reprint);
                    lock (mpstracking)
                    {
                        mpstracking.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception becomes a failed status carrying its message. Callers decide
                // whether to display it.
                _logger.Log(e.Message, "FSMS File Printing", Priority.High, 0, TraceEventType.Information);
                status.Status = false;
                status.Title = "Label File Printing Error";
                status.Message = e.Message;
            }

            return status;
        }

        /// <summary>
        /// For each filename it builds the path in the FSMS folder, or in the local backup on
        /// reprint, and adds the label type's extension unless the name starts with Batch. An
        /// integration wizard may then adjust the path or veto printing, a backup copy is saved,
        /// and the method waits for the file before printing. The first failure returns at once, so
        /// later files in the list are not printed.
        /// </summary>
        private FilePrintStatus PrintLabel(List<string> filenames, Shipment shipment, ShipmentReply reply, int count = 1,
                                           bool reprint = false)
        {
            Printer printer = shipment.PrinterSettings;
            string backupPath = printer.LabelPrinter.LocalSaveFilePath;
            string filePath = printer.LabelPrinter.FSMSSaveFilePath;
            var status = new FilePrintStatus { Status = true, Title = "", Message = "" };
            
            // The FSMS folder is created when missing, except on reprint. If creation fails, the
            // method stops before handling any file.
            if (!Directory.Exists(filePath) && !reprint)
            {
                try
                {
                    Directory.CreateDirectory(filePath);
                }
                catch (Exception e)
                {
                    status.Status = false;
                    status.Title = "Label File Printing Error";
                    status.Message = "Unable to create the label directory: " + filePath + "\nError: " + e.Message;
                    return status;
                }
            }
            foreach (var filename in filenames)
            {
                // The print service and a new PrintDocument are resolved per file, so each label
                // is a separate print job.
                IPrintDocumentService print = _container.Resolve<IPrintDocumentService>();
                var doc = new PrintDocument();
                string fullFilename = "";
                // local is where PrintLabelFile saved the XML copies for a queued name, under the
                // application's labels folder.
                string local = Paths.LabelsPath + "\\" + filename;
                if ((reprint && backupPath != "" &&
                     printer.LabelPrinter.PrintOrSaveType != PrintSaveType.SavetoPrinterUNCOnly))
                {
                    fullFilename = backupPath + "\\" + filename;
                }
                else
                {
                    fullFilename = filePath + "\\" + filename;
                    // Saved XML copies from the LANNEVEL queue take the place of the shipment and reply
                    // passed in for this file and are then deleted. The replaced values also carry
                    // over to the later filenames in the same loop.
                    if (File.Exists(local + "Shipment.XML"))
                    {
                        shipment = (Shipment)SerializationMethods.DeserializeObject(local + "Shipment.XML", typeof(Shipment));
                        File.Delete(local + "Shipment.XML");
                    }
                    if (File.Exists(local + "Reply.XML"))
                    {
                        reply = (ShipmentReply)SerializationMethods.DeserializeObject(local + "Reply.XML", typeof(ShipmentReply));
                        File.Delete(local + "Reply.XML");
                    }
                }

                // Example: label type PDF4x6 turns MMddyyT into MMddyyT.46P. Names starting with
                // Batch keep their own extension.
                if (!filename.StartsWith("Batch"))
                {
                    fullFilename += GetLabelFileExtension(printer.LabelPrinter.LabelType);
                }

                IShippingIntegrationBeforeLabelFilePrint bfile = null;
                var si = _container.Resolve<ISelectedIntegration>();
                bool canPrint = true;

                // Only a wizard integration that implements
                // IShippingIntegrationBeforeLabelFilePrint is called. It may rewrite fullFilename
                // or set canPrint false, and any exception it throws aborts the remaining files.
                if (si != null)
                {
                    if (si.IsWizard)
                    {
                        try
                        {
                            var siwizard = _container.Resolve<IShippingIntegrationWizard>();
                            if (siwizard is IShippingIntegrationBeforeLabelFilePrint)
                            {
                                bfile = (IShippingIntegrationBeforeLabelFilePrint) siwizard;
                                bfile.BeforeLabelFilePrint(shipment, reply, ref fullFilename, ref canPrint);
                            }
                        }
                        catch (Exception e)
                        {
                            status.Status = false;
                            status.Title = "Before Label File Print Error";
                            // Substring(6) drops the six-character MMddyy prefix, so the message
                            // shows the tracking number.
                            status.Message = "Unable to print the label for tracking #: " + filename.Substring(6) +
                                             "\n" + e.Message;
                            return status;
                        }
                    }
                }

                //save file first
                if (!reprint && backupPath != "" &&
                    printer.LabelPrinter.PrintOrSaveType != PrintSaveType.SavetoPrinterUNCOnly)
                {
                    // Backup copy: waits in 50 ms steps, up to FilePrintTimeoutInSeconds, for the
                    // file to appear, then copies it under the same name. Any error, including an
                    // existing target, is caught and printing still proceeds.
                    try
                    {
                        if (!Directory.Exists(backupPath)) Directory.CreateDirectory(backupPath);
                        DateTime waitStart = DateTime.Now;
                        while (!File.Exists(fullFilename) && DateTime.Now.Subtract(waitStart).TotalSeconds < printer.LabelPrinter.FilePrintTimeoutInSeconds) Thread.Sleep(50);
                        if (File.Exists(fullFilename)) File.Copy(fullFilename, backupPath + "\\" + Path.GetFileName(fullFilename));
                    }
                    catch
                    {
                    }
                }
                // Printing is skipped when the wizard vetoed it or the save type is network path
                // only. Such a file still counts as handled.
                if (canPrint && printer.LabelPrinter.PrintOrSaveType != PrintSaveType.SavetoNetworkPathOnly)
                {
                    try
                    {
                        doc.FileName = fullFilename;
                        doc.Copies = count;
                        doc.PrinterName = printer.LabelPrinter.QueueName;
                        doc.PrinterUNC = printer.LabelPrinter.PrinterUNC;
                        doc.DocumentType = GetDocumentType(printer.LabelPrinter.LabelType);
                        DateTime before = DateTime.Now;
                        // Elapsed time is measured before each 50 ms sleep and compared with the
                        // timeout. The timeout is FilePrintTimeoutInSeconds normally and 0 on
                        // reprint. Example: a 10-second timeout allows about 200 polls, while a
                        // reprint gives up after the first sleep.
                        while (!File.Exists(fullFilename))
                        {
                            DateTime after = DateTime.Now;
                            TimeSpan elapsedTime = after.Subtract(before);
                            Thread.Sleep(50);
                            int timout = 0;
                            if (!reprint) timout = printer.LabelPrinter.FilePrintTimeoutInSeconds;
                            if (elapsedTime.TotalSeconds >= timout)
                            {
                                status.Status = false;
                                status.Title = "Label Print Error";
                                status.Message = "Unable to find the label for tracking #: " + filename.Substring(6);
                                return status;
                            }
                        }
                        print.Print(doc);
                    }
                    catch (Exception e)
                    {
                        status.Status = false;
                        status.Title = "Label Print Error";
                        // The printer object is added to the message through its string
                        // conversion.
                        status.Message = "Unable to print the label for tracking #: " + filename.Substring(6) +
                                         " Please check your printer: " + printer + "\n" + e.Message;
                        return status;
                    }
                }
            }
            return status;
        }
        #endregion

        /// <summary>
        /// With createChild.FSMS set, a separate SocketServer is built for that server without the
        /// secondary flag, so _socketServer stays on the primary. Otherwise the shared socket is
        /// used. On success, ChildMeterCreated carries the sender and the new meter number.
        /// </summary>
        public ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration createChild)
        {
            var reply = new ChildMeterRegistrationReply();
            var os = new OpenShip(_container, _logger, _eventAggregator);

            //Check if we need to create child meter on the secondary server
            if (createChild.FSMS != null)
            {
                var fsmsdev = new FSMSServer
                {
                    IP = createChild.FSMS.Address,
                    Port = createChild.FSMS.Port,
                    Default = true,
                    TimeoutInMilliSeconds = createChild.FSMS.TimeOutInMilliSeconds,
                    TimeoutInSeconds = createChild.FSMS.TimeOutInSeconds
                };

                var _tempSocketServer = new SocketServer(_container, _logger, _eventAggregator, fsmsdev, false); // here we need to make sure we do not overwrite the primary server socket details

                reply = os.CreateChildMeter(createChild, ref _tempSocketServer);
            }
            else
            {            
                reply = os.CreateChildMeter(createChild, ref _socketServer);
            }

            if (!reply.Error)
            {
                var createdPayload = new ChildMeterCreatedPayload();
                createdPayload.Sender = createChild.Sender;
                createdPayload.MeterNumber = reply.MeterNumber;
                _eventAggregator.GetEvent<ChildMeterCreated>().Publish(createdPayload);
            }
            return reply;
        }

        /// <summary>
        /// Maps each label type to the extension appended to label filenames, for example Zebra488
        /// to .488 and DIB4x6 to .46D. Unlisted types get no extension, and PrintLabel then waits
        /// for the bare name.
        /// </summary>
        private string GetLabelFileExtension(LabelTypes labelType)
        {
            string extension = "";
            switch (labelType)
            {
                case LabelTypes.DIB:
                    extension = ".DIB";
                    break;
                case LabelTypes.DIB3_5x5:
                    extension = ".4QD";
                    break;
                case LabelTypes.DIB4x6:
                    extension = ".46D";
                    break;
                case LabelTypes.DIB4x8:
                    extension = ".48D";
                    break;
                case LabelTypes.DIB4x9:
                    extension = ".49D";
                    break;
                case LabelTypes.Eltron199:
                    extension = ".199";
                    break;
                case LabelTypes.Eltron299:
                    extension = ".299";
                    break;
                case LabelTypes.Eltron399:
                    extension = ".399";
                    break;
                case LabelTypes.Eltron499:
                    extension = ".499";
                    break;
                case LabelTypes.PDF:
                    extension = ".PDF";
                    break;
                case LabelTypes.PDF3_5x5:
                    extension = ".4QP";
                    break;
                case LabelTypes.PDF4x6:
                    extension = ".46P";
                    break;
                case LabelTypes.PDF4x8:
                    extension = ".48P";
                    break;
                case LabelTypes.PDF4x9:
                    extension = ".49P";
                    break;
                case LabelTypes.PNG:
                    extension = ".PNG";
                    break;
                case LabelTypes.PNG3_5x5:
                    extension = ".4QL";
                    break;
                case LabelTypes.PNG4x6:
                    extension = ".46L";
                    break;
                case LabelTypes.PNG4x8:
                    extension = ".48L";
                    break;
                case LabelTypes.PNG4x9:
                    extension = ".49L";
                    break;
                case LabelTypes.Zebra188:
                    extension = ".188";
                    break;
                case LabelTypes.Zebra288:
                    extension = ".288";
                    break;
                case LabelTypes.Zebra388:
                    extension = ".388";
                    break;
                case LabelTypes.Zebra488:
                    extension = ".488";
                    break;
                default:
                    extension = "";
                    break;
            }
            return extension;
        }

        /// <summary>
        /// Groups label types by family for the print service. All Eltron types map to Label299,
        /// and any unlisted type falls back to Zpl, the same as the Zebra types.
        /// </summary>
        private PrintDocumentType GetDocumentType(LabelTypes labelType)
        {
            PrintDocumentType type = PrintDocumentType.NotSet;
            switch (labelType)
            {
                case LabelTypes.DIB:
                case LabelTypes.DIB3_5x5:
                case LabelTypes.DIB4x6:
                case LabelTypes.DIB4x8:
                case LabelTypes.DIB4x9:
                    type = PrintDocumentType.DibFile;
                    break;
                case LabelTypes.Eltron199:
                case LabelTypes.Eltron299:
                case LabelTypes.Eltron399:
                case LabelTypes.Eltron499:
                    type = PrintDocumentType.Label299;
                    break;
                case LabelTypes.PDF:
                case LabelTypes.PDF3_5x5:
                case LabelTypes.PDF4x6:
                case LabelTypes.PDF4x8:
                case LabelTypes.PDF4x9:
                    type = PrintDocumentType.PdfFile;
                    break;
                case LabelTypes.PNG:
                case LabelTypes.PNG3_5x5:
                case LabelTypes.PNG4x6:
                case LabelTypes.PNG4x8:
                case LabelTypes.PNG4x9:
                    type = PrintDocumentType.PngFile;
                    break;
                case LabelTypes.Zebra188:
                case LabelTypes.Zebra288:
                case LabelTypes.Zebra388:
                case LabelTypes.Zebra488:
                    type = PrintDocumentType.Zpl;
                    break;
                default:
                    type = PrintDocumentType.Zpl;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Deletes, on a background worker, files in the FSMS label folder whose creation time is
        /// more than the given number of days old, compared in UTC. The method returns at once.
        /// Exceptions, such as from an empty or unreachable path, are caught inside the worker, so
        /// the caller receives no result.
        /// </summary>
        public void DeleteLabelFiles(int days = 2)
        {
            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (s, args) =>
                                 {
                                     try
                                     {
                                         var directory = new DirectoryInfo(_FSMSLabelFileSavePath);
                                         FileInfo[] files = directory.GetFiles("*.*");
                                         foreach (FileInfo fileInfo in files)
                                         {
                                             if ((DateTime.UtcNow - fileInfo.CreationTimeUtc) > TimeSpan.FromDays(days))
                                             {
                                                 File.Delete(fileInfo.FullName);
                                             }
                                         }
                                     }
                                     catch (Exception e)
                                     {
                                         var message = e.Message;
                                     }
                                 };
            worker.RunWorkerAsync();
        }



        /// <summary>
        /// Registers a child meter for a clone of the sender on the given server, going through
        /// CreateChildMeter, which uses a temporary socket when Server is non-null. The first reply
        /// message becomes the message text. An empty message list throws, and the catch reports it
        /// as a failed registration.
        /// </summary>
        public FSMSMeterReply RequestChildMeter(PriraVik.BusinessObjects.FSMSServer Server, Sender sender) // Secondary server 
        {
            var reply = new FSMSMeterReply();

            try
            {
                var createChild = new ChildMeterRegistration();
                createChild.Sender = sender.CloneObject();
                createChild.FSMS = Server;

                var returnReply = CreateChildMeter(createChild);

                reply.Sender = sender;
                reply.MeterNumber = returnReply.MeterNumber;
                reply.Server = Server;
                reply.Error = returnReply.Error;
                reply.Message = returnReply.Messages[0].Text;
            }
            catch(Exception ex)
            {
                reply.Error = true;
                reply.Message = "Child Meter Registration Failed. \n Error: " + ex.Message;
            }
            return reply;
        }

       
    }
}

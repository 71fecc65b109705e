using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Shipping.WebServices.Labels.WebServicesConversion;
using Unity;
using WebClose = PriraVik.Shipping.WebServices.Labels.WebClose;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;
using WebUpload = PriraVik.Shipping.WebServices.Labels.WebUpload;

namespace PriraVik.Shipping.WebServices.Labels
{
    /// <summary>
    /// The web services shipping engine (IShippingEngine, IPrintedReturn). ShipmentConversion builds
    /// the ship, delete, close and upload requests and reads their replies; this class sends them to
    /// the carrier's services at the endpoint of the sender's web services account, prints the
    /// label and report files the conversion saves, and announces a good ship (AfterShipmentEventEvent).
    /// </summary>
    public class Ship : IShippingEngine, IPrintedReturn
    {
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;
        private readonly IEventAggregator _eventAggregator;

        public Ship(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;
            WebServiceSettings = new WSSettings();
            Instance = this;
        }

        /// <summary>
        /// The engine created last; ShipmentConversion uploads the customer images through it while it
        /// builds a request.
        /// </summary>
        public static Ship Instance { get; private set; }

        public WSSettings WebServiceSettings { get; set; }
        public IUnityContainer Container => _container;
        public ILogger Logger => _logger;
        public IEventAggregator EventAggregator => _eventAggregator;

        public bool IPDSupported => false;
        public bool InternationalSupported => true;
        public bool SmartPostSupported => true;
        public bool OpenShippingSupported => false;
        public bool PreassignedTrackingNumbersSupported => false;
        public bool CloseAllMetersSupported => false;

        [Obsolete]
        public List<ServiceType> AllowedServices(string originCountryCode, string destinationCountryCode, bool Residential)
        {
            return Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Where(k => k != ServiceType.NONE && k != ServiceType.AllServices).Distinct().ToList();
        }

        [Obsolete]
        public List<PackageTypes> AllowedPackageTypes(ServiceType service)
        {
            return Enum.GetValues(typeof(PackageTypes)).Cast<PackageTypes>().Where(k => k != PackageTypes.NONE).Distinct().ToList();
        }

        [Obsolete]
        public List<SpecialServiceTypes> AllowedSpecialServices(ServiceType service, string orignCountry, string destinationCountry)
        {
            return Enum.GetValues(typeof(SpecialServiceTypes)).Cast<SpecialServiceTypes>().Where(k => k != SpecialServiceTypes.NONE).ToList();
        }

        /// <summary>
        /// The web services need no network label folders.
        /// </summary>
        public bool ResolveNetworkPaths()
        {
            return true;
        }

        public ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null)
        {
            return ProcessShipment(s, false, () => ShipmentConversion.MapToWebShipment(s, 1, _container.Resolve<ICurrentSender>().CurrentSender));
        }

        /// <summary>
        /// Adds a package to a multi-piece shipment: the request carries the package's sequence number
        /// and the master tracking number of the first package.
        /// </summary>
        public ShipmentReply AddPackage(Shipment shipment, string openShipmentID, int packageNumber, string MasterTrackingNumber)
        {
            return ProcessShipment(shipment, true, () =>
            {
                WebShip.RequestedShipment requested = ShipmentConversion.MapToWebShipment(shipment, packageNumber, _container.Resolve<ICurrentSender>().CurrentSender);
                requested.MasterTrackingId = new WebShip.TrackingId { TrackingNumber = MasterTrackingNumber };
                return requested;
            });
        }

        public ShipmentReply CreateReturn(Shipment s)
        {
            return ProcessShipment(s, false, () => ShipmentConversion.MapToWebShipmentReturn(s, 1, _container));
        }

        /// <summary>
        /// Creates a return whose request the caller completes before it is sent, such as a return
        /// label that the carrier e-mails.
        /// </summary>
        public ShipmentReply CreateReturn(Shipment s, Action<WebShip.RequestedShipment> complete)
        {
            return ProcessShipment(s, false, () =>
            {
                WebShip.RequestedShipment requested = ShipmentConversion.MapToWebShipmentReturn(s, 1, _container);
                complete(requested);
                return requested;
            });
        }

        public DeleteReply DeleteShipment(DeleteShipment shipment)
        {
            try
            {
                WebServicesAccount account = GetAccount(shipment.AccountNumber);
                Conversion conversion = new Conversion(_container);
                WebShip.DeleteShipmentRequest request = new WebShip.DeleteShipmentRequest();
                request.ClientDetail = conversion.ClientDetail(account);
                request.WebAuthenticationDetail = conversion.AuthenticationDetailShip(account);
                request.TransactionDetail = conversion.TransactionDetailShip(shipment.OpenShipID);
                request.Version = new WebShip.VersionId();
                ShipmentConversion.MapToWebShipmentDelete(shipment, ref request);

                WebShip.ShipmentReply reply;
                using (WebShip.ShipPortTypeClient client = new WebShip.ShipPortTypeClient(Binding(), account.Endpoint))
                {
                    reply = client.deleteShipment(request);
                }
                return ShipmentConversion.MapToDeleteShipmentReply(this, shipment, false, reply);
            }
            catch (Exception ex)
            {
                DeleteReply error = new DeleteReply();
                error.Error = true;
                error.Messages.Add(Error(ex));
                return error;
            }
        }

        /// <summary>
        /// Closes the ground or SmartPost day for the account in the request; the other carriers
        /// need no close with the web services.
        /// </summary>
        public CloseReply Close(CloseRequest request)
        {
            try
            {
                WebServicesAccount account = GetAccount(request.AccountNumbers);
                Conversion conversion = new Conversion(_container);
                using (WebClose.ClosePortTypeClient client = new WebClose.ClosePortTypeClient(Binding(), account.Endpoint))
                {
                    if (request.Carrier == CloseCarriers.SmartPost)
                    {
                        WebClose.SmartPostCloseRequest smartPost = new WebClose.SmartPostCloseRequest();
                        smartPost.ClientDetail = new WebClose.ClientDetail { AccountNumber = account.AccountNumber, MeterNumber = account.Meter };
                        smartPost.WebAuthenticationDetail = conversion.AuthenticationDetailClose(account);
                        smartPost.TransactionDetail = conversion.TransactionDetailClose();
                        smartPost.Version = new WebClose.VersionId();
                        return ShipmentConversion.MapToSmartPostCloseReply(this, client.smartPostClose(smartPost));
                    }

                    WebClose.GroundCloseRequest ground = new WebClose.GroundCloseRequest();
                    ground.ClientDetail = new WebClose.ClientDetail { AccountNumber = account.AccountNumber, MeterNumber = account.Meter };
                    ground.WebAuthenticationDetail = conversion.AuthenticationDetailClose(account);
                    ground.TransactionDetail = conversion.TransactionDetailClose();
                    ground.Version = new WebClose.VersionId();
                    ground.TimeUpToWhichShipmentsAreToBeClosed = DateTime.Now;
                    return ShipmentConversion.MapToGroundCloseReply(this, client.groundClose(ground));
                }
            }
            catch (Exception ex)
            {
                CloseReply error = new CloseReply();
                error.Error = true;
                error.Messages.Add(Error(ex));
                return error;
            }
        }

        /// <summary>
        /// Uploads the letterhead and signature images that the commercial invoice uses.
        /// </summary>
        public WebUpload.UploadImageReply UploadImages(Shipment shipment, UploadImage[] images)
        {
            WebServicesAccount account = GetAccount(shipment.Sender.AccountNumber);
            Conversion conversion = new Conversion(_container);
            WebUpload.UploadImagesRequest request = new WebUpload.UploadImagesRequest();
            request.WebAuthenticationDetail = conversion.AuthenticationDetailUpload(account);
            request.ClientDetail = new WebUpload.ClientDetail { AccountNumber = account.AccountNumber, MeterNumber = account.Meter };
            request.TransactionDetail = conversion.TransactionDetailUpload(shipment.ID);
            request.Version = new WebUpload.VersionId();
            request.Images = images.Select(k => new WebUpload.ImageDetail { Id = k.ImageId.Value, IdSpecified = k.ImageIDSet, Image = k.Image }).ToArray();

            using (WebUpload.UploadDocumentPortTypeClient client = new WebUpload.UploadDocumentPortTypeClient(Binding(), account.Endpoint))
            {
                return ShipmentConversion.MapToUploadImageReply(shipment, images, client.uploadImages(request));
            }
        }

        /// <summary>
        /// Prints a label file the conversion saved, on the shipment's label printer.
        /// </summary>
        public void PrintLabel(Shipment shipment, ShipmentReply reply, string fileName)
        {
            BusinessObjects.Shipping.LabelPrinter printer = shipment.PrinterSettings.LabelPrinter;
            if (printer.PrintOrSaveType != BusinessObjects.Enums.PrintSaveType.Print && printer.PrintOrSaveType != BusinessObjects.Enums.PrintSaveType.PrintAndSave)
            {
                return;
            }

            PrintDocument document = new PrintDocument();
            document.FileName = fileName;
            document.Copies = 1;
            document.PrinterName = printer.QueueName;
            document.PrinterUNC = printer.PrinterUNC;
            document.DocumentType = DocumentType(printer.LabelType.ToWebImageType());
            _container.Resolve<IPrintDocumentService>().Print(document);
        }

        /// <summary>
        /// Prints a report file (a PDF document) on the bill of lading, dangerous goods or report
        /// printer.
        /// </summary>
        public void PrintReport(Printer printer, string fileName, int copies, bool billOfLading, bool dangerousGoods)
        {
            PrintDocument document = new PrintDocument();
            document.FileName = fileName;
            document.Copies = copies;
            document.DocumentType = PrintDocumentType.PDF;
            if (billOfLading)
            {
                document.PrinterName = printer.BOLPrinter.QueueName;
                document.PrinterUNC = printer.BOLPrinter.PrinterUNC;
            }
            else if (dangerousGoods)
            {
                document.PrinterName = printer.DGHazReportPrinter.QueueName;
                document.PrinterUNC = printer.DGHazReportPrinter.PrinterUNC;
            }
            else
            {
                document.PrinterName = printer.ReportPrinter.QueueName;
                document.PrinterUNC = printer.ReportPrinter.PrinterUNC;
            }
            _container.Resolve<IPrintDocumentService>().Print(document);
        }

        public TrackingNumberReply PreassignTrackingNumber(TrackingNumberRequest a)
        {
            return NotSupported(new TrackingNumberReply(), "Preassigned tracking numbers");
        }

        public ShipmentReply ConfirmShipment(ConfirmShipment confirmData)
        {
            return NotSupported(new ShipmentReply(), "Open shipping");
        }

        public IPDReply CreateIPDShipment(IPD ipd)
        {
            return NotSupported(new IPDReply(), "IPD");
        }

        public IPDReply ConfirmIPDShipment(IPD ipd)
        {
            return NotSupported(new IPDReply(), "IPD");
        }

        public IPDReply DeleteIPDShipment(IPD ipd)
        {
            return NotSupported(new IPDReply(), "IPD");
        }

        public LabelReprintReply LabelReprint(LabelReprint labelReprint)
        {
            return NotSupported(new LabelReprintReply(), "Label reprint");
        }

        public ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration createChild)
        {
            return NotSupported(new ChildMeterRegistrationReply(), "Child meters");
        }

        private ShipmentReply ProcessShipment(Shipment s, bool isChild, Func<WebShip.RequestedShipment> requestedShipment)
        {
            try
            {
                WebServicesAccount account = GetAccount(s.Sender.AccountNumber);
                Conversion conversion = new Conversion(_container);
                WebShip.ProcessShipmentRequest request = new WebShip.ProcessShipmentRequest();
                request.ClientDetail = conversion.ClientDetail(account);
                request.WebAuthenticationDetail = conversion.AuthenticationDetailShip(account);
                request.TransactionDetail = conversion.TransactionDetailShip(s.ID);
                request.Version = new WebShip.VersionId();
                request.RequestedShipment = requestedShipment();

                WebShip.ProcessShipmentReply reply;
                using (WebShip.ShipPortTypeClient client = new WebShip.ShipPortTypeClient(Binding(), account.Endpoint))
                {
                    reply = client.processShipment(request);
                }
                ShipmentReply shipped = ShipmentConversion.MapToShippingReply(this, s, isChild, request, reply);
                // As the other engines do, a good ship is announced: the shipping screen takes the
                // tracking numbers from it and the shipping database writes the history.
                if (!shipped.Error)
                    _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(new AfterShipmentEventPayload { Shipment = s, Reply = shipped });
                return shipped;
            }
            catch (Exception ex)
            {
                ShipmentReply error = new ShipmentReply();
                error.Error = true;
                error.Messages.Add(Error(ex));
                return error;
            }
        }

        private WebServicesAccount GetAccount(string accountNumber)
        {
            return Client.Infrastructure.Transaction.WebServices.GetAccount(_container, accountNumber);
        }

        /// <summary>
        /// An HTTPS binding with the proxy, message size and time-out of the web service settings.
        /// </summary>
        private BasicHttpsBinding Binding()
        {
            BasicHttpsBinding binding = new BasicHttpsBinding();
            if (WebServiceSettings != null)
            {
                if (WebServiceSettings.ProxyEnabled)
                {
                    binding.UseDefaultWebProxy = true;
                    System.Net.WebRequest.DefaultWebProxy = WebServiceSettings.Proxy;
                }
                binding.MaxReceivedMessageSize = WebServiceSettings.MaxLength;
                binding.ReceiveTimeout = WebServiceSettings.RecieveTimeOut;
            }
            return binding;
        }

        private static PrintDocumentType DocumentType(WebShip.ShippingDocumentImageType imageType)
        {
            switch (imageType)
            {
                case WebShip.ShippingDocumentImageType.PDF:
                    return PrintDocumentType.PDF;
                case WebShip.ShippingDocumentImageType.PNG:
                    return PrintDocumentType.Image;
                case WebShip.ShippingDocumentImageType.EPL2:
                    return PrintDocumentType.EPL;
                default:
                    return PrintDocumentType.ZPL;
            }
        }

        private Message Error(Exception ex)
        {
            _logger.Log(ex.Message, "Web Services Shipping", Priority.High, 0, TraceEventType.Error);
            return new Message { Code = "ERROR", Text = ex.Message };
        }

        private static T NotSupported<T>(T reply, string what)
        {
            dynamic r = reply;
            r.Error = true;
            r.Messages.Add(new Message { Code = "NOT SUPPORTED", Text = what + " is not supported by the web services shipping engine." });
            return reply;
        }
    }
}

/*
 * Rates a shipment through a pricing service. The constructor resolves a request builder, a
 * pricing API manager and configuration from the container, then loads the pricing credentials and
 * passes them to the API manager. RateShipment opens a status dialog keyed by a new GUID, sends
 * the built request, copies the parsed rates onto the shipment, publishes a transaction event and
 * closes the dialog. Failures come back as an error flag and message on the reply.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.Services;


namespace PELVAVIO.Shipping.ShippingProvider.Services
{


    public class Rate : ITNTRate
    {

        #region Properties

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
                private ILogger _Logger;
        private IPricingBuilder _RateBuilder;
        private ITNTPricingAPIManager _RateService;
        private ITNTConfigurationItems _Configuration;


        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
        }
        public ILogger Logger
        {
            get { return _Logger; }
        }
        
        
        #endregion

        #region Public Methods
          public RateReply RateShipment(Shipment shipment)
        {
            string processId = Guid.NewGuid().ToString();
            RateReply res = new RateReply();
            try
            {
                OpenStatus(Resources.RatingShipment, Resources.RatingShipment, processId);
                PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceRequest request = _RateBuilder.BuildPriceRequest(shipment);
                PELVAVIO.Shipping.BusinessObjects.Rate.Response.Document response = _RateService.GetPrice(request);
                // A null response leaves res as the empty new reply with no error and leaves the
                // shipment's rates untouched; only the dialog is closed.
                if (response != null)
                {
                    res = _RateBuilder.ParsePriceResponse(response);
                    // Writes the parsed rate, VAT, charges and arrival date into the shipment's
                    // Rating.Rates object, so the caller's shipment changes in place as well as
                    // the returned reply.
                    shipment.Rating.Rates.ShipmentRate = res.Rates.ShipmentRate;
                    shipment.Rating.Rates.VATCharge = res.Rates.VATCharge;
                    shipment.Rating.Rates.Charges = res.Rates.Charges;


                    shipment.Rating.Rates.EstimatedArrivalDate = res.Rates.EstimatedArrivalDate;



                    TransactionEventArgs args = new TransactionEventArgs();
                    // Reports one rating transaction of type Get to whatever subscribes to
                    // TransacationSentReceivedEvent.
                    args.ReportingServiceData.Count = 1;
                    args.ReportingServiceData.IsEnabled = true;
                    args.ReportingServiceData.ModuleName = "PELVAVIO Rating";
                    args.ReportingServiceData.Source = "PELVAVIO Rating";
                    args.Transacation = "";
                    args.TransacationSource = "PELVAVIO Rating";
                    args.TransacationType = TransacationType.Get;
                    _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(args);
                }
                CloseStatus(processId);
            }
            catch (Exception ex)
            {
                // After ParsePriceResponse has run, res is the parsed reply and the error is added
                // to it; before that it is the empty reply from the start.
                res.Error = true;
                PELVAVIOMessage msg = new PELVAVIOMessage(ex.Message, MessageType.Error);
                res.ReplyMessages.Add(msg);
                CloseStatus(processId);
            }
            return res;
        }


        #endregion
        #region Constructors

        public Rate(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Container = container;
            _EventAggregator = eventAggregator;
            _Logger = logger;
            // These resolves must come before LoadSettings, which reads through _Configuration,
            // and LoadSettings must come before the two setter calls, or empty credentials would
            // be sent.
            _RateBuilder = _Container.Resolve<IPricingBuilder>();
            _RateService = _Container.Resolve<ITNTPricingAPIManager>();
            _Configuration = _Container.Resolve<ITNTConfigurationItems>();
            LoadSettings();
            _RateService.SetUserName(_Rating_UserName);
            _RateService.SetPassword(_Rating_Password);
        }


        #endregion 


        #region Private Variables

        /// <summary>
        /// Field initializers run before the constructor body, so these empty strings are what
        /// remains if LoadSettings cannot read a value.
        /// </summary>
        private string _Rating_UserName = "";
        private string _Rating_Password = "";


        #endregion

        #region Private Methods

        private void LoadSettings()
        {
            try
            {
                System.Collections.Generic.IEnumerable<ITNTConfigurationItem> items = _Container.ResolveAll<ITNTConfigurationItem>();


                // FirstOrDefault returns null when no registered item has the key; item.Key then
                // throws, and the catch leaves the remaining credential empty while keeping a
                // username already read.
                ITNTConfigurationItem item = items.FirstOrDefault(n => n.Key == "PELVAVIO_20200612_PricingLoginUser");
                _Rating_UserName = _Configuration.GetValue(item.Key).ToString();

                item = items.FirstOrDefault(n => n.Key == "PELVAVIO_20200612_PricingPassword");
                _Rating_Password = _Configuration.GetValue(item.Key).ToString();


            }
            catch (Exception ex)
            {

            }
        }
        private void OpenStatus(string message, string title, string processID)
        {
            try
            {
                // Dispatcher.Invoke runs the publish on the UI thread and waits for it; failures
                // here are caught so rating continues without the dialog.
                Application.Current.Dispatcher.Invoke(new Action(() => { _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent() { JobGUID = processID, AllowCancel = false, Message = message, Title = title }); }));
            }
            catch (Exception ex)
            {
                string exception = ex.Message;
            }
        }
        private void CloseStatus(string processId)
        {
            // Uses the same GUID as OpenStatus, so the dialog opened for this rating is the one
            // closed.
            Application.Current.Dispatcher.Invoke(new Action(() => { _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processId }); }));
        }


        #endregion

    }

}

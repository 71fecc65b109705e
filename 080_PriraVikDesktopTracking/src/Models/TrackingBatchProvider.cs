using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// Runs one imported row of a tracking batch through the carrier's tracking services:
    /// a tracking number (BatchTrackRequest) or a reference (BatchTrackByReferneceRequest) is
    /// tracked, a SPOD row (BatchSPODRequest) is tracked and its SPOD saved under the run's
    /// SPOD folder, and a TrackingNotification is sent. The replies are the row's output.
    /// </summary>
    public class TrackingBatchProvider : IIntegrationBatchable
    {
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            IntegrationBatchReply result = new IntegrationBatchReply();
            result.BatchJobID = information.BatchID;
            result.InputObject = information.InputObject;
            if (information.RowIndex.HasValue) result.RowIndex = information.RowIndex.Value;
            result.OutputObjects = new List<object>();
            result.Message = "";

            try
            {
                ITransactionStore store = information.Container.Resolve<ITransactionStore>();
                if (store == null)
                    return Fail(result, "The Transaction Store is missing, please verify the module is in the framework.");

                object input = information.InputObject;
                if (input is TrackingNotification)
                {
                    ISendEmailAlert alert = (ISendEmailAlert)store.ResolveTransacationProvider(typeof(ISendEmailAlert));
                    if (alert == null) return Fail(result, Missing);
                    TrackingNotificationReply reply = alert.Notify((TrackingNotification)input, information.Container, information.Logger, information.EventAggregator, information.WebServiceSettings, information.BatchID);
                    result.OutputObjects.Add(reply);
                    result.Error = reply.Error;
                    result.Message = reply.Message;
                    return result;
                }

                TrackRequest request = ToRequest(input);
                if (request == null)
                    return Fail(result, input == null ? "No row to track." : input.GetType().ToString() + " is not supported by the tracking provider");

                ITrackShipment track = (ITrackShipment)store.ResolveTransacationProvider(typeof(ITrackShipment));
                if (track == null) return Fail(result, Missing);
                List<TrackReply> replies = track.Track(request, information.Container, information.Logger, information.EventAggregator, information.WebServiceSettings, information.BatchID);
                if (replies == null) replies = new List<TrackReply>();

                if (input is BatchSPODRequest)
                {
                    IDownloadSPOD spod = (IDownloadSPOD)store.ResolveTransacationProvider(typeof(IDownloadSPOD));
                    if (spod == null) return Fail(result, Missing);
                    BatchAdditionalSettings settings = information.AdditionalSettings as BatchAdditionalSettings;
                    foreach (TrackReply reply in replies)
                    {
                        if (reply.Error) continue;
                        SPODRequest spodRequest = new SPODRequest();
                        spodRequest.TrackingNumber = reply.TrackingNumber;
                        spodRequest.ShipDate = reply.ShipDate ?? ((BatchSPODRequest)input).ShipDate;
                        spodRequest.ShipmentAccountorSPODGroupNumber = ((BatchSPODRequest)input).AccountNumber;
                        spodRequest.UniqueIdentifier = reply.UniqueIdentifier;
                        SPODReply letter = spod.Download(spodRequest, information.Container, information.Logger, information.EventAggregator, information.WebServiceSettings, information.BatchID);
                        if (letter.Error || letter.Letter == null)
                        {
                            reply.Message = letter.Message;
                            continue;
                        }
                        if (settings != null && !string.IsNullOrEmpty(settings.SPODDownloadPath))
                        {
                            Directory.CreateDirectory(settings.SPODDownloadPath);
                            string file = Path.Combine(settings.SPODDownloadPath, reply.TrackingNumber + ".PDF");
                            File.WriteAllBytes(file, letter.Letter);
                            reply.SignatureProofOfDelivery.Path = file;
                        }
                    }
                }

                result.OutputObjects.Add(replies);
                result.Error = replies.Count == 0 || replies.TrueForAll(r => r.Error);
                result.Message = replies.Count == 0 ? "No tracking information returned." : replies[0].Message;
            }
            catch (Exception e)
            {
                return Fail(result, e.Message);
            }
            return result;
        }

        private const string Missing = "The tracking module is missing, please verify the module is in the framework.";

        private static IntegrationBatchReply Fail(IntegrationBatchReply result, string message)
        {
            result.Error = true;
            result.Message = message;
            return result;
        }

        /// <summary>
        /// The tracking request for a row: the number or reference, the account, and the ship date
        /// when the row gives one. Null for a row of another type.
        /// </summary>
        public static TrackRequest ToRequest(object input)
        {
            TrackRequest request = new TrackRequest();
            DateTime? shipDate = null;
            if (input is BatchTrackRequest)
            {
                BatchTrackRequest r = (BatchTrackRequest)input;
                request.Identifier = (r.TrackingNumber ?? "").Trim();
                request.ShipmentAccount = r.AccountNumber;
                shipDate = r.ShipDate;
            }
            else if (input is BatchSPODRequest)
            {
                BatchSPODRequest r = (BatchSPODRequest)input;
                request.Identifier = (r.TrackingNumber ?? "").Trim();
                request.ShipmentAccount = r.AccountNumber;
                shipDate = r.ShipDate;
            }
            else if (input is BatchTrackByReferneceRequest)
            {
                BatchTrackByReferneceRequest r = (BatchTrackByReferneceRequest)input;
                request.Identifier = (r.Reference ?? "").Trim();
                request.IdentifierType = TrackingTypes.CUSTOMER_REFERENCE;
                request.ShipmentAccount = r.AccountNumber;
                request.DetailScans = r.DetailScans;
                request.DayRange = r.DayRange;
                request.DestinationZip = r.PostalCode;
                request.DestinationCountry = r.CountryCode;
                request.DestinationAddressSupplied = !string.IsNullOrEmpty(r.PostalCode) && !string.IsNullOrEmpty(r.CountryCode);
                shipDate = r.ShipDate;
            }
            else
            {
                return null;
            }
            if (shipDate != null)
            {
                request.ShipDate = shipDate;
                request.ShipDateSupplied = true;
            }
            return request;
        }
    }

    /// <summary>
    /// The tracking and notification write-backs: hands the reply being exported to the mapping.
    /// </summary>
    public class TrackingIntegrationProvider : IIntegrateable
    {
        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, object additionalInformation = null)
        {
            IntegrationReply reply = new IntegrationReply();
            reply.IntegrationGUID = GUID;
            reply.Results = o;
            return reply;
        }
    }
}

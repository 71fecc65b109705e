/*
 * Bundles what batch shipment handling draws on: mapping integration objects to a Shipment,
 * routing, city and address lookup, document types, consolidation checks and logging. It also
 * exposes the rate service, printer, user and group IDs, integration helper and process logger.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IBatchHelper
    {
        void GBCityLookup(Shipment shipment);
        RoutingInfo GetPELVAVIORoutingInfo(Shipment pelvavio);        
        ITNTPricingAPIManager RateService { get; }
        AddressBookItem GetAddress(string ID, PELVAVIOAddressTypes t);
        Shipment MapPELVAVIOIntegrationObjectsToShipment(List<object> o);
        Shipment MapPELVAVIOIntegrationObjectsToShipment(object o);
        /// <summary>
        /// Takes the shipment by ref, so an implementation may replace the caller's reference as
        /// well as change the object.
        /// </summary>
        void SetDocumentTypes(ref Shipment pelvavio);
        Printer MyPrinters { get; }
        int? UserID { get; }
        int? GroupID { get; }
        IIntegrationHelper LinkIntegration { get; }
        ITNTShipmentProcessLogging ShippingProcessLogger { get; }
        /// <summary>
        /// Asynchronous; batch defaults to false when omitted.
        /// </summary>
        Task<Shipment> CheckConsolidation(Shipment shipment, bool batch = false);
        void Log(string message, Priority priority = Priority.Normal, TraceEventType trace = TraceEventType.Information, int logNumber = 0);
    }
}

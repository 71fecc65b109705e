/*
 * Async check returning a flag and a shipment, with an overload adding a batch argument, plus two
 * read-only boolean properties.
 */
using System;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    public interface IShipmentConsolidationService
    {
        Task<Tuple<bool, Shipment>> CheckConsolidationAsync(Shipment pelvavio);
        Task<Tuple<bool, Shipment>> CheckConsolidationAsync(Shipment pelvavio, bool batch);

        bool ConsolidationPrompt { get; }
        bool ConsolidationEnabled { get; }
    }
}

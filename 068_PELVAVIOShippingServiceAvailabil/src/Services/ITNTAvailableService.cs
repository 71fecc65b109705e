/*
 * Defines the availability queries the module exposes through Unity. Every query takes an
 * AvailabilityRequest. They cover the service types offered, the special services for the selected
 * type, whether documents or commodities are allowed, and the blocked service and special service
 * lists.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.ServiceAvailability.Models;

namespace PELVAVIO.Shipping.ServiceAvailability.Services
{
    public interface ITNTAvailableService
    {

        List<BaseENUM<SpecialServiceTypes>> GetSpecialServices(AvailabilityRequest request);

        List<PELVAVIOServiceType> GetServices(AvailabilityRequest request);

        bool GetDocumentAllowed(AvailabilityRequest request);

        bool GetCommodityAllowed(AvailabilityRequest request);

        List<PELVAVIOServiceType> GetBlockedServiceTypes(AvailabilityRequest request);

        List<SpecialServiceTypes> GetBlockedSpecialServiceTypes(AvailabilityRequest request);
    }
}

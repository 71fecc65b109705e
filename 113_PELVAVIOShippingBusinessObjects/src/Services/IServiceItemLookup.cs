using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// Obsolete with error set to true, so any reference to this interface fails compilation; the
    /// message points to PELVAVIOServiceType.
    /// </summary>
    [Obsolete("Use PELVAVIOServiceType Instead",true)] 
    public interface IServiceItemLookup
    {
        ServiceItem GetServiceItem(string LineOfBusiness, string GroupId, string SubgroupId, string Product, string ShipmentType);
        ServiceItem GetServiceItem(ServiceType service, string EntityCode, CommodityDocuments Document);
        ServiceItem GetByAPI_Service_Code(string API_Service_Code);
        ServiceList ServiceTable { get; set; }              
    }
}

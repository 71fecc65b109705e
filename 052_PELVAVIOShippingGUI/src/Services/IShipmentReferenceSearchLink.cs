using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Events;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// What the module registers for external/link callers to find a shipment by its shipment or
    /// package reference (ShipmentReferenceSearch).
    /// </summary>
    public interface IShipmentReferenceSearchLink
    {
        ShipmentWriteBackInformation GetShipmentWriteback(string reference, SearchType type);
        PrintDocumentsPayload GetPrintDocumentPayload(string reference, SearchType type, Shipment shipment);
        void LookupByShipmentReference(string reference);
        void LookupByShipmentReference(string reference, bool edit);
        void LookupByPackageReference(string reference);
        void LookupByPackageReference(string reference, bool edit);
    }
}

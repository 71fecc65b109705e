/*
 * One method takes a shipment by ref, so an implementer may replace the caller's reference;
 * fromHistory defaults to false.
 */
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    public interface IPrintShipmentSelect
    {
        PrintResults PackagesToPrint(ref Shipment sh, bool fromHistory = false);
    }
}

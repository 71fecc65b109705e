/*
 * Defines shipment operations on consignments: shipping and reprinting for chosen package IDs,
 * deletion, fetching, status changes, manifest grouping and closing.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface ITNTShip
    {
        ShipmentReply Ship(Shipment shipment, List<string> PackageIDsToPrint);

        ShipmentReply Reprint(Shipment shipment, List<string> PackageIDsToPrint);

        DeleteReply Delete(Shipment shipment);

        /// <summary>
        /// The Delete and GetShipment overloads accept a Shipment, a database ID or a consignment
        /// number; the list form of Delete returns a list of DeleteReply.
        /// </summary>
        DeleteReply Delete(int DatabaseID);

        DeleteReply Delete(string ConsignmentNumber);

        List<DeleteReply> Delete(List<string> ConsignmentNumber);

        Shipment GetShipment(string ConsignmentNumber);

        Shipment GetShipment(int id);

        void ChangeShipmentState(string ConsignmentNumber, ShipmentStatus status);

        void ChangeShipmentState(List<string> ConsignmentNumbers, ShipmentStatus status);

        void ChangeShipmentState(int ID, ShipmentStatus status);

        List<string> ConsignmentNumbersInManifestGroup(string manifestID);

        /// <summary>
        /// Close and ReClose take the same CloseRequest type and both return a CloseReply.
        /// </summary>
        CloseReply Close(CloseRequest request);

        CloseReply ReClose(CloseRequest request);

        void SetManifestID(List<string> consignmentNumbers, string manifestID);

        /// <summary>
        /// The account type here is the PriraVik enum and not the PELVAVIO one.
        /// </summary>
        string GetTNTEDIFileName(string countryCode,string accountNumber,PriraVik.BusinessObjects.Enums.PELVAVIOAccountType entityType);

        /// <summary>
        /// Takes a shipment together with its PELVAVIOMessage errors and returns a ShipmentReply.
        /// </summary>
        ShipmentReply ProcessErrorDocuments(Shipment shipment, List<PELVAVIOMessage> errors);
    }
}

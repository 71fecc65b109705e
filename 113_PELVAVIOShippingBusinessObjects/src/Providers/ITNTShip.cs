/*
 * Shipment lifecycle operations: shipping and reprinting chosen packages, deleting, fetching and
 * changing status, grouping into manifests and closing them. The overloads let a shipment be named
 * by Shipment object, integer database ID or consignment number string. The list forms of Delete
 * and ChangeShipmentState take many consignment numbers in one call.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using PriraVik.BusinessObjects.Shipping;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
		public interface ITNTShip
		{
			ShipmentReply Ship(Shipment shipment, List<string> PackageIDsToPrint);
			ShipmentReply Reprint(Shipment shipment, List<string> PackageIDsToPrint);
			DeleteReply Delete(Shipment shipment);
			DeleteReply Delete(int DatabaseID);
			DeleteReply Delete(string ConsignmentNumber);
			List<DeleteReply> Delete(List<string> ConsignmentNumber);
			Shipment GetShipment(string ConsignmentNumber);
			Shipment GetShipment(int id);
			void ChangeShipmentState(string ConsignmentNumber, ShipmentStatus status);
			void ChangeShipmentState(List<string> ConsignmentNumbers, ShipmentStatus status);
			void ChangeShipmentState(int ID, ShipmentStatus status);
			List<string> ConsignmentNumbersInManifestGroup(string manifestID);
			CloseReply Close(CloseRequest request);
			/// <summary>
			/// ReClose takes the same CloseRequest as Close and returns the same CloseReply type.
			/// </summary>
			CloseReply ReClose(CloseRequest request);
			void SetManifestID(List<string> consignmentNumbers, string manifestID);
			/// <summary>
			/// entityType is the PriraVik account enum, not the PELVAVIO.Shipping one that
			/// ITNTShipmentValidation uses.
			/// </summary>
			string GetTNTEDIFileName(string countryCode, string accountNumber, PriraVik.BusinessObjects.Enums.PELVAVIOAccountType entityType);
			/// <summary>
			/// Returns a ShipmentReply like Ship, but from a shipment and a list of PELVAVIOMessage
			/// errors.
			/// </summary>
			ShipmentReply ProcessErrorDocuments(Shipment shipment, List<PELVAVIOMessage> errors);
		}
}

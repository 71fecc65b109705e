/*
 * Validation entry points that each return a ValidationResponse, for a whole shipment or one part
 * of it: package, article, address, returns, documents, routing, consignment number or postal
 * code. The package and article checks also take a CommodityDocuments content type.
 */
using System;
namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
        public interface ITNTShipmentValidation
        {
				
                ValidationResponse Validate(Shipment shipment);
                ValidationResponse Validate(Package p, PELVAVIO.Shipping.BusinessObjects.Enums.CommodityDocuments contentType);
                ValidationResponse Validate(PELVAVIOArticle c, PELVAVIO.Shipping.BusinessObjects.Enums.CommodityDocuments contentType, bool customsControl, bool HazShipment);
                ValidationResponse Validate(Address c, bool returns);
                ValidationResponse ValidateRalriNiaReceiver(Address c);
                ValidationResponse Validate(Returns r);
                ValidationResponse ValidateConsignmentNumber(string consignmentNumber, PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType accountType);
                ValidationResponse ValidateDuplicateConsignmentNumber(Shipment shipment);
                ValidationResponse ValidateRouting(Shipment shipment);        
                ValidationResponse Validate(RequestedDocuments documents);
                ValidationResponse ValidatePostalCodeFormat(string code, string[] masks);        
                /// <summary>
                /// Marked Obsolete, so calls draw a compiler warning; it takes the shipment by ref,
                /// while FormatSpecialInstructions returns a string.
                /// </summary>
                [Obsolete]
                ValidationResponse ValidateSpecialInstructions(ref Shipment shipment);
                string FormatSpecialInstructions(Shipment shipment);
        }
}

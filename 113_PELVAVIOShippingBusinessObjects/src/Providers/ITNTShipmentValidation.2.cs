/*
 * Validates shipments and their parts, from packages, articles and addresses to returns, routing,
 * documents and postal codes, each returning a ValidationResponse.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface ITNTShipmentValidation
    {
        ValidationResponse Validate(Shipment shipment);

        ValidationResponse Validate(Package p, CommodityDocuments contentType);

        ValidationResponse Validate(PELVAVIOArticle c, CommodityDocuments contentType, bool customsControl, bool HazShipment);

        ValidationResponse Validate(Address c, bool returns);

        ValidationResponse ValidateRalriNiaReceiver(Address c);

        ValidationResponse Validate (Returns r);

        ValidationResponse ValidateConsignmentNumber(string consignmentNumber, PELVAVIOAccountType accountType);

        ValidationResponse ValidateDuplicateConsignmentNumber(Shipment shipment);

        ValidationResponse ValidateRouting(Shipment shipment);

        ValidationResponse Validate(RequestedDocuments documents);

        /// <summary>
        /// Takes the postal code and an array of masks to check it against.
        /// </summary>
        ValidationResponse ValidatePostalCodeFormat(string code, string[] masks);

        /// <summary>
        /// This member is marked Obsolete. It takes the shipment by ref, so an implementation may
        /// replace the caller's Shipment variable, unlike FormatSpecialInstructions, which returns
        /// a string.
        /// </summary>
        [Obsolete]
        ValidationResponse ValidateSpecialInstructions(ref Shipment shipment);
        
        string FormatSpecialInstructions(Shipment shipment);
    }
}

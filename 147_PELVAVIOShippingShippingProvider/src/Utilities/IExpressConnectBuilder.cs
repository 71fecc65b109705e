using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Print;
using Response = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    /// <summary>
    /// Builds the consignment batch that the print DLL draws a document (con note, invoice,
    /// manifest) from, for one or more shipments.
    /// </summary>
    public interface IExpressConnectBuilder
    {
        Response.ConsignmentBatch BuildDocument(List<Shipment> shipments, DocumentType documentType, PDF417FormatOptionType pdf417 = 0);
    }
}

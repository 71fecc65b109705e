using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    /// <summary>
    /// Builds what the shipping provider sends for a routing label and prints from it: the label
    /// request for the carrier's label service, the address label built locally, and the error label.
    /// </summary>
    public interface IExpressLabelBuilder
    {
        ErrorLabel BuildErrorLabel(Shipment shipment, List<PELVAVIOMessage> errors);

        ExpressLabelRequest BuildExpressLabelRequest(Shipment shipment, List<string> packageIDsToPrint);

        ExpressLabelResponse BuildExpressLabelLabel(Shipment shipment, List<string> packageIDsToPrint);
    }
}

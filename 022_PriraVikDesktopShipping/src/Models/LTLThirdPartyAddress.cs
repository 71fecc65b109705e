using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping
{
    /// <summary>
    /// The third-party billing address that the LTL billing popup sends to the shipping form,
    /// which stores it as the shipment's LTL third-party address.
    /// </summary>
    public class LTLThirdPartyAddress : RecipientAddress
    {
    }
}

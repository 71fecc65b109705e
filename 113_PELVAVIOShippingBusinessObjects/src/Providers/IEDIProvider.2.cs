/*
 * Builds EDI text for a shipment and names the EDI file from the account, sender country and
 * trading partner, with a settable ASNText.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface IEDIProvider
    {
        string GenerateEDI(Shipment shipment);

        string GetEDIFileName(string PELVAVIOAccount, string SenderCountryCode, string TradingPartnerId);

        string ASNText { get; set; }
    }
}

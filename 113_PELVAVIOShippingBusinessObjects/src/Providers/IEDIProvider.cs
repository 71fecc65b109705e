/*
 * Turns a shipment into EDI text and names its file from the account, sender country and trading
 * partner.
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

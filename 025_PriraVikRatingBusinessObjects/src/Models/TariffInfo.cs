namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// The tariff a freight spot quote reply (LORLEBEXRateReply) was priced on; the spot quote
    /// screen (021) opens its URL in a browser.
    /// </summary>
    public class TariffInfo : BaseModel
    {
        public string URL { get; set; }
    }
}

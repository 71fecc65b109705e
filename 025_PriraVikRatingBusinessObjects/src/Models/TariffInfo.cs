namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// The tariff a freight spot quote reply (LORLEBEXRateReply) was priced on; the quote engine
    /// gives no detail of it that anything reads.
    /// </summary>
    public class TariffInfo : BaseModel
    {
    }
}

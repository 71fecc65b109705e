namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// One quoted service of a freight spot quote reply (LORLEBEXRateReply); the quote engine gives
    /// no detail of it that anything reads.
    /// </summary>
    public class ServiceResponseItem : BaseModel
    {
    }
}

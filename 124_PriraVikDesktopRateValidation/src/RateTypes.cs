namespace PriraVik.Desktop.RateValidation
{
    /// <summary>
    /// NONE is 0, so it is the default value.
    /// </summary>
    public enum RateTypes
    {
        NONE = 0,
        ExpressDomestic = 1,
        ExpressInternational = 2,
        Ground = 3,
        SmartPost = 4
    }
}

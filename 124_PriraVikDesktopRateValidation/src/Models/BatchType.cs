/*
 * Five batch kinds numbered 0 to 4. Rate (0) is the default value.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public enum BatchType
    {
        Rate = 0,
        RateAll = 1,
        TransitTime = 2,
        RateALLSmallPkgLTL = 3,
        RateLANNEVELImport = 4,
    }
}

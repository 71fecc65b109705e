/*
 * Extra options for a flatbed trailer: over-dimension load or tarp.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum FlatbedTrailerOption
    {
        OVER_DIMENSION,
        TARP,
    }
}

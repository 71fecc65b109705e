/*
 * Region codes for express service, alphabetical; APAC is the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum ExpressRegionCode
    {
        APAC,
        CA,
        EMEA,
        LAC,
        US,
    }
}

/*
 * Defines one string constant whose value is identical to its name.
 */
namespace PriraVik.Beacon.BusinessObjects.DataProviders
{
    public static class DatabaseNames
    {
        public const string ProductIndexDatabase = "ProductIndexDatabase";
    }
}

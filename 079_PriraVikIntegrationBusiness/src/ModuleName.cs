/*
 * Holds the module's display name as a single string constant.
 */
namespace PriraVik.Integration.Business
{
    public static class ModuleName
    {
        public const string Name = "Link Business Objects";
    }
}

/*
 * Holds the service's display name as a single compile-time constant.
 */
namespace PriraVik.Reporting.Service.Models
{
    public static class ModuleName
    {
        public const string Name = "PriraVik Reporting Service";
    }

}

/*
 * Exposes the module's display name as a single compile-time constant.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public class ModuleName
    {
        public const string Name = "Rate Health Check";
    }
}

/*
 * Logger name constant, equal to the module name constant.
 */
namespace PriraVik.Beacon.GUI.Models
{
    public static class LoggerName
    {
        public const string NAME = ModuleName.Name;
    }
}

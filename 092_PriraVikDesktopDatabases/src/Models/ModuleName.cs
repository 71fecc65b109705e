/*
 * Two string constants: the Databases module name and one settings entry name.
 */
using System.Linq;

namespace PriraVik.Desktop.Databases.Models
{
    public static class ModuleName
    {
        public const string Name = "Databases";
    }

    public static class SettingsName
    {
        public const string LocationProvider = "City/State/Zip Lookup";
    }
}

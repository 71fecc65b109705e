/*
 * Constant name used as the module attribute name, display name and log name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Restart.Models
{
    public class ModuleName
    {
        public const string Name = "Restart Toolbox";
    }
}

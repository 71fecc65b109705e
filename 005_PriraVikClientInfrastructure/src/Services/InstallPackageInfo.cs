using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Modules;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Reports the results of verifying a module.  The properties of Modules are only populated if there are no
    /// errors.  Otherwise the Message array will contain any accumulated error messages.
    /// </summary>
    public class InstallPackageInfo
    {
        /// <summary>
        /// Empty string, never null, so callers can append further messages without a null check.
        /// </summary>
        public string Message; // accumulated error messages
        public bool Error; // true if there was an error found when verifying the module
        public List<Module> Modules;
        public InstallPackageInfo()
        {
            Message = "";
            Error = false;
            // Starts empty so a failed verification still hands back a usable list.
            Modules = new List<Module>();
        }
    }

}

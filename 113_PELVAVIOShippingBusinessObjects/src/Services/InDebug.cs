/*
 * Reports development mode when DevModuleCatalog.XML exists in the settings folder; each read
 * checks the file system.
 */
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public static class InDebug
    {
        public static bool ToolboxInDevelopment
        {
            get
            {
                string f = Paths.SettingsPath + "\\DevModuleCatalog.XML";
                if (File.Exists(f)) return true;
                return false;
            }
        }
    }
}

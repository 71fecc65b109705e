/*
 * Reports development mode when a file exists at Paths.DevelopmentModuleCatalogPath, checked on
 * every read.
 */
using System.IO;

namespace PriraVik.Client.Infrastructure.Services
{
    public static class InDebug
    {
        public static bool ToolboxInDevelopment
        {
            get
            {
                string ModuleCatalog = Paths.DevelopmentModuleCatalogPath;
                if (File.Exists(ModuleCatalog))
                    return true;
                else
                    return false;
            }

        }
    }
}

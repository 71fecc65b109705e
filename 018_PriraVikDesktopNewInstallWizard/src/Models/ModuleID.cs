/*
 * Holds this module's identifier as a constant GUID string.
 */
using Microsoft.Practices.Prism.Modularity;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class ModuleID
    {
        public const string GUID = "FE334C47-C2BB-4090-886B-A187CEB631FC";
    }
}

/*
 * Package categories with values 0 to 2, each carrying display text in its Description attribute.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public enum ModuleType
    {
        [Description("All Packages")]
        All = 0,
        [Description("Integration Packages")]
        Integration = 1,
        [Description("Development Packages")]
        Development = 2
    }
}

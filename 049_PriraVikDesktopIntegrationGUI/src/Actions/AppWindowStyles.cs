/*
 * Lists the four ways a window can be shown; each member carries a Description attribute with its
 * display label, and Normal is labelled "Default".
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public enum AppWindowStyles
    {
        [Description("Default")]
        Normal,
        [Description("Hidden Window")]
        Hidden,
        [Description("Minimized Window")]
        Minimized,
        [Description("Maximized Window")]
        Maximized,
    }
}

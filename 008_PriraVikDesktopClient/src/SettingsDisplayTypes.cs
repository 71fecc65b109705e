/*
 * Two settings display levels, basic (5) and advanced (10), each carrying a Description caption.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Client
{
    public enum SettingsDisplayTypes
    {
        [Description("Basic Configuration Items")]
        basic = 5,

        [Description("All Configuration Items")]
        advanced = 10
    }

}

/*
 * Lists when automatic purging runs: never, once shortly after startup, or at a daily time of day.
 * Each value carries matching display and description text.
 */
using PriraVik.Client.Infrastructure;
using System.ComponentModel;

namespace PriraVik.Desktop.Purge.Enums
{
    public enum AutoPurgeType
    {
        [DropDownDisplay("Disabled")]
        [Description("Disabled")]
        NONE = 0,

        [DropDownDisplay("At Toolbox Startup")]
        [Description("At Toolbox Startup")]
        AtStartup = 1,

        [Description("At Specified Time")]
        [DropDownDisplay("At Specified Time")]
        AtSpecifiedTime = 2
        
    }
}

/*
 * Two levels whose Description attributes carry the capitalized display names.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public enum Levels
    {
        [Description("Production")]
        production,

        [Description("Stage")]
        stage
    }
}

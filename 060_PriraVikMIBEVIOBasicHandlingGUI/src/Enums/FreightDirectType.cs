/*
 * Names the FreightDirect delivery choices, each with a Description text for display; None is 0
 * and so is the default value.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// FreightDirect Types
    /// </summary>
    public enum FreightDirectType
    {
        [Description("None")]
        None,
        [Description("Basic")]
        Basic,
        [Description("Basic by Appointment")]
        BasicByAppt,
        [Description("Standard")]
        Standard,
        [Description("Premium")]
        Premium
    }
}

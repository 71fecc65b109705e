/*
 * Marked obsolete, this enum offers two exporter choices, current sender or other, with lettered
 * drop-down labels but no FSMSEnumValue.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Obsolete with no message or error flag, so existing uses still build.
    /// </summary>
    [Obsolete]
    public enum NAFTAExporter
    {
        /// <summary>
        /// C
        /// </summary>
        [DropDownDisplay("C - Current Sender")]
        [Description("Current Sender")]
        CurrentSender = 0,

        /// <summary>
        /// O
        /// </summary>
        [DropDownDisplay("O - Other")]
        [Description("Other")]
        Other = 1,

    }
}

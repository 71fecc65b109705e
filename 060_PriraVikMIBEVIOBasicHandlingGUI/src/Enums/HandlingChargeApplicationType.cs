using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Extra Charge Application Type
    /// </summary>
    public enum HandlingChargeApplicationType
    {
        /// <summary>
        /// Explicit zero makes None the default for unset fields.
        /// </summary>
        // Not offered as a choice (BasicConfigPopupViewModel.LoadComboBoxes skips it).
        [Description("Unknown")]
        Unknown = -1,
        [Description("None")]
        None = 0,
        [Description("Basic")]
        Basic,
        [Description("Advanced")]
        Advanced
    }
}

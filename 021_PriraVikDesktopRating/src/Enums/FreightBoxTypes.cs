/*
 * Names the freight box kinds; each value's Description attribute carries its display text, with
 * the two pallet kinds numbered 1 and 2 and None unnumbered.
 */
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Utilities;

namespace PriraVik.Desktop.Rating.Enums
{
    /// <summary>
    /// Freight Boxes Name/Description Strongly typed List
    /// </summary>
    public enum FreightBoxTypes
    {
        [System.ComponentModel.Description("None")]
        None,
        [System.ComponentModel.Description("1 - Integrated Pallet")]
        IntegratedPallet,
        [System.ComponentModel.Description("2 - Regular Pallet")]
        RegularPallet
    }
}

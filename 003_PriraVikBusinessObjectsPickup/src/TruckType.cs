/*
 * Names truck access kinds 0 to 3; NONE, at 0, is the default and shows "Select".
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum TruckType
    {
        [Description("Select")]
        NONE = 0,

        /// <summary>
        /// The Description "Drop Trailer" leaves out the word Agreement, so this text does not
        /// match the member name word for word.
        /// </summary>
        [Description("Drop Trailer")]
        DROP_TRAILER_AGREEMENT,

        [Description("Liftgate")]
        LIFTGATE,

        [Description("Tractor Trailer Access")]
        TRACTOR_TRAILER_ACCESS
    }
}

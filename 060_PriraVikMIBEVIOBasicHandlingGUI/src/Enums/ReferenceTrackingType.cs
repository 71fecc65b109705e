/*
 * Names how a reference track is scoped, with display text for each member; values run 0 to 2 in
 * written order, so SENDER_ACOUNT_NUMBER is the default.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Track Basic Handling Reference Tracking Type
    /// </summary>
    public enum ReferenceTrackingType
    {
        [Description("Track by Sender Account")]
        SENDER_ACOUNT_NUMBER,
        [Description("Track by Third Party Account")]
        THIRD_PARTY_ACOUNT_NUMBER,
        [Description("Track by Country/Territory and Postal Code")]
        COUNTRYCODE_POSTALCODE,
    }
}

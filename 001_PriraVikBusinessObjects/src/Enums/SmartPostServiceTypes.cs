/*
 * SmartPost service choices numbered 0 to 4 with display text; NONE is the default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum SmartPostServiceTypes
    {
        [Description("NONE")]
        NONE = 0,
        [Description("Standard A")]
        StandardA = 1,
        /// <summary>
        /// The three Standard B texts begin with a space and use an en dash, so an exact text match
        /// needs both characters.
        /// </summary>
        [Description(" Standard B – Bound Printed Matter")]
        StandardB_BoundPrintedMatter = 2,
        [Description(" Standard B – Media Mail")]
        StandardB_MediaMail = 3,
        [Description(" Standard B – Parcel Post")]
        StandardB_ParcelPost = 4
    }
}

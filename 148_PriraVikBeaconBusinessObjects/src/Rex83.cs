/*
 * Models a scan record that adds a package count, a corrected weight and the unit of the original
 * weight to BaseScan. The constructor presets a count of one, pounds, and fixed track and
 * qualification codes.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    ///     Description:          REX 83 Scan
    /// </summary>
    [Serializable]
    public class Rex83 : BaseScan
    {
        [Description("Package Count")]
        public int PackageCount { get; set; }


        /// <summary>
        /// Left null by the constructor, so callers must assign a Weight before reading its
        /// members.
        /// </summary>
        [Description("Corrected Weight")]
        public Weight CorrectedWeight { get; set; }

        [Description("Original Weight Units of Measure")]
        public WeightType OriginalWeightUnitsOfMeasure { get; set; }

        public Rex83()
        {
            PackageCount = 1;
            OriginalWeightUnitsOfMeasure = WeightType.LB;

            TrackType = "32";
            TrackExceptionType = "83";
            QualificationMarks = "W";
        }
    }
}

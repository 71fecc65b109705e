/*
 * Models a scan record that adds a package count, package dimensions and the unit the weight was
 * taken in to BaseScan, and derives a dimensional weight from them. The constructor presets fixed
 * codes and pounds. ComputedDimensionalWeight picks one of four formulas by weight unit and
 * dimension unit. The pound formulas round up to the next half or whole unit after rounding to two
 * decimals. The other formulas round any fraction up to the next whole unit.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    ///     Description:          REX 82 Scan
    /// </summary>
    [Serializable]
    public class Rex82 : BaseScan
    {
        [Description("Package Count")]
        public int PackageCount { get; set; }

        [Description("Package Dimensions")]
        public Dimensions PackageDimensions { get; set; }

        /// <summary>
        /// Chooses between the pound pair and the other pair of formulas in
        /// ComputedDimensionalWeight.
        /// </summary>
        [Description("Original Weight Units of Measure")]
        public WeightType OriginalWeightUnitsOfMeasure { get; set; }

        /// <summary>
        /// PackageDimensions must be assigned before this is read, because the constructor leaves
        /// it null. If width, height or length has no value, the volume is taken as 0, which yields
        /// 0 in every branch as long as Divisor is non-zero.
        /// </summary>
        public double ComputedDimensionalWeight
        {
            get
            {
                // Any weight unit other than LB falls to the else branch, not only kilograms.
                if (OriginalWeightUnitsOfMeasure == WeightType.LB)
                {
                    // Any dimension unit other than IN is handled as centimetres in the else
                    // branch.
                    if (PackageDimensions.UnitOfMeasure == DimensionMeasurementType.IN)
                    {
                        #region "If Dimension IN and Weight LB"

                        var dims = 0.0;
                        if (PackageDimensions.Width.HasValue && PackageDimensions.Height.HasValue &&
                            PackageDimensions.Length.HasValue)
                            dims = PackageDimensions.Width.Value*PackageDimensions.Height.Value*
                                   PackageDimensions.Length.Value;
                        // Example: 10 × 10 × 10 gives 1000, and times 0.061 that is 61. With a
                        // Divisor of 139 this is about 0.4388, and dividing by 2.2046 gives about
                        // 0.199.
                        var actualVolumeCM = dims*0.061;
                        var actualDimerisonalWeight = actualVolumeCM/PackageDimensions.Divisor;
                        // The quotient is rounded to two decimals through a string round trip
                        // before its fraction is examined, so 0.199 becomes 0.20.
                        var activualDimerisonalWeightLb =
                            Convert.ToDouble((actualDimerisonalWeight/2.2046).ToString("0.00"));
                        double intactualDimerisonalWeightLb = Math.Truncate(activualDimerisonalWeightLb);
                        var decactualDimerisonalWeightLb = activualDimerisonalWeightLb - intactualDimerisonalWeightLb;
                        // A whole number after rounding, such as 3.00, is returned unchanged.
                        if (decactualDimerisonalWeightLb == 0) return intactualDimerisonalWeightLb;
                        // A fraction below 0.51 moves up to the next .5, and anything larger moves
                        // to the next whole number. The example's 0.20 returns 0.5, while 3.60
                        // would return 4.
                        if (decactualDimerisonalWeightLb < 0.51)
                            return intactualDimerisonalWeightLb + 0.5;
                        return intactualDimerisonalWeightLb + 1;

                        #endregion
                    }
                    else
                    {
                        #region "If Dimension CM and Weight LB"

                        var dims = 0.0;
                        if (PackageDimensions.Width.HasValue && PackageDimensions.Height.HasValue &&
                            PackageDimensions.Length.HasValue)
                            dims = PackageDimensions.Width.Value*PackageDimensions.Height.Value*
                                   PackageDimensions.Length.Value;

                        // Same as the inch branch but without the 0.061 factor. Example: 50 × 40 ×
                        // 30 = 60000; over a Divisor of 5000 that is 12, divided by 2.2046 it is
                        // 5.44, and it returns 5.5.
                        var actualDimerisonalWeight = dims/PackageDimensions.Divisor;

                        var activualDimerisonalWeightLb =
                            Convert.ToDouble((actualDimerisonalWeight/2.2046).ToString("0.00"));
                        double intactualDimerisonalWeightLb = Math.Truncate(activualDimerisonalWeightLb);
                        var decactualDimerisonalWeightLb = activualDimerisonalWeightLb - intactualDimerisonalWeightLb;
                        if (decactualDimerisonalWeightLb == 0) return intactualDimerisonalWeightLb;
                        if (decactualDimerisonalWeightLb < 0.51)
                            return intactualDimerisonalWeightLb + 0.5;
                        return intactualDimerisonalWeightLb + 1;

                        #endregion
                    }
                }
                else
                {
                    if (PackageDimensions.UnitOfMeasure == DimensionMeasurementType.IN)
                    {
                        #region "If Dimension IN and Weight KG"

                        var dims = 0.0;
                        if (PackageDimensions.Width.HasValue && PackageDimensions.Height.HasValue &&
                            PackageDimensions.Length.HasValue)
                            dims = PackageDimensions.Width.Value*PackageDimensions.Height.Value*
                                   PackageDimensions.Length.Value;
                        // There is no 2.2046 step and no two-decimal rounding here. Example: 20 ×
                        // 20 × 20 = 8000, times 0.061 is 488, and over 139 that is about 3.51.
                        var actualVolumeCm = dims*0.061;
                        var actualDimerisonalWeight = actualVolumeCm/PackageDimensions.Divisor;
                        double truntactualDimerisonalWeight = Math.Truncate(actualDimerisonalWeight);
                        var decactualDimerisonalWeight = actualDimerisonalWeight - truntactualDimerisonalWeight;
                        // Any positive fraction rounds up, so the example's 3.51 returns 4.
                        if (decactualDimerisonalWeight > 0) return truntactualDimerisonalWeight + 1;
                        return truntactualDimerisonalWeight;

                        #endregion
                    }
                    else
                    {
                        #region "If Dimension CM and Weight KG"

                        var dims = 0.0;
                        if (PackageDimensions.Width.HasValue && PackageDimensions.Height.HasValue &&
                            PackageDimensions.Length.HasValue)
                            dims = PackageDimensions.Width.Value*PackageDimensions.Height.Value*
                                   PackageDimensions.Length.Value;
                        // Example: 30 × 20 × 10 = 6000 over a Divisor of 5000 is 1.2, which
                        // returns 2. A volume of 10000 gives exactly 2 and returns 2.
                        var actualDimerisonalWeight = dims/PackageDimensions.Divisor;
                        double truntactualDimerisonalWeight = Math.Truncate(actualDimerisonalWeight);
                        var decactualDimerisonalWeight = actualDimerisonalWeight - truntactualDimerisonalWeight;
                        if (decactualDimerisonalWeight > 0) return truntactualDimerisonalWeight + 1;
                        return truntactualDimerisonalWeight;

                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Runs after BaseScan's constructor and overrides its track codes with fixed values.
        /// PackageDimensions is left unset.
        /// </summary>
        public Rex82()
        {
            PackageCount = 1;
            TrackType = "32";
            TrackExceptionType = "82";
            QualificationMarks = "Q";
            OriginalWeightUnitsOfMeasure = WeightType.LB;
        }
    }
}

/*
 * Describes one package and serializes it to and from a "⊄⊅"-separated string. The package data is
 * weight, dimensions, declared value, signature type and three handling flags. Parse() writes
 * seven fields, each followed by the separator. Parse(string) reads them back by position,
 * building new Weights and Dimensions objects for the first two fields.
 */
using PriraVik.BusinessObjects.Shipping;
using System;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class Box
    {
        /// <summary>
        /// True for any positive weight, so a zero-weight box counts as unused.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (Weight.Weight > 0)
                    return true;
                else
                    return false;
            }
        }
        [System.ComponentModel.Description("Weight")]
        public Weights Weight { get; set; }
        [System.ComponentModel.Description("Dimensions")]
        public Dimensions Dimensions { get; set; }
        [System.ComponentModel.Description("Declared Value")]
        public decimal DeclaredValue { get; set; }
        [System.ComponentModel.Description("Signature Type")]
        public SignatureTypes SignatureType { get; set; }
         [System.ComponentModel.Description("Dry Ice")]
        public bool DryIce { get; set; }
        [System.ComponentModel.Description("Non-Standard package")]
        public bool NonStandard { get; set; }
        [System.ComponentModel.Description("HazMat")]
        public bool HazMat{ get; set; }
        
        public Box()
        {
            Weight = new Weights();
            Dimensions = new Dimensions();
            DeclaredValue = 0;
            SignatureType = default(SignatureTypes);

            HazMat = false;
            NonStandard = false;
            DryIce = false;
        }

        /// <summary>
        /// Example: weight 2.5, dimensions 10, 8, 6 and declared value 100 give
        /// "2.5|U⊄⊅10x8x6|M⊄⊅100⊄⊅S⊄⊅0⊄⊅0⊄⊅0⊄⊅", where U, M and S are the enum names. The trailing
        /// separator makes Split return an eighth, empty element.
        /// </summary>
        public string Parse()
        {
            // Weights below 0.01 produce an empty string, which Parse(string) treats as nothing to
            // load.
            if (Weight.Weight < 0.01)
                return "";

            string final = "";
            final += Weight.Weight.ToString() + "|" + Weight.Units.ToString() + "⊄⊅";
            final += Dimensions.Length.ToString() + "x" + Dimensions.Width.ToString() + "x" + Dimensions.Height.ToString() + "|" + Dimensions.MeasurementType.ToString() + "⊄⊅";
            final += DeclaredValue.ToString() + "⊄⊅";
            final += SignatureType.ToString() + "⊄⊅";
            final += (NonStandard ? "1" : "0") + "⊄⊅";
            final += (DryIce ? "1" : "0") + "⊄⊅";
            final += (HazMat ? "1" : "0") + "⊄⊅";
            return final;
        }

        /// <summary>
        /// A null or empty string leaves every property untouched. Flags are only ever set to true
        /// here, so a flag that is already true stays true even when its field reads "0".
        /// </summary>
        public void Parse(string s)
        {
            if (string.IsNullOrEmpty(s)) return;
            string[] bits = s.Split(new string[] { "⊄⊅" }, StringSplitOptions.None);

            if (bits.Length > 0)
            {
                string[] weightBits = bits[0].Split(new string[] { "|" }, StringSplitOptions.None);
                Weight = new Weights();
                Weight.Weight = Convert.ToDouble(weightBits[0]);
                WeightType weightType = 0;
                // Missing or unrecognised unit text leaves the units of the new Weights object at
                // their default.
                if (weightBits.Length > 1 && Enum.TryParse<WeightType>(weightBits[1], out weightType))
                {
                    Weight.Units = weightType;
                }
            }

            if (bits.Length > 1)
            {
                // The field is expected to hold three "x"-separated numbers, with "|" and a
                // measurement type after the height. For example, "10x8x6|M" splits to "10", "8"
                // and "6|M", and the last part splits again to "6" and "M".
                string[] dimesionBits = bits[1].Split(new string[] { "x" }, StringSplitOptions.None);
                Dimensions = new Dimensions();
                Dimensions.Length = Convert.ToDecimal(dimesionBits[0]);
                Dimensions.Width = Convert.ToDecimal(dimesionBits[1]);

                string[] dimesionHeightBits = dimesionBits[2].Split(new string[] { "|" }, StringSplitOptions.None);
                Dimensions.Height = Convert.ToDecimal(dimesionHeightBits[0]);
                DimensionMeasurementType dimensionMeasurementType = 0;
                // If the measurement type does not parse, the new Dimensions object keeps its
                // default type.
                if (Enum.TryParse<DimensionMeasurementType>(dimesionHeightBits[1], out dimensionMeasurementType))
                {
                    Dimensions.MeasurementType = dimensionMeasurementType;
                }
            }

            if (bits.Length > 2)
            {
                DeclaredValue = Convert.ToDecimal(bits[2]);
            }
            if (bits.Length > 3)
            {
                SignatureTypes sValue = 0;
                // A signature name that does not parse keeps the current SignatureType.
                if (Enum.TryParse<SignatureTypes>(bits[3], out sValue))
                {
                    SignatureType = sValue;
                }
            }

            if (bits.Length > 4 && bits[4] == "1")
            {
                NonStandard = true;
            }
            if (bits.Length > 5 && bits[5] == "1")
            {
                DryIce = true;
            }
            if (bits.Length > 6 && bits[6] == "1")
            {
                HazMat = true;
            }
        }
    }
}

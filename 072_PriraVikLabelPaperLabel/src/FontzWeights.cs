/*
 * Converts between the local FontzWeight enum and WPF's FontWeight by matching names through
 * FontWeightConverter, e.g. FontzWeight.Bold to "Bold" to FontWeights.Bold.
 */
namespace PriraVik.Label.PaperLabel
{
    using System;
    using System.Windows;

    public static class FontzWeights
    {
        public static FontWeight Convert(FontzWeight fw)
        {
            // Any name the converter rejects ends in the catch and yields Normal.
            try
            {
                FontWeightConverter fontWeightConverter = new FontWeightConverter();
                return (FontWeight)fontWeightConverter.ConvertFromString(fw.ToString());
            }
            catch (Exception)
            {
            }
            return FontWeights.Normal;
        }

        public static FontzWeight Convert(FontWeight fw)
        {
            FontzWeight weight = FontzWeight.Normal;
            FontWeightConverter converter = new FontWeightConverter();
            var s = converter.ConvertToString(fw);
            Enum.TryParse(s, out weight);
            return weight;
        }
    }
}

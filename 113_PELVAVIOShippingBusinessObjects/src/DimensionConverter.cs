/*
 * Converts Dimension to and from strings and several box and dimension types, so Dimension values
 * can be shown, edited or mapped through TypeConverter. ConvertFrom reads text such as "10 x 20 x
 * 30" as length, width and height, and copies the sides from the supported objects. ConvertTo does
 * the reverse, setting centimetres on object targets. Cases it does not handle fall through to the
 * base TypeConverter.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System;
using System.ComponentModel;
using System.Globalization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class DimensionConverter : TypeConverter
    {
        /// <summary>
        /// PELVAVIOBoxItem has a branch in ConvertFrom but is not listed here.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Reports string and the three PriraVik types as convertible. Every other source type
            // goes to the base check.
            if (sourceType == typeof(string) || sourceType == typeof(PriraVik.BusinessObjects.BoxItem) || sourceType == typeof(PriraVik.BusinessObjects.Dimensions) || sourceType == typeof(PriraVik.BusinessObjects.DimensionItem))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Built first, so an empty string yields a Dimension with all sides null rather than a
            // null result.
            Dimension d = new Dimension();
            object returnObject = null;
            // A null input returns null before any type test.
            if (value == null) return null;

            // Compares exact runtime types with GetType(), so a subclass of a supported type
            // matches no branch and goes to the base converter.
            if (value.GetType() == typeof(string))
            {
                var stringValue = value as string;
                if (string.IsNullOrEmpty(stringValue)) 
                { 
                    returnObject = d; 
                }
               else
                {
                    // Sides start at -1, so any side not parsed below ends up null after the
                    // positive checks.
                    int height = -1;
                    int width = -1;
                    int length = -1;
                    // Uppercasing lets a lowercase x separator match the 'X' split.
                    stringValue = stringValue.Trim().ToUpper();
                    // X is tried first, so a string holding both X and * is split on X only.
                    if (stringValue.Contains("X")) //split on "x"
                    {
                        var values = stringValue.Split('X');
                        // Needs at least three parts; extra parts are ignored, and fewer leave
                        // every side at -1. A part that fails TryParse becomes 0, so "10 x abc x
                        // 30" gives length 10, width 0 and height 30.
                        if (values.Length > 2)
                        {
                            int.TryParse(values[0].Trim(), out length);
                            int.TryParse(values[1].Trim(), out width);
                            int.TryParse(values[2].Trim(), out height);
                        }
                    }
                    else if (stringValue.Contains("*"))//split on "*"
                    {
                        var values = stringValue.Split('*');
                        if (values.Length > 2)
                        {
                            int.TryParse(values[0].Trim(), out length);
                            int.TryParse(values[1].Trim(), out width);
                            int.TryParse(values[2].Trim(), out height);
                        }
                    }

                    // Only positive values are kept. In the example above Width becomes null, so
                    // Populated is false.
                    d.Length = length > 0 ? length : (int?)null;
                    d.Height = height > 0 ? height : (int?)null;
                    d.Width = width > 0 ? width : (int?)null;

                    returnObject = d;
                }
            }
            else if (value.GetType() == typeof(PriraVik.BusinessObjects.BoxItem))
            {
                // The object branches copy all three sides as they are, without the positive-only
                // filter used on strings.
                PriraVik.BusinessObjects.BoxItem b = value as PriraVik.BusinessObjects.BoxItem;
                d.Height = b.Height;
                d.Length = b.Length;
                d.Width = b.Width;
                returnObject = d;
            }
            else if (value.GetType() == typeof(PriraVik.BusinessObjects.Dimensions))
            {
                PriraVik.BusinessObjects.Dimensions b = value as PriraVik.BusinessObjects.Dimensions;
                d.Height = b.Height;
                d.Length = b.Length;
                d.Width = b.Width;
                returnObject = d;
            }
            else if (value.GetType() == typeof(PriraVik.BusinessObjects.DimensionItem))
            {
                PriraVik.BusinessObjects.DimensionItem b = value as PriraVik.BusinessObjects.DimensionItem;
                d.Height = b.Height;
                d.Length = b.Length;
                d.Width = b.Width;
                returnObject = d;
            }
            else if (value.GetType() == typeof(PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem))
            {
                PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem b = value as PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem;
                d.Height = b.Height;
                d.Length = b.Length;
                d.Width = b.Width;
                returnObject = d;
            }

            // A null result here means an unsupported source type, which is handed to the base
            // converter.
            return returnObject ?? base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value returns null for every destination type, including string.
            if (value == null) return null;

            object returnObject = null;

            Dimension d = value as Dimension;
            if(d != null)
            {
                if (destinationType == typeof(string))
                {
                    // Missing sides print as 0, so sides of 10, null and 30 become "10 x 0 x 30".
                    // Reading that text back gives Width null again, because 0 is not kept.
                    string height = d.Height.HasValue ? d.Height.Value.ToString() : "0";
                    string length = d.Length.HasValue ? d.Length.Value.ToString() : "0";
                    string width = d.Width.HasValue ? d.Width.Value.ToString() : "0";
                    // Writes length x width x height, the order ConvertFrom reads.
                    returnObject = length + " x " + width + " x " + height;
                }
                else if (destinationType == typeof(PriraVik.BusinessObjects.Dimensions))
                {
                    PriraVik.BusinessObjects.Dimensions b = new PriraVik.BusinessObjects.Dimensions();
                    // Each object branch tags the target as centimetres. Null sides are not
                    // written, so the target keeps its own initial value for them.
                    b.Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters;
                    if (d.Height.HasValue) { b.Height = d.Height.Value; }
                    if (d.Length.HasValue) { b.Length = d.Length.Value; }
                    if (d.Width.HasValue) { b.Width = d.Width.Value; }
                    returnObject = b;
                }
                else if (destinationType == typeof(PriraVik.BusinessObjects.DimensionItem))
                {
                    PriraVik.BusinessObjects.DimensionItem b = new PriraVik.BusinessObjects.DimensionItem();
                    b.Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters;
                    if (d.Height.HasValue) { b.Height = d.Height.Value; }
                    if (d.Length.HasValue) { b.Length = d.Length.Value; }
                    if (d.Width.HasValue) { b.Width = d.Width.Value; }
                    returnObject = b;
                }
                else if (destinationType == typeof(PriraVik.BusinessObjects.BoxItem))
                {
                    PriraVik.BusinessObjects.BoxItem b = new PriraVik.BusinessObjects.BoxItem();
                    b.Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters;
                    if (d.Height.HasValue) { b.Height = d.Height.Value; }
                    if (d.Length.HasValue) { b.Length = d.Length.Value; }
                    if (d.Width.HasValue) { b.Width = d.Width.Value; }
                    returnObject = b;
                }
                else if (destinationType == typeof(PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem))
                {
                    PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem b = new PELVAVIO.Shipping.BusinessObjects.Models.PELVAVIOBoxItem();
                    b.Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters;
                    if (d.Height.HasValue) { b.Height = d.Height.Value; }
                    if (d.Length.HasValue) { b.Length = d.Length.Value; }
                    if (d.Width.HasValue) { b.Width = d.Width.Value; }
                    returnObject = b;
                }
            }
            else if (d == null && destinationType == typeof(string))
            {
                // A non-Dimension value converted to string gives an empty string instead of the
                // base conversion.
                return "";
            }

            // Unsupported destinations, and non-Dimension values with non-string targets, fall
            // back to the base ConvertTo.
            return returnObject ?? base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

using System;
using System.Globalization;

namespace PriraVik.Rating.WebServices.Models
{
    /// <summary>
    /// Converts between the business objects' decimal amounts and the rate service's text amounts.
    /// The service's numbers are written and read with the invariant culture; an empty or missing
    /// amount reads as zero.
    /// </summary>
    internal static class ConvertDataType
    {
        internal static string GetString(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        internal static decimal GetDecimal(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0M;
            }
            return decimal.Parse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);
        }
    }
}

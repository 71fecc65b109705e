using System;
using System.ComponentModel;
using System.Globalization;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Type converter named by Hazardous' TypeConverter attribute.
    /// </summary>
    public class HazMatConverter : TypeConverter
    {
    }
}

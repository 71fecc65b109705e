using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Type converter named by Hazardous' TypeConverter attribute: a hazardous item of the hazmat
    /// database (or a list of them), as an integration hands it over, becomes the hazmat form's
    /// declaration, switched on, holding those items.
    /// </summary>
    public class HazMatConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(PriraVik.BusinessObjects.HazardousItem) || typeof(IEnumerable<PriraVik.BusinessObjects.HazardousItem>).IsAssignableFrom(sourceType))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null) return null;
            var items = value as IEnumerable<PriraVik.BusinessObjects.HazardousItem>;
            if (value is PriraVik.BusinessObjects.HazardousItem)
                items = new[] { (PriraVik.BusinessObjects.HazardousItem)value };
            if (items == null) return base.ConvertFrom(context, culture, value);

            var h = new Hazardous();
            foreach (var item in items)
            {
                h.Items.Add((PriraVik.BusinessObjects.Shipping.HazardousItem)item);
                if (string.IsNullOrEmpty(h.PackageQuantityAndType)) h.PackageQuantityAndType = item.PackageQuantityAndType;
            }
            h.IsEnabled = h.Items.Count > 0;
            return h;
        }
    }
}

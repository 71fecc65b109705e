/*
 * Shows a profile item's name with its SubGroup text removed. Other values show as their ToString,
 * and null shows as the text "null".
 */
using PriraVik.BusinessObjects.UserProfile;
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    public class NameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "null";

            if (value is ProfileItem)
            {
                ProfileItem item = (ProfileItem)value;
                string v = item.Name.Trim();
                // String.Replace removes every occurrence, not just the prefix or suffix: Name
                // "Print Label Print" with SubGroup "Print" becomes "Label". An empty SubGroup
                // leaves the trimmed name unchanged.
                if (item.SubGroup.Length > 0)
                {
                    if (v.StartsWith(item.SubGroup))
                    {
                        v = v.Replace(item.SubGroup, "").Trim();
                    }
                    if (v.EndsWith(item.SubGroup))
                    {
                        v = v.Replace(item.SubGroup, "").Trim();
                    }
                }
                return v;
            }
            else
                return value.ToString();
        }

        /// <summary>
        /// Converting back is not supported and gives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

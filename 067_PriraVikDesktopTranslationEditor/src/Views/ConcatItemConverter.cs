/*
 * Renders a ConcatenationItem as display text for WPF bindings: field items show their Name and
 * content items show their TextValue in backticks, while other values fall back to ToString.
 */
using System;
using System.Windows.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    public class ConcatItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null && value is ConcatenationItem)
                {
                    ConcatenationItem ci = (ConcatenationItem)value;

                    if (ci.ItemType == ConcatendatedItemType.Field)
                    {
                        return ci.Name;
                    }
                    else if (ci.ItemType == ConcatendatedItemType.Content)
                    {
                        // A content item with TextValue ", " displays as `, ` so it stands apart
                        // from field names.
                        return "`" + ci.TextValue + "`";
                    }
                }

            }catch (Exception)
            {
                // Default to item value
            }

            // Reached for non-item values, item types other than Field and Content, and swallowed
            // exceptions; null stays null.
            return value != null ? value.ToString() : null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;

        }
    }
}

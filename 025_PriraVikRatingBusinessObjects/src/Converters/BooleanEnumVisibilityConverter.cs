using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Rating.BusinessObjects.Converters
{
    public class BooleanEnumVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// When passed a two elements -- a bool and an enum, along with a parameter consisting of an enum -- this will
        /// determine whether to display an element based on a boolean value. 
        /// 
        /// Otherwise, returns Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool showElement = false;

            // While any source binding is unresolved, UnsetValue is returned so the target uses
            // its fallback value.
            if (values.Any(v => v == DependencyProperty.UnsetValue))
            {
                return DependencyProperty.UnsetValue;
            }

            if ((values != null) && (values.Count() == 2) && (parameter != null)
                && (values[0] is bool) && (values[1] is Enum)
                && (parameter is Enum))
            {
                // Equals needs the same enum type and value. An equal number from another enum
                // type does not match.
                if ((bool)values[0] && values[1].Equals(parameter))
                    showElement = true;
            }

            // Anything else collapses the element, including a false flag, a wrong count or wrong
            // types.
            return (showElement) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

/*
 * Two one-way WPF value converters that turn dates into strings for bindings.
 * IsEqualOrGreaterThanConverter compares the calendar day of a DateTime or date string with
 * today's and returns "equal", "greater" or "less". DateLocalizationConverter formats a DateTime
 * with the binding culture, or with its short date pattern when the parameter is "short".
 * ConvertBack throws in both.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PELVAVIO.Shipping.GUI.Views.Converters
{
    [ValueConversion(typeof (DateTime), typeof (String))]
    public class IsEqualOrGreaterThanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // A null value is treated as today's date.
            if (value == null) return "equal";
            else if (value is DateTime || value is string)
            {
                DateTime dateToCompare = DateTime.Now;

                if (value is string)
                {
                    // When parsing fails, TryParse sets the out value to DateTime.MinValue, so an
                    // unreadable string yields "less".
                    DateTime.TryParse(value.ToString(), out dateToCompare);
                }
                else
                {
                    dateToCompare = (DateTime)value;
                }

                var today = DateTime.Now;
                // Time of day is dropped from both sides, so 09:00 today and a current time of
                // 17:30 compare as "equal".
                var left = new DateTime(dateToCompare.Year, dateToCompare.Month, dateToCompare.Day);
                var right = new DateTime(today.Year, today.Month, today.Day);


                if (left == right) return "equal";
                else if (left > right) return "greater";
                else return "less";
            }
            else return "=";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    [ValueConversion(typeof(DateTime), typeof(String))]
    public class DateLocalizationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null || !(value is DateTime)) return "";
            else
            {

                bool ShortDate = false;

                // The match ignores case, so "Short" and "SHORT" also select the short pattern.
                if (parameter != null && parameter.ToString().ToLower() == "short")
                {
                    ShortDate = true;
                }

                var date = (DateTime) value;
                if (ShortDate)
                {
                    return date.ToString(culture.DateTimeFormat.ShortDatePattern);
                }
                else
                {
                    // Without the parameter, the culture's general format of date plus time is
                    // used.
                    return date.ToString(culture);
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}

/*
 * WPF binding converter that turns a resource key into display text. The converter parameter
 * supplies the key, and the bound value is expected to be an ILanguageTranslationService whose
 * GetResource looks that key up for the given culture. Without a parameter the result is an empty
 * string; without a bound value it is the trimmed key, so the binding still shows text.
 */
using System;
using System.Windows.Data;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Converters
{
    public class LanguageResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null) return "";

            //parameter is the key
            string key = parameter.ToString().Trim();

            //no ILanguageTranslationService, return the key
            if (value == null) return key;

            if (value is ILanguageTranslationService)
            {
                ILanguageTranslationService translation = ((ILanguageTranslationService)value);
                // The culture WPF hands to the converter is passed to the lookup unchanged.
                return translation.GetResource(key, culture);
            }
            else if (value is string) 
            {
                // A plain string, or any other non-service value, is returned as is and is never
                // looked up.
                return value; 
            }
            else
            {
                //Something went wrong or the translation service (value) was not found
                return value;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a null value with a string parameter converts back, and it yields the
            // parameter; every other case throws NotSupportedException.
            if ((value == null) && (parameter != null && parameter is string)) return parameter;
            else
                throw new NotSupportedException();
        }
    }
}

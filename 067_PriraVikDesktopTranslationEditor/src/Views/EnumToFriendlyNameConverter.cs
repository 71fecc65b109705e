/*
 * Turns an enum value into display text for WPF bindings by reading the DescriptionAttribute on
 * its enum field, optionally prefixed with the member name; no matching field or description gives
 * an empty string.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Reflection;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	
	[ValueConversion(typeof(object), typeof(String))]
	public class EnumToFriendlyNameConverter : IValueConverter
	{
		
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				// A combined flags value such as "Read, Write" names no single field, so fi is
				// null and the result is empty.
				FieldInfo fi = value.GetType().GetField(value.ToString());
				if (fi != null)
				{
					Object[] attrs = fi.GetCustomAttributes(false);
					// Members with no attributes show their plain name; members with other
					// attributes but no DescriptionAttribute end up as an empty string.
					if (attrs.Length == 0)
					{
						return value.ToString();
					}


					Type t1 = typeof(DescriptionAttribute);

					// Use a description tag as valid data for display.
					if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
					{
						foreach (object attr in attrs)
						{
							if (attr.GetType() == t1)
							{
								if (parameter != null)
									if (parameter.ToString().ToUpper() == "ENUMALSO")
										return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;

								return ((DescriptionAttribute)attr).Description;
							}
						}
					}
					
					// Default behavior (for drop downs)
					else
					{
						foreach (object attr in attrs)
						{
							if (attr.GetType() == t1)
							{
								// With parameter ENUMALSO in any case, a member Active described
								// as "In use" renders as "Active - In use".
								if (parameter != null)
									if (parameter.ToString().ToUpper() == "ENUMALSO")
										return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;

								return ((DescriptionAttribute)attr).Description;
							}
						}
					}

				}

			}

			// If all else fails just return an empty string.

			return String.Empty;
			
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Any binding that writes back from the target hits this exception.
			throw new Exception("Can not convert back");
		}
	}
}

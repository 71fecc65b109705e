using System;
using System.Windows.Media;
using System.Windows.Data;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{

	public class ColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				// Null or non-string input falls through to a null result.
				if ((value is string))
				{

					// Case and outer spaces are ignored, so " yes " gives Green; any other string,
					// empty included, gives Blue.
					switch (((string)value).ToUpper().Trim())
					{
						case "NO": // if not, set to foreground color of red
							return Brushes.Red;
							

						case "YES": // if so, set to foreground color of green
							return Brushes.Green;
							

						default:  // if not, set to foreground color of blue
							return Brushes.Blue;
							
					}

				}
				
			}
			catch (Exception)
			{
			}

			// If all else fails
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
			
		}
	}

	
}

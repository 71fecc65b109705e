/*
 * Value converter that chooses a text brush for an import mapping: black for non-mappings and
 * Direct source columns, and for every other column type a brush built from a hex colour string,
 * with purple if parsing does not yield a Color.
 */
using System;
using System.Windows.Data;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.Integration.GUI.Views {
	public class MappingColorConverter : IValueConverter {

		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			if ( value == null || !( value is ImportMapping ) ) {
				return System.Windows.Media.Brushes.Black;
			}
			TranslationMappingType mappingType = ( (ImportMapping)value ).Source.ColumnType;
			if ( mappingType == TranslationMappingType.Direct ) {
				return System.Windows.Media.Brushes.Black;
			}
			// ConvertFromString returns object, so the type check below guards the cast.
			object color = System.Windows.Media.ColorConverter.ConvertFromString( "#4D148C" );
			if ( color is System.Windows.Media.Color ) {
				return new System.Windows.Media.SolidColorBrush( (System.Windows.Media.Color)color );
			}
			return System.Windows.Media.Brushes.Purple;
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			// Conversion back yields null, so only one-way bindings get a meaningful result.
			return null;
		}
	}
}

/*
 * Value converter that produces the translation text for an import mapping. Only a Direct mapping
 * with at least one translation item yields the manipulations' ValToString text; every other case,
 * including non-mappings and unlisted column types, yields an empty string.
 */
using System;
using System.Windows.Data;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.Integration.GUI.Views {
	internal class TranslationMappingConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			if ( value == null || !( value is ImportMapping ) ) {
				return "";
			}

			ImportMapping mapping = (ImportMapping)value;
			switch ( mapping.Source.ColumnType ) {
				case TranslationMappingType.Direct:
					// There is no try/catch here, so a null in this chain propagates as an
					// exception instead of yielding an empty string.
					if ( mapping.Source.MappedColumn.Manipulations.TranslationItems.Count > 0 ) {
						return mapping.Source.MappedColumn.Manipulations.ValToString;
					}
					else {
						return "";
					}
				case TranslationMappingType.AutoIncrement:
					// These listed types return empty explicitly, the same result as the
					// fall-through return for unlisted values.
					return "";
				case TranslationMappingType.Concatenation:
					return "";
				case TranslationMappingType.Default:
					return "";
				case TranslationMappingType.Logic:
					return "";
			}
			return "";
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			return null;
		}
		#endregion
	}
}

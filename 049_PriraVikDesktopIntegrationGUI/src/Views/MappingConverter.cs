/*
 * Value converter that labels how an import mapping's source column is filled. Concatenation,
 * Default, Auto Increment and Logic map directly to text; Direct splits into Translations or
 * Direct. Non-mappings, unlisted column types and any exception produce an empty string.
 */
using System;
using System.Windows.Data;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.Integration.GUI.Views {
	internal class MappingConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			try {
				if ( value == null || !( value is ImportMapping ) ) {
					return "";
				}

				ImportMapping mapping = (ImportMapping)value;
				switch ( mapping.Source.ColumnType ) {
					case TranslationMappingType.Concatenation:
						return "Concatenation";
					case TranslationMappingType.Default:
						return "Default";
					case TranslationMappingType.AutoIncrement:
						return "Auto Increment";
                    case TranslationMappingType.Direct:
                        // A Direct mapping with at least one translation item, e.g. a count of 2,
                        // reads "Translations"; a count of 0 reads "Direct". A null anywhere in
                        // this chain throws and falls through to the empty-string return.
                        if (mapping.Source.MappedColumn.Manipulations.TranslationItems.Count > 0)
                        {
                            return "Translations";
                        }
						return "Direct";
					case TranslationMappingType.Logic:
						return "Logic";
				}
			}
			catch ( Exception ) {
				
			}
			return "";
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			// Conversion back yields null, so only one-way bindings get a meaningful result.
			return null;
		}
		#endregion
	}
}

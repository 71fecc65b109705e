/*
 * Multi-binding converter that decides whether an element is shown for a name. It scans the bound
 * values for a mapping collection and a string, then returns Visible when any mapping's
 * destination path equals the name or its source column matches it, and Collapsed otherwise.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.Integration.GUI.Views {
	public class MappedMultiValueConverter : IMultiValueConverter {
		#region IMultiValueConverter Members
		public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
			try {
				var mappings = new ObservableCollection<ImportMapping>();
				var name = "";
				// Values of neither type are ignored; if several values share a type, the last one
				// wins.
				foreach ( object o in values ) {
					if ( o is ObservableCollection<ImportMapping> ) {
						mappings = (ObservableCollection<ImportMapping>)o;
					}
					else if ( o is string ) {
						name = (string)o;
					}
				}
				if ( mappings != null && name != null ) {
					// The destination path must match exactly; the source test below is looser.
					if ( mappings.Count( k => k.DestinationPath == name ) > 0 ) {
						return System.Windows.Visibility.Visible;
					}
					else {
						foreach ( ImportMapping map in mappings ) {
							if ( map != null && map.Source != null && map.Source.MappedColumn != null && map.Source.MappedColumn.SourceColumnName != null ) {
								// Contains is a substring test: name "Id" matches a source column
								// "CustomerId". With no string bound, name stays empty, and an
								// empty name is contained in every string.
								if ( map.Source.MappedColumn.SourceColumnName == name || map.Source.SourceColumnName.Contains( name ) ) {
									return System.Windows.Visibility.Visible;
								}
							}
						}
					}
				}
			}
			catch ( Exception ) {
			}
			// Also reached when an exception was swallowed above, so failures hide the element.
			return System.Windows.Visibility.Collapsed;
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture ) {
			throw new NotSupportedException();
		}
		#endregion
	}
}

// Test stand-in (see PresentationFramework.csproj): WPF's IValueConverter, named only so that Entity
// Framework's scan of an assembly holding both a context and a WPF converter (141's ODBC provider
// tables) can load that assembly's types under Mono. No test converts a value.
namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }
}

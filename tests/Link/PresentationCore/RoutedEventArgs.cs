// Test stand-in (see PresentationCore.csproj): WPF's RoutedEventArgs, which the Rates screen's view
// model (021) names in its hyperlink click handler. Mono writes the trace of an error raised in one
// of that view model's async methods by reading all its methods, so without it the screen's error
// report cannot be written. No test raises the event.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }
}

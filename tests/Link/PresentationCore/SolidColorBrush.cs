// Test stand-in (see PresentationCore.csproj): WPF's SolidColorBrush, as 052's form shipment names it
// (the type of its ship date's colour; no test path sets it).
namespace System.Windows.Media
{
    public class SolidColorBrush
    {
        public Color Color { get; set; }
    }
}

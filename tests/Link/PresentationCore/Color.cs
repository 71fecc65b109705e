// Test stand-in (see PresentationCore.csproj): WPF's Color, as NotificationAreaPayload holds it,
// and the one named color its constructor starts with.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
    }
}

using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// The print DLL draws its PDFs in Arial, which PDFsharp finds among the Windows fonts. This
    /// machine has none, so every family is drawn with a TrueType font installed here (DejaVu Sans
    /// where present).
    /// </summary>
    internal sealed class LinuxFonts : IFontResolver
    {
        private static readonly object Gate = new object();

        public static void Use()
        {
            lock (Gate)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new LinuxFonts();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans", false, italic);
        }

        public byte[] GetFont(string faceName)
        {
            string[] fonts = Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories);
            string file = fonts.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == faceName)
                ?? fonts.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).StartsWith("DejaVuSans"))
                ?? fonts.First();
            return File.ReadAllBytes(file);
        }
    }
}

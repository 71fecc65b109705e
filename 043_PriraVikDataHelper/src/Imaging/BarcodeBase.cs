// PriraVik.Imaging barcode types, used by 043 and 072: a barcode is encoded to a row of
// modules (true = bar) and drawn with System.Drawing (or as WPF elements for 071), caption
// below the bars.
using System;
using System.Drawing;

namespace PriraVik.Imaging.Barcodes
{
    public enum BarcodeTypes
    {
        Invalid, Codabar, CodaBar = Codabar, Code11, Code128, Code39, Interleave2of5,
        Interleaved2of5 = Interleave2of5, MSI, SSCC18, Standard2of5
    }

    public abstract class BarcodeBase
    {
        /// <summary>Blank modules left and right of the bars.</summary>
        protected const int QuietZone = 10;

        public string Data { get; set; }
        public int BarHeight { get; set; }
        /// <summary>Width in pixels of one module, the narrowest bar.</summary>
        public int BarWidth { get; set; }
        public Colour Background { get; set; }
        public Colour Foreground { get; set; }
        public Caption Caption { get; set; }

        protected BarcodeBase()
        {
            Data = "";
            BarHeight = 50;
            BarWidth = 1;
            Background = new Colour(255, 255, 255, 255);
            Foreground = new Colour(255, 0, 0, 0);
            Caption = new Caption();
        }

        /// <summary>The modules of Data, start and stop patterns and check digits included.
        /// Throws when Data holds characters the symbology cannot encode.</summary>
        public abstract bool[] Encode();

        /// <summary>Draws the barcode: quiet zones, bars BarHeight high, and the caption text
        /// centred below them when the caption is enabled.</summary>
        public Image Render()
        {
            if (Data == null || Data.Length == 0) throw new ArgumentException("No data to encode.");
            if (BarWidth < 1 || BarHeight < 1) throw new ArgumentException("Bar width and height must be positive.");
            bool[] modules = Encode();
            int width = (modules.Length + 2 * QuietZone) * BarWidth;

            bool caption = Caption != null && Caption.IsEnabled && !string.IsNullOrEmpty(Caption.Text);
            using (Font font = caption ? (Caption.Font ?? new Fontz()).ToFont() : null)
            {
                int captionHeight = 0;
                if (caption)
                {
                    using (Bitmap probe = new Bitmap(1, 1))
                    using (Graphics g = Graphics.FromImage(probe))
                    {
                        captionHeight = (int)Math.Ceiling(g.MeasureString(Caption.Text, font).Height);
                    }
                }
                Bitmap image = new Bitmap(width, BarHeight + captionHeight);
                using (Graphics g = Graphics.FromImage(image))
                using (SolidBrush back = new SolidBrush(Background.ToColor()))
                using (SolidBrush fore = new SolidBrush(Foreground.ToColor()))
                {
                    g.FillRectangle(back, 0, 0, image.Width, image.Height);
                    for (int i = 0; i < modules.Length; i++)
                    {
                        if (modules[i]) g.FillRectangle(fore, (QuietZone + i) * BarWidth, 0, BarWidth, BarHeight);
                    }
                    if (caption)
                    {
                        using (SolidBrush text = new SolidBrush((Caption.Color ?? Foreground).ToColor()))
                        {
                            SizeF size = g.MeasureString(Caption.Text, font);
                            g.DrawString(Caption.Text, font, text, Math.Max(0, (width - size.Width) / 2), BarHeight);
                        }
                    }
                }
                return image;
            }
        }

        /// <summary>The same drawing as WPF elements, for the label designer (071): a canvas of bar
        /// rectangles with the caption text centred below them.</summary>
        public System.Windows.Controls.Canvas RenderWPF()
        {
            if (Data == null || Data.Length == 0) throw new ArgumentException("No data to encode.");
            if (BarWidth < 1 || BarHeight < 1) throw new ArgumentException("Bar width and height must be positive.");
            bool[] modules = Encode();
            double width = (modules.Length + 2 * QuietZone) * BarWidth;
            System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas { Width = width, Height = BarHeight, Background = Brush(Background) };
            System.Windows.Media.Brush fore = Brush(Foreground);
            for (int i = 0; i < modules.Length; i++)
            {
                if (!modules[i]) continue;
                System.Windows.Shapes.Rectangle bar = new System.Windows.Shapes.Rectangle { Width = BarWidth, Height = BarHeight, Fill = fore };
                System.Windows.Controls.Canvas.SetLeft(bar, (QuietZone + i) * BarWidth);
                canvas.Children.Add(bar);
            }
            if (Caption != null && Caption.IsEnabled && !string.IsNullOrEmpty(Caption.Text))
            {
                Fontz f = Caption.Font ?? new Fontz();
                System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock
                {
                    Text = Caption.Text,
                    Width = width,
                    TextAlignment = System.Windows.TextAlignment.Center,
                    Foreground = Brush(Caption.Color ?? Foreground),
                    FontFamily = new System.Windows.Media.FontFamily(string.IsNullOrEmpty(f.FamilyName) ? "Arial" : f.FamilyName),
                    FontSize = f.Size > 0 ? f.Size : 10,
                    FontStyle = f.Style == FontzStyles.Normal ? System.Windows.FontStyles.Normal : System.Windows.FontStyles.Italic,
                    FontWeight = f.Weight >= FontzWeight.DemiBold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal
                };
                text.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                System.Windows.Controls.Canvas.SetTop(text, BarHeight);
                canvas.Children.Add(text);
                canvas.Height = BarHeight + text.DesiredSize.Height;
            }
            return canvas;
        }

        static System.Windows.Media.SolidColorBrush Brush(Colour c)
        {
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
        }

        /// <summary>Builds modules from element widths that alternate bar, space, bar...</summary>
        protected static void AddElements(System.Collections.Generic.List<bool> modules, string widths, bool startWithBar = true)
        {
            bool bar = startWithBar;
            foreach (char w in widths)
            {
                for (int i = 0; i < w - '0'; i++) modules.Add(bar);
                bar = !bar;
            }
        }

        /// <summary>Mod 10 check digit with weights 3 and 1 from the right (GS1, 2 of 5).</summary>
        internal static int Mod10Weighted(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                sum += (i % 2 == 0) ? d * 3 : d;
            }
            return (10 - sum % 10) % 10;
        }

        internal static void RequireDigits(string data)
        {
            foreach (char c in data)
            {
                if (c < '0' || c > '9') throw new ArgumentException("Only digits can be encoded: " + data);
            }
        }
    }
}

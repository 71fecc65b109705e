// A dialog seeded with a font's family, size, weight, style, stretch, decorations and colour,
// which hands the choices back through the same properties when DialogResult is true;
// FontComboBox opens it.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public class FontChooser : Window
    {
        private readonly ComboBox _family = new ComboBox { Width = 200, IsEditable = true };
        private readonly TextBox _size = new TextBox { Width = 60 };
        private readonly ComboBox _weight = new ComboBox { Width = 120 };
        private readonly ComboBox _style = new ComboBox { Width = 120 };
        private readonly ComboBox _stretch = new ComboBox { Width = 120 };
        private readonly CheckBox _underline = new CheckBox { Content = "Underline" };
        private readonly CheckBox _strike = new CheckBox { Content = "Strikethrough" };
        private readonly CheckBox _overline = new CheckBox { Content = "Overline" };
        private readonly CheckBox _baseline = new CheckBox { Content = "Baseline" };

        /// <summary>showColor: offer the colour button (the colour is kept either way).</summary>
        public FontChooser(bool showColor)
        {
            Title = "Font";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SelectedColor = Colors.Black;
            foreach (FontFamily f in Fonts.SystemFontFamilies.OrderBy(f => f.Source)) _family.Items.Add(f.Source);
            foreach (string w in new[] { "Thin", "ExtraLight", "Light", "Normal", "Medium", "SemiBold", "Bold", "ExtraBold", "Black", "ExtraBlack" }) _weight.Items.Add(w);
            foreach (string s in new[] { "Normal", "Italic", "Oblique" }) _style.Items.Add(s);
            foreach (string s in new[] { "UltraCondensed", "ExtraCondensed", "Condensed", "SemiCondensed", "Normal", "SemiExpanded", "Expanded", "ExtraExpanded", "UltraExpanded" }) _stretch.Items.Add(s);

            StackPanel root = new StackPanel { Margin = new Thickness(6) };
            root.Children.Add(Row("Family", _family));
            root.Children.Add(Row("Size", _size));
            root.Children.Add(Row("Weight", _weight));
            root.Children.Add(Row("Style", _style));
            root.Children.Add(Row("Stretch", _stretch));
            StackPanel decorations = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (CheckBox c in new[] { _underline, _strike, _overline, _baseline }) { c.Margin = new Thickness(0, 0, 6, 0); decorations.Children.Add(c); }
            root.Children.Add(decorations);
            if (showColor)
            {
                Button color = new Button { Content = "Color...", HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 4, 0, 0) };
                color.Click += (s, e) =>
                {
                    ColorPickerDialog dlg = new ColorPickerDialog { Owner = this, SelectedColor = SelectedColor };
                    if (dlg.ShowDialog() == true) SelectedColor = dlg.SelectedColor;
                };
                root.Children.Add(color);
            }
            Button ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            root.Children.Add(buttons);
            Content = root;
        }

        private static UIElement Row(string caption, Control c)
        {
            DockPanel row = new DockPanel { Margin = new Thickness(0, 2, 0, 2) };
            row.Children.Add(new TextBlock { Text = caption, Width = 60, VerticalAlignment = VerticalAlignment.Center });
            row.Children.Add(c);
            return row;
        }

        public Color SelectedColor { get; set; }

        public FontFamily SelectedFontFamily
        {
            get { return new FontFamily(_family.Text); }
            set { _family.Text = value == null ? "" : value.Source; }
        }

        /// <summary>A size that does not parse keeps the last one set.</summary>
        public double SelectedFontPointSize
        {
            get { double d; return double.TryParse(_size.Text, out d) && d > 0 ? d : _pointSize; }
            set { _pointSize = value; _size.Text = value.ToString(); }
        }
        private double _pointSize = 11;

        public FontWeight SelectedFontWeight
        {
            get { return (FontWeight)new FontWeightConverter().ConvertFromString((string)_weight.SelectedItem ?? "Normal"); }
            set { _weight.SelectedItem = new FontWeightConverter().ConvertToString(value); }
        }

        public FontStyle SelectedFontStyle
        {
            get { return (FontStyle)new FontStyleConverter().ConvertFromString((string)_style.SelectedItem ?? "Normal"); }
            set { _style.SelectedItem = new FontStyleConverter().ConvertToString(value); }
        }

        public FontStretch SelectedFontStretch
        {
            get { return (FontStretch)new FontStretchConverter().ConvertFromString((string)_stretch.SelectedItem ?? "Normal"); }
            set { _stretch.SelectedItem = new FontStretchConverter().ConvertToString(value); }
        }

        public TextDecorationCollection SelectedTextDecorations
        {
            get
            {
                TextDecorationCollection t = new TextDecorationCollection();
                if (_underline.IsChecked == true) t.Add(TextDecorations.Underline);
                if (_strike.IsChecked == true) t.Add(TextDecorations.Strikethrough);
                if (_overline.IsChecked == true) t.Add(TextDecorations.OverLine);
                if (_baseline.IsChecked == true) t.Add(TextDecorations.Baseline);
                return t;
            }
            set
            {
                _underline.IsChecked = value != null && value.Any(d => d.Location == TextDecorationLocation.Underline);
                _strike.IsChecked = value != null && value.Any(d => d.Location == TextDecorationLocation.Strikethrough);
                _overline.IsChecked = value != null && value.Any(d => d.Location == TextDecorationLocation.OverLine);
                _baseline.IsChecked = value != null && value.Any(d => d.Location == TextDecorationLocation.Baseline);
            }
        }
    }
}

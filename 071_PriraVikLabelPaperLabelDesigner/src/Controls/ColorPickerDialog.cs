// A dialog that returns the colour picked in SelectedColor and reports OK through
// DialogResult; RichTextDesigner and FontChooser open it.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Lists the named WPF colours with a swatch each; OK takes the selected one.
    /// </summary>
    public class ColorPickerDialog : Window
    {
        private readonly ListBox _colors = new ListBox { Height = 300, Width = 220 };

        public ColorPickerDialog()
        {
            Title = "Color";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            foreach (PropertyInfo p in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color c = (Color)p.GetValue(null, null);
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Tag = c };
                row.Children.Add(new Border { Width = 16, Height = 16, Background = new SolidColorBrush(c), BorderBrush = Brushes.Black, BorderThickness = new Thickness(1) });
                row.Children.Add(new TextBlock { Text = p.Name, Margin = new Thickness(4, 0, 0, 0) });
                _colors.Items.Add(row);
            }
            Button ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (s, e) => { if (_colors.SelectedItem != null) DialogResult = true; };
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel root = new StackPanel { Margin = new Thickness(6) };
            root.Children.Add(_colors);
            root.Children.Add(buttons);
            Content = root;
        }

        /// <summary>Setting it selects the matching named colour, if there is one.</summary>
        public Color SelectedColor
        {
            get { return _colors.SelectedItem == null ? Colors.Black : (Color)((FrameworkElement)_colors.SelectedItem).Tag; }
            set { _colors.SelectedItem = _colors.Items.Cast<FrameworkElement>().FirstOrDefault(i => (Color)i.Tag == value); }
        }
    }
}

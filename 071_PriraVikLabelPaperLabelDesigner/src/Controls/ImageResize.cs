// A dialog that offers to shrink a large picture, returns the width chosen in NewWidth and
// reports OK through DialogResult; ImageSizeControl opens it.
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Shows the picture's file size and pixel size; OK takes the width typed (height follows in the caller),
    /// Cancel keeps the picture as it is.
    /// </summary>
    public class ImageResize : Window
    {
        private readonly TextBox _width = new TextBox { MinWidth = 80, Margin = new Thickness(4) };

        public ImageResize(int width, int height, string size)
        {
            Title = "Resize Image";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _width.Text = width.ToString();
            StackPanel widthRow = new StackPanel { Orientation = Orientation.Horizontal };
            widthRow.Children.Add(new TextBlock { Text = "New width", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4) });
            widthRow.Children.Add(_width);
            Button ok = new Button { Content = "Resize", MinWidth = 75, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (s, e) => { if (NewWidth > 0) DialogResult = true; };
            Button cancel = new Button { Content = "Keep", MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel root = new StackPanel { Margin = new Thickness(6) };
            root.Children.Add(new TextBlock { Text = "The image is " + size + " (" + width + " x " + height + ").", Margin = new Thickness(4) });
            root.Children.Add(widthRow);
            root.Children.Add(buttons);
            Content = root;
        }

        /// <summary>The width typed, or 0 when it is not a whole number.</summary>
        public int NewWidth
        {
            get { int w; return int.TryParse(_width.Text, out w) ? w : 0; }
        }
    }
}

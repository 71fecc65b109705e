using System.IO;
using System.Windows;
using Microsoft.Win32;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    /// <summary>
    /// The editors' one handler: the image file of a File image item. (The first commit's picker,
    /// ImageSizeControl, is of another version and stays out of the build.)
    /// </summary>
    public partial class LabelItemEditors : ResourceDictionary
    {
        /// <summary>
        /// The file's bytes become the item's picture; a first picture sets the item to its size,
        /// as that picker did.
        /// </summary>
        private void PickImageFile(object sender, RoutedEventArgs e)
        {
            ImageItem item = ((FrameworkElement)sender).DataContext as ImageItem;
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Image Files(*.BMP;*.JPG;*.GIF; *.PNG)|*.BMP;*.JPG;*.GIF; *.PNG|All Files (*.*)|*.*", Title = "Select Image" };
            if (item == null || dlg.ShowDialog() != true) return;
            bool initial = item.ImageBytes == null || item.ImageBytes.Length == 0;
            item.ImageBytes = File.ReadAllBytes(dlg.FileName);
            if (initial && item.actualWidth > 0)
            {
                item.DisplayedWidth = item.actualWidth;
                item.DisplayedHeight = item.actualHeight;
            }
        }
    }
}

// The converter of the PriraVikLabel printing template (LabelItemTemplates): LabelPaginator
// hands each carrier label its label files and PageElement sets the page's CurrentImageNumber, so
// the page shows file LabelsToRender[CurrentImageNumber].
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PriraVik.Label.PaperLabelDesigner.Printing
{
    public class LabelFileImageConverter : IMultiValueConverter
    {
        /// <summary>values: the label files and the page number. No file for that page, or a
        /// missing file, gives no image.</summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string[] files = values.Length > 1 ? values[0] as string[] : null;
            if (files == null || !(values[1] is int))
                return null;
            int page = (int)values[1];
            if (page < 0 || page >= files.Length || !System.IO.File.Exists(files[page]))
                return null;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(System.IO.Path.GetFullPath(files[page]));
            image.EndInit();
            return image;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

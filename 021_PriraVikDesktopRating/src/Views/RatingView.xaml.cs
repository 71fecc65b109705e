/*
 * Code-behind for a WPF rating control that loads its XAML and exposes DataContext, the source of
 * its bindings, as a typed ViewModel property.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.UIObjects.Rating;
using Unity;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration;

namespace PriraVik.Desktop.Rating.Views
{
    public partial class RatingView : UserControl, IRatingView
    {
        public RatingView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                // Bindings in the markup resolve against the object assigned here, and child
                // controls inherit it unless they set their own.
                DataContext = value;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}

/*
 * Code-behind for a WPF user control that stores its view model as the DataContext, so bindings in
 * the XAML markup resolve against the object assigned through ViewModel.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for FreightCapacityMessagePopupView.xaml
    /// </summary>
    public partial class FreightCapacityMessagePopupView : UserControl, IFreightCapacityMessagePopupView
    {
        public FreightCapacityMessagePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // The cast throws InvalidCastException if DataContext holds an object that is not
                // an IViewModel.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for CustomLabelsPopupView.xaml
    /// </summary>
    public partial class CustomLabelsPopupView : UserControl, ICustomLabelsPopupView
    {
        public CustomLabelsPopupView()
        {
            // InitializeComponent must come before any use of F2442, dgLANNEVEL or the buttons, which
            // stay null until the XAML loads.
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}

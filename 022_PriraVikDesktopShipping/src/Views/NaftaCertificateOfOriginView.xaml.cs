/*
 * Code-behind for the certificate popup view: it loads the XAML and exposes its DataContext as the
 * IViewModel, so assigning ViewModel rebinds the view's bindings to that object.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for NaftaCertificateOfOriginView.xaml
    /// </summary>
    public partial class NaftaCertificateOfOriginView : UserControl, INaftaCertificateOfOriginView
    {

        public NaftaCertificateOfOriginView()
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
                DataContext = value;
            }
        }
    }
}

using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.AddressVerification.Views
{
    /// <summary>
    /// Interaction logic for AddressVerificationActionSettingsPopupView.xaml
    /// </summary>
    public partial class AddressVerificationActionSettingsPopupView : UserControl, IAddressVerificationActionSettingsPopupView
    {
        public AddressVerificationActionSettingsPopupView()
        {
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

namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for AddressBookLookupPopupView.xaml
    /// </summary>
    public partial class AddressBookLookupPopupView : IAddressBookLookupPopupView
    {
        public AddressBookLookupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}

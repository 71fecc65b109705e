namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for SettingEditItemPopupView.xaml
    /// </summary>
    public partial class SettingEditItemPopupView : ISettingEditItemPopupView
    {
        public SettingEditItemPopupView()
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

namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for SettingsLocalePopupView.xaml
    /// </summary>
    public partial class SettingsLocalePopupView : ISettingsLocalePopupView
    {
        public SettingsLocalePopupView()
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

namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for StartupModuleSettingPopupView.xaml
    /// </summary>
    public partial class StartupModuleSettingPopupView : IStartupModuleSettingPopupView
    {
        public StartupModuleSettingPopupView()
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

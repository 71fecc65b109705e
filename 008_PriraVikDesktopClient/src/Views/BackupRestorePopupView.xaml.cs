namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for BackupRestorePopupView.xaml
    /// </summary>
    public partial class BackupRestorePopupView : IBackupRestorePopupView
    {
        public BackupRestorePopupView()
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

namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for BackupToolboxFolderPopupView.xaml
    /// </summary>
    public partial class BackupToolboxFolderPopupView : IBackupToolboxFolderPopupView
    {
        public BackupToolboxFolderPopupView()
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

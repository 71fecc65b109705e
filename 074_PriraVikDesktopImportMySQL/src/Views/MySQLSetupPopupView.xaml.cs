using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.MySQL.Views
{
    /// <summary>
    /// Setup popup of the "MySQL" data source; binds to MySQLSetupPopupViewModel.
    /// </summary>
    public partial class MySQLSetupPopupView : UserControl, IMySQLSetupPopupView
    {
        public MySQLSetupPopupView()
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

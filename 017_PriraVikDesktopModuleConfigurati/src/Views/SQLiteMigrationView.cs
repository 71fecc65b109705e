/*
 * WPF user control whose ViewModel property is stored as its DataContext, so XAML bindings resolve
 * against the assigned view model.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Views
{
    using PriraVik.Client.Infrastructure;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SQLiteMigrationView.xaml
    /// </summary>
    public partial class SQLiteMigrationView : UserControl, ISQLiteMigrationView
    {
        public SQLiteMigrationView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }
        public IViewModel ViewModel 
        { 
            // A null DataContext yields null; any other non-IViewModel value throws
            // InvalidCastException.
            get { return ((IViewModel)this.DataContext); } 
            set { this.DataContext = value; } 
        }
    }
}

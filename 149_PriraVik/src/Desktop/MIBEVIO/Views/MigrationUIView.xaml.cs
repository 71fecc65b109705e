/*
 * Code-behind for the migration view; ViewModel is a typed wrapper over DataContext, so setting
 * either one changes both.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Desktop.MIBEVIO.Views
{
    public partial class MigrationUIView : UserControl, IMigrationUIView
    {
        public IViewModel ViewModel
        {
            get
            {
                // Explicit cast: a DataContext that is not an IViewModel throws here.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        public MigrationUIView()
            : base()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
    }
}

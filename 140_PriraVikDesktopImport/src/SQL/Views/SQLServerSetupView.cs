/*
 * WPF user control implementing ISQLServerSetupView, whose ViewModel lives in DataContext, so
 * markup bindings resolve against it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQL.Views
{
    public partial class SQLServerSetupView : UserControl, ISQLServerSetupView
    {
        public SQLServerSetupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                // The cast throws if DataContext holds a non-null object that isn't an IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}

/*
 * Code-behind for the provider-verb editing popup view. Setting ViewModel replaces the
 * DataContext, and reading it casts the DataContext back to IViewModel.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.Import.ODBCDatabase.Views
{
    public partial class EditProviderVersbPopupView : UserControl, IEditProviderVersbPopupView
    {
        public EditProviderVersbPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }     
    }
}

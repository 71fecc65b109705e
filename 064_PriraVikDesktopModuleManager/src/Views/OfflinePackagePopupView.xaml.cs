/*
 * WPF popup control whose view model is kept in its DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class OfflinePackagePopupView : UserControl, IOfflinePackagePopupView
    {
        public OfflinePackagePopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A null DataContext gives null, and a DataContext that is not set locally can be
            // inherited from a parent element.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}

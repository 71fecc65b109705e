/*
 * WPF code-behind for a popup user control whose view model is its DataContext, read by the
 * markup's data bindings.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class PostalCodeLookupPopupView : System.Windows.Controls.UserControl, IPostalCodeLookupPopupView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            // Casts whatever DataContext is in effect, inherited ones included; null yields null,
            // a non-IViewModel object throws InvalidCastException.
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public PostalCodeLookupPopupView()
        {
            this.InitializeComponent();
        }
    }
}

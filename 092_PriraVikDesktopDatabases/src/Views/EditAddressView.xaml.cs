/*
 * WPF code-behind for a user control whose view model is stored as its DataContext, so child
 * bindings pick it up.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class EditAddressView : System.Windows.Controls.UserControl, IEditAddressView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            // Child elements inherit the assigned value; null is stored as a local value and stops
            // inheritance from the parent.
            set { this.DataContext = value; }
        }
        public EditAddressView()
        {
            this.InitializeComponent();
        }
    }
}

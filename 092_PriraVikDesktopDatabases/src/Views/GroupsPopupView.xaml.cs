/*
 * WPF code-behind whose view model is carried by DataContext, letting the control's markup
 * bindings resolve against it.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class GroupsPopupView : System.Windows.Controls.UserControl, IGroupsPopupView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            // A DataContext inherited from a parent also passes this cast; a non-IViewModel object
            // throws InvalidCastException.
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public GroupsPopupView()
        {
            this.InitializeComponent();
        }
    }
}

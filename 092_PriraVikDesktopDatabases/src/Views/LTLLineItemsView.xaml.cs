/*
 * WPF code-behind that stores its view model as DataContext so bindings in the line-items markup
 * resolve against it.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class LTLLineItemsView : System.Windows.Controls.UserControl, ILTLLineItemsView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            // Child elements inherit this value; assigning null keeps a local null rather than
            // falling back to the parent's DataContext.
            set { this.DataContext = value; }
        }
        public LTLLineItemsView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * WPF code-behind for a user control that exposes its DataContext as the view model behind its
 * bindings.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class HazMatView : System.Windows.Controls.UserControl, IHazMatView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            // Every binding in this control and its children that reads DataContext re-evaluates
            // against the new value.
            set { this.DataContext = value; }
        }
        public HazMatView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * WPF code-behind that keeps its view model in DataContext, where the markup's bindings read it.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class BatchSenderView : System.Windows.Controls.UserControl, IBatchSenderView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            // Also returns a DataContext inherited from a parent element; null passes through,
            // while a non-IViewModel object throws InvalidCastException.
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public BatchSenderView()
        {
            this.InitializeComponent();
        }
    }
}

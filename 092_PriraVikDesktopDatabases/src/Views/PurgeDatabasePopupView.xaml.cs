/*
 * WPF code-behind for a popup user control that keeps its view model in DataContext and builds its
 * markup when constructed.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class PurgeDatabasePopupView : System.Windows.Controls.UserControl, IPurgeDatabasePopupView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public PurgeDatabasePopupView()
        {
            // Builds the elements declared in XAML; named elements remain null until this call
            // completes.
            this.InitializeComponent();
        }
    }
}

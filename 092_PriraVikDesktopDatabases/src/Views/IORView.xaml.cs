/*
 * WPF code-behind keeping its view model in DataContext, where bindings in the control's markup
 * find it.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class IORView : System.Windows.Controls.UserControl, IIORView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public IORView()
        {
            // Builds the elements declared in the XAML markup; before it runs, named elements are
            // null.
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the table popup view. It builds the XAML content and exposes DataContext as
 * ViewModel, so assigning a view model sets the binding source. DisplayIndex is a plain stored
 * value.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.ImportExport.XMLFile.Views
{
    public partial class DisplayDataTablePopupView : UserControl, IDisplayDataTablePopupView
    {
        public DisplayDataTablePopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}

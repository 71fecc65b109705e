/*
 * WPF code-behind for a user control that fulfils ICloseView by loading its XAML and storing its
 * view model as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for CloseView.xaml
    /// </summary>
    public partial class CloseView : UserControl, ICloseView
    {
        public CloseView()
        {
            // Loads the XAML; named elements stay null until this call returns.
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}

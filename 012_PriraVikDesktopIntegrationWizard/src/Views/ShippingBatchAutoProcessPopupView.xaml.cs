/*
 * Code-behind for a WPF batch auto-process popup user control, loading its XAML and keeping the
 * view model in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    public partial class ShippingBatchAutoProcessPopupView : UserControl, IShippingBatchAutoProcessPopupView
    {
        public ShippingBatchAutoProcessPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }
        
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Setting this rebinds the whole control, since the XAML bindings read from
            // DataContext.
            set { this.DataContext = value; }
        }
    }
}

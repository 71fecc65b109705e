/*
 * A WPF popup view whose ViewModel property reads and writes its DataContext, so setting the view
 * model also sets the binding source.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.AddressVerification.Batch.Views
{
    /// <summary>
    /// Interaction logic for AutoBatchSetupPopupView.xaml
    /// </summary>
    public partial class AutoBatchSetupPopupView : UserControl,IAutoBatchSetupPopupView
    {
        public AutoBatchSetupPopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // If DataContext is null this returns null; any other object that is not an
                // IViewModel throws InvalidCastException.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}

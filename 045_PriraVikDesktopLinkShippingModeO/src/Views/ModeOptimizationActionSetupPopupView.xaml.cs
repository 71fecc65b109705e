/*
 * Code-behind for the popup's UserControl. The constructor loads the XAML, and ViewModel simply
 * wraps DataContext, so assigning a view model makes it the binding source. Reading casts
 * DataContext to IViewModel and throws if it holds some other type.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.ShippingModeOptimization.ViewModels;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Views
{
    /// <summary>
    /// Interaction logic for ModeOptimizationActionSetupPopupView.xaml
    /// </summary>
    public partial class ModeOptimizationActionSetupPopupView : UserControl, IModeOptimizationActionSetupPopupView
    {
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public ModeOptimizationActionSetupPopupView()
        {
            InitializeComponent();
        }
    }
}

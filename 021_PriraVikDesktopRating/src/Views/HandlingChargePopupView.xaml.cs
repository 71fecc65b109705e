/*
 * WPF popup control whose ViewModel property is only a typed wrapper over DataContext, the object
 * its XAML bindings read from.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for HandlingChargePopupView.xaml
    /// </summary>
    public partial class HandlingChargePopupView : UserControl, IHandlingChargePopupView
    {
        public HandlingChargePopupView()
        {
            InitializeComponent();
        }



        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                // Assigning here changes the source for the markup's bindings that rely on
                // DataContext.
                DataContext = value;
            }
        }
    }
}

/*
 * WPF popup control whose ViewModel property maps straight onto DataContext, which supplies the
 * data for the bindings declared in its XAML.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for PromptForReferencePopupView.xaml
    /// </summary>
    public partial class PromptForReferencePopupView : UserControl, IPromptForReferencePopupView
    {
        public PromptForReferencePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Returns null when no DataContext is set or inherited, and throws if the object
                // is not an IViewModel.
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
